/*
 * Lays out its controls in code, then hands itself to AddFilePresenter, which sets the texts
 * through the write-only properties and carries out Browse, Add File and Cancel. The scan mode
 * lives in the shared Common.Scantype: Init reads it to preselect a radio button, and Add File
 * writes it back before calling the presenter. Each button handler only forwards to the presenter
 * and logs any exception through the form's logger, so a failure never leaves the click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Dialog to pick an .edb file and a scan mode (quick or advanced). Its texts come from
    /// AddFilePresenter; Add File and Cancel set AddFileCanceled, which closes the dialog.
    /// </summary>
    internal class AddFileView : SysForm
    {
        #region variable
        private const string CLASS_NAME = "AddFileView";

        private SysLabel sysLabel_Header;
        private SysLabel sysLabel_SelectFile;
        private SysTextBox sysTextBox_FilePath;
        private SysButton sysButton_Browse;
        private SysGroupBox sysGroupBox_ScanMode;
        private SysRadioButton sysRadioButton_Quick;
        private SysRadioButton sysRadioButton_Advance;
        private SysButton sysButton_AddFile;
        private SysButton sysButton_Cancel;

        private AddFilePresenter m_AddFilePresenterObj;
        private bool m_bAddFileCanceled;
        #endregion

        #region constructor
        public AddFileView()
        {
            // The logger is made first so that a failure in Init can already be logged.
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            // The presenter is created after InitializeComponent because it gets this form and
            // sets control texts through the properties below. It is created before Init, which
            // calls it.
            m_AddFilePresenterObj = new AddFilePresenter(this);
            Init();
        }
        #endregion

        #region properties
        /// <summary>
        /// Also becomes the window title.
        /// </summary>
        internal string LabelHeaderText { set { sysLabel_Header.Text = value; this.Text = value; } }
        internal string LabelSelectFileText { set { sysLabel_SelectFile.Text = value; } }
        internal string LabelScanModeText { set { sysGroupBox_ScanMode.Text = value; } }
        internal string RadioButton_QuickText { set { sysRadioButton_Quick.Text = value; } }
        internal string RadioButton_AdvanceText { set { sysRadioButton_Advance.Text = value; } }
        internal string BtnAddFileText { set { sysButton_AddFile.Text = value; } }
        internal string BtnBrowseText { set { sysButton_Browse.Text = value; } }
        internal string BtnCancelText { set { sysButton_Cancel.Text = value; } }

        /// <summary>
        /// True when the dialog was left without Add File; setting it closes the dialog.
        /// </summary>
        internal bool AddFileCanceled
        {
            get
            {
                return m_bAddFileCanceled;
            }
            set
            {
                m_bAddFileCanceled = value;
                // Close runs on every set, whether the value is true or false.
                this.Close();
            }
        }

        /// <summary>
        /// Path of the picked file.
        /// </summary>
        internal string SelectedFilePath
        {
            get
            {
                // Leading and trailing blanks are dropped, so " data.edb " is returned as
                // "data.edb"; the setter stores the text unchanged.
                return sysTextBox_FilePath.Text.Trim();
            }
            set
            {
                sysTextBox_FilePath.Text = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Lays out a fixed-size dialog. AcceptButton and CancelButton make Enter click Add File
        /// and Esc click Cancel. Quick is checked here, but Init then sets both radio buttons from
        /// Common.Scantype.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabel_Header = new SysLabel();
            this.sysLabel_SelectFile = new SysLabel();
            this.sysTextBox_FilePath = new SysTextBox();
            this.sysButton_Browse = new SysButton();
            this.sysGroupBox_ScanMode = new SysGroupBox();
            this.sysRadioButton_Quick = new SysRadioButton();
            this.sysRadioButton_Advance = new SysRadioButton();
            this.sysButton_AddFile = new SysButton();
            this.sysButton_Cancel = new SysButton();
            this.sysGroupBox_ScanMode.SuspendLayout();
            this.SuspendLayout();

            this.sysLabel_Header.Font = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold);
            this.sysLabel_Header.Location = new Point(12, 10);
            this.sysLabel_Header.Name = "sysLabel_Header";
            this.sysLabel_Header.Size = new Size(440, 24);

            this.sysLabel_SelectFile.Location = new Point(12, 44);
            this.sysLabel_SelectFile.Name = "sysLabel_SelectFile";
            this.sysLabel_SelectFile.Size = new Size(440, 18);

            this.sysTextBox_FilePath.Location = new Point(12, 66);
            this.sysTextBox_FilePath.Name = "sysTextBox_FilePath";
            this.sysTextBox_FilePath.Size = new Size(350, 22);

            this.sysButton_Browse.Location = new Point(370, 64);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new Size(82, 26);
            this.sysButton_Browse.Click += new EventHandler(this.sysButton_Browse_Click);

            this.sysRadioButton_Quick.Checked = true;
            this.sysRadioButton_Quick.Location = new Point(14, 22);
            this.sysRadioButton_Quick.Name = "sysRadioButton_Quick";
            this.sysRadioButton_Quick.Size = new Size(200, 22);
            this.sysRadioButton_Advance.Location = new Point(220, 22);
            this.sysRadioButton_Advance.Name = "sysRadioButton_Advance";
            this.sysRadioButton_Advance.Size = new Size(200, 22);
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioButton_Quick);
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioButton_Advance);
            this.sysGroupBox_ScanMode.Location = new Point(12, 100);
            this.sysGroupBox_ScanMode.Name = "sysGroupBox_ScanMode";
            this.sysGroupBox_ScanMode.Size = new Size(440, 54);

            this.sysButton_AddFile.Location = new Point(282, 166);
            this.sysButton_AddFile.Name = "sysButton_AddFile";
            this.sysButton_AddFile.Size = new Size(82, 28);
            this.sysButton_AddFile.Click += new EventHandler(this.sysButton_AddFile_Click);

            this.sysButton_Cancel.Location = new Point(370, 166);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new Size(82, 28);
            this.sysButton_Cancel.Click += new EventHandler(this.sysButton_Cancel_Click);

            this.AcceptButton = this.sysButton_AddFile;
            this.CancelButton = this.sysButton_Cancel;
            this.ClientSize = new Size(464, 206);
            this.Controls.Add(this.sysLabel_Header);
            this.Controls.Add(this.sysLabel_SelectFile);
            this.Controls.Add(this.sysTextBox_FilePath);
            this.Controls.Add(this.sysButton_Browse);
            this.Controls.Add(this.sysGroupBox_ScanMode);
            this.Controls.Add(this.sysButton_AddFile);
            this.Controls.Add(this.sysButton_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFileView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.sysGroupBox_ScanMode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the texts; the dialog counts as canceled until Add File is clicked.
        /// </summary>
        private void Init()
        {
            try
            {
                // The field is set directly because the AddFileCanceled setter would close the
                // form.
                m_bAddFileCanceled = true;
                // Any scan type other than Full preselects Quick.
                sysRadioButton_Quick.Checked = Common.Scantype != ScanType.Full;
                sysRadioButton_Advance.Checked = Common.Scantype == ScanType.Full;
                m_AddFilePresenterObj.InitializeControlLabelsFromResourceFile();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Init", ex);
            }
        }

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                m_AddFilePresenterObj.btnBrowse_Click();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        /// <summary>
        /// Takes the scan mode (quick = partial, advanced = full) and closes the dialog.
        /// </summary>
        private void sysButton_AddFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The choice is stored in the shared Common.Scantype before the presenter runs,
                // and stays stored even if the presenter then throws.
                Common.Scantype = sysRadioButton_Advance.Checked ? ScanType.Full : ScanType.Partial;
                m_AddFilePresenterObj.btnAddFile_Click();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_AddFile_Click", ex);
            }
        }

        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_AddFilePresenterObj.btnCancel_Click();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", ex);
            }
        }
        #endregion
    }
}
