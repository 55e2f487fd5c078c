using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using MimeKit;
using Moq;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using UglyToad.PdfPig;
using Xunit;
using AppCommon = RalneLio.Tools.OutlookComponent.Common;

namespace Tests.Program
{
    /// <summary>
    /// Exports through ViewManager.Export, with the writers named in XML/Writer.xml, from a reader (a mock
    /// registered as ViewManager.Scan registers one) whose Inbox holds mails that came in through the
    /// reader's mail event, as in a scan.
    /// </summary>
    [Collection("WinForms")]
    public class ExportTests : IDisposable
    {
        private const string SOURCE = "/tmp/ExportTests/sample.edb";
        private readonly string m_strDest = Path.Combine(Path.GetTempPath(), "ExportTests_" + Guid.NewGuid().ToString("N"));
        private readonly OutlookStyleUIView m_objWindow = new OutlookStyleUIView();
        private readonly Mock<IReader2> m_objReader = new Mock<IReader2>();
        private readonly List<Mail> m_lstMails = new List<Mail>();
        private readonly string m_strReaderId = Guid.NewGuid().ToString();
        private readonly Folder m_objInbox;

        public ExportTests()
        {
            Directory.CreateDirectory(m_strDest);
            m_objWindow.Show();
            m_objReader.SetupGet(r => r.m_ReaderGuid).Returns(new Guid(m_strReaderId));
            m_objReader.SetupGet(r => r.m_strSrcFilePath).Returns(SOURCE);
            m_objReader.Setup(r => r.GetMail(It.IsAny<GetParams>(), It.IsAny<MailID>()))
                .Returns((GetParams p, MailID id) => m_lstMails.Single(m => m.m_objMailID.m_strMailID == id.m_strMailID));

            // What ViewManager.Scan does with the reader it loads: the maps, the events, the scan type.
            foreach (var objMap in new[] { Tuple.Create("m_FilePath_ReaderObj", (object)SOURCE, (object)m_objReader.Object),
                Tuple.Create("m_ReaderId_ReaderObj", (object)m_strReaderId, (object)m_objReader.Object),
                Tuple.Create("m_ReaderId_FilePath", (object)m_strReaderId, (object)SOURCE),
                Tuple.Create("m_Readerid_ScanType", (object)m_strReaderId, (object)ScanType.Partial) })
                ((IDictionary)Field(objMap.Item1)).Add(objMap.Item2, objMap.Item3);
            typeof(ViewManager).GetMethod("RegisterReaderEvents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { m_objReader.Object });

            m_objInbox = new Folder { m_objFolderID = new FolderID(m_strReaderId, "mbx", "inbox", FolderType.EmailFolder), m_strFolderName = "Inbox" };
            m_objWindow.AddFolderToTreeView(new AppCommon.NodeInfo { FilePath = SOURCE, Nodetype = AppCommon.NodeType.FileNode });
            m_objWindow.AddFolderToTreeView(new AppCommon.NodeInfo { FilePath = SOURCE, Nodetype = AppCommon.NodeType.Mailbox, Fldr = new Mailbox(m_objInbox.m_objFolderID.m_objMailboxId, "Ann") });
            m_objWindow.AddFolderToTreeView(new AppCommon.NodeInfo { FilePath = SOURCE, Nodetype = AppCommon.NodeType.Folder, Fldr = m_objInbox });
        }

        public void Dispose()
        {
            ViewManager.RemoveFileInfoFrmDtStruct(SOURCE);
            // The lists the mails were shown in live in this window: the next window makes its own.
            ((IDictionary)Field("ViewDict")).Clear();
            typeof(ViewManager).GetField("AttrManagerObj", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new GalneVan.Tools.SysMVPCommon.AttributeManager());
            m_objWindow.Dispose();
            Directory.Delete(m_strDest, true);
        }

        private static object Field(string p_strName)
        {
            return typeof(ViewManager).GetField(p_strName, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>Mails that come in through the reader's mail event; returns the Inbox's table.</summary>
        private DataTable AddMails(int p_iCount, string p_strSubject)
        {
            for (int i = 0; i < p_iCount; i++)
            {
                Mail objMail = new Mail { m_objMailID = new MailID(m_strReaderId, "mbx", "inbox", "m" + m_lstMails.Count), Subject = p_strSubject,
                    SenderName = "Ann", SenderEmailAddress = "ann@example.com", To = "bob@example.com", Body = "Body of " + p_strSubject, SentOn = new DateTime(2011, 5, 4) };
                objMail.m_objMailID.m_objFolderID.m_FolderType = (int)FolderType.EmailFolder;
                objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "sheet.txt", AsArray = new byte[] { 49, 50 } });
                m_lstMails.Add(objMail);
                m_objReader.Raise(r => r.eGetMail += null, (object)objMail);
            }
            return ((Dictionary<string, Dictionary<string, DataTable>>)Field("m_ReaderId_Dict"))[m_strReaderId][ViewManager.GetUniqueFolderID(m_objInbox.m_objFolderID)];
        }

        private AppCommon.ExportInfo ExportInfo(AppCommon.ExportAs p_ExpAs, AppCommon.ExportType p_ExpType, string p_strDest, object p_objItem)
        {
            using (ExportOptionView objView = new ExportOptionView { ExpAs = p_ExpAs, ExpType = p_ExpType, DestPath = p_strDest })
                return OutlookStyleUIView.GetExportInfo(objView, p_objItem);
        }

        private string InboxPath(string p_strFile)
        {
            return Path.Combine(m_strDest, "sample.edb", "Ann", "Inbox", p_strFile);
        }

        [Theory]
        [InlineData("MSG")]
        [InlineData("EML")]
        [InlineData("PDF")]
        public void ExportsTheCurrentItemFromTheContextMenu(string p_strFormat)
        {
            var p_ExpAs = (AppCommon.ExportAs)Enum.Parse(typeof(AppCommon.ExportAs), p_strFormat);
            AddMails(1, "Quarterly report");
            m_objWindow.RunExport(ExportInfo(p_ExpAs, AppCommon.ExportType.ExpCurrentItem, m_strDest, m_lstMails[0].m_objMailID));

            string strFile = InboxPath("PrinoVex_Quarterly report." + p_ExpAs.ToString().ToLower());
            if (p_ExpAs == AppCommon.ExportAs.MSG)
            {
                using (var objMsg = new MsgReader.Outlook.Storage.Message(strFile))
                {
                    Assert.Equal("Quarterly report", objMsg.Subject);
                    Assert.Equal("bob@example.com", objMsg.Recipients.Single().Email);
                    Assert.Equal("sheet.txt", ((MsgReader.Outlook.Storage.Attachment)objMsg.Attachments.Single()).FileName);
                }
            }
            else if (p_ExpAs == AppCommon.ExportAs.EML)
            {
                MimeMessage objMessage = MimeMessage.Load(strFile);
                Assert.Equal("Quarterly report", objMessage.Subject);
                Assert.Equal("sheet.txt", objMessage.Attachments.Single().ContentDisposition.FileName);
            }
            else
            {
                using (PdfDocument objPdf = PdfDocument.Open(strFile))
                    Assert.Contains("Subject: Quarterly report", string.Join(" ", objPdf.GetPage(1).GetWords().Select(w => w.Text)));
            }
        }

        /// <summary>
        /// File > Export with ticked rows exports those rows; a folder opened but not yet read (its table
        /// is null) doesn't stop it; a long name goes to the short folder (CDTPL) once, and a name taken gets (1).
        /// </summary>
        [Fact]
        public void ExportsTheTickedItemsToEml()
        {
            ViewManager.GetFolderItems(new AppCommon.NodeInfo { FilePath = SOURCE, Nodetype = AppCommon.NodeType.Folder,
                Fldr = new Folder { m_objFolderID = new FolderID(m_strReaderId, "mbx", "sent", FolderType.EmailFolder), m_strFolderName = "Sent" } });
            DataTable objTable = AddMails(3, "Weekly");
            AddMails(2, new string('x', 240));
            foreach (int i in new[] { 0, 2, 3, 4 })
                objTable.Rows[i]["Select All"] = true;

            Assert.True(ViewManager.IsItemsSelected());
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.EML, AppCommon.ExportType.ExpSelectedItems, m_strDest, null));

            Assert.Equal(new[] { "PrinoVex_Weekly(1).eml", "PrinoVex_Weekly.eml" }, Directory.GetFiles(InboxPath("")).Select(Path.GetFileName).OrderBy(f => f));
            string[] strLong = Directory.GetFiles(Path.Combine(m_strDest, "CDTPL")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            Assert.Equal(2, strLong.Length);
            Assert.EndsWith("(1).eml", strLong[0]);
            Assert.Equal("Body of " + new string('x', 240), MimeMessage.Load(Path.Combine(m_strDest, "CDTPL", strLong[1])).TextBody.Trim());
        }

        /// <summary>
        /// File > Export with no row ticked opens the dialog with the folder tree; a folder ticked there is
        /// exported to the PST file, and the demo version stops after 25 items of the folder.
        /// </summary>
        [Fact]
        public void FileExportExportsTheFoldersTickedInTheDialogUpTo25Items()
        {
            AddMails(30, "Daily");
            string strPst = Path.Combine(m_strDest, "out.pst");
            string strFolderLabel = null;
            WhenShown<ExportOptionView>(objDialog =>
            {
                ((TextBox)objDialog.Controls.Find("sysTextBox_DestPath", true).Single()).Text = strPst;
                ((TreeView)objDialog.Controls.Find("sysTreeView_FolderList", true).Single()).Nodes[0].Nodes[0].Nodes[0].Checked = true;
                WhenShown<ExportProgressView>(objProgress => strFolderLabel = objProgress.sysLabel_FolderText);
                ((Button)objDialog.Controls.Find("sysButton_Export", true).Single()).PerformClick();
            });
            ((ToolStripMenuItem)m_objWindow.MainMenuStrip.Items[0]).DropDownItems[1].PerformClick();

            XmlDocument objPst = new XmlDocument();
            objPst.Load(strPst);
            XmlElement objFolder = (XmlElement)objPst.DocumentElement.SelectSingleNode("Folder[@Path='\\sample.edb\\Ann\\Inbox']");
            Assert.Equal(25, objFolder.SelectNodes("Item[@Class='IPM.Note']").Count);
            Assert.Equal("Folder:", strFolderLabel);
        }

        /// <summary>
        /// The dialog's checks, each with the program's message: no destination, a PST file without the
        /// .pst extension, a destination whose folder does not exist, and a folder export with no folder ticked.
        /// </summary>
        [Fact]
        public void ExportDialogChecksTheChoicesWithTheProgramsMessages()
        {
            var cases = new[]
            {
                Tuple.Create("", AppCommon.Message.SELECT_DESTINATION_EXPORT),
                Tuple.Create(Path.Combine(m_strDest, "out.txt"), AppCommon.Message.PROVIDE_PROPER_DEST_PST_FILE),
                Tuple.Create(Path.Combine(m_strDest, "missing", "out.pst"), AppCommon.Message.DEST_DIR_DOES_NOT_EXITS),
                Tuple.Create(Path.Combine(m_strDest, "out.pst"), AppCommon.Message.SELECT_FOLDERS_TO_EXPORT),
            };
            foreach (var objCase in cases)
            {
                string strMessage = null;
                using (ExportOptionView objDialog = new ExportOptionView { ExpType = AppCommon.ExportType.ExpFolders })
                {
                    objDialog.Show();
                    objDialog.sysTextBoxText = objCase.Item1;
                    WhenShown<Form>(objBox => { strMessage = (string)objBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objBox); objBox.Close(); },
                        objForm => objForm.GetType().Name == "MessageBoxForm");
                    ((Button)objDialog.Controls.Find("sysButton_Export", true).Single()).PerformClick();

                    Assert.Equal(objCase.Item2, strMessage);
                    Assert.True(objDialog.ExportCanceled);
                    Assert.True(objDialog.Visible);
                }
            }
        }

        /// <summary>Runs p_actShown on the UI thread once a form of type T (that p_fnMatch accepts) is open.</summary>
        private static void WhenShown<T>(Action<T> p_actShown, Func<T, bool> p_fnMatch = null) where T : Form
        {
            Timer objTimer = new Timer { Interval = 50 };
            objTimer.Tick += (s, e) =>
            {
                T objForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (p_fnMatch == null || p_fnMatch(f)));
                if (objForm == null)
                    return;
                objTimer.Dispose();
                p_actShown(objForm);
            };
            objTimer.Start();
        }
    }
}
