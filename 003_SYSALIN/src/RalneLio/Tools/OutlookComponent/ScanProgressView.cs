using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Progress window of a scan. Minimal: it holds the members its presenter and the main window set;
    /// the controls come with the Add File issue.
    /// </summary>
    internal class ScanProgressView : Form
    {
        internal string LabelHeaderText { get; set; }
        internal string LabelProgressFile { get; set; }
        internal string BtnStopText { get; set; }
        internal string LabelFileSize { get; set; }
        internal string LabelFileCreatedOn { get; set; }

        /// <summary>
        /// Percentage of the scan done.
        /// </summary>
        internal int Progress { get; set; }
    }
}
