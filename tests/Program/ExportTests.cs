/*
 * Drives the main window end to end to check exports. The constructor writes a sample mailbox,
 * shows the window, scans the file, selects a folder in the mail tree and captures the DataTable
 * behind the item grid. Tests build an ExportInfo from an ExportOptionView and call RunExport for
 * one row, for the ticked rows or for folders, and read the output back as MSG, MIME, PDF or XML.
 * WhenShown lets a test act on a dialog by polling the open forms with a WinForms timer, so it
 * must be armed before the call that opens the dialog. Dispose closes the window through
 * SampleWindow and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using MimeKit;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Tests.Engine;
using UglyToad.PdfPig;
using Xunit;
using AppCommon = RalneLio.Tools.OutlookComponent.Common;

namespace Tests.Program
{
    /// <summary>
    /// Exports through ViewManager.Export, with the writers named in XML/Writer.xml, from a generated
    /// sample scanned through the program (Inbox: 3 mails, shown in the list; Projects: 31 mails, not yet read).
    /// </summary>
    [Collection("WinForms")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Per-instance GUID folder holding the sample file; its out subfolder is the export
        /// destination.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "ExportTests-" + Guid.NewGuid());
        private readonly string m_strDest;
        private readonly string m_strPath;
        /// <summary>
        /// One window per test instance, created with the field and closed in Dispose.
        /// </summary>
        private readonly OutlookStyleUIView m_objWindow = new OutlookStyleUIView();
        /// <summary>
        /// The grid's live data source, so setting a cell in one of its rows changes what the grid
        /// and ViewManager see.
        /// </summary>
        private readonly DataTable m_objInbox;

        public ExportTests()
        {
            // All exports are written under this out folder, which InboxPath also builds on.
            m_strDest = Path.Combine(m_strFolder, "out");
            Directory.CreateDirectory(m_strDest);
            m_strPath = Path.Combine(m_strFolder, "sample.edb");
            EdbSampleWriter.Write(m_strPath, 32768, 3, false, 30);
            // The window is shown before ScanFile, and the tree is read only after the scan.
            m_objWindow.Show();
            m_objWindow.ScanFile(m_strPath);
            TreeView objTree = (TreeView)m_objWindow.Controls.Find("sysTreeView_Mails", true).Single();
            // The root node's first child's first child; InboxPath treats this folder as Inbox.
            objTree.SelectedNode = objTree.Nodes[0].Nodes[0].Nodes[0];
            // DoEvents processes pending messages so the selection's handlers run before the
            // grid's data source is read.
            Application.DoEvents();
            // Single requires exactly one grid in the whole window to be bound to a DataTable; the
            // recursive Controls helper searches every nesting level.
            m_objInbox = (DataTable)Controls(m_objWindow).OfType<DataGridView>().Single(g => g.DataSource is DataTable).DataSource;
        }

        public void Dispose()
        {
            SampleWindow.Close(m_objWindow, m_strPath);
            Directory.Delete(m_strFolder, true);
        }

        private static IEnumerable<Control> Controls(Control p_objParent)
        {
            // Depth-first: each control is yielded before its descendants, and recursion covers
            // the whole control tree.
            return p_objParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static AppCommon.ExportInfo ExportInfo(AppCommon.ExportAs p_ExpAs, AppCommon.ExportType p_ExpType, string p_strDest, object p_objItem)
        {
            // The dialog only carries the choices into GetExportInfo and is disposed right after;
            // this helper never shows it.
            using (ExportOptionView objView = new ExportOptionView { ExpAs = p_ExpAs, ExpType = p_ExpType, DestPath = p_strDest })
                return OutlookStyleUIView.GetExportInfo(objView, p_objItem);
        }

        private DataRow Row(string p_strSubject)
        {
            // A row matches when any of its cells equals the subject; Single throws if none or
            // several match.
            return m_objInbox.Rows.Cast<DataRow>().Single(r => r.ItemArray.Contains(p_strSubject));
        }

        private string InboxPath(string p_strFile)
        {
            // The export layout is destination, source file name, mailbox folder, Inbox, then the
            // file.
            return Path.Combine(m_strDest, "sample.edb", "Alice Smith", "Inbox", p_strFile);
        }

        /// <summary>
        /// Export in a row's context menu: the mail, read through the engine, in each format, read back.
        /// </summary>
        [Theory]
        [InlineData("MSG")]
        [InlineData("EML")]
        [InlineData("PDF")]
        public void ExportsTheCurrentItemFromTheContextMenu(string p_strFormat)
        {
            // The InlineData text must match an ExportAs member name exactly, since Enum.Parse
            // here is case-sensitive.
            var p_ExpAs = (AppCommon.ExportAs)Enum.Parse(typeof(AppCommon.ExportAs), p_strFormat);
            // The row's Tag cell is the item handle that GetExportInfo receives for a current-item
            // export.
            m_objWindow.RunExport(ExportInfo(p_ExpAs, AppCommon.ExportType.ExpCurrentItem, m_strDest, Row("Quarterly report")["Tag"]));

            // The expected name is a fixed prefix, the subject and the format lower-cased as
            // extension, e.g. PDF gives ".pdf".
            string strFile = InboxPath("PrinoVex_Quarterly report." + p_ExpAs.ToString().ToLower());
            // Items[0] is taken as the exported item; for MSG only its attachment's length is
            // compared.
            string strAttachment = EdbSampleWriter.Items[0].AttachmentText;
            if (p_ExpAs == AppCommon.ExportAs.MSG)
            {
                using (var objMsg = new MsgReader.Outlook.Storage.Message(strFile))
                {
                    Assert.Equal("carol@example.com", objMsg.Sender.Email);
                    Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, objMsg.Recipients.Select(r => r.Email));
                    Assert.Equal("Please find the report attached.", objMsg.BodyText.Trim());
                    Assert.Equal(strAttachment.Length, ((MsgReader.Outlook.Storage.Attachment)objMsg.Attachments.Single()).Data.Length);
                }
            }
            else if (p_ExpAs == AppCommon.ExportAs.EML)
            {
                MimeMessage objMessage = MimeMessage.Load(strFile);
                Assert.Equal("Quarterly report", objMessage.Subject);
                Assert.Equal("Please find the report attached.", objMessage.TextBody.Trim());
                Assert.Equal("report.txt", objMessage.Attachments.Single().ContentDisposition.FileName);
            }
            else
            {
                using (PdfDocument objPdf = PdfDocument.Open(strFile))
                    Assert.Contains("Subject: Quarterly report From: \"carol@example.com\" <carol@example.com> To: Ann Lee <ann@example.org> CC: bob@example.org",
                        string.Join(" ", objPdf.GetPage(1).GetWords().Select(w => w.Text)));
            }
        }

        /// <summary>
        /// File > Export with ticked rows exports those rows; an HTML body comes in the writers' text; a
        /// destination whose path gets too long puts the files into the short folder (CDTPL) once, a name taken gets (1).
        /// </summary>
        [Fact]
        public void ExportsTheTickedItemsToEmlAndMsg()
        {
            // Rows are ticked through the bound table's Select All column, which IsItemsSelected
            // must then see.
            Row("Quarterly report")["Select All"] = true;
            Row("Team lunch")["Select All"] = true;
            Assert.True(ViewManager.IsItemsSelected());

            // No item handle is passed for a selected-items export; the ticked rows decide what is
            // written.
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.MSG, AppCommon.ExportType.ExpSelectedItems, m_strDest, null));
            using (var objMsg = new MsgReader.Outlook.Storage.Message(InboxPath("PrinoVex_Team lunch.msg")))
                Assert.Equal("Lunch at noon?", objMsg.BodyText.Trim());

            // A 200-character folder name pushes the full export path past the length that
            // triggers the short CDTPL folder.
            string strLong = Path.Combine(m_strDest, new string('d', 200));
            Directory.CreateDirectory(strLong);
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.EML, AppCommon.ExportType.ExpSelectedItems, strLong, null));
            // The identical second run finds both names taken, so each subject gets a (1) file
            // next to the plain one.
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.EML, AppCommon.ExportType.ExpSelectedItems, strLong, null));
            // The actual names are sorted with OrderBy, so the check does not depend on the file
            // system's listing order.
            Assert.Equal(new[] { "PrinoVex_Quarterly report(1).eml", "PrinoVex_Quarterly report.eml", "PrinoVex_Team lunch(1).eml", "PrinoVex_Team lunch.eml" },
                Directory.GetFiles(Path.Combine(strLong, "CDTPL")).Select(Path.GetFileName).OrderBy(f => f));
        }

        /// <summary>
        /// File > Export with no row ticked opens the dialog with the folder tree; the folders ticked there
        /// go into the PST file: Inbox from its list, Projects read through the engine, which the demo
        /// version stops after 25 of its 31 items; opened afterwards, Projects lists all 31.
        /// </summary>
        [Fact]
        public void FileExportExportsTheFoldersTickedInTheDialogUpTo25Items()
        {
            string strPst = Path.Combine(m_strDest, "out.pst");
            // Set by the progress window's handler while the Export click is still running, so it
            // is filled before the assertions read it.
            string strFolderLabel = null;
            // Armed before the menu item is clicked, because the timer can only find the dialog
            // once it is open.
            WhenShown<ExportOptionView>(objDialog =>
            {
                ((TextBox)objDialog.Controls.Find("sysTextBox_DestPath", true).Single()).Text = strPst;
                // The Inbox node sits at the same position in the dialog's tree as in the main
                // tree.
                TreeNode objInbox = ((TreeView)objDialog.Controls.Find("sysTreeView_FolderList", true).Single()).Nodes[0].Nodes[0].Nodes[0];
                objInbox.Checked = true;
                // Inbox's first child and Inbox's second sibling are ticked too; the assertions
                // below read them as Projects and Tasks.
                objInbox.Nodes[0].Checked = true;
                objInbox.Parent.Nodes[1].Checked = true;
                // The progress window appears only after Export is clicked, so its watcher is
                // armed first.
                WhenShown<ExportProgressView>(objProgress => strFolderLabel = objProgress.sysLabel_FolderText);
                ((Button)objDialog.Controls.Find("sysButton_Export", true).Single()).PerformClick();
            });
            ((ToolStripMenuItem)m_objWindow.MainMenuStrip.Items[0]).DropDownItems[1].PerformClick();

            XmlDocument objPst = new XmlDocument();
            objPst.Load(strPst);
            // Selects the Subject properties of the items in the Folder element whose Path
            // attribute matches exactly; that path starts at the source file name.
            Func<string, string[]> fnSubjects = p_strPath => objPst.DocumentElement.SelectNodes("Folder[@Path='\\sample.edb\\Alice Smith\\" + p_strPath + "']/Item/Property[@Name='Subject']")
                .Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            Assert.Equal(new[] { "Quarterly report", "Team lunch", "RTF memo" }, fnSubjects("Inbox"));
            // The 25 exported items contrast with the 31 rows the same folder shows at the end of
            // the test.
            Assert.Equal(25, fnSubjects("Inbox\\Projects").Length);
            // Tasks items are counted by their IPM.Task class attribute instead of by subject.
            Assert.Equal(2, objPst.DocumentElement.SelectNodes("Folder[@Path='\\sample.edb\\Alice Smith\\Tasks']/Item[@Class='IPM.Task']").Count);
            Assert.Equal("Folder:", strFolderLabel);

            TreeView objTree = (TreeView)m_objWindow.Controls.Find("sysTreeView_Mails", true).Single();
            // One level below Inbox, i.e. the folder the export cut short.
            objTree.SelectedNode = objTree.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Application.DoEvents();
            Assert.Equal(31, ((DataTable)Controls(m_objWindow).OfType<DataGridView>().Single(g => g.DataSource is DataTable).DataSource).Rows.Count);
        }

        /// <summary>
        /// Stop in the progress window ends a folder export (here at the 5th mail of Projects read through the
        /// engine); the readers read again afterwards.
        /// </summary>
        [Fact]
        public void StopEndsTheExportAndTheReadersReadAgain()
        {
            TreeView objTree = (TreeView)m_objWindow.Controls.Find("sysTreeView_Mails", true).Single();
            // The selected-folder list is static, so it is cleared first, leaving Projects as the
            // only folder exported.
            ViewManager.m_SelectedMailFolders.Clear();
            ViewManager.AddFolderIdToSelectedList(((Folder)((AppCommon.NodeInfo)objTree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Tag).Fldr).m_objFolderID, true);
            // Single requires that exactly one reader is registered: the one ScanFile made.
            IReader2 objReader = ((Dictionary<string, IReader2>)typeof(ViewManager).GetField("m_ReaderId_ReaderObj", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Single();
            int iMails = 0;
            // Runs for each mail the reader delivers; the click is marshalled to the button's
            // thread with Invoke.
            objReader.eGetMail += p_objMail =>
            {
                // The progress window must already hold exactly one Button when the first mail
                // arrives.
                Button objStop = m_objWindow.ExportProgressViewObj.Controls.OfType<Button>().Single();
                // Pre-increment: mails 1 to 4 do nothing, and the fifth clicks Stop.
                if (++iMails == 5)
                    objStop.Invoke(new MethodInvoker(objStop.PerformClick));
            };
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.MSG, AppCommon.ExportType.ExpFolders, m_strDest, null));
            // Exactly five files means the fifth mail was still written and nothing after it was.
            Assert.Equal(5, Directory.GetFiles(InboxPath("Projects")).Length);

            // A later single-row export must still produce its file, which shows the reader reads
            // again after the stop.
            m_objWindow.RunExport(ExportInfo(AppCommon.ExportAs.EML, AppCommon.ExportType.ExpCurrentItem, m_strDest, Row("Team lunch")["Tag"]));
            Assert.True(File.Exists(InboxPath("PrinoVex_Team lunch.eml")));
        }

        /// <summary>
        /// The dialog's checks, each with the program's message: no destination, a PST file without the
        /// .pst extension, a destination whose folder does not exist, and a folder export with no folder ticked
        /// (an MSG export's destination folder may be a drive's root, or a new folder in an existing one).
        /// </summary>
        [Fact]
        public void ExportDialogChecksTheChoicesWithTheProgramsMessages()
        {
            // Each case gives the destination text, the expected message and the radio button that
            // picks the format.
            var cases = new[]
            {
                Tuple.Create("", AppCommon.Message.SELECT_DESTINATION_EXPORT, "sysRadioBtn_PST"),
                Tuple.Create(Path.Combine(m_strDest, "out.txt"), AppCommon.Message.PROVIDE_PROPER_DEST_PST_FILE, "sysRadioBtn_PST"),
                Tuple.Create(Path.Combine(m_strDest, "missing", "out.pst"), AppCommon.Message.DEST_DIR_DOES_NOT_EXITS, "sysRadioBtn_PST"),
                Tuple.Create(Path.Combine(m_strDest, "out.pst"), AppCommon.Message.SELECT_FOLDERS_TO_EXPORT, "sysRadioBtn_PST"),
                Tuple.Create(Path.GetPathRoot(m_strDest), AppCommon.Message.SELECT_FOLDERS_TO_EXPORT, "sysRadioBtn_MSG"),
                Tuple.Create(Path.Combine(m_strDest, "new"), AppCommon.Message.SELECT_FOLDERS_TO_EXPORT, "sysRadioBtn_MSG"),
            };
            foreach (var objCase in cases)
            {
                string strMessage = null;
                // A new dialog for each case, so no choice carries over between cases.
                using (ExportOptionView objDialog = new ExportOptionView { ExpType = AppCommon.ExportType.ExpFolders })
                {
                    objDialog.Show();
                    ((RadioButton)objDialog.Controls.Find(objCase.Item3, true).Single()).Checked = true;
                    // The destination goes in through the dialog's sysTextBoxText property rather
                    // than the text box itself.
                    objDialog.sysTextBoxText = objCase.Item1;
                    // The program's message box is recognised by its type name and its text is
                    // read from the private msgbox_text field; closing it lets PerformClick
                    // return.
                    WhenShown<Form>(objBox => { strMessage = (string)objBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objBox); objBox.Close(); },
                        objForm => objForm.GetType().Name == "MessageBoxForm");
                    ((Button)objDialog.Controls.Find("sysButton_Export", true).Single()).PerformClick();

                    Assert.Equal(objCase.Item2, strMessage);
                    // Each failed check must mark the export as canceled and leave the dialog
                    // open.
                    Assert.True(objDialog.ExportCanceled);
                    Assert.True(objDialog.Visible);
                }
            }
        }

        /// <summary>Runs p_actShown on the UI thread once a form of type T (that p_fnMatch accepts) is open.</summary>
        private static void WhenShown<T>(Action<T> p_actShown, Func<T, bool> p_fnMatch = null) where T : Form
        {
            // A WinForms Timer ticks on the UI thread, also inside a dialog's modal loop, every 50
            // ms.
            Timer objTimer = new Timer { Interval = 50 };
            objTimer.Tick += (s, e) =>
            {
                // Only visible forms count, and the first match wins.
                T objForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (p_fnMatch == null || p_fnMatch(f)));
                if (objForm == null)
                    return;
                // Disposed before the action, so the action runs at most once even if it opens a
                // modal loop that keeps pumping ticks.
                objTimer.Dispose();
                p_actShown(objForm);
            };
            objTimer.Start();
        }
    }
}
