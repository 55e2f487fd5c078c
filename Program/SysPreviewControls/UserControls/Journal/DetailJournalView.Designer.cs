namespace SysPreviewControls.UserControls.Journal
{
    partial class DetailJournalView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblType = new System.Windows.Forms.Label();
            this.m_txtType = new System.Windows.Forms.TextBox();
            this.m_lblStart = new System.Windows.Forms.Label();
            this.m_txtStart = new System.Windows.Forms.TextBox();
            this.m_lblDuration = new System.Windows.Forms.Label();
            this.m_txtDuration = new System.Windows.Forms.TextBox();
            this.m_lblCompanies = new System.Windows.Forms.Label();
            this.m_txtCompanies = new System.Windows.Forms.TextBox();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblType, 0, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtType, 1, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblStart, 0, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtStart, 1, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblDuration, 0, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtDuration, 1, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblCompanies, 0, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtCompanies, 1, 4);
            this.m_tableLayoutPanelFields.RowCount = 5;
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Text = "Entry Type:";
            this.m_lblType.Visible = false;
            // 
            // m_txtType
            // 
            this.m_txtType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtType.Name = "m_txtType";
            this.m_txtType.ReadOnly = true;
            this.m_txtType.TabStop = false;
            this.m_txtType.Visible = false;
            // 
            // m_lblStart
            // 
            this.m_lblStart.AutoSize = true;
            this.m_lblStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblStart.Name = "m_lblStart";
            this.m_lblStart.Text = "Start:";
            this.m_lblStart.Visible = false;
            // 
            // m_txtStart
            // 
            this.m_txtStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtStart.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtStart.Name = "m_txtStart";
            this.m_txtStart.ReadOnly = true;
            this.m_txtStart.TabStop = false;
            this.m_txtStart.Visible = false;
            // 
            // m_lblDuration
            // 
            this.m_lblDuration.AutoSize = true;
            this.m_lblDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDuration.Name = "m_lblDuration";
            this.m_lblDuration.Text = "Duration:";
            this.m_lblDuration.Visible = false;
            // 
            // m_txtDuration
            // 
            this.m_txtDuration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtDuration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtDuration.Name = "m_txtDuration";
            this.m_txtDuration.ReadOnly = true;
            this.m_txtDuration.TabStop = false;
            this.m_txtDuration.Visible = false;
            // 
            // m_lblCompanies
            // 
            this.m_lblCompanies.AutoSize = true;
            this.m_lblCompanies.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCompanies.Name = "m_lblCompanies";
            this.m_lblCompanies.Text = "Company:";
            this.m_lblCompanies.Visible = false;
            // 
            // m_txtCompanies
            // 
            this.m_txtCompanies.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtCompanies.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtCompanies.Name = "m_txtCompanies";
            this.m_txtCompanies.ReadOnly = true;
            this.m_txtCompanies.TabStop = false;
            this.m_txtCompanies.Visible = false;
            // 
            // DetailJournalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DetailJournalView";
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblType;
        private System.Windows.Forms.TextBox m_txtType;
        private System.Windows.Forms.Label m_lblStart;
        private System.Windows.Forms.TextBox m_txtStart;
        private System.Windows.Forms.Label m_lblDuration;
        private System.Windows.Forms.TextBox m_txtDuration;
        private System.Windows.Forms.Label m_lblCompanies;
        private System.Windows.Forms.TextBox m_txtCompanies;
    }
}
