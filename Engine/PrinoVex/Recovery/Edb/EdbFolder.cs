/*
 * Models one folder read from an EDB mailbox store and recovers the items held in it. SetFields
 * fills the folder from a set of column values. It then registers the folder in its mailbox's
 * folder table, or in the public-folder table, and links it under its parent, creating placeholder
 * parents when a child is read first. GetFolderItems reads the folder's view table into a
 * DataTable. Each item getter picks the body table for the format version and page size, marks the
 * item index in a shared recovery map, calls EdbTable.FindRecord, and collects the built object
 * through GetGenericMessage, which then clears the map entries. State shared with the rest of the
 * engine lives in the ApplicationVariables instance given to the constructor.
 */
#region NAMESPACE

using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

#endregion NAMESPACE

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Class represents Folder object in EDB Mailbox File
    /// </summary>
    [Serializable()]
    public class EdbFolder
    {
        #region FIELD MEMBERS

        private int counter = 0;
        /// <summary>
        /// Engine-wide state shared by every folder: format version, page size, scan flags, table
        /// and mailbox maps, and the message recovery maps. Nearly every method here reads it, so
        /// it must be set before any other call; the constructor assigns it.
        /// </summary>
        public EdbEngine.ApplicationVariables m_appVariables;
        public int logCount = 1;
        // Internal folder id
        private Guid m_guidInternalFolderId;

        // Special folder number
        private string m_strSpecialFolderNumber;

        // Folder Path
        private string m_strFolderPath;

        // Curernt folder item datatable
        internal DataTable m_dtabItems;

        // Internal folder items hashtable list
        private Hashtable m_hshAllFolderList = new Hashtable();

        // List of all sub folder list, class object collection
        public ArrayList alistSubFolderIds;

        // Internal psuedo message id hashtable list
        private Hashtable m_hshPsuedoIndexControl = new Hashtable();

        // Folder Name
        private string m_strFolderName;

        // Folder Id
        private string m_strFolderID;

        /// <summary>
        /// Id of the owning mailbox. SetFields sets it from the "Q6764" column, or from its
        /// mailbox-id argument for 2013 files. It selects the mailbox in hshMailbox and forms the
        /// "Body-", "MsgHeader-" and "Message_" table names.
        /// </summary>
        public string m_strMailboxId;

        // Folder type
        private int m_intFolderType;

        // Content Class for folder id
        private string m_strContainerClass;

        // Size of folder content
        private int m_intContentCount;

        // Unread Content count
        private int m_intContentUnreadCount;

        // Sub Folder Count
        private int m_intSubFolderCount;

        private int m_intDeletedMsgCnt;

        private int m_intDeletedFolderCount;

        /// <summary>
        /// Parent folder id taken from "ParentFolderId" or "Q6749". SetFields passes it to the
        /// AddChild methods to hang this folder under its parent.
        /// </summary>
        private string m_strParentNodeId;

        private ulong m_i64RowVersion;

        private int m_intInternetArticleNumber;

        // Is dummy folder
        internal bool m_boolIsDummy;

        #endregion FIELD MEMBERS

        #region EVENT MEMBERS

        /// <summary>
        /// Raised through f_objViewTable_PopulateItems with an item count; it is null until a
        /// handler is attached.
        /// </summary>
        public event PopulateFolderItems PopulateItemCount;

        /// <summary>
        /// Handler shape for PopulateItemCount, receiving a single item count.
        /// </summary>
        public delegate void PopulateFolderItems(int count);

        #endregion EVENT MEMBERS

        #region PROPERTIES

        /// <summary>
        /// Random per-object id set in the constructor, separate from the folder id stored in the
        /// file.
        /// </summary>
        internal Guid InternalFolderId
        {
            get
            {
                return m_guidInternalFolderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_guidInternalFolderId = value;
            }
        }

        /// <summary>
        /// Filled only by the SetFields overload that takes a mailbox id, from its
        /// "SpecialFolderNumber" column, and handed on to AddChildFolder_2013.
        /// </summary>
        public string SpecialFolderNumber
        {
            get
            {
                return m_strSpecialFolderNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strSpecialFolderNumber = value;
            }
        }

        public string FolderPath
        {
            get
            {
                return m_strFolderPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderPath = value;
            }
        }

        /// <summary>
        /// Folder table keyed by folder id, read and extended by the two-argument AddChildFolder,
        /// which stores placeholder parents here. The setter is internal, so code outside the
        /// assembly can change only the table's contents.
        /// </summary>
        public Hashtable hshAllFolderList
        {
            get
            {
                return m_hshAllFolderList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                m_hshAllFolderList = value;
            }
        }

        public Hashtable hshPsuedoIndexControl
        {
            get
            {
                return m_hshPsuedoIndexControl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                m_hshPsuedoIndexControl = value;
            }
        }

        public string strFolderName
        {
            get
            {
                return m_strFolderName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderName = value;
            }
        }

        /// <summary>
        /// Folder id as text; byte-array columns become uppercase hex (see SetFields). It keys
        /// MailBoxFolders, PublicFolders, hshFidDatatableMap and the view table filters, and
        /// GetFolderTableName requires exactly 16 characters.
        /// </summary>
        public string strFolderID
        {
            get
            {
                return m_strFolderID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderID = value;
            }
        }

        /// <summary>
        /// Shown for the same field as the public m_strMailboxId, so both names read and write one
        /// value.
        /// </summary>
        public string strMailboxId
        {
            get
            {
                return m_strMailboxId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strMailboxId = value;
            }
        }

        /// <summary>
        /// Set from the "L3601" column through Convert.ToInt32; a non-numeric value throws inside
        /// SetFields and is logged there, leaving the previous value.
        /// </summary>
        public int intFolderType
        {
            get
            {
                return m_intFolderType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intFolderType = value;
            }
        }

        public string strContainerClass
        {
            get
            {
                return m_strContainerClass;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strContainerClass = value;
            }
        }

        /// <summary>
        /// Plain stored count; nothing in this class changes it after it is assigned from outside.
        /// </summary>
        public int ContentCount
        {
            get
            {
                return m_intContentCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intContentCount = value;
            }
        }

        public int ContentUnreadCount
        {
            get
            {
                return m_intContentUnreadCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intContentUnreadCount = value;
            }
        }

        public int SubFolderCount
        {
            get
            {
                return m_intSubFolderCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intSubFolderCount = value;
            }
        }

        public int DeletedMsgCount
        {
            get
            {
                return m_intDeletedMsgCnt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intDeletedMsgCnt = value;
            }
        }

        public int DeletedFolderCount
        {
            get
            {
                return m_intDeletedFolderCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intDeletedFolderCount = value;
            }
        }

        /// <summary>
        /// Parent link used by SetFields when it calls the AddChild methods; an empty value makes
        /// those methods log an error and return false.
        /// </summary>
        public string strParentNodeId
        {
            get
            {
                return m_strParentNodeId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strParentNodeId = value;
            }
        }

        public ulong RowVersion
        {
            get
            {
                return m_i64RowVersion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_i64RowVersion = value;
            }
        }

        public int InternetArticleNumber
        {
            get
            {
                return m_intInternetArticleNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intInternetArticleNumber = value;
            }
        }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Constructor that needs is dummy flag, which is false by default
        /// </summary>
        /// <param name="p_boolIsDummy">is dummy flag</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdbFolder(bool p_boolIsDummy, EdbEngine.ApplicationVariables p_appVariables)
        {
            // Kept for every later call, since table names, maps and flags all come from this
            // instance.
            m_appVariables = p_appVariables;
            // True only for the placeholder parents that the AddChild methods create before the
            // real parent folder has been read.
            m_boolIsDummy = p_boolIsDummy;
            // Starts empty; the AddChild methods add child ids, and SetFields merges in the ids
            // collected by a placeholder it replaces.
            alistSubFolderIds = new ArrayList();
            // Create a folder id
            InternalFolderId = new Guid();
            // Each object gets a fresh random GUID, so two objects built for the same stored
            // folder id still differ here.
            InternalFolderId = Guid.NewGuid();
        }

        /// <summary>
        /// Get folder message as EML file, needs message index and whther is partial flag
        /// </summary>
        /// <param name="p_strMessageIndex">message index to retrieve message</param>
        /// <param name="p_blIsPartial">is partial message flag</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetMessageAsEML(string p_strMessageIndex, bool p_blIsPartial, out string p_strEmlPath)
        {
            // Stays false unless FindRecord reports success, including every early exit and every
            // caught exception.
            bool l_functionStatus = false;
            // The caller gets an empty path unless recovery succeeds and the map still holds the
            // entry afterwards.
            p_strEmlPath = "";
            // Passed by reference to FindRecord as the expected item class; whatever value it
            // holds after the call is not read here.
            string l_strContainerClass = "IPM.Note";
            string l_strTableName = "";
            try
            {
                // An index already in the message map is being handled by another call, so the
                // method returns false at once and leaves the path empty.
                if (!m_appVariables.m_hshMessageMap.Contains(p_strMessageIndex))
                {
                    // Carries the partial flag plus sender and subject from the view table into
                    // FindRecord.
                    MsgParam l_objParam = new MsgParam();
                    l_objParam.boolIsPartial = p_blIsPartial;

                    try
                    {
                        // The view table exists only after GetFolderItems has run for a non-2013
                        // file; without it, sender and subject stay unset and recovery still goes
                        // on.
                        if (m_dtabItems != null)
                        {
                            // Builds a filter such as FolderID = '0C00000000000A1B' and Id = '12',
                            // so only the row of this item in this folder matches; the first match
                            // is used.
                            string[] str = new string[]{ "FolderID = '", strFolderID, "' and Id = '", p_strMessageIndex, "'"};
                            DataRow[] l_arrRows = m_dtabItems.Select(string.Concat(str));
                            if ((l_arrRows != null) && (l_arrRows.Length != 0))
                            {
                                DataRow l_drRow = l_arrRows[0];
                                l_objParam.strFrom = l_drRow["From"].ToString();
                                l_objParam.strSubject = l_drRow["Subject"].ToString();
                            }
                        }
                    }

                    catch (Exception)
                    {
                    }

                    // Registers the index with the EML recovery mode under the shared lock before
                    // FindRecord runs, so a concurrent call for the same index takes the
                    // early-exit path above.
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        m_appVariables.m_hshMessageMap.Add(p_strMessageIndex, enmMessageRecoveryAs.RECOVER_AS_EML);
                    }

                    // Table choice: 2013 files use "Message_" plus the mailbox id; otherwise a
                    // 32768-byte page size uses "Body-" plus the formatted folder id on public
                    // folder scans, or the formatted mailbox id; any other page size uses "Msg".
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    else if (m_appVariables.m_intPageSize == 32768)
                    {
                        if (m_appVariables.isPublicFolderScan == true)
                        {
                            l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                        }
                        else
                        {
                            l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                        }
                    }
                    else
                    {
                        l_strTableName = "Msg";
                    }
                    // Looks up the record by message index in the chosen table, sending the
                    // parameters and the container class by reference.
                    l_functionStatus = EdbTable.FindRecord(l_strTableName, p_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        // When the lookup succeeds and the entry survived it, the entry's value is
                        // cast to string and handed back as the EML path.
                        if (l_functionStatus == true && m_appVariables.m_hshMessageMap.Contains(p_strMessageIndex))
                        {                            
                            p_strEmlPath = (string)m_appVariables.m_hshMessageMap[p_strMessageIndex];
                        }
                        // Removed in every case after the lookup, so the same index can be
                        // requested again later.
                        m_appVariables.m_hshMessageMap.Remove(p_strMessageIndex);
                    }
                }
            }
            catch (Exception exp)
            {
                // Logs the message index alongside the error so the failing item can be found in
                // the log; the method still returns its status.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message + " MessageIndex : " + p_strMessageIndex);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_functionStatus;
        }

        /// <summary>
        /// Get folder message as GenericMessageItem object, needs item array holding message index and whther is partial flag
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <param name="p_blIsPartial">is partial message flag</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetMessageAsObject(Object[] p_itemArray, bool p_blIsPartial, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // False unless FindRecord succeeds; the catch block also forces it back to false.
            bool l_functionStatus = false;
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            // Empty index means nothing is looked up and the outputs stay null.
            string l_Index = string.Empty;
            string l_strInternetCpid = string.Empty;
            string l_strContainerClass = "IPM.Note";
            string l_strTableName = "";
            try
            {
                // Element 0 of the item array holds the message index; a null there leaves it
                // empty and recovery is skipped.
                if (p_itemArray[0] != null)
                    l_Index = p_itemArray[0].ToString();

                // Element 1 is read only for 2013 files; when present it replaces the message
                // index as the lookup key.
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                    l_strInternetCpid = p_itemArray[1].ToString();

                // An index that is empty, or already present in the message map, yields false with
                // all outputs null.
                if ((!string.IsNullOrEmpty(l_Index) && !m_appVariables.m_hshMessageMap.Contains(l_Index)))
                {
                    MsgParam l_objParam = new MsgParam();
                    l_objParam.boolIsPartial = p_blIsPartial;
                    // Marks the index for object recovery under the shared lock; the indexer
                    // overwrites any value instead of throwing on an existing key.
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        m_appVariables.m_hshMessageMap[l_Index] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    }
                    // Same table choice as GetMessageAsEML, written with the 2013 test inverted.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    // For 2013 files with element 1 present, the record is found by that value,
                    // while the map stays keyed by the message index from element 0.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpid))
                    {
                        l_functionStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpid, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_functionStatus = EdbTable.FindRecord(l_strTableName, l_Index, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }

                    // Runs GetGenericMessage under the message map lock, because it removes the
                    // entry from that map.
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        // The built item, its offsets and its attachment offsets are filled only
                        // when the lookup succeeded and the map entry is still present.
                        if (l_functionStatus == true && m_appVariables.m_hshMessageMap.Contains(l_Index))
                        {
                            GetGenericMessage(l_Index, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception makes the method report failure, even if the lookup had already
                // succeeded.
                l_functionStatus = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message + " MessageIndex : " + l_Index);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_functionStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetGenericMessage(string p_strMessageIndex, ref GenericMessageItem p_genericMessageItem, ref EdbEngine.EdbMessageOffset p_edbMessageOffset, ref ArrayList p_attachOffsetList, ref MsgParam objParam, ref Hashtable p_hashMap, enmHashMap p_hashMapValue)
        {
            // All six casts run against the alternate map entry; at most one matches, since one
            // object cannot be more than one of these unrelated worker types.
            EmailItemWorker l_worker = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EmailItemWorker;
            EdbCalendar l_EdbCalendar = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbCalendar;
            EdbJounal l_EdbJournal = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbJounal;
            EdbTask l_EdbTask = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbTask;
            EdbContact l_EdbContact = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbContact;
            EdbNote l_EdbNote = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbNote;
            // Tells which item-type map the caller passed, so the fallback below checks only that
            // type.
            enmHashMap l_hashMap = p_hashMapValue;
            // Fallback: when the alternate map yielded nothing of the requested type, the entry in
            // the caller's map is cast to that type. Other types keep the alternate map result.
            switch (l_hashMap)
            {
                case enmHashMap.MAIL:
                    if (l_worker == null)
                        l_worker = p_hashMap[p_strMessageIndex] as EmailItemWorker;
                    break;
                case enmHashMap.CALENDAR:
                    if (l_EdbCalendar == null)
                        l_EdbCalendar = p_hashMap[p_strMessageIndex] as EdbCalendar;
                    break;
                case enmHashMap.JOURNAL:
                    if (l_EdbJournal == null)
                        l_EdbJournal = p_hashMap[p_strMessageIndex] as EdbJounal;
                    break;
                case enmHashMap.TASK:
                    if (l_EdbTask == null)
                        l_EdbTask = p_hashMap[p_strMessageIndex] as EdbTask;
                    break;
                case enmHashMap.CONTACT:
                    if (l_EdbContact == null)
                        l_EdbContact = p_hashMap[p_strMessageIndex] as EdbContact;
                    break;
                case enmHashMap.NOTE:
                    if (l_EdbNote == null)
                        l_EdbNote = p_hashMap[p_strMessageIndex] as EdbNote;
                    break;
            }

            // The first non-null worker in the order mail, calendar, journal, task, contact, note
            // supplies the item, its message offset and its attachment offsets; when none is found
            // the outputs keep their incoming values.
            if (l_worker != null)
            {
                // Mail items get sender, subject and view-table fields before the item is handed
                // out.
                SetMailProperties(p_strMessageIndex, objParam, ref l_worker);
                p_genericMessageItem = l_worker.m_oMail;
                p_edbMessageOffset = l_worker.m_edbMessageOffset;
                p_attachOffsetList = l_worker.m_attachOffsetList;
            }
            else if (l_EdbCalendar != null)
            {
                SetCalendarProperties(p_strMessageIndex, ref l_EdbCalendar);
                p_genericMessageItem = l_EdbCalendar.m_oCalendar;
                p_edbMessageOffset = l_EdbCalendar.m_edbMessageOffset;
                p_attachOffsetList = l_EdbCalendar.m_attachOffsetList;
            }
            else if (l_EdbJournal != null)
            {
                SetJournalProperties(p_strMessageIndex, ref l_EdbJournal);

                p_genericMessageItem = l_EdbJournal.m_oJournal;
                p_edbMessageOffset = l_EdbJournal.m_edbMessageOffset;
                p_attachOffsetList = l_EdbJournal.m_attachOffsetList;
            }
            else if (l_EdbTask != null)
            {
                SetTaskProperties(p_strMessageIndex, ref l_EdbTask);
                p_genericMessageItem = l_EdbTask.m_oTaskItem;
                p_edbMessageOffset = l_EdbTask.m_edbMessageOffset;
                p_attachOffsetList = l_EdbTask.m_attachOffsetList;
            }
            else if (l_EdbContact != null)
            {
                // A contact worker holds either a contact or a distribution list; only a contact
                // gets a derived full name.
                if (l_EdbContact.m_oContact != null)
                {
                    checkContactFullName(l_EdbContact.m_oContact);
                    p_genericMessageItem = l_EdbContact.m_oContact;
                }
                else
                {
                    p_genericMessageItem = l_EdbContact.m_oDistList;
                }

                p_edbMessageOffset = l_EdbContact.m_edbMessageOffset;
                p_attachOffsetList = l_EdbContact.m_attachOffsetList;
            }
            else if (l_EdbNote != null)
            {
                // Notes are handed out without any extra property step.
                p_genericMessageItem = l_EdbNote.m_oNoteItem;
                p_edbMessageOffset = l_EdbNote.m_edbMessageOffset;
                p_attachOffsetList = l_EdbNote.m_attachOffsetList;
            }
            // Both map entries are removed after use so the worker objects are not kept and the
            // index can be recovered again.
            if (m_appVariables.m_hshAlternateMap.ContainsKey(p_strMessageIndex))
            {
                m_appVariables.m_hshAlternateMap.Remove(p_strMessageIndex);
            }
            if (p_hashMap.ContainsKey(p_strMessageIndex))
            {
                p_hashMap.Remove(p_strMessageIndex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkContactFullName(ContactItem p_objContact)
        {
            // Only fills an empty full name; a name already present is kept unchanged.
            try
            {
                // Builds the name from title, first, middle, last and suffix, each added only when
                // non-empty and joined by single spaces. Example: title "Dr", first "Ann", last
                // "Lee" gives "Dr Ann Lee".
                if (string.IsNullOrEmpty(p_objContact.FullName))
                {
                    if (!string.IsNullOrEmpty(p_objContact.Title))
                    {
                        p_objContact.FullName += p_objContact.Title;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.FirstName))
                    {
                        // Adds a space only when something is already there, so a contact with no
                        // title starts with the first name.
                        p_objContact.FullName = string.IsNullOrEmpty(p_objContact.FullName) ? p_objContact.FirstName : p_objContact.FullName + " " + p_objContact.FirstName;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.MiddleName))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.MiddleName;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.LastName))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.LastName;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.Suffix))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.Suffix;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors reading contact fields are logged and the contact is still returned with
                // whatever name it has.
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMailProperties(string p_strMessageIndex, MsgParam objParam, ref EmailItemWorker p_emailItemWorker)
        {
            try
            {
                DataRow[] l_arrRows = null;

                DataRow l_drRow = null;
                // The view table is used only for non-2013 files; for 2013 files this method
                // changes nothing.
                if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    if (m_dtabItems != null)
                    {
                        // Matches both folder id and item id, as GetMessageAsEML does.
                        string[] str = new string[] { "FolderID = '", strFolderID, "' and Id = '", p_strMessageIndex, "'" };
                        l_arrRows = m_dtabItems.Select(string.Concat(str));
                        if ((l_arrRows != null) && (l_arrRows.Length != 0))
                        {
                            l_drRow = l_arrRows[0];
                            // Copies sender and subject into the recovery parameters before the
                            // worker reads the view row.
                            objParam.strFrom = l_drRow["From"].ToString();
                            objParam.strSubject = l_drRow["Subject"].ToString();
                        }
                        // Called even when no row matched, in which case the row passed is null.
                        p_emailItemWorker.SetPropertiesFromViewTable(l_drRow);
                    }
                }

            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
        }

        /// <summary>
        /// Get folder item as Calendar object
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetCalendar(Object[] p_itemArray, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // Returns the FindRecord status; true does not guarantee an item, since the outputs
            // stay null if the calendar map entry was gone.
            bool l_funcStatus = false;
            // Expected item class handed to FindRecord for appointments.
            string l_strContainerClass = "IPM.Appointment";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string l_strTableName = "";
            string l_strInternetCpId = string.Empty;
            string l_strMessageIndex = string.Empty;
            try
            {
                // Element 0 holds the message index and element 1 the 2013 lookup key, as in
                // GetMessageAsObject.
                if (p_itemArray[0] != null)
                {
                    l_strMessageIndex = p_itemArray[0].ToString();
                }
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                {
                    l_strInternetCpId = p_itemArray[1].ToString();
                }
                // The calendar map belongs to the EdbCalendar type, so it is shared by all
                // folders; an index already in it is skipped.
                if ((!string.IsNullOrEmpty(l_strMessageIndex) && !EdbCalendar.m_hshCalendarMap.Contains(l_strMessageIndex)))
                {
                    // Same table choice as the other item getters.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    MsgParam l_objParam = new MsgParam();
                    // Marks the index for object recovery in the calendar map before the lookup.
                    EdbCalendar.m_hshCalendarMap[l_strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    // Uses element 1 as the record key for 2013 files when it is present,
                    // otherwise the message index.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpId))
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpId, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    // Hands the calendar map to GetGenericMessage, which removes the entry once
                    // the item is built.
                    if (l_funcStatus == true && EdbCalendar.m_hshCalendarMap.Contains(l_strMessageIndex))
                    {
                        GetGenericMessage(l_strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                    }
                    // Post-processing applies only when the recovered item is an appointment.
                    SysReader2CommanMethods l_commonMethods = new SysReader2CommanMethods();
                    AppointmentItem p_appointmentWorker = p_genericMessageItem as AppointmentItem;
                    if (p_appointmentWorker != null)
                    {
                        // A recurrence state marks the appointment as recurring and has the
                        // recurrence rebuilt from it.
                        if (p_appointmentWorker.RecurrenceState != null)
                        {
                            p_appointmentWorker.IsRecurring = true;
                            l_commonMethods.setRecuurence(p_appointmentWorker);
                        }
                        // Time zone data is set for every recovered appointment, recurring or not.
                        l_commonMethods.setTimeZone(ref p_appointmentWorker);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the status reached so far is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_funcStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCalendarProperties(string p_strMessageIndex, ref EdbCalendar p_objEdbCalendar)
        {
            // Without a view table the calendar keeps only the fields FindRecord gave it.
            if (m_dtabItems != null)
            {
                // Filters on item id only, unlike the mail and task steps, so a matching row of
                // any folder in the table is accepted.
                DataRow[] l_arrRows = m_dtabItems.Select("Id = '" + p_strMessageIndex + "'");

                if ((l_arrRows != null) && (l_arrRows.Length != 0))
                {
                    DataRow l_drRow = l_arrRows[0];
                    if (p_objEdbCalendar != null)
                    {
                        // The first matching row supplies the view-table fields.
                        p_objEdbCalendar.SetPropertiesFromViewTable(l_drRow);
                    }
                }
            }
        }

        /// <summary>
        /// Get folder item as Contact object
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetContact(Object[] p_itemArray, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // Same flow as GetCalendar but with the contact map and no appointment
            // post-processing.
            bool l_funcStatus = false;
            // Expected item class handed to FindRecord for contacts.
            string l_strContainerClass = "IPM.Contact";
            string l_strTableName = "";

            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string l_strInternetCpId = string.Empty;
            string l_strMessageIndex = string.Empty;
            try
            {
                if (p_itemArray[0] != null)
                {
                    l_strMessageIndex = p_itemArray[0].ToString();
                }
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                {
                    l_strInternetCpId = p_itemArray[1].ToString();
                }
                // The contact map belongs to the EdbContact type and is shared by all folders; an
                // index already in it is skipped.
                if ((!string.IsNullOrEmpty(l_strMessageIndex) && !EdbContact.m_hshContactMap.Contains(l_strMessageIndex)))
                {
                    // Same table choice as the other item getters.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    MsgParam l_objParam = new MsgParam();
                    // Marks the index for object recovery in the contact map before the lookup.
                    EdbContact.m_hshContactMap[l_strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    // Uses element 1 as the record key for 2013 files when present, otherwise the
                    // message index.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpId))
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpId, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    // GetGenericMessage picks the contact or distribution list and removes the map
                    // entry.
                    if (l_funcStatus == true && EdbContact.m_hshContactMap.Contains(l_strMessageIndex))
                    {
                        GetGenericMessage(l_strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the status reached so far is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_funcStatus;
        }

        /// <summary>
        /// Get folder item as Journal object
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetJournal(Object[] p_itemArray, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // Same flow as GetContact, using the journal map shared through the EdbJounal type.
            bool l_funcStatus = false;
            // Expected item class handed to FindRecord for journal entries.
            string l_strContainerClass = "IPM.Journal";
            string l_strTableName = "";

            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string l_strInternetCpId = string.Empty;
            string l_strMessageIndex = string.Empty;
            try
            {
                if (p_itemArray[0] != null)
                {
                    l_strMessageIndex = p_itemArray[0].ToString();
                }
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                {
                    l_strInternetCpId = p_itemArray[1].ToString();
                }
                // Skips indexes already present in the journal map.
                if ((!string.IsNullOrEmpty(l_strMessageIndex) && !EdbJounal.m_hshJournalMap.Contains(l_strMessageIndex)))
                {
                    // Same table choice as the other item getters.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    MsgParam l_objParam = new MsgParam();
                    // Marks the index for object recovery in the journal map before the lookup.
                    EdbJounal.m_hshJournalMap[l_strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    // Uses element 1 as the record key for 2013 files when present, otherwise the
                    // message index.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpId))
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpId, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }

                    // GetGenericMessage builds the journal item and removes its map entry.
                    if (l_funcStatus == true && EdbJounal.m_hshJournalMap.Contains(l_strMessageIndex))
                    {
                        GetGenericMessage(l_strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the status reached so far is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_funcStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetJournalProperties(string p_strMessageIndex, ref EdbJounal p_objEdbJournal)
        {
            try
            {
                // Needs both a loaded view table and a journal worker before any row is read.
                if (m_dtabItems != null && p_objEdbJournal != null)
                {
                    DataRow[] l_arrRows = null;
                    // Filters on item id only, like the calendar step.
                    l_arrRows = m_dtabItems.Select("Id = '" + p_strMessageIndex + "'");
                    if ((l_arrRows != null) && (l_arrRows.Length != 0))
                    {
                        DataRow l_drRow = l_arrRows[0];
                        // View-table fields are applied only when the page size is 32768.
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            p_objEdbJournal.SetPropertiesFromViewTable(l_drRow);
                        }
                    }
                }
                // An empty journal type is filled with the entry id so the field is never left
                // blank when the item is handed out.
                if (string.IsNullOrEmpty(p_objEdbJournal.m_oJournal.Type))
                {
                    p_objEdbJournal.m_oJournal.Type = p_objEdbJournal.m_oJournal.EntryID;
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the journal is returned with the fields set so far.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
        }

        /// <summary>
        /// Get folder item as Note item object
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetNote(Object[] p_itemArray, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // Same flow as the other getters, plus fallbacks for subject and creation time taken
            // from the item array.
            bool l_funcStatus = false;
            // Expected item class handed to FindRecord for notes.
            string l_strContainerClass = "IPM.StickyNote";
            string l_strTableName = "";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string l_strInternetCpId = string.Empty;
            string l_strMessageIndex = string.Empty;
            try
            {
                if (p_itemArray[0] != null)
                {
                    l_strMessageIndex = p_itemArray[0].ToString();
                }
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                {
                    l_strInternetCpId = p_itemArray[1].ToString();
                }
                // The note map belongs to the EdbNote type and is shared by all folders; an index
                // already in it is skipped.
                if ((!string.IsNullOrEmpty(l_strMessageIndex) && !EdbNote.f_hshNoteMap.Contains(l_strMessageIndex)))
                {
                    // Same table choice as the other item getters.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    MsgParam l_objParam = new MsgParam();
                    // Marks the index for object recovery in the note map before the lookup.
                    EdbNote.f_hshNoteMap[l_strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    // Uses element 1 as the record key for 2013 files when present, otherwise the
                    // message index.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpId))
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpId, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    if (l_funcStatus == true && EdbNote.f_hshNoteMap.Contains(l_strMessageIndex))
                    {
                        GetGenericMessage(l_strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                    }
                    // Fallbacks apply only when a note item was actually built.
                    if (p_genericMessageItem != null)
                    {
                        NoteItem note = p_genericMessageItem as NoteItem;
                        if (note != null)
                        {
                            // An empty subject is taken from element 3 of the item array when the
                            // array has at least four elements.
                            if (string.IsNullOrEmpty(note.Subject) && p_itemArray != null && p_itemArray.Length > 3)
                            { note.Subject = p_itemArray[3].ToString(); }
                            // An unset creation time is parsed from element 5 with DateTime.Parse
                            // under the current culture; a value that does not parse throws and is
                            // logged below, while the status stays true.
                            if (note.CreationTime == DateTime.MinValue && p_itemArray.Length > 4 && p_itemArray[4] != null && p_itemArray[4].ToString() != "")
                                note.CreationTime = DateTime.Parse(p_itemArray[4].ToString());
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the status reached so far is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_funcStatus;
        }

        /// <summary>
        /// Get folder item as Task item object
        /// </summary>
        /// <param name="p_itemArray">item array holding message index</param>
        /// <returns>returns status value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetTask(Object[] p_itemArray, out GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            // Same flow as GetContact, using the task map shared through the EdbTask type.
            bool l_funcStatus = false;
            // Expected item class handed to FindRecord for tasks.
            string l_strContainerClass = "IPM.Task";
            string l_strTableName = "";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string l_strInternetCpId = string.Empty;
            string l_strMessageIndex = string.Empty;
            try
            {
                if (p_itemArray[0] != null)
                {
                    l_strMessageIndex = p_itemArray[0].ToString();
                }
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && p_itemArray[1] != null)
                {
                    l_strInternetCpId = p_itemArray[1].ToString();
                }
                // Skips indexes already present in the task map.
                if ((!string.IsNullOrEmpty(l_strMessageIndex) && !EdbTask.m_hshTaskMap.Contains(l_strMessageIndex)))
                {
                    // Same table choice as the other item getters.
                    if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                    {
                        if (m_appVariables.m_intPageSize == 32768)
                        {
                            if (m_appVariables.isPublicFolderScan == true)
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strFolderID);
                            }
                            else
                            {
                                l_strTableName = "Body-" + EdbMailbox.GetFormattedId(strMailboxId);
                            }
                        }
                        else
                        {
                            l_strTableName = "Msg";
                        }
                    }
                    else
                    {
                        l_strTableName = "Message_" + strMailboxId;
                    }
                    MsgParam l_objParam = new MsgParam();
                    // Marks the index for object recovery in the task map before the lookup.
                    EdbTask.m_hshTaskMap[l_strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    // Uses element 1 as the record key for 2013 files when present, otherwise the
                    // message index.
                    if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !string.IsNullOrEmpty(l_strInternetCpId))
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strInternetCpId, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    else
                    {
                        l_funcStatus = EdbTable.FindRecord(l_strTableName, l_strMessageIndex, ref l_objParam, ref l_strContainerClass, m_appVariables);
                    }
                    // GetGenericMessage builds the task item and removes its map entry.
                    if (l_funcStatus == true && EdbTask.m_hshTaskMap.Contains(l_strMessageIndex))
                    {
                        GetGenericMessage(l_strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList, ref l_objParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and the status reached so far is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return l_funcStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTaskProperties(string p_strMessageIndex, ref EdbTask p_objEdbTask)
        {
            if (m_dtabItems != null)
            {
                // Matches both folder id and item id, as the mail step does.
                string[] str = new string[] { "FolderID = '", strFolderID, "' and Id = '", p_strMessageIndex, "'" };
                DataRow[] l_arrRows = m_dtabItems.Select(string.Concat(str));

                if ((l_arrRows != null) && (p_objEdbTask != null) && (l_arrRows.Length != 0))
                {
                    DataRow l_drRow = l_arrRows[0];
                    // View-table fields are applied only when the page size is 32768, as for
                    // journals.
                    if (m_appVariables.m_intPageSize == 32768)
                    {
                        p_objEdbTask.SetPropertiesFromViewTable(l_drRow);
                    }
                }
            }
        }

        #endregion PUBLIC METHODS

        #region INTERNAL METHODS

        /// <summary>
        /// Method used to set folder object field values
        /// </summary>
        /// <param name="p_dictColVal">set fields</param>
        /// <returns>bool value indicator</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            // Becomes true once the folder has an id and registration finished, even when its
            // mailbox was not found and only a log line was written.
            bool l_boolValue = false;

            try
            {
                ArrayList l_deColumnValue;

                string l_strColVal = null;

                // Each key is a column name; only the first value in its list is used.
                foreach (string l_strColName in p_dictColVal.Keys)
                {
                    // A stop request ends reading early, but the folder is still registered with
                    // whatever fields were set.
                    if (m_appVariables.isStopEventRaised == true)
                        break;

                    l_deColumnValue = p_dictColVal[l_strColName];

                    try
                    {
                        // Columns with no value list or a null first value are skipped and leave
                        // their field untouched.
                        if (l_deColumnValue != null && l_deColumnValue[0] != null)
                        {
                            l_strColVal = null;
                            // Byte arrays become uppercase hex without separators, e.g. bytes 01
                            // 00 AB give "0100AB"; this is the form folder and mailbox ids take.
                            if (l_deColumnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                            {
                                l_strColVal = BitConverter.ToString((byte[])l_deColumnValue[0]).Replace("-", "");
                            }
                            else
                            {
                                l_strColVal = l_deColumnValue[0].ToString();
                            }
                            // Each case pairs a readable column name with a tagged one; either
                            // sets the same field, and any other column is ignored.
                            switch (l_strColName)
                            {
                                case "L3601":
                                    this.intFolderType = Convert.ToInt32(l_strColVal);
                                    break;

                                case "DisplayName":
                                case "S3001":
                                    this.strFolderName = l_strColVal;
                                    // Null characters are stripped so the name compares and prints
                                    // as plain text.
                                    this.strFolderName = this.strFolderName.Replace("\0", "");

                                    break;

                                case "FolderId":
                                case "Q6748":
                                    this.strFolderID = l_strColVal;
                                    break;

                                case "ParentFolderId":
                                case "Q6749":
                                    this.strParentNodeId = l_strColVal;
                                    break;

                                case "ContainerClass":
                                case "S3613":
                                    this.strContainerClass = l_strColVal;
                                    this.strContainerClass = this.strContainerClass.Replace("\0", "");
                                    break;

                                // On public folder scans every folder gets a fixed sixteen-zero
                                // mailbox id instead of the column value.
                                case "Q6764": // for 2013
                                    if (m_appVariables.isPublicFolderScan == true)
                                    {
                                        this.strMailboxId = "0000000000000000";
                                    }
                                    else
                                        this.strMailboxId = l_strColVal;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // A bad column is logged and the remaining columns are still read.
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
                    }
                }

                // A folder without an id cannot be keyed, so it is reported through the exception
                // below and the method returns false.
                if (this.strFolderID != "")
                {
                    if (m_appVariables.isPublicFolderScan == true)
                    {
                        // Public folder scans use the first entry of the public folder table,
                        // stored under key 0.
                        EDBPublicFolder publicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        // A placeholder made earlier, when a child of this folder was read first,
                        // holds that child's id; its list is merged here before this folder
                        // replaces it, so the link is kept.
                        if (publicFolder.PublicFolders.ContainsKey(this.strFolderID) == true)
                        {
                            EdbFolder l_edbFolder = (EdbFolder)publicFolder.PublicFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(l_edbFolder.alistSubFolderIds);
                            publicFolder.PublicFolders.Remove(this.strFolderID);
                        }
                        // The folder is now the only entry under its id, replacing any
                        // placeholder.
                        publicFolder.PublicFolders[this.strFolderID] = this;
                        // Links this folder under its parent, or creates a placeholder parent that
                        // holds it.
                        this.AddChildFolderForPublicFolder(this.strParentNodeId, this.strFolderID);
                    }
                    else if (m_appVariables.hshMailbox.Contains(this.strMailboxId) == true)
                    {
                        // Same merge-and-replace as the public branch, done in the mailbox's own
                        // folder table.
                        EdbMailbox mailbox = (EdbMailbox)m_appVariables.hshMailbox[this.strMailboxId];
                        if (mailbox.MailBoxFolders.ContainsKey(this.strFolderID) == true)
                        {
                            EdbFolder l_edbFolder = (EdbFolder)mailbox.MailBoxFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(l_edbFolder.alistSubFolderIds);
                            mailbox.MailBoxFolders.Remove(this.strFolderID);
                        }
                        mailbox.MailBoxFolders[this.strFolderID] = this;
                        // Non-2013 files find the root by comparing the parent id with the mailbox
                        // id; 2013 files find it by folder display name.
                        if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                        {
                            this.AddChildFolder(this.strMailboxId, this.strParentNodeId, this.strFolderID);
                        }
                        else
                        {
                            this.AddChildFolder_2013(this.strMailboxId, this.strParentNodeId, this.strFolderID, SpecialFolderNumber);
                        }
                    }
                    else
                    {
                        // A folder whose mailbox was never registered is only logged; it is not
                        // stored anywhere.
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Mailbox ID " + this.strMailboxId + " not found for folder " + this.strFolderName);
                    }
                }
                else
                {
                    // Thrown inside the try, so it is logged below and the method returns false.
                    throw new EdbException(0xE0000066, "Could not find ID for Folder : " + this.strFolderName);
                }
                l_boolValue = true;
            }
            catch (EdbException exp)
            {
                // Missing-id errors are logged at info level with the error code and message.
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                // Any other failure is logged as an error and the method returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.StackTrace);
            }
            return l_boolValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal, string p_mailboxId)
        {
            // Same as the single-argument SetFields, plus the special folder number column and a
            // fallback mailbox id for 2013 files.
            bool l_boolValue = false;

            try
            {
                ArrayList l_deColumnValue;

                string l_strColVal = null;

                foreach (string l_strColName in p_dictColVal.Keys)
                {
                    // A stop request ends reading early, but registration still runs on the fields
                    // set so far.
                    if (m_appVariables.isStopEventRaised == true)
                        break;

                    l_deColumnValue = p_dictColVal[l_strColName];

                    try
                    {
                        if (l_deColumnValue != null && l_deColumnValue[0] != null)
                        {
                            l_strColVal = null;
                            // Byte arrays become uppercase hex without separators, as in the other
                            // overload.
                            if (l_deColumnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                            {
                                l_strColVal = BitConverter.ToString((byte[])l_deColumnValue[0]).Replace("-", "");
                            }
                            else
                            {
                                l_strColVal = l_deColumnValue[0].ToString();
                            }
                            switch (l_strColName)
                            {
                                // Read only by this overload; AddChildFolder_2013 receives it.
                                case "SpecialFolderNumber":
                                    this.SpecialFolderNumber = l_strColVal;
                                    break;

                                case "L3601":
                                    this.intFolderType = Convert.ToInt32(l_strColVal);
                                    break;

                                case "DisplayName":
                                case "S3001":
                                    this.strFolderName = l_strColVal;
                                    this.strFolderName = this.strFolderName.Replace("\0", "");

                                    break;

                                case "FolderId":
                                case "Q6748":
                                    this.strFolderID = l_strColVal;
                                    break;

                                case "ParentFolderId":
                                case "Q6749":
                                    this.strParentNodeId = l_strColVal;
                                    break;

                                case "ContainerClass":
                                case "S3613":
                                    this.strContainerClass = l_strColVal;
                                    this.strContainerClass = this.strContainerClass.Replace("\0", "");
                                    break;

                                // On public folder scans every folder gets a fixed sixteen-zero
                                // mailbox id instead of the column value.
                                case "Q6764": // for 2013
                                    if (m_appVariables.isPublicFolderScan == true)
                                    {
                                        this.strMailboxId = "0000000000000000";
                                    }
                                    else
                                        this.strMailboxId = l_strColVal;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
                    }
                }
                // For 2013 files, a folder whose columns gave no mailbox id takes the one supplied
                // by the caller, so it can still be placed in a mailbox.
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && string.IsNullOrEmpty(strMailboxId))
                {
                    strMailboxId = p_mailboxId;
                }
                // From here the steps match the other overload: merge any placeholder, store the
                // folder, link it to its parent.
                if (this.strFolderID != "")
                {
                    if (m_appVariables.isPublicFolderScan == true)
                    {
                        // Public folder scans use the first entry of the public folder table,
                        // stored under key 0.
                        EDBPublicFolder publicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (publicFolder.PublicFolders.ContainsKey(this.strFolderID) == true)
                        {
                            // Child ids collected by an earlier placeholder are merged before the
                            // placeholder is replaced.
                            EdbFolder l_edbFolder = (EdbFolder)publicFolder.PublicFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(l_edbFolder.alistSubFolderIds);
                            publicFolder.PublicFolders.Remove(this.strFolderID);
                        }
                        publicFolder.PublicFolders[this.strFolderID] = this;
                        this.AddChildFolderForPublicFolder(this.strParentNodeId, this.strFolderID);
                    }
                    else if (m_appVariables.hshMailbox.Contains(this.strMailboxId) == true)
                    {
                        // Same merge-and-replace in the mailbox's own folder table.
                        EdbMailbox mailbox = (EdbMailbox)m_appVariables.hshMailbox[this.strMailboxId];
                        if (mailbox.MailBoxFolders.ContainsKey(this.strFolderID) == true)
                        {
                            EdbFolder l_edbFolder = (EdbFolder)mailbox.MailBoxFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(l_edbFolder.alistSubFolderIds);
                            mailbox.MailBoxFolders.Remove(this.strFolderID);
                        }
                        mailbox.MailBoxFolders[this.strFolderID] = this;
                        // Root detection by parent id for older files, by display name for 2013
                        // files.
                        if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                        {
                            this.AddChildFolder(this.strMailboxId, this.strParentNodeId, this.strFolderID);
                        }
                        else
                        {
                            this.AddChildFolder_2013(this.strMailboxId, this.strParentNodeId, this.strFolderID, SpecialFolderNumber);
                        }
                    }
                    else
                    {
                        // A folder whose mailbox was never registered is only logged, not stored.
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Mailbox ID " + this.strMailboxId + " not found for folder " + this.strFolderName);
                    }
                }
                else
                {
                    // Thrown inside the try, so it is logged below and the method returns false.
                    throw new EdbException(0xE0000066, "Could not find ID for Folder : " + this.strFolderName);
                }
                l_boolValue = true;
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.StackTrace);
            }
            return l_boolValue;
        }

        /// <summary>
        /// Retrive folder items from folder from edb file
        /// </summary>
        /// <returns>data table object containing folder datatable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetFolderItems()
        {
            // Null on any failure or early exit; for non-2013 files the finally block stores this
            // value in m_dtabItems.
            DataTable l_dtabViewTable = null;
            string l_strViewTableName = "";
            ArrayList l_alistTableNames = new ArrayList();
            try
            {
                // Records which mailbox owns this folder for the length of the read; the entry is
                // removed once reading ends.
                if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    m_appVariables.FolderIdToMailboxMap[strFolderID] = m_strMailboxId;
                }
                if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // With a 32768-byte page size the header table is named from the folder id on
                    // public scans, otherwise from the mailbox id.
                    if (m_appVariables.m_intPageSize == 32768)
                    {
                        if (m_appVariables.isPublicFolderScan == true)
                        {
                            l_strViewTableName = "MsgHeader-" + EdbMailbox.GetFormattedId(strFolderID);
                        }
                        else
                        {
                            l_strViewTableName = "MsgHeader-" + EdbMailbox.GetFormattedId(strMailboxId);
                        }
                    }
                    else
                    {
                        // Other page sizes derive a per-folder table name from the 16-character
                        // folder id.
                        l_strViewTableName = GetFolderTableName();
                    }

                    // A derived name equal to "1-A", which an id such as 010000000000000A
                    // produces, makes the method return null without reading.
                    if ("1-A" == l_strViewTableName)
                    {
                        return l_dtabViewTable;
                    }
                    l_alistTableNames.Add(l_strViewTableName);
                }

                else
                {
                    // 2013 files keep one item table per mailbox, loaded once and reused by all of
                    // its folders.
                    if (!string.IsNullOrEmpty(m_strMailboxId))
                    {
                        EdbMailbox l_mailbox = m_appVariables.hshMailbox[m_strMailboxId] as EdbMailbox;
                        if (l_mailbox != null)
                        {
                            // First request for this mailbox: both per-mailbox tables are queued
                            // and a flag stops other calls from loading them again.
                            if (l_mailbox.m_dtabItems == null)
                            {
                                // While another load for this mailbox is under way, the method
                                // returns null instead of starting a second one.
                                if (l_mailbox.m_isViewTablePopulation == true)
                                {
                                    return l_dtabViewTable;
                                }
                                l_alistTableNames.Add("Message_" + m_strMailboxId);
                                l_alistTableNames.Add("ExtendedPropertyNameMapping_" + m_strMailboxId);
                                l_mailbox.m_isViewTablePopulation = true;
                            }
                            else
                            {
                                // Once loaded, the mailbox table is reused directly and no table
                                // is read again.
                                if (l_mailbox.m_isViewTablePopulation == false)
                                {
                                    l_dtabViewTable = l_mailbox.m_dtabItems;
                                }
                            }
                        }
                    }
                }

                if (l_alistTableNames != null)
                {
                    foreach (String l_strTableName in l_alistTableNames)
                    {
                        // Names missing from the table-name map, or whose index has no table
                        // object, are skipped without an error.
                        if (m_appVariables.m_hshTabNameMap.ContainsKey(l_strTableName))
                        {
                            int l_intTableIndex = (int)m_appVariables.m_hshTabNameMap[l_strTableName];
                            if (m_appVariables.m_hshEDBTable.ContainsKey(l_intTableIndex))
                            {
                                EdbTable l_edbView = (EdbTable)m_appVariables.m_hshEDBTable[l_intTableIndex];
                                // For 2013 files the mailbox id is attached to the message table
                                // only for the duration of the read.
                                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && !l_edbView.m_strTableName.StartsWith("ExtendedPropertyNameMapping_"))
                                    l_edbView.strMailboxIdFor2013 = m_strMailboxId;
                                // Advanced scans read the table's leaf pages directly; normal
                                // scans read the table through its own reader.
                                if (m_appVariables.m_bIsAdvanceScan)
                                {
                                    EdbEngine.ObjectHolder.ReadTableLeafPages(l_edbView.m_strTableName, m_appVariables);
                                }
                                else
                                {
                                    l_edbView.ReadTable(true);
                                }
                                // Cleared at once so a later read of the same table does not reuse
                                // this mailbox id.
                                l_edbView.strMailboxIdFor2013 = null;
                                // For 2013 files without a per-folder table the shared mailbox
                                // table is returned; otherwise the table the read stored for this
                                // folder id is used.
                                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013) && (!m_appVariables.hshFidDatatableMap.ContainsKey(strFolderID)))
                                {
                                    l_dtabViewTable = ((EdbMailbox)m_appVariables.hshMailbox[m_strMailboxId]).m_dtabItems;
                                }
                                else if (m_appVariables.hshFidDatatableMap.ContainsKey(strFolderID))
                                {
                                    l_dtabViewTable = (DataTable)m_appVariables.hshFidDatatableMap[strFolderID];
                                }
                            }
                        }
                    }
                    ((EdbMailbox)m_appVariables.hshMailbox[m_strMailboxId]).m_isViewTablePopulation = false;
                    // Per-read entries are dropped so the maps do not grow with every folder
                    // visited.
                    m_appVariables.FolderIdToMailboxMap.Remove(strFolderID);
                    m_appVariables.hshFidDatatableMap.Remove(strFolderID);
                }
                else
                {
                    throw new EdbException(0xE0000069, "Could not find view table : " + l_strViewTableName + "for table name " + strFolderName);
                }
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.StackTrace);
            }
            finally
            {
                // Only non-2013 folders keep their own view table; 2013 folders leave m_dtabItems
                // as it was.
                if (m_appVariables.m_formatVersion != ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    m_dtabItems = l_dtabViewTable;
                }
            }
            return l_dtabViewTable;
        }

        /// <summary>
        /// Forwards a count to PopulateItemCount and does nothing when no handler is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objViewTable_PopulateItems(int count)
        {
            if (PopulateItemCount != null)
                PopulateItemCount(count);
        }

        /// <summary>
        /// Builds a table name from a 16-character hex folder id and returns an empty string when
        /// it cannot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFolderTableName()
        {
            string l_strTableName = "";
            string l_strPart1 = "";
            string l_strPart2 = "";
            try
            {
                // Example: "0C00000000000A1B" takes "0C" from the start and "000000000A1B" from
                // the fifth character on; leading zeros drop, giving "c" and "A1B", so the name is
                // "c-A1B". Characters three and four are not used.
                if (strFolderID.Length == 16)
                {
                    l_strPart1 = strFolderID.Substring(0, 2);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Name " + strFolderID);
                    // Parses the last twelve characters as hex; a non-hex character throws, is
                    // logged below and leaves the name empty.
                    ulong l_int64Tmp = System.UInt64.Parse(strFolderID.Substring(4, strFolderID.Length - 4), System.Globalization.NumberStyles.AllowHexSpecifier);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 1");
                    l_strPart2 = l_int64Tmp.ToString("X");
                    l_int64Tmp = System.UInt64.Parse(l_strPart1, System.Globalization.NumberStyles.AllowHexSpecifier);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 2");
                    l_strPart1 = l_int64Tmp.ToString("X");
                    // Only the first part is lowercased; the second keeps the uppercase hex from
                    // ToString("X").
                    l_strPart1 = l_strPart1.ToLower();
                    l_strTableName = l_strPart1 + "-" + l_strPart2;
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Final " + l_strTableName);
                }
                else
                {
                    // Any other length is logged at info level and the method returns an empty
                    // string.
                    throw new EdbException(0xE0000068, "Folder ID string length size not 16.");
                }
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(m_objExp.StackTrace);
            }

            return l_strTableName;
        }

        /// <summary>
        /// Links a child to its parent using hshAllFolderList and the mailbox table; returns false
        /// only when an error was logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddChildFolder(string p_strParentFolderId, string p_strChildFolderId)
        {
            bool l_functionStatus = false;
            EdbFolder thisFolderObject = null;

            try
            {
                // An empty parent id is reported through the exception below and the method
                // returns false.
                if (p_strParentFolderId == "")
                {
                    throw new EdbException(0xE0000067, "Parent folder Id could not be found");
                }
                // A parent id that matches a mailbox key attaches the child to the mailbox root,
                // but only when the child's name is "Top of Information Store".
                if (m_appVariables.hshMailbox.ContainsKey(p_strParentFolderId))
                {
                    EdbMailbox mbox = (EdbMailbox)m_appVariables.hshMailbox[p_strParentFolderId];

                    EdbFolder thisFolder = (EdbFolder)hshAllFolderList[p_strChildFolderId];
                    // The child must already be in hshAllFolderList; otherwise the cast yields
                    // null, the name read throws, and the error is logged.
                    if (thisFolder.m_strFolderName == "Top of Information Store" && (mbox.alistSubFolderIds.Contains(p_strChildFolderId)) == false)
                        mbox.alistSubFolderIds.Add(p_strChildFolderId);
                }
                //Folder id matched in thisfolder hashmaps
                else if (hshAllFolderList.ContainsKey(p_strParentFolderId))
                {
                    // A known parent gains the child once; a repeated call leaves its list
                    // unchanged.
                    thisFolderObject = (EdbFolder)hshAllFolderList[p_strParentFolderId];
                    if (thisFolderObject.alistSubFolderIds.Contains(p_strChildFolderId) == false)
                    {
                        thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                    }
                }
                else
                {
                    // An unknown parent gets a placeholder marked as dummy and named "Dummy" plus
                    // its id, holding the child until the real parent replaces it.
                    thisFolderObject = new EdbFolder(true, m_appVariables);
                    thisFolderObject.m_strFolderName = "Dummy" + p_strParentFolderId;

                    thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                    //adding child folder to the Foldername!!

                    hshAllFolderList[p_strParentFolderId] = thisFolderObject;
                }
                l_functionStatus = true;
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.StackTrace);
            }
            return l_functionStatus;
        }

        /// <summary>
        /// Links a child folder to its parent in the public folder table, creating a placeholder
        /// parent when needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddChildFolderForPublicFolder(string p_strParentFolderId, string p_strChildFolderId)
        {
            bool l_functionStatus = false;
            EdbFolder thisFolderObject = null;

            try
            {
                // A stop request returns false without linking.
                if (m_appVariables.isStopEventRaised == true)
                    return l_functionStatus;
                // An empty parent id is reported through the exception below and the method
                // returns false.
                if (p_strParentFolderId == "")
                {
                    throw new EdbException(0xE0000067, "Parent folder Id could not be found");
                }
                EDBPublicFolder publicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];

                // These two fixed child ids hang directly from the public folder root, whatever
                // their parent id says.
                if (p_strChildFolderId == "0100000000000006" || p_strChildFolderId == "0100000000000009")
                    publicFolder.alistSubFolderIds.Add(p_strChildFolderId);
                //Folder id matched in thisfolder hashmaps
                else if (publicFolder.PublicFolders.ContainsKey(p_strParentFolderId))
                {

                    // A known parent gains the child once; a repeated call leaves its list
                    // unchanged.
                    thisFolderObject = (EdbFolder)publicFolder.PublicFolders[p_strParentFolderId];
                    if (thisFolderObject.alistSubFolderIds.Contains(p_strChildFolderId) == false)
                    {
                        thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                    }
                }
                else
                {
                    // An unknown parent gets a placeholder marked as dummy, which SetFields later
                    // replaces, merging its child list, when the real parent is read.
                    thisFolderObject = new EdbFolder(true, m_appVariables);
                    thisFolderObject.m_strFolderName = "Dummy" + p_strParentFolderId;

                    thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                    //adding child folder to the Foldername!!

                    publicFolder.PublicFolders[p_strParentFolderId] = thisFolderObject;
                }
                l_functionStatus = true;
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.StackTrace);
            }
            return l_functionStatus;
        }
        /// <summary>
        /// Links a child folder inside one mailbox for non-2013 files; returns true also when the
        /// mailbox is not found and nothing was linked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddChildFolder(string p_strMailboxId, string p_strParentFolderId, string p_strChildFolderId)
        {
            bool l_functionStatus = false;
            EdbFolder thisFolderObject = null;

            try
            {
                // A stop request returns false without linking.
                if (m_appVariables.isStopEventRaised == true)
                    return l_functionStatus;
                // An empty parent id is reported through the exception below and the method
                // returns false.
                if (p_strParentFolderId == "")
                {
                    throw new EdbException(0xE0000067, "Parent folder Id could not be found");
                }
                if (m_appVariables.hshMailbox.ContainsKey(p_strMailboxId))
                {
                    EdbMailbox mbox = null;
                    EdbFolder mboxFolder = null;
                    mbox = (EdbMailbox)m_appVariables.hshMailbox[p_strMailboxId];

                    // SetFields stores the child in MailBoxFolders before calling here, so this
                    // lookup finds it; it is used only for the log line.
                    mboxFolder = (EdbFolder)mbox.MailBoxFolders[p_strChildFolderId];
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Folder name " + mboxFolder.m_strFolderName);
                    // A parent id equal to the mailbox's own id marks a top-level folder, which
                    // goes into the mailbox's root list once.
                    if (mbox.strMailBoxId.Equals(p_strParentFolderId))
                    {
                        if (!mbox.alistSubFolderIds.Contains(p_strChildFolderId))
                            mbox.alistSubFolderIds.Add(p_strChildFolderId);
                    }
                    //Folder id matched in thisfolder hashmaps
                    else if (mbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                    {
                        // A known parent folder gains the child once; a repeated call leaves its
                        // list unchanged.
                        thisFolderObject = (EdbFolder)mbox.MailBoxFolders[p_strParentFolderId];
                        if (thisFolderObject.alistSubFolderIds.Contains(p_strChildFolderId) == false)
                        {
                            thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                        }
                    }
                    else
                    {
                        // An unknown parent gets a placeholder marked as dummy under its id;
                        // SetFields merges its child list when the real parent arrives.
                        thisFolderObject = new EdbFolder(true, m_appVariables);
                        thisFolderObject.m_strFolderName = "Dummy" + p_strParentFolderId;

                        thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                        //adding child folder to the Foldername!!

                        mbox.MailBoxFolders[p_strParentFolderId] = thisFolderObject;
                    }

                }

                l_functionStatus = true;
            }
            catch (EdbException exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.StackTrace);
            }
            return l_functionStatus;
        }

        /// <summary>
        /// Links a child folder inside one mailbox for 2013 files, detecting the root by display
        /// name instead of by parent id; the special folder number is accepted but not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddChildFolder_2013(string p_strMailboxId, string p_strParentFolderId, string p_strChildFolderId, string p_SpecialFolderNumber)
        {
            bool l_functionStatus = false;
            EdbFolder thisFolderObject = null;

            try
            {
                // A stop request returns false without linking.
                if (m_appVariables.isStopEventRaised == true)
                    return l_functionStatus;
                // An empty parent id is reported through the exception below and the method
                // returns false.
                if (p_strParentFolderId == "")
                {
                    throw new EdbException(0xE0000067, "Parent folder Id could not be found");
                }
                if (m_appVariables.hshMailbox.ContainsKey(p_strMailboxId))
                {
                    EdbMailbox mbox = null;
                    EdbFolder mboxFolder = null;
                    mbox = (EdbMailbox)m_appVariables.hshMailbox[p_strMailboxId];
                    // The child was stored by SetFields just before, so its name is available for
                    // the root test below.
                    mboxFolder = (EdbFolder)mbox.MailBoxFolders[p_strChildFolderId];
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Folder name " + mboxFolder.m_strFolderName);
                    // A child whose name contains any of the listed display-name fragments is
                    // attached to the mailbox root list once, whatever its parent id is.
                    if (mboxFolder.m_strFolderName.Contains("Top of Information Store") || mboxFolder.m_strFolderName.Contains("Oberste Ebene des Informationsspeichers") || mboxFolder.m_strFolderName.Contains("Vrh Information Store") || mboxFolder.m_strFolderName.Contains("Toppen af Information Store")
                        || mboxFolder.m_strFolderName.Contains("Tuktok ng Impormasyon Store") || mboxFolder.m_strFolderName.Contains("Haut de la banque d'informations") || mboxFolder.m_strFolderName.Contains("Επιστροφή στην αρχή της αποθήκευσης πληροφοριών")
                        || mboxFolder.m_strFolderName.Contains("עליון של מאגר המידע") || mboxFolder.m_strFolderName.Contains("Atas informasi toko") || mboxFolder.m_strFolderName.Contains("Barr an Sábháil Faisnéise")
                        || mboxFolder.m_strFolderName.Contains("インフォメーションストアの先頭") || mboxFolder.m_strFolderName.Contains("Top of notitia Store") || mboxFolder.m_strFolderName.Contains("К началу Information Store")
                        || mboxFolder.m_strFolderName.Contains("Bilgi Deposu En"))
                    {
                        if ((mbox.alistSubFolderIds.Contains(p_strChildFolderId)) == false)
                            mbox.alistSubFolderIds.Add(p_strChildFolderId);
                    }
                    //Folder id matched in thisfolder hashmaps
                    else if (mbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                    {
                        // A known parent folder gains the child once; a repeated call leaves its
                        // list unchanged.
                        thisFolderObject = (EdbFolder)mbox.MailBoxFolders[p_strParentFolderId];
                        if (thisFolderObject.alistSubFolderIds.Contains(p_strChildFolderId) == false)
                        {
                            thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                        }
                    }
                    else
                    {
                        // An unknown parent gets a placeholder marked as dummy under its id, later
                        // merged by SetFields.
                        thisFolderObject = new EdbFolder(true, m_appVariables);
                        thisFolderObject.m_strFolderName = "Dummy" + p_strParentFolderId;

                        thisFolderObject.alistSubFolderIds.Add(p_strChildFolderId);
                        //adding child folder to the Foldername!!

                        mbox.MailBoxFolders[p_strParentFolderId] = thisFolderObject;
                    }
                }
                l_functionStatus = true;
            }
            catch (EdbException exp)
            {
                // Errors, including an empty parent id, are logged with their code and the method
                // returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.m_uintErrorCode.ToString() + exp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }


            catch (Exception m_objExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(m_objExp.StackTrace);
            }
            return l_functionStatus;
        }

        #endregion INTERNAL METHODS
    }
}
