namespace SysPreviewControls.UserControls
{
    partial class DetailNoteView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblColor = new System.Windows.Forms.Label();
            this.m_txtColor = new System.Windows.Forms.TextBox();
            this.m_lblCreated = new System.Windows.Forms.Label();
            this.m_txtCreated = new System.Windows.Forms.TextBox();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblColor, 0, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtColor, 1, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblCreated, 0, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtCreated, 1, 2);
            this.m_tableLayoutPanelFields.RowCount = 3;
            // 
            // m_lblColor
            // 
            this.m_lblColor.AutoSize = true;
            this.m_lblColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblColor.Name = "m_lblColor";
            this.m_lblColor.Text = "Color:";
            this.m_lblColor.Visible = false;
            // 
            // m_txtColor
            // 
            this.m_txtColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtColor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtColor.Name = "m_txtColor";
            this.m_txtColor.ReadOnly = true;
            this.m_txtColor.TabStop = false;
            this.m_txtColor.Visible = false;
            // 
            // m_lblCreated
            // 
            this.m_lblCreated.AutoSize = true;
            this.m_lblCreated.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCreated.Name = "m_lblCreated";
            this.m_lblCreated.Text = "Created:";
            this.m_lblCreated.Visible = false;
            // 
            // m_txtCreated
            // 
            this.m_txtCreated.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtCreated.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtCreated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtCreated.Name = "m_txtCreated";
            this.m_txtCreated.ReadOnly = true;
            this.m_txtCreated.TabStop = false;
            this.m_txtCreated.Visible = false;
            // 
            // DetailNoteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DetailNoteView";
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblColor;
        private System.Windows.Forms.TextBox m_txtColor;
        private System.Windows.Forms.Label m_lblCreated;
        private System.Windows.Forms.TextBox m_txtCreated;
    }
}
