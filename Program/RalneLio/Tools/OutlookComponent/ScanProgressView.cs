/*
 * Shows the scan of one file as a fixed dialog whose captions are set by ScanProgressPresenter and
 * whose path, size and creation date come from the file itself. The constructor stores the path,
 * builds the controls, creates the presenter and then fills the texts, in that order. The Progress
 * setter moves the bar, clamped to 0..100. Stop disables itself and calls ViewManager.StopScan,
 * and closing is cancelled until ScanReturned sets its flag and closes the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysProgressBar;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Progress window of a scan: the file, its size and creation date, the progress, and Stop, which
    /// stops the scan through ViewManager.StopScan. Its texts come from ScanProgressPresenter.
    /// </summary>
    internal class ScanProgressView : SysForm
    {
        #region variable
        private const string CLASS_NAME = "ScanProgressView";

        private SysLabel sysLabel_Header;
        private SysLabel sysLabel_File;
        private SysLabel sysLabel_FileValue;
        private SysLabel sysLabel_FileSize;
        private SysLabel sysLabel_FileSizeValue;
        private SysLabel sysLabel_CreatedOn;
        private SysLabel sysLabel_CreatedOnValue;
        private SysProgressBar sysProgressBar_Scan;
        private SysButton sysButton_Stop;

        private ScanProgressPresenter m_ScanPrgPresenterObj;
        private string m_strFilePath;
        /// <summary>
        /// Set only by ScanReturned; while false, FormClosing cancels every close, including
        /// this.Close().
        /// </summary>
        private bool m_bScanReturned;
        #endregion

        #region constructor
        /// <summary>
        /// Progress window of the scan of the given file.
        /// </summary>
        public ScanProgressView(string p_strFilePath)
        {
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            m_strFilePath = p_strFilePath;
            InitializeComponent();
            // Created after InitializeComponent so the labels exist when Init asks the presenter
            // to set their texts.
            m_ScanPrgPresenterObj = new ScanProgressPresenter(this);
            Init();
        }
        #endregion

        #region properties
        internal string LabelHeaderText { set { sysLabel_Header.Text = value; this.Text = value; } }
        internal string LabelProgressFile { set { sysLabel_File.Text = value; } }
        internal string BtnStopText { set { sysButton_Stop.Text = value; } }
        internal string LabelFileSize { set { sysLabel_FileSize.Text = value; } }
        internal string LabelFileCreatedOn { set { sysLabel_CreatedOn.Text = value; } }

        /// <summary>
        /// Percentage of the scan done.
        /// </summary>
        internal int Progress
        {
            get
            {
                return sysProgressBar_Scan.Value;
            }
            set
            {
                // Out-of-range values are clamped rather than passed on: 130 shows as 100 and -5
                // as 0.
                sysProgressBar_Scan.Value = Math.Max(0, Math.Min(100, value));
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Closes the window once the scan has returned.
        /// </summary>
        internal void ScanReturned()
        {
            m_bScanReturned = true;
            // The flag is set first so that FormClosing lets this close go through.
            this.Close();
        }

        /// <summary>
        /// The caption and value labels are laid out in pairs. An even index is a caption at x 12,
        /// and an odd index is a value at x 100 with ellipsis. The row y is 44 + 24 * (index / 2),
        /// so index 5, the creation-date value, sits at (100, 92).
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabel_Header = new SysLabel();
            this.sysLabel_File = new SysLabel();
            this.sysLabel_FileValue = new SysLabel();
            this.sysLabel_FileSize = new SysLabel();
            this.sysLabel_FileSizeValue = new SysLabel();
            this.sysLabel_CreatedOn = new SysLabel();
            this.sysLabel_CreatedOnValue = new SysLabel();
            this.sysProgressBar_Scan = new SysProgressBar();
            this.sysButton_Stop = new SysButton();
            this.SuspendLayout();

            this.sysLabel_Header.Font = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold);
            this.sysLabel_Header.Location = new Point(12, 10);
            this.sysLabel_Header.Name = "sysLabel_Header";
            this.sysLabel_Header.Size = new Size(440, 24);
            SysLabel[] l_objLabels = { sysLabel_File, sysLabel_FileValue, sysLabel_FileSize, sysLabel_FileSizeValue, sysLabel_CreatedOn, sysLabel_CreatedOnValue };
            for (int l_iLabel = 0; l_iLabel < l_objLabels.Length; l_iLabel++)
            {
                bool l_bValue = l_iLabel % 2 == 1;
                l_objLabels[l_iLabel].Location = new Point(l_bValue ? 100 : 12, 44 + 24 * (l_iLabel / 2));
                l_objLabels[l_iLabel].Size = new Size(l_bValue ? 352 : 86, 20);
                l_objLabels[l_iLabel].AutoEllipsis = l_bValue;
                this.Controls.Add(l_objLabels[l_iLabel]);
            }
            this.sysLabel_FileValue.Name = "sysLabel_FileValue";
            this.sysLabel_FileSizeValue.Name = "sysLabel_FileSizeValue";
            this.sysLabel_CreatedOnValue.Name = "sysLabel_CreatedOnValue";

            this.sysProgressBar_Scan.Location = new Point(12, 122);
            this.sysProgressBar_Scan.Name = "sysProgressBar_Scan";
            this.sysProgressBar_Scan.Size = new Size(440, 20);

            this.sysButton_Stop.Location = new Point(370, 152);
            this.sysButton_Stop.Name = "sysButton_Stop";
            this.sysButton_Stop.Size = new Size(82, 28);
            this.sysButton_Stop.Click += new EventHandler(this.sysButton_Stop_Click);

            this.Controls.Add(this.sysLabel_Header);
            this.Controls.Add(this.sysProgressBar_Scan);
            this.Controls.Add(this.sysButton_Stop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.FormClosing += new FormClosingEventHandler(this.ScanProgressView_FormClosing);
            this.ClientSize = new Size(464, 192);
            this.Name = "ScanProgressView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the texts and shows the file's name, size and creation date.
        /// </summary>
        private void Init()
        {
            try
            {
                m_ScanPrgPresenterObj.InitializeControlsFromResource();
                FileInfo l_objFileInfo = new FileInfo(m_strFilePath);
                sysLabel_FileValue.Text = m_strFilePath;
                // For a missing file only the path is shown, and the size and date labels stay
                // empty.
                if (l_objFileInfo.Exists)
                {
                    // Bytes are shown as whole KB with group separators: 1,536,000 bytes gives
                    // 1500, shown as "1,500 KB".
                    sysLabel_FileSizeValue.Text = (l_objFileInfo.Length / 1024.0).ToString("N0") + " KB";
                    sysLabel_CreatedOnValue.Text = l_objFileInfo.CreationTime.ToString();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// Stops the scan; the window closes when the scan has returned.
        /// </summary>
        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabling the button keeps StopScan to one call, because FormClosing presses
                // Stop only while it is enabled.
                sysButton_Stop.Enabled = false;
                ViewManager.StopScan(m_strFilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Stop_Click", ex);
            }
        }

        /// <summary>
        /// Closing the window while the scan runs stops the scan instead.
        /// </summary>
        private void ScanProgressView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!m_bScanReturned)
                {
                    e.Cancel = true;
                    // The first close request acts as Stop, and later ones are only cancelled
                    // until the scan returns.
                    if (sysButton_Stop.Enabled)
                        sysButton_Stop.PerformClick();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ScanProgressView_FormClosing", ex);
            }
        }
        #endregion
    }
}
