using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Tests.Engine;
using Xunit;
using AppCommon = RalneLio.Tools.OutlookComponent.Common;

namespace Tests.Program
{
    /// <summary>
    /// Opening a folder of a scanned sample file (ViewManager.GetFolderItems through a tree): the list
    /// of the folder's kind and its table; the header check box, the tree tick and the selection.
    /// </summary>
    [Collection("WinForms")]
    public class FolderItemsTests : IDisposable
    {
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "FolderItemsTests-" + Guid.NewGuid());
        private readonly string m_strPath;
        private readonly OutlookStyleUIView m_objWindow;

        public FolderItemsTests()
        {
            Directory.CreateDirectory(m_strFolder);
            m_strPath = Path.Combine(m_strFolder, "Mailbox.edb");
            EdbSampleWriter.Write(m_strPath, 32768);
            SampleWindow.ResetViews();
            m_objWindow = new OutlookStyleUIView();
            m_objWindow.Show();
        }

        public void Dispose()
        {
            SampleWindow.Close(m_objWindow, m_strPath);
            AppCommon.Scantype = ScanType.Partial;
            Directory.Delete(m_strFolder, true);
        }

        private TreeNode Node(string p_strTree, string p_strFolder)
        {
            TreeView objTree = (TreeView)m_objWindow.Controls.Find(p_strTree, true).Single();
            return SampleWindow.Nodes(objTree.Nodes).Single(n => ((AppCommon.NodeInfo)n.Tag).Fldr is Folder && ((Folder)((AppCommon.NodeInfo)n.Tag).Fldr).m_strFolderName == p_strFolder);
        }

        /// <summary>Opens a folder of a tree as a click does: the list shown and the grid's table.</summary>
        private DataTable Open(string p_strTree, string p_strFolder, out ItemsViewUserControl p_objList)
        {
            TreeNode objNode = Node(p_strTree, p_strFolder);
            objNode.TreeView.SelectedNode = objNode;
            Application.DoEvents();
            p_objList = (ItemsViewUserControl)m_objWindow.Controls.Find("panel_List", true).Single().Controls.Cast<Control>().Single();
            return (DataTable)Grid(p_objList).DataSource;
        }

        private static DataGridView Grid(Control p_objList)
        {
            return p_objList.Controls["panel_Main"].Controls.OfType<DataGridView>().Single();
        }

        /// <summary>The item id class of each message class of the sample.</summary>
        private static readonly System.Collections.Generic.Dictionary<string, Type> IdTypes = new System.Collections.Generic.Dictionary<string, Type>
        {
            { "IPM.Note", typeof(MailID) }, { "IPM.Task", typeof(TaskID) }, { "IPM.StickyNote", typeof(NoteID) }, { "IPM.Activity", typeof(JournalID) },
            { "IPM.Appointment", typeof(AppointmentID) }, { "IPM.Contact", typeof(ContactID) }, { "IPM.DistList", typeof(DistributionListID) },
        };

        private static string ItemId(object p_objTag)
        {
            return ((string)p_objTag.GetType().GetMethod("GetUniqueID").Invoke(p_objTag, null)).Split('_').Last();
        }

        /// <summary>
        /// After a quick scan (the folder is read when it is opened) and after an advanced scan (the
        /// scan has read the items, the folder shows their table), each folder shows the list of its
        /// kind with a row per item (a contact folder's distribution lists beside its contacts), the
        /// item id in its Tag; a folder with no items an empty table.
        /// </summary>
        [Theory]
        [InlineData(ScanType.Partial)]
        [InlineData(ScanType.Full)]
        public void OpeningAFolderFillsTheTableOfItsKind(ScanType p_ScanType)
        {
            AppCommon.Scantype = p_ScanType;
            m_objWindow.ScanFile(m_strPath);
            ((Button)m_objWindow.Controls.Find("exNavigationPanel_FolderList", true).Single()).PerformClick();
            var folders = new[]
            {
                Tuple.Create("Inbox", typeof(MailsViewUserControl)),
                Tuple.Create("Projects", typeof(MailsViewUserControl)),
                Tuple.Create("Tasks", typeof(TasksViewUserControl)),
                Tuple.Create("Notes", typeof(NotesViewUserControl)),
                Tuple.Create("Journal", typeof(JournalsViewUserControl)),
                Tuple.Create("Calendar", typeof(CalendarsViewUserControl)),
                Tuple.Create("Contacts", typeof(ContactsViewUserControl)),
                Tuple.Create("Deleted Items", typeof(MailsViewUserControl)),
            };
            foreach (var folder in folders)
            {
                ItemsViewUserControl objList;
                DataTable objTable = Open("sysTreeView_FolderList", folder.Item1, out objList);
                string strFolderId = EdbSampleWriter.Folders.Single(f => f[2] == folder.Item1)[0];

                Assert.IsType(folder.Item2, objList);
                Assert.Equal(EdbSampleWriter.Items.Where(i => i.Folder == strFolderId).Select(i => i.Id).OrderBy(s => s),
                    objTable.Rows.Cast<DataRow>().Select(r => ItemId(r["Tag"])).OrderBy(s => s));
                Assert.All(objTable.Rows.Cast<DataRow>(), r => Assert.IsType(IdTypes[EdbSampleWriter.Items.Single(i => i.Id == ItemId(r["Tag"])).Class], r["Tag"]));
            }

            ((Button)m_objWindow.Controls.Find("exNavigationPanel_Mail", true).Single()).PerformClick();
            DataTable objInbox = Open("sysTreeView_Mails", "Inbox", out _);
            DataRow objReport = objInbox.Select("Subject = 'Quarterly report'").Single();
            Assert.Equal(new object[] { "carol@example.com", "Mail", EdbSampleWriter.SENT.ToLocalTime().ToString() },
                new[] { objReport["From"], objReport["Type"], ((DateTime)objReport["Sent"]).ToString() });
            Assert.NotEqual(DBNull.Value, objReport["Image"]);
            Assert.Equal(DBNull.Value, objInbox.Select("Subject = 'Team lunch'").Single()["Image"]);
        }

        /// <summary>
        /// The header check box ticks every row of the folder shown and the folder in its tree, which
        /// selects the folder for export; unticking the folder in the tree unticks its rows again. The list
        /// logs no error meanwhile.
        /// </summary>
        [Fact]
        public void HeaderCheckBoxAndTreeTickSelectEveryRow()
        {
            var objLog = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(objLog);
            m_objWindow.ScanFile(m_strPath);
            ItemsViewUserControl objList;
            DataTable objInbox = Open("sysTreeView_Mails", "Inbox", out objList);
            DataGridView objGrid = Grid(objList);
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objGrid,
                new object[] { new DataGridViewCellMouseEventArgs(objGrid.Columns["Select All"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });

            Assert.All(objInbox.Rows.Cast<DataRow>(), r => Assert.True((bool)r["Select All"]));
            Assert.True(Node("sysTreeView_Mails", "Inbox").Checked);
            Assert.Equal("0100000000000031", ViewManager.m_SelectedMailFolders.Values.SelectMany(l => l.Cast<FolderID>()).Single().m_strFolderID);
            Assert.True(ViewManager.IsItemsSelected());

            Node("sysTreeView_Mails", "Inbox").Checked = false;
            Assert.All(objInbox.Rows.Cast<DataRow>(), r => Assert.False((bool)r["Select All"]));
            Assert.Empty(ViewManager.m_SelectedMailFolders);
            Assert.False(ViewManager.IsItemsSelected());
            Assert.DoesNotContain(objLog.GetEvents(), e => e.RenderedMessage.StartsWith("ItemsViewUserControl"));
        }
    }
}
