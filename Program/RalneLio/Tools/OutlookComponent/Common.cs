using System;
using System.Drawing;
using System.IO;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Settings, shared objects, messages and types used all over the application.
    /// </summary>
    internal static class Common
    {
        #region Members
        /// <summary>
        /// Demo version: exports stop after 25 items per folder and file names get a prefix.
        /// </summary>
        internal static readonly bool IsDemoVersion = true;

        /// <summary>
        /// Scan mode chosen in the Add File dialog.
        /// </summary>
        internal static ScanType Scantype = ScanType.Partial;

        /// <summary>
        /// Name of the navigation panel that is shown ("exNavigationPanel_Mail", ...).
        /// </summary>
        internal static string CurrentContext = "exNavigationPanel_Mail";

        internal static Bitmap BitMapAttachImg = Properties.Resources.Attachment;
        internal static Bitmap BitMapCalendatImg = Properties.Resources.calendar16;
        internal static Bitmap BitMapContactImg = Properties.Resources.contact16;
        internal static Bitmap BitMapDistListImg = Properties.Resources.DistList;
        internal static Bitmap BitMapJournalImg = Properties.Resources.journal16;
        internal static Bitmap BitMapNoteImg = Properties.Resources.notes16;
        internal static Bitmap BitMapReadMailImg = Properties.Resources.MailRead;
        internal static Bitmap BitMapUnReadMailImg = Properties.Resources.MailUnRead;
        internal static Bitmap BitMapTaskImg = Properties.Resources.tasks16;
        #endregion

        #region Nested classes
        /// <summary>
        /// Names and paths of the application.
        /// </summary>
        internal static class Strings
        {
            /// <summary>
            /// Scratch folder of the readers and the previews; its files are deleted when an item is shown.
            /// </summary>
            internal static string AppDirPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserInput.AppDirname), "AppData");
            /// <summary>
            /// Culture of the string resources.
            /// </summary>
            internal static string AppLanguage = "en-US";
            internal static string Company = "PrinoVex";
            internal static string Product = "Exchange EDB Viewer";
            /// <summary>
            /// Name of the reader in XML\Reader.xml; set when the reader is found by extension.
            /// </summary>
            internal static string ReaderName = string.Empty;
            /// <summary>
            /// Extension of the files the reader scans.
            /// </summary>
            internal static string ScanFileExt = ".edb";
        }

        /// <summary>
        /// Objects shared by the forms.
        /// </summary>
        internal static class ClassObjects
        {
            internal static PelneFen.ClassResourceManager ResourceStrManager;
        }

        /// <summary>
        /// Messages of the export dialog.
        /// </summary>
        internal static class Message
        {
            internal const string SELECT_DESTINATION_EXPORT = "Please select the destination to export to.";
            internal const string PROVIDE_PROPER_DEST_PST_FILE = "Please give a destination file name with the extension .pst.";
            internal const string DEST_DIR_DOES_NOT_EXITS = "The destination folder does not exist.";
            internal const string SELECT_FOLDERS_TO_EXPORT = "Please select the folders to export.";
        }

        /// <summary>
        /// A node of the trees: a file, a mailbox or a folder.
        /// </summary>
        internal class NodeInfo
        {
            internal string FilePath;
            internal object Fldr;
            internal NodeType Nodetype;
            internal bool FolderComplete;
        }

        /// <summary>
        /// What to export, how and where.
        /// </summary>
        internal class ExportInfo
        {
            internal ExportAs ExpAs;
            internal ExportType ExportType;
            internal NamingConvention NameConv;
            internal object ExportItem;
            internal string DestFilePath;
            internal string DestFolderPath;
            internal string DestFileNameWithOutExt;
            internal string ShortFolderPath;
            internal string WriterName;
        }
        #endregion

        #region Enums
        internal enum ExportAs
        {
            PST,
            MSG,
            EML,
            PDF,
            HTML
        }

        internal enum ExportType
        {
            ExpCurrentItem,
            ExpSelectedItems,
            ExpFolders
        }

        internal enum NamingConvention
        {
            Subject,
            Subject_Date_DD_MM_YYYY,
            From_Subject_Date_YYYY_MM_DD,
            Date_DD_MM_YYYY_From_Subject,
            Date_YYYY_MM_DD_From_Subject,
            Date_MM_DD_YYYY_Subject_From,
            Date_YYYY_MM_DD_Subject
        }

        /// <summary>
        /// The trees of the main window, one per item kind.
        /// </summary>
        internal enum TreeName
        {
            sysTreeView_Mails,
            sysTreeView_Calendar,
            sysTreeView_Contacts,
            sysTreeView_Tasks,
            sysTreeView_Notes,
            sysTreeView_Journal
        }

        internal enum NodeType
        {
            FileNode,
            Mailbox,
            Folder
        }
        #endregion
    }
}
