namespace SysPreviewControls.UserControls.Task
{
    partial class DetailCalendarView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocation = new System.Windows.Forms.Label();
            this.m_txtLocation = new System.Windows.Forms.TextBox();
            this.m_lblStart = new System.Windows.Forms.Label();
            this.m_txtStart = new System.Windows.Forms.TextBox();
            this.m_lblEnd = new System.Windows.Forms.Label();
            this.m_txtEnd = new System.Windows.Forms.TextBox();
            this.m_lblRecurrence = new System.Windows.Forms.Label();
            this.m_txtRecurrence = new System.Windows.Forms.TextBox();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblLocation, 0, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtLocation, 1, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblStart, 0, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtStart, 1, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblEnd, 0, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtEnd, 1, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblRecurrence, 0, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtRecurrence, 1, 4);
            this.m_tableLayoutPanelFields.RowCount = 5;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.AutoSize = true;
            this.m_lblLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Text = "Location:";
            this.m_lblLocation.Visible = false;
            // 
            // m_txtLocation
            // 
            this.m_txtLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtLocation.Name = "m_txtLocation";
            this.m_txtLocation.ReadOnly = true;
            this.m_txtLocation.TabStop = false;
            this.m_txtLocation.Visible = false;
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
            // m_lblEnd
            // 
            this.m_lblEnd.AutoSize = true;
            this.m_lblEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblEnd.Name = "m_lblEnd";
            this.m_lblEnd.Text = "End:";
            this.m_lblEnd.Visible = false;
            // 
            // m_txtEnd
            // 
            this.m_txtEnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtEnd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtEnd.Name = "m_txtEnd";
            this.m_txtEnd.ReadOnly = true;
            this.m_txtEnd.TabStop = false;
            this.m_txtEnd.Visible = false;
            // 
            // m_lblRecurrence
            // 
            this.m_lblRecurrence.AutoSize = true;
            this.m_lblRecurrence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblRecurrence.Name = "m_lblRecurrence";
            this.m_lblRecurrence.Text = "Recurrence:";
            this.m_lblRecurrence.Visible = false;
            // 
            // m_txtRecurrence
            // 
            this.m_txtRecurrence.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtRecurrence.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtRecurrence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtRecurrence.Name = "m_txtRecurrence";
            this.m_txtRecurrence.ReadOnly = true;
            this.m_txtRecurrence.TabStop = false;
            this.m_txtRecurrence.Visible = false;
            // 
            // DetailCalendarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DetailCalendarView";
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblLocation;
        private System.Windows.Forms.TextBox m_txtLocation;
        private System.Windows.Forms.Label m_lblStart;
        private System.Windows.Forms.TextBox m_txtStart;
        private System.Windows.Forms.Label m_lblEnd;
        private System.Windows.Forms.TextBox m_txtEnd;
        private System.Windows.Forms.Label m_lblRecurrence;
        private System.Windows.Forms.TextBox m_txtRecurrence;
    }
}
