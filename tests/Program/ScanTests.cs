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
        /// The nodes of a tree, one per line, indented by depth.
        /// </summary>
        private static string Describe(TreeNodeCollection p_objNodes, string p_strIndent = "")
        {
            return string.Concat(p_objNodes.Cast<TreeNode>().Select(n => p_strIndent + n.Text + "\n" + Describe(n.Nodes, p_strIndent + " ")));
        }

        private OutlookStyleUIView ScanSample(int p_iPageSize, ScanType p_enmScanType)
        {
            string strPath = Path.Combine(m_strFolder, "Sample" + p_iPageSize + ".edb");
            Tests.Engine.EdbSampleWriter.Write(strPath, p_iPageSize);
            OutlookStyleUIView window = new OutlookStyleUIView();
            window.Show();
            RalneLio.Tools.OutlookComponent.Common.Scantype = p_enmScanType;
            window.ScanFile(strPath);
            RalneLio.Tools.OutlookComponent.Common.Scantype = ScanType.Partial;
            return window;
        }

        /// <summary>
        /// A quick scan of a generated file (2010 family) through the program's ReaderManager and
        /// Reader.xml, on the scan thread with the progress window: the folder list holds the file, its
        /// mailbox and the folder tree, each kind's tree its folders; opening a folder shows its count.
        /// </summary>
        [Fact]
        public void QuickScanFillsTheTreesAndAnOpenedFolderGetsItsCount()
        {
            using (OutlookStyleUIView window = ScanSample(32768, ScanType.Partial))
            {
                TreeView folders = Tree(window, "sysTreeView_FolderList");
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Inbox\n   Projects\n  Tasks\n  Notes\n  Journal\n  Calendar\n  Contacts\n  Deleted Items\n", Describe(folders.Nodes));
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Inbox\n   Projects\n  Deleted Items\n", Describe(Tree(window, "sysTreeView_Mails").Nodes));
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Tasks\n", Describe(Tree(window, "sysTreeView_Tasks").Nodes));
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Notes\n", Describe(Tree(window, "sysTreeView_Notes").Nodes));
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Journal\n", Describe(Tree(window, "sysTreeView_Journal").Nodes));
                Assert.Equal("Sample32768.edb\n Alice Smith\n  Calendar\n", Describe(Tree(window, "sysTreeView_Calendar").Nodes));

                TreeView mails = Tree(window, "sysTreeView_Mails");
                mails.SelectedNode = mails.Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal("Inbox (3)", mails.SelectedNode.Text);
                Assert.Equal("Inbox (3)", folders.Nodes[0].Nodes[0].Nodes[0].Text);
            }
        }

        /// <summary>
        /// An advanced scan of a generated file (2007 family) counts the items of every folder; File >
        /// Close then removes the file from the trees.
        /// </summary>
        [Fact]
        public void AdvancedScanCountsEveryFolderAndCloseRemovesTheFile()
        {
            using (OutlookStyleUIView window = ScanSample(8192, ScanType.Full))
            {
                TreeView folders = Tree(window, "sysTreeView_FolderList");
                Assert.Equal("Sample8192.edb\n Alice Smith\n  Inbox (3)\n   Projects (1)\n  Tasks (2)\n  Notes (2)\n  Journal (1)\n  Calendar (2)\n  Contacts (2)\n  Deleted Items (0)\n", Describe(folders.Nodes));

                ((Button)window.Controls.Find("exNavigationPanel_FolderList", true).Single()).PerformClick();
                folders.SelectedNode = folders.Nodes[0].Nodes[0];
                window.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(i => i.Name == "closeToolStripMenuItem").PerformClick();
                Assert.Empty(folders.Nodes);
                Assert.Empty(Tree(window, "sysTreeView_Tasks").Nodes);
            }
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
