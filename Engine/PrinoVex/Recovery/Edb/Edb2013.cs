/*
 * Reads a 2013-format EDB database for recovery and hands its mailboxes, folders, items and
 * attachments to callers through synchronous events. Scan parses the system, mailbox and folder
 * tables itself, or runs the helper's advanced scan. It then walks each folder tree depth-first,
 * raising a folder event per node; in advanced mode it also reads each folder's messages as it
 * goes. Every raised item leaves its page offset in m_masterMessageOffsetHash, and every
 * attachment leaves one in m_masterAttachmentOffsetHash, so the Get* methods can later rebuild
 * single items by id. Serialize and DeSerialize persist those tables with the shared
 * ApplicationVariables so a saved scan can be reopened. Loops poll the isStopEventRaised flag set
 * by StopProcess, and most failures are logged and turned into null, false or zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Runtime.Serialization.Formatters.Binary;
using EdbEngine;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using System.Data;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using log4net;
using System.Globalization;
using Oyster.Math;


namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// One instance serves one database file. The offset tables must be filled by a scan, or
    /// restored by DeSerialize, before any single item or attachment can be reloaded by id. The
    /// Serializable mark covers the whole object, but Serialize below writes only four chosen
    /// values, not the instance.
    /// </summary>
    [Serializable]
    public class Edb2013 : IEDBEngine, IReader2, IReader
    {
        /// <summary>
        /// State shared with EdbHelper, the EdbTable objects and the folder objects: paths, page
        /// geometry, the table-name and table maps, the mailbox and public-folder hashtables, the
        /// scan object and the stop flag. DeSerialize swaps in a whole new instance, so any object
        /// still holding the old reference keeps seeing the old values.
        /// </summary>
        private ApplicationVariables m_appVariables = new ApplicationVariables();

        #region D E C L A R A T I O N S
        /// <summary>
        /// the synchronous event used to raise the event for each mailbox in the Private and Public stores
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        /// <summary>
        /// the synchronous event used to raise the event for each folder in the Private and Public stores
        /// </summary>
        public event FolderFound eGetFolder;
        /// <summary>
        /// the synchronous event used to raise the event for each message in the Private and Public stores
        /// </summary>
        public event MailFound eGetMail;
        /// <summary>
        /// the synchronous event used to raise the event for each attachment of each message in the Private and Public stores
        /// </summary>
        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Progress in percent. A plain scan reports 40 after the system table, 60 after the
        /// mailbox table and 100 at the end. An advanced scan first forwards the helper's figures
        /// through EdbEngine_UpdateScanStatus, then reports 50 to 100 per folder from
        /// readFoldersForAdvanceScan, then 100.
        /// </summary>
        public event UpdatePercentage eGetPercentage;

        /// <summary>
        /// the synchronous event raised when the items of a folder have been processed
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Raised once per distribution list: from raiseDistListEvent during a scan, and from
        /// GetDistributionItemsList when lists are fetched by id.
        /// </summary>
        public event DistributionListFound eventDistListFound;

        /// <summary>
        /// Denominator of the advanced-scan progress. getTotalFolderCount and the two counting
        /// overloads only add to it, one for each folder found in a folder map; no code here
        /// assigns it directly.
        /// </summary>
        internal int m_totalFoldersInEDB;
        /// <summary>
        /// Numerator of the advanced-scan progress. It goes up once per folder in
        /// readFoldersForAdvanceScan, whether or not that folder held any items.
        /// </summary>
        internal int m_currentFolderCountInEDB;
        /// <summary>
        /// Maps a message id (the first column of its item row) to the EdbMessageOffset that
        /// locates its pages. raiseGenericMsgEvent stores one entry per item raised during a scan.
        /// The read* methods look it up so getMessageFromOffset can reload the pages before the
        /// folder rebuilds the item. Written by Serialize and read back by DeSerialize.
        /// </summary>
        internal Hashtable m_masterMessageOffsetHash = new Hashtable();
        /// <summary>
        /// Maps attachment id concatenated with mailbox id to either an AttachmentOffset (ordinary
        /// attachment) or an EdbMessageOffset (embedded message). Entries are added only when the
        /// key is absent, so the first offset recorded for a key is kept. GetAttachment picks its
        /// reload path from the runtime type of the stored value.
        /// </summary>
        internal Hashtable m_masterAttachmentOffsetHash = new Hashtable();
        /// <summary>
        /// Scratch table for the message being processed, recreated by every checkEmbededAttachment
        /// call. It holds the offsets of embedded messages under the same id-plus-mailbox key. The
        /// attachment raisers copy from it into m_masterAttachmentOffsetHash, so it only holds
        /// valid data between those two steps for one message.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset;
        /// <summary>
        /// Attachment filter taken from Scan's GetParams and applied to items raised during that
        /// scan. The per-id read methods use the filter from their own GetParams instead.
        /// </summary>
        private AttachFilterOptions m_AttachFilter;

        /// <summary>
        /// full pathname of EDB file selected
        /// </summary>
        public string m_strEdbPath = String.Empty;


        public bool VerifyUnicode
        {
            get { return g_bVerifyUnicode; }
            set { g_bVerifyUnicode = value; }
        }
        private bool g_bVerifyUnicode = true;

        /// <summary>
        /// Built over m_appVariables in every constructor. Scan drives the advanced scan through it
        /// and subscribes to its progress notifications.
        /// </summary>
        internal EdbHelper m_objHelper;
        /// <summary>
        /// Reader identity. Its string form prefixes every MailboxID, FolderID and item id built
        /// here, and the names of the .eml files written. The four-argument constructor creates a
        /// fresh one; DeSerialize restores the saved one so ids issued in an earlier session still
        /// match.
        /// </summary>
        internal Guid m_GUID;

        internal string m_strFolderPath;
        public Guid m_ReaderGuid
        {
            get { return m_GUID; }
            set { m_GUID = value; }
        }
        /// <summary>
        /// Output directory for .eml and .ics files. Scan returns false while it is null or empty.
        /// Setting it through this property does not update m_appVariables.m_strDestFolderPath.
        /// </summary>
        public string m_strDestFolderPath
        {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }

        internal string m_strSrcFile;
        /// <summary>
        /// Source database path as seen by callers. The constructors fill it from the database
        /// path, or from the saved or supplied source path.
        /// </summary>
        public string m_strSrcFilePath
        {
            get { return m_strSrcFile; }
            set { m_strSrcFile = value; }
        }

        internal static ILog m_objLogFile = LogManager.GetLogger("EDB Engine");
        private FileStream m_fileStream;
        /// <summary>
        /// Count of folder events raised since GetAllFolders last reset it. It is marked
        /// NonSerialized, so it is left out when the object itself goes through a formatter.
        /// </summary>
        [NonSerialized]
        private uint m_uiRaisedFolderCount;
        #endregion D E C L A R A T I O N S

        /// <summary>
        /// default constructor
        /// </summary>
        public Edb2013(string p_strkey)
        {
            // The key must be non-empty and equal to the fixed string below. An empty key throws
            // ArgumentNullException and any other mismatch throws a bare Exception, so no field is
            // set up for a rejected key. The other two constructors repeat the same check first.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"LICENSE_KEY_PLACEHOLDER".Equals(p_strkey))
            {
                throw new Exception();
            }

            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2013;
            // Loads log4net settings from the application configuration. Every constructor repeats
            // this call.
            log4net.Config.XmlConfigurator.Configure();
            // This overload sets no paths and no page geometry. Scan therefore returns false until
            // m_strDestFolderPath is assigned, and m_strEdbPath stays empty.
            m_objHelper = new EdbHelper(m_appVariables);
        }

        /// <summary>
        /// Initializes a new instance of the Edb class
        /// </summary>
        /// <param name="p_strEdbPath">complete file path of EDB</param>
        /// <param name="p_strDestFolderPath">folder path to which export is done</param>
        public Edb2013(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"LICENSE_KEY_PLACEHOLDER".Equals(p_strkey))
            {
                throw new Exception();
            }
            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2013;
            // A new reader GUID for each instance, copied into m_appVariables so objects reading
            // the shared state build ids with the same value.
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;
            // Destination and source paths are kept both on this object and in m_appVariables. The
            // two copies are not linked; Scan copies m_strEdbPath into m_appVariables again before
            // it starts.
            m_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            m_appVariables.m_strEdbPath = p_strEdbPath;
            // Derives the companion .stm path beside the database by swapping the extension text.
            // Only an all-lowercase or all-uppercase extension is matched: "D:\db\Mail.edb" gives
            // "Mail.stm", "PRIV.EDB" gives "PRIV.STM", and "Mail.Edb" stays as is. Replace changes
            // every occurrence in the file name, not only the last one.
            string path1 = Path.GetDirectoryName(p_strEdbPath);
            string fileName = Path.GetFileName(p_strEdbPath);
            if (fileName.Contains(".edb"))
            {
                fileName = fileName.Replace(".edb", ".stm");
            }
            else if (fileName.Contains(".EDB"))
            {
                fileName = fileName.Replace(".EDB", ".STM");
            }
            // The pieces are joined with a backslash. If the path has no directory part,
            // GetDirectoryName returns an empty string and the result starts with a backslash,
            // e.g. "\Mail.stm".
            m_appVariables.strStmPath = path1 + "\\" + fileName;
            m_appVariables.m_intPageSize = p_edbPageSize;
            m_objHelper = new EdbHelper(m_appVariables);
            m_appVariables.m_intHeaderSize = 80;
            // Usable bytes per page after the 80-byte header. For a 32768-byte page this is 32688.
            // The page size comes from the caller unchecked, so a size of 80 or less gives zero or
            // a negative body size.
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;
            // This second write of the format version replaces the enum value stored at the top of
            // the constructor, so m_appVariables ends up holding 20 for this overload.
            m_appVariables.m_formatVersion = 20;
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Initializes a new instance of the Edb class
        /// </summary>
        /// <param name="p_objDeSerialiseParams">parameters of the saved scan to restore</param>
        /// <param name="p_edbPageSize">page size of the EDB</param>
        public Edb2013(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"LICENSE_KEY_PLACEHOLDER".Equals(p_strkey))
            {
                throw new Exception();
            }

            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2013;
            // Page geometry is set before DeSerialize runs. When DeSerialize succeeds it replaces
            // m_appVariables with the saved object, so the saved page size, header size and format
            // version are the ones that remain.
            m_appVariables.m_intPageSize = p_edbPageSize;
            m_objHelper = new EdbHelper(m_appVariables);
            m_appVariables.m_intHeaderSize = 80;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;
            log4net.Config.XmlConfigurator.Configure();
            // Restores the reader GUID, both offset tables and the shared state from the saved
            // file. The bool result is not checked. If the file is missing, or reading fails
            // before the shared state is read back, the fresh state built above stays in place.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            // A caller-supplied destination or source path overrides the saved one only when it is
            // non-empty. In both cases the instance properties are then re-synced from
            // m_appVariables.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
            {
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            }
            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
            {
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            }
            m_strSrcFilePath = m_appVariables.m_strEdbPath;
        }



        /// <summary>
        /// Serialize the whole data structure abd store on binary file.
        /// </summary>
        /// <param name="f_filePath">destination file path for serialize</param>
        /// <returns>true if successfully serialize otherwise false</returns>
        public bool Serialize(string f_filePath)
        {
            // Writes four objects in a fixed order with BinaryFormatter: reader GUID,
            // message-offset table, attachment-offset table, then the shared state. DeSerialize
            // reads them back in exactly this order, so the two methods must always change
            // together.
            Stream stream = null;
            try
            {
                BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                // A null or empty path returns false before any file is opened.
                if (string.IsNullOrEmpty(f_filePath))
                    return false;
                // FileMode.Create replaces an existing file of the same name, so an earlier save
                // at this path is lost as soon as this call opens it.
                stream = File.Open(f_filePath, FileMode.Create);
                objBinaryFormatter.Serialize(stream, m_ReaderGuid);
                objBinaryFormatter.Serialize(stream, m_masterMessageOffsetHash);
                objBinaryFormatter.Serialize(stream, m_masterAttachmentOffsetHash);
                // The OLE DB objects are removed from the live shared state before it is written,
                // and they stay null in this running instance afterwards. DeSerialize reopens a
                // database connection only for an advanced scan whose database file still exists.
                m_appVariables.m_oleDbObjects = null;
                objBinaryFormatter.Serialize(stream, m_appVariables);
                return true;
            }
            catch (Exception exp)
            {
                // Any failure is logged and reported as false; this includes a member that
                // BinaryFormatter cannot serialize. The objects written before the failure stay in
                // the file.
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                return false;
            }
            finally
            {
                // Closing in finally releases the file handle whether or not serialization
                // succeeded.
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// DeSerialize the whole data structure from binary file.
        /// </summary>
        /// <param name="f_filePath">serialize file path for deserialize</param>
        /// <returns>retrun true if successfully deserialize otherwise false</returns>
        public bool DeSerialize(string f_filePath)
        {
            Stream stream = null;
            // The current references are kept so they can be put back if reading fails before the
            // shared state has been restored.
            ApplicationVariables objPrevAppVariables = m_appVariables;
            Hashtable objPrevMessageOffsetHash = m_masterMessageOffsetHash;
            Hashtable objPrevAttachmentOffsetHash = m_masterAttachmentOffsetHash;
            try
            {
                BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                // A null, empty or missing path returns false with nothing changed.
                if (string.IsNullOrEmpty(f_filePath))
                {
                    return false;
                }
                if (!File.Exists(f_filePath))
                {
                    return false;
                }
                // The fields are cleared first. The catch block treats a null m_appVariables as
                // the sign that the fourth read never finished, and then restores the three saved
                // references.
                m_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;
                stream = File.Open(f_filePath, FileMode.Open);
                // Read order must match Serialize: GUID, message offsets, attachment offsets,
                // shared state. The catch block does not put the GUID back, so a failure after
                // this line keeps the GUID read from the file.
                m_ReaderGuid = (Guid)objBinaryFormatter.Deserialize(stream);
                m_masterMessageOffsetHash = (Hashtable)objBinaryFormatter.Deserialize(stream);
                m_masterAttachmentOffsetHash = (Hashtable)objBinaryFormatter.Deserialize(stream);
                m_appVariables = (ApplicationVariables)objBinaryFormatter.Deserialize(stream);
                // The saved state may carry a set stop flag from a session that was stopped.
                // Clearing it lets the restored reader process items again.
                raiseStopEvent(false);
                // For an advanced scan with recorded leaf pages, the database at DBPath is
                // reopened through LeafNodeDictionaryCollection. If that file is gone the step is
                // skipped and true is still returned.
                if (m_appVariables.m_bIsAdvanceScan && m_appVariables.m_hshLeafPages.Count > 0 && File.Exists(m_appVariables.DBPath))
                {
                    LeafNodeDictionaryCollection<IntX, int>.createDBConnetion(m_appVariables);
                }
                return true;
            }
            catch (Exception exp)
            {
                // Only a failure before m_appVariables was read back triggers the restore. A
                // failure while reopening the database keeps the newly read state, yet still
                // returns false.
                if (m_appVariables == null)
                {
                    m_appVariables = objPrevAppVariables;
                    m_masterMessageOffsetHash = objPrevMessageOffsetHash;
                    m_masterAttachmentOffsetHash = objPrevAttachmentOffsetHash;
                }
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        #region COMMON INTERFACE FUNCTIONS
        /// <summary>
        /// Get the all mailbox objects of the selected account and raise the get mailbox event.
        /// </summary>
        /// <returns>return uinit with number of mailbox exist in the selected account</returns>
        public uint GetAllMailBoxes()
        {
            // Counts only mailboxes actually raised. With no eGetMailbox subscriber nothing is
            // raised and the result is 0.
            uint uiCountOfMailBox = 0;
            try
            {
                // A public-store scan has only the EDBPublicFolder at key 0, raised with
                // m_isPublicStore set. A private scan raises one mailbox per hshMailbox entry, in
                // the table's key order, and here no name is skipped, unlike
                // readPrivateStoreMailbox.
                if (m_appVariables.isPublicFolderScan)
                {
                    EDBPublicFolder objVar = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                    if (objVar != null)
                    {
                        if (eGetMailbox != null)
                        {
                            // The MailboxID carries the reader GUID and the store id.
                            // GetAllFolders later reads the id part back as the key of the mailbox
                            // to walk.
                            TORTEZA.SysMessagingItems.Mailbox objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new MailboxID(m_ReaderGuid.ToString(), objVar.strPublicFolderId), objVar.Name);
                            objMailbox.m_isPublicStore = true;
                            eGetMailbox(objMailbox);
                            uiCountOfMailBox++;
                        }
                    }
                }
                else
                {
                    foreach (string key in m_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox objVar = (EdbMailbox)m_appVariables.hshMailbox[key];
                        if (eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new MailboxID(m_ReaderGuid.ToString(), objVar.strMailBoxId), objVar.strMailBoxName);
                            eGetMailbox(objMailbox);
                            uiCountOfMailBox++;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception ends the walk, but mailboxes raised before it are still counted.
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return uiCountOfMailBox;
        }

        /// <summary>
        /// Get the all folder objects of the provided mailbox id and raise the get folder event.
        /// </summary>
        /// <param name="p_objMailBoxId">mailbox id of any mailbox item which is retrieved from get get mailbox event</param>
        /// <returns>return uinit with number of folders exist in the selected mailbox id</returns>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            // The count comes from m_uiRaisedFolderCount, which raiseFolderEvent raises only when
            // an eGetFolder handler exists, so the result is 0 without a subscriber.
            uint uiCountOfFolder = 0;
            try
            {
                m_uiRaisedFolderCount = 0;
                // The deserialize-call flag suppresses mailbox events. For a private store it
                // walks only the mailbox whose key equals the given id; for a public store the id
                // is not used and both public roots are walked. Advanced reading is off, so no
                // messages are read here.
                readMailboxFolders(m_appVariables.isPublicFolderScan, false, true, p_objMailBoxId.m_strMailboxID);
                uiCountOfFolder = m_uiRaisedFolderCount;

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return uiCountOfFolder;
        }

        /// <summary>
        /// Get the attachment object by providing attachment id.
        /// </summary>
        /// <param name="p_attachmentID">object contain attachment id to get details</param>
        /// <returns>return the attachment found for the provided attachment id</returns>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(AttachmentID p_attachmentID)
        {
            // Returns null when the id, its mailbox id or the offset entry is missing, when a stop
            // is pending, or when any step throws.
            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
            string attachmentId = string.Empty;
            string mailboxId = string.Empty;
            try
            {
                if (p_attachmentID != null)
                {
                    attachmentId = p_attachmentID.m_strAttachmentID;
                    mailboxId = p_attachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (!string.IsNullOrEmpty(attachmentId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        // The key is the attachment id followed directly by the mailbox id, the
                        // same concatenation the attachment raisers use when storing. For example,
                        // "A12" and "MB7" give the key "A12MB7".
                        object offObj = this.m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID + mailboxId];
                        if (offObj != null)
                        {
                            // Chooses the reload path from the upper-cased runtime type name of
                            // the stored offset: AttachmentOffset for ordinary attachments,
                            // EdbMessageOffset for embedded messages. Any other type reloads
                            // nothing.
                            switch (offObj.GetType().Name.ToUpper())
                            {
                                case "ATTACHMENTOFFSET":
                                    AttachmentOffset objAttOffSet = offObj as AttachmentOffset;
                                    if (objAttOffSet != null)
                                    {
                                        if (m_appVariables.isStopEventRaised)
                                            return objAttachment;
                                        // Ordinary attachment: reloaded with the attachment id and
                                        // table name saved inside the offset, not with the id
                                        // passed in. A false result leaves null.
                                        if (false == EdbAttachment.GetAttachment_2013(objAttOffSet.m_attachmentId, mailboxId, false, objAttOffSet.m_TableName, out objAttachment, m_appVariables))
                                            objAttachment = null;
                                    }
                                    break;
                                case "EDBMESSAGEOFFSET":
                                    EdbMessageOffset objMsgOffset = offObj as EdbMessageOffset;
                                    if (objMsgOffset != null)
                                    {
                                        // Embedded message: a stored table name of "Msg" is read
                                        // from table "1-23" instead, and any other name is passed
                                        // on unchanged. The bool result is not checked on this
                                        // path.
                                        if (objMsgOffset.m_TableName.Equals("Msg"))
                                            EdbAttachment.GetAttachment_2013(p_attachmentID.m_strAttachmentID, mailboxId, false, "1-23", out objAttachment, m_appVariables);
                                        else
                                            EdbAttachment.GetAttachment_2013(p_attachmentID.m_strAttachmentID, mailboxId, false, objMsgOffset.m_TableName, out objAttachment, m_appVariables);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // The caller's id object is set on the reloaded attachment in place of
                            // whatever id the reload produced.
                            objAttachment.Attachment_ID = p_attachmentID;
                            // An embedded attachment arrives wrapped in an EmailItemWorker, and
                            // the Mail inside replaces the wrapper. checkEmbededAttachment then
                            // unwraps any messages nested in that Mail and rebuilds
                            // m_embededAttachmentOffset for them. The size total it returns is
                            // kept in a local only.
                            if (objAttachment.IsEmbeded)
                            {
                                objAttachment.EmbeddedMessage = ((EmailItemWorker)objAttachment.EmbeddedMessage).m_oMail;
                                Mail objMail = (Mail)objAttachment.EmbeddedMessage;
                                TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = objMail as TORTEZA.SysMessagingItems.GenericMessageItem;
                                int intCntAttSize = checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return objAttachment;
        }

        /// <summary>
        /// Get the attachment object by providing attachment ids and raise the get attachment event.
        /// </summary>
        /// <param name="p_objAttachmentIds">object array contain attachments id to get details</param>
        /// <returns>return uint with number of attachments found off the provided attachment ids</returns>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            uint iCountOfAttachment = 0;
            try
            {
                // With no eGetAttachment subscriber, or a null array, nothing is fetched and 0 is
                // returned.
                if (this.eGetAttachment != null && p_objAttachmentIds != null)
                {
                    if (p_objAttachmentIds.Length > 0)
                    {
                        foreach (AttachmentID objAttachmentID in p_objAttachmentIds)
                        {
                            // A pending stop ends the loop; attachments already raised are still
                            // counted.
                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            if (objAttachmentID != null)
                            {
                                // Per-id try block: a failure on one id is logged and the
                                // remaining ids are still processed.
                                try
                                {
                                    // get attachment
                                    TORTEZA.SysMessagingItems.Attachment objAttachmenttemp = null;
                                    objAttachmenttemp = GetAttachment(objAttachmentID);
                                    // raise event to send back to parant application
                                    if (objAttachmenttemp != null)
                                    {
                                        this.eGetAttachment(objAttachmenttemp);
                                        iCountOfAttachment = iCountOfAttachment + 1;
                                    }
                                    objAttachmenttemp = null;
                                }
                                catch (Exception exp)
                                {
                                    ObjectHolder.m_objLogFile.Error(exp.Message);
                                    ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                // An outer failure returns 0 even if some attachments were already raised.
                return 0;
            }
            return iCountOfAttachment;
        }

        /// <summary>
        /// Rebuilds one journal item from its id, and order matters. First the id is marked in the
        /// static EdbJounal.m_hshJournalMap as to be recovered as an object. Then the pages are
        /// reloaded from the offset in m_masterMessageOffsetHash, if one exists. Only then does the
        /// folder's GetGenericMessage build the item and return its offset and attachment-offset
        /// list. Embedded attachments are resolved before attachment events, because those events
        /// read the table checkEmbededAttachment rebuilds.
        /// </summary>
        private TORTEZA.SysMessagingItems.JournalItem readJournal(JournalID p_objJournalId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.JournalItem objJournal = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            ArrayList attachOffsetList = null;
            try
            {
                // GetParams is optional; without it no attachment filter is applied.
                if (p_oGetParams != null)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objJournalId != null)
                {
                    messageId = p_objJournalId.strJournalID;
                    folderId = p_objJournalId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    // A pending stop returns null before any pages are read.
                    if (m_appVariables.isStopEventRaised)
                        return objJournal;
                    // All three id parts must be present; otherwise null is returned.
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        // The journal map is static, so every instance shares it, and this write
                        // happens outside the lock taken below.
                        EdbJounal.m_hshJournalMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            // The bool result is not checked; GetGenericMessage still runs when
                            // the reload fails.
                            getMessageFromOffset(msgOffset, messageId);
                        }

                        // findFolder resolves the folder in the private or public tables according
                        // to the current scan kind. If it returns null, no item is built and null
                        // is returned.
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            // GetGenericMessage runs under lock_hshMessageMap, the same lock
                            // readMail and the other readers take, so item builds through these
                            // paths do not overlap.
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                // A fresh MsgParam is used for each call. msgOffset and
                                // attachOffsetList come back through ref and feed the attachment
                                // step below.
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }

                        // check and parse embedded attachments
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        if (objFolder != null && attachOffsetList != null)
                        {
                            // Attachment ids are rewritten to full AttachmentIDs typed
                            // IPM_JOURNAL, and each attachment is raised through eGetAttachment
                            // before the journal itself is returned.
                            raiseAttachmentEventObj(objGenericMessageItem, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_JOURNAL, objAttachFilter);
                        }
                        // The caller's id object is set on the item, and FolderPath is copied from
                        // the folder resolved above.
                        objJournal = objGenericMessageItem as JournalItem;
                        objJournal.Journal_ID = p_objJournalId;
                        if (objFolder != null)
                        {
                            objJournal.FolderPath = objFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objJournal;
        }

        /// <summary>
        /// Same rebuild sequence as readJournal, using the static EdbNote.f_hshNoteMap and IPM_NOTE
        /// attachment ids.
        /// </summary>
        private TORTEZA.SysMessagingItems.NoteItem readNote(NoteID p_objNoteId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.NoteItem objNote = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            ArrayList attachOffsetList = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objNoteId != null)
                {
                    messageId = p_objNoteId.strNoteID;
                    folderId = p_objNoteId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                        return objNote;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        EdbNote.f_hshNoteMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                            }
                        }
                        // check and parse embedded attachments
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        if (objFolder != null && attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(objGenericMessageItem, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_NOTE, objAttachFilter);
                        }
                        objNote = objGenericMessageItem as NoteItem;
                        objNote.Note_ID = p_objNoteId;
                        if (objFolder != null)
                        {
                            objNote.FolderPath = objFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objNote;
        }

        /// <summary>
        /// Same rebuild sequence as readJournal, using EdbTask.m_hshTaskMap and IPM_TASK attachment
        /// ids. After the item is built, an optional email filter can still drop it.
        /// </summary>
        private TORTEZA.SysMessagingItems.TaskItem readTask(TaskID p_objTaskId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.TaskItem objTask = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            ArrayList attachOffsetList = null;
            try
            {
                if (p_objTaskId != null)
                {
                    if (p_oGetParams != null)
                    {
                        objAttachFilter = p_oGetParams.AttachFilter;
                    }
                    messageId = p_objTaskId.strTaskID;
                    folderId = p_objTaskId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        // Here the stop check comes after the id check, so ids with a missing part
                        // return null with or without a stop.
                        if (m_appVariables.isStopEventRaised)
                            return objTask;
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        EdbTask.m_hshTaskMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }

                        // When the caller's ObjectFilter has bIsEmailFilter set, applyFilter
                        // decides through b_emailFound whether the task passes. A rejected task
                        // returns null before any of its attachments are raised. If applyFilter
                        // throws, the error is logged and the task is kept.
                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool b_emailFound = false;
                                    SysReader2CommanMethods objMethodApplier = null;
                                    try
                                    {
                                        objMethodApplier = new SysReader2CommanMethods();
                                        objMethodApplier.applyFilter(ref b_emailFound, p_oGetParams, objGenericMessageItem, MailItemType.TORTEZA_TASK);
                                        if (!b_emailFound)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        ObjectHolder.m_objLogFile.Error(exp.Message + "[GetMail:ApplyFilter]");
                                        ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                                    }
                                    finally
                                    {
                                        objMethodApplier = null;
                                    }
                                }
                            }
                        }

                        // check and parse embedded attachments
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        if (objFolder != null && attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(objGenericMessageItem, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_TASK, objAttachFilter);
                        }
                        objTask = objGenericMessageItem as TaskItem;
                        objTask.Task_ID = p_objTaskId;
                        if (objFolder != null)
                        {
                            objTask.FolderPath = objFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objTask;
        }

        /// <summary>
        /// Rebuilds one appointment like readJournal, using EdbCalendar.m_hshCalendarMap. It then
        /// filters the appointment, fills recurrence and time-zone data, raises its attachments as
        /// IPM_APPOINTMENT, and in COPY mode writes an .ics file to the destination folder.
        /// </summary>
        private TORTEZA.SysMessagingItems.AppointmentItem readCalendar(AppointmentID p_objCalendarId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.AppointmentItem objCalendar = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objCalendarId != null)
                {
                    messageId = p_objCalendarId.strCalendarID;
                    folderId = p_objCalendarId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                        return objCalendar;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        EdbCalendar.m_hshCalendarMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }
                        // Same filter rule as readTask, checked as an appointment item: a rejected
                        // item returns null, and a filter exception is logged and the item kept.
                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool b_emailFound = false;
                                    SysReader2CommanMethods objMethodApplier = null;
                                    try
                                    {
                                        objMethodApplier = new SysReader2CommanMethods();
                                        objMethodApplier.applyFilter(ref b_emailFound, p_oGetParams, objGenericMessageItem, MailItemType.TORTEZA_APPOINTMENTITEM);
                                        if (!b_emailFound)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        ObjectHolder.m_objLogFile.Error(exp.Message + "[GetMail:ApplyFilter]");
                                        ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                                    }
                                }
                            }
                        }
                        // check and parse embedded attachments
                        SysReader2CommanMethods objMethodApplier1 = null;
                        if (objMethodApplier1 == null)
                            objMethodApplier1 = new SysReader2CommanMethods();
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        objCalendar = objGenericMessageItem as AppointmentItem;
                        // A non-null RecurrenceState marks the appointment as recurring before
                        // setRecuurence is applied. setTimeZone runs for every appointment.
                        if (objCalendar != null && objCalendar.RecurrenceState != null)
                        {
                            objCalendar.IsRecurring = true;
                            objMethodApplier1.setRecuurence(objCalendar);
                        }
                        if (objCalendar != null)
                            objMethodApplier1.setTimeZone(ref objCalendar);
                        // Attachments are raised after recurrence and time-zone handling, from the
                        // same appointment object.
                        if (objFolder != null && attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(objCalendar, p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_APPOINTMENT, objAttachFilter);
                        }
                        if (objCalendar != null)
                        {
                            objCalendar.Appointment_ID = p_objCalendarId;
                        }
                        if (objFolder != null)
                        {
                            objCalendar.FolderPath = objFolder.FolderPath;
                        }
                        //
                        // if mode type is copy then only create elements
                        //
                        if (p_oGetParams != null)
                        {
                            if (objCalendar != null)
                            {
                                // EnumMode is boxed and compared with Mode.COPY through Equals.
                                // Only COPY writes an .ics file, and a call with null GetParams
                                // writes none.
                                if (((object)p_oGetParams.EnumMode).Equals(Mode.COPY))
                                {
                                    objMethodApplier1 = new SysReader2CommanMethods();
                                    objMethodApplier1.CreateIcsFile(ref objCalendar, m_strDestFolderPath);
                                    objMethodApplier1 = null;
                                }
                            }
                        }
                        objMethodApplier1 = null;
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objCalendar;
        }

        /// <summary>
        /// Same rebuild sequence as readJournal, using EdbContact.m_hshContactMap and IPM_CONTACT
        /// attachment ids. The folder path is stored in the item's FoldePath member.
        /// </summary>
        private TORTEZA.SysMessagingItems.ContactItem readContact(ContactID p_objContactId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.ContactItem objContact = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null)
                {
                    messageId = p_objContactId.strContactID;
                    folderId = p_objContactId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                        return objContact;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        EdbContact.m_hshContactMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }
                        // check and parse embedded attachments
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        if (objFolder != null && attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(objGenericMessageItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_CONTACT, objAttachFilter);
                        }
                        objContact = objGenericMessageItem as ContactItem;
                        objContact.Contact_ID = p_objContactId;
                        if (objFolder != null)
                        {
                            objContact.FoldePath = objFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objContact;
        }

        /// <summary>
        /// Rebuilds one mail item and, when asked, writes it out as an .eml file. Unlike the other
        /// readers, it marks the id in the instance's m_hshMessageMap under lock_hshMessageMap
        /// rather than in a static map. It also stamps the folder type from the folder's container
        /// class into the caller's MailID.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail readMail(MailID p_objMailId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.Mail objMail = null;
            string emlFilePath = string.Empty;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            try
            {
                if (p_objMailId != null)
                {
                    if (p_oGetParams != null)
                    {
                        objAttachFilter = p_oGetParams.AttachFilter;
                    }
                    messageId = p_objMailId.m_strMailID;
                    folderId = p_objMailId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                        return objMail;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            // The recovery mark is written under the same lock that guards
                            // GetGenericMessage below.
                            m_appVariables.m_hshMessageMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }
                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool b_emailFound = false;
                                    SysReader2CommanMethods objMethodApplier = null;
                                    try
                                    {
                                        objMethodApplier = new SysReader2CommanMethods();
                                        objMethodApplier.applyFilter(ref b_emailFound, p_oGetParams, objGenericMessageItem, MailItemType.TORTEZA_MAIL);
                                        if (!b_emailFound)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        ObjectHolder.m_objLogFile.Error(exp.Message + "[GetMail:ApplyFilter]");
                                        ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                                    }
                                    finally
                                    {
                                        objMethodApplier = null;
                                    }
                                }
                            }
                        }
                        // The file name joins the destination, the reader GUID and the message id.
                        // For example, destination "C:\out" and message "4711" give
                        // "C:\out\<guid>_4711.eml".
                        emlFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid.ToString() + "_" + messageId + ".eml";
                        if (m_appVariables.isStopEventRaised)
                            return objMail;
                        // The folder's container class sets the numeric folder type on the
                        // caller's FolderID; any class not listed maps to FOLDER. The same mapping
                        // appears in readFoldersForAdvanceScan, raiseFolderEvent and
                        // SetFolderTypeInFolderID.
                        switch (objFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CALENDAR;
                                break;
                            case "IPF.Contact":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CONTACT;
                                break;
                            case "IPF.Journal":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_NOTE;
                                break;
                            case "IPF.Task":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_TASK;
                                break;
                            case "IPF.Note":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_MAIL;
                                break;
                            default:
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.FOLDER;
                                break;
                        }
                        // check and parse embedded attachments

                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        // Mail uses raiseAttachmentEvent. Its ids carry no item type, and it
                        // applies the filter to every attachment, contact photos included.
                        if (attachOffsetList != null)
                        {
                            raiseAttachmentEvent(ref objGenericMessageItem, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, objAttachFilter);
                        }

                        // create eml file only if processing event is copy
                        if (File.Exists(emlFilePath) == false)
                        {
                            bool bIsCreateEmlFile = false;
                            if (p_oGetParams == null)
                            {
                                bIsCreateEmlFile = true;
                            }
                            if (p_oGetParams != null)
                            {
                                if (((object)p_oGetParams.EnumMode).Equals(Mode.COPY))
                                {
                                    bIsCreateEmlFile = true;
                                }
                            }
                            if (bIsCreateEmlFile)
                            {
                                Mail emailItem = objGenericMessageItem as Mail;
                                MailManipulator objEmlConverter = new MailManipulator();
                                if (emailItem != null)
                                {
                                    objEmlConverter.convertEmailItemToEml(ref emailItem, emlFilePath, m_strDestFolderPath);
                                }
                            }
                        }

                        // m_strEMLFilePath is set even when no file was written for this call.
                        objMail = objGenericMessageItem as Mail;
                        objMail.m_objMailID = p_objMailId;
                        objMail.m_strEMLFilePath = emlFilePath;
                        objMail.m_strFolderPath = objFolder.FolderPath;
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                emlFilePath = null;
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objMail;
        }

        /// <summary>
        /// Get the mail object by providing mail id and raise the get mail event.
        /// </summary>
        /// <param name="p_objMailId">object contain mail id to get details</param>
        /// <returns></returns>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {

            TORTEZA.SysMessagingItems.Mail objMail = null;
            // Passes no GetParams, so no filter is applied and an .eml file is written if it does
            // not exist yet.
            objMail = readMail(p_objMailId, null);
            return objMail;
        }

        /// <summary>
        /// Get the mail objects of the provided mail ids and raise the get mail event for each found mail.
        /// </summary>
        /// <param name="p_objMailId">object array contain mail ids to get details</param>
        /// <returns>return uint with number of mail found of the provided object array</returns>
        public uint GetMailList(MailID[] p_objMailId)
        {
            // Fetches each id with GetMail and raises eGetMail for each result. The count covers
            // only raised mails, so it is 0 without a subscriber.
            uint iCountMail = 0;
            try
            {
                if (p_objMailId != null)
                {
                    if (p_objMailId.Length > 0)
                    {
                        foreach (MailID p_objMailID in p_objMailId)
                        {
                            try
                            {
                                if (p_objMailID != null)
                                {
                                    // get mails
                                    Mail objMailtemp = GetMail(p_objMailID);
                                    // The stop check comes after the fetch, so a mail read while
                                    // the stop was being raised is dropped without an event.
                                    if (m_appVariables.isStopEventRaised)
                                        break;
                                    // check for not null 
                                    if (objMailtemp != null)
                                    {
                                        // raise event to send back to parant application
                                        if (this.eGetMail != null)
                                        {
                                            eGetMail(objMailtemp);
                                            iCountMail = iCountMail + 1;
                                        }
                                    }
                                }
                            }
                            catch (Exception exp)
                            {
                                // The per-id catch keeps one bad id from ending the batch.
                                ObjectHolder.m_objLogFile.Error(exp.Message);
                                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                return 0;
            }
            return iCountMail;
        }

        /// <summary>
        /// Shared by both GetFolderItems overloads. It resolves the folder, gets its items through
        /// getFolder, then raises eFolderItemsCompletion with the folder id and the count. The
        /// count is 0 for a null id or an unknown folder, and the event is still raised in those
        /// cases.
        /// </summary>
        private uint processFolderItems(FolderID p_objFolderIds, GetParams p_oGetparams)
        {
            EdbFolder objEdbFolder = null;
            uint uiFolderItemsCnt = 0;

            ClsFolderCompletion objFolderCmplt = new ClsFolderCompletion();
            try
            {
                if (p_objFolderIds != null)
                {
                    objEdbFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);
                    if (objEdbFolder != null)
                    {
                        // getFolder takes the folder wrapped in a ThreadParams, the same wrapper
                        // readFolderMessages expects.
                        ThreadParams objThreadParams = new ThreadParams(objEdbFolder);
                        uiFolderItemsCnt = this.getFolder(objThreadParams,p_oGetparams);
                    }
                }
                objFolderCmplt.m_objFolderID = p_objFolderIds;
                objFolderCmplt.m_uiFolderItemsCnt = uiFolderItemsCnt;
                if (this.eFolderItemsCompletion != null)
                    this.eFolderItemsCompletion(objFolderCmplt);
                GC.Collect();
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                // After a failure 0 is returned, and the completion event is skipped if the
                // failure came before it.
                return 0;
            }
            return uiFolderItemsCnt;
        }

        /// <summary>
        /// Get all the message objects of the provided folder ids and raise the get mail event for each found mail.
        /// </summary>
        /// <param name="p_objFolderIds">folder id  to get details</param>
        /// <returns>return uint with number of mail found of the provided folder id</returns>
        public uint GetFolderItems(FolderID p_objFolderIds)
        {
            uint uiFolderItemsCnt = 0;
            try
            {
                // Passes null GetParams down. For folders whose items are already tabled, mails
                // then go through GetMail and are written as .eml files if absent.
                uiFolderItemsCnt = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                return 0;
            }
            return uiFolderItemsCnt;
        }

        /// <summary>
        /// Find folder from master folder hashtable based on folder id and mailbox id and create edbfolder object and return it.
        /// </summary>
        /// <param name="p_mailboxID">mailbox guid</param>
        /// <param name="p_folderID">folder guid</param>
        /// <returns>returns EdbFolder object</returns>
        private EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            // A public scan looks only at the first entry of hshEDBPublicFolder and ignores the
            // mailbox id. A private scan looks up the mailbox by id, then the folder by id. A
            // missing entry yields null, and any exception is logged and also yields null.
            EdbFolder objEdbFolder = null;
            try
            {
                if (this.m_appVariables.isPublicFolderScan)
                {
                    foreach (DictionaryEntry objEntry in this.m_appVariables.hshEDBPublicFolder)
                    {
                        EDBPublicFolder objVar = (EDBPublicFolder)objEntry.Value;
                        objEdbFolder = (EdbFolder)objVar.PublicFolders[p_folderID];
                        break;
                    }
                }
                else
                {
                    EdbMailbox objEdbMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[p_mailboxID];
                    objEdbFolder = (EdbFolder)objEdbMailbox.MailBoxFolders[p_folderID];
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return objEdbFolder;
        }

        /// <summary>
        /// Turns the folder's pre-tabled rows into TaskIDs, using the first column as the item id,
        /// and fetches them in one GetTaskList batch that raises eventTaskFound for each. A stop
        /// while the ids are being collected returns 0 without fetching anything.
        /// </summary>
        private uint processMsgTask(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId, GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            TaskID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                // The array is sized to the row count before the loop and filled in row order.
                mailids = new TaskID[p_messagesFound.Rows.Count];
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, msgItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                iMailboxContentCount = GetTaskList(p_oGetParams, mailids);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Same as processMsgTask, but builds JournalIDs and fetches them through GetJournalList.
        /// </summary>
        private uint processMsgJournal(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId,  GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            JournalID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                mailids = new JournalID[p_messagesFound.Rows.Count];
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, msgItems[0].ToString());

                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                iMailboxContentCount = GetJournalList(p_oGetParams, mailids);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Same as processMsgTask, but builds NoteIDs and fetches them through GetNoteList.
        /// </summary>
        private uint processMsgStickyNote(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId, GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            NoteID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                mailids = new NoteID[p_messagesFound.Rows.Count];
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, msgItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                iMailboxContentCount = GetNoteList(p_oGetParams, mailids);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Same as processMsgTask, but builds AppointmentIDs and fetches them through
        /// GetCalendarList.
        /// </summary>
        private uint processMsgCalendar(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId, GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            AppointmentID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                mailids = new AppointmentID[p_messagesFound.Rows.Count];
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, msgItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                iMailboxContentCount = GetCalendarList(p_oGetParams, mailids);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Same as processMsgTask, but builds ContactIDs and fetches them through GetContactList.
        /// </summary>
        private uint processMsgContact(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId, GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            ContactID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                mailids = new ContactID[p_messagesFound.Rows.Count];
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, msgItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                iMailboxContentCount = GetContactList(p_oGetParams, mailids);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Like processMsgTask, but for mail. With GetParams the mails go through
        /// GetMailList(GetParams, ...); without it they go through GetMailList(MailID[]), where
        /// readMail writes .eml files by default.
        /// </summary>
        private uint processMsgMail(DataTable p_messagesFound, string p_sMailboxId, String p_sFolderId, GetParams p_oGetParams)
        {
            uint iMailboxContentCount = 0;
            MailID[] mailids = null;
            object[] msgItems = null;
            int i = 0;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                mailids = new MailID[p_messagesFound.Rows.Count];               
                foreach (DataRow result in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    msgItems = null;
                    msgItems = result.ItemArray;
                    mailids[i++] = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId,  msgItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return iMailboxContentCount;
                if (p_oGetParams != null)
                {
                    iMailboxContentCount = GetMailList(p_oGetParams, mailids);
                }
                else
                {
                    iMailboxContentCount = GetMailList(mailids);
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                mailids = null;
                msgItems = null;
            }
            return iMailboxContentCount;
        }

        /// <summary>
        /// Get the folder items for the given EDB folder object.
        /// </summary>
        /// <param name="p_threadData">EdbFolder object with 'object' of data type</param>
        private uint getFolder(object p_threadData, GetParams p_oGetParams)
        {
            // Takes one of two paths. If the folder already has item rows in m_dtabItems, ids are
            // rebuilt from those rows and each item is fetched by id. Otherwise the folder is read
            // through readFolderMessages, which raises events straight from the rows it gets.
            ThreadParams objThreadData = (ThreadParams)p_threadData;
            EdbFolder objParentFolder = objThreadData.edbFolder;
            uint iItemCount = 0;
            try
            {
                if (objParentFolder != null)
                {
                    if (m_appVariables.isStopEventRaised)
                        return iItemCount;
                    if ((objParentFolder.m_dtabItems != null) && (objParentFolder.m_dtabItems.Rows.Count > 0))
                    {
                        // The container class picks the item kind, and the matching flag of the
                        // scan object must also be set; with no scan object nothing is processed.
                        // Any class not listed falls through with a count of 0.
                        if (!string.IsNullOrEmpty(objParentFolder.strContainerClass))
                        {
                            switch (objParentFolder.strContainerClass)
                            {
                                case "IPF.Note":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bMail)
                                        break;
                                    iItemCount = processMsgMail(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Appointment":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bCalendar)
                                        break;
                                    iItemCount = processMsgCalendar(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Contact":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bContact)
                                        break;
                                    iItemCount = processMsgContact(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.StickyNote":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bNote)
                                        break;
                                    iItemCount = processMsgStickyNote(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Journal":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bJournal)
                                        break;
                                    iItemCount = processMsgJournal(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Task":
                                    if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bTask)
                                        break;
                                    iItemCount = processMsgTask(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID,  p_oGetParams);
                                    break;
                            }
                        }
                        else
                        {
                            // A folder with no container class is treated as a mail folder,
                            // provided mail is selected.
                            if (this.m_appVariables.m_oScanObject != null)
                            {
                                if (this.m_appVariables.m_oScanObject.m_bMail)
                                {
                                    iItemCount = processMsgMail(objParentFolder.m_dtabItems, objParentFolder.strMailboxId, objParentFolder.strFolderID, p_oGetParams);
                                }
                            }
                        }
                    }
                    else
                    {
                        //
                        // if mode type is copy then only create elements
                        //
                        if (p_oGetParams != null)
                        {
                            // For COPY mode the shared m_generateEmlFile flag is switched on. This
                            // class only ever sets it to true, so it stays on for later folders of
                            // the same instance.
                            if (((object)p_oGetParams.EnumMode).Equals(Mode.COPY))
                            {
                                m_appVariables.m_generateEmlFile = true;
                            }
                        }
                        // read folder messages and fill arraylist
                        ThreadParams objThreadParams = new ThreadParams(objParentFolder);
                        iItemCount = readFolderMessages(objThreadParams);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return iItemCount;
        }

        /// <summary>
        /// get message from pages from the offest provided
        /// </summary>
        /// <param name="p_edbMsgOffset"></param>
        /// <returns>returns true if the message was read</returns>
        private bool getMessageFromOffset(EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            // Maps the offset's table name to a table index through m_hshTabNameMap, then to the
            // EdbTable in m_hshEDBTable, and asks that table to reload the message pages. A fresh
            // MsgParam is attached first, so each reload starts from new parameters. An unknown
            // table name throws inside the try and gives false.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return false;
                int iTableLocation = (int)m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable objEdbTable = (EdbTable)m_appVariables.m_hshEDBTable[iTableLocation];
                MsgParam objParam = new MsgParam();
                objEdbTable.m_objParam = objParam;
                if (objEdbTable != null)
                {
                    return objEdbTable.getMessageFromOffset(p_edbMsgOffset);
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return false;
        }
        #endregion COMMON INTERFACE FUNCTIONS

        #region Reader2 INTERFACE FUNCTIONS
        /// <summary>
        /// Get sub type of the reader
        /// </summary>
        /// <returns>returns string, indicating reader sub type (file format sub type)</returns>
        public string GetReaderSubType()
        {
            return "2013";
        }

        /// <summary>
        /// Get reader guid
        /// </summary>
        /// <returns>guid of reader related to scan process</returns>
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }
        /// <summary>
        /// Scan selected edb file
        /// </summary>
        /// <param name="p_objScanParams">scan parameters</param>
        /// <returns>true if successful false otherwise</returns>
        public bool Scan(ScanParams p_objScanParams)
        {
            bool blnResult = false;
            SysReader2CommanMethods objMethodApplier = null;
            scanObject objScanObject = null;

            try
            {
                // A destination folder is required even for a scan that writes no files; without
                // one the scan does not start.
                if (string.IsNullOrEmpty(this.m_strDestFolderPath))
                {
                    return false;
                }
                // The scan always uses the path held in m_strEdbPath, copying it over the shared
                // one.
                this.m_appVariables.m_strEdbPath = this.m_strEdbPath;
                // The thread count is only stored in the shared state here; this class starts no
                // threads itself.
                m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;
                objMethodApplier = new SysReader2CommanMethods();
                objScanObject = new scanObject();
                // The attachment filter is reset for each scan, so a scan without GetParams runs
                // unfiltered even after a filtered one.
                m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null)
                {
                    m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }
                // Builds, from the caller's list, the scan object that selects which item kinds
                // are processed. getFolder and readFolderMessages skip any kind whose flag is off.
                objMethodApplier.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref objScanObject);
                this.m_appVariables.m_oScanObject = objScanObject;
                objMethodApplier = null;
                //
                // if mode type is copy then only create elements               
                //
                if (((object)p_objScanParams.m_objMode).Equals(Mode.COPY))
                {
                    m_appVariables.m_generateEmlFile = true;
                }
                if (p_objScanParams.m_objScanType == ScanType.ADVANCED)
                {
                    this.m_appVariables.m_bIsAdvanceScan = true;
                    // Removing the handler before adding it keeps a single subscription even when
                    // Scan runs several times on the same instance.
                    this.m_objHelper.updateScanStatus -= new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    this.m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    // Only a successful helper pass leads to the folder walk; otherwise the scan
                    // returns false.
                    if (this.m_objHelper.ProcessAdvanceScan())
                    {
                        ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");
                        blnResult = true;
                        // In this walk, folder events and item events interleave, because each
                        // folder's messages are read right after its folder event.
                        this.readMailboxFolders(this.m_appVariables.isPublicFolderScan, true, false, null);
                        if ((object)this.eGetPercentage != null)
                        {
                            this.eGetPercentage(100);
                        }
                        GC.Collect();
                    }
                    else
                    {
                        blnResult = false;
                    }
                }
                else
                {
                    //
                    // read msysobjects
                    //
                    EdbTable f_MsysObjects = new EdbTable(this.m_appVariables);
                    // The steps after this read look tables up by name in m_hshTabNameMap and by
                    // index in m_hshEDBTable.
                    f_MsysObjects.m_strTableName = "MSysObjects";
                    f_MsysObjects.m_i32RootPgNo = 4;
                    f_MsysObjects.ReadTable(true);
                    if ((object)this.eGetPercentage != null)
                    {
                        this.eGetPercentage(40);
                    }

                    // A database without a table named Mailbox is treated as a public-folder
                    // store; one that has it is treated as a private mailbox store.
                    if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox") == false)
                    {
                        this.m_appVariables.isPublicFolderScan = true;
                    }
                    else
                    {
                        this.m_appVariables.isPublicFolderScan = false;
                    }
                    if (this.m_appVariables.isPublicFolderScan)
                    {
                        // The public store object goes into hshEDBPublicFolder under key 0, the
                        // key GetAllMailBoxes, readMailboxFolders and getTotalFolderCount read.
                        EDBPublicFolder objEDBPublicFolder = new EDBPublicFolder(this.m_appVariables);
                        this.m_appVariables.hshEDBPublicFolder[0] = objEDBPublicFolder;
                    }
                    if (!this.m_appVariables.isPublicFolderScan)
                    {
                        //
                        // read mailboxes
                        //
                        int iTableNumber;
                        // The Mailbox table is read only if its index is also present in
                        // m_hshEDBTable. The size of hshMailbox afterwards is only logged; an
                        // empty store still continues.
                        if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        {
                            iTableNumber = (int)this.m_appVariables.m_hshTabNameMap["Mailbox"];

                            if (this.m_appVariables.m_hshEDBTable.ContainsKey(iTableNumber))
                            {
                                EdbTable objTable = (EdbTable)this.m_appVariables.m_hshEDBTable[iTableNumber];
                                objTable.ReadTable(true);
                            }
                        }
                        else
                        {
                            throw new EdbException(0xE0000033u, "Could find Mailbox repository");
                        }

                        if (this.m_appVariables.hshMailbox.Count == 0)
                        {
                            ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else
                        {
                            ObjectHolder.m_objLogFile.Info("Mailboxes " + this.m_appVariables.hshMailbox.Count.ToString());
                        }
                    }
                    if ((object)this.eGetPercentage != null)
                    {
                        this.eGetPercentage(60);
                    }
                    // Private store: each mailbox has its own folder table named "Folder_" plus
                    // the mailbox id, e.g. "Folder_12" for id "12". A table missing from either
                    // map is skipped.
                    if (this.m_appVariables.hshMailbox.Count != 0)
                    {


                        //
                        // read folders of mailboxes
                        //
                        EdbMailbox objEdbMailbox;
                        string strTableName;
                        int iTableLocation;
                        foreach (string strMailboxId in this.m_appVariables.hshMailbox.Keys)
                        {
                            objEdbMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[strMailboxId];
                            strTableName = "Folder_" + objEdbMailbox.strMailBoxId;
                            if (this.m_appVariables.m_hshTabNameMap.ContainsKey(strTableName))
                            {
                                iTableLocation = (int)this.m_appVariables.m_hshTabNameMap[strTableName];
                                if (this.m_appVariables.m_hshEDBTable.ContainsKey(iTableLocation))
                                {
                                    EdbTable objTable = (EdbTable)this.m_appVariables.m_hshEDBTable[iTableLocation];
                                    objTable.ReadTable(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Public store: the single "Folders" table is read. Without it the scan
                        // fails with an EdbException.
                        if (this.m_appVariables.isPublicFolderScan)
                        {
                            if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Folders"))
                            {
                                int iTableLocation = (int)this.m_appVariables.m_hshTabNameMap["Folders"];
                                if (this.m_appVariables.m_hshEDBTable.ContainsKey(iTableLocation))
                                {
                                    EdbTable objTable = (EdbTable)this.m_appVariables.m_hshEDBTable[iTableLocation];
                                    objTable.ReadTable(true);
                                }
                            }
                            else
                            {
                                throw new EdbException(0xE0000065u, "Could find Folder repository");
                            }
                        }
                    }
                    // Raises mailbox and folder events for the whole tree without reading any
                    // messages; items are fetched later through GetFolderItems.
                    this.readMailboxFolders(this.m_appVariables.isPublicFolderScan, false, false, null);
                    if ((object)this.eGetPercentage != null)
                    {
                        this.eGetPercentage(100);
                    }
                    blnResult = true;
                }
            }
            catch (Exception exp)
            {
                // Any exception, including the EdbExceptions above, makes Scan return false after
                // logging. Events already raised are not taken back.
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// This method is to get the folders of the mailboxes or the public store.
        /// </summary>
        /// <param name="p_isPublicStore">determines whether the mail store to be scanned is Public or Private</param>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, string p_mailboxKey)
        {
            EDBPublicFolder objVar = null;
            TORTEZA.SysMessagingItems.Mailbox objMailbox = null;
            EdbFolder objEdbFolder = null;
            EdbFolder objRootFolder = null;
            try
            {
                // A pending stop returns before any event is raised.
                if (m_appVariables.isStopEventRaised)
                    return;
                // An advanced scan counts all folders first, so per-folder progress has a
                // denominator.
                if (p_isAdvanceScan)
                {
                    this.getTotalFolderCount(p_isPublicStore);
                }
                // see if public store folders have to be scanned
                if (p_isPublicStore)
                {
                    // Public store: the store is raised as a mailbox, except for GetAllFolders
                    // calls. Then the two roots are walked, the one logged as IPM first and the
                    // one logged as NON_IPM second. A missing first root ends the walk with no
                    // folder raised; a missing second root ends it after the first tree.
                    try
                    {
                        objVar = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        if (objVar != null)
                        {
                            if (m_appVariables.isStopEventRaised)
                                return;
                            if (!p_isDeserializeCall && eGetMailbox != null)
                            {
                                objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new MailboxID(m_ReaderGuid.ToString(), objVar.strPublicFolderId), objVar.Name);
                                objMailbox.m_isPublicStore = true;
                                eGetMailbox(objMailbox);
                            }
                            // check for roots
                            if (!(objVar.PublicFolders.Contains("0100000000000006")))
                            {
                                ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }

                            objEdbFolder = (EdbFolder)objVar.PublicFolders["0100000000000006"];
                            // Root paths take the form \\Store\Folder: the literal gives two
                            // backslashes, then the store name, a backslash and the folder name.
                            // For store "Public" and folder "Top" this is "\\Public\Top". Children
                            // append "\Name" in addSubNodesForPublicFolders.
                            objEdbFolder.FolderPath = "\\\\" + objVar.Name + "\\" + objEdbFolder.strFolderName;
                            // The store id is passed as both mailbox id and parent id, so the
                            // roots appear as direct children of the store.
                            this.raiseFolderEvent(objEdbFolder, objVar.strPublicFolderId, objVar.Name, objVar.strPublicFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(objEdbFolder);
                            }
                            this.addSubNodesForPublicFolders(objEdbFolder.FolderPath, ref objEdbFolder.alistSubFolderIds, objEdbFolder.strFolderID, ref objVar, p_isAdvanceScan);

                            if (!(objVar.PublicFolders.Contains("0100000000000009")))
                            {
                                ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }
                            objRootFolder = (EdbFolder)objVar.PublicFolders["0100000000000009"];
                            objRootFolder.FolderPath = "\\\\" + objVar.Name + "\\" + objRootFolder.strFolderName;
                            this.raiseFolderEvent(objRootFolder, objVar.strPublicFolderId, objVar.Name, objVar.strPublicFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(objRootFolder);
                            }
                            this.addSubNodesForPublicFolders(objRootFolder.FolderPath, ref objRootFolder.alistSubFolderIds, objRootFolder.strFolderID, ref objVar, p_isAdvanceScan);
                        }
                    }
                    catch (Exception exp)
                    {
                        ObjectHolder.m_objLogFile.Error(exp.Message);
                        ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                    }

                }
                else // Read mailbox & mailboxId exists
                {
                    // Private store: a scan walks every mailbox, while a GetAllFolders call walks
                    // only the given key.
                    if (!p_isDeserializeCall)
                    {
                        foreach (string key in m_appVariables.hshMailbox.Keys)
                        {
                            readPrivateStoreMailbox(key, p_isAdvanceScan, p_isDeserializeCall);
                        }
                    }
                    else
                    {
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                objVar = null;
                objMailbox = null;
                objEdbFolder = null;
                objRootFolder = null;
            }
        }

        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            try
            {
                string strMailboxName;
                EdbMailbox objEdbMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[key];
                if (m_appVariables.isStopEventRaised)
                    return;
                TORTEZA.SysMessagingItems.Mailbox objMailbox;
                // Names containing "/o" (which includes "/ou") are not raised as mailboxes, and
                // their folders are not walked either. The mailbox event is also skipped for
                // GetAllFolders calls.
                if (!p_isDeserializeCall && eGetMailbox != null && !objEdbMailbox.strMailBoxName.Contains("/o") && !objEdbMailbox.strMailBoxName.Contains("/ou"))
                {
                    objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new MailboxID(m_ReaderGuid.ToString(), objEdbMailbox.strMailBoxId), objEdbMailbox.strMailBoxName);
                    eGetMailbox(objMailbox);
                }

                // If the name contains a NUL anywhere, its last character is dropped. Then
                // "Mailbox -" is removed and surrounding spaces trimmed, so "Mailbox - Sales\0"
                // becomes "Sales". The cleaned name is used only in folder paths; folder events
                // still carry the raw name.
                if (objEdbMailbox.strMailBoxName.Contains("\0"))
                {
                    strMailboxName = objEdbMailbox.strMailBoxName.Remove(objEdbMailbox.strMailBoxName.Length - 1);
                }
                else
                {
                    strMailboxName = objEdbMailbox.strMailBoxName;
                }
                strMailboxName = strMailboxName.Replace("Mailbox -", "");
                strMailboxName = strMailboxName.Trim();

                // Only the top-level folder ids listed on the mailbox are walked here. An id not
                // found in MailBoxFolders gives null and is skipped.
                if (!strMailboxName.Contains("/o") && !strMailboxName.Contains("/ou") && objEdbMailbox.alistSubFolderIds.Count != 0)
                {
                    for (int iLoop = 0; iLoop < objEdbMailbox.alistSubFolderIds.Count; iLoop++)
                    {
                        // retrieve folder using id
                        EdbFolder objEdbFolder = (EdbFolder)objEdbMailbox.MailBoxFolders[objEdbMailbox.alistSubFolderIds[iLoop].ToString()];
                        if (objEdbFolder != null)
                        {
                            // raise EOfolder event
                            objEdbFolder.FolderPath = "\\\\" + strMailboxName + "\\" + objEdbFolder.strFolderName;
                            // The mailbox id doubles as the parent id of top-level folders.
                            this.raiseFolderEvent(objEdbFolder, objEdbMailbox.strMailBoxId, objEdbMailbox.strMailBoxName, objEdbMailbox.strMailBoxId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(objEdbFolder);
                            }
                            this.addSubNodes(objEdbFolder.FolderPath, ref objEdbFolder.alistSubFolderIds, strMailboxName, objEdbFolder.strFolderID, ref objEdbMailbox, p_isAdvanceScan);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// This method gets the total folder count of the mailboxes or the public store.
        /// </summary>       
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            try
            {
                // Public store: both roots must exist, or nothing is counted. Each root counts
                // one, and the counting overload adds its descendants.
                if (p_isPublicStore)
                {
                    try
                    {
                        EDBPublicFolder objVar = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        if (objVar != null)
                        {
                            if (!(objVar.PublicFolders.Contains("0100000000000006")))
                            {
                                return;
                            }
                            else if (!(objVar.PublicFolders.Contains("0100000000000009")))
                            {
                                return;
                            }

                            EdbFolder objEdbFolder = (EdbFolder)objVar.PublicFolders["0100000000000006"];
                            EdbFolder objRootFolder = (EdbFolder)objVar.PublicFolders["0100000000000009"];
                            this.m_totalFoldersInEDB++;
                            this.m_totalFoldersInEDB++;
                            this.addSubNodesForPublicFolders(ref objEdbFolder.alistSubFolderIds, ref objVar);
                            this.addSubNodesForPublicFolders(ref objRootFolder.alistSubFolderIds, ref objVar);
                        }
                    }
                    catch (Exception)
                    {
                        //ignore continue
                    }
                }
                else // Read mailbox & mailboxId exists
                {
                    // Private store: each top-level folder counts one plus its descendants. An
                    // exception in one mailbox is ignored and counting moves on to the next
                    // mailbox; a pending stop ends the count early.
                    foreach (string jey in m_appVariables.hshMailbox.Keys)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;
                        EdbMailbox objEdbMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[jey];
                        try
                        {
                            if (objEdbMailbox.alistSubFolderIds.Count != 0)
                            {
                                for (int iLoop = 0; iLoop < objEdbMailbox.alistSubFolderIds.Count; iLoop++)
                                {
                                    // retrieve folder using id
                                    EdbFolder objEdbFolder = (EdbFolder)objEdbMailbox.MailBoxFolders[objEdbMailbox.alistSubFolderIds[iLoop].ToString()];
                                    if (objEdbFolder != null)
                                    {
                                        this.m_totalFoldersInEDB++;
                                        this.addSubNodes(ref objEdbFolder.alistSubFolderIds, ref objEdbMailbox);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // ignore and continue
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore continue
            }
        }

        /// <summary>
        /// Count the folders of the public mail store below the given folder ids
        /// </summary>
        /// <param name="p_alistSubNodeIds">list of folder ids of the selected parent/root folder</param>
        /// <param name="p_objMailbox">public folder store object</param>
        public void addSubNodesForPublicFolders(ref ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            // Depth-first count: each listed id found in PublicFolders adds one, then its own
            // sub-ids are counted. A failure on one id is ignored and the loop moves on to the
            // next id.
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder objEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (objEdbFolder != null)
                        {
                            this.m_totalFoldersInEDB++;
                            if (objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodesForPublicFolders(ref objEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //ignore continue
                }
            }
        }

        /// <summary>
        /// Count the folders of the private mail store below the given folder ids
        /// </summary>
        /// <param name="p_alistSubNodeIds">list of folder ids of the selected parent/root folder</param>
        /// <param name="p_objMailbox">edbmailbox object</param>
        public void addSubNodes(ref ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            // Same count over a mailbox's folder map, but the try wraps the whole loop. An
            // exception therefore stops counting the rest of this list, while the caller's own
            // loop carries on.
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder objEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (objEdbFolder != null)
                        {
                            this.m_totalFoldersInEDB++;
                            if (objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodes(ref objEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore continue
            }
        }

        /// <summary>
        /// Add folder information of the public mail store
        /// </summary>
        /// <param name="p_currentFolderPath">path of the parent folder</param>
        /// <param name="p_alistSubNodeIds">list of folder ids of the selected parent/root folder</param>
        /// <param name="p_parentFolderId">parent folder identifier</param>
        /// <param name="p_objMailbox">public folder store object</param>
        /// <param name="p_isAdvanceScan">true for advanced scan</param>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            // Pre-order walk: each folder gets its path and its event before its children are
            // visited, and in advanced mode its messages are read before the children too. Paths
            // grow one level per call, e.g. \\Store\Top, then \\Store\Top\Sub. A failure on one
            // child is logged and its siblings are still visited.
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder objEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (objEdbFolder != null)
                        {
                            objEdbFolder.FolderPath = p_currentFolderPath + "\\" + objEdbFolder.strFolderName;
                            // raise EOfolder event
                            this.raiseFolderEvent(objEdbFolder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(objEdbFolder);
                            }
                            if (objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodesForPublicFolders(objEdbFolder.FolderPath, ref objEdbFolder.alistSubFolderIds, objEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }

                        }
                    }
                }
                catch (Exception exp)
                {
                    ObjectHolder.m_objLogFile.Error(exp.Message);
                    ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Add folder information of the private mail store for the selected mailbox
        /// </summary>
        /// <param name="p_currentFolderPath">path of the parent folder</param>
        /// <param name="p_alistSubNodeIds">list of folder ids of the selected parent/root folder</param>
        /// <param name="mailBoxName">name of the selecetd mailbox</param>
        /// <param name="p_parentFolderId">parent folder identifier</param>
        /// <param name="p_objMailbox">edbmailbox object</param>
        /// <param name="p_isAdvanceScan">true for advanced scan</param>
        public void addSubNodes(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            // Private-store form of the same pre-order walk. Here the try wraps the loop, so one
            // failure ends the walk of the remaining siblings at that level.
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder objEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (objEdbFolder != null)
                        {
                            // raise EOfolder event
                            objEdbFolder.FolderPath = p_currentFolderPath + "\\" + objEdbFolder.strFolderName;
                            this.raiseFolderEvent(objEdbFolder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(objEdbFolder);
                            }
                            if (objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodes(objEdbFolder.FolderPath, ref objEdbFolder.alistSubFolderIds, mailBoxName, objEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// This method is used to read folder container class for advanced scan.
        /// </summary>
        /// <param name="p_edbFolder">edb folder item</param>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            // Reads all of a folder's messages, raising an event per item. It then raises
            // eFolderItemsCompletion with the folder id, item count and folder type, and finally
            // reports progress.
            ThreadParams objThreadParams = null;
            uint iItemCount = 0;
            try
            {
                if (p_edbFolder != null)
                {
                    try
                    {
                        objThreadParams = new ThreadParams(p_edbFolder);
                        iItemCount = this.readFolderMessages(objThreadParams);
                        ClsFolderCompletion objFolderCmplt = new ClsFolderCompletion();
                        // The completion's folder id is rebuilt from the reader GUID and the
                        // folder's own mailbox and folder ids.
                        objFolderCmplt.m_objFolderID = new FolderID(m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                        objFolderCmplt.m_uiFolderItemsCnt = iItemCount;
                        FolderID objFolderIDTmp = objFolderCmplt.m_objFolderID as TORTEZA.SysMessagingItems.FolderID;
                        switch (p_edbFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CALENDAR;
                                break;
                            case "IPF.Contact":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CONTACT;
                                break;
                            case "IPF.Journal":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_NOTE;
                                break;
                            case "IPF.Task":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_TASK;
                                break;
                            case "IPF.Note":
                                objFolderIDTmp.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_MAIL;
                                break;
                            default:
                                objFolderIDTmp.m_FolderType = (int)FolderType.FOLDER;
                                break;
                        }
                        if (eFolderItemsCompletion != null)
                            eFolderItemsCompletion(objFolderCmplt);
                        m_currentFolderCountInEDB++;
                        // Progress maps the folder count onto 50 to 100. With 12 folders in total,
                        // the third gives 3*50/12 = 12 by integer division and is reported as 62.
                        // A total of 0 makes the division throw, which is logged after the
                        // completion event was already raised.
                        int iPercentage = (m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB;
                        if (this.eGetPercentage != null)
                        {
                            this.eGetPercentage(50 + iPercentage);
                        }
                    }
                    catch (Exception exp)
                    {
                        ObjectHolder.m_objLogFile.Error(exp.Message);
                        ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                objThreadParams = null;
            }
        }

        /// <summary>
        /// This method is to raise event for each folder found. This event is synchronous event.
        /// Meaning, The occurance of this event stops the looping of the child class and raises the event and  
        /// loops back to the child class after the handling of this event by the caller.
        /// </summary>
        /// <param name="p_edbFolder">EdbFolder object that is to be returned to the user.</param>
        /// <param name="p_mailboxID">mailbox identifier</param>
        /// <param name="p_mailboxName">mailbox name</param>
        /// <param name="p_parentFolderId">parent folder identifier</param>
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId)
        {
            // A Folder is built only when someone listens. The folder type is set both on the
            // Folder and, as an int, on its FolderID, so holders of either object see the kind.
            // m_uiRaisedFolderCount counts only events actually raised, which is what
            // GetAllFolders returns.
            TORTEZA.SysMessagingItems.Folder objFolder = null;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eGetFolder != null)
                {
                    objFolder = new TORTEZA.SysMessagingItems.Folder(new FolderID(m_ReaderGuid.ToString(), p_mailboxID, p_edbFolder.strFolderID), p_mailboxName, p_parentFolderId, p_edbFolder.strFolderName);
                    objFolder.m_folderPath = p_edbFolder.FolderPath;
                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_CALENDAR;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CALENDAR;
                            break;
                        case "IPF.Contact":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_CONTACT;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CONTACT;
                            break;
                        case "IPF.Journal":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_JOURNAL;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_JOURNAL;
                            break;
                        case "IPF.StickyNote":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_NOTE;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_NOTE;
                            break;
                        case "IPF.Task":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_TASK;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_TASK;
                            break;
                        case "IPF.Note":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TORTEZA_MAIL;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_MAIL;
                            break;
                        default:
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.FOLDER;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.FOLDER;
                            break;
                    }
                    this.eGetFolder(objFolder);
                    m_uiRaisedFolderCount++;
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                objFolder = null;
            }
        }
        #endregion Reader2 INTERFACE FUNCTIONS

        #region RECOVERY FUNCTIONS
        /// <summary>
        /// Forwards a folder object to eGetFolder unchanged, with no stop check.
        /// </summary>
        private void f_objFolderTab_eGetFolder(object p_obj)
        {
            try
            {
                if (this.eGetFolder != null)
                {
                    this.eGetFolder(p_obj);
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }

        }

        /// <summary>
        /// Forwards a mailbox object to eGetMailbox unless a stop is pending.
        /// </summary>
        private void f_objMailboxTab_eGetMailbox(object p_obj)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eGetMailbox != null)
                {
                    this.eGetMailbox(p_obj);
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
        }

        /// <summary>
        /// Handler for the helper's updateScanStatus, subscribed by Scan for advanced scans. Any
        /// exception from a progress listener is swallowed so it never reaches the helper.
        /// </summary>
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            try
            {
                if (this.eGetPercentage != null)
                {
                    this.eGetPercentage(p_intPer);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion RECOVERY FUNCTIONS

        #region Private Function
        /// <summary>
        /// Gives the journal a fresh JournalID built from the reader GUID and the mailbox, folder
        /// and message ids, and sets its folder path. It then stamps the folder type from the
        /// container class on that id's FolderID and raises eventJournalFound. Nothing happens
        /// without a listener or while a stop is pending.
        /// </summary>
        private void raiseJournalEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.JournalItem p_JournalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventJournalFound != null)
                {
                    p_JournalItem.Journal_ID = new JournalID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_JournalItem.Journal_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventJournalFound != null)
                    {
                        this.eventJournalFound(p_JournalItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseJournalEvent for notes: a fresh NoteID, folder path and folder type, then
        /// eventNoteFound.
        /// </summary>
        private void raiseNoteEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.NoteItem p_NoteItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventNoteFound != null)
                {
                    p_NoteItem.Note_ID = new NoteID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_NoteItem.Note_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventNoteFound != null)
                    {
                        this.eventNoteFound(p_NoteItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseJournalEvent for tasks, raised through eventTaskFound.
        /// </summary>
        private void raiseTaskEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.TaskItem p_TaskItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventTaskFound != null)
                {
                    p_TaskItem.Task_ID = new TaskID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_TaskItem.Task_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventTaskFound != null)
                    {
                        this.eventTaskFound(p_TaskItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseJournalEvent for appointments, raised through eventCalendarFound.
        /// </summary>
        private void raiseCalendarEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.AppointmentItem p_CalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventCalendarFound != null)
                {
                    p_CalItem.Appointment_ID = new AppointmentID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_CalItem.Appointment_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventCalendarFound != null)
                    {
                        this.eventCalendarFound(p_CalItem);
                    }
                }
            }

            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseJournalEvent for contacts; the path goes into FoldePath and the event is
        /// eventContactFound.
        /// </summary>
        private void raiseContactEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.ContactItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventContactFound != null)
                {
                    p_ContactItem.Contact_ID = new ContactID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_ContactItem.Contact_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventContactFound != null)
                    {
                        this.eventContactFound(p_ContactItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseJournalEvent for distribution lists, using a DistributionListID and
        /// eventDistListFound.
        /// </summary>
        private void raiseDistListEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.DistListItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (this.eventDistListFound != null)
                {
                    p_ContactItem.DistList_ID = new DistributionListID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_ContactItem.DistList_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eventDistListFound != null)
                    {
                        this.eventDistListFound(p_ContactItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Unlike the other raisers, mail is prepared even with no eGetMail listener. When
        /// m_generateEmlFile is on, the .eml file is written without the existence check readMail
        /// makes. Then the MailID, file path and folder path are set on the item.
        /// </summary>
        private void raiseEmailEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.Mail p_emailItem, string p_emlFilePath, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if (p_emailItem != null)
                {
                    if (m_appVariables.m_generateEmlFile)
                    {
                        MailManipulator objEmlConverter = new MailManipulator();
                        if (p_emailItem != null)
                        {
                            objEmlConverter.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, m_strDestFolderPath);
                        }
                    }
                    p_emailItem.m_objMailID = new MailID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID p_objFolderID = ((GenericItemID)p_emailItem.m_objMail_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref p_objFolderID, p_containerClass);
                    if (this.eGetMail != null)
                    {
                        this.eGetMail(p_emailItem);
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Maps container class to folder type: IPF.Appointment to calendar, IPF.Contact to
        /// contact, IPF.Journal to journal, IPF.StickyNote to note, IPF.Task to task, IPF.Note to
        /// mail, and any other non-empty class to FOLDER. A null or empty class leaves the id
        /// unchanged.
        /// </summary>
        private static void SetFolderTypeInFolderID(ref TORTEZA.SysMessagingItems.FolderID p_objFolderID, string p_containerClass)
        {
            try
            {
                if (!string.IsNullOrEmpty(p_containerClass))
                {
                    switch (p_containerClass)
                    {
                        case "IPF.Appointment":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CALENDAR;
                            break;
                        case "IPF.Contact":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_CONTACT;
                            break;
                        case "IPF.Journal":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_JOURNAL;
                            break;
                        case "IPF.StickyNote":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_NOTE;
                            break;
                        case "IPF.Task":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_TASK;
                            break;
                        case "IPF.Note":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TORTEZA_MAIL;
                            break;
                        default:
                            p_objFolderID.m_FolderType = (int)FolderType.FOLDER;
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Read messages of the send folder and raise events
        /// </summary>
        /// <param name="p_threadDataObject">ThreadParams object</param>
        private uint readFolderMessages(object p_threadDataObject)
        {
            // Scan-time path for one folder. It asks the folder for its item table, keeps the rows
            // whose FolderID column equals this folder's id, and hands each row to the process
            // method for the folder's kind. The count covers rows processed successfully, and a
            // pending stop ends the loop with the count so far.
            uint uiItemCount = 0;
            ThreadParams objThreadData = (ThreadParams)p_threadDataObject;
            EdbFolder objParentFolder = objThreadData.edbFolder;
            if (objParentFolder != null)
            {
                if (m_appVariables.isStopEventRaised)
                    return uiItemCount;
                // setup the message includes, to retrieve message info
                DataTable messagesFound = objParentFolder.GetFolderItems();
                // if records returned for the folder
                if (messagesFound != null && messagesFound.Rows != null)
                {
                    // Builds a DataTable.Select filter with single quotes doubled, so an id
                    // containing a quote stays inside the literal: id a'b gives FolderID = 'a''b'.
                    // A null id becomes an empty literal and matches only rows whose FolderID is
                    // an empty string.
                    DataRow[] messageDataRows = messagesFound.Select("FolderID = '" + (objParentFolder.strFolderID ?? string.Empty).Replace("'", "''") + "'");
                    if (messageDataRows != null && messageDataRows.Length > 0)
                    {
                        bool bProcessedMessage = false;
                        // loop through the results
                        foreach (DataRow result in messageDataRows)
                        {
                            bProcessedMessage = false;
                            // Per-row try: a failing row is logged and the next row is processed.
                            try
                            {
                                // stop if stop requested
                                if (m_appVariables.isStopEventRaised)
                                    break;
                                object[] ItemArray = result.ItemArray;
                                // Rows whose first column, the item id, is null or empty are
                                // skipped.
                                if (ItemArray[0] != null && !string.IsNullOrEmpty(ItemArray[0].ToString()))
                                {
                                    // Kind selection mirrors getFolder: the container class plus
                                    // the scan-object flag decide, and an empty class counts as
                                    // mail.
                                    if (!string.IsNullOrEmpty(objParentFolder.strContainerClass))
                                    {
                                        switch (objParentFolder.strContainerClass)
                                        {
                                            case "IPF.Note":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bMail)
                                                    break;
                                                bProcessedMessage = processMail(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                            case "IPF.Appointment":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bCalendar)
                                                    break;
                                                bProcessedMessage = processCalendar(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                            case "IPF.Contact":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bContact)
                                                    break;
                                                bProcessedMessage = processContact(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                            case "IPF.StickyNote":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bNote)
                                                    break;
                                                bProcessedMessage = processStickyNote(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                            case "IPF.Journal":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bJournal)
                                                    break;
                                                bProcessedMessage = processJournal(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                            case "IPF.Task":
                                                if (this.m_appVariables.m_oScanObject == null || !this.m_appVariables.m_oScanObject.m_bTask)
                                                    break;
                                                bProcessedMessage = processTask(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        if (this.m_appVariables.m_oScanObject != null)
                                        {
                                            if (this.m_appVariables.m_oScanObject.m_bMail)
                                            {

                                                bProcessedMessage = processMail(objParentFolder, ItemArray);
                                                if (bProcessedMessage)
                                                {
                                                    uiItemCount = uiItemCount + 1;
                                                }
                                            }
                                        }
                                    }
                                }
                                ItemArray = null;
                            }
                            catch (Exception exp)
                            {
                                ObjectHolder.m_objLogFile.Error(exp.Message);
                                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            return uiItemCount;
        }

        #region Journal
        /// <summary>
        /// Builds the journal from its row through the folder's GetJournal, which also returns its
        /// page offset and attachment offsets. Embedded attachments, attachment events
        /// (IPM_JOURNAL, scan filter) and the item event follow in that order, with stop checks
        /// before and after the attachment step. Returns true only when the item event step was
        /// reached.
        /// </summary>
        private bool processJournal(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool blnResult = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                if (p_edbFolder.GetJournal(p_itemArray, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // check and parse embedded attachments
                    if (objGenericMessageItem != null)
                    {
                        checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                    }
                    if (attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.IPM_JOURNAL, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericMessageItem, edbMessageOffset);

                    return true;
                }

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // return false if call was not successful
            return blnResult;
        }
        #endregion Journal
        #region StickyNote
        /// <summary>
        /// Same sequence as processJournal, using GetNote and IPM_NOTE attachment ids.
        /// </summary>
        private bool processStickyNote(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool blnResult = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                if (p_edbFolder.GetNote(p_itemArray, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // check and parse embedded attachments
                    if (objGenericMessageItem != null)
                    {
                        checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                    }
                    if (attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.IPM_NOTE, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericMessageItem, edbMessageOffset);

                    return true;
                }

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // return false if call was not successful
            return blnResult;
        }
        #endregion StickyNote
        #region Task
        /// <summary>
        /// Same sequence as processJournal, using GetTask and IPM_TASK attachment ids.
        /// </summary>
        private bool processTask(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool blnResult = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                if (p_edbFolder.GetTask(p_itemArray, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // check and parse embedded attachments
                    if (objGenericMessageItem != null)
                    {
                        checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                    }
                    if (attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.IPM_TASK, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericMessageItem, edbMessageOffset);

                    return true;
                }

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // return false if call was not successful
            return blnResult;
        }
        #endregion Task
        #region Calendar
        /// <summary>
        /// Same sequence as processJournal, using GetCalendar and IPM_APPOINTMENT ids, with a date
        /// check first and .ics output when file writing is on.
        /// </summary>
        private bool processCalendar(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool blnResult = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                // call function to process calendar item
                if (p_edbFolder.GetCalendar(p_itemArray, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    TORTEZA.SysMessagingItems.AppointmentItem objApptItem = (objGenericMessageItem as TORTEZA.SysMessagingItems.AppointmentItem);
                    if (objApptItem != null)
                    {
                        // Appointments whose start or end year is 1 or 9999, the years of
                        // DateTime.MinValue and DateTime.MaxValue, return true and so are counted.
                        // They are not raised, and no page offset is recorded for them.
                        if ((objApptItem.Start.Year == 1) || (objApptItem.End.Year == 1) || (objApptItem.End.Year == 9999) || (objApptItem.Start.Year == 9999))
                        {
                            return true;
                        }
                    }
                    // check and parse embedded attachments
                    if (objGenericMessageItem != null)
                    {
                        checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                    }
                    //
                    // if mode type is copy then only create elements
                    //
                    if (m_appVariables.m_generateEmlFile)
                    {
                        //
                        //CREATE ICS FILES
                        //
                        if (objApptItem != null)
                        {
                            // With file output on, the .ics file is written before the attachments
                            // are raised.
                            SysReader2CommanMethods methdoToApplyFilter = new SysReader2CommanMethods();
                            methdoToApplyFilter.CreateIcsFile(ref objApptItem, m_strDestFolderPath);
                            methdoToApplyFilter = null;
                        }
                    }

                    if (attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.IPM_APPOINTMENT, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // raise event
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericMessageItem, edbMessageOffset);

                    return true;
                }

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // return false if call was not successful
            return blnResult;
        }
        #endregion Calendar
        #region Contact
        private bool processContact(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool blnResult = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                if (p_edbFolder.GetContact(p_itemArray, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // check and parse embedded attachments
                    if (objGenericMessageItem != null)
                    {
                        checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                    }
                    if (attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.IPM_CONTACT, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericMessageItem, edbMessageOffset);

                    return true;
                }

            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // return false if call was not successful
            return blnResult;
        }
        #endregion Contact
        #region Mail
        /// <summary>
        /// Builds the mail from its row through GetMessageAsObject. An .eml path is computed only
        /// when file output is on; otherwise an empty path reaches raiseEmailEvent, which writes
        /// nothing in that case. Returns false when no item was built, when a stop is raised, or on
        /// error.
        /// </summary>
        private bool processMail(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            string emlFilePath = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset edbMessageOffset = null;
            System.Collections.ArrayList attachOffsetList = null;
            try
            {
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out objGenericMessageItem, out edbMessageOffset, out attachOffsetList))
                {
                    if (objGenericMessageItem != null)
                    {
                        if (m_appVariables.m_generateEmlFile)
                        {
                            // Same naming scheme as readMail: destination, backslash, reader GUID,
                            // underscore, message id, ".eml".
                            emlFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid.ToString() + "_" + p_itemArray[0].ToString() + ".eml";
                        }
                        if (m_appVariables.isStopEventRaised)
                            return false;

                        // check and parse embedded attachments
                        if (objGenericMessageItem != null)
                        {
                            checkEmbededAttachment(ref objGenericMessageItem, p_edbFolder.strMailboxId);
                        }
                        if (attachOffsetList != null)
                        {
                            raiseAttachmentEvent(ref objGenericMessageItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, m_AttachFilter);
                        }
                        if (m_appVariables.isStopEventRaised)
                            return false;
                        raiseGenericMsgEvent(p_edbFolder, p_itemArray, emlFilePath, objGenericMessageItem, edbMessageOffset);
                        return true;
                    }

                    return false;
                }
                return false;
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
                return false;
            }
        }
        #endregion Mail

        /// <summary>
        /// Dispatches on the exact runtime type name, upper-cased, so only the listed type names
        /// raise an event; any other type raises nothing but still has its offset recorded.
        /// Distribution lists share the contact case and go to raiseDistListEvent when the item is
        /// not a ContactItem.
        /// </summary>
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray, string f_emlFilePath, TORTEZA.SysMessagingItems.GenericMessageItem f_genericMessageItem, EdbMessageOffset f_edbMessageOffset)
        {
            try
            {
                switch (f_genericMessageItem.GetType().ToString().ToUpper())
                {
                    case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        Mail f_emailItem = f_genericMessageItem as Mail;
                        if (f_emailItem != null)
                        {
                            raiseEmailEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), f_emailItem, f_emlFilePath, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        TORTEZA.SysMessagingItems.AppointmentItem objCalendarItem = f_genericMessageItem as TORTEZA.SysMessagingItems.AppointmentItem;
                        raiseCalendarEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objCalendarItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                        TORTEZA.SysMessagingItems.ContactItem objContactItem = f_genericMessageItem as TORTEZA.SysMessagingItems.ContactItem;
                        TORTEZA.SysMessagingItems.DistListItem objDistListItem = f_genericMessageItem as TORTEZA.SysMessagingItems.DistListItem;
                        if (objContactItem != null)
                        {
                            raiseContactEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objContactItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        else if (objDistListItem != null)
                        {
                            raiseDistListEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objDistListItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        TORTEZA.SysMessagingItems.TaskItem objTaskItem = f_genericMessageItem as TORTEZA.SysMessagingItems.TaskItem;
                        raiseTaskEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objTaskItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        TORTEZA.SysMessagingItems.JournalItem objJournalItem = f_genericMessageItem as TORTEZA.SysMessagingItems.JournalItem;
                        raiseJournalEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objJournalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        TORTEZA.SysMessagingItems.NoteItem objNoteItem = f_genericMessageItem as TORTEZA.SysMessagingItems.NoteItem;
                        raiseNoteEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), objNoteItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                }
                // The offset is stored after the event, keyed by the row's first column, and
                // replaces any earlier offset for that id. This is the entry the read* methods and
                // Serialize use. A null item throws at GetType above, so it is logged and no
                // offset is stored.
                m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Recursively sums attachment sizes and unwraps embedded messages. An embedded attachment
        /// stores its EdbMessageOffset in m_embededAttachmentOffset under attachment id plus
        /// mailbox id, has its EmailItemWorker replaced by the inner Mail, and adds that Mail's
        /// Size plus the sizes inside it. Any other attachment adds its byte length. A 100-byte
        /// file plus an embedded mail of Size 500 holding a 50-byte file gives 650.
        /// </summary>
        private int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize, string p_mailBoxId)
        {
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_oGenericItem.Attachments.Count; i++)
                    {
                        TORTEZA.SysMessagingItems.Attachment objAttachment = (Attachment)p_oGenericItem.Attachments[i];
                        if (objAttachment != null)
                        {
                            if (objAttachment.IsEmbeded == true)
                            {
                                this.m_embededAttachmentOffset[objAttachment.Attachment_ID.m_strAttachmentID + p_mailBoxId] = ((EmailItemWorker)objAttachment.EmbeddedMessage).m_edbMessageOffset;
                                objAttachment.EmbeddedMessage = (Mail)((EmailItemWorker)objAttachment.EmbeddedMessage).m_oMail;
                                Mail objMail = (Mail)objAttachment.EmbeddedMessage;
                                p_attachmentSize = p_attachmentSize + objMail.Size;
                                p_attachmentSize = processEmbededAttachment(objMail, p_attachmentSize, p_mailBoxId);
                            }
                            else if (objAttachment.AsArray != null)
                            {
                                p_attachmentSize = p_attachmentSize + objAttachment.AsArray.Length;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            // On an exception the running total so far is returned, and attachments after the
            // failing one are not visited.
            return p_attachmentSize;
        }

        private int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem, string p_mailBoxId)
        {
            // call function to process embedded attachment
            int iCntAttSize = 0;
            try
            {
                // Starts a new table for every message, so this call must come before that
                // message's attachment events, which copy embedded offsets out of it.
                this.m_embededAttachmentOffset = new Hashtable();
                iCntAttSize = processEmbededAttachment(p_oGenericMsgItem, iCntAttSize, p_mailBoxId);
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return iCntAttSize;
        }

        /// <summary>
        /// Completes and raises each attachment of a mail, then registers the offsets of its
        /// ordinary attachments so GetAttachment can reload them later by the same key.
        /// </summary>
        private void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                // embedded attachment return are mail
                if (p_genericItem.Attachments != null)
                {
                    for (int j = 0; j < p_genericItem.Attachments.Count; j++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;
                        // For an embedded message, the offset collected by checkEmbededAttachment
                        // is copied into the master table, keyed by the attachment's original id
                        // plus mailbox id. This must happen before the id is replaced below. An
                        // existing entry is kept.
                        if (((Attachment)p_genericItem.Attachments[j]).IsEmbeded == true)
                        {
                            TORTEZA.SysMessagingItems.Mail p_emailItem = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).EmbeddedMessage;
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId))
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId] = this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId];
                            }
                        }
                        // The short attachment id is wrapped in a full AttachmentID with reader
                        // GUID, mailbox, folder and message. The original id is kept inside, so
                        // GetAttachment can rebuild the same key.
                        string strOriginalAttchID = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Attachment_ID = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, strOriginalAttchID);
                        // Embedded messages are labelled .eml. Other attachments get FileSize from
                        // their byte array, measured before any filtering clears it.
                        if (((Attachment)p_genericItem.Attachments[j]).IsEmbeded == true)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).AsArray.Length;
                        }
                        // Filtering clears an attachment's bytes but still raises it. ExcludeAll
                        // clears every attachment; ExcludeSpecific clears those whose extension
                        // occurs, ignoring case, within ExtToExclude, e.g. ".EXE" against
                        // ".exe;.bat".
                        if (p_oAttachFilter != null)
                        {
                            if (p_oAttachFilter.ExcludeAll)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific && !string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Extension))
                            {
                                if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).Extension.ToLower()))
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]).AsArray = null;
                                }
                            }
                        }
                        // raise attachment event for embedded/normal attachments
                        if (eGetAttachment != null)
                        {
                            eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[j]);
                        }
                    }
                }
                // Offsets of ordinary attachments are registered after all events, one key per
                // attachment id plus mailbox id, keeping the first entry. A pending stop ends this
                // registration early.
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset attOffset in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;
                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(attOffset.m_attachmentId + p_mailBoxId))
                        {
                            this.m_masterAttachmentOffsetHash[attOffset.m_attachmentId + p_mailBoxId] = attOffset;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same as raiseAttachmentEvent for non-mail items, except that the new AttachmentID also
        /// carries the item type and contact photos are never filtered.
        /// </summary>
        private void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, IPMClassType p_objType, AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                // embedded attachment return are mail
                if (p_GenericItem.Attachments != null)
                {
                    for (int j = 0; j < p_GenericItem.Attachments.Count; j++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;
                        if (((Attachment)p_GenericItem.Attachments[j]).IsEmbeded == true)
                        {
                            TORTEZA.SysMessagingItems.Mail p_emailItem = (TORTEZA.SysMessagingItems.Mail)((Attachment)p_GenericItem.Attachments[j]).EmbeddedMessage;
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey(((Attachment)p_GenericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId))
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId] = this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Attachment_ID.m_strAttachmentID + p_mailBoxId];
                            }
                        }
                        string strOriginalAttchID = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Attachment_ID = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, strOriginalAttchID, p_objType);
                        if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).IsEmbeded == true)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).AsArray.Length;
                        }
                        // Contact photo attachments skip the filter, so their bytes always reach
                        // the listener.
                        if (p_oAttachFilter != null && !((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).AttachmentContactPhoto)
                        {
                            if (p_oAttachFilter.ExcludeAll)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific && !string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Extension))
                            {
                                if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).Extension.ToLower()))
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]).AsArray = null;
                                }
                            }
                        }
                        // raise attachment event for embedded/normal attachments
                        if (eGetAttachment != null)
                        {
                            eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[j]);
                        }
                    }
                }
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset attOffset in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;
                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(attOffset.m_attachmentId + p_mailBoxId))
                        {
                            this.m_masterAttachmentOffsetHash[attOffset.m_attachmentId + p_mailBoxId] = attOffset;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }

        public bool StopProcess()
        {
            // Sets the shared stop flag. The loops in this class check it and return early, so a
            // running scan or fetch stops at its next check, not at once. Always returns true.
            raiseStopEvent(true);
            return true;
        }

        public void Reset()
        {
            // Clears the stop flag so the same instance can scan or fetch again.
            raiseStopEvent(false);
        }

        internal void raiseStopEvent(bool p_raiseEvent)
        {
            try
            {
                // The flag lives in m_appVariables, so any object holding the same
                // ApplicationVariables sees it. DeSerialize clears it after loading.
                m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Item events for the non-mail kinds, raised by the scan-time raisers and by the Get*List
        /// batch methods.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;

        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            JournalItem objJournal = null;
            try
            {
                // Public wrapper over readJournal; any exception that escapes is swallowed and
                // null returned. The GetNote, GetTask, GetContact, GetCalendar and GetMail
                // wrappers below follow the same pattern.
                objJournal = readJournal(p_objJournalID, p_objGetParams);
            }
            catch
            {
            }
            return objJournal;
        }

        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            NoteItem objNote = null;
            try
            {
                objNote = readNote(p_objNoteID, p_objGetParams);
            }
            catch
            {
            }
            return objNote;
        }

        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            TaskItem objTask = null;
            try
            {
                objTask = readTask(p_objTaskID, p_objGetParams);
            }
            catch
            {
            }
            return objTask;
        }

        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            ContactItem objContact = null;
            try
            {
                objContact = readContact(p_objContactID, p_objGetParams);
            }
            catch
            {
            }
            return objContact;
        }

        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            AppointmentItem objCalendar = null;
            try
            {
                objCalendar = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch
            {
            }
            return objCalendar;
        }

        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            Mail objMail = null;
            try
            {
                objMail = readMail(p_objMailId, p_objGetParams);
            }
            catch
            {
            }
            return objMail;
        }

        /// <summary>
        /// Get the contact objects of the provided contact ids and raise the contact found event for each found contact.
        /// </summary>
        /// <param name="p_objContactIDs">object array contain contact ids to get details</param>
        /// <returns></returns>
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            // Reads each id with readContact and raises eventContactFound for each non-null
            // result. The count covers only raised items, so it is 0 without a listener. The loop
            // has no stop check of its own, but readContact returns null once a stop is pending. A
            // null array ends in the empty catch with 0.
            uint uiCountOfContact = 0;
            ContactItem objContact = null;
            try
            {
                foreach (ContactID p_objContactID in p_objContactIDs)
                {
                    objContact = readContact(p_objContactID, p_objGetParams);
                    if (objContact != null)
                    {
                        if (this.eventContactFound != null)
                        {
                            this.eventContactFound(objContact);
                            uiCountOfContact = uiCountOfContact + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return uiCountOfContact;
        }

        /// <summary>
        /// Get the calendar objects of the provided calendar ids and raise the calendar found event for each found calendar.
        /// </summary>
        /// <param name="p_objCalendarIDs">object array contain calendar ids to get details</param>
        /// <returns></returns>
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            // Same batch pattern as GetContactList, using readCalendar and eventCalendarFound;
            // filtered-out appointments come back null and are not counted.
            uint uiCountOfCalendar = 0;
            AppointmentItem objCalendar = null;
            try
            {
                foreach (AppointmentID p_objCalendarID in p_objCalendarIDs)
                {
                    objCalendar = readCalendar(p_objCalendarID, p_objGetParams);
                    if (objCalendar != null)
                    {
                        if (this.eventCalendarFound != null)
                        {
                            this.eventCalendarFound(objCalendar);
                            uiCountOfCalendar = uiCountOfCalendar + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return uiCountOfCalendar;
        }

        /// <summary>
        /// Get the note objects of the provided note ids and raise the note found event for each found note.
        /// </summary>
        /// <param name="p_objNotesIDs">object array contain note ids to get details</param>
        /// <returns></returns>
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            // Same batch pattern as GetContactList, using readNote and eventNoteFound.
            uint uiCountOfNote = 0;
            NoteItem objNote = null;
            try
            {
                foreach (NoteID p_objNoteID in p_objNotesIDs)
                {
                    objNote = readNote(p_objNoteID, p_objGetParams);
                    if (objNote != null)
                    {
                        if (this.eventNoteFound != null)
                        {
                            this.eventNoteFound(objNote);
                            uiCountOfNote = uiCountOfNote + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return uiCountOfNote;
        }

        /// <summary>
        /// Get the task objects of the provided task ids and raise the task found event for each found task.
        /// </summary>
        /// <param name="p_objTaskIDs">object array contain task ids to get details</param>
        /// <returns></returns>
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            // Same batch pattern as GetContactList, using readTask and eventTaskFound;
            // filtered-out tasks are not counted.
            uint uiCountOfTask = 0;
            TaskItem objTask = null;
            try
            {
                foreach (TaskID p_objTaskID in p_objTaskIDs)
                {
                    objTask = readTask(p_objTaskID, p_objGetParams);
                    if (objTask != null)
                    {
                        if (this.eventTaskFound != null)
                        {
                            this.eventTaskFound(objTask);
                            uiCountOfTask = uiCountOfTask + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return uiCountOfTask;
        }

        /// <summary>
        /// Get the journal objects of the provided journal ids and raise the journal found event for each found journal.
        /// </summary>
        /// <param name="p_objJournalIDs">object array contain journal ids to get details</param>
        /// <returns></returns>
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            // Same batch pattern as GetContactList, using readJournal and eventJournalFound.
            uint uiCountOfJournal = 0;
            JournalItem objJournal = null;
            try
            {
                foreach (JournalID p_objJournalID in p_objJournalIDs)
                {
                    objJournal = readJournal(p_objJournalID, p_objGetParams);
                    if (objJournal != null)
                    {
                        if (this.eventJournalFound != null)
                        {
                            this.eventJournalFound(objJournal);
                            uiCountOfJournal = uiCountOfJournal + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return uiCountOfJournal;
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            DistListItem objContact = null;
            try
            {
                // Public wrapper over readDistList that swallows any escaping exception and
                // returns null.
                objContact = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch
            {
            }
            return objContact;
        }

        /// <summary>
        /// Same rebuild sequence as readContact, sharing EdbContact.m_hshContactMap and
        /// enmHashMap.CONTACT. Here, though, attachment ids are typed IPM_DISTLIST and the result
        /// must be a DistListItem.
        /// </summary>
        private DistListItem readDistList(DistributionListID p_objContactId, GetParams p_oGetParams)
        {
            DistListItem objContact = null;
            string messageId = string.Empty;
            string folderId = string.Empty;
            string mailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessageItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder objFolder = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null)
                {
                    messageId = p_objContactId.strDistributionListID;
                    folderId = p_objContactId.m_objFolderID.m_strFolderID;
                    mailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                        return objContact;
                    if (!string.IsNullOrEmpty(messageId) && !string.IsNullOrEmpty(folderId) && !string.IsNullOrEmpty(mailboxId))
                    {
                        msgOffset = m_masterMessageOffsetHash[messageId] as EdbMessageOffset;
                        EdbContact.m_hshContactMap[messageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            getMessageFromOffset(msgOffset, messageId);
                        }
                        objFolder = findFolder(mailboxId, folderId);
                        //to trigger the message from edb files
                        if (objFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam objParam = new MsgParam();
                                objFolder.GetGenericMessage(messageId, ref objGenericMessageItem, ref msgOffset, ref attachOffsetList, ref objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }
                        if (objGenericMessageItem == null)
                        {
                            return null;
                        }
                        // check and parse embedded attachments
                        checkEmbededAttachment(ref objGenericMessageItem, mailboxId);
                        if (objFolder != null && attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(objGenericMessageItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.strFolderID, messageId, attachOffsetList, IPMClassType.IPM_DISTLIST, objAttachFilter);
                        }
                        objContact = objGenericMessageItem as DistListItem;
                        objContact.DistList_ID = p_objContactId;
                        if (objFolder != null)
                        {
                            objContact.FolderPath = objFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ObjectHolder.m_objLogFile.Error(exp.Message);
                ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            finally
            {
                messageId = null;
                msgOffset = null;
                objFolder = null;
                objAttachFilter = null;
            }
            return objContact;
        }

        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            uint iCountDist = 0;
            DistListItem objMail = null;
            try
            {
                // Same batch pattern as GetContactList, using readDistList and eventDistListFound.
                foreach (DistributionListID p_objMailID in p_objMailId)
                {
                    objMail = readDistList(p_objMailID, p_objGetParams);
                    if (objMail != null)
                    {
                        if (this.eventDistListFound != null)
                        {
                            this.eventDistListFound(objMail);
                            iCountDist = iCountDist + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return iCountDist;
        }
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            uint iCountMail = 0;
            Mail objMail = null;
            try
            {
                // Batch form used by processMsgMail when GetParams is present. Each mail goes
                // through readMail with the filter, and filtered-out mails come back null and are
                // neither raised nor counted. As in the id-only overload, the stop check follows
                // the fetch.
                foreach (MailID p_objMailID in p_objMailId)
                {
                    objMail = GetMail(p_objGetParams, p_objMailID);
                    if (m_appVariables.isStopEventRaised)
                        break;
                    if (objMail != null)
                    {
                        if (this.eGetMail != null)
                        {
                            this.eGetMail(objMail);
                            iCountMail = iCountMail + 1;
                        }
                    }
                }
            }
            catch
            {
            }
            return iCountMail;
        }

        /// <summary>
        /// Get the all message objects of the provided folder ids and raise the get mail event for each found mail.
        /// </summary>
        /// <param name="p_objGetParams">search filters</param>
        /// <param name="p_objFolderIds">folder id  to get details</param>
        /// <returns></returns>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            uint uiFolderItemsCnt = 0;
            // Same as the id-only overload, but passes the filters on. It has no catch of its own;
            // processFolderItems catches internally.
            uiFolderItemsCnt = processFolderItems(p_objFolderIds, p_objGetParams);
            return uiFolderItemsCnt;
        }
    }
}
