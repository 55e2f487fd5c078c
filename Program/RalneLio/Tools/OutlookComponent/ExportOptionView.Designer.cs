#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysTreeView;

#endregion

namespace RalneLio.Tools.OutlookComponent
{
    public class ExportOptionView : SysForm
    {
        #region [ Variable/Constant/Delegate Declaration ]

        private const string CLASS_NAME = "ExportOptionView";

        private System.ComponentModel.IContainer components;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel_Main;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Title;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Bottom;
        private GalneVan.Tools.SysButton.SysButton sysButton_Cancel;
        private GalneVan.Tools.SysButton.SysButton sysButton_Export;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Body;
        private GalneVan.Tools.SysButton.SysGroupBox sysgroupBox_ExportAs;
        private GalneVan.Tools.SysButton.SysButton sysButton_Browse;
        private GalneVan.Tools.SysTableLayout.SysTextBox sysTextBox_DestPath;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_EML;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_MSG;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_PST;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_PSTDescpn;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_MSGDescpn;
        private GalneVan.Tools.SysButton.SysLabel sysLabelEMLDescpn;
        private GalneVan.Tools.SysButton.SysGroupBox sysGrpBox_NamConv;
        private System.Windows.Forms.ComboBox comboBox_NamConv;
        private GalneVan.Tools.SysButton.SysGroupBox sysGroupBox_Dest;
        private GalneVan.Tools.SysButton.SysLabel sysLabelPDFDecpn;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtnPDF;
        private GalneVan.Tools.SysPanel.SysPanel sysPnlMainBody;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_FolderTree;
        private GalneVan.Tools.SysButton.SysGroupBox sysGrpBox_FolderTree;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_FolderList;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblLayOutPnl_ExpOptions;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_ExpAs;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_NamingConv;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_Dest;
        private GalneVan.Tools.SysButton.SysLabel sysLbl_SelectDestMsg;
        private GalneVan.Tools.SysButton.SysLabel sysLbl_EMLMsg;

        private ExportOptionPresenter m_ExpOptPresenterObj;
        private String destPath;
        private Common.ExportAs expAs;
        private Common.ExportType expType;
        private Common.NamingConvention nameConv;
        private Boolean expCanceled;
        private bool m_FolderSelected;

        /// <summary>
        /// Defines delegate to be invoked after check.
        /// </summary>
        /// <param name="e"></param>
        internal delegate void TreeViewAfterChk(TreeNode e);

        #endregion [  End Of Variable/Constant/Delegate Declaration  ]

        #region [ Constructor ]

        /// <summary>
        /// Initializes ExportOptionView class.
        /// </summary>
        public ExportOptionView()
        {
            InitializeComponent();
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            m_ExpOptPresenterObj = new ExportOptionPresenter(this);
            Width = sysPanel_Body.Width;
            Init();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region [ Initialize Component ]

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportOptionView));
            this.sysTableLayoutPanel_Main = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Export = new GalneVan.Tools.SysButton.SysButton();
            this.sysPnlMainBody = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysPnl_FolderTree = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBox_FolderTree = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysTreeView_FolderList = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysPanel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysTblLayOutPnl_ExpOptions = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPnl_ExpAs = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysgroupBox_ExportAs = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysLbl_EMLMsg = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtnPDF = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabelPDFDecpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtn_EML = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabelEMLDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtn_MSG = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabel_MSGDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtn_PST = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabel_PSTDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPnl_NamingConv = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBox_NamConv = new GalneVan.Tools.SysButton.SysGroupBox();
            this.comboBox_NamConv = new System.Windows.Forms.ComboBox();
            this.sysPnl_Dest = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBox_Dest = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysLbl_SelectDestMsg = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_DestPath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysTableLayoutPanel_Main.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.sysPnlMainBody.SuspendLayout();
            this.sysPnl_FolderTree.SuspendLayout();
            this.sysGrpBox_FolderTree.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysTblLayOutPnl_ExpOptions.SuspendLayout();
            this.sysPnl_ExpAs.SuspendLayout();
            this.sysgroupBox_ExportAs.SuspendLayout();
            this.sysPnl_NamingConv.SuspendLayout();
            this.sysGrpBox_NamConv.SuspendLayout();
            this.sysPnl_Dest.SuspendLayout();
            this.sysGroupBox_Dest.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanel_Main
            // 
            this.sysTableLayoutPanel_Main.ColumnCount = 1;
            this.sysTableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Bottom, 0, 2);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPnlMainBody, 0, 1);
            this.sysTableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Main.Name = "sysTableLayoutPanel_Main";
            this.sysTableLayoutPanel_Main.RowCount = 3;
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.sysTableLayoutPanel_Main.Size = new System.Drawing.Size(675, 363);
            this.sysTableLayoutPanel_Main.TabIndex = 0;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sysPanel_Title.BackgroundImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.TitleBack;
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Movable = true;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Title.Size = new System.Drawing.Size(675, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(90, 15);
            this.sysLabel_Title.TabIndex = 0;
            this.sysLabel_Title.Text = "Export Options";
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackgroundImage = RalneLio.Tools.OutlookComponent.Properties.Resources.back3;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Export);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(0, 331);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Movable = false;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(675, 32);
            this.sysPanel_Bottom.TabIndex = 1;
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(597, 5);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Text = "Cancel";
            this.sysButton_Cancel.UseVisualStyleBackColor = true;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // sysButton_Export
            // 
            this.sysButton_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Export.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Export.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Export.Location = new System.Drawing.Point(516, 5);
            this.sysButton_Export.Name = "sysButton_Export";
            this.sysButton_Export.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Export.TabIndex = 0;
            this.sysButton_Export.Text = "Export";
            this.sysButton_Export.UseVisualStyleBackColor = true;
            this.sysButton_Export.Click += new System.EventHandler(this.sysButton_Export_Click);
            // 
            // sysPnlMainBody
            // 
            this.sysPnlMainBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnlMainBody.Controls.Add(this.sysPnl_FolderTree);
            this.sysPnlMainBody.Controls.Add(this.sysPanel_Body);
            this.sysPnlMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlMainBody.DoubleBuffer = false;
            this.sysPnlMainBody.IsCurledEdge = false;
            this.sysPnlMainBody.Location = new System.Drawing.Point(0, 25);
            this.sysPnlMainBody.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlMainBody.Movable = false;
            this.sysPnlMainBody.Name = "sysPnlMainBody";
            this.sysPnlMainBody.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnlMainBody.Size = new System.Drawing.Size(675, 306);
            this.sysPnlMainBody.TabIndex = 2;
            // 
            // sysPnl_FolderTree
            // 
            this.sysPnl_FolderTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnl_FolderTree.Controls.Add(this.sysGrpBox_FolderTree);
            this.sysPnl_FolderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_FolderTree.DoubleBuffer = false;
            this.sysPnl_FolderTree.IsCurledEdge = false;
            this.sysPnl_FolderTree.Location = new System.Drawing.Point(368, 0);
            this.sysPnl_FolderTree.Movable = false;
            this.sysPnl_FolderTree.Name = "sysPnl_FolderTree";
            this.sysPnl_FolderTree.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_FolderTree.Size = new System.Drawing.Size(307, 306);
            this.sysPnl_FolderTree.TabIndex = 3;
            this.sysPnl_FolderTree.Visible = false;
            // 
            // sysGrpBox_FolderTree
            // 
            this.sysGrpBox_FolderTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sysGrpBox_FolderTree.Controls.Add(this.sysTreeView_FolderList);
            this.sysGrpBox_FolderTree.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_FolderTree.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_FolderTree.Location = new System.Drawing.Point(0, 0);
            this.sysGrpBox_FolderTree.Name = "sysGrpBox_FolderTree";
            this.sysGrpBox_FolderTree.Size = new System.Drawing.Size(304, 302);
            this.sysGrpBox_FolderTree.TabIndex = 0;
            this.sysGrpBox_FolderTree.TabStop = false;
            this.sysGrpBox_FolderTree.Text = "Select folders";
            // 
            // sysTreeView_FolderList
            // 
            this.sysTreeView_FolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sysTreeView_FolderList.CheckBoxes = true;
            this.sysTreeView_FolderList.FullRowSelect = true;
            this.sysTreeView_FolderList.Location = new System.Drawing.Point(6, 18);
            this.sysTreeView_FolderList.Name = "sysTreeView_FolderList";
            this.sysTreeView_FolderList.ShowLines = false;
            this.sysTreeView_FolderList.Size = new System.Drawing.Size(292, 276);
            this.sysTreeView_FolderList.TabIndex = 0;
            this.sysTreeView_FolderList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeView_FolderList_AfterCheck);
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPanel_Body.Controls.Add(this.sysTblLayOutPnl_ExpOptions);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Left;
            this.sysPanel_Body.DoubleBuffer = false;
            this.sysPanel_Body.IsCurledEdge = false;
            this.sysPanel_Body.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Body.Movable = false;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Body.Size = new System.Drawing.Size(368, 306);
            this.sysPanel_Body.TabIndex = 2;
            // 
            // sysTblLayOutPnl_ExpOptions
            // 
            this.sysTblLayOutPnl_ExpOptions.ColumnCount = 1;
            this.sysTblLayOutPnl_ExpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_ExpAs, 0, 0);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_NamingConv, 0, 1);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_Dest, 0, 2);
            this.sysTblLayOutPnl_ExpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblLayOutPnl_ExpOptions.Location = new System.Drawing.Point(0, 0);
            this.sysTblLayOutPnl_ExpOptions.Name = "sysTblLayOutPnl_ExpOptions";
            this.sysTblLayOutPnl_ExpOptions.RowCount = 3;
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 59.01639F));
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.70492F));
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.62295F));
            this.sysTblLayOutPnl_ExpOptions.Size = new System.Drawing.Size(368, 306);
            this.sysTblLayOutPnl_ExpOptions.TabIndex = 5;
            // 
            // sysPnl_ExpAs
            // 
            this.sysPnl_ExpAs.Controls.Add(this.sysgroupBox_ExportAs);
            this.sysPnl_ExpAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_ExpAs.DoubleBuffer = false;
            this.sysPnl_ExpAs.IsCurledEdge = false;
            this.sysPnl_ExpAs.Location = new System.Drawing.Point(0, 0);
            this.sysPnl_ExpAs.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_ExpAs.Movable = false;
            this.sysPnl_ExpAs.Name = "sysPnl_ExpAs";
            this.sysPnl_ExpAs.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_ExpAs.Size = new System.Drawing.Size(368, 181);
            this.sysPnl_ExpAs.TabIndex = 0;
            // 
            // sysgroupBox_ExportAs
            // 
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLbl_EMLMsg);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtnPDF);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelPDFDecpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_EML);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelEMLDescpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_MSG);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabel_MSGDescpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_PST);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabel_PSTDescpn);
            this.sysgroupBox_ExportAs.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysgroupBox_ExportAs.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysgroupBox_ExportAs.Location = new System.Drawing.Point(3, 0);
            this.sysgroupBox_ExportAs.Name = "sysgroupBox_ExportAs";
            this.sysgroupBox_ExportAs.Size = new System.Drawing.Size(360, 179);
            this.sysgroupBox_ExportAs.TabIndex = 0;
            this.sysgroupBox_ExportAs.TabStop = false;
            this.sysgroupBox_ExportAs.Text = "Export As";
            // 
            // sysLbl_EMLMsg
            // 
            this.sysLbl_EMLMsg.AutoSize = true;
            this.sysLbl_EMLMsg.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLbl_EMLMsg.ForeColor = System.Drawing.Color.Red;
            this.sysLbl_EMLMsg.Location = new System.Drawing.Point(25, 127);
            this.sysLbl_EMLMsg.Name = "sysLbl_EMLMsg";
            this.sysLbl_EMLMsg.Size = new System.Drawing.Size(132, 13);
            this.sysLbl_EMLMsg.TabIndex = 8;
            this.sysLbl_EMLMsg.Text = "(Applicable only for mails.)";
            this.sysLbl_EMLMsg.Visible = false;
            // 
            // sysRadioBtnPDF
            // 
            this.sysRadioBtnPDF.AutoSize = true;
            this.sysRadioBtnPDF.Location = new System.Drawing.Point(9, 145);
            this.sysRadioBtnPDF.Name = "sysRadioBtnPDF";
            this.sysRadioBtnPDF.Size = new System.Drawing.Size(46, 17);
            this.sysRadioBtnPDF.TabIndex = 6;
            this.sysRadioBtnPDF.Text = "PDF";
            this.sysRadioBtnPDF.UseVisualStyleBackColor = true;
            this.sysRadioBtnPDF.CheckedChanged += new System.EventHandler(this.sysRadioBtnPDF_CheckedChanged);
            // 
            // sysLabelPDFDecpn
            // 
            this.sysLabelPDFDecpn.AutoSize = true;
            this.sysLabelPDFDecpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelPDFDecpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabelPDFDecpn.Location = new System.Drawing.Point(52, 147);
            this.sysLabelPDFDecpn.Name = "sysLabelPDFDecpn";
            this.sysLabelPDFDecpn.Size = new System.Drawing.Size(107, 13);
            this.sysLabelPDFDecpn.TabIndex = 7;
            this.sysLabelPDFDecpn.Text = "(exports as (.pdf) files.)";
            // 
            // sysRadioBtn_EML
            // 
            this.sysRadioBtn_EML.AutoSize = true;
            this.sysRadioBtn_EML.Location = new System.Drawing.Point(9, 107);
            this.sysRadioBtn_EML.Name = "sysRadioBtn_EML";
            this.sysRadioBtn_EML.Size = new System.Drawing.Size(48, 17);
            this.sysRadioBtn_EML.TabIndex = 2;
            this.sysRadioBtn_EML.Text = "EML";
            this.sysRadioBtn_EML.UseVisualStyleBackColor = true;
            this.sysRadioBtn_EML.CheckedChanged += new System.EventHandler(this.sysRadioBtn_EML_CheckedChanged);
            // 
            // sysLabelEMLDescpn
            // 
            this.sysLabelEMLDescpn.AutoSize = true;
            this.sysLabelEMLDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelEMLDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabelEMLDescpn.Location = new System.Drawing.Point(53, 109);
            this.sysLabelEMLDescpn.Name = "sysLabelEMLDescpn";
            this.sysLabelEMLDescpn.Size = new System.Drawing.Size(99, 13);
            this.sysLabelEMLDescpn.TabIndex = 5;
            this.sysLabelEMLDescpn.Text = "(RFC 822(.eml) files.)";
            // 
            // sysRadioBtn_MSG
            // 
            this.sysRadioBtn_MSG.AutoSize = true;
            this.sysRadioBtn_MSG.Location = new System.Drawing.Point(9, 69);
            this.sysRadioBtn_MSG.Name = "sysRadioBtn_MSG";
            this.sysRadioBtn_MSG.Size = new System.Drawing.Size(50, 17);
            this.sysRadioBtn_MSG.TabIndex = 1;
            this.sysRadioBtn_MSG.Text = "MSG";
            this.sysRadioBtn_MSG.UseVisualStyleBackColor = true;
            this.sysRadioBtn_MSG.CheckedChanged += new System.EventHandler(this.sysRadioBtn_MSG_CheckedChanged);
            // 
            // sysLabel_MSGDescpn
            // 
            this.sysLabel_MSGDescpn.AutoSize = true;
            this.sysLabel_MSGDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_MSGDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabel_MSGDescpn.Location = new System.Drawing.Point(55, 71);
            this.sysLabel_MSGDescpn.Name = "sysLabel_MSGDescpn";
            this.sysLabel_MSGDescpn.Size = new System.Drawing.Size(175, 13);
            this.sysLabel_MSGDescpn.TabIndex = 4;
            this.sysLabel_MSGDescpn.Text = "(exports as Mail message (.msg) files.)";
            // 
            // sysRadioBtn_PST
            // 
            this.sysRadioBtn_PST.AutoSize = true;
            this.sysRadioBtn_PST.Location = new System.Drawing.Point(9, 32);
            this.sysRadioBtn_PST.Name = "sysRadioBtn_PST";
            this.sysRadioBtn_PST.Size = new System.Drawing.Size(44, 17);
            this.sysRadioBtn_PST.TabIndex = 0;
            this.sysRadioBtn_PST.Text = "PST";
            this.sysRadioBtn_PST.UseVisualStyleBackColor = true;
            this.sysRadioBtn_PST.CheckedChanged += new System.EventHandler(this.sysRadioBtn_PST_CheckedChanged);
            // 
            // sysLabel_PSTDescpn
            // 
            this.sysLabel_PSTDescpn.AutoSize = true;
            this.sysLabel_PSTDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_PSTDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabel_PSTDescpn.Location = new System.Drawing.Point(49, 34);
            this.sysLabel_PSTDescpn.Name = "sysLabel_PSTDescpn";
            this.sysLabel_PSTDescpn.Size = new System.Drawing.Size(191, 13);
            this.sysLabel_PSTDescpn.TabIndex = 3;
            this.sysLabel_PSTDescpn.Text = "(exports as Microsoft Outllook (.pst) files.)";
            // 
            // sysPnl_NamingConv
            // 
            this.sysPnl_NamingConv.Controls.Add(this.sysGrpBox_NamConv);
            this.sysPnl_NamingConv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_NamingConv.DoubleBuffer = false;
            this.sysPnl_NamingConv.IsCurledEdge = false;
            this.sysPnl_NamingConv.Location = new System.Drawing.Point(0, 181);
            this.sysPnl_NamingConv.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_NamingConv.Movable = false;
            this.sysPnl_NamingConv.Name = "sysPnl_NamingConv";
            this.sysPnl_NamingConv.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_NamingConv.Size = new System.Drawing.Size(368, 54);
            this.sysPnl_NamingConv.TabIndex = 1;
            // 
            // sysGrpBox_NamConv
            // 
            this.sysGrpBox_NamConv.Controls.Add(this.comboBox_NamConv);
            this.sysGrpBox_NamConv.Enabled = false;
            this.sysGrpBox_NamConv.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_NamConv.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_NamConv.Location = new System.Drawing.Point(3, -1);
            this.sysGrpBox_NamConv.Name = "sysGrpBox_NamConv";
            this.sysGrpBox_NamConv.Size = new System.Drawing.Size(360, 53);
            this.sysGrpBox_NamConv.TabIndex = 3;
            this.sysGrpBox_NamConv.TabStop = false;
            this.sysGrpBox_NamConv.Text = "Naming Convention(applicable only for mails)";
            // 
            // comboBox_NamConv
            // 
            this.comboBox_NamConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NamConv.Enabled = false;
            this.comboBox_NamConv.FormattingEnabled = true;
            this.comboBox_NamConv.Location = new System.Drawing.Point(9, 19);
            this.comboBox_NamConv.Name = "comboBox_NamConv";
            this.comboBox_NamConv.Size = new System.Drawing.Size(345, 21);
            this.comboBox_NamConv.TabIndex = 0;
            this.comboBox_NamConv.SelectedIndexChanged += new System.EventHandler(this.comboBox_NamConv_SelectedIndexChanged);
            // 
            // sysPnl_Dest
            // 
            this.sysPnl_Dest.Controls.Add(this.sysGroupBox_Dest);
            this.sysPnl_Dest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_Dest.DoubleBuffer = false;
            this.sysPnl_Dest.IsCurledEdge = false;
            this.sysPnl_Dest.Location = new System.Drawing.Point(0, 235);
            this.sysPnl_Dest.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_Dest.Movable = false;
            this.sysPnl_Dest.Name = "sysPnl_Dest";
            this.sysPnl_Dest.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_Dest.Size = new System.Drawing.Size(368, 71);
            this.sysPnl_Dest.TabIndex = 2;
            // 
            // sysGroupBox_Dest
            // 
            this.sysGroupBox_Dest.Controls.Add(this.sysLbl_SelectDestMsg);
            this.sysGroupBox_Dest.Controls.Add(this.sysTextBox_DestPath);
            this.sysGroupBox_Dest.Controls.Add(this.sysButton_Browse);
            this.sysGroupBox_Dest.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBox_Dest.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_Dest.Location = new System.Drawing.Point(3, 0);
            this.sysGroupBox_Dest.Name = "sysGroupBox_Dest";
            this.sysGroupBox_Dest.Size = new System.Drawing.Size(360, 71);
            this.sysGroupBox_Dest.TabIndex = 4;
            this.sysGroupBox_Dest.TabStop = false;
            this.sysGroupBox_Dest.Text = "Destination";
            // 
            // sysLbl_SelectDestMsg
            // 
            this.sysLbl_SelectDestMsg.AutoSize = true;
            this.sysLbl_SelectDestMsg.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLbl_SelectDestMsg.ForeColor = System.Drawing.Color.Blue;
            this.sysLbl_SelectDestMsg.Location = new System.Drawing.Point(9, 46);
            this.sysLbl_SelectDestMsg.Name = "sysLbl_SelectDestMsg";
            this.sysLbl_SelectDestMsg.Size = new System.Drawing.Size(51, 13);
            this.sysLbl_SelectDestMsg.TabIndex = 1;
            this.sysLbl_SelectDestMsg.Text = "sysLabel1";
            // 
            // sysTextBox_DestPath
            // 
            this.sysTextBox_DestPath.Location = new System.Drawing.Point(9, 21);
            this.sysTextBox_DestPath.Name = "sysTextBox_DestPath";
            this.sysTextBox_DestPath.Size = new System.Drawing.Size(264, 22);
            this.sysTextBox_DestPath.TabIndex = 1;
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Browse.Location = new System.Drawing.Point(279, 21);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Browse.TabIndex = 2;
            this.sysButton_Browse.Text = "Browse";
            this.sysButton_Browse.UseVisualStyleBackColor = true;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // ExportOptionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 363);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.sysTableLayoutPanel_Main.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.sysPnlMainBody.ResumeLayout(false);
            this.sysPnl_FolderTree.ResumeLayout(false);
            this.sysGrpBox_FolderTree.ResumeLayout(false);
            this.sysPanel_Body.ResumeLayout(false);
            this.sysTblLayOutPnl_ExpOptions.ResumeLayout(false);
            this.sysPnl_ExpAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.PerformLayout();
            this.sysPnl_NamingConv.ResumeLayout(false);
            this.sysGrpBox_NamConv.ResumeLayout(false);
            this.sysPnl_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion [  End Of Initialize Component  ]

        #region [ Properties ]

        /// <summary>
        /// Gets or sets destination path.
        /// </summary>
        internal String DestPath
        {
            get
            {
                return destPath;
            }
            set
            {
                destPath = value;
            }
        }

        /// <summary>
        /// Gets or sets export type.
        /// </summary>
        internal Common.ExportAs ExpAs
        {
            get
            {
                return expAs;
            }
            set
            {
                expAs = value;
            }
        }

        /// <summary>
        /// Gets or sets export type enum.
        /// </summary>
        internal Common.ExportType ExpType
        {
            get
            {
                return expType;
            }
            set
            {
                expType = value;
            }
        }

        /// <summary>
        /// Gets or sets if cancel button is clicked.
        /// </summary>
        internal Boolean ExportCanceled
        {
            get
            {
                return expCanceled;
            }
            set
            {
                expCanceled = value;
                this.Close();
            }
        }

        /// <summary>
        /// Gets or sets export type naming conventions.
        /// </summary>
        internal Common.NamingConvention NameConv
        {
            get
            {
                return nameConv;
            }
            set
            {
                nameConv = value;
            }
        }

        /// <summary>
        /// Sets the sysTextBox text.
        /// </summary>
        internal String sysTextBoxText
        {
            set
            {
                sysTextBox_DestPath.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysLabel_Title text.
        /// </summary>
        internal String sysLabel_TitleText
        {
            set
            {
                sysLabel_Title.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysgroupBox_ExportAs text.
        /// </summary>
        internal String sysgroupBox_ExportAsText
        {
            set
            {
                this.sysgroupBox_ExportAs.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysRadioBtn_PSTText text.
        /// </summary>
        internal String sysRadioBtn_PSTText
        {
            set
            {
                this.sysRadioBtn_PST.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysRadioBtn_MSGText text.
        /// </summary>
        internal String sysRadioBtn_MSGText
        {
            set
            {
                this.sysRadioBtn_MSG.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysRadioBtn_EMLText text.
        /// </summary>
        internal String sysRadioBtn_EMLText
        {
            set
            {
                this.sysRadioBtn_EML.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysRadioBtn_PDFText text.
        /// </summary>
        internal String sysRadioBtn_PDFText
        {
            set
            {
                this.sysRadioBtnPDF.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysLabel_PSTDescpnText text.
        /// </summary>
        internal String sysLabel_PSTDescpnText
        {
            set
            {
                this.sysLabel_PSTDescpn.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysLabel_MSGDescpnText text.
        /// </summary>
        internal String sysLabel_MSGDescpnText
        {
            set
            {
                this.sysLabel_MSGDescpn.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysLabelEMLDescpnText text.
        /// </summary>
        internal String sysLabelEMLDescpnText
        {
            set
            {
                this.sysLabelEMLDescpn.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysLabelPDFDecpnText text.
        /// </summary>
        internal String sysLabelPDFDecpnText
        {
            set
            {
                this.sysLabelPDFDecpn.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysGrpBox_NamConvText text.
        /// </summary>
        internal String sysGrpBox_NamConvText
        {
            set
            {
                this.sysGrpBox_NamConv.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysGroupBox_DestText text.
        /// </summary>
        internal String sysGroupBox_DestText
        {
            set
            {
                this.sysGroupBox_Dest.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysButton_BrowseText text.
        /// </summary>
        internal String sysButton_BrowseText
        {
            set
            {
                this.sysButton_Browse.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysButton_ExportText text.
        /// </summary>
        internal String sysButton_ExportText
        {
            set
            {
                this.sysButton_Export.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysButton_CancelText text.
        /// </summary>
        internal String sysButton_CancelText
        {
            set
            {
                this.sysButton_Cancel.Text = value;
            }
        }

        /// <summary>
        /// Sets the sysGrpBox_FolderTreeText text.
        /// </summary>
        internal String sysGrpBox_FolderTreeText
        {
            set
            {
                this.sysGrpBox_FolderTree.Text = value;
            }
        }

        internal String sysLbl_SelectDestMsgText
        {
            set
            {
                this.sysLbl_SelectDestMsg.Text = value;
            }
        }

        internal String sysLbl_EMLMsgText
        {
            set
            {
                this.sysLbl_EMLMsg.Text = value;
            }
        }

        #endregion [ End Of Proprties ]

        #region [ Event ]

        /// <summary>
        /// Event triggerd after check node.
        /// </summary>
        internal event TreeViewAfterChk evt_TreeViewAfterChk;

        #endregion [  End Of Event  ]

        #region [ Method ]

        /// <summary>
        /// Initializes ExportOptionView.
        /// </summary>
        private void Init()
        {
            try
            {
                sysRadioBtn_PST.Checked = true;
                m_FolderSelected = false;
                expCanceled = true;
                m_ExpOptPresenterObj.InitializeControlTextFromResource();
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// Reaises the export button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Export_Click(object sender, EventArgs e)
        {
            try
            {
                DestPath = sysTextBox_DestPath.Text;
                m_ExpOptPresenterObj.ExportClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Export_Click", ex);
            }
        }

        /// <summary>
        /// Raises the browse button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.BrowseClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        /// <summary>
        /// Raises the PST radio button checked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_PST_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_PST.Checked)
                {
                    ExpAs = Common.ExportAs.PST;
                    comboBox_NamConv.Enabled = false;
                    this.sysGrpBox_NamConv.Enabled = false;
                    sysLbl_SelectDestMsgText = Common.ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_SELECT_DEST_PST_MSG", Common.Strings.AppLanguage);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_PST_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Raises the MSG radio button checked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_MSG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_MSG.Checked)
                {
                    ExpAs = Common.ExportAs.MSG;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                    sysLbl_SelectDestMsgText = Common.ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_SELECT_DEST_FOLDER_MSG", Common.Strings.AppLanguage);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_MSG_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Raises the EMLradio button checked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_EML_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_EML.Checked)
                {
                    ExpAs = Common.ExportAs.EML;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                    sysLbl_EMLMsg.Visible = true;
                    sysLbl_SelectDestMsgText = Common.ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_SELECT_DEST_FOLDER_MSG", Common.Strings.AppLanguage);
                }
                else
                {
                    sysLbl_EMLMsg.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_EML_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Raises the cancel button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.CancelClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", ex);
            }
        }

        /// <summary>
        /// Checks if Mail Folders are selected to export.
        /// </summary>
        /// <returns></returns>
        internal bool CheckIfMailsSelectedForExport()
        {
            bool ret = false;

            try
            {
                foreach (TreeNode node in sysTreeView_FolderList.Nodes)
                {
                    if (CollectCheckedFolders(node))
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfMailsSelectedForExport", ex);
            }

            return ret;
        }


        /// <summary>
        /// Adds naming conventions to combobox.
        /// </summary>
        /// <param name="p_NameConvLst"></param>
        internal void AddNamingConvToComboBox(List<string> p_NameConvLst)
        {
            try
            {
                for (int i = 0; i < p_NameConvLst.Count; i++)
                {
                    comboBox_NamConv.Items.Add(p_NameConvLst[i]);
                }
                comboBox_NamConv.SelectedItem = Convert.ToString(comboBox_NamConv.Items[0]);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddNamingConvToComboBox", ex);
            }
        }

        /// <summary>
        /// Shows folder selector tree view.
        /// </summary>
        /// <param name="p_FolderTree"></param>
        internal void ShowFolderSelTreeView(TreeNodeCollection p_FolderTree, ImageList p_ImgLst)
        {
            try
            {
                if (p_FolderTree != null)
                {
                    sysTreeView_FolderList.ImageList = p_ImgLst;
                    sysPanel_Body.Dock = DockStyle.Left;
                    this.Width = sysPanel_Body.Width + sysPnl_FolderTree.Width;
                    sysPnl_FolderTree.Visible = true;

                    foreach (TreeNode node in p_FolderTree)
                    {
                        sysTreeView_FolderList.Nodes.Add((TreeNode)node.Clone());
                        sysTreeView_FolderList.ExpandAll();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowFolderSelTreeView", ex);
            }
        }

        /// <summary>
        /// Checks which are the checked nodes and set status the check.
        /// </summary>
        /// <param name="p_TreeNode"></param>
        /// <returns></returns>
        private bool CollectCheckedFolders(TreeNode p_TreeNode)
        {
            try
            {
                if (p_TreeNode != null)
                {
                    if (p_TreeNode.Checked)
                    {
                        m_FolderSelected = true;
                        if (evt_TreeViewAfterChk != null)
                        {
                            evt_TreeViewAfterChk(p_TreeNode);
                        }
                    }
                    if (p_TreeNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode node in p_TreeNode.Nodes)
                        {
                            CollectCheckedFolders(node);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfNodeChecked", ex);
            }
            return m_FolderSelected;
        }

        /// <summary>
        /// Raises the naming conv combobox selected index changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_NamConv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (comboBox_NamConv.SelectedItem.ToString())
                {
                    case "Subject":
                        NameConv = Common.NamingConvention.Subject;
                        break;
                    case "Subject+Date(DD-MM-YYYY)":
                        NameConv = Common.NamingConvention.Subject_Date_DD_MM_YYYY;
                        break;
                    case "From+Subject+Date(YYYY-MM-DD)":
                        NameConv = Common.NamingConvention.From_Subject_Date_YYYY_MM_DD;
                        break;
                    case "Date(DD-MM-YYYY)+From+Subject":
                        NameConv = Common.NamingConvention.Date_DD_MM_YYYY_From_Subject;
                        break;
                    case "Date(YYYY-MM-DD)+From+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_From_Subject;
                        break;
                    case "Date(MM-DD-YYYY)+Subject+From":
                        NameConv = Common.NamingConvention.Date_MM_DD_YYYY_Subject_From;
                        break;
                    case "Date(YYYY-MM-DD)+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_Subject;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "comboBox_NamConv_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// Raises the PDF radio button check changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtnPDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtnPDF.Checked)
                {
                    ExpAs = Common.ExportAs.PDF;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                    sysLbl_SelectDestMsgText = Common.ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_SELECT_DEST_FOLDER_MSG", Common.Strings.AppLanguage);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtnPDF_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Raises the TreeView after check event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysTreeView_FolderList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                CheckChildNodes(e.Node, e.Node.Checked);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysTreeView_FolderList_AfterCheck", ex);
            }
        }

        /// <summary>
        /// Checks all the child nodes of a node.
        /// </summary>
        /// <param name="p_TreeNodeObj"></param>
        /// <param name="p_ChkValue"></param>
        private void CheckChildNodes(TreeNode p_TreeNodeObj, bool p_ChkValue)
        {
            try
            {
                if (p_TreeNodeObj == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", "TreeNode is null");
                    return;
                }

                foreach (TreeNode ChildNode in p_TreeNodeObj.Nodes)
                {                    
                    ChildNode.Checked = p_ChkValue;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", ex);
            }
        }

        /// <summary>
        /// Checks whether the after check event has subscribers.
        /// </summary>
        /// <param name="e"></param>
        private void AfterChk(Object e)
        {
            try
            {
                // Check if someone has subscribed to the event.
                if (evt_TreeViewAfterChk != null)
                {
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AfterChk", ex);
            }
        }
        #endregion [ End Of Method ]
    }
}
