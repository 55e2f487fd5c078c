using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// File > Add File and the scan: the dialog, ViewManager.Scan through the program's ReaderManager
    /// and XML/Reader.xml, the trees.
    /// </summary>
    [Collection("WinForms")]
    public class ScanTests : IDisposable
    {
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "ScanTests-" + Guid.NewGuid());

        public ScanTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        private static TreeView Tree(Form p_objWindow, string p_strName)
        {
            return (TreeView)p_objWindow.Controls.Find(p_strName, true).Single();
        }

        /// <summary>
        /// Add File takes the picked scan mode into Common.Scantype; Cancel leaves the dialog canceled.
        /// </summary>
        [Fact]
        public void AddFileDialogTakesTheScanModeOrCancels()
        {
            using (AddFileView dialog = new AddFileView())
            {
                dialog.Show();
                dialog.SelectedFilePath = "/data/Mailbox.edb";
                ((RadioButton)dialog.Controls.Find("sysRadioButton_Advance", true).Single()).Checked = true;
                ((Button)dialog.Controls.Find("sysButton_AddFile", true).Single()).PerformClick();
                Assert.False(dialog.AddFileCanceled);
                Assert.Equal(ScanType.Full, RalneLio.Tools.OutlookComponent.Common.Scantype);
                Assert.Equal("/data/Mailbox.edb", dialog.SelectedFilePath);
            }
            using (AddFileView dialog = new AddFileView())
            {
                dialog.Show();
                Assert.True(((RadioButton)dialog.Controls.Find("sysRadioButton_Advance", true).Single()).Checked);
                ((RadioButton)dialog.Controls.Find("sysRadioButton_Quick", true).Single()).Checked = true;
                ((Button)dialog.Controls.Find("sysButton_Cancel", true).Single()).PerformClick();
                Assert.True(dialog.AddFileCanceled);
                Assert.Equal(ScanType.Full, RalneLio.Tools.OutlookComponent.Common.Scantype);
            }
            RalneLio.Tools.OutlookComponent.Common.Scantype = ScanType.Partial;
        }

        /// <summary>
        /// A file that is no ESE database gets no reader from the engine: the scan adds nothing to the
        /// trees and the program goes on.
        /// </summary>
        [Fact]
        public void NonDatabaseFileGetsNoReaderAndNoNode()
        {
            string strPath = Path.Combine(m_strFolder, "notes.edb");
            File.WriteAllText(strPath, "not a database");
            using (OutlookStyleUIView window = new OutlookStyleUIView())
            {
                window.Show();
                window.ScanFile(strPath);
                Assert.Empty(Tree(window, "sysTreeView_FolderList").Nodes);
                Assert.Empty(Tree(window, "sysTreeView_Mails").Nodes);
                Assert.True(window.Visible);
            }
        }
    }
}
