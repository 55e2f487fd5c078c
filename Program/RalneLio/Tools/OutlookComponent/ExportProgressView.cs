/*
 * A fixed-size, modal-style dialog that shows export progress: a bold title that is also the
 * window caption, folder and item-count rows (the count starts at "0"), and a Stop button. The
 * constructor builds the controls before creating the presenter, which fills the label texts
 * through the properties. Stop disables itself, raises ViewManager's stop flag and then calls
 * ViewManager.StopExport, logging any failure instead of throwing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Progress window of an export: the folder being exported, the count of items exported and a Stop
    /// button. Its labels come from ExportProgressPresenter; the main window sets the folder and the count.
    /// </summary>
    internal class ExportProgressView : Form
    {
        #region variable
        private const string CLASS_NAME = "ExportProgressView";
        private Logger.ExceptionLogger m_objLogFile;
        private ExportProgressPresenter m_ExpPrgPresenterObj;
        private SysLabel sysLabel_Title;
        private SysLabel sysLabel_Folder;
        private SysLabel sysLabel_FolderName;
        private SysLabel sysLabel_ItemCnt;
        private SysLabel sysLabel_ItemCount;
        private SysButton sysButton_Stop;
        #endregion

        #region constructor
        public ExportProgressView()
        {
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            // Created after InitializeComponent so the labels exist when the presenter sets their
            // texts through the properties below.
            m_ExpPrgPresenterObj = new ExportProgressPresenter(this);
        }
        #endregion

        #region properties
        /// <summary>
        /// The setter also copies the text to the window caption, so title and caption stay the
        /// same.
        /// </summary>
        internal string sysLabel_TitleText { get { return sysLabel_Title.Text; } set { sysLabel_Title.Text = value; this.Text = value; } }
        internal string sysLabel_FolderText { get { return sysLabel_Folder.Text; } set { sysLabel_Folder.Text = value; } }
        internal string sysLabel_ItemCntText { get { return sysLabel_ItemCnt.Text; } set { sysLabel_ItemCnt.Text = value; } }
        internal string sysButton_StopText { get { return sysButton_Stop.Text; } set { sysButton_Stop.Text = value; } }

        /// <summary>
        /// Name of the folder being exported.
        /// </summary>
        internal string FolderName { get { return sysLabel_FolderName.Text; } set { sysLabel_FolderName.Text = value; } }

        /// <summary>
        /// Count of the items exported.
        /// </summary>
        internal string ItemCount { get { return sysLabel_ItemCount.Text; } set { sysLabel_ItemCount.Text = value; } }
        #endregion

        #region methods
        /// <summary>
        /// With ControlBox off and a fixed border, the window offers no close box; value labels sit
        /// at x=122, beside their captions at x=12.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabel_Title = new SysLabel();
            this.sysLabel_Folder = new SysLabel();
            this.sysLabel_FolderName = new SysLabel();
            this.sysLabel_ItemCnt = new SysLabel();
            this.sysLabel_ItemCount = new SysLabel();
            this.sysButton_Stop = new SysButton();
            this.SuspendLayout();
            this.sysLabel_Title.Font = new Font(this.Font, FontStyle.Bold);
            this.sysLabel_Title.SetBounds(12, 12, 360, 20);
            this.sysLabel_Folder.SetBounds(12, 44, 110, 20);
            this.sysLabel_FolderName.SetBounds(122, 44, 250, 20);
            this.sysLabel_FolderName.AutoEllipsis = true;
            this.sysLabel_ItemCnt.SetBounds(12, 70, 110, 20);
            this.sysLabel_ItemCount.SetBounds(122, 70, 250, 20);
            this.sysLabel_ItemCount.Text = "0";
            this.sysButton_Stop.SetBounds(292, 100, 80, 26);
            this.sysButton_Stop.Click += new EventHandler(this.sysButton_Stop_Click);
            this.ClientSize = new Size(384, 138);
            this.Controls.AddRange(new Control[] { this.sysLabel_Title, this.sysLabel_Folder, this.sysLabel_FolderName, this.sysLabel_ItemCnt, this.sysLabel_ItemCount, this.sysButton_Stop });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = CLASS_NAME;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stops the export: sets the stop flag the export loops check and stops the readers.
        /// </summary>
        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so further clicks cannot repeat the stop while the export winds
                // down.
                sysButton_Stop.Enabled = false;
                ViewManager.m_ExpStopFlag = true;
                ViewManager.StopExport();
            }
            catch (Exception ex)
            {
                // The error is only logged; the button stays disabled and the window stays open.
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Stop_Click", ex);
            }
        }
        #endregion
    }
}
