using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysMenuStrip;
using GalneVan.Tools.SysTreeView;

namespace RalneLio.Tools.OutlookComponent
{
    partial class OutlookStyleUIView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the menu, the navigation panels with their trees, and the list and preview panes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sysMenuStrip_Main = new SysMenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.addFileToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.horizontalToolStripMenuItem = new ToolStripMenuItem();
            this.verticalToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.helpTopicsToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.buyToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip_Item = new ContextMenuStrip(this.components);
            this.exportItemToolStripMenuItem = new ToolStripMenuItem();
            this.splitContainer_Main = new SplitContainer();
            this.panel_Trees = new Panel();
            this.sysLabel_NavigationHeader = new SysLabel();
            this.panel_NavigationButtons = new Panel();
            this.splitContainer_ListPreview = new SplitContainer();
            this.panel_List = new Panel();
            this.panel_Preview = new Panel();
            this.sysTreeView_FolderList = new SysTreeView();
            this.splitContainer_Main.Panel1.SuspendLayout();
            this.splitContainer_Main.Panel2.SuspendLayout();
            this.splitContainer_Main.SuspendLayout();
            this.splitContainer_ListPreview.Panel1.SuspendLayout();
            this.splitContainer_ListPreview.Panel2.SuspendLayout();
            this.splitContainer_ListPreview.SuspendLayout();
            this.SuspendLayout();
            //
            // sysMenuStrip_Main
            //
            this.sysMenuStrip_Main.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem, this.viewToolStripMenuItem, this.helpToolStripMenuItem });
            this.sysMenuStrip_Main.Name = "sysMenuStrip_Main";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.addFileToolStripMenuItem, this.exportToolStripMenuItem, this.closeToolStripMenuItem, new ToolStripSeparator(), this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Image = Properties.Resources.Add_File;
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Image = Properties.Resources.Export_2;
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Image = Properties.Resources.Close;
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Image = Properties.Resources.Exit;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.horizontalToolStripMenuItem, this.verticalToolStripMenuItem });
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.horizontalToolStripMenuItem.Name = "horizontalToolStripMenuItem";
            this.horizontalToolStripMenuItem.Image = Properties.Resources.application_tile_horizontal_icon;
            this.horizontalToolStripMenuItem.Click += new System.EventHandler(this.horizontalToolStripMenuItem_Click);
            this.verticalToolStripMenuItem.Name = "verticalToolStripMenuItem";
            this.verticalToolStripMenuItem.Image = Properties.Resources.Fatcow_Farm_Fresh_Application_tile_vertical;
            this.verticalToolStripMenuItem.Click += new System.EventHandler(this.verticalToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.helpTopicsToolStripMenuItem, this.aboutToolStripMenuItem, this.buyToolStripMenuItem });
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
            this.helpTopicsToolStripMenuItem.Image = Properties.Resources.Help;
            this.helpTopicsToolStripMenuItem.Click += new System.EventHandler(this.helpTopicsToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Image = Properties.Resources.About;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.buyToolStripMenuItem.Name = "buyToolStripMenuItem";
            this.buyToolStripMenuItem.Image = Properties.Resources.buy1;
            this.buyToolStripMenuItem.Click += new System.EventHandler(this.buyToolStripMenuItem_Click);
            //
            // contextMenuStrip_Item
            //
            this.contextMenuStrip_Item.Items.AddRange(new ToolStripItem[] { this.exportItemToolStripMenuItem });
            this.contextMenuStrip_Item.Name = "contextMenuStrip_Item";
            this.exportItemToolStripMenuItem.Name = "exportItemToolStripMenuItem";
            this.exportItemToolStripMenuItem.Image = Properties.Resources.document_export;
            this.exportItemToolStripMenuItem.Click += new System.EventHandler(this.exportItemToolStripMenuItem_Click);
            //
            // splitContainer_Main: navigation on the left, list and preview on the right
            //
            this.splitContainer_Main.Dock = DockStyle.Fill;
            this.splitContainer_Main.Name = "splitContainer_Main";
            this.splitContainer_Main.Panel1.Controls.Add(this.panel_Trees);
            this.splitContainer_Main.Panel1.Controls.Add(this.sysLabel_NavigationHeader);
            this.splitContainer_Main.Panel1.Controls.Add(this.panel_NavigationButtons);
            this.splitContainer_Main.Panel2.Controls.Add(this.splitContainer_ListPreview);
            this.splitContainer_Main.Size = new System.Drawing.Size(1000, 676);
            this.splitContainer_Main.SplitterDistance = 250;
            this.panel_Trees.Dock = DockStyle.Fill;
            this.panel_Trees.Name = "panel_Trees";
            this.sysLabel_NavigationHeader.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.sysLabel_NavigationHeader.Dock = DockStyle.Top;
            this.sysLabel_NavigationHeader.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11F, System.Drawing.FontStyle.Bold);
            this.sysLabel_NavigationHeader.Height = 28;
            this.sysLabel_NavigationHeader.Name = "sysLabel_NavigationHeader";
            this.sysLabel_NavigationHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.panel_NavigationButtons.Dock = DockStyle.Bottom;
            this.panel_NavigationButtons.Name = "panel_NavigationButtons";
            //
            // splitContainer_ListPreview: the reading pane
            //
            this.splitContainer_ListPreview.Dock = DockStyle.Fill;
            this.splitContainer_ListPreview.Name = "splitContainer_ListPreview";
            this.splitContainer_ListPreview.Orientation = Orientation.Horizontal;
            this.splitContainer_ListPreview.Panel1.Controls.Add(this.panel_List);
            this.splitContainer_ListPreview.Panel2.Controls.Add(this.panel_Preview);
            this.splitContainer_ListPreview.Size = new System.Drawing.Size(746, 676);
            this.splitContainer_ListPreview.SplitterDistance = 280;
            this.panel_List.Dock = DockStyle.Fill;
            this.panel_List.Name = "panel_List";
            this.panel_Preview.Dock = DockStyle.Fill;
            this.panel_Preview.Name = "panel_Preview";
            //
            // OutlookStyleUIView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer_Main);
            this.Controls.Add(this.sysMenuStrip_Main);
            this.MainMenuStrip = this.sysMenuStrip_Main;
            this.Name = "OutlookStyleUIView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OutlookStyleUIView_Load);
            this.splitContainer_Main.Panel1.ResumeLayout(false);
            this.splitContainer_Main.Panel2.ResumeLayout(false);
            this.splitContainer_Main.ResumeLayout(false);
            this.splitContainer_ListPreview.Panel1.ResumeLayout(false);
            this.splitContainer_ListPreview.Panel2.ResumeLayout(false);
            this.splitContainer_ListPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SysMenuStrip sysMenuStrip_Main;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem horizontalToolStripMenuItem;
        private ToolStripMenuItem verticalToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpTopicsToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem buyToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip_Item;
        private ToolStripMenuItem exportItemToolStripMenuItem;
        private SplitContainer splitContainer_Main;
        private Panel panel_Trees;
        private SysLabel sysLabel_NavigationHeader;
        private Panel panel_NavigationButtons;
        private SplitContainer splitContainer_ListPreview;
        private Panel panel_List;
        private Panel panel_Preview;
        private SysTreeView sysTreeView_FolderList;
    }
}
