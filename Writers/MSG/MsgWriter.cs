/*
 * Exports one message item to its own .msg file through MsgKit. WriteItem takes a free file path
 * from the base class and turns the item's sender into a MsgKit Sender. It then builds the MsgKit
 * message kind that matches the item's runtime type: appointment, contact or task, and a plain
 * email for every other kind. Each branch sets the kind's own fields and then calls Fill, which
 * adds the fields all kinds share (recipients, sent date, plain and HTML body, attachments). Save
 * then writes the file, and the returned path is what AddItem in the base class reports in its
 * success event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;
using MsgKit;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Writers;

namespace MSGWriter
{
    #region MsgWriterFactory class
    /// <summary>
    /// Factory the program names in XML\Writer.xml for the MSG export.
    /// </summary>
    public class MsgWriterFactory : IWriterFactory
    {
        /// <summary>
        /// Returns a new writer holding p_objCreateParam, so writers created by this factory share
        /// nothing except the static writer ID.
        /// </summary>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            return new MsgWriter(p_objCreateParam);
        }
    }
    #endregion

    #region MsgWriter class
    /// <summary>
    /// Writes each item as an Outlook .msg file (MsgKit): mails, appointments, contacts and tasks as
    /// their own message kinds, the other kinds as messages.
    /// </summary>
    public class MsgWriter : WriterBase
    {
        private const string CLASS_NAME = "MsgWriter";
        /// <summary>
        /// Fixed ID returned by GetWriterID, so every MsgWriter instance reports the same value.
        /// </summary>
        private static readonly Guid m_objWriterID = new Guid("6F1B7C2E-3D4A-4E8B-9C21-7A5D0E4F1B01");

        public MsgWriter(CreateWriterParams p_objWriterParams)
            : base(p_objWriterParams, CLASS_NAME)
        {
        }

        public override Guid GetWriterID()
        {
            return m_objWriterID;
        }

        protected override string WriteItem(Folder p_objFolder, CreateParams p_objParams)
        {
            GenericMessageItem f_objItem = p_objParams.objGenericMsgItem;
            // Taken before any message is built. The helper also creates the destination folder
            // and appends (1), (2), ... to the name, so Save never lands on a file that existed at
            // the time of the check.
            string f_strPath = GetUniqueFilePath(p_objParams, ".msg");
            // GetFrom never returns null. An unparseable sender address comes back as a name with
            // an empty address, and that is passed to Sender as it is.
            MailboxAddress f_objFrom = GetFrom(f_objItem);
            Sender f_objSender = new Sender(f_objFrom.Address, f_objFrom.Name);
            // A null subject becomes an empty string before it reaches the MsgKit constructors.
            string f_strSubject = f_objItem.Subject ?? string.Empty;

            // Each kind has its own Save (not virtual): it writes the kind's message class.
            if (f_objItem is AppointmentItem)
            {
                AppointmentItem f_objAppointment = (AppointmentItem)f_objItem;
                // The using block disposes the MsgKit message after Save, also when Save throws.
                // The exception then reaches AddItem, which logs it and raises the failure event.
                using (Appointment f_objMsg = new Appointment(f_objSender, f_strSubject))
                {
                    f_objMsg.Location = f_objAppointment.Location;
                    f_objMsg.MeetingStart = f_objAppointment.Start;
                    f_objMsg.MeetingEnd = f_objAppointment.End;
                    Fill(f_objMsg, f_objItem);
                    f_objMsg.Save(f_strPath);
                }
            }
            else if (f_objItem is ContactItem)
            {
                ContactItem f_objContact = (ContactItem)f_objItem;
                using (Contact f_objMsg = new Contact(f_objSender, f_strSubject))
                {
                    f_objMsg.GivenName = f_objContact.FirstName;
                    f_objMsg.MiddleName = f_objContact.MiddleName;
                    f_objMsg.SurName = f_objContact.LastName;
                    f_objMsg.Title = f_objContact.Title;
                    f_objMsg.FileUnder = f_objContact.FileAs;
                    f_objMsg.MobileTelephoneNumber = f_objContact.MobileTelephoneNumber;
                    // Business and Home are new objects holding only the numbers the item has, so
                    // every other business or home field of the contact stays unset.
                    f_objMsg.Business = new ContactBusiness { TelephoneNumber = f_objContact.BusinessTelephoneNumber, FaxNumber = f_objContact.BusinessFaxNumber };
                    f_objMsg.Home = new ContactHome { TelephoneNumber = f_objContact.HomeTelephoneNumber };
                    Fill(f_objMsg, f_objItem);
                    f_objMsg.Save(f_strPath);
                }
            }
            else if (f_objItem is TaskItem)
            {
                TaskItem f_objTask = (TaskItem)f_objItem;
                using (MsgKit.Task f_objMsg = new MsgKit.Task(f_objSender, f_strSubject))
                {
                    // DateTime.MinValue marks an unset date in the items, so the task's date is
                    // left at MsgKit's default instead of being set to that value.
                    if (f_objTask.StartDate != DateTime.MinValue)
                        f_objMsg.StartDate = f_objTask.StartDate;
                    if (f_objTask.DueDate != DateTime.MinValue)
                        f_objMsg.DueDate = f_objTask.DueDate;
                    // The item's percentage is divided by 100.0, so 40 is stored as 0.4. The .0
                    // keeps the division in floating point.
                    f_objMsg.PercentageComplete = f_objTask.PercentComplete / 100.0;
                    f_objMsg.Complete = f_objTask.Complete;
                    Fill(f_objMsg, f_objItem);
                    f_objMsg.Save(f_strPath);
                }
            }
            else
            {
                // Mails, notes, journals, distribution lists and any other kind end up here and
                // are saved as a plain email carrying only the shared fields.
                using (Email f_objMsg = new Email(f_objSender, f_strSubject))
                {
                    Fill(f_objMsg, f_objItem);
                    f_objMsg.Save(f_strPath);
                }
            }
            return f_strPath;
        }

        /// <summary>
        /// What every kind carries: recipients, sent date, text, HTML and attachments.
        /// </summary>
        private static void Fill(Email p_objMsg, GenericMessageItem p_objItem)
        {
            foreach (MailboxAddress f_objTo in GetAddresses(p_objItem.To))
                p_objMsg.Recipients.AddTo(f_objTo.Address, f_objTo.Name);
            foreach (MailboxAddress f_objCc in GetAddresses(p_objItem.CC))
                p_objMsg.Recipients.AddCc(f_objCc.Address, f_objCc.Name);
            foreach (MailboxAddress f_objBcc in GetAddresses(p_objItem.BCC))
                p_objMsg.Recipients.AddBcc(f_objBcc.Address, f_objBcc.Name);
            // An unset sent date (MinValue) is not written, which leaves MsgKit's own value in
            // place.
            if (p_objItem.SentOn != DateTime.MinValue)
                p_objMsg.SentOn = p_objItem.SentOn;
            // BodyText is the plain body, or the HTML body with its tags stripped when the plain
            // body is empty, so a message that only has HTML still gets text.
            p_objMsg.BodyText = GetBodyText(p_objItem);
            string f_strHtml = GetHtmlBody(p_objItem);
            // BodyHtml is set only when HTML exists, so a plain-text item gets no empty HTML body.
            if (!string.IsNullOrEmpty(f_strHtml))
                p_objMsg.BodyHtml = f_strHtml;
            // Each attachment's bytes are wrapped in a MemoryStream and added under the name
            // GetAttachments chose. Attachments without data were already dropped there.
            foreach (KeyValuePair<string, byte[]> f_objAttachment in GetAttachments(p_objItem))
                p_objMsg.Attachments.Add(new MemoryStream(f_objAttachment.Value), f_objAttachment.Key);
        }
    }
    #endregion
}
