/*
 * Tests that the program's detail views for task, note, journal, calendar, contact and
 * distribution-list items show what the engine reads from a generated sample mailbox, and that
 * they save attachments with the reader's bytes. Each test first calls OpenSample, which writes
 * the sample, scans it with a new reader and registers that reader in ViewManager's private static
 * reader map through reflection. Read then loads one item by folder name and item id. Views are
 * either constructed directly or obtained from ViewManager's private GetViewObject. Dispose
 * removes the registered reader and deletes the per-test folder, so OpenSample must have run
 * before Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EdbEngine;
using GalneVan.Widgets.BriroNex.TabControls;
using RalneLio.Tools.OutlookComponent;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Tests.Engine;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The detail views of calendar, task, journal, contact, distribution list and note items, with
    /// items the engine reads from the sample file.
    /// </summary>
    [Collection("WinForms")]
    public class DetailViewTests : IDisposable
    {
        /// <summary>
        /// Passed as the second argument to EDBFactory.CreateInstance for the reader OpenSample
        /// creates.
        /// </summary>
        private const string PROGRAM_KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// A fresh GUID per test instance keeps repeated or concurrent runs from sharing a
        /// temporary folder.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DetailViewTests-" + Guid.NewGuid());
        /// <summary>
        /// Filled by the reader's eGetFolder event during Scan; Read looks folders up here by name,
        /// so it stays empty until OpenSample has scanned.
        /// </summary>
        private readonly List<Folder> m_lstFolders = new List<Folder>();
        /// <summary>
        /// Set only by OpenSample; Dispose dereferences it.
        /// </summary>
        private IReader2 m_objReader;

        public DetailViewTests()
        {
            // Both tab-control paths below are static, so they keep pointing at this instance's
            // folder until the next test's constructor sets them again.
            Directory.CreateDirectory(m_strFolder);
            SysPreviewTabControl.AppDestinationPath = m_strFolder;
            SysPreviewTabControl.PreviewFolderPath = m_strFolder;
        }

        public void Dispose()
        {
            // Removing the entry under the same GUID key OpenSample used keeps ViewManager's
            // static map from holding readers of earlier tests.
            ReaderMap().Remove(m_objReader.m_ReaderGuid.ToString());
            // The recursive delete also removes the sample file and any attachments saved into the
            // folder.
            Directory.Delete(m_strFolder, true);
        }

        private static Dictionary<string, IReader2> ReaderMap()
        {
            // Reads ViewManager's private static field by reflection and returns the live
            // dictionary, so adding or removing entries changes what ViewManager itself sees; if
            // the field is renamed, GetField returns null and this line throws.
            return (Dictionary<string, IReader2>)typeof(ViewManager).GetField("m_ReaderId_ReaderObj", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Scans a sample file and registers its reader as ViewManager.Scan does.
        /// </summary>
        private void OpenSample(int p_iPageSize)
        {
            string strPath = Path.Combine(m_strFolder, "Mailbox.edb");
            // The page size is passed straight to the sample writer; the two tests use 8192 and
            // 32768.
            EdbSampleWriter.Write(strPath, p_iPageSize);
            // The reader's destination path is the same temporary folder that holds the sample.
            m_objReader = new EDBFactory().CreateInstance(new CreateParam { m_strSourcePath = strPath, m_strDestinationPath = m_strFolder }, PROGRAM_KEY);
            // Subscribed before Scan so every folder the scan reports is collected for Read.
            m_objReader.eGetFolder += o => m_lstFolders.Add((Folder)o);
            ((IReader)m_objReader).Scan(new ScanParams(ScanType.Partial, 1, Mode.Shallow, new CheckItemType { bChkAll = true }, null));
            // Registered under its GUID string, the same string Read puts into each item id and
            // Dispose removes.
            ReaderMap()[m_objReader.m_ReaderGuid.ToString()] = m_objReader;
        }

        /// <summary>
        /// The item of the sample's folder, read as ViewManager.ShowItem reads it.
        /// </summary>
        private T Read<T>(string p_strFolder, string p_strItemId) where T : GenericMessageItem
        {
            // Single throws if no folder, or more than one folder, has that name.
            FolderID objFolder = m_lstFolders.Single(f => f.m_strFolderName == p_strFolder).m_objFolderID;
            // Lists the folder's items in Mode.Both before the single item is fetched; the
            // returned list is not used.
            m_objReader.GetFolderItems(new GetParams { EnumMode = Mode.Both }, objFolder);
            GetParams objParams = new GetParams { EnumMode = Mode.ALL };
            string strReader = m_objReader.m_ReaderGuid.ToString();
            // Dispatch on T selects both the reader call and the id type; any T not matched here
            // falls through to GetJournal, so Read<JournalItem> reaches the last line without a
            // branch of its own.
            if (typeof(T) == typeof(TaskItem))
                return (T)(object)m_objReader.GetTask(objParams, new TaskID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
            if (typeof(T) == typeof(NoteItem))
                return (T)(object)m_objReader.GetNote(objParams, new NoteID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
            if (typeof(T) == typeof(AppointmentItem))
                return (T)(object)m_objReader.GetCalendar(objParams, new AppointmentID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
            if (typeof(T) == typeof(ContactItem))
                return (T)(object)m_objReader.GetContact(objParams, new ContactID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
            if (typeof(T) == typeof(DistListItem))
                return (T)(object)m_objReader.GetDistributionList(objParams, new DistributionListID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
            return (T)(object)m_objReader.GetJournal(objParams, new JournalID(strReader, EdbSampleWriter.MAILBOX_ID, objFolder.m_strFolderID, p_strItemId));
        }

        private static T View<T>(string p_strViewName)
        {
            // Invokes ViewManager's private static GetViewObject with the view name and casts the
            // result to T, so a mismatched T throws InvalidCastException.
            return (T)typeof(ViewManager).GetMethod("GetViewObject", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { p_strViewName });
        }

        private static Control Find(Control p_objView, string p_strName)
        {
            // Searches all nested controls; Single throws when the name is missing or appears more
            // than once.
            return p_objView.Controls.Find(p_strName, true).Single();
        }

        /// <summary>
        /// AssignValues shows the item's fields, its text and its attachments; ClearValues empties them.
        /// </summary>
        [Fact]
        public void EachViewShowsItsItemAndClearValuesEmptiesIt()
        {
            OpenSample(8192);
            TaskItem objTask = Read<TaskItem>("Tasks", "0100000000002001");
            NoteItem objNote = Read<NoteItem>("Notes", "0100000000003001");
            JournalItem objJournal = Read<JournalItem>("Journal", "0100000000004001");
            AppointmentItem objAppointment = Read<AppointmentItem>("Calendar", "0100000000005001");
            ContactItem objContact = Read<ContactItem>("Contacts", "0100000000006001");
            DistListItem objDistList = Read<DistListItem>("Contacts", "0100000000006002");

            DetailCalendarView objCalendarView = new DetailCalendarView();
            DetailTaskView objTaskView = new DetailTaskView();
            DetailJournalView objJournalView = new DetailJournalView();
            DetailNoteView objNoteView = new DetailNoteView();
            DetailContactView objContactView = new DetailContactView();
            // The contact view's fields sit in this nested control, so both contact cases search
            // it instead of the view itself.
            Control objContactTab = Find(objContactView, "normalContactView1");
            // Each tuple holds the control to search, the fill action, the clear action, the
            // expected attachment count and name=text pairs; only the contact case expects 1
            // attachment, all others 0.
            var cases = new[]
            {
                Tuple.Create((Control)objTaskView, (Action)(() => objTaskView.AssignValues(objTask)), (Action)objTaskView.ClearValues, 0,
                    new[] { "m_txtSubject=Write the summary", "m_richTextBoxBody=Two pages at most.", "m_txtStatus=NotStarted", "m_txtPercentComplete=0%" }),
                Tuple.Create((Control)objNoteView, (Action)(() => objNoteView.AssignValues(objNote)), (Action)objNoteView.ClearValues, 0,
                    new[] { "m_txtSubject=Parking: level 3", "m_richTextBoxBody=Parking: level 3, row B, by the café.", "m_txtColor=Blue" }),
                Tuple.Create((Control)objJournalView, (Action)(() => objJournalView.AssignValues(objJournal)), (Action)objJournalView.ClearValues, 0,
                    new[] { "m_txtSubject=Call with Bob", "m_richTextBoxBody=Talked about the budget." }),
                Tuple.Create((Control)objCalendarView, (Action)(() => objCalendarView.AssignValues(objAppointment)), (Action)objCalendarView.ClearValues, 0,
                    new[] { "m_txtSubject=Weekly review", "m_txtLocation=Room 4", "m_txtStart=" + EdbSampleWriter.START.ToLocalTime().ToString("ddd dd MMM yyyy HH:mm"),
                        "m_txtEnd=" + EdbSampleWriter.START.AddHours(1).ToLocalTime().ToString("ddd dd MMM yyyy HH:mm"), "m_txtRecurrence=Weekly", "m_richTextBoxBody=Status of each project." }),
                Tuple.Create(objContactTab, (Action)(() => objContactView.AssignValues(objContact, null)), (Action)objContactView.ClearValues, 1,
                    new[] { "m_txtFullName=Ann Lee", "m_txtCompanyName=Example Ltd", "m_txtFileAs=Lee, Ann", "m_txtBusinessPhone=+1 555 0100", "m_txtMobilePhone=+1 555 0199" }),
                Tuple.Create(objContactTab, (Action)(() => objContactView.AssignValues(objDistList, null)), (Action)objContactView.ClearValues, 0,
                    new[] { "m_txtDLName=Project team", "m_txtMembers=Ann Lee <ann@example.org>; Bob <bob@example.org>" }),
            };
            // The two contact cases share one view, so the distribution list is assigned to a view
            // that the contact case has just cleared.
            foreach (var c in cases)
            {
                c.Item2();
                foreach (string strField in c.Item5)
                {
                    // Splitting on '=' yields the control name and the expected text, e.g.
                    // "m_txtPercentComplete=0%" gives m_txtPercentComplete and 0%; an expected
                    // text that itself contains '=' would be cut at that character.
                    string[] strParts = strField.Split('=');
                    Assert.Equal(strParts[1], Find(c.Item1, strParts[0]).Text);
                }
                // The attachment strip holds one ToolStrip item per attachment, so its count is
                // compared with the case's fourth value.
                Assert.Equal(c.Item4, ((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items.Count);

                c.Item3();
                // Only TextBoxes that are direct children of the fields table are checked; text
                // boxes nested deeper are not.
                Assert.All(Find(c.Item1, "m_tableLayoutPanelFields").Controls.OfType<TextBox>(), objField => Assert.Empty(objField.Text));
                Assert.Empty(Find(c.Item1, "m_richTextBoxBody").Text);
                Assert.Empty(((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items);
            }
        }

        /// <summary>
        /// An attachment in the list of a view that ViewManager made saves with the bytes the reader
        /// gives for it: the task and note views ask through ViewManager's handler, the contact view's
        /// tab through the tab control.
        /// </summary>
        [Fact]
        public void AnAttachmentSavesWithTheBytesTheReaderGives()
        {
            OpenSample(32768);
            // The Single call on the attachment strip below requires each of these items to carry
            // exactly one attachment.
            TaskItem objTask = Read<TaskItem>("Tasks", "0100000000002002");
            NoteItem objNote = Read<NoteItem>("Notes", "0100000000003002");
            ContactItem objContact = Read<ContactItem>("Contacts", "0100000000006001");

            // The views are obtained by name through GetViewObject instead of being constructed,
            // so they are wired the way the program wires them.
            DetailTaskView objTaskView = View<DetailTaskView>("TaskViewUserControl");
            objTaskView.AssignValues(objTask);
            DetailNoteView objNoteView = View<DetailNoteView>("NoteViewUserControl");
            objNoteView.AssignValues(objNote);
            DetailContactView objContactView = View<DetailContactView>("ContactViewUserControl");
            objContactView.AssignValues(objContact, null);

            // Each tuple pairs the control holding the attachment strip with the sample item id
            // whose attachment is expected; the contact case uses the nested tab control.
            foreach (var c in new[] { Tuple.Create((DetailItemView)objTaskView, "0100000000002002"), Tuple.Create((DetailItemView)objNoteView, "0100000000003002"),
                Tuple.Create((DetailItemView)Find(objContactView, "normalContactView1"), "0100000000006001") })
            {
                // The expected name and text come from the writer's own item list, so the test
                // follows whatever the sample writer stores.
                EdbSampleWriter.Item objItem = EdbSampleWriter.Items.Single(i => i.Id == c.Item2);
                ToolStripItem objLabel = ((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items.Cast<ToolStripItem>().Single();
                // The file is saved into the temporary folder under the label's text, which the
                // next line requires to equal the attachment name.
                string strPath = Path.Combine(m_strFolder, objLabel.Text);

                Assert.Equal(objItem.AttachmentName, objLabel.Text);
                // The label's Tag is the handle passed back to SaveAttachment, which must report
                // success.
                Assert.True(c.Item1.SaveAttachment(objLabel.Tag, strPath));
                // The saved bytes are decoded as ASCII and compared with the writer's attachment
                // text.
                Assert.Equal(objItem.AttachmentText, Encoding.ASCII.GetString(File.ReadAllBytes(strPath)));
            }
        }
    }
}
