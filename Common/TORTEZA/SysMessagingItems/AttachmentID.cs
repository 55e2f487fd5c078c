/*
 * Identifies one attachment by pairing the id of the item that holds it with the attachment's own
 * id string, and turns that pair into one underscore-joined string and back. The constructors
 * build the item id as the GenericItemID subclass that matches an IPMClassType. GetUniqueID casts
 * the item id back by m_objItemType and appends "_" plus the attachment id. GetAttachmentIDObject
 * reverses this: it cuts off the last segment, reads the folder's type and hands the rest to the
 * matching item-id parser. m_objItemType and the runtime class of m_objItemID have to agree,
 * because GetUniqueID casts by the former.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable()]
    public class AttachmentID
    {
        /// <summary>
        /// Id of the item holding the attachment; the constructors and the parser here set it to
        /// the subclass (MailID, ContactID, AppointmentID, JournalID, NoteID, TaskID or
        /// DistributionListID) that matches m_objItemType.
        /// </summary>
        public GenericItemID  m_objItemID;
        /// <summary>
        /// Selects the cast in GetUniqueID; the default and five-string constructors leave it at
        /// NOTE.
        /// </summary>
        public IPMClassType m_objItemType = IPMClassType.NOTE;
        /// <summary>
        /// The attachment's own id, the last segment of the unique id; an underscore inside it
        /// changes the segment count, and GetAttachmentIDObject then returns null.
        /// </summary>
        public string m_strAttachmentID;

        /// <summary>
        /// Leaves every field at its default; GetAttachmentIDObject uses it and then fills the
        /// fields itself.
        /// </summary>
        public AttachmentID()
        { }
        /// <summary>
        /// Copies the fields by reference, so the new object shares the source's item-id object and
        /// a change to one shows in both; a null argument throws NullReferenceException.
        /// </summary>
        public AttachmentID(AttachmentID p_objAttachmentID)
        {
            if (p_objAttachmentID.m_objItemID != null)
            {
                m_objItemID = p_objAttachmentID.m_objItemID;
            }
            m_objItemType = p_objAttachmentID.m_objItemType;
            m_strAttachmentID = p_objAttachmentID.m_strAttachmentID;
        }

        /// <summary>
        /// Always builds a MailID and keeps the type at NOTE, so GetUniqueID will cast to MailID.
        /// </summary>
        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID)
        {
            m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
            m_strAttachmentID = p_strAttachmentID;
        }

        /// <summary>
        /// For a type outside the seven cases, m_objItemID stays null but m_objItemType is still
        /// set, and GetUniqueID then matches no case and returns an empty string.
        /// </summary>
        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID,IPMClassType p_objMsgType)
        {
            switch (p_objMsgType)
            {
                case IPMClassType.NOTE:
                    m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
                case IPMClassType.CONTACT:
                    m_objItemID = new ContactID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
                case IPMClassType.APPOINTMENT:
                    m_objItemID = new AppointmentID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
                case IPMClassType.JOURNAL:
                    m_objItemID = new JournalID(p_strReaderID,p_strMailboxID,p_strFolderID,  p_strMailID);
                    break;
                case IPMClassType.STICKYNOTE:
                    m_objItemID = new NoteID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
                case IPMClassType.TASK:
                    m_objItemID = new TaskID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
                case IPMClassType.DISTRIBUTIONLIST:
                    m_objItemID = new DistributionListID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
            }
            m_objItemType = p_objMsgType;
            m_strAttachmentID = p_strAttachmentID;
        }



        /// <summary>
        /// Example: an item whose own unique id is "a_b_c_d_e", with attachment id "f", gives
        /// "a_b_c_d_e_f", the form GetAttachmentIDObject parses.
        /// </summary>
        public string GetUniqueID()
        {
            string l_strUniqueID = string.Empty;
            // Throws InvalidCastException if m_objItemID is not the class that m_objItemType
            // names, and NullReferenceException if it is null for a listed type.
            switch (m_objItemType)
            {
                
                case IPMClassType.NOTE:
                    l_strUniqueID = ((MailID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.CONTACT:
                    l_strUniqueID = ((ContactID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.APPOINTMENT:
                    l_strUniqueID = ((AppointmentID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.JOURNAL:
                    l_strUniqueID = ((JournalID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.STICKYNOTE:
                    l_strUniqueID = ((NoteID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.TASK:
                    l_strUniqueID = ((TaskID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.DISTRIBUTIONLIST:
                    l_strUniqueID = ((DistributionListID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
            }
            return l_strUniqueID;
        }
        /// <summary>
        /// This function returns a Attachment ID Object from Unique ID (ReaderID_MailBoxID_FolderID_MailID_AttachmentID)
        /// </summary>
        /// <param name="p_strUniqueID"></param>
        /// <returns></returns>
        public static AttachmentID GetAttachmentIDObject(string p_strUniqueID)
        {
            // Stays null unless the input has an underscore and splits into exactly six segments;
            // a null input throws at Contains.
            AttachmentID l_objAttachmentID = null;
            char l_chrKey = '_';

            string l_strItemUniqueID = string.Empty;
            string l_strFolderID = null;
            FolderID l_objFolderID = null;

            if (p_strUniqueID.Contains(l_chrKey.ToString()))
            {
                string[] l_arrString = p_strUniqueID.Split(l_chrKey);
                if (l_arrString.Length == 6)
                {
                    l_objAttachmentID = new AttachmentID();
                    // Example: "a_b_c_d_e_f" gives item id "a_b_c_d_e", then folder string
                    // "a_b_c_d", and the attachment id "f" is taken at the end.
                    l_strItemUniqueID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(l_chrKey));    // gets Item UniqueID by calling the overloded substring method
                    l_strFolderID = l_strItemUniqueID.Substring(0, l_strItemUniqueID.LastIndexOf(l_chrKey));
                    l_objFolderID = FolderID.GetFolderObject(l_strFolderID);


                    // The folder's stored int type, not any caller choice, decides which item-id
                    // parser runs and which IPMClassType is recorded.
                    switch ((FolderType)l_objFolderID.m_FolderType)
                    {
                        case FolderType.Mail:
                           l_objAttachmentID.m_objItemID = MailID.GetMailIDObject(l_strItemUniqueID);
                           l_objAttachmentID.m_objItemType = IPMClassType.NOTE;
                            break;
                        case FolderType.Contact:
                            l_objAttachmentID.m_objItemID = ContactID.GetContactIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.CONTACT;
                            break;
                        case FolderType.Calender:
                            l_objAttachmentID.m_objItemID = AppointmentID.GetAppointmentIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.APPOINTMENT;
                            break;
                        case FolderType.Journal:
                            l_objAttachmentID.m_objItemID = JournalID.GetJournalIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.JOURNAL;
                            break;
                        case FolderType.Note:
                            l_objAttachmentID.m_objItemID = NoteID.GetNoteIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.STICKYNOTE;
                            break;
                        case FolderType.Task:
                            l_objAttachmentID.m_objItemID = TaskID.GetTaskIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.TASK;
                            break;
                        case FolderType.DistroList:
                            l_objAttachmentID.m_objItemID = DistributionListID.GetDistributionIDObject(l_strItemUniqueID);
                            l_objAttachmentID.m_objItemType = IPMClassType.DISTRIBUTIONLIST;
                            break;
                    }

                    // Set even when no folder case matched; the item id then stays null and the
                    // type stays NOTE.
                    l_objAttachmentID.m_strAttachmentID = l_arrString[l_arrString.Length - 1];
                }
            }
            return l_objAttachmentID;
        }
    }
}
