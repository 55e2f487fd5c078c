/*
 * Shared base of the export writers. The IWriter calls (AddFolder, the AddFolderItems overloads
 * and AddItem) build destination paths from the writer's p_strPath. AddItem wraps WriteItem, the
 * one step each subclass supplies, so that item's outcome is turned into a success or failure
 * event (with an extra drive-full event for matching I/O errors) and a bool instead of an
 * exception from WriteItem. The protected static helpers turn a GenericMessageItem into
 * format-neutral data: display properties as name/value pairs, plain and HTML body text, MimeKit
 * sender and recipient addresses, and attachments as name/byte pairs. GetUniqueFilePath gives
 * file-based writers a cleaned, non-colliding path and creates its folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace Writers
{
    #region WriterBase class
    /// <summary>
    /// What the writers share: the export events, the destination folders, the unique file names
    /// and the properties of an item as "name: value" lines. A writer only says how it writes one item.
    /// </summary>
    public abstract class WriterBase : IWriter
    {
        #region Variables
        /// <summary>
        /// Created in the constructor with the writer's class name. Subclasses log their own errors
        /// through it.
        /// </summary>
        protected Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// Kept for the writer's whole life. Its p_strPath is the destination root for
        /// GetFolderPath and for subclasses.
        /// </summary>
        protected CreateWriterParams m_objWriterParams;
        private string m_strClassName;
        #endregion

        #region Constructor
        /// <summary>
        /// Keeps the parameters the program created the writer with (p_strPath: the destination).
        /// </summary>
        protected WriterBase(CreateWriterParams p_objWriterParams, string p_strClassName)
        {
            m_objWriterParams = p_objWriterParams;
            m_strClassName = p_strClassName;
            m_objLogFile = new Logger.ExceptionLogger(p_strClassName);
        }
        #endregion

        #region Events
        /// <summary>
        /// AddItem raises one of the first two events per item. With no subscriber, the Raise
        /// methods below do nothing.
        /// </summary>
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;

        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }

        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }
        #endregion

        #region IWriter methods
        /// <summary>
        /// Creates the folder (its m_folderPath under the destination folder).
        /// </summary>
        public virtual bool AddFolder(Folder p_objFolder)
        {
            // CreateDirectory also creates missing parent folders and succeeds when the folder
            // already exists, so repeated calls for one folder return true each time.
            try
            {
                Directory.CreateDirectory(GetFolderPath(p_objFolder));
                return true;
            }
            catch (Exception ex)
            {
                // Failures such as an invalid path are logged and reported as false rather than
                // thrown.
                m_objLogFile.LogError(m_strClassName, "AddFolder", ex);
                return false;
            }
        }

        /// <summary>
        /// Adds the folder and its items, each named by its subject.
        /// </summary>
        public bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            // Each item's file name starts as its subject. GetUniqueFilePath later cleans it and
            // replaces a null or empty subject with a default name.
            List<CreateParams> f_lstParams = new List<CreateParams>();
            foreach (GenericMessageItem f_objItem in p_objItems)
            {
                CreateParams f_objParams = new CreateParams();
                f_objParams.objGenericMsgItem = f_objItem;
                f_objParams.DestinationFolderPath = GetFolderPath(p_objFolder);
                f_objParams.DestinationFileNameWithoutExtension = f_objItem.Subject;
                f_lstParams.Add(f_objParams);
            }
            // The non-short-circuit & runs the item writes even when AddFolder failed. The result
            // is true only if the folder and every item succeeded.
            return AddFolder(p_objFolder) & AddFolderItems(p_objFolder, f_lstParams.ToArray());
        }

        public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            // Starts true, so an empty array reports success. &= keeps going after a failed item,
            // so one bad item doesn't stop the rest.
            bool f_bResult = true;
            foreach (CreateParams f_objParams in p_objParams)
            {
                f_bResult &= AddItem(p_objFolder, f_objParams);
            }
            return f_bResult;
        }

        /// <summary>
        /// Writes one item and raises the success, failure or drive-full event.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            // Created before the try, so the catch can still report whatever subject, folder and
            // type were filled in before the failure, together with the error message.
            ItemInfo f_objInfo = new ItemInfo();
            try
            {
                f_objInfo.Subject = p_objParams.objGenericMsgItem.Subject;
                f_objInfo.FolderPath = p_objFolder == null ? string.Empty : p_objFolder.m_folderPath;
                f_objInfo.Type = GetItemType(p_objParams.objGenericMsgItem);
                // Whatever path WriteItem returns is reported as the saved file. A writer that
                // stores every item in one destination file returns that file's path.
                f_objInfo.SavedFilePath = WriteItem(p_objFolder, p_objParams);
                // This call is inside the try, so an exception thrown by a success handler is
                // caught below, and the item then also raises a failure event and returns false.
                RaiseOnExportSuccess(f_objInfo);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(m_strClassName, "AddItem", ex);
                // Only IOException is tested, and only the low 16 bits of its HResult are
                // compared. Those two codes count as a full drive, which raises the drive-full
                // event before the usual failure event.
                int f_iError = ex.HResult & 0xFFFF;
                if (ex is IOException && (f_iError == 0x70 || f_iError == 0x27))
                {
                    RaiseOnExportDriveFull();
                }
                // The failure event follows in every caught case, including a full drive, and it
                // carries the exception's message.
                f_objInfo.ErrorMsg = ex.Message;
                RaiseOnExportFailure(f_objInfo);
                return false;
            }
        }

        public abstract Guid GetWriterID();

        public virtual void Release()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the item of p_objParams and returns the path it was saved to.
        /// </summary>
        protected abstract string WriteItem(Folder p_objFolder, CreateParams p_objParams);

        /// <summary>
        /// The folder's place under the destination: p_strPath + m_folderPath.
        /// </summary>
        protected string GetFolderPath(Folder p_objFolder)
        {
            // A null folder or a null m_folderPath maps to the destination root itself.
            string f_strFolderPath = p_objFolder == null || p_objFolder.m_folderPath == null ? string.Empty : p_objFolder.m_folderPath;
            // Backslashes are trimmed on both sides so exactly one joins the parts. Root
            // "D:\Export\" and folder "\Inbox\Sub\" give "D:\Export\Inbox\Sub", and an empty
            // folder path gives "D:\Export\".
            return m_objWriterParams.p_strPath.TrimEnd('\\') + "\\" + f_strFolderPath.Trim('\\');
        }

        /// <summary>
        /// DestinationFolderPath\DestinationFileNameWithoutExtension + extension, without the characters a
        /// file name can't hold, and with (1), (2), ... when the name is taken. Creates the folder.
        /// </summary>
        protected string GetUniqueFilePath(CreateParams p_objParams, string p_strExtension)
        {
            // Backslash, slash, colon, star, question mark, double quote, angle brackets, pipe and
            // the control characters 0-31 each become '_', and surrounding spaces are then
            // trimmed. For example, "RE: a/b?" becomes "RE_ a_b_".
            string f_strName = Regex.Replace(p_objParams.DestinationFileNameWithoutExtension ?? string.Empty, "[\\\\/:*?\"<>|\\x00-\\x1f]", "_").Trim();
            // A name that is empty after cleaning falls back to a fixed default.
            if (f_strName.Length == 0)
                f_strName = "no_Subject";
            // The cut happens before the counter and the extension are added, so the final name
            // can be longer than 200 characters by those suffixes.
            if (f_strName.Length > 200)
                f_strName = f_strName.Substring(0, 200);

            string f_strFolder = p_objParams.DestinationFolderPath.TrimEnd('\\');
            // The folder is created here, so a file-based writer doesn't depend on AddFolder
            // having run first.
            Directory.CreateDirectory(f_strFolder);
            string f_strPath = f_strFolder + "\\" + f_strName + p_strExtension;
            int i = 1;
            // Counts up from 1 until the path is free. With "a.msg" and "a(1).msg" present, the
            // result is "a(2).msg".
            while (File.Exists(f_strPath))
            {
                f_strPath = f_strFolder + "\\" + f_strName + "(" + Convert.ToString(i++) + ")" + p_strExtension;
            }
            return f_strPath;
        }

        /// <summary>
        /// The item's properties that have a value, as they are shown: the common ones, then the kind's own.
        /// </summary>
        protected static List<KeyValuePair<string, string>> GetItemProperties(GenericMessageItem p_objItem)
        {
            // Properties come in a fixed order. AddProperty drops null or empty values and unset
            // dates, so an item only gets lines for the values it has.
            List<KeyValuePair<string, string>> f_lstProps = new List<KeyValuePair<string, string>>();
            AddProperty(f_lstProps, "Subject", p_objItem.Subject);
            AddProperty(f_lstProps, "From", GetFrom(p_objItem).ToString());
            AddProperty(f_lstProps, "To", p_objItem.To);
            AddProperty(f_lstProps, "CC", p_objItem.CC);
            AddProperty(f_lstProps, "BCC", p_objItem.BCC);
            AddProperty(f_lstProps, "Sent", p_objItem.SentOn);
            AddProperty(f_lstProps, "Location", p_objItem.Location);
            AddProperty(f_lstProps, "Categories", p_objItem.Categories);

            // Only the first matching kind adds its own properties, so the order of the tests
            // decides for an item that matches more than one.
            if (p_objItem is AppointmentItem)
            {
                AppointmentItem f_objAppointment = (AppointmentItem)p_objItem;
                AddProperty(f_lstProps, "Start", f_objAppointment.Start);
                AddProperty(f_lstProps, "End", f_objAppointment.End);
            }
            else if (p_objItem is ContactItem)
            {
                ContactItem f_objContact = (ContactItem)p_objItem;
                AddProperty(f_lstProps, "Full Name", f_objContact.FullName);
                AddProperty(f_lstProps, "File As", f_objContact.FileAs);
                AddProperty(f_lstProps, "Company", f_objContact.CompanyName);
                AddProperty(f_lstProps, "Business Phone", f_objContact.BusinessTelephoneNumber);
                AddProperty(f_lstProps, "Business Fax", f_objContact.BusinessFaxNumber);
                AddProperty(f_lstProps, "Home Phone", f_objContact.HomeTelephoneNumber);
                AddProperty(f_lstProps, "Mobile Phone", f_objContact.MobileTelephoneNumber);
            }
            else if (p_objItem is TaskItem)
            {
                TaskItem f_objTask = (TaskItem)p_objItem;
                AddProperty(f_lstProps, "Start Date", f_objTask.StartDate);
                AddProperty(f_lstProps, "Due Date", f_objTask.DueDate);
                AddProperty(f_lstProps, "Status", f_objTask.Status.ToString());
                AddProperty(f_lstProps, "% Complete", Convert.ToString(f_objTask.PercentComplete));
            }
            else if (p_objItem is JournalItem)
            {
                JournalItem f_objJournal = (JournalItem)p_objItem;
                AddProperty(f_lstProps, "Type", f_objJournal.Type);
                AddProperty(f_lstProps, "Start", f_objJournal.Start);
                AddProperty(f_lstProps, "Duration", Convert.ToString(f_objJournal.Duration));
            }
            else if (p_objItem is DistListItem)
            {
                AddProperty(f_lstProps, "Name", ((DistListItem)p_objItem).DLName);
            }
            return f_lstProps;
        }

        private static void AddProperty(List<KeyValuePair<string, string>> p_lstProps, string p_strName, string p_strValue)
        {
            // The single filter for every property: null and empty strings add nothing, while
            // whitespace-only values are kept.
            if (!string.IsNullOrEmpty(p_strValue))
                p_lstProps.Add(new KeyValuePair<string, string>(p_strName, p_strValue));
        }

        private static void AddProperty(List<KeyValuePair<string, string>> p_lstProps, string p_strName, DateTime p_dtValue)
        {
            // MinValue means unset. Any other date is written as "yyyy-MM-dd HH:mm" in 24-hour
            // form without seconds, so five past two in the afternoon ends in "14:05".
            if (p_dtValue != DateTime.MinValue)
                AddProperty(p_lstProps, p_strName, p_dtValue.ToString("yyyy-MM-dd HH:mm"));
        }

        /// <summary>
        /// The item's text: its plain body, else its HTML body without the tags.
        /// </summary>
        protected static string GetBodyText(GenericMessageItem p_objItem)
        {
            string f_strHtml = GetHtmlBody(p_objItem);
            // The plain body wins whenever it has text. With neither body, the result is an empty
            // string, never null.
            if (!string.IsNullOrEmpty(p_objItem.Body) || string.IsNullOrEmpty(f_strHtml))
                return p_objItem.Body ?? string.Empty;
            // Script and style elements are removed with their content first, where \1 matches the
            // same closing tag name; every other tag goes next. Singleline lets an element span
            // lines. "<p>a&amp;b</p>" ends up as "a&b" after decoding.
            string f_strText = Regex.Replace(f_strHtml, "<(script|style)[^>]*>.*?</\\1>|<[^>]+>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return System.Net.WebUtility.HtmlDecode(f_strText).Trim();
        }

        /// <summary>
        /// The item's HTML body: HTMLBody, else a mail's HTML bytes (as MailManipulator reads them).
        /// </summary>
        protected static string GetHtmlBody(GenericMessageItem p_objItem)
        {
            Mail f_objMail = p_objItem as Mail;
            // HTMLBody wins when it is set; otherwise a Mail's raw HTML bytes are decoded as
            // UTF-8. The result can still be null for a non-mail item, so callers test it with
            // IsNullOrEmpty.
            if (string.IsNullOrEmpty(p_objItem.HTMLBody) && f_objMail != null && f_objMail.ByteArrHtmlBody != null)
                return Encoding.UTF8.GetString(f_objMail.ByteArrHtmlBody);
            return p_objItem.HTMLBody;
        }

        /// <summary>
        /// The sender as a mailbox address (name and address as the item has them); an address that is no
        /// address (such as a task's sender name) stays as a name.
        /// </summary>
        protected static MailboxAddress GetFrom(GenericMessageItem p_objItem)
        {
            MailboxAddress f_objAddress;
            string f_strAddress = p_objItem.SenderEmailAddress ?? string.Empty;
            // A sender address that MimeKit can't parse is kept only as a display name: the sender
            // name if there is one, else the raw address text. The address is then empty.
            if (f_strAddress.Length > 0 && !MailboxAddress.TryParse(f_strAddress, out f_objAddress))
                return new MailboxAddress(string.IsNullOrEmpty(p_objItem.SenderName) ? f_strAddress : p_objItem.SenderName, string.Empty);
            // A parsable or empty address is passed on as the address, so an item without a sender
            // address gets an empty one rather than null.
            return new MailboxAddress(p_objItem.SenderName ?? string.Empty, f_strAddress);
        }

        /// <summary>
        /// The recipients of a To/CC/BCC line ("a@b.c; Name &lt;d@e.f&gt;"); a part that is no address
        /// stays as a name.
        /// </summary>
        protected static List<MailboxAddress> GetAddresses(string p_strRecipients)
        {
            List<MailboxAddress> f_lstAddresses = new List<MailboxAddress>();
            foreach (string f_strPart in (p_strRecipients ?? string.Empty).Split(';'))
            {
                MailboxAddress f_objAddress;
                if (f_strPart.Trim().Length == 0)
                    continue;
                // A part that doesn't parse is kept as a name with an empty address rather than
                // dropped.
                if (!MailboxAddress.TryParse(f_strPart.Trim(), out f_objAddress))
                    f_objAddress = new MailboxAddress(f_strPart.Trim(), string.Empty);
                f_lstAddresses.Add(f_objAddress);
            }
            return f_lstAddresses;
        }

        /// <summary>
        /// The item's attachments that carry data: (file name, bytes).
        /// </summary>
        protected static List<KeyValuePair<string, byte[]>> GetAttachments(GenericMessageItem p_objItem)
        {
            List<KeyValuePair<string, byte[]>> f_lstAttachments = new List<KeyValuePair<string, byte[]>>();
            foreach (object f_objAttachment in p_objItem.Attachments)
            {
                Attachment f_objAtt = f_objAttachment as Attachment;
                // Entries that aren't Attachment, or that carry no bytes, are skipped.
                if (f_objAtt == null || f_objAtt.AsArray == null)
                    continue;
                // The name falls back from the long file name to the short one, then to the
                // display name, then to "Attachment" plus a number that counts only kept
                // attachments. A nameless attachment after two kept ones becomes "Attachment3".
                string f_strName = !string.IsNullOrEmpty(f_objAtt.FileNameLong) ? f_objAtt.FileNameLong : !string.IsNullOrEmpty(f_objAtt.FileName) ? f_objAtt.FileName : !string.IsNullOrEmpty(f_objAtt.DisplayName) ? f_objAtt.DisplayName : "Attachment" + (f_lstAttachments.Count + 1);
                f_lstAttachments.Add(new KeyValuePair<string, byte[]>(f_strName, f_objAtt.AsArray));
            }
            return f_lstAttachments;
        }

        /// <summary>
        /// The first matching test wins, so the order decides the reported type for an item that
        /// matches more than one check. Mail maps to NOTE and NoteItem to STICKYNOTE.
        /// </summary>
        private static ItemType GetItemType(GenericMessageItem p_objItem)
        {
            if (p_objItem is AppointmentItem) return ItemType.APPOINTMENT;
            if (p_objItem is ContactItem) return ItemType.CONTACT;
            if (p_objItem is JournalItem) return ItemType.JOURNAL;
            if (p_objItem is Mail) return ItemType.NOTE;
            if (p_objItem is NoteItem) return ItemType.STICKYNOTE;
            if (p_objItem is TaskItem) return ItemType.TASK;
            if (p_objItem is DistListItem) return ItemType.DISTRIBUTIONLIST;
            return ItemType.OTHERS;
        }
        #endregion
    }
    #endregion
}
