namespace GalneVan.Widgets.BriroNex.TabControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class SysContactPreviewTabControl
    {
        private IContainer components = null;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private GalneVan.Widgets.BriroNex.TabPages.View.AttachmentView m_ObjAttachmentView;
        private GalneVan.Widgets.BriroNex.TabPages.View.PropertiesView m_ContactPropertyView;
        private GalneVan.Widgets.BriroNex.TabPages.View.NormalContactView normalContactView1;

        private void InitializeComponent()
        {
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_ContactPropertyView = new GalneVan.Widgets.BriroNex.TabPages.View.PropertiesView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.m_ObjAttachmentView = new GalneVan.Widgets.BriroNex.TabPages.View.AttachmentView();
            this.normalContactView1 = new GalneVan.Widgets.BriroNex.TabPages.View.NormalContactView();
            this.m_tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.tabPage1);
            this.m_tabControl.Controls.Add(this.tabPage2);
            this.m_tabControl.Controls.Add(this.tabPage3);
            this.m_tabControl.Size = new System.Drawing.Size(1270, 684);
            this.m_tabControl.Controls.SetChildIndex(this.tabPage3, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPage2, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPage1, 0);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.tabPage1.Controls.Add(this.normalContactView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1262, 646);
            this.tabPage1.TabIndex = 4;
            this.tabPage1.Text = "tabPage1";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.tabPage2.Controls.Add(this.m_ContactPropertyView);
            this.tabPage2.Location = new System.Drawing.Point(4, 34);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1262, 646);
            this.tabPage2.TabIndex = 5;
            this.tabPage2.Text = "tabPage2";
            // 
            // m_ContactPropertyView
            // 
            this.m_ContactPropertyView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_ContactPropertyView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ContactPropertyView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ContactPropertyView.IsViewAlreadyLoaded = true;
            this.m_ContactPropertyView.Location = new System.Drawing.Point(3, 3);
            this.m_ContactPropertyView.Margin = new System.Windows.Forms.Padding(0);
            this.m_ContactPropertyView.Name = "m_ContactPropertyView";
            this.m_ContactPropertyView.Size = new System.Drawing.Size(1256, 640);
            this.m_ContactPropertyView.TabIndex = 0;
            this.m_ContactPropertyView.ViewContainer = null;
            this.m_ContactPropertyView.ViewParent = null;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.tabPage3.Controls.Add(this.m_ObjAttachmentView);
            this.tabPage3.Location = new System.Drawing.Point(4, 34);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1262, 646);
            this.tabPage3.TabIndex = 6;
            this.tabPage3.Text = "tabPage3";
            // 
            // m_ObjAttachmentView
            // 
            this.m_ObjAttachmentView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_ObjAttachmentView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ObjAttachmentView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ObjAttachmentView.IsViewAlreadyLoaded = true;
            this.m_ObjAttachmentView.Location = new System.Drawing.Point(3, 3);
            this.m_ObjAttachmentView.Margin = new System.Windows.Forms.Padding(0);
            this.m_ObjAttachmentView.Name = "m_ObjAttachmentView";
            this.m_ObjAttachmentView.Size = new System.Drawing.Size(1256, 640);
            this.m_ObjAttachmentView.TabIndex = 0;
            this.m_ObjAttachmentView.ViewContainer = null;
            this.m_ObjAttachmentView.ViewParent = null;
            // 
            // normalContactView1
            // 
            this.normalContactView1.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.normalContactView1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.normalContactView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.normalContactView1.IsViewAlreadyLoaded = true;
            this.normalContactView1.Location = new System.Drawing.Point(3, 3);
            this.normalContactView1.Margin = new System.Windows.Forms.Padding(0);
            this.normalContactView1.Name = "normalContactView1";
            this.normalContactView1.Size = new System.Drawing.Size(1256, 640);
            this.normalContactView1.TabIndex = 2;
            this.normalContactView1.ViewContainer = null;
            this.normalContactView1.ViewParent = null;
            // 
            // SysContactPreviewTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SysContactPreviewTabControl";
            this.Size = new System.Drawing.Size(1270, 684);
            this.Load += new System.EventHandler(this.SysContactPreviewTabControl_Load);
            this.m_tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
