using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Dialog to pick an .edb file and a scan mode. Minimal: it holds the members its presenter sets;
    /// the controls come with the Add File issue.
    /// </summary>
    internal class AddFileView : Form
    {
        internal string LabelHeaderText { get; set; }
        internal string LabelSelectFileText { get; set; }
        internal string LabelScanModeText { get; set; }
        internal string RadioButton_QuickText { get; set; }
        internal string RadioButton_AdvanceText { get; set; }
        internal string BtnAddFileText { get; set; }
        internal string BtnBrowseText { get; set; }
        internal string BtnCancelText { get; set; }

        /// <summary>
        /// True when the dialog was left with Cancel.
        /// </summary>
        internal bool AddFileCanceled { get; set; }

        /// <summary>
        /// Path of the picked file.
        /// </summary>
        internal string SelectedFilePath { get; set; }
    }
}
