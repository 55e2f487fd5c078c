/*
 * Shows a fixed-size dialog filled by one clickable picture box whose background image comes from
 * the form's resources. Load titles the window with the company and product names. A click on the
 * picture starts a browser process with the text kept in the picture box's Tag and then disposes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logger;
using System.Diagnostics;
using GalneVan.Tools.SysPictureBox;
namespace RalneLio.Tools.OutlookComponent.View
{
    public class ViewerProView : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysPictureBoxPro;

        public ViewerProView()
        {
            
            InitializeComponent();
        }      

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewerProView));
            this.sysPictureBoxPro = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxPro)).BeginInit();
            this.SuspendLayout();
            // 
            // sysPictureBoxPro
            // 
            this.sysPictureBoxPro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sysPictureBoxPro.BackgroundImage")));
            this.sysPictureBoxPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPictureBoxPro.Location = new System.Drawing.Point(0, 0);
            this.sysPictureBoxPro.Name = "sysPictureBoxPro";
            this.sysPictureBoxPro.Size = new System.Drawing.Size(502, 265);
            this.sysPictureBoxPro.TabIndex = 0;
            this.sysPictureBoxPro.TabStop = false;
            this.sysPictureBoxPro.Tag = " http://www.vendor.example/exchange-edb-viewer-pro.html ";
            this.sysPictureBoxPro.Click += new System.EventHandler(this.sysPictureBoxPro_Click);
            // 
            // ViewerProView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 265);
            this.Controls.Add(this.sysPictureBoxPro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewerProView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "http://www.vendor.example/exchange-edb-viewer-pro.html ";
            this.Load += new System.EventHandler(this.ViewerProView_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewerProView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxPro)).EndInit();
            this.ResumeLayout(false);
        }

       #region Event Handlers       
        private void sysPictureBoxPro_Click(object sender, EventArgs e)
        {
            // The argument comes from the picture box's Tag, not the form's Tag, and is passed
            // exactly as stored, including any surrounding spaces.
            System.Diagnostics.Process.Start("IEXPLORE.EXE", sysPictureBoxPro.Tag.ToString());
            Dispose();
        }
        #endregion

        private void ViewerProView_FormClosing(object sender, FormClosingEventArgs e)
        {
            Dispose();
        }

        private void ViewerProView_Load(object sender, EventArgs e)
        {
            this.Text = Common.Strings.Company + " " + Common.Strings.Product;
           
        }
   }
}
