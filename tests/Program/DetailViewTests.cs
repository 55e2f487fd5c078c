using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.TabControls;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The detail views of calendar, task, journal, contact, distribution list and note items.
    /// </summary>
    [Collection("WinForms")]
    public class DetailViewTests : IDisposable
    {
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DetailViewTests-" + Guid.NewGuid());

        public DetailViewTests()
        {
            Directory.CreateDirectory(m_strFolder);
            SysPreviewTabControl.AppDestinationPath = m_strFolder;
            SysPreviewTabControl.PreviewFolderPath = m_strFolder;
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        private static Control Find(Control p_objView, string p_strName)
        {
            return p_objView.Controls.Find(p_strName, true).Single();
        }

        private static Attachment NewAttachment(string p_strName)
        {
            Attachment objAttachment = new Attachment();
            objAttachment.FileName = p_strName;
            objAttachment.Attachment_ID = new AttachmentID("reader", "mailbox", "folder", "item", p_strName);
            return objAttachment;
        }

        /// <summary>
        /// AssignValues shows the item's fields, its text and its attachments; ClearValues empties them.
        /// </summary>
        [Fact]
        public void EachViewShowsItsItemAndClearValuesEmptiesIt()
        {
            AppointmentItem objAppointment = new AppointmentItem { Subject = "Team meeting", Location = "Room 4", Start = new DateTime(2024, 3, 5, 10, 0, 0), End = new DateTime(2024, 3, 5, 11, 0, 0), IsRecurring = true, RecurrenceObject = new Recurrence { RecurrencePattern = RecType.Weekly }, Body = "Agenda" };
            objAppointment.Attachments.Add(NewAttachment("agenda.txt"));
            TaskItem objTask = new TaskItem { Subject = "Report", DueDate = new DateTime(2024, 4, 1), Status = Status.InProgress, PercentComplete = 40 };
            JournalItem objJournal = new JournalItem { Subject = "Call", Type = "Phone call", Start = new DateTime(2024, 2, 2, 9, 0, 0), Duration = 15 };
            NoteItem objNote = new NoteItem { Subject = "Milk", Body = "Milk and bread", Color = 3 };
            ContactItem objContact = new ContactItem { FullName = "Ann Smith", CompanyName = "Acme", BusinessTelephoneNumber = "555 0100" };
            objContact.Attachments.Add(NewAttachment("card.vcf"));
            DistListItem objDistList = new DistListItem { DLName = "Team" };

            DetailCalendarView objCalendarView = new DetailCalendarView();
            DetailTaskView objTaskView = new DetailTaskView();
            DetailJournalView objJournalView = new DetailJournalView();
            DetailNoteView objNoteView = new DetailNoteView();
            DetailContactView objContactView = new DetailContactView();
            Control objContactTab = Find(objContactView, "normalContactView1");
            var cases = new[]
            {
                Tuple.Create((Control)objCalendarView, (Action)(() => objCalendarView.AssignValues(objAppointment)), (Action)objCalendarView.ClearValues, 1,
                    new[] { "m_txtSubject=Team meeting", "m_txtLocation=Room 4", "m_txtStart=Tue 05 Mar 2024 10:00", "m_txtEnd=Tue 05 Mar 2024 11:00", "m_txtRecurrence=Weekly", "m_richTextBoxBody=Agenda" }),
                Tuple.Create((Control)objTaskView, (Action)(() => objTaskView.AssignValues(objTask)), (Action)objTaskView.ClearValues, 0,
                    new[] { "m_txtSubject=Report", "m_txtDueDate=Mon 01 Apr 2024 00:00", "m_txtStatus=InProgress", "m_txtPercentComplete=40%" }),
                Tuple.Create((Control)objJournalView, (Action)(() => objJournalView.AssignValues(objJournal)), (Action)objJournalView.ClearValues, 0,
                    new[] { "m_txtSubject=Call", "m_txtType=Phone call", "m_txtStart=Fri 02 Feb 2024 09:00", "m_txtDuration=15 minutes" }),
                Tuple.Create((Control)objNoteView, (Action)(() => objNoteView.AssignValues(objNote)), (Action)objNoteView.ClearValues, 0,
                    new[] { "m_txtSubject=Milk", "m_txtColor=Yellow", "m_richTextBoxBody=Milk and bread" }),
                Tuple.Create(objContactTab, (Action)(() => objContactView.AssignValues(objContact, null)), (Action)objContactView.ClearValues, 1,
                    new[] { "m_txtFullName=Ann Smith", "m_txtCompanyName=Acme", "m_txtBusinessPhone=555 0100" }),
                Tuple.Create(objContactTab, (Action)(() => objContactView.AssignValues(objDistList, null)), (Action)objContactView.ClearValues, 0,
                    new[] { "m_txtDLName=Team" }),
            };
            foreach (var c in cases)
            {
                c.Item2();
                foreach (string strField in c.Item5)
                {
                    string[] strParts = strField.Split('=');
                    Assert.Equal(strParts[1], Find(c.Item1, strParts[0]).Text);
                }
                Assert.Equal(c.Item4, ((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items.Count);

                c.Item3();
                Assert.All(Find(c.Item1, "m_tableLayoutPanelFields").Controls.OfType<TextBox>(), objField => Assert.Empty(objField.Text));
                Assert.Empty(Find(c.Item1, "m_richTextBoxBody").Text);
                Assert.Empty(((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items);
            }
        }

        /// <summary>
        /// An attachment in a view's list is saved with the bytes the view's event gives for its id:
        /// the calendar view asks directly, the contact view's tab through the tab control.
        /// </summary>
        [Fact]
        public void AnAttachmentSavesWithTheBytesOfTheViewsEvent()
        {
            byte[] btData = { 1, 2, 3, 0, 255 };
            object objAsked = null;
            AppointmentItem objAppointment = new AppointmentItem { Subject = "Team meeting" };
            objAppointment.Attachments.Add(NewAttachment("agenda.txt"));
            ContactItem objContact = new ContactItem { FullName = "Ann Smith" };
            objContact.Attachments.Add(NewAttachment("card.vcf"));

            DetailCalendarView objCalendarView = new DetailCalendarView();
            objCalendarView.EventGetSelectedAttachmentData += id => { objAsked = id; return btData; };
            objCalendarView.AssignValues(objAppointment);
            DetailContactView objContactView = new DetailContactView();
            objContactView.EventGetSelectedAttachmentData += id => { objAsked = id; return btData; };
            objContactView.AssignValues(objContact, null);

            foreach (var c in new[] { Tuple.Create((DetailItemView)objCalendarView, (GenericMessageItem)objAppointment), Tuple.Create((DetailItemView)Find(objContactView, "normalContactView1"), (GenericMessageItem)objContact) })
            {
                ToolStripItem objLabel = ((ToolStrip)Find(c.Item1, "m_toolStripAttachments")).Items[0];
                Attachment objAttachment = (Attachment)c.Item2.Attachments[0];
                string strPath = Path.Combine(m_strFolder, objLabel.Text);

                Assert.Equal(objAttachment.FileName, objLabel.Text);
                Assert.True(c.Item1.SaveAttachment(objLabel.Tag, strPath));
                Assert.Same(objAttachment.Attachment_ID, objAsked);
                Assert.Equal(btData, File.ReadAllBytes(strPath));
            }
        }
    }
}
