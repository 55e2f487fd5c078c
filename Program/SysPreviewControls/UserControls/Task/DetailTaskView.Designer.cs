namespace SysPreviewControls.UserControls.Task
{
    partial class DetailTaskView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblStartDate = new System.Windows.Forms.Label();
            this.m_txtStartDate = new System.Windows.Forms.TextBox();
            this.m_lblDueDate = new System.Windows.Forms.Label();
            this.m_txtDueDate = new System.Windows.Forms.TextBox();
            this.m_lblStatus = new System.Windows.Forms.Label();
            this.m_txtStatus = new System.Windows.Forms.TextBox();
            this.m_lblPercentComplete = new System.Windows.Forms.Label();
            this.m_txtPercentComplete = new System.Windows.Forms.TextBox();
            this.m_lblOwner = new System.Windows.Forms.Label();
            this.m_txtOwner = new System.Windows.Forms.TextBox();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblStartDate, 0, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtStartDate, 1, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblDueDate, 0, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtDueDate, 1, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblStatus, 0, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtStatus, 1, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblPercentComplete, 0, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtPercentComplete, 1, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblOwner, 0, 5);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtOwner, 1, 5);
            this.m_tableLayoutPanelFields.RowCount = 6;
            // 
            // m_lblStartDate
            // 
            this.m_lblStartDate.AutoSize = true;
            this.m_lblStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblStartDate.Name = "m_lblStartDate";
            this.m_lblStartDate.Text = "Start Date:";
            this.m_lblStartDate.Visible = false;
            // 
            // m_txtStartDate
            // 
            this.m_txtStartDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtStartDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtStartDate.Name = "m_txtStartDate";
            this.m_txtStartDate.ReadOnly = true;
            this.m_txtStartDate.TabStop = false;
            this.m_txtStartDate.Visible = false;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.AutoSize = true;
            this.m_lblDueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Text = "Due Date:";
            this.m_lblDueDate.Visible = false;
            // 
            // m_txtDueDate
            // 
            this.m_txtDueDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtDueDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtDueDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtDueDate.Name = "m_txtDueDate";
            this.m_txtDueDate.ReadOnly = true;
            this.m_txtDueDate.TabStop = false;
            this.m_txtDueDate.Visible = false;
            // 
            // m_lblStatus
            // 
            this.m_lblStatus.AutoSize = true;
            this.m_lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblStatus.Name = "m_lblStatus";
            this.m_lblStatus.Text = "Status:";
            this.m_lblStatus.Visible = false;
            // 
            // m_txtStatus
            // 
            this.m_txtStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtStatus.Name = "m_txtStatus";
            this.m_txtStatus.ReadOnly = true;
            this.m_txtStatus.TabStop = false;
            this.m_txtStatus.Visible = false;
            // 
            // m_lblPercentComplete
            // 
            this.m_lblPercentComplete.AutoSize = true;
            this.m_lblPercentComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblPercentComplete.Name = "m_lblPercentComplete";
            this.m_lblPercentComplete.Text = "% Complete:";
            this.m_lblPercentComplete.Visible = false;
            // 
            // m_txtPercentComplete
            // 
            this.m_txtPercentComplete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtPercentComplete.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtPercentComplete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtPercentComplete.Name = "m_txtPercentComplete";
            this.m_txtPercentComplete.ReadOnly = true;
            this.m_txtPercentComplete.TabStop = false;
            this.m_txtPercentComplete.Visible = false;
            // 
            // m_lblOwner
            // 
            this.m_lblOwner.AutoSize = true;
            this.m_lblOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblOwner.Name = "m_lblOwner";
            this.m_lblOwner.Text = "Owner:";
            this.m_lblOwner.Visible = false;
            // 
            // m_txtOwner
            // 
            this.m_txtOwner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtOwner.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtOwner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtOwner.Name = "m_txtOwner";
            this.m_txtOwner.ReadOnly = true;
            this.m_txtOwner.TabStop = false;
            this.m_txtOwner.Visible = false;
            // 
            // DetailTaskView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DetailTaskView";
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblStartDate;
        private System.Windows.Forms.TextBox m_txtStartDate;
        private System.Windows.Forms.Label m_lblDueDate;
        private System.Windows.Forms.TextBox m_txtDueDate;
        private System.Windows.Forms.Label m_lblStatus;
        private System.Windows.Forms.TextBox m_txtStatus;
        private System.Windows.Forms.Label m_lblPercentComplete;
        private System.Windows.Forms.TextBox m_txtPercentComplete;
        private System.Windows.Forms.Label m_lblOwner;
        private System.Windows.Forms.TextBox m_txtOwner;
    }
}
