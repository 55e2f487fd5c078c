/*
 * Reads a 2007-format mailbox database and turns its mailboxes, folders, items and attachments
 * into messaging objects, which it hands to subscribers through events or returns by ID. Scan
 * reads the catalog, mailbox and folder tables, or runs the helper's advanced scan, then walks
 * each folder tree depth-first, raising a folder event per node and, in an advanced scan, reading
 * every folder's items as it goes. As items pass through, their storage offsets are recorded in
 * two hash tables keyed by item ID and attachment ID. The ID-based Get methods use those tables to
 * reload single items later, and Serialize and DeSerialize persist them with the shared
 * ApplicationVariables object. A stop flag in that shared object is set by StopProcess, cleared by
 * Reset and DeSerialize, and checked throughout the loops so long reads can end early.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using log4net;
using EdbEngine;
using TORTEZA;
using SysReader2Helper = TORTEZA.SysReader2Helper;
using MessagingHelper = TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader;
namespace PrinoVex.Recovery.Edb
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.Reader.Reader2;
    using PrinoVex.Recovery;

    /// <summary>
    /// The core Edb Class
    /// </summary>
    [Serializable()]
    public class Edb2007 : EdbEngine.IEDBEngine, TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
    {
        
        /// <summary>
        /// Private Application Variables
        /// </summary>
        ApplicationVariables m_appVariables;

        #region Events
        /// <summary>
        /// Each event below is raised only after a null check on its handler. Several counts
        /// returned by this class (mailboxes, folders raised, items in the list methods) go up only
        /// when the matching handler is attached, so with no subscriber those methods return 0 even
        /// when items were found.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        /// <summary>
        /// Raised from raiseEmailEvent for each mail read during a folder scan, and from both
        /// GetMailList overloads for each mail fetched by ID.
        /// </summary>
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Progress values sent during Scan: 40, 60 and 100 on a normal scan. An advanced scan
        /// sends the helper's own values through EdbEngine_UpdateScanStatus, then 50 to 100 while
        /// folders are read, then 100.
        /// </summary>
        public event UpdatePercentage eGetPercentage;
        /// <summary>
        /// Raised once per folder whose items have been read, carrying that folder's ID and the
        /// number of items raised from it, including zero.
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// These item events fire both while a folder is scanned (through the raise…Event methods)
        /// and from the Get…List methods when items are fetched by ID.
        /// </summary>
        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;
        #endregion Events

        /// <summary>
        /// Denominator for advanced-scan progress. getTotalFolderCount adds to it before the folder
        /// pass, and nothing in this class resets it, so it keeps growing across calls.
        /// </summary>
        internal int m_totalFoldersInEDB = 0;
        /// <summary>
        /// Numerator for advanced-scan progress. readFoldersForAdvanceScan increments it once per
        /// folder read.
        /// </summary>
        internal int m_currentFolderCountInEDB = 0;
        /// <summary>
        /// Counts folder events actually delivered. raiseFolderEvent increments it only when
        /// eGetFolder has a handler, and GetAllFolders zeroes it before a walk and returns it
        /// afterwards.
        /// </summary>
        internal uint m_uiFoldersRaised = 0;
        /// <summary>
        /// Maps an item ID string (column 0 of a folder row) to the EdbMessageOffset where the item
        /// was found. raiseGenericMsgEvent writes it during scans, the read… methods use it to
        /// reload an item by ID, and Serialize writes it to disk.
        /// </summary>
        internal Hashtable m_masterMessageOffsetHash = new Hashtable();
        /// <summary>
        /// Maps an attachment ID to either an AttachmentOffset (ordinary attachment) or the
        /// EdbMessageOffset of an embedded message. Every insert first checks ContainsKey, so the
        /// first entry stored for an ID is kept and later ones are ignored.
        /// </summary>
        internal Hashtable m_masterAttachmentOffsetHash = new Hashtable();
        /// <summary>
        /// Scratch table for one item at a time: checkEmbededAttachment replaces it with an empty
        /// table, processEmbededAttachment fills it with the offsets of embedded messages, and the
        /// attachment raisers copy entries from it into the master attachment table. It stays null
        /// until the first checkEmbededAttachment call.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset=null;
        /// <summary>
        /// Attachment filter taken from Scan's GetParams. The process… methods apply it to items
        /// read during folder scans, while ID-based reads use the filter inside the GetParams they
        /// are given.
        /// </summary>
        AttachFilterOptions m_AttachFilter = null;

        /// <summary>
        /// Source database path. Scan copies it into the shared variables before any table is read.
        /// </summary>
        public string m_strEdbPath = "";
        bool g_bVerifyUnicode = true;
        public bool VerifyUnicode
        {
            get
            {
                return g_bVerifyUnicode;
            }
            set
            {
                g_bVerifyUnicode = value;
            }
        }

        /// <summary>
        /// EdbHelper Class Initialized
        /// </summary>
        internal EdbHelper m_objHelper;
        /// <summary>
        /// GUID
        /// </summary>
        internal Guid m_GUID;
        /// <summary>
        /// Identifies this reader in every ID it builds (mailbox, folder, item and attachment IDs
        /// all start with its string form) and in eml file names. Only the path constructor
        /// generates it, and DeSerialize replaces it with the stored value, so IDs issued before a
        /// save still resolve after a restore.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        internal string m_strFolderPath;
        /// <summary>
        /// Output directory for eml and ics files. Scan returns false at once while it is empty.
        /// </summary>
        public string m_strDestFolderPath
        {
            get
            {
                return m_strFolderPath;
            }
            set
            {
                m_strFolderPath = value;
            }
        }
        internal string m_strSrcFile;
        /// <summary>
        /// Mirror of the source path. The deserializing constructor sets it from the restored or
        /// overriding path.
        /// </summary>
        public string m_strSrcFilePath
        {
            get
            {
                return m_strSrcFile;
            }
            set
            {
                m_strSrcFile = value;
            }
        }

        /// <summary>
        /// log4net Log Object
        /// </summary>
        internal static ILog m_objLogFile = log4net.LogManager.GetLogger("EDB Engine");

        /// <summary>
        /// Minimal constructor: it checks the key, sets the format version and builds the helper,
        /// but leaves page size, header size, paths and the reader GUID at their defaults.
        /// </summary>
        public Edb2007(string p_strkey)
        {
            m_appVariables = new ApplicationVariables();
            this.m_masterMessageOffsetHash = new Hashtable();
            this.m_masterAttachmentOffsetHash = new Hashtable();
            // A null or empty key throws ArgumentNullException. Any other key that does not match
            // the literal below throws a plain Exception.
            if (string.IsNullOrEmpty(p_strkey)) { throw new System.ArgumentNullException(p_strkey); }
            // string.Equals is an ordinal, case-sensitive comparison, so the key must match this
            // literal character for character; the same text in a different letter case is
            // rejected.
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)) { throw new System.Exception(); }
            // log4net's XmlConfigurator.Configure() with no arguments loads the logging setup from
            // the application configuration file.
            log4net.Config.XmlConfigurator.Configure();
            // The helper receives the same ApplicationVariables instance, so any value set on
            // m_appVariables later is visible to it as well.
            m_objHelper = new EdbHelper(m_appVariables);
            this.m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2007;

        }

        /// <summary>
        /// Main constructor for a fresh scan. It validates the key, stamps a new reader GUID,
        /// records the source and destination paths, derives the companion .stm path and computes
        /// the page body size from the given page size.
        /// </summary>
        public Edb2007(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize,string p_strkey)
        {

            m_appVariables = new ApplicationVariables();
            this.m_masterMessageOffsetHash = new Hashtable();
            this.m_masterAttachmentOffsetHash = new Hashtable();

            if (string.IsNullOrEmpty(p_strkey)) { throw new System.ArgumentNullException(p_strkey); }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)) { throw new System.Exception(); }
            
            // The format version is set before the helper is created, so the helper sees the 2007
            // format from the start.
            this.m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2007;

            // A fresh GUID per instance keeps IDs from different readers distinct. It is copied
            // into the shared variables so helper-side code builds IDs with the same value.
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;
            // Chained assignment sets the shared variables and the property (and so
            // m_strFolderPath) to the same destination path.
            m_appVariables.m_strDestFolderPath = this.m_strDestFolderPath = p_strDestFolderPath;
            // Stores the source path in three places at once: the public field, the property
            // backing field, and the shared variables.
            m_strEdbPath = m_strSrcFilePath = m_appVariables.m_strEdbPath = p_strEdbPath;

            // The .stm path is built from the .edb path's directory and file name. For example, a
            // file named priv1.edb in a data directory gives priv1.stm in that same directory.
            string dirpath = System.IO.Path.GetDirectoryName(p_strEdbPath);
            string filename = System.IO.Path.GetFileName(p_strEdbPath);
            // Replace changes every occurrence, so a.edb.edb becomes a.stm.stm. Only the all-lower
            // and all-upper spellings are handled; any other spelling leaves the file name as it
            // is, and the .stm path then equals the database path.
            if (filename.Contains(".edb"))
                filename = filename.Replace(".edb", ".stm");
            else if (filename.Contains(".EDB"))
                filename = filename.Replace(".EDB", ".STM");
            // The directory and file name are joined with a single backslash.
            m_appVariables.strStmPath = dirpath + @"\" + filename;
            // Page body size is the page size minus the 40-byte header set just below. For
            // example, 8192 gives 8152. Because the helper holds the same object, it sees these
            // values even though it is created before they are assigned.
            m_appVariables.m_intPageSize = p_edbPageSize;
            m_objHelper = new EdbHelper(m_appVariables);
            m_appVariables.m_intHeaderSize = 40;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // Logging
            log4net.Config.XmlConfigurator.Configure();

        }

        /// <summary>
        /// Restoring constructor: it validates the key, prepares page values, then loads the saved
        /// reader state from the file named in the parameters. Non-empty destination and source
        /// paths in the parameters override the saved ones.
        /// </summary>
        public Edb2007(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, String p_strkey)
        {
            m_appVariables = new ApplicationVariables();
            this.m_masterMessageOffsetHash = new Hashtable();
            this.m_masterAttachmentOffsetHash = new Hashtable();

            if (string.IsNullOrEmpty(p_strkey)) { throw new System.ArgumentNullException(p_strkey); }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)) { throw new System.Exception(); }
            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2007;
            // When DeSerialize succeeds it replaces m_appVariables with the stored object, so the
            // page values assigned here remain in effect only if loading fails.
            m_appVariables.m_intPageSize = p_edbPageSize;
            m_objHelper = new EdbHelper(m_appVariables);
            m_appVariables.m_intHeaderSize = 40;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // Logging
            log4net.Config.XmlConfigurator.Configure();
            // Besides loading the offset tables and variables, DeSerialize clears the stop flag
            // and may reopen the leaf-page database connection for advanced scans.
            this.DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            // An empty destination in the parameters keeps the destination stored in the file. The
            // property below is then synced to whichever value won.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
            {
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            }
            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;
            // The same override rule applies to the source path: a non-empty value replaces the
            // stored one before it is mirrored into m_strSrcFilePath.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
            {
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            }
            m_strSrcFilePath = m_appVariables.m_strEdbPath;
        }

        /// <summary>
        /// Serializes the Application Variables Class
        /// </summary>
        /// <param name="f_filePath"></param>
        /// <returns></returns>
        public bool Serialize(string f_filePath)
        {
            Stream oStream = null;
            try
            {
                BinaryFormatter oFormatter = new BinaryFormatter();
                // The empty-path check runs inside the try, so it returns false before any file is
                // touched.
                if (string.IsNullOrEmpty(f_filePath)) { return false; }
                // FileMode.Create truncates an existing file. The four objects are written in a
                // fixed order (GUID, message offsets, attachment offsets, variables), and
                // DeSerialize must read them back in exactly that order.
                oStream = File.Open(f_filePath, FileMode.Create);
                oFormatter.Serialize(oStream, m_ReaderGuid);
                oFormatter.Serialize(oStream, m_masterMessageOffsetHash);
                oFormatter.Serialize(oStream, m_masterAttachmentOffsetHash);
                // The OLE DB objects are cleared on the live shared object itself, not only in
                // what is written, so they stay null after Serialize returns.
                m_appVariables.m_oleDbObjects = null;
                oFormatter.Serialize(oStream, m_appVariables);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false. If the failure happens after the
                // file is opened, the file may be left holding only the objects already written.
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                // The stream is closed on every path, including the early return and the error
                // path.
                if (oStream != null)
                {
                    oStream.Close();
                }

            }
        }

        /// <summary>
        /// Deserialize Application Variables Class
        /// </summary>
        /// <param name="f_filePath"></param>
        /// <returns></returns>
        public bool DeSerialize(string f_filePath)
        {
            Stream oStream = null;
            // References to the current state are kept so the catch block can put them back if
            // loading fails partway.
            ApplicationVariables oPrevAppVariables = m_appVariables;
            Hashtable oPrevMessageOffsetHash = m_masterMessageOffsetHash;
            Hashtable oPrevAttachmentOffsetHash = m_masterAttachmentOffsetHash;

            try
            {
                BinaryFormatter oFormatter = new BinaryFormatter();
                // A missing path or file returns false before any field is changed, so the reader
                // keeps its current state.
                if (string.IsNullOrEmpty(f_filePath)) { return false; }
                if (!File.Exists(f_filePath)) { return false; }
                // These fields are nulled so the catch block can tell whether the variables object
                // was ever read: a null m_appVariables there means loading did not get that far.
                m_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;
                oStream = File.Open(f_filePath, FileMode.Open);
                // Objects are read in the order Serialize wrote them. A file holding a different
                // sequence of types fails on the first cast that does not match.
                m_ReaderGuid = (Guid)oFormatter.Deserialize(oStream);
                m_masterMessageOffsetHash = (Hashtable)oFormatter.Deserialize(oStream);
                m_masterAttachmentOffsetHash = (Hashtable)oFormatter.Deserialize(oStream);
                m_appVariables = (ApplicationVariables)oFormatter.Deserialize(oStream);
                // A restored reader starts with the stop flag cleared, even if the saved state had
                // it set.
                this.raiseStopEvent(false);
                // For advanced scans that recorded leaf pages, the leaf-page database is reopened,
                // but only when its file still exists on disk.
                if (m_appVariables.m_bIsAdvanceScan && m_appVariables.m_hshLeafPages.Count > 0 && File.Exists(m_appVariables.DBPath))
                {
                    LeafNodeDictionaryCollection<Oyster.Math.IntX, int>.createDBConnetion(m_appVariables);
                }
                return true;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                // Rollback happens only when the failure came before m_appVariables was assigned.
                // The two tables go back to their old values, but the reader GUID keeps any new
                // value already read. For example, if the third object fails to load, the old
                // message table is restored while the GUID stays as loaded. A failure after the
                // variables are read leaves the restored state in place.
                if (m_appVariables == null)
                {
                    m_appVariables = oPrevAppVariables;
                    m_masterMessageOffsetHash = oPrevMessageOffsetHash;
                    m_masterAttachmentOffsetHash = oPrevAttachmentOffsetHash;
                }
                return false;
            }
            finally
            {
                if (oStream != null)
                {
                    oStream.Close();
                }
            }
        }



        /// <summary>
        /// Raises one mailbox event per known mailbox, or a single public-store mailbox, and
        /// returns how many were raised. It reads tables that a scan or restore has already filled
        /// and reads nothing new from the file.
        /// </summary>
        public uint GetAllMailBoxes()
        {

            uint uiEdbCounter = 0;
            try
            {
                // In a public-folder scan the store is described by the EDBPublicFolder kept in
                // slot 0 of hshEDBPublicFolder, and it is reported as one mailbox flagged as a
                // public store.
                if (m_appVariables.isPublicFolderScan)
                {
                    EDBPublicFolder objPublicFolder = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                    if (objPublicFolder != null)
                    {
                        if (this.eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox objMailBox = new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), objPublicFolder.strPublicFolderId), objPublicFolder.Name);
                            objMailBox.m_isPublicStore = true;
                            eGetMailbox(objMailBox);
                            uiEdbCounter++;
                        }
                    }
                }
                else
                {
                    // Every entry in hshMailbox is raised here, without the name filter that
                    // readPrivateStoreMailbox applies to names containing "/o".
                    foreach (string strKey in this.m_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox objMailBox1 = (EdbMailbox)this.m_appVariables.hshMailbox[strKey];
                        if (this.eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox objMailBox2 =
                                new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), objMailBox1.strMailBoxId), objMailBox1.strMailBoxName);
                            eGetMailbox(objMailBox2);
                            uiEdbCounter++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return uiEdbCounter;
        }

        public uint GetAllFolders(TORTEZA.SysMessagingItems.MailboxID p_objMailBoxId)
        {
            uint Counter = 0;
            try
            {
                // The counter is zeroed first so the value returned counts only the folder events
                // raised by this walk.
                this.m_uiFoldersRaised = 0;
                // Passing true for the deserialize flag suppresses the mailbox event and, for a
                // private store, walks only the mailbox named in the ID instead of all mailboxes.
                // The advanced-scan flag is false, so folder items are not read.
                this.readMailboxFolders(m_appVariables.isPublicFolderScan, false, true,p_objMailBoxId.m_strMailboxID);
                Counter = this.m_uiFoldersRaised;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return Counter;
        }

        #region Attachment interface Function Implementation

        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_attachmentID)
        {
            TORTEZA.SysMessagingItems.Attachment oAttachment = null;
            try
            {

                if (p_attachmentID != null)
                {
                    // The attachment must have been seen by an earlier scan, or restored by
                    // DeSerialize; otherwise nothing is found and null is returned.
                    object objAttchOffset = m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (objAttchOffset != null)
                    {
                        // The stored value's runtime type name, in upper case, decides how the
                        // attachment is loaded: an AttachmentOffset goes through its recorded
                        // table, and an EdbMessageOffset means the attachment was an embedded
                        // message.
                        switch (objAttchOffset.GetType().Name.ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                AttachmentOffset attachmentOffset = objAttchOffset as AttachmentOffset;
                                if (attachmentOffset != null)
                                {
                                    // Once a stop has been requested, the lookup ends here and
                                    // null is returned.
                                    if (m_appVariables.isStopEventRaised)
                                        return oAttachment;
                                    // A false result from the loader discards any partial
                                    // attachment. The dereference after the switch then throws,
                                    // and the catch makes the method return null.
                                    if (!EdbAttachment.GetAttachment(attachmentOffset.m_attachmentId, false, attachmentOffset.m_TableName, out oAttachment, this.m_appVariables))
                                    {
                                        oAttachment = null;
                                    }
                                }
                                break;
                            case "EDBMESSAGEOFFSET":
                                EdbMessageOffset msgOffset = objAttchOffset as EdbMessageOffset;
                                if (msgOffset != null)
                                {
                                    // An embedded message whose offset names the "Msg" table is
                                    // loaded from the table named "1-23"; other offsets use their
                                    // own table name.
                                    if (msgOffset.m_TableName == "Msg")
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out oAttachment, this.m_appVariables);
                                    }
                                    else
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, msgOffset.m_TableName, out oAttachment, this.m_appVariables);
                                    }
                                }
                                break;
                        }
                        // The caller's full ID replaces the loader's, so the returned attachment
                        // carries the same ID it was requested with.
                        oAttachment.Attachment_ID = p_attachmentID;
                        // The embedded message arrives wrapped in an EmailItemWorker. It is
                        // unwrapped to its Mail, and the Mail's own embedded attachments are then
                        // processed recursively.
                        if (oAttachment.IsEmbeded)
                        {
                            oAttachment.EmbeddedMessage = ((EmailItemWorker)oAttachment.EmbeddedMessage).m_oMail;
                            GenericMessageItem oGeneritiItem = oAttachment.EmbeddedMessage as GenericMessageItem;
                            this.checkEmbededAttachment(ref oGeneritiItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return oAttachment;
        }

        public uint GetAttachmentsFromAttachmentIds(TORTEZA.SysMessagingItems.AttachmentID[] p_objAttachmentIds)
        {
            uint Counter = 0;
            try
            {
                // With no attachment handler, or a null or empty array, nothing is read and 0 is
                // returned.
                if (eGetAttachment != null && p_objAttachmentIds != null && p_objAttachmentIds.Length > 0)
                {
                    foreach (TORTEZA.SysMessagingItems.AttachmentID objAttachId in p_objAttachmentIds)
                    {
                        // A stop request ends the loop; attachments already raised stay counted.
                        if (m_appVariables.isStopEventRaised)
                            break;
                        if (objAttachId != null)
                        {
                            // Each ID has its own try block, so one failing attachment is logged
                            // and the rest of the array is still processed.
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment obj_oAttachment = null;
                                obj_oAttachment = this.GetAttachment(objAttachId);
                                if (obj_oAttachment != null)
                                {
                                    eGetAttachment(obj_oAttachment);
                                    Counter++;
                                }
                                obj_oAttachment = null;
                            }
                            catch (Exception ex)
                            {
                                ObjectHolder.m_objLogFile.Error(ex.Message);
                                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return Counter;
        }
        #endregion
        #region Calendar interface Function Implementation
        /// <summary>
        /// READS JOURNAL FOR GIVEN ID
        /// </summary>
        /// <param name="p_objJournalId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.JournalItem readJournal(TORTEZA.SysMessagingItems.JournalID p_objJournalId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // The read… methods below share one pattern: look up the stored offset, mark the item
            // to be recovered as a message object, reload the offset's table row, ask the folder
            // to build the item under the message-map lock, process embedded attachments, raise
            // attachment events, then stamp the caller's ID and folder path on the result.
            TORTEZA.SysMessagingItems.JournalItem oJournalItem = null;
            string strJournalId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            GenericMessageItem oItem = null;
            ArrayList attachOffsetList = null;

            try
            {
                // A null GetParams means no attachment filter is applied to this journal's
                // attachments.
                if (p_oGetParams != null)
                    oAttFilter = p_oGetParams.AttachFilter;


                if (p_objJournalId != null)
                {
                    strJournalId = p_objJournalId.strJournalID;
                    strFolderId = p_objJournalId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    // Returning here while stopping means the caller receives null.
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oJournalItem;
                    }
                    // All three IDs must be non-empty; otherwise nothing is read and null is
                    // returned.
                    if (!string.IsNullOrEmpty(strJournalId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // The offset exists only if a scan or restore recorded this journal's ID.
                        // When it is missing, the folder lookup below still runs and may find the
                        // item by its ID.
                        msgOffset =
                            this.m_masterMessageOffsetHash[strJournalId] as EdbMessageOffset;
                        // Marking the ID in the journal map tells the folder's GetGenericMessage
                        // to rebuild this item as a message object.
                        EdbJounal.m_hshJournalMap[strJournalId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (msgOffset != null)
                        {
                            // Reloads the offset's row into its table before the folder builds the
                            // item, so the item is built from the recorded position.
                            this.getMessageFromOffset(msgOffset, strJournalId);
                        }

                        // In a public-folder scan the mailbox ID is not used for the lookup, and
                        // the folder is found among the public folders only.
                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            // The lock serializes item building across threads that share the
                            // message maps held in the shared variables.
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                // GetGenericMessage fills in the item, may update the offset, and
                                // returns the list of attachment offsets for this item.
                                folder.GetGenericMessage(strJournalId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);

                            }
                        }
                        // Ending here when no item was built keeps the steps below from working on
                        // nothing.
                        if (oItem == null)
                        {
                            return null;
                        }
                        // checkEmbededAttachment must run before the attachment events: it
                        // rebuilds the embedded-offset table that raiseAttachmentEventObj reads
                        // and unwraps embedded messages to plain Mail objects.
                        checkEmbededAttachment(ref oItem);
                        if (folder != null && attachOffsetList != null)
                        {
                            // Attachments are raised only when the folder was found and offsets
                            // came back. Each one is re-identified under this journal's mailbox,
                            // folder and ID, and tagged with the JOURNAL type.
                            this.raiseAttachmentEventObj(oItem, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strJournalId, attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType.JOURNAL, oAttFilter);
                        }
                        // The caller's ID object itself is attached to the returned item.
                        oJournalItem = oItem as JournalItem;
                        oJournalItem.Journal_ID = p_objJournalId;
                        if (folder != null)
                        {
                            oJournalItem.FolderPath = folder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                // Clearing the locals here has no effect on the returned item.
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oJournalItem;
        }


        /// <summary>
        /// READS NOTE FOR GIVEN ID
        /// </summary>
        /// <param name="p_objNoteId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.NoteItem readNote(TORTEZA.SysMessagingItems.NoteID p_objNoteId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.NoteItem oNoteItem = null;
            string strNoteId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            ArrayList attachOffsetList = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            try
            {
                if (p_oGetParams != null)
                    oAttFilter = p_oGetParams.AttachFilter;


                if (p_objNoteId != null)
                {
                    strNoteId = p_objNoteId.strNoteID;
                    strFolderId = p_objNoteId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oNoteItem;
                    }
                    if (!string.IsNullOrEmpty(strNoteId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // Same sequence as readJournal, using the note map and the NOTE hash-map
                        // kind.
                        msgOffset =
                            this.m_masterMessageOffsetHash[strNoteId] as EdbMessageOffset;
                        // The note map is keyed by note ID. Setting the entry asks the folder to
                        // rebuild the note as a message object.
                        EdbNote.f_hshNoteMap[strNoteId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strNoteId);
                        }
                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                folder.GetGenericMessage(strNoteId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbNote.f_hshNoteMap ,enmHashMap.NOTE);

                            }
                        }
                        // If no item was built here, the cast below leaves oNoteItem null, the
                        // next assignment throws, and the catch makes the method return null.
                        checkEmbededAttachment(ref oItem);
                        if (folder != null && attachOffsetList != null)
                        {
                            this.raiseAttachmentEventObj(oItem, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strNoteId, attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType.NOTE, oAttFilter);
                        }
                        // A built item that is not a NoteItem also ends as a null result through
                        // the catch.
                        oNoteItem = oItem as NoteItem;
                        oNoteItem.Note_ID = p_objNoteId;
                        if (folder != null)
                        {
                            oNoteItem.FolderPath = folder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oNoteItem;
        }

        /// <summary>
        /// READS TASK FOR GIVEN ID
        /// </summary>
        /// <param name="p_objTaskId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.TaskItem readTask(TORTEZA.SysMessagingItems.TaskID p_objTaskId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.TaskItem oTaskItem = null;
            string strTaskId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            EdbMessageOffset msgOffset = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            ArrayList attachOffsetList = null;
            try
            {
                // Unlike the journal and note readers, the attachment filter is read only when a
                // task ID was given. The outcome is the same, since nothing is read without an ID.
                if (p_objTaskId != null)
                {
                    if (p_oGetParams != null)
                        oAttFilter = p_oGetParams.AttachFilter;

                    strTaskId = p_objTaskId.strTaskID;
                    strFolderId = p_objTaskId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (!string.IsNullOrEmpty(strTaskId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // Here the stop check comes after ID validation, so an invalid ID returns
                        // null whether or not a stop is pending.
                        if (m_appVariables.isStopEventRaised)
                        {
                            return oTaskItem;
                        }
                        msgOffset =
                            this.m_masterMessageOffsetHash[strTaskId] as EdbMessageOffset;
                        // The task map entry makes the folder rebuild this task as a message
                        // object.
                        EdbTask.m_hshTaskMap[strTaskId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strTaskId);
                        }
                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                folder.GetGenericMessage(strTaskId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);

                            }
                        }
                        if (oItem == null)
                        {
                            return null;
                        }
                        SysReader2Helper.SysReader2CommanMethods objSysReader2CommanMethods = null;
                        try
                        {
                            // The filter runs only when GetParams carries an object filter marked
                            // as an email filter. A task that fails it is dropped and null is
                            // returned.
                            if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter)
                            {
                                bool bSatisfiedFilter = false;
                                objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                                objSysReader2CommanMethods.applyFilter(ref bSatisfiedFilter, p_oGetParams, oItem, SysReader2Helper.MailItemType.TASK);
                                if (!bSatisfiedFilter)
                                {
                                    return null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A filter error is logged and the task is kept, so a failing filter
                            // lets the item through.
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        finally
                        {
                            objSysReader2CommanMethods = null;
                        }
                        // Embedded attachments are processed only after the filter, so tasks that
                        // are filtered out never touch the shared embedded-offset table.
                        checkEmbededAttachment(ref oItem);
                        if (folder != null && attachOffsetList != null)
                        {
                            this.raiseAttachmentEventObj(oItem, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strTaskId, attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType.TASK, oAttFilter);
                        }
                        // A built item that is not a TaskItem makes the next line throw, and the
                        // catch returns null.
                        oTaskItem = oItem as TaskItem;
                        oTaskItem.Task_ID = p_objTaskId;
                        if (folder != null)
                        {
                            oTaskItem.FolderPath = folder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;

            }
            return oTaskItem;
        }

        /// <summary>
        /// READS CALENDAR FOR GIVEN ID
        /// </summary>
        /// <param name="p_objCalendarId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.AppointmentItem readCalendar(TORTEZA.SysMessagingItems.AppointmentID p_objCalendarId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.AppointmentItem oCalenadrItem = null;
            string strCalendarId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            try
            {
                if (p_oGetParams != null)
                    oAttFilter = p_oGetParams.AttachFilter;


                if (p_objCalendarId != null)
                {
                    strCalendarId = p_objCalendarId.strCalendarID;
                    strFolderId = p_objCalendarId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oCalenadrItem;
                    }
                    if (!string.IsNullOrEmpty(strCalendarId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // Same lookup and reload sequence as the other readers, using the calendar
                        // map and the CALENDAR hash-map kind.
                        msgOffset =
                            this.m_masterMessageOffsetHash[strCalendarId] as EdbMessageOffset;
                        EdbCalendar.m_hshCalendarMap[strCalendarId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strCalendarId);
                        }
                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                folder.GetGenericMessage(strCalendarId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);

                            }
                        }
                        if (oItem == null)
                        {
                            return null;
                        }

                        SysReader2Helper.SysReader2CommanMethods objSysReader2CommanMethods = null;
                        try
                        {
                            // Calendar items go through the same email-filter gate as tasks and
                            // mail. One that does not satisfy it returns null.
                            if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter)
                            {
                                bool bSatisfiedFilter = false;
                                objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                                objSysReader2CommanMethods.applyFilter(ref bSatisfiedFilter, p_oGetParams, oItem, SysReader2Helper.MailItemType.CALENDAR);
                                if (!bSatisfiedFilter)
                                {
                                    return null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        // A helper is still needed for recurrence and time zone below even when no
                        // filter ran, so one is created here if the filter block did not create
                        // one.
                        if (objSysReader2CommanMethods == null)
                        {
                            objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                        }

                        checkEmbededAttachment(ref oItem);
                        oCalenadrItem = oItem as AppointmentItem;
                        // A non-null recurrence state marks the appointment as recurring and
                        // expands its recurrence. The time zone is set for every appointment,
                        // recurring or not.
                        if (oCalenadrItem is AppointmentItem)
                        {
                            if (((AppointmentItem)oCalenadrItem).RecurrenceState != null)
                            {
                                ((AppointmentItem)oCalenadrItem).IsRecurring = true;
                                objSysReader2CommanMethods.setRecuurence((GenericMessageItem)oCalenadrItem);
                            }
                            objSysReader2CommanMethods.setTimeZone(ref oCalenadrItem);
                        }
                        // Attachment events are tagged with the CALENDAR type and use the
                        // appointment after recurrence and time zone have been set.
                        if (folder != null && attachOffsetList != null)
                        {
                            this.raiseAttachmentEventObj(oCalenadrItem, p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strCalendarId, attachOffsetList, IPMClassType.CALENDAR, oAttFilter);
                        }
                        if (oCalenadrItem != null)
                        {
                            oCalenadrItem.Appointment_ID = p_objCalendarId;
                        }
                        // Only the appointment ID is guarded against a null item; when folder is
                        // found but the item is not an AppointmentItem, this assignment throws and
                        // the catch returns null.
                        if (folder != null)
                        {
                            oCalenadrItem.FolderPath = folder.FolderPath;
                        }
                        // An .ics file is written to the destination folder only when GetParams is
                        // present and asks for EML output.
                        if (p_oGetParams != null && oCalenadrItem != null && p_oGetParams.EnumMode.Equals(Mode.EMAIL_TO_EML))
                        {
                            objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                            objSysReader2CommanMethods.CreateIcsFile(ref oCalenadrItem, m_strDestFolderPath);
                            objSysReader2CommanMethods = null;
                        }
                        objSysReader2CommanMethods = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oCalenadrItem;
        }

        /// <summary>
        /// READS CONTACT FOR GIVEN ID
        /// </summary>
        /// <param name="p_objContactId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.ContactItem readContact(TORTEZA.SysMessagingItems.ContactID p_objContactId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.ContactItem oContactItem = null;
            string strContactId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            try
            {
                if (p_oGetParams != null)
                    oAttFilter = p_oGetParams.AttachFilter;


                if (p_objContactId != null)
                {
                    strContactId = p_objContactId.strContactID;
                    strFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oContactItem;
                    }
                    if (!string.IsNullOrEmpty(strContactId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // Contacts follow the same sequence as the other readers, using the
                        // contact map and the CONTACT hash-map kind.
                        msgOffset =
                            this.m_masterMessageOffsetHash[strContactId] as EdbMessageOffset;
                        EdbContact.m_hshContactMap[strContactId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strContactId);
                        }

                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                folder.GetGenericMessage(strContactId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);

                            }
                        }

                        // A null item ends the read before embedded-attachment processing, so the
                        // shared embedded table is left as it was.
                        if (oItem == null)
                        {
                            return null;
                        }
                        checkEmbededAttachment(ref oItem);
                        if (folder != null && attachOffsetList != null)
                        {
                            this.raiseAttachmentEventObj(oItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strContactId, attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType.CONTACT, oAttFilter);
                        }

                        oContactItem = oItem as ContactItem;
                        oContactItem.Contact_ID = p_objContactId;
                        if (folder != null)
                        {
                            // ContactItem exposes its folder path under the member name FoldePath.
                            oContactItem.FoldePath = folder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oContactItem;
        }

        /// <summary>
        /// READS MAIL FOR GIVEN ID
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.Mail readMail(TORTEZA.SysMessagingItems.MailID p_objMailId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.Mail oMailItem = null;
            string strMailId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            try
            {
                // Mail reading follows the same sequence, but it also picks a folder type from the
                // container class and may write an .eml file.
                if (p_objMailId != null)
                {
                    if (p_oGetParams != null)
                        oAttFilter = p_oGetParams.AttachFilter;

                    strMailId = p_objMailId.m_strMailID;
                    strFolderId = p_objMailId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oMailItem;
                    }
                    if (!string.IsNullOrEmpty(strMailId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        // The mail recovery map belongs to the shared variables, so the write is
                        // done under the same lock used for item building.
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            this.m_appVariables.m_hshMessageMap[strMailId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        // The offset recorded during a scan lets the table reload this mail's row
                        // before the folder builds it.
                        msgOffset =
                            this.m_masterMessageOffsetHash[strMailId] as EdbMessageOffset;
                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strMailId);
                        }

                        folder = this.findFolder(strMailboxId, strFolderId);
                        if(folder!=null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                // Mail uses the shared message map instead of a static per-type
                                // map.
                                folder.GetGenericMessage(strMailId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref this.m_appVariables.m_hshMessageMap , enmHashMap.MAIL);
                                
                            }
                        }
                        if (oItem == null)
                        {
                            return null;
                        }
                        SysReader2Helper.SysReader2CommanMethods objSysReader2CommanMethods = null;
                        try
                        {
                            // A mail that does not satisfy the object filter returns null before
                            // any file is written or attachment raised.
                            if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter)
                            {
                                bool bSatisfiedFilter = false;
                                objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                                objSysReader2CommanMethods.applyFilter(ref bSatisfiedFilter, p_oGetParams, oItem, SysReader2Helper.MailItemType.MAIL);
                                if (!bSatisfiedFilter)
                                {
                                    return null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        finally
                        {
                            objSysReader2CommanMethods = null;
                        }
                        // The .eml path is destination folder, backslash, reader GUID, underscore,
                        // mail ID, then ".eml". For example, with mail ID 42 the name is the GUID
                        // string followed by "_42.eml". The same format is used during scans, so a
                        // file written then is found here.
                        string emlFilePath = this.m_strDestFolderPath + "\\" + this.m_ReaderGuid + "_" + strMailId + ".eml";
                        // A second stop check comes after filtering, which may be slow, and before
                        // any output is written.
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            return oMailItem;
                        }
                        // The folder type is written onto the caller's MailID. A folder with an
                        // unlisted container class becomes MAIL, while "IPF.Note" becomes EMAIL.
                        switch (folder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CALENDAR;
                                break;
                            case "IPF.Contact":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CONTACT;
                                break;
                            case "IPF.Journal":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.NOTEITEM;
                                break;
                            case "IPF.Task":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TASK;
                                break;
                            case "IPF.Note":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.EMAIL;
                                break;
                            default:
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.MAIL;
                                break;
                        }
                        // Embedded processing must come before raiseAttachmentEvent, which reads
                        // the embedded-offset table it rebuilds.
                        checkEmbededAttachment(ref oItem);
                        if (attachOffsetList != null)
                        {
                            // These attachment IDs are built without an item-type argument, unlike
                            // the other item kinds.
                            this.raiseAttachmentEvent(ref oItem, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                             folder.strFolderID, strMailId, attachOffsetList, oAttFilter);
                        }
                        // An existing .eml file is never overwritten. A new one is written only
                        // when there are no GetParams, or when they request EML output.
                        if (!File.Exists(emlFilePath))
                        {
                            bool bRequiredEmlStore = false;
                            if (p_oGetParams == null)
                                bRequiredEmlStore = true;

                            if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.EMAIL_TO_EML))
                                bRequiredEmlStore = true;

                            if (bRequiredEmlStore)
                            {
                                // Only a Mail can be converted; other item types skip writing the
                                // file, but the path is still recorded below.
                                TORTEZA.SysMessagingItems.Mail objMail = oItem as Mail;
                                MessagingHelper.MailManipulator objMailMan = new TORTEZA.MessagingHelper.MailManipulator();
                                if (objMail != null)
                                {
                                    objMailMan.convertEmailItemToEml(ref objMail, emlFilePath, this.m_strDestFolderPath);
                                }
                            }
                        }
                        // The returned mail carries the caller's ID, the .eml path (even if no
                        // file was written) and the folder path.
                        oMailItem = oItem as Mail;
                        oMailItem.m_objMailID = p_objMailId;
                        oMailItem.m_strEMLFilePath = emlFilePath;
                        oMailItem.m_strFolderPath = folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oMailItem;
        }

        /// <summary>
        /// READS MAIL FOR GIVEN MAIlID
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <returns></returns>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            TORTEZA.SysMessagingItems.Mail oMail = null;
            // With no GetParams there is no filter and no attachment filter, and the .eml file is
            // written when it does not exist yet.
            oMail = this.readMail(p_objMailId, null);
            return oMail;
        }
        /// <summary>
        /// Gets the Mail list
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <returns></returns>
        public uint GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint Counter = 0;
            try
            {
                // A null or empty array returns 0 without reading anything.
                if (p_objMailId != null && p_objMailId.Length > 0)
                {
                    foreach (TORTEZA.SysMessagingItems.MailID objMailId in p_objMailId)
                    {
                        try
                        {
                            if (objMailId != null)
                            {
                                TORTEZA.SysMessagingItems.Mail obj_oMail = null;
                                obj_oMail = this.GetMail(objMailId);
                                // The stop check comes after each fetch, so a stop during a fetch
                                // ends the loop before that mail is raised or counted.
                                if (this.m_appVariables.isStopEventRaised)
                                    break;
                                // Mails are counted only when a mail handler is attached to
                                // receive them.
                                if (obj_oMail != null && this.eGetMail != null)
                                {
                                    this.eGetMail(obj_oMail);
                                    Counter++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return Counter;
        }

        /// <summary>
        /// Gets the Folder Items Count
        /// </summary>
        /// <param name="p_objFolderIds"></param>
        /// <returns></returns>
        private uint processFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds, TORTEZA.MailExaminerCommon.GetParams p_oGetparams)
        {

            // Reads one folder's items through getFolder, then always raises a completion event
            // for the requested ID, with a count of 0 when the folder was not found.
            EdbFolder folder = null;
            uint iCounter = 0;
            TORTEZA.MailExaminerCommon.ClsFolderCompletion objFolderCompletion = new TORTEZA.MailExaminerCommon.ClsFolderCompletion();
            try
            {
                if (p_objFolderIds != null)
                {
                    // The folder is looked up by the mailbox and folder IDs carried in the
                    // FolderID.
                    folder = this.findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);
                    if (folder != null)
                    {
                        ThreadParams oThreadParams = new ThreadParams(folder);
                        iCounter = this.getFolder(oThreadParams, p_oGetparams);
                    }
                }

                // The completion event reports the FolderID exactly as the caller passed it, even
                // a null one.
                objFolderCompletion.m_objFolderID = p_objFolderIds;
                objFolderCompletion.m_uiFolderItemsCnt = iCounter;
                if (this.eFolderItemsCompletion != null)
                    this.eFolderItemsCompletion(objFolderCompletion);
                // A full garbage collection runs after every folder, which can take noticeable
                // time on large stores.
                GC.Collect();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return iCounter;
        }

        /// <summary>
        /// Interface entry point without GetParams; mail items then use the no-filter GetMailList.
        /// </summary>
        public uint GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint iCounter = 0;
            try
            {
                iCounter = this.processFolderItems(p_objFolderIds, null);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return iCounter;
        }

        /// <summary>
        /// Finds a folder object by mailbox and folder ID in the tables filled by Scan. It returns
        /// null when either is unknown.
        /// </summary>
        private EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            EdbFolder folder = null;

            try
            {
                // A public-folder scan holds one public store, so only the first entry is examined
                // and the mailbox ID is ignored. A folder ID not in that store gives null.
                if (m_appVariables.isPublicFolderScan)
                {
                    foreach (EDBPublicFolder objPublicFolderEdb in m_appVariables.hshEDBPublicFolder.Values)
                    {
                        folder = (EdbFolder)objPublicFolderEdb.PublicFolders[p_folderID];
                        break;
                    }
                }
                else
                {
                    // An unknown mailbox ID makes the next line throw; the catch logs it and null
                    // is returned.
                    EdbMailbox p_mailbox = (EdbMailbox)this.m_appVariables.hshMailbox[p_mailboxID];
                    folder = (EdbFolder)p_mailbox.MailBoxFolders[p_folderID];
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return folder;
        }

        /// <summary>
        /// The processMsg… methods turn a folder's cached item table into an ID array and fetch the
        /// items by ID. Column 0 of each row is the item ID, and the list method raises one event
        /// per item read.
        /// </summary>
        private uint processMsgTask(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.TaskID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // The array is sized to the row count before filling. If a stop interrupts the
                // loop, the check after it returns before the partly filled array is used.
                p_objMailId = new TORTEZA.SysMessagingItems.TaskID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    // Each ID combines the reader GUID, mailbox ID, folder ID and the row's first
                    // column.
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.TaskID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // GetTaskList re-reads every task through readTask, with its filter and attachment
                // handling.
                uiMsgCounter = GetTaskList(p_oGetParams, p_objMailId);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        private uint processMsgJournal(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.JournalID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // Journals are collected and fetched the same way as tasks.
                p_objMailId = new TORTEZA.SysMessagingItems.JournalID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.JournalID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                uiMsgCounter = GetJournalList(p_oGetParams, p_objMailId);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        private uint processMsgStickyNote(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.NoteID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // Sticky notes are collected and fetched the same way as tasks.
                p_objMailId = new TORTEZA.SysMessagingItems.NoteID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.NoteID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                uiMsgCounter = GetNoteList(p_oGetParams, p_objMailId);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        private uint processMsgCalendar(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.AppointmentID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // Calendar items are collected the same way and fetched through GetCalendarList.
                p_objMailId = new TORTEZA.SysMessagingItems.AppointmentID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.AppointmentID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                uiMsgCounter = GetCalendarList(p_oGetParams, p_objMailId);
              
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        private uint processMsgContact(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.ContactID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // Contacts are collected the same way and fetched through GetContactList.
                p_objMailId = new TORTEZA.SysMessagingItems.ContactID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.ContactID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                uiMsgCounter = GetContactList(p_oGetParams, p_objMailId);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        private uint processMsgMail(DataTable p_messagesFound, String p_sMailboxId, String p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint uiMsgCounter = 0;
            TORTEZA.SysMessagingItems.MailID[] p_objMailId = null;
            Object[] pstrRetrieved = null;
            int i = 0;
            try
            {

                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // Mail IDs are built from column 0 in the same way as the other item kinds.
                p_objMailId = new TORTEZA.SysMessagingItems.MailID[p_messagesFound.Rows.Count];
                foreach (DataRow dr in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    pstrRetrieved = null;
                    pstrRetrieved = dr.ItemArray;
                    p_objMailId[i++] = new TORTEZA.SysMessagingItems.MailID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, pstrRetrieved[0].ToString());
                }
                if (m_appVariables.isStopEventRaised)
                    return uiMsgCounter;
                // With GetParams the filtering overload is used. Without them the plain overload
                // fetches every mail unfiltered.
                if (p_oGetParams != null)
                {
                    uiMsgCounter = this.GetMailList(p_oGetParams, p_objMailId);
                }
                else
                {
                    uiMsgCounter = this.GetMailList(p_objMailId);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                p_objMailId = null;
                pstrRetrieved = null;
            }
            return uiMsgCounter;
        }

        /// <summary>
        /// Reads one folder's items and returns how many were raised. A folder that already holds
        /// an item table is re-read by ID through the processMsg… methods; otherwise its rows are
        /// read directly by readFolderMessages.
        /// </summary>
        uint getFolder(object p_threadData, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {

            ThreadParams readFolderParam = (ThreadParams)p_threadData;
            EdbFolder Folder = readFolderParam.edbFolder;

            uint MsgCancelCounter = 0;
            try
            {
                if (Folder != null)
                {
                    if (m_appVariables.isStopEventRaised)
                        return MsgCancelCounter;
                    ThreadParams readFolderMsgparam;
                    // A non-empty cached item table means the items can be fetched by ID. An empty
                    // or missing table sends the folder to the direct read below.
                    if (Folder.m_dtabItems != null && Folder.m_dtabItems.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(Folder.strContainerClass))
                        {
                            // Each container class is read only when the scan object enables that
                            // item type. An unlisted class is not read at all, and the count stays
                            // 0.
                            switch (Folder.strContainerClass)
                            {
                                case "IPF.Note":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bMail)
                                        MsgCancelCounter = this.processMsgMail(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Appointment":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bCalendar)
                                        MsgCancelCounter = this.processMsgCalendar(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Contact":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bContact)
                                        MsgCancelCounter = this.processMsgContact(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.StickyNote":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bNote)
                                        MsgCancelCounter = this.processMsgStickyNote(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Journal":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bJournal)
                                        MsgCancelCounter = this.processMsgJournal(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                                case "IPF.Task":
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bTask)
                                        MsgCancelCounter = this.processMsgTask(Folder.m_dtabItems, Folder.strMailboxId,
                                        Folder.strFolderID, p_oGetParams);
                                    break;
                            }
                        }
                        else
                        {
                            // A folder with no container class is treated as a mail folder.
                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bMail)
                                MsgCancelCounter = this.processMsgMail(Folder.m_dtabItems, Folder.strMailboxId,
                             Folder.strFolderID, p_oGetParams);
                        }
                    }
                    else
                    {
                        // EML output mode is switched on in the shared variables, where it stays
                        // on for later reads as well.
                        if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.EMAIL_TO_EML))
                        {

                            this.m_appVariables.m_generateEmlFile = true;
                        }
                        readFolderMsgparam = new ThreadParams(Folder);
                        // The direct read raises events from inside the folder's rows rather than
                        // through the ID lists.
                        MsgCancelCounter = this.readFolderMessages(readFolderMsgparam);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return MsgCancelCounter;
        }

        void getMessageFromOffset(EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    return;
                }
                // The table name stored in the offset is first mapped to a table number, then to
                // the table object read during Scan. An unknown name throws, and the catch logs
                // it.
                int tableNo = ((int)this.m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName]);
                EdbTable table = (EdbTable)this.m_appVariables.m_hshEDBTable[tableNo];
                MsgParam msgParam = new MsgParam();
                // Each reload gives the table a fresh MsgParam, so no per-message state carries
                // over from the previous read.
                table.m_objParam = msgParam;
                if (table != null)
                {
                    table.getMessageFromOffset(p_edbMsgOffset);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }


        #endregion

        #region IReader2 Members

        public string GetReaderSubType()
        {
            // This reader reports the fixed subtype "2007".
            return "2007";
        }

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        public bool Scan(ScanParams p_objScanParams)
        {
            bool blRetVal = false;
            SysReader2Helper.SysReader2CommanMethods objSysReader2CommanMethods = null;
            SysReader2Helper.scanObject objScanObject = null;
            try
            {
                // Scanning needs an output directory, so an empty destination makes the scan fail
                // before anything is read.
                if (string.IsNullOrEmpty(this.m_strDestFolderPath)) { return false; }
                // The filter is reset first so a filter from a previous scan does not carry over
                // when this one has no GetParams.
                this.m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null)
                {
                    this.m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }
                this.m_appVariables.m_strEdbPath = m_strEdbPath;
                // The requested thread-pool size is stored in the shared variables.
                this.m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;
                objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                objScanObject = new SysReader2Helper.scanObject();
                // The scan object, built from the requested list of object types, decides which
                // container classes getFolder and readFolderMessages read.
                objSysReader2CommanMethods.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref objScanObject);
                this.m_appVariables.m_oScanObject = objScanObject;
                objSysReader2CommanMethods = null;
                // EML output mode is turned on for the whole reader here. Nothing in this method
                // turns it off again.
                if (p_objScanParams.m_objMode == TORTEZA.MailExaminerCommon.Mode.EMAIL_TO_EML)
                {
                    this.m_appVariables.m_generateEmlFile = true;
                }
                if (p_objScanParams.m_objScanType == ScanType.ADVANCE_SCAN)
                {
                    this.m_appVariables.m_bIsAdvanceScan = true;
                    // Removing the handler before adding it means repeated advanced scans attach
                    // it only once, so each progress update is forwarded a single time.
                    this.m_objHelper.updateScanStatus -= new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    this.m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    // When the helper's advanced scan fails, the method returns false without
                    // walking any folders.
                    if (this.m_objHelper.ProcessAdvanceScan())
                    {
                        ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");
                        blRetVal = true;
                        // The folder walk with the advanced flag set counts all folders first,
                        // then reads each folder's items as it is reached, raising progress from
                        // 50 to 100.
                        this.readMailboxFolders(this.m_appVariables.isPublicFolderScan, true, false, null);
                        if (this.eGetPercentage != null)
                            eGetPercentage(100);
                        GC.Collect();

                    }
                    else
                    {
                        blRetVal = false;
                    }
                }
                else
                {
                    // The catalog table is read from its fixed root page, 4. Reading it fills the
                    // table-name and table-number maps used for every later lookup.
                    EdbTable table = new EdbTable(this.m_appVariables);
                    table.m_strTableName = "MSysObjects";
                    table.m_i32RootPgNo = 4;
                    table.ReadTable(true);
                    if (this.eGetPercentage != null)
                        eGetPercentage(40);
                    // A store without a "Mailbox" table is treated as a public-folder store; one
                    // that has it is treated as a private mailbox store.
                    if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        m_appVariables.isPublicFolderScan = true;
                    else
                        m_appVariables.isPublicFolderScan = false;

                    if (m_appVariables.isPublicFolderScan)
                    {
                        // The public store object is kept in slot 0, the key that findFolder,
                        // GetAllMailBoxes and readMailboxFolders all read.
                        EDBPublicFolder objEDBPublicFolder = new EDBPublicFolder(this.m_appVariables);
                        this.m_appVariables.hshEDBPublicFolder[0] = objEDBPublicFolder;
                    }

                    if (!m_appVariables.isPublicFolderScan)
                    {
                        // The mailbox table is read only if its number also has a table object. A
                        // name with no matching table is skipped without an error.
                        if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        {
                            int mailBoxTabNo = (int)this.m_appVariables.m_hshTabNameMap["Mailbox"];
                            if (this.m_appVariables.m_hshEDBTable.ContainsKey(mailBoxTabNo))
                            {
                                EdbTable mailboxTable = (EdbTable)this.m_appVariables.m_hshEDBTable[mailBoxTabNo];
                                // Reading the mailbox table fills hshMailbox, which the folder
                                // walk iterates.
                                mailboxTable.ReadTable(true);
                            }
                        }
                        else
                        {
                            throw new EdbException(0xE0000033, "Could find Mailbox repository");
                        }
                        // An empty mailbox table is only logged. The scan still continues with the
                        // folders table.
                        if (m_appVariables.hshMailbox.Count == 0)
                        {
                            ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else
                        {
                            ObjectHolder.m_objLogFile.Info("Mailboxes " + m_appVariables.hshMailbox.Count.ToString());
                        }

                    }
                    if (this.eGetPercentage != null)
                        eGetPercentage(60);
                    // A missing folders table throws, and the outer catch turns that into a false
                    // result after logging.
                    if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Folders"))
                    {
                        int folderTabNo = (int)this.m_appVariables.m_hshTabNameMap["Folders"];
                        if (this.m_appVariables.m_hshEDBTable.ContainsKey(folderTabNo))
                        {
                            EdbTable folderTable = (EdbTable)this.m_appVariables.m_hshEDBTable[folderTabNo];
                            folderTable.ReadTable(true);
                        }
                    }
                    else
                    {
                        throw new EdbException(0xE0000065, "Could find Folder repository");
                    }
                    // The normal scan walks folders without reading their items; items are fetched
                    // later through GetFolderItems.
                    this.readMailboxFolders(this.m_appVariables.isPublicFolderScan, false, false, null);
                    if (this.eGetPercentage != null)
                        eGetPercentage(100);
                    blRetVal = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                blRetVal = false;
            }
            return blRetVal;
        }
        /// <summary>
        /// Walks the folder tree of the public store or of the private mailboxes, giving each
        /// folder its full path and raising a folder event. The advanced flag also reads every
        /// folder's items; the deserialize flag suppresses mailbox events and limits a private walk
        /// to one mailbox.
        /// </summary>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, String p_mailboxKey)
        {
            EDBPublicFolder objMailbox = null;
            TORTEZA.SysMessagingItems.Mailbox p_mailBox = null;
            EdbFolder p_parentFolder = null;
            EdbFolder ipmFolder = null;

            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                // The total is counted before any folder is read so readFoldersForAdvanceScan has
                // a denominator for its percentages.
                if (p_isAdvanceScan)
                {
                    getTotalFolderCount(p_isPublicStore);
                }
                if (p_isPublicStore)
                {
                    try
                    {
                        objMailbox = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        if (objMailbox != null)
                        {
                            if (this.m_appVariables.isStopEventRaised)
                                return;
                            // The deserialize flag suppresses the mailbox event, because callers
                            // such as GetAllFolders want folder events only.
                            if (!p_isDeserializeCall && this.eGetMailbox != null)
                            {
                                p_mailBox =
                                    new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(m_ReaderGuid.ToString(), objMailbox.strPublicFolderId), objMailbox.Name);
                                p_mailBox.m_isPublicStore = true;
                                this.eGetMailbox(p_mailBox);
                            }
                            // Without the folder whose key the log calls IPM, the walk stops here
                            // and the non-IPM folder is not visited either.
                            if (!objMailbox.PublicFolders.Contains("0100000000000006"))
                            {
                                ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }
                            ipmFolder = (EdbFolder)objMailbox.PublicFolders["0100000000000006"];
                            // Root paths start with two backslashes. For example, a store named PF
                            // and a folder named Top give \\PF\Top, and each child adds a
                            // backslash and its own name.
                            ipmFolder.FolderPath = "\\\\" + objMailbox.Name + "\\" + ipmFolder.strFolderName;
                            // Root folders pass the store's ID as their parent ID.
                            this.raiseFolderEvent(ipmFolder, objMailbox.strPublicFolderId, objMailbox.Name, objMailbox.strPublicFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(ipmFolder);
                            }
                            // Children are visited depth-first: each folder's event comes before
                            // its subfolders' events.
                            this.addSubNodesForPublicFolders(ipmFolder.FolderPath, ref ipmFolder.alistSubFolderIds, ipmFolder.strFolderID, ref objMailbox, p_isAdvanceScan);

                            // The second root is visited only after the first root's whole subtree
                            // has been walked.
                            if (!objMailbox.PublicFolders.Contains("0100000000000009"))
                            {
                                ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }
                            p_parentFolder = (EdbFolder)objMailbox.PublicFolders["0100000000000009"];
                            p_parentFolder.FolderPath = "\\\\" + objMailbox.Name + "\\" + p_parentFolder.strFolderName;
                            this.raiseFolderEvent(p_parentFolder, objMailbox.strPublicFolderId, objMailbox.Name, objMailbox.strPublicFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(p_parentFolder);
                            }
                            this.addSubNodesForPublicFolders(p_parentFolder.FolderPath, ref p_parentFolder.alistSubFolderIds, p_parentFolder.strFolderID, ref objMailbox, p_isAdvanceScan);
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message);
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
                else
                {
                    // In a full walk every mailbox is visited. In a deserialize call only the
                    // mailbox given by the key is visited.
                    if (!p_isDeserializeCall)
                    {
                        foreach (string key in this.m_appVariables.hshMailbox.Keys)
                        {
                            this.readPrivateStoreMailbox(key, p_isAdvanceScan, p_isDeserializeCall);
                        }
                    }
                    else
                    {
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                objMailbox = null;
                p_mailBox = null;
                p_parentFolder = null;
                ipmFolder = null;
            }
        }

        /// <summary>
        /// Walks one private mailbox: it raises the mailbox event when allowed, cleans up the
        /// display name to build folder paths, and visits each top-level folder depth-first.
        /// </summary>
        void readPrivateStoreMailbox(String key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            try
            {
                string mailboxName;
                EdbMailbox objMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[key];
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (!p_isDeserializeCall && this.eGetMailbox != null)
                {
                    // Mailboxes whose names contain "/o", which includes any name with "/ou", get
                    // no mailbox event and, below, no folder walk either.
                    if (!objMailbox.strMailBoxName.Contains("/o") && !objMailbox.strMailBoxName.Contains("/ou"))
                    {
                        TORTEZA.SysMessagingItems.Mailbox p_mailBox =
                        new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(m_ReaderGuid.ToString(), objMailbox.strMailBoxId), objMailbox.strMailBoxName);
                        eGetMailbox(p_mailBox);
                    }
                }

                // When the name contains a NUL, its last character is removed. For example,
                // "Mailbox - Sales\0" becomes "Mailbox - Sales".
                if (objMailbox.strMailBoxName.Contains("\0"))
                {
                    mailboxName = objMailbox.strMailBoxName.Remove(objMailbox.strMailBoxName.Length - 1);
                }
                else
                {
                    mailboxName = objMailbox.strMailBoxName;
                }
                // The prefix is dropped and spaces trimmed, so "Mailbox - Sales" becomes "Sales",
                // and paths read \\Sales\Inbox.
                mailboxName = mailboxName.Replace("Mailbox -", "");
                mailboxName = mailboxName.Trim();

                // A mailbox with no top-level folder IDs is not walked.
                if (!mailboxName.Contains("/o") && !mailboxName.Contains("/ou")
                    && objMailbox.alistSubFolderIds.Count != 0)
                {
                    for (int i = 0; i < objMailbox.alistSubFolderIds.Count; i++)
                    {
                        EdbFolder Folder = (EdbFolder)objMailbox.MailBoxFolders[objMailbox.alistSubFolderIds[i].ToString()];
                        if (Folder != null)
                        {
                            // Top-level paths use the cleaned name, but the folder event below
                            // still carries the raw mailbox name.
                            Folder.FolderPath = "\\\\" + mailboxName + "\\" + Folder.strFolderName;
                            // Top-level folders report the mailbox ID as their parent ID.
                            this.raiseFolderEvent(Folder, objMailbox.strMailBoxId, objMailbox.strMailBoxName, objMailbox.strMailBoxId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(Folder);
                            }
                            // Subfolders build their paths from this folder's path and carry its
                            // ID as their parent.
                            this.addSubNodes(Folder.FolderPath, ref Folder.alistSubFolderIds, mailboxName, Folder.strFolderID, ref objMailbox, p_isAdvanceScan);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Adds the number of folders the walk will visit to m_totalFoldersInEDB. Errors are
        /// swallowed, so a failure leaves a partial count.
        /// </summary>
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            try
            {
                if (p_isPublicStore)
                {
                    try
                    {
                        EDBPublicFolder objMailbox = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        if (objMailbox != null)
                        {

                            // Both public roots must exist. If either is missing, nothing is
                            // counted and the public walk itself ends early for the same reason.
                            if (!objMailbox.PublicFolders.Contains("0100000000000006"))
                            {
                                return;
                            }
                            if (!objMailbox.PublicFolders.Contains("0100000000000009"))
                            {
                                return;
                            }
                            EdbFolder ipmFolder = (EdbFolder)objMailbox.PublicFolders["0100000000000006"];
                            EdbFolder pFolder = (EdbFolder)objMailbox.PublicFolders["0100000000000009"];
                            // The two roots count as one each, then every descendant of each root
                            // adds one.
                            m_totalFoldersInEDB++;
                            m_totalFoldersInEDB++;
                            this.addSubNodesForPublicFolders(ref ipmFolder.alistSubFolderIds, ref objMailbox);
                            this.addSubNodesForPublicFolders(ref pFolder.alistSubFolderIds, ref objMailbox);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // For private stores every mailbox is counted, including names with "/o" that
                    // the walk later skips. The percentage can therefore finish below 100 before
                    // the final 100 is sent.
                    foreach (string key in this.m_appVariables.hshMailbox.Keys)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                            break;
                        EdbMailbox objMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[key];
                        {
                            try
                            {
                                // Each mailbox has its own try block, so one failing mailbox does
                                // not stop the count of the others.
                                if (objMailbox.alistSubFolderIds.Count != 0)
                                {
                                    for (int i = 0; i < objMailbox.alistSubFolderIds.Count; i++)
                                    {
                                        EdbFolder Folder = (EdbFolder)objMailbox.MailBoxFolders[objMailbox.alistSubFolderIds[i].ToString()];
                                        if (Folder != null)
                                        {
                                            m_totalFoldersInEDB++;
                                            this.addSubNodes(ref Folder.alistSubFolderIds, ref objMailbox);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Recursive counter for public subfolders: each child ID present in the store adds one,
        /// then its own children are counted.
        /// </summary>
        public void addSubNodesForPublicFolders(ref ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                // The try block is inside the loop, so one bad child is skipped and its siblings
                // are still counted.
                try
                {
                    if (this.m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder Folder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (Folder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (Folder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodesForPublicFolders(ref Folder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Recursive counter for private subfolders. The try block wraps the whole loop, so an
        /// error stops counting the remaining siblings at that level.
        /// </summary>
        public void addSubNodes(ref ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (this.m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder Folder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (Folder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (Folder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodes(ref Folder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Recursive walker for public subfolders: it sets each child's path from the parent's
        /// path, raises its folder event, reads its items in an advanced scan, then descends.
        /// </summary>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, String p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                try
                {
                    if (this.m_appVariables.isStopEventRaised)
                        break;
                    // IDs missing from the store are skipped without an event.
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder Folder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (Folder != null)
                        {
                            // For example, a parent path of \\PF\Top and a child named Reports
                            // give \\PF\Top\Reports.
                            Folder.FolderPath = p_currentFolderPath + "\\" + Folder.strFolderName;
                            // Every public folder reports the store's ID as its mailbox ID and the
                            // given parent ID.
                            this.raiseFolderEvent(Folder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(Folder);
                            }
                            if (Folder.alistSubFolderIds.Count != 0)
                            {
                                // The child's own ID becomes the parent ID for the next level
                                // down.
                                this.addSubNodesForPublicFolders(Folder.FolderPath, ref Folder.alistSubFolderIds, Folder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }

            }
        }
        /// <summary>
        /// Recursive walker for private subfolders, working like the public one. An error ends the
        /// walk of the remaining siblings at that level, because the try block wraps the loop.
        /// </summary>
        public void addSubNodes(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string mailBoxName, String p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (this.m_appVariables.isStopEventRaised)
                        break;
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder Folder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (Folder != null)
                        {
                            // The path is the parent's path plus a backslash and the folder name.
                            // The mailBoxName parameter is passed down but not used to build the
                            // path.
                            Folder.FolderPath = p_currentFolderPath + "\\" + Folder.strFolderName;
                            this.raiseFolderEvent(Folder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);
                            if (p_isAdvanceScan)
                            {
                                this.readFoldersForAdvanceScan(Folder);
                            }
                            if (Folder.alistSubFolderIds.Count != 0)
                            {
                                this.addSubNodes(Folder.FolderPath, ref Folder.alistSubFolderIds, mailBoxName, Folder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// Reads all items of one folder during an advanced scan, raises that folder's completion
        /// event with its type set, and advances progress from 50 toward 100.
        /// </summary>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            ThreadParams readFolderParam = null;
            uint folderItemCounter = 0;
            try
            {
                if (p_edbFolder != null)
                {
                    {
                        try
                        {
                            readFolderParam = new ThreadParams(p_edbFolder);
                            // Each item is raised by readFolderMessages as it is read; only the
                            // count comes back here.
                            folderItemCounter = this.readFolderMessages(readFolderParam);

                            ClsFolderCompletion OFolderItemCount = new ClsFolderCompletion();
                            // A new FolderID is built here rather than reusing a caller's. Its
                            // type is set from the container class using the same mapping as
                            // raiseFolderEvent.
                            OFolderItemCount.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID(this.m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                            OFolderItemCount.m_uiFolderItemsCnt = folderItemCounter;
                            TORTEZA.SysMessagingItems.FolderID FolderID = OFolderItemCount.m_objFolderID as TORTEZA.SysMessagingItems.FolderID;
                            switch (p_edbFolder.strContainerClass)
                            {
                                case "IPF.Appointment":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CALENDAR;
                                    break;
                                case "IPF.Contact":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CONTACT;
                                    break;
                                case "IPF.Journal":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.JOURNAL;
                                    break;
                                case "IPF.StickyNote":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.NOTEITEM;
                                    break;
                                case "IPF.Task":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TASK;
                                    break;
                                case "IPF.Note":
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.EMAIL;
                                    break;
                                default:
                                    FolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.MAIL;
                                    break;
                            }
                            if (this.eFolderItemsCompletion != null)
                                this.eFolderItemsCompletion(OFolderItemCount);
                            // Progress is 50 plus this folder's share of the remaining 50. For
                            // example, with 20 folders counted, the 5th gives 5*50/20 = 12 after
                            // integer division, so 62 is sent. A total of zero makes the division
                            // throw, and the catch logs it.
                            m_currentFolderCountInEDB++;
                            int percentage = (m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB;
                            if (this.eGetPercentage != null)
                                eGetPercentage(50 + percentage);
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                readFolderParam = null;
            }
        }

        /// <summary>
        /// Builds a Folder object from an EdbFolder, sets its path and type, and raises it. The
        /// type is written both on the folder and on its ID.
        /// </summary>
        private void raiseFolderEvent(EdbFolder p_edbFolder, String p_mailboxID, string p_mailboxName, String p_parentFolderId)
        {
            TORTEZA.SysMessagingItems.Folder oFolder = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eGetFolder != null)
                {


                    // The folder is named with the given mailbox name and parent ID, and its ID
                    // carries the reader GUID.
                    oFolder = new TORTEZA.SysMessagingItems.Folder(new TORTEZA.SysMessagingItems.FolderID(this.m_ReaderGuid.ToString(), p_mailboxID, p_edbFolder.strFolderID), p_mailboxName, p_parentFolderId, p_edbFolder.strFolderName);
                    oFolder.m_folderPath = p_edbFolder.FolderPath;
                    // Mapping: Appointment to CALENDAR, Contact to CONTACT, Journal to JOURNAL,
                    // StickyNote to NOTEITEM, Task to TASK, Note to EMAIL, and any other or empty
                    // class to MAIL.
                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.CALENDAR;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CALENDAR;
                            break;
                        case "IPF.Contact":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.CONTACT;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CONTACT;
                            break;
                        case "IPF.Journal":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.JOURNAL;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.JOURNAL;
                            break;
                        case "IPF.StickyNote":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.NOTEITEM;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.NOTEITEM;
                            break;
                        case "IPF.Task":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.TASK;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TASK;
                            break;
                        case "IPF.Note":
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.EMAIL;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.EMAIL;
                            break;
                        default:
                            oFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAIL;
                            oFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.MAIL;
                            break;
                    }
                    this.eGetFolder(oFolder);
                    // Only folders actually delivered to a handler are counted.
                    this.m_uiFoldersRaised++;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                oFolder = null;
            }
        }

        /// <summary>
        /// Forwards a folder object to this reader's subscribers; handler exceptions are logged.
        /// </summary>
        void f_objFolderTab_eGetFolder(object p_obj)
        {
            try
            {
                if (this.eGetFolder != null)
                {
                    this.eGetFolder(p_obj);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a mailbox object to subscribers unless a stop has been requested.
        /// </summary>
        void f_objMailboxTab_eGetMailbox(object p_obj)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eGetMailbox != null)
                {
                    this.eGetMailbox(p_obj);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the helper's progress percentage during an advanced scan; errors thrown by
        /// subscribers are ignored.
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
            catch { }
        }

        /// <summary>
        /// The raise…Event methods give an item its full ID under this reader, set its folder path
        /// and folder type, then raise it. Nothing is done while stopping or when no handler is
        /// attached.
        /// </summary>
        private void raiseJournalEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.JournalItem p_JournalItem,string p_folderPath,String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventJournalFound != null)
                {
                    p_JournalItem.Journal_ID = new TORTEZA.SysMessagingItems.JournalID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    FolderID objFolderID=p_JournalItem.Journal_ID.m_objFolderID;
                    // The FolderID is set through a local copy of the reference, so the new type
                    // lands on the item's own ID object.
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if(this.eventJournalFound!=null)
                        this.eventJournalFound(p_JournalItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        private void raiseNoteEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.NoteItem p_NoteItem, string p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventNoteFound != null)
                {
                    // Note IDs are built from the same four parts as every other item ID.
                    p_NoteItem.Note_ID = new TORTEZA.SysMessagingItems.NoteID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    FolderID objFolderID = p_NoteItem.Note_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if(this.eventNoteFound!=null)
                        this.eventNoteFound(p_NoteItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        private void raiseTaskEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.TaskItem p_TaskItem,string p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventTaskFound != null)
                {
                    // Task IDs are built from the same four parts as every other item ID.
                    p_TaskItem.Task_ID = new TORTEZA.SysMessagingItems.TaskID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    FolderID objFolderID = p_TaskItem.Task_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if(this.eventTaskFound!=null)
                        this.eventTaskFound(p_TaskItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        private void raiseCalendarEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.AppointmentItem p_CalItem, string p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventCalendarFound != null)
                {
                    // The appointment's ID is replaced, so any ID it carried before is lost.
                    p_CalItem.Appointment_ID = new TORTEZA.SysMessagingItems.AppointmentID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath=p_folderPath;
                    FolderID objFolderID = p_CalItem.Appointment_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if(this.eventCalendarFound!=null)
                        this.eventCalendarFound(p_CalItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        
        private void raiseContactEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.ContactItem p_ContactItem,string p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventContactFound != null)
                {
                    // ContactItem stores its path under the member name FoldePath.
                    p_ContactItem.Contact_ID = new TORTEZA.SysMessagingItems.ContactID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath=p_folderPath;
                    FolderID objFolderID = p_ContactItem.Contact_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if(this.eventContactFound!=null)
                        this.eventContactFound(p_ContactItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        
        /// <summary>
        /// Unlike the other raisers, mail is prepared even without a handler: the .eml file is
        /// written when EML mode is on, and the ID and paths are set. Only the event itself needs a
        /// subscriber.
        /// </summary>
        private void raiseEmailEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.Mail p_emailItem, string p_emlFilePath, String p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (p_emailItem != null)
                {
                    // The .eml file is written on every call in EML mode, so an existing file at
                    // that path is rewritten. readMail instead skips files that already exist.
                    if (this.m_appVariables.m_generateEmlFile)
                    {
                        MessagingHelper.MailManipulator objMailMan = new TORTEZA.MessagingHelper.MailManipulator();
                        if (p_emailItem != null)
                        {
                            objMailMan.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, this.m_strDestFolderPath);
                        }
                    }
                    // The mail's ID is replaced with one built from this reader's GUID and the
                    // row's item ID.
                    p_emailItem.m_objMailID = new TORTEZA.SysMessagingItems.MailID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;
                    FolderID objFolderID = p_emailItem.m_objMail_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if (this.eGetMail != null)
                        this.eGetMail(p_emailItem);

                }

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Sets a FolderID's type from a container class using the same mapping as
        /// raiseFolderEvent. A null or empty class leaves the existing type unchanged instead of
        /// choosing MAIL.
        /// </summary>
        static void SetFolderTypeInFolderID(ref FolderID p_objFolderID,String p_containerClass)
        {
            try
            {
                if (!string.IsNullOrEmpty(p_containerClass))
                {
                    switch (p_containerClass)
                    {
                        case "IPF.Appointment":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CALENDAR;
                            break;
                        case "IPF.Contact":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.CONTACT;
                            break;
                        case "IPF.Journal":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.JOURNAL;
                            break;
                        case "IPF.StickyNote":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.NOTEITEM;
                            break;
                        case "IPF.Task":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.TASK;
                            break;
                        case "IPF.Note":
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.EMAIL;
                            break;
                        default:
                            p_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.MAIL;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads a folder's rows directly and sends each row to the processor for the folder's
        /// container class. It returns how many rows were raised as items.
        /// </summary>
        private uint readFolderMessages(Object p_threadDataObject)
        {
            uint msgCounter = 0;
            ThreadParams readFolderMsgParams = (ThreadParams)p_threadDataObject;
            EdbFolder objFolder = readFolderMsgParams.edbFolder;
            if (objFolder != null)
            {
                if (this.m_appVariables.isStopEventRaised)
                    return msgCounter;
                // The folder builds its item table here. Reading then iterates its rows in order.
                DataTable dtFolderItems = objFolder.GetFolderItems();
                if (dtFolderItems != null && dtFolderItems.Rows != null)
                {
                    bool bCallback;
                    foreach (DataRow dr in dtFolderItems.Rows)
                    {
                        bCallback = false;
                        try
                        {
                            if (this.m_appVariables.isStopEventRaised)
                                break;
                            // Column 0 holds the item ID and column 4 is read as a string. Rows
                            // with a null or empty ID are skipped and not counted.
                            Object[] pstrRetrieved = dr.ItemArray;
                            string messageClass = pstrRetrieved[4].ToString();
                            if (pstrRetrieved[0] != null && !string.IsNullOrEmpty(pstrRetrieved[0].ToString()))
                            {
                                // Each class is read only when the scan object enables it. Rows in
                                // folders with an unlisted container class are passed over.
                                if (!string.IsNullOrEmpty(objFolder.strContainerClass))
                                {
                                    switch (objFolder.strContainerClass)
                                    {
                                        case "IPF.Note":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bMail)
                                            {
                                                bCallback = this.processMail(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                        case "IPF.Appointment":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bCalendar)
                                            {
                                                bCallback = this.processCalendar(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                        case "IPF.Contact":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bContact)
                                            {
                                                bCallback = this.processContact(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                        case "IPF.StickyNote":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bNote)
                                            {
                                                bCallback = this.processStickyNote(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                        case "IPF.Journal":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bJournal)
                                            {
                                                bCallback = this.processJournal(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                        case "IPF.Task":
                                            if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bTask)
                                            {
                                                bCallback = this.processTask(objFolder, pstrRetrieved);
                                                if (bCallback)
                                                    msgCounter++;
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bMail)
                                    {
                                        bCallback = this.processMail(objFolder, pstrRetrieved);
                                        if (bCallback)
                                            msgCounter++;
                                    }
                                }
                            }
                            pstrRetrieved = null;
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
                // a read cut short (Stop, the demo limit) keeps no item table: the next read reads the folder again
                if (this.m_appVariables.isStopEventRaised)
                    objFolder.m_dtabItems = null;
            }
            return msgCounter;
        }

        /// <summary>
        /// The process… methods build one item from a row, handle its embedded and ordinary
        /// attachments, then raise it. True means the item was raised and counted.
        /// </summary>
        bool processJournal(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            bool bIsJournal = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objJournalMsg = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            try
            {
                // The folder fills the item, its offset and its attachment offsets from the row;
                // false means the row did not yield a journal.
                if (p_edbFolder.GetJournal(p_itemArray, out objJournalMsg, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    // A stop after building ends the row without raising it, and the row is not
                    // counted.
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    if (objJournalMsg != null)
                    {
                        // Embedded attachments are processed before the attachment events, which
                        // read the table this call rebuilds.
                        this.checkEmbededAttachment(ref objJournalMsg);
                    }
                    if (alist_AtachmentOffset != null)
                    {
                        this.raiseAttachmentEventObj(objJournalMsg, p_edbFolder.strMailboxId,
                       p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, TORTEZA.SysMessagingItems.IPMClassType.JOURNAL, m_AttachFilter);
                    }
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    // raiseGenericMsgEvent also stores the item's offset in the master table,
                    // which later reads by ID depend on.
                    this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objJournalMsg, edbMsgOffset);
                    bIsJournal = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return bIsJournal;
        }
        bool processStickyNote(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            bool bIsNote = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objNoteMsg = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            try
            {
                // Notes follow the same steps as journals, with attachments tagged NOTE.
                if (p_edbFolder.GetNote(p_itemArray, out objNoteMsg, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    if (this.m_appVariables.isStopEventRaised)
                        return false; 
                    if (objNoteMsg != null)
                    {
                        this.checkEmbededAttachment(ref objNoteMsg);
                    }
                    if (alist_AtachmentOffset != null)
                    {
                        this.raiseAttachmentEventObj(objNoteMsg, p_edbFolder.strMailboxId,
                       p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, TORTEZA.SysMessagingItems.IPMClassType.NOTE, m_AttachFilter );
                    }
                    if (this.m_appVariables.isStopEventRaised)
                        return false; 
                    this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objNoteMsg, edbMsgOffset);
                    bIsNote = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return bIsNote;
        }
        bool processTask(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            bool bIsTask = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objTaskMsg = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            try
            {
                // Tasks follow the same steps as journals, with attachments tagged TASK.
                if (p_edbFolder.GetTask(p_itemArray, out objTaskMsg, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    if (objTaskMsg != null)
                    {
                        this.checkEmbededAttachment(ref objTaskMsg);
                    }
                    if (alist_AtachmentOffset != null)
                    {
                        this.raiseAttachmentEventObj(objTaskMsg, p_edbFolder.strMailboxId,
                        p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, TORTEZA.SysMessagingItems.IPMClassType.TASK, m_AttachFilter);
                    }
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objTaskMsg, edbMsgOffset);
                    bIsTask = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return bIsTask;
        }
        bool processCalendar(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            bool bIsCal = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objCalMsg = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            try
            {
                if (p_edbFolder.GetCalendar(p_itemArray, out objCalMsg, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    // The calendar processor adds a date check and optional .ics output to the
                    // journal steps.
                    AppointmentItem objAppointmentItem = objCalMsg as AppointmentItem;
                    // Year 1 and year 9999 are the years of DateTime.MinValue and
                    // DateTime.MaxValue. An appointment with either at its start or end returns
                    // true, so it is counted, but no attachment or calendar event is raised for
                    // it.
                    if (objAppointmentItem.Start.Year == 1 || objAppointmentItem.End.Year == 1 ||
                    objAppointmentItem.End.Year == 9999 || objAppointmentItem.Start.Year == 9999)
                    {
                        return true;
                    }
                    if (objCalMsg != null)
                    {
                        this.checkEmbededAttachment(ref objCalMsg);
                    }
                    // In EML mode an .ics file is written for every appointment read in the scan.
                    if (this.m_appVariables.m_generateEmlFile)
                    {
                        SysReader2Helper.SysReader2CommanMethods objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                        objSysReader2CommanMethods.CreateIcsFile(ref objAppointmentItem, m_strDestFolderPath);
                        objSysReader2CommanMethods = null;
                    }
                    if (alist_AtachmentOffset != null)
                    {
                        this.raiseAttachmentEventObj(objCalMsg, p_edbFolder.strMailboxId,
                        p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, TORTEZA.SysMessagingItems.IPMClassType.CALENDAR, m_AttachFilter);
                    }
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objCalMsg, edbMsgOffset);
                    bIsCal = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return bIsCal;
        }
        bool processContact(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            bool bIsContact = false;
            TORTEZA.SysMessagingItems.GenericMessageItem objContactMsg = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            try
            {
                // Contacts follow the same steps as journals, with attachments tagged CONTACT.
                // Distribution lists also come through here and are told apart later.
                if (p_edbFolder.GetContact(p_itemArray, out objContactMsg, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    if (objContactMsg != null)
                    {
                        this.checkEmbededAttachment(ref objContactMsg);
                    }
                    if (alist_AtachmentOffset != null)
                    {
                        this.raiseAttachmentEventObj(objContactMsg, p_edbFolder.strMailboxId,
                       p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, TORTEZA.SysMessagingItems.IPMClassType.CONTACT, m_AttachFilter);
                    }
                    if (this.m_appVariables.isStopEventRaised)
                        return false;
                    this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objContactMsg, edbMsgOffset);
                    bIsContact = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return bIsContact;
        }
        /// <summary>
        /// Builds a mail from a row, processes its attachments, and raises it with its .eml path.
        /// Any exception is swallowed and gives false, so a bad row is neither logged nor counted.
        /// </summary>
        bool processMail(EdbFolder p_edbFolder, Object[] p_itemArray)
        {
            string emlFilePath = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem objGenericMessage = null;
            EdbMessageOffset edbMsgOffset = null;
            ArrayList alist_AtachmentOffset = null;
            bool bIsMail = false;
            try
            {
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out objGenericMessage, out edbMsgOffset, out alist_AtachmentOffset))
                {
                    if (objGenericMessage != null)
                    {
                        // The .eml path is set only in EML mode, using the same name format as
                        // readMail. Otherwise an empty path is passed on.
                        if (this.m_appVariables.m_generateEmlFile)
                        {
                            emlFilePath = this.m_strDestFolderPath + "\\" + this.m_ReaderGuid + "_" + p_itemArray[0].ToString() + ".eml";
                        }

                        if (this.m_appVariables.isStopEventRaised)
                            return false;
                        if (objGenericMessage != null)
                        {
                            this.checkEmbededAttachment(ref objGenericMessage);
                        }
                        if (alist_AtachmentOffset != null)
                        {
                            // Mail attachments use the overload without an item type and without
                            // the contact-photo exemption.
                            this.raiseAttachmentEvent(ref objGenericMessage, p_edbFolder.strMailboxId,
                            p_edbFolder.strFolderID, p_itemArray[0].ToString(), alist_AtachmentOffset, m_AttachFilter);
                        }
                        if (this.m_appVariables.isStopEventRaised)
                            return false;
                        this.raiseGenericMsgEvent(p_edbFolder, p_itemArray, emlFilePath, objGenericMessage, edbMsgOffset);
                        bIsMail = true;
                    }
                    else
                    {
                        bIsMail = false;
                    }
                }
                else
                {
                    bIsMail = false;
                }
            }
            catch
            {
                bIsMail = false;
            }
            finally
            {
                emlFilePath = null;
                objGenericMessage = null;
            }
            return bIsMail;
        }
        #region DistList & Contact
        /// <summary>
        /// Raises a distribution list with a full ID, path and folder type, in the same way as the
        /// other item raisers.
        /// </summary>
        private void raiseDistListEvent(String p_mailboxID, String p_folderId, String p_messageID, TORTEZA.SysMessagingItems.DistListItem p_ContactItem, string p_folderPath, String p_containerClass)
        {
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return;
                if (this.eventDistListFound != null)
                {
                    p_ContactItem.DistList_ID = new TORTEZA.SysMessagingItems.DistributionListID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    FolderID objFolderID = p_ContactItem.DistList_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if (this.eventDistListFound != null)
                        this.eventDistListFound(p_ContactItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Records the item's offset under its row ID, then sends the item to the raiser for its
        /// exact runtime type.
        /// </summary>
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, Object[] p_itemArray, string f_emlFilePath, TORTEZA.SysMessagingItems.GenericMessageItem f_genericMessageItem, EdbMessageOffset f_edbMessageOffset)
        {
            try
            {
                
                // The offset is stored before the type check, so even an item of an unlisted type
                // can later be re-read by ID. A later read of the same ID replaces the entry.
                this.m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
                // The full type name is compared in upper case, so only these exact types match. A
                // subclass of any of them is not raised.
                switch ((f_genericMessageItem.GetType()).ToString().ToUpper())
                {
                     case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        TORTEZA.SysMessagingItems.Mail objMail = f_genericMessageItem as Mail;
                        if (objMail != null)
                        {
                            this.raiseEmailEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objMail, f_emlFilePath, p_edbFolder.FolderPath, 
                          p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        TORTEZA.SysMessagingItems.AppointmentItem objCalItem=f_genericMessageItem as AppointmentItem;
                        this.raiseCalendarEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objCalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    // Contact and distribution-list items share a case: ContactItem is tried
                    // first, and DistListItem only when that cast fails.
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                        TORTEZA.SysMessagingItems.ContactItem objContactItem = f_genericMessageItem as ContactItem;
                        TORTEZA.SysMessagingItems.DistListItem objDistListItem = f_genericMessageItem as DistListItem;
                        if (objContactItem != null)
                        {
                            this.raiseContactEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objContactItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        else if (objDistListItem != null)
                        {
                            this.raiseDistListEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objDistListItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        TORTEZA.SysMessagingItems.TaskItem objTaskItem = f_genericMessageItem as TaskItem;
                        this.raiseTaskEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objTaskItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        TORTEZA.SysMessagingItems.JournalItem objJournalItem = f_genericMessageItem as JournalItem;
                        this.raiseJournalEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objJournalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        TORTEZA.SysMessagingItems.NoteItem objNoteItem = f_genericMessageItem as NoteItem;
                        this.raiseNoteEvent(p_edbFolder.strMailboxId,
                          p_edbFolder.strFolderID, p_itemArray[0].ToString(), objNoteItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Re-identifies every attachment of an item under this reader, fills in extension or size,
        /// applies the attachment filter, and raises each attachment. It then records the
        /// attachment offsets in the master table for later GetAttachment calls.
        /// </summary>
        void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem, string p_mailBoxId, string p_folderId, string p_mailId,
          ArrayList p_attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType p_objType, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                if (p_GenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_GenericItem.Attachments.Count; i++)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                            break;
                        // For an embedded message, the offset recorded by processEmbededAttachment
                        // is copied into the master table under its current ID. This only works if
                        // checkEmbededAttachment ran for this item first.
                        if (((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).IsEmbeded)
                        {
                            TORTEZA.SysMessagingItems.Mail objMail = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).EmbeddedMessage;
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Attachment_ID.m_strAttachmentID))
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Attachment_ID.m_strAttachmentID] =
                                    this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Attachment_ID.m_strAttachmentID];
                            }
                        }
                        // The original attachment ID becomes the last-but-one part of the new
                        // composite ID, which also carries the reader GUID, mailbox, folder, item
                        // ID and item type.
                        string actualAttachmentId = ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Attachment_ID =
                            new TORTEZA.SysMessagingItems.AttachmentID(this.m_ReaderGuid.ToString(), p_mailBoxId, p_folderId,
                            p_mailId, actualAttachmentId, p_objType);

                        // Embedded messages get the extension ".eml". Other attachments with data
                        // take their size from the byte count, so a 2048-byte attachment reports
                        // FileSize 2048.
                        if (((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).FileSize = ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).AsArray.Length;
                        }
                        // Filtering only drops the attachment's bytes; the attachment is still
                        // raised with its metadata.
                        if (p_oAttachFilter != null)
                        {
                            // Contact photos are exempt from both exclusion rules.
                            if (!((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).AttachmentContactPhoto)
                            {
                                if (p_oAttachFilter.ExcludeAll)
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).AsArray = null;
                                }
                                // The extension check lowercases both sides and tests whether the
                                // exclude string contains the extension. For example, with
                                // ".exe;.zip", an attachment with extension ".ZIP" has its bytes
                                // dropped.
                                if (p_oAttachFilter.ExcludeSpecific && !string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Extension))
                                {
                                    if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).Extension.ToLower()))
                                    {
                                        ((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i])).AsArray = null;
                                    }
                                }
                            }
                        }
                        if (this.eGetAttachment != null)
                        {
                            this.eGetAttachment((TORTEZA.SysMessagingItems.Attachment)(p_GenericItem.Attachments[i]));
                        }

                    }
                }
                // Offsets are stored only for IDs not yet present, so the first offset recorded
                // for an attachment ID is the one kept.
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset attachmentOffset in p_attachOffsetList)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                            break;
                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(attachmentOffset.m_attachmentId))
                        {
                            this.m_masterAttachmentOffsetHash[attachmentOffset.m_attachmentId] = attachmentOffset;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Walks an item's attachments, recursing into embedded messages. It records each embedded
        /// message's offset, replaces each wrapper with its Mail, and returns the running size
        /// total.
        /// </summary>
        int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem,int p_attachmentSize)
        {
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_oGenericItem.Attachments.Count; i++)
                    {
                        TORTEZA.SysMessagingItems.Attachment attachObj = (TORTEZA.SysMessagingItems.Attachment)(p_oGenericItem.Attachments[i]);
                        if (attachObj != null)
                        {
                            if (attachObj.IsEmbeded)
                            {
                                // The offset is stored under the attachment's ID as it stands
                                // before the raisers replace that ID.
                                this.m_embededAttachmentOffset[attachObj.Attachment_ID.m_strAttachmentID] =
                                    ((EmailItemWorker)attachObj.EmbeddedMessage).m_edbMessageOffset;
                                // After this line EmbeddedMessage holds a Mail instead of its
                                // wrapper, which later casts to Mail rely on.
                                attachObj.EmbeddedMessage = ((EmailItemWorker)attachObj.EmbeddedMessage).m_oMail;
                                 TORTEZA.SysMessagingItems.Mail embededMessage = (TORTEZA.SysMessagingItems.Mail)attachObj.EmbeddedMessage;
                                 // An embedded message adds its own Size and then its attachments'
                                 // sizes. For example, a 1000-byte file plus an embedded message
                                 // of Size 5000 holding a 200-byte file gives 6200.
                                 p_attachmentSize += embededMessage.Size;
                                 p_attachmentSize = this.processEmbededAttachment(embededMessage, p_attachmentSize);

                            }
                            else if (attachObj.AsArray != null)
                            {
                                p_attachmentSize += attachObj.AsArray.Length;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return p_attachmentSize;
        }

        /// <summary>
        /// Starts embedded-attachment handling for one item and returns the total attachment size.
        /// Every item must pass through here before its attachments are raised.
        /// </summary>
        int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem)
        {
            int attachmentSize = 0;
            try
            {
                 // A new table per item means the embedded offsets of the previous item are
                 // dropped, and the raisers only see this item's entries.
                 this.m_embededAttachmentOffset = new Hashtable();
                attachmentSize = processEmbededAttachment(p_oGenericMsgItem, 0);
                
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return attachmentSize;
        }
       
        /// <summary>
        /// Mail version of raiseAttachmentEventObj: IDs are built without an item type, and contact
        /// photos get no exemption from the filter.
        /// </summary>
        void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId,
          ArrayList p_attachOffsetList, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                if (p_genericItem.Attachments != null)
                {
                    for (int i = 0; i < p_genericItem.Attachments.Count; i++)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                            break;
                        if (((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).IsEmbeded)
                        {
                            TORTEZA.SysMessagingItems.Mail objMail = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).EmbeddedMessage;
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Attachment_ID.m_strAttachmentID))
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Attachment_ID.m_strAttachmentID] =
                                    this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Attachment_ID.m_strAttachmentID];
                            }
                        }
                        string actualAttachmentId = ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Attachment_ID =
                            new TORTEZA.SysMessagingItems.AttachmentID(this.m_ReaderGuid.ToString(), p_mailBoxId, p_folderId,
                            p_mailId, actualAttachmentId);

                        if (((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).FileSize = ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).AsArray.Length;
                        }
                        // With ExcludeAll set, every attachment's bytes are dropped here, with no
                        // exception for contact photos.
                        if (p_oAttachFilter != null)
                        {
                            if (p_oAttachFilter.ExcludeAll)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific && !string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Extension))
                            {
                                if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).Extension.ToLower()))
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i])).AsArray = null;
                                }
                            }
                        }
                        if (this.eGetAttachment != null)
                        {
                            this.eGetAttachment((TORTEZA.SysMessagingItems.Attachment)(p_genericItem.Attachments[i]));
                        }

                    }
                }
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset attachmentOffset in p_attachOffsetList)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                            break;
                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(attachmentOffset.m_attachmentId))
                        {
                            this.m_masterAttachmentOffsetHash[attachmentOffset.m_attachmentId] = attachmentOffset;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        
        #endregion

        #region Thread Managment
        /// <summary>
        /// Requests a stop. Loops and readers already running return at their next stop check, and
        /// the flag stays set until Reset or DeSerialize clears it.
        /// </summary>
        public bool StopProcess()
        {

            this.raiseStopEvent(true);
            return true;
        }

        /// <summary>
        /// Clears a stop request so the reader can be used again.
        /// </summary>
        public void Reset()
        {
            this.raiseStopEvent(false);
        }

        /// <summary>
        /// The flag lives in the shared variables, so the helper and tables that hold the same
        /// object see the change too.
        /// </summary>
        internal void raiseStopEvent(bool p_raiseEvent)
        {
            try
            {
                this.m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion

        #region Calendar
        /// <summary>
        /// The public Get… wrappers call the matching read… method and turn any exception into a
        /// null result.
        /// </summary>
        public TORTEZA.SysMessagingItems.JournalItem GetJournal(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID p_objJournalID)
        {
            TORTEZA.SysMessagingItems.JournalItem oJournal = null;
            try
            {
                oJournal = this.readJournal(p_objJournalID, p_objGetParams);
            }
            catch
            {

            }
            return oJournal;
        }

        public TORTEZA.SysMessagingItems.NoteItem GetNote(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID p_objNoteID)
        {
            TORTEZA.SysMessagingItems.NoteItem oNote = null;
            try
            {
                oNote = this.readNote(p_objNoteID, p_objGetParams);
            }
            catch
            {

            }
            return oNote;
        }

        public TORTEZA.SysMessagingItems.TaskItem GetTask(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID p_objTaskID)
        {
            TORTEZA.SysMessagingItems.TaskItem oTask = null;
            try
            {
                oTask = this.readTask(p_objTaskID, p_objGetParams);
            }
            catch
            {

            }
            return oTask;
        }

        public TORTEZA.SysMessagingItems.DistListItem GetDistributionList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            TORTEZA.SysMessagingItems.DistListItem oDistListItem = null;
            try
            {
                oDistListItem = this.readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch
            {

            }
            return oDistListItem;
        }

        /// <summary>
        /// Reads a distribution list by ID using the contact map and the CONTACT hash-map kind,
        /// since distribution lists are stored in contact folders and share that map.
        /// </summary>
        private DistListItem readDistList(DistributionListID p_objContactId, GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.DistListItem oDistItem = null;
            string strContactId = string.Empty;
            string strFolderId = string.Empty;
            string strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem oItem = null;
            EdbMessageOffset msgOffset = null;
            ArrayList attachOffsetList = null;
            EdbFolder folder = null;
            AttachFilterOptions oAttFilter = null;
            try
            {
                if (p_oGetParams != null)
                    oAttFilter = p_oGetParams.AttachFilter;


                if (p_objContactId != null)
                {
                    strContactId = p_objContactId.strDistributionListID;
                    strFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    strMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (m_appVariables.isStopEventRaised)
                    {
                        return oDistItem;
                    }
                    if (!string.IsNullOrEmpty(strContactId) && !string.IsNullOrEmpty(strFolderId) &&
                        !string.IsNullOrEmpty(strMailboxId))
                    {
                        msgOffset =
                            this.m_masterMessageOffsetHash[strContactId] as EdbMessageOffset;
                        // The contact map entry tells the folder to rebuild this list as a message
                        // object.
                        EdbContact.m_hshContactMap[strContactId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (msgOffset != null)
                        {
                            this.getMessageFromOffset(msgOffset, strContactId);
                        }

                        folder = this.findFolder(strMailboxId, strFolderId);
                        if (folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam msgParam = new MsgParam();
                                folder.GetGenericMessage(strContactId, ref oItem, ref msgOffset, ref attachOffsetList, ref msgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);

                            }
                        }
                        if (oItem == null)
                        {
                            return null;
                        }
                        checkEmbededAttachment(ref oItem);
                        if (folder != null && attachOffsetList != null)
                        {
                            this.raiseAttachmentEventObj(oItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                          folder.strFolderID, strContactId, attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType.DISTRIBUTIONLIST, oAttFilter);
                        }
                        // A built item that is a ContactItem rather than a DistListItem makes the
                        // next line throw, and the catch returns null.
                        oDistItem = oItem as DistListItem;
                        oDistItem.DistList_ID = p_objContactId;
                        if (folder != null)
                        {
                            oDistItem.FolderPath = folder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                msgOffset = null;
                folder = null;
                oAttFilter = null;
            }
            return oDistItem;
        }

        /// <summary>
        /// The Get…List methods read each ID in turn and raise each item found. A null array or any
        /// exception ends the loop and returns the count reached so far.
        /// </summary>
        public uint GetDistributionItemsList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.DistListItem oDistListItem = null;
            try
            {
                // Each list is raised and counted only when the distribution-list handler is
                // attached.
                foreach (DistributionListID objMailId in p_objMailId)
                {
                    oDistListItem = this.readDistList(objMailId, p_objGetParams);
                    if (oDistListItem != null && this.eventDistListFound != null)
                    {
                        this.eventDistListFound(oDistListItem);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }

        public TORTEZA.SysMessagingItems.ContactItem GetContact(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID p_objContactID)
        {
            TORTEZA.SysMessagingItems.ContactItem oContact = null;
            try
            {
                oContact = this.readContact(p_objContactID, p_objGetParams);
            }
            catch
            {

            }
            return oContact;
        }

        public TORTEZA.SysMessagingItems.AppointmentItem GetCalendar(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID p_objCalendarID)
        {
            TORTEZA.SysMessagingItems.AppointmentItem oCalendar = null;
            try
            {
                oCalendar = this.readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch
            {

            }
            return oCalendar;
        }

        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            TORTEZA.SysMessagingItems.Mail oMail = null;
            try
            {
                oMail = this.readMail(p_objMailId, p_objGetParams);
            }
            catch
            {

            }
            return oMail;
        }

        /// <summary>
        /// Contacts are re-read through readContact, so each one gets the attachment filter from
        /// these GetParams.
        /// </summary>
        public uint GetContactList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID[] p_objContactIDs)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.ContactItem oContact=null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.ContactID objMailId in p_objContactIDs)
                {
                    oContact = this.readContact(objMailId, p_objGetParams);
                    if (oContact!=null && this.eventContactFound!=null)
                    {
                        this.eventContactFound(oContact);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }

        /// <summary>
        /// Calendar items re-read here also get recurrence, time zone and, in EML mode, an .ics
        /// file.
        /// </summary>
        public uint GetCalendarList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID[] p_objCalendarIDs)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.AppointmentItem oCalendarItem = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.AppointmentID objMailId in p_objCalendarIDs)
                {
                    oCalendarItem = this.readCalendar(objMailId, p_objGetParams);
                    if (oCalendarItem != null && this.eventCalendarFound != null)
                    {
                        this.eventCalendarFound(oCalendarItem);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }

        /// <summary>
        /// There is no direct stop check in this loop; each readNote returns null while stopping,
        /// so the remaining IDs are passed over quickly.
        /// </summary>
        public uint GetNoteList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID[] p_objNotesIDs)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.NoteItem oNoteItem = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.NoteID objMailId in p_objNotesIDs)
                {
                    oNoteItem = this.readNote(objMailId, p_objGetParams);
                    if (oNoteItem != null && this.eventNoteFound != null)
                    {
                        this.eventNoteFound(oNoteItem);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }

        /// <summary>
        /// Tasks pass through readTask's object filter; filtered tasks are neither raised nor
        /// counted.
        /// </summary>
        public uint GetTaskList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID[] p_objTaskIDs)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.TaskItem oTaskItem = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.TaskID objMailId in p_objTaskIDs)
                {
                    oTaskItem = this.readTask(objMailId, p_objGetParams);
                    if (oTaskItem != null && this.eventTaskFound != null)
                    {
                        this.eventTaskFound(oTaskItem);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }

        /// <summary>
        /// Journals are read one by one through readJournal and counted when the journal handler is
        /// attached.
        /// </summary>
        public uint GetJournalList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID[] p_objJournalIDs)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.JournalItem oJournalItem = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.JournalID objMailId in p_objJournalIDs)
                {
                    oJournalItem = this.readJournal(objMailId, p_objGetParams);
                    if (oJournalItem != null && this.eventJournalFound != null)
                    {
                        this.eventJournalFound(oJournalItem);
                        Counter++;
                    }
                }
            }
            catch
            {

            }
            return Counter;
        }


        /// <summary>
        /// Filtering overload used by processMsgMail when GetParams are given. The stop check comes
        /// after each fetch, as in the plain overload.
        /// </summary>
        public uint GetMailList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint Counter = 0;
            TORTEZA.SysMessagingItems.Mail obj_oMail = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.MailID objMailId in p_objMailId)
                {
                    obj_oMail = this.GetMail(p_objGetParams, objMailId);
                    // A stop during a fetch ends the loop before that mail is raised or counted.
                    if (this.m_appVariables.isStopEventRaised)
                        break;
                    if (obj_oMail != null && this.eGetMail != null)
                    {
                        this.eGetMail(obj_oMail);
                        Counter++;
                    }
                }

            }
            catch
            {

            }
            return Counter;
        }

        /// <summary>
        /// Same folder read as the plain overload, but items are filtered and attachments handled
        /// according to the given GetParams.
        /// </summary>
        public uint GetFolderItems(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint iCounter = 0;
            iCounter = this.processFolderItems(p_objFolderIds, p_objGetParams);
            return iCounter;
        }
        #endregion

    }
}
