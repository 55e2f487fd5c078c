using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Progress window of an export. Minimal: it holds the members its presenter and the main window set;
    /// the controls come with the export issue.
    /// </summary>
    internal class ExportProgressView : Form
    {
        internal string sysLabel_TitleText { get; set; }
        internal string sysLabel_FolderText { get; set; }
        internal string sysLabel_ItemCntText { get; set; }
        internal string sysButton_StopText { get; set; }

        /// <summary>
        /// Name of the folder being exported.
        /// </summary>
        internal string FolderName { get; set; }

        /// <summary>
        /// Count of the items exported.
        /// </summary>
        internal string ItemCount { get; set; }
    }
}
