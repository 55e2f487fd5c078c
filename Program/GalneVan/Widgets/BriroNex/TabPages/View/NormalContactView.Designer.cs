namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    partial class NormalContactView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblFullName = new System.Windows.Forms.Label();
            this.m_txtFullName = new System.Windows.Forms.TextBox();
            this.m_lblCompanyName = new System.Windows.Forms.Label();
            this.m_txtCompanyName = new System.Windows.Forms.TextBox();
            this.m_lblFileAs = new System.Windows.Forms.Label();
            this.m_txtFileAs = new System.Windows.Forms.TextBox();
            this.m_lblBusinessPhone = new System.Windows.Forms.Label();
            this.m_txtBusinessPhone = new System.Windows.Forms.TextBox();
            this.m_lblHomePhone = new System.Windows.Forms.Label();
            this.m_txtHomePhone = new System.Windows.Forms.TextBox();
            this.m_lblMobilePhone = new System.Windows.Forms.Label();
            this.m_txtMobilePhone = new System.Windows.Forms.TextBox();
            this.m_lblBusinessFax = new System.Windows.Forms.Label();
            this.m_txtBusinessFax = new System.Windows.Forms.TextBox();
            this.m_lblDLName = new System.Windows.Forms.Label();
            this.m_txtDLName = new System.Windows.Forms.TextBox();
            this.m_lblMembers = new System.Windows.Forms.Label();
            this.m_txtMembers = new System.Windows.Forms.TextBox();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblFullName, 0, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtFullName, 1, 1);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblCompanyName, 0, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtCompanyName, 1, 2);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblFileAs, 0, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtFileAs, 1, 3);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblBusinessPhone, 0, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtBusinessPhone, 1, 4);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblHomePhone, 0, 5);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtHomePhone, 1, 5);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblMobilePhone, 0, 6);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtMobilePhone, 1, 6);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblBusinessFax, 0, 7);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtBusinessFax, 1, 7);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblDLName, 0, 8);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtDLName, 1, 8);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblMembers, 0, 9);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtMembers, 1, 9);
            this.m_tableLayoutPanelFields.RowCount = 10;
            // 
            // m_lblFullName
            // 
            this.m_lblFullName.AutoSize = true;
            this.m_lblFullName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblFullName.Name = "m_lblFullName";
            this.m_lblFullName.Text = "Full Name:";
            this.m_lblFullName.Visible = false;
            // 
            // m_txtFullName
            // 
            this.m_txtFullName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtFullName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtFullName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtFullName.Name = "m_txtFullName";
            this.m_txtFullName.ReadOnly = true;
            this.m_txtFullName.TabStop = false;
            this.m_txtFullName.Visible = false;
            // 
            // m_lblCompanyName
            // 
            this.m_lblCompanyName.AutoSize = true;
            this.m_lblCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCompanyName.Name = "m_lblCompanyName";
            this.m_lblCompanyName.Text = "Company:";
            this.m_lblCompanyName.Visible = false;
            // 
            // m_txtCompanyName
            // 
            this.m_txtCompanyName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtCompanyName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtCompanyName.Name = "m_txtCompanyName";
            this.m_txtCompanyName.ReadOnly = true;
            this.m_txtCompanyName.TabStop = false;
            this.m_txtCompanyName.Visible = false;
            // 
            // m_lblFileAs
            // 
            this.m_lblFileAs.AutoSize = true;
            this.m_lblFileAs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblFileAs.Name = "m_lblFileAs";
            this.m_lblFileAs.Text = "File As:";
            this.m_lblFileAs.Visible = false;
            // 
            // m_txtFileAs
            // 
            this.m_txtFileAs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtFileAs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtFileAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtFileAs.Name = "m_txtFileAs";
            this.m_txtFileAs.ReadOnly = true;
            this.m_txtFileAs.TabStop = false;
            this.m_txtFileAs.Visible = false;
            // 
            // m_lblBusinessPhone
            // 
            this.m_lblBusinessPhone.AutoSize = true;
            this.m_lblBusinessPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblBusinessPhone.Name = "m_lblBusinessPhone";
            this.m_lblBusinessPhone.Text = "Business:";
            this.m_lblBusinessPhone.Visible = false;
            // 
            // m_txtBusinessPhone
            // 
            this.m_txtBusinessPhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtBusinessPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtBusinessPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtBusinessPhone.Name = "m_txtBusinessPhone";
            this.m_txtBusinessPhone.ReadOnly = true;
            this.m_txtBusinessPhone.TabStop = false;
            this.m_txtBusinessPhone.Visible = false;
            // 
            // m_lblHomePhone
            // 
            this.m_lblHomePhone.AutoSize = true;
            this.m_lblHomePhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblHomePhone.Name = "m_lblHomePhone";
            this.m_lblHomePhone.Text = "Home:";
            this.m_lblHomePhone.Visible = false;
            // 
            // m_txtHomePhone
            // 
            this.m_txtHomePhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtHomePhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtHomePhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtHomePhone.Name = "m_txtHomePhone";
            this.m_txtHomePhone.ReadOnly = true;
            this.m_txtHomePhone.TabStop = false;
            this.m_txtHomePhone.Visible = false;
            // 
            // m_lblMobilePhone
            // 
            this.m_lblMobilePhone.AutoSize = true;
            this.m_lblMobilePhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblMobilePhone.Name = "m_lblMobilePhone";
            this.m_lblMobilePhone.Text = "Mobile:";
            this.m_lblMobilePhone.Visible = false;
            // 
            // m_txtMobilePhone
            // 
            this.m_txtMobilePhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtMobilePhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtMobilePhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtMobilePhone.Name = "m_txtMobilePhone";
            this.m_txtMobilePhone.ReadOnly = true;
            this.m_txtMobilePhone.TabStop = false;
            this.m_txtMobilePhone.Visible = false;
            // 
            // m_lblBusinessFax
            // 
            this.m_lblBusinessFax.AutoSize = true;
            this.m_lblBusinessFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblBusinessFax.Name = "m_lblBusinessFax";
            this.m_lblBusinessFax.Text = "Business Fax:";
            this.m_lblBusinessFax.Visible = false;
            // 
            // m_txtBusinessFax
            // 
            this.m_txtBusinessFax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtBusinessFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtBusinessFax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtBusinessFax.Name = "m_txtBusinessFax";
            this.m_txtBusinessFax.ReadOnly = true;
            this.m_txtBusinessFax.TabStop = false;
            this.m_txtBusinessFax.Visible = false;
            // 
            // m_lblDLName
            // 
            this.m_lblDLName.AutoSize = true;
            this.m_lblDLName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDLName.Name = "m_lblDLName";
            this.m_lblDLName.Text = "Group Name:";
            this.m_lblDLName.Visible = false;
            // 
            // m_txtDLName
            // 
            this.m_txtDLName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtDLName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtDLName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtDLName.Name = "m_txtDLName";
            this.m_txtDLName.ReadOnly = true;
            this.m_txtDLName.TabStop = false;
            this.m_txtDLName.Visible = false;
            // 
            // m_lblMembers
            // 
            this.m_lblMembers.AutoSize = true;
            this.m_lblMembers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblMembers.Name = "m_lblMembers";
            this.m_lblMembers.Text = "Members:";
            this.m_lblMembers.Visible = false;
            // 
            // m_txtMembers
            // 
            this.m_txtMembers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtMembers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtMembers.Name = "m_txtMembers";
            this.m_txtMembers.ReadOnly = true;
            this.m_txtMembers.TabStop = false;
            this.m_txtMembers.Visible = false;
            // 
            // NormalContactView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NormalContactView";
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblFullName;
        private System.Windows.Forms.TextBox m_txtFullName;
        private System.Windows.Forms.Label m_lblCompanyName;
        private System.Windows.Forms.TextBox m_txtCompanyName;
        private System.Windows.Forms.Label m_lblFileAs;
        private System.Windows.Forms.TextBox m_txtFileAs;
        private System.Windows.Forms.Label m_lblBusinessPhone;
        private System.Windows.Forms.TextBox m_txtBusinessPhone;
        private System.Windows.Forms.Label m_lblHomePhone;
        private System.Windows.Forms.TextBox m_txtHomePhone;
        private System.Windows.Forms.Label m_lblMobilePhone;
        private System.Windows.Forms.TextBox m_txtMobilePhone;
        private System.Windows.Forms.Label m_lblBusinessFax;
        private System.Windows.Forms.TextBox m_txtBusinessFax;
        private System.Windows.Forms.Label m_lblDLName;
        private System.Windows.Forms.TextBox m_txtDLName;
        private System.Windows.Forms.Label m_lblMembers;
        private System.Windows.Forms.TextBox m_txtMembers;
    }
}
