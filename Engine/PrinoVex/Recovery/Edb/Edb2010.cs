/*
 * Recovers mailboxes, folders, messages and attachments from an .edb file and hands each one to
 * subscribers through events, tagged with a reader GUID held per instance. Scan first fills the
 * shared ApplicationVariables object with tables, mailboxes and public folders. It does so either
 * by reading the catalog, Mailbox and Folders tables, or through EdbHelper's advance scan. It then
 * walks each folder tree, raising folder events and, in an advance scan, reading every folder's
 * items along the way. While items are raised, their message and attachment offsets go into two
 * master hashtables, which later Get* calls use to reload a single item by its composite ID
 * without a rescan. Serialize and DeSerialize save and restore the GUID, both hashtables and the
 * ApplicationVariables, while a stop flag set by StopProcess and cleared by Reset or DeSerialize
 * is polled by the long loops so they end early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using TORTEZA.SysMessagingItems;
using TORTEZA.Reader.Reader2;
using System.Data.OleDb;
using TORTEZA.MailExaminerCommon;
using log4net.Config;
using TORTEZA.MessagingHelper;

using System.Collections;
using TORTEZA.Reader;
using TORTEZA.SysReader2Helper;

using EdbEngine;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Implements the three reader interfaces over one .edb file. The attribute marks the type
    /// serializable, yet Serialize below writes just four chosen values (the GUID, the two master
    /// hashtables and the ApplicationVariables), and DeSerialize reads them back in that same
    /// order. Any new state that must survive a save has to be added to both methods in the same
    /// position.
    /// </summary>
    [Serializable]
    public class Edb2010 : IEDBEngine, IReader2, IReader
    {
      
        //Global variables
        private ApplicationVariables m_appVariables = null;

        #region Declarations
        /// <summary>
        /// Number of folders found by getTotalFolderCount before an advance scan reads any folder.
        /// readFoldersForAdvanceScan divides by it to turn folder progress into a percentage. It is
        /// only ever incremented in this class.
        /// </summary>
        internal int m_totalFoldersInEDB;
        /// <summary>
        /// Folders already read during an advance scan; the numerator of the progress formula in
        /// readFoldersForAdvanceScan.
        /// </summary>
        internal int m_currentFolderCountInEDB;
        /// <summary>
        /// Number of Folder events actually raised. GetAllFolders zeroes it, walks the tree and
        /// returns it. raiseFolderEvent increments it only when eGetFolder has a subscriber, so
        /// without one the count stays 0.
        /// </summary>
        internal uint m_uiFoldersRaised;
        /// <summary>
        /// Maps a message ID (the first column of a folder's item row) to its EdbMessageOffset.
        /// raiseGenericMsgEvent fills it while scanning, the read* methods look IDs up here to
        /// reload a message directly, and Serialize persists it.
        /// </summary>
        internal Hashtable m_masterMessageOffsetHash;
        /// <summary>
        /// Maps an attachment ID to where the attachment can be read again: an AttachmentOffset for
        /// a plain attachment or an EdbMessageOffset for an embedded message. GetAttachment
        /// switches on which of these two types it finds. Entries are added only when the key is
        /// absent, so the first offset recorded for an ID wins.
        /// </summary>
        internal Hashtable m_masterAttachmentOffsetHash;
        /// <summary>
        /// Scratch map for the item currently being processed, from embedded attachment ID to
        /// EdbMessageOffset. checkEmbededAttachment replaces it with a new Hashtable on every call,
        /// and the attachment-event methods read it right afterwards, so the two calls must stay
        /// paired for the same item.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset;
        /// <summary>
        /// Attachment filter taken from the scan's GetParams in Scan. The process* methods apply it
        /// while scanning, whereas the read* paths use the filter in their own GetParams.
        /// </summary>
        private AttachFilterOptions m_AttachFilter;
        /// <summary>
        /// Path of the .edb file; Scan copies it into the ApplicationVariables before reading.
        /// </summary>
        public string m_strEdbPath = "";
        /// <summary>
        /// Backing field for VerifyUnicode; starts as true.
        /// </summary>
        private bool g_bVerifyUnicode = true;
        /// <summary>
        /// Helper built over the same ApplicationVariables. Scan uses it for the advance scan and
        /// subscribes to its progress event.
        /// </summary>
        internal EdbHelper m_objHelper;
        internal Guid m_GUID;
        internal string m_strFolderPath;
        internal string m_strSrcFile;
        /// <summary>
        /// Static log4net logger named "EDB Engine", created once for the type rather than per
        /// reader.
        /// </summary>
        internal static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("EDB Engine");
        #endregion

        #region Events
        /// <summary>
        /// Subscribers receive every recovered object through these events. The raising paths check
        /// for a null delegate, and most of them neither raise nor count an item when nobody is
        /// subscribed, so the list and count methods return 0 without a subscriber.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event DistributionListFound eventDistListFound;

        /// <summary>
        /// Typed events for non-mail folder contents, fired by the list methods and by the
        /// raise*Event helpers used while scanning.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;

        #endregion

        #region Public Variables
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
        /// GUID that prefixes every composite ID this reader builds and every EML file name it
        /// writes. The path constructor creates a new one, DeSerialize restores the saved one, and
        /// the key-only constructor leaves it at its default value. Backed by m_GUID.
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
        /// <summary>
        /// Output folder for EML and ICS files, backed by m_strFolderPath; Scan refuses to run
        /// while it is null or empty.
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
        /// <summary>
        /// Source file path, backed by m_strSrcFile and set by the constructors alongside
        /// m_strEdbPath.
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
        #endregion

        #region Constructor
        /// <summary>
        /// Minimal constructor: it checks the key and sets the format version but assigns no paths,
        /// page size or reader GUID. Callers using it must provide those values by other means
        /// before scanning.
        /// </summary>
        public Edb2010(string p_strkey)
        {

            m_appVariables = new ApplicationVariables();
            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            // Null or empty keys fail here, before the comparison below.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            // Exact, case-sensitive comparison with a fixed literal. Any other string throws a
            // plain Exception, and no reader is built.
            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }

            // All three constructors fix the format version in the shared state to the 2010
            // enumeration value.
            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2010;
            // Loads log4net settings from the application configuration file; each constructor
            // does this.
            XmlConfigurator.Configure();

            m_objHelper = new EdbHelper(m_appVariables);
        }


        /// <summary>
        /// Main constructor for a fresh scan. It creates a new reader GUID and records the
        /// destination and source paths both on this object and in the shared ApplicationVariables.
        /// It then derives the .stm path and sets the page geometry used when reading pages.
        /// </summary>
        public Edb2010(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
        {
            m_appVariables = new ApplicationVariables();
            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }

            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2010;
            // A new GUID per instance keeps the composite IDs and EML file names of different
            // readers apart; it is copied into the shared state on the next line.
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;
            m_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            m_appVariables.m_strEdbPath = p_strEdbPath;

            //the stm file lies beside the edb file
            string l_strDirectory = Path.GetDirectoryName(p_strEdbPath);
            // Example: "C:\data\priv1.edb" becomes "C:\data\priv1.stm", and "PRIV1.EDB" becomes
            // "PRIV1.STM". Only those two exact casings are replaced, so a name like "priv1.Edb"
            // keeps its extension. Replace changes every occurrence in the file name, not only the
            // last.
            string l_strStmFileName = Path.GetFileName(p_strEdbPath);
            if (l_strStmFileName.Contains(".edb"))
            {
                l_strStmFileName = l_strStmFileName.Replace(".edb", ".stm");
            }
            else if (l_strStmFileName.Contains(".EDB"))
            {
                l_strStmFileName = l_strStmFileName.Replace(".EDB", ".STM");
            }
            // Directory and file name are joined with a literal backslash, giving for example
            // "C:\data" + "\" + "priv1.stm".
            m_appVariables.strStmPath = l_strDirectory + @"\" + l_strStmFileName;

            m_appVariables.m_intPageSize = p_edbPageSize;

            m_objHelper = new EdbHelper(m_appVariables);
            // Fixed 80-byte page header; the usable body is page size minus header. For example, a
            // 32768-byte page leaves 32688 bytes and an 8192-byte page leaves 8112.
            m_appVariables.m_intHeaderSize = 80;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            //log4net configuration
            XmlConfigurator.Configure();
        }


        /// <summary>
        /// Rebuilds a reader from a file written by Serialize. Page geometry is first set on a
        /// fresh ApplicationVariables, then DeSerialize replaces that object with the saved one, so
        /// the saved values govern from then on. If the file is missing or unreadable, DeSerialize
        /// returns false and construction continues with the fresh state. Destination and source
        /// paths in the parameters override the saved ones only when non-empty.
        /// </summary>
        public Edb2010(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
        {
            m_appVariables = new ApplicationVariables();
            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }

            m_appVariables.m_formatVersion = (int)FormatVersion.EXCHANGE2010;
            //No need of page size serliaze df
            m_appVariables.m_intPageSize = p_edbPageSize;

            m_objHelper = new EdbHelper(m_appVariables);
            m_appVariables.m_intHeaderSize = 80;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            //log4net configuration
            XmlConfigurator.Configure();
            //deserialize the data
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);

            //change the eml file path
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
            {
                // An empty destination in the parameters keeps the path that was saved.
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            }
            // Copies whichever destination won into the property used to build EML and ICS paths.
            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;

            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
            {
                // Same override rule for the source .edb path, which is then mirrored into
                // m_strSrcFilePath.
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            }
            m_strSrcFilePath = m_appVariables.m_strEdbPath;
        }
        #endregion

        #region Serializable Function
        /// <summary>
        /// Writes four values into a new file with BinaryFormatter, in this order: the reader GUID,
        /// the message-offset hashtable, the attachment-offset hashtable and the
        /// ApplicationVariables. FileMode.Create truncates any existing file. Returns false for an
        /// empty path or on any exception, which is logged. DeSerialize must read the same four
        /// values in the same order.
        /// </summary>
        public bool Serialize(string f_filePath)
        {
            Stream f_inStream = null;

            try
            {
                //create a serializable object
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter GenericSerializable
                    = new
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


                //validate the input parms
                if (string.IsNullOrEmpty(f_filePath))
                {
                    // Checked before the file is opened, so an empty path leaves no file behind.
                    return false;
                }

                //open a file path provided
                f_inStream = File.Open(f_filePath, FileMode.Create);
                //get all the db info and dump into the collectionsa

                //Serialise ReaderGuid
                GenericSerializable.Serialize(f_inStream, this.m_ReaderGuid);
                //serialize the general hash collections
                GenericSerializable.Serialize(f_inStream, this.m_masterMessageOffsetHash);
                GenericSerializable.Serialize(f_inStream, this.m_masterAttachmentOffsetHash);

                // OleDbObject variable will be null after serialization. Refer ProcessAdvanceScan(). We are setting the value to null
                // http://support.microsoft.com/kb/277390

                m_appVariables.m_oleDbObjects = null;

                // The OLE DB objects were cleared on the live ApplicationVariables, not on a copy,
                // so this reader no longer holds them after saving. DeSerialize rebuilds the
                // connection only under the advance-scan conditions it checks.
                GenericSerializable.Serialize(f_inStream, this.m_appVariables);
                return true;
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (f_inStream != null)
                {
                    // Closed in finally so the file handle is released even when a write throws.
                    f_inStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the four values written by Serialize, in the same order, replacing the GUID, both
        /// hashtables and the ApplicationVariables. Returns false without touching state for an
        /// empty path or a missing file. On an exception it logs and, only if the
        /// ApplicationVariables had not yet been read back, restores the three previous objects.
        /// </summary>
        public bool DeSerialize(string f_filePath)
        {
            Stream f_outStream = null;
            // The current objects are kept so a failed read can roll back. The fields are set to
            // null below, and the rollback test in the catch relies on that.
            ApplicationVariables l_prevAppVariables = m_appVariables;
            Hashtable l_prevMessageOffsetHash = m_masterMessageOffsetHash;
            Hashtable l_prevAttachmentOffsetHash = m_masterAttachmentOffsetHash;

            try
            {

                //create a serializable object
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter GenericSerializable 
                    = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                //validate the input parms
                if (string.IsNullOrEmpty(f_filePath))
                {
                    return false;
                }
                //check file exist or not
                if (!File.Exists(f_filePath))
                    return false;


                // Nulling first makes m_appVariables == null mean that reading stopped before the
                // last value, which is the condition the catch tests.
                m_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;

                //open a file path provided
                f_outStream = File.Open(f_filePath, FileMode.Open);

                //DeSerialized of ReaderGuid
                this.m_ReaderGuid = (Guid)GenericSerializable.Deserialize(f_outStream);
                
                //DeSerialise the general hash collections
                this.m_masterMessageOffsetHash = (Hashtable)GenericSerializable.Deserialize(f_outStream);
                // Each cast must match Serialize's write order: GUID, message offsets, attachment
                // offsets, then ApplicationVariables. A mismatch throws and sends the method to
                // the rollback path.
                this.m_masterAttachmentOffsetHash = (Hashtable)GenericSerializable.Deserialize(f_outStream);
                this.m_appVariables = (ApplicationVariables)GenericSerializable.Deserialize(f_outStream);
                // Clears any stop flag restored with the saved state, so a reader that was stopped
                // before saving can serve Get* calls.
                raiseStopEvent(false);
                //after deserialize take the connection
                if (m_appVariables.m_bIsAdvanceScan && m_appVariables.m_hshLeafPages.Count > 0 && File.Exists(m_appVariables.DBPath))
                {
                    // The advance-scan connection is rebuilt only when the saved state is an
                    // advance scan with at least one leaf-page entry and the database file still
                    // exists at DBPath.
                    LeafNodeDictionaryCollection<Oyster.Math.IntX, Int32>.createDBConnetion(m_appVariables);
                }
                return true;
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                // If the failure came after the ApplicationVariables were read, for example in the
                // connection step, the newly read objects stay in place rather than the old ones.
                if (m_appVariables == null)
                {
                    m_appVariables = l_prevAppVariables;
                    m_masterMessageOffsetHash = l_prevMessageOffsetHash;
                    m_masterAttachmentOffsetHash = l_prevAttachmentOffsetHash;
                }
                return false;
            }
            finally
            {
                if (f_outStream != null)
                {
                    f_outStream.Close();
                }
            }
        }


        #endregion

        #region Mailbox,Folder Functions

        /// <summary>
        /// Raises one Mailbox event per mailbox that Scan or DeSerialize already loaded into shared
        /// state, and returns how many were raised. A public-folder scan yields a single mailbox
        /// built from hshEDBPublicFolder[0] and flagged as a public store. Otherwise every
        /// hshMailbox entry is raised in the hashtable's enumeration order, which is not sorted.
        /// Without an eGetMailbox subscriber nothing is raised and 0 is returned.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            uint l_uiMailboxNum = 0;
            try
            {
                // This flag was decided by Scan (or restored with the saved state) from whether
                // the file has a Mailbox table.
                if (m_appVariables.isPublicFolderScan)
                {
                    // Slot 0 is the only slot Scan fills for the public store.
                    EDBPublicFolder l_objPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                    if (l_objPublicFolder != null)
                    {
                        if (eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox f_Mailbox
                                       = new TORTEZA.SysMessagingItems.Mailbox(
                                           new TORTEZA.SysMessagingItems.MailboxID(m_ReaderGuid.ToString(), l_objPublicFolder.strPublicFolderId), l_objPublicFolder.Name);
                            f_Mailbox.m_isPublicStore = true;
                            eGetMailbox(f_Mailbox);
                            l_uiMailboxNum++;
                        }
                    }
                }
                else
                {
                    // Unlike readPrivateStoreMailbox, no mailbox names are skipped here.
                    foreach (string keyName in m_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox a_tempMailbox = (EdbMailbox)m_appVariables.hshMailbox[keyName];
                        if (eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox f_Mailbox
                                       = new TORTEZA.SysMessagingItems.Mailbox(
                                           new TORTEZA.SysMessagingItems.MailboxID(m_ReaderGuid.ToString(), a_tempMailbox.strMailBoxId), a_tempMailbox.strMailBoxName);
                            eGetMailbox(f_Mailbox);
                            l_uiMailboxNum++;
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            // If an exception occurs midway, the count of mailboxes already raised is still
            // returned.
            return l_uiMailboxNum;
        }

        /// <summary>
        /// Raises Folder events for one mailbox's tree and returns how many were raised. It passes
        /// true as the deserialize-call flag, so readMailboxFolders raises no Mailbox event and,
        /// for a private store, walks only the mailbox whose key is given. For a public store the
        /// ID is ignored and the whole public tree is raised.
        /// </summary>
        public uint GetAllFolders(TORTEZA.SysMessagingItems.MailboxID p_objMailBoxId)
        {

            //set this to true will inform other function to 
            //read only folders
            //by default the value is false, which will read all the messages
            //as well as folders
            
            try
            {
                 // Zeroed here because raiseFolderEvent adds one for every folder it raises.
                 m_uiFoldersRaised = 0;
                 readMailboxFolders(m_appVariables.isPublicFolderScan, false, true, p_objMailBoxId.m_strMailboxID);
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return m_uiFoldersRaised;
        }

        /// <summary>
        /// Recovers one attachment by ID, using the offset recorded in m_masterAttachmentOffsetHash
        /// during an earlier scan or restored by DeSerialize. A null ID, an unknown ID or any
        /// exception gives null. The recovered attachment is given the caller's ID. An embedded
        /// message is unwrapped from its EmailItemWorker to the Mail inside, and its own embedded
        /// attachments are unwrapped the same way.
        /// </summary>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_attachmentID)
        {
            TORTEZA.SysMessagingItems.Attachment f_returnAttachment = null;
            try
            {
                if (p_attachmentID != null)
                {
                    object r_OffsetObj = this.m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (r_OffsetObj != null)
                    {

                        // Dispatch uses the runtime type name upper-cased, so only the exact types
                        // AttachmentOffset and EdbMessageOffset are handled. Any other stored type
                        // matches neither case.
                        switch (r_OffsetObj.GetType().Name.ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                AttachmentOffset l_attachOffset = r_OffsetObj as AttachmentOffset;
                                if (l_attachOffset != null)
                                {
                                    // A stop request returns before any read; the result is still
                                    // null at this point.
                                    if (m_appVariables.isStopEventRaised)
                                        return f_returnAttachment;

                                    //Current Issue FileSize Property will be null
                                    if (EdbAttachment.GetAttachment(l_attachOffset.m_attachmentId, false
                                    , l_attachOffset.m_TableName, out f_returnAttachment
                                    , this.m_appVariables) == false)
                                    {
                                        f_returnAttachment = null;//fail safe  
                                    }
                                    break;
                                }
                                break;

                            case "EDBMESSAGEOFFSET":
                                //its embedded message
                                EdbMessageOffset l_edbMesgOffset = r_OffsetObj as EdbMessageOffset;
                                if (l_edbMesgOffset != null)
                                {
                                    // Embedded messages stored against the "Msg" table are read
                                    // using the literal table name "1-23"; other table names pass
                                    // through unchanged. In both branches the attachment's own ID
                                    // is passed, not an ID taken from the offset.
                                    if (l_edbMesgOffset.m_TableName == "Msg")
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false
                                        , "1-23", out f_returnAttachment
                                        , this.m_appVariables);
                                    }
                                    else
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false
                                        , l_edbMesgOffset.m_TableName, out f_returnAttachment
                                        , this.m_appVariables);
                                    }
                                }
                                break;
                        }
                        //Here assign the Parent attachment CatdAttachId to Newly recovered Attachment CardAttachId 
                        f_returnAttachment.Attachment_ID = p_attachmentID;

                        //its an embedded message, 
                        //now fwd it to GetAllMail, just return esnt work
                        if (f_returnAttachment.IsEmbeded)
                        {
                            // The embedded message comes back wrapped in an EmailItemWorker. It is
                            // replaced by the wrapped Mail so callers get a GenericMessageItem,
                            // and checkEmbededAttachment then unwraps any deeper levels.
                            f_returnAttachment.EmbeddedMessage = (object)((EmailItemWorker)(f_returnAttachment.EmbeddedMessage)).m_oMail;
                            TORTEZA.SysMessagingItems.GenericMessageItem f_genItem
                                = f_returnAttachment.EmbeddedMessage as TORTEZA.SysMessagingItems.GenericMessageItem;

                            checkEmbededAttachment(ref f_genItem);
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return f_returnAttachment;
        }

        /// <summary>
        /// Reads each ID through GetAttachment and raises eGetAttachment for each non-null result,
        /// returning how many were raised. Nothing is read at all when no one subscribes to
        /// eGetAttachment or the array is null or empty. Null entries are skipped, a failing entry
        /// is logged and the loop moves on, and a stop request ends the loop before the next ID.
        /// </summary>
        public uint GetAttachmentsFromAttachmentIds(TORTEZA.SysMessagingItems.AttachmentID[] p_objAttachmentIds)
        {
            uint l_attachCnt = 0;

            try
            {
                if (eGetAttachment != null)
                {
                    if (p_objAttachmentIds != null)
                    {
                        if (p_objAttachmentIds.Length > 0)
                        {
                            //for each mailID in the array
                            //note: need to pass the folderID too
                            foreach (TORTEZA.SysMessagingItems.AttachmentID l_attachID in p_objAttachmentIds)
                            {
                                if (m_appVariables.isStopEventRaised)
                                    break;

                                if (l_attachID != null)
                                {
                                    try
                                    {
                                        TORTEZA.SysMessagingItems.Attachment f_returnAttachment = null;
                                        f_returnAttachment = GetAttachment(l_attachID);
                                        if (f_returnAttachment != null)
                                        {
                                            eGetAttachment(f_returnAttachment);
                                            ++l_attachCnt;
                                        }
                                        f_returnAttachment = null;
                                    }
                                    catch (Exception f_ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                // An exception outside the per-item handler reports 0, even if some attachments
                // had already been raised.
                return 0;
            }
            return l_attachCnt;
        }

        #region Journal
        /// <summary>
        /// Reloads one journal item by its composite ID, whose journal, folder and mailbox parts
        /// must all be non-empty. It marks the ID in EdbJounal.m_hshJournalMap for recovery as an
        /// EDB message object and reloads the message into its table from any offset cached in
        /// m_masterMessageOffsetHash. It then asks the containing folder for the generic message
        /// under the shared lock_hshMessageMap lock. Returns null when stopped, when an ID part is
        /// empty, when no message comes back, or on any exception.
        /// </summary>
        private JournalItem readJournal(TORTEZA.SysMessagingItems.JournalID p_objJournalId, GetParams p_oGetParams)
        {
            JournalItem f_returnJournal = null;
            string l_strJournalID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;

            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            try
            {
                if (p_oGetParams != null)
                {
                    // The attachment filter comes from this call's GetParams, not from the
                    // scan-time m_AttachFilter.
                    l_oAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objJournalId != null)
                {
                    l_strJournalID = p_objJournalId.strJournalID;
                    l_strFolderID = p_objJournalId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    // Checked after the ID parts are read, so a null folder or mailbox ID object
                    // throws into the catch before this point.
                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strJournalID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strJournalID] as EdbMessageOffset;
                        // The map entry is written before the folder lookup, so it is set even
                        // when the folder turns out to be missing.
                        EdbJounal.m_hshJournalMap[l_strJournalID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strJournalID);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                // GetGenericMessage fills the item, the offset and the
                                // attachment-offset list through ref arguments. It runs under
                                // lock_hshMessageMap, the same lock readMail takes around the
                                // shared message map.
                                l_ContainerFolder.GetGenericMessage(l_strJournalID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }

                        // Must run before the attachment events. It rebuilds
                        // m_embededAttachmentOffset for this item and unwraps embedded messages to
                        // Mail, which the attachment pass then casts to.
                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            // Attachment IDs are rebuilt from this journal's mailbox, folder and
                            // item IDs plus the journal IPM class; offsets are recorded for later
                            // GetAttachment calls.
                            raiseAttachmentEventObj(f_oGenericMessageItem
                                , p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strJournalID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.JOURNALITEM, l_oAttachFilter);
                        }



                        // The caller's ID object becomes the composite ID, and the folder path is
                        // copied from the container folder when one was found.
                        f_returnJournal = f_oGenericMessageItem as JournalItem;

                        //set the composite id
                        f_returnJournal.Journal_ID = p_objJournalId;
                        if (l_ContainerFolder != null)
                        {
                            f_returnJournal.FolderPath = l_ContainerFolder.FolderPath;
                        }

                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strJournalID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnJournal;
        }
        #endregion

        #region Note
        /// <summary>
        /// Reloads one sticky note with the same steps as readJournal, using EdbNote.f_hshNoteMap,
        /// the NOTE map kind and the NOTE IPM class for attachment IDs.
        /// </summary>
        private NoteItem readNote(TORTEZA.SysMessagingItems.NoteID p_objNoteId, GetParams p_oGetParams)
        {
            NoteItem f_returnNote = null;
            string l_strNoteID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    l_oAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objNoteId != null)
                {
                    l_strNoteID = p_objNoteId.strNoteID;
                    l_strFolderID = p_objNoteId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strNoteID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strNoteID] as EdbMessageOffset;
                        EdbNote.f_hshNoteMap[l_strNoteID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strNoteID);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strNoteID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                            }
                        }

                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(f_oGenericMessageItem
                                , p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strNoteID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.NOTE, l_oAttachFilter);
                        }
                        f_returnNote = f_oGenericMessageItem as NoteItem;

                        //set the composite id
                        f_returnNote.Note_ID = p_objNoteId;
                        if (l_ContainerFolder != null)
                        {
                            f_returnNote.FolderPath = l_ContainerFolder.FolderPath;
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strNoteID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnNote;
        }
        #endregion

        #region Task
        /// <summary>
        /// Reloads one task like readJournal, using EdbTask.m_hshTaskMap and the TASK map kind,
        /// then applies the caller's object filter before raising attachments. Here the stop check
        /// comes after the three ID parts are confirmed non-empty.
        /// </summary>
        private TaskItem readTask(TORTEZA.SysMessagingItems.TaskID p_objTaskId, GetParams p_oGetParams)
        {
            TaskItem f_returnTask = null;

            string l_strTaskID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;

            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            try
            {
                if (p_objTaskId != null)
                {
                    if (p_oGetParams != null)
                    {
                        l_oAttachFilter = p_oGetParams.AttachFilter;
                    }
                    l_strTaskID = p_objTaskId.strTaskID;
                    l_strFolderID = p_objTaskId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(l_strTaskID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {

                        if (m_appVariables.isStopEventRaised)
                            return null;

                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strTaskID] as EdbMessageOffset;
                        EdbTask.m_hshTaskMap[l_strTaskID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strTaskID);
                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strTaskID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }

                        SysReader2CommanMethods f_sysReader = null;
                        try
                        {
                            #region Apply filter
                            // Filtering runs only when GetParams carries an ObjectFilter with
                            // bIsEmailFilter set. applyFilter reports through its ref flag whether
                            // the item matches, and an item that does not match returns null
                            // before any attachment event is raised.
                            if (p_oGetParams != null)
                            {
                                if (p_oGetParams.ObjectFilter != null)
                                {
                                    if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                    {
                                        bool l_bMailApperedInFilter = false;
                                        f_sysReader = new SysReader2CommanMethods();
                                        f_sysReader.applyFilter(ref l_bMailApperedInFilter, p_oGetParams, f_oGenericMessageItem, MailItemType.TASKITEM);
                                        if (!l_bMailApperedInFilter)
                                            return null;
                                    }
                                }
                            }
                            #endregion
                        }
                        catch (Exception f_ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + "[GetMail:ApplyFilter]");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                        }
                        finally
                        {
                            f_sysReader = null;
                        }

                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(f_oGenericMessageItem
                                , p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strTaskID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.TASKITEM, l_oAttachFilter);
                        }


                        f_returnTask = f_oGenericMessageItem as TaskItem;

                        //set the composite id
                        f_returnTask.Task_ID = p_objTaskId;
                        if (l_ContainerFolder != null)
                        {
                            f_returnTask.FolderPath = l_ContainerFolder.FolderPath;
                        }

                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strTaskID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnTask;
        }
        #endregion
        #region Calendar
        /// <summary>
        /// Reloads one appointment like readJournal, using EdbCalendar.m_hshCalendarMap and the
        /// CALENDAR map kind. It applies the object filter as readTask does, then completes the
        /// appointment: recurrence, time zone and, in native passthrough mode, an .ics file in the
        /// destination folder.
        /// </summary>
        private AppointmentItem readCalendar(TORTEZA.SysMessagingItems.AppointmentID p_objCalendarId, GetParams p_oGetParams)
        {
            AppointmentItem f_returnCalendar = null;

            string l_strCalendarID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    l_oAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objCalendarId != null)
                {
                    l_strCalendarID = p_objCalendarId.strCalendarID;
                    l_strFolderID = p_objCalendarId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strCalendarID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strCalendarID] as EdbMessageOffset;
                        EdbCalendar.m_hshCalendarMap[l_strCalendarID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strCalendarID);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strCalendarID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }
                        SysReader2CommanMethods f_sysReader = null;
                        try
                        {
                            #region Apply filter
                            if (p_oGetParams != null)
                            {
                                if (p_oGetParams.ObjectFilter != null)
                                {
                                    if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                    {
                                        bool l_bMailApperedInFilter = false;
                                        f_sysReader = new SysReader2CommanMethods();
                                        f_sysReader.applyFilter(ref l_bMailApperedInFilter, p_oGetParams, f_oGenericMessageItem, MailItemType.CALENDARITEM);
                                        if (!l_bMailApperedInFilter)
                                            return null;
                                    }
                                }
                            }
                            #endregion
                        }
                        catch (Exception f_ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + "[GetMail:ApplyFilter]");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                        }
                        // The helper exists here only if the filter ran; otherwise one is created
                        // for the recurrence and time-zone steps below.
                        if (f_sysReader == null)
                            f_sysReader = new SysReader2CommanMethods();

                        checkEmbededAttachment(ref f_oGenericMessageItem);

                        f_returnCalendar = f_oGenericMessageItem as AppointmentItem;

                        if (f_returnCalendar != null)
                        {
                            // A non-null RecurrenceState is the only signal used to mark the
                            // appointment recurring before its recurrence pattern is set.
                            if (f_returnCalendar.RecurrenceState != null)
                            {
                                f_returnCalendar.IsRecurring = true;
                                f_sysReader.setRecuurence((GenericMessageItem)f_returnCalendar);
                            }
                        }

                        if (f_returnCalendar != null)
                        {
                            // The time zone is applied before attachments are raised and before
                            // any .ics file is written, so both see the adjusted appointment.
                            f_sysReader.setTimeZone(ref f_returnCalendar);
                        }

                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(f_returnCalendar
                                , p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strCalendarID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENTITEM, l_oAttachFilter);
                        }

                        //set the composite id
                        if (f_returnCalendar != null)
                        {
                            f_returnCalendar.Appointment_ID = p_objCalendarId;
                        }

                        if (l_ContainerFolder != null)
                        {
                            f_returnCalendar.FolderPath = l_ContainerFolder.FolderPath;
                        }

                        //if the calendar has timezone info, conversion happens in ical creation. Its not happning in case of generic message. So doing once agian here
                        if (p_oGetParams != null)
                        {
                            if (f_returnCalendar != null)
                            {
                                // Only native passthrough mode writes the .ics file here; other
                                // modes or a null GetParams skip it.
                                if (p_oGetParams.EnumMode.Equals(Mode.NATIVEPASSTHROUGH))
                                {

                                    f_sysReader = new SysReader2CommanMethods();
                                    f_sysReader.CreateIcsFile(ref f_returnCalendar, m_strDestFolderPath);
                                    f_sysReader = null;
                                }
                            }
                        }

                        f_sysReader = null;
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strCalendarID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnCalendar;
        }
        #endregion

        #region Contact
        /// <summary>
        /// Reloads one contact like readJournal, using EdbContact.m_hshContactMap and the CONTACT
        /// map kind. A null result from the folder returns null before attachments are touched. The
        /// folder path is stored in the contact's FoldePath property.
        /// </summary>
        private ContactItem readContact(TORTEZA.SysMessagingItems.ContactID p_objContactId, GetParams p_oGetParams)
        {
            ContactItem f_returnContact = null;

            string l_strContactID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    l_oAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null)
                {
                    l_strContactID = p_objContactId.strContactID;
                    l_strFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strContactID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strContactID] as EdbMessageOffset;
                        EdbContact.m_hshContactMap[l_strContactID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strContactID);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strContactID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }

                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(f_oGenericMessageItem
                                , p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strContactID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.CONTACTITEM, l_oAttachFilter);
                        }


                        f_returnContact = f_oGenericMessageItem as ContactItem;

                        //set the composite id
                        f_returnContact.Contact_ID = p_objContactId;
                        if (l_ContainerFolder != null)
                        {
                            f_returnContact.FoldePath = l_ContainerFolder.FolderPath;

                        }

                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strContactID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnContact;
        }
        #endregion
        #region Mail
        /// <summary>
        /// Reloads one mail by composite ID and, when appropriate, writes it to an EML file. The
        /// steps run in order: mark the ID in the shared message map under lock, reload from any
        /// cached offset, and fetch from the folder under the same lock. Then it applies the object
        /// filter, sets the folder type on the caller's FolderID, raises attachment events and
        /// writes the EML. Finally it fills in the composite ID, EML path and folder path. Returns
        /// null when stopped, filtered out, not found or on error.
        /// </summary>
        private Mail readMail(TORTEZA.SysMessagingItems.MailID p_objMailId, GetParams p_oGetParams)
        {
            Mail f_returnEmail = null;

            string f_strEmlFileName = string.Empty;
            string l_strMailId = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;

            GenericMessageItem f_oGenericMessageItem = null;
            EdbEngine.EdbMessageOffset l_edbMessageOffset = null;
            ArrayList f_attachOffsetList = null;
            try
            {
                if (p_objMailId != null)
                {
                    if (p_oGetParams != null)
                    {
                        l_oAttachFilter = p_oGetParams.AttachFilter;
                    }
                    l_strMailId = p_objMailId.m_strMailID;
                    l_strFolderID = p_objMailId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strMailId) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        // The shared m_hshMessageMap is written only under lock_hshMessageMap,
                        // which is also held around GetGenericMessage below.
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            m_appVariables.m_hshMessageMap[l_strMailId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        l_edbMessageOffset = this.m_masterMessageOffsetHash[l_strMailId] as EdbMessageOffset;
                        if (l_edbMessageOffset != null)
                            getMessageFromOffset(l_edbMessageOffset, l_strMailId);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strMailId, ref f_oGenericMessageItem, ref l_edbMessageOffset, ref f_attachOffsetList, ref f_objParam, ref m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }


                        SysReader2CommanMethods f_sysReader = null;
                        try
                        {
                            #region Apply filter
                            if (p_oGetParams != null)
                            {
                                if (p_oGetParams.ObjectFilter != null)
                                {
                                    if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                    {
                                        bool l_bMailApperedInFilter = false;
                                        f_sysReader = new SysReader2CommanMethods();
                                        f_sysReader.applyFilter(ref l_bMailApperedInFilter, p_oGetParams, f_oGenericMessageItem, MailItemType.MAIL);
                                        if (!l_bMailApperedInFilter)
                                            return null;
                                    }
                                }
                            }
                            #endregion
                        }
                        catch (Exception f_ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + "[GetMail:ApplyFilter]");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                        }
                        finally
                        {
                            f_sysReader = null;
                        }


                        // EML names follow destination + "\" + reader GUID + "_" + mail ID +
                        // ".eml", for example "D:\out\<guid>_1234.eml". processMail uses the same
                        // pattern while scanning, so a file written then is found by File.Exists
                        // below and not written again.
                        f_strEmlFileName = m_strDestFolderPath + @"\" + this.m_ReaderGuid.ToString() + "_" + l_strMailId + ".eml";
                        
                   
                        if (m_appVariables.isStopEventRaised)
                            return null;

                        // This changes the caller's own FolderID object, so the type is visible
                        // through the MailID attached to the returned mail. "IPF.Note" maps to
                        // MAIL, and any class not listed maps to OTHERS.
                        switch (l_ContainerFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.CALENDARITEM;
                                break;
                            case "IPF.Contact":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.CONTACTITEM;
                                break;
                            case "IPF.Journal":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.JOURNALITEM;
                                break;
                            case "IPF.StickyNote":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.NOTEITEM;
                                break;
                            case "IPF.Task":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.TASKITEM;
                                break;
                            case "IPF.Note":
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.MAIL;
                                break;
                            default:
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.OTHERS;
                                break;

                        }


                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (f_attachOffsetList != null)
                        {
                            // Mail uses raiseAttachmentEvent, whose attachment IDs carry no IPM
                            // class and whose filter also applies to contact photos.
                            raiseAttachmentEvent(ref f_oGenericMessageItem
                            , p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID
                            , l_ContainerFolder.strFolderID, l_strMailId
                            , f_attachOffsetList
                            , l_oAttachFilter);
                        }

                        // An existing file is kept as it is. The EML is written only when it is
                        // missing and either no GetParams were given (the GetMail path) or the
                        // mode is native passthrough.
                        if (!File.Exists(f_strEmlFileName))
                        {
                            bool l_bExecuteEML = false;
                            if (p_oGetParams == null)
                                l_bExecuteEML = true;
                            if (p_oGetParams != null)
                            {
                                if (p_oGetParams.EnumMode.Equals(Mode.NATIVEPASSTHROUGH))
                                {
                                    l_bExecuteEML = true;
                                }
                            }

                            if (l_bExecuteEML)
                            {
                                Mail l_oMail = f_oGenericMessageItem as Mail;
                                MailManipulator f_objMailMani = new MailManipulator();
                                if (l_oMail != null)
                                {
                                    f_objMailMani.convertEmailItemToEml(ref l_oMail, f_strEmlFileName, m_strDestFolderPath);
                                }
                            }
                        }


                        f_returnEmail = f_oGenericMessageItem as Mail;

                        //set the composite id
                        f_returnEmail.m_objMailID = p_objMailId;
                        // The EML path is set even when no file was written, for example on a
                        // GetParams call that is not in passthrough mode.
                        f_returnEmail.m_strEMLFilePath = f_strEmlFileName;
                        f_returnEmail.m_strFolderPath = l_ContainerFolder.FolderPath;
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_strEmlFileName = null;
                l_strMailId = null;
                l_edbMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnEmail;
        }

        /// <summary>
        /// Legacy entry point with no GetParams: no object filter or attachment filter applies, and
        /// an EML file is written whenever none exists yet.
        /// </summary>
        public Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            Mail f_returnEmail = null;

            f_returnEmail = readMail(p_objMailId, null);

            return f_returnEmail;
        }


        /// <summary>
        /// Reads each ID through GetMail and raises eGetMail for each result, returning the count
        /// raised. The stop flag is checked after each read, so the mail read when a stop arrives
        /// is dropped rather than raised. Without an eGetMail subscriber every mail is still read,
        /// and its EML written, but none is counted.
        /// </summary>
        public uint GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint l_emailCnt = 0;

            try
            {
                if (p_objMailId != null)
                {
                    if (p_objMailId.Length > 0)
                    {
                        //for each mailID in the array
                        //note: need to pass the folderID too
                        foreach (TORTEZA.SysMessagingItems.MailID l_mailId in p_objMailId)
                        {
                            try
                            {
                                if (l_mailId != null)
                                {

                                    TORTEZA.SysMessagingItems.Mail f_returnEmail = null;
                                    f_returnEmail = GetMail(l_mailId);
                                    if (m_appVariables.isStopEventRaised)
                                        break;
                                    
                                    if (f_returnEmail != null)
                                    {
                                        if (eGetMail != null)
                                        {
                                            eGetMail(f_returnEmail);
                                            ++l_emailCnt;
                                        }
                                    }
                                }
                            }
                            catch (Exception f_ex)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                return 0;
            }
            return l_emailCnt;
        }

        #endregion

        /// <summary>
        /// Shared body of both GetFolderItems overloads. It finds the folder, reads its items
        /// through getFolder and then raises eFolderItemsCompletion with the folder ID and count.
        /// The completion event fires even when the folder is not found, with a count of 0.
        /// </summary>
        private uint processFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds, GetParams p_oGetparams)
        {

            EdbFolder p_edbFolder = null;
            uint l_folderItemsCnt = 0;
            ClsFolderCompletion lv_objFolderCompletion = new ClsFolderCompletion();
            try
            {
                if (p_objFolderIds != null)
                {
                    p_edbFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);

                    if (p_edbFolder != null)
                    {
                        ThreadParams l_threadParams = new ThreadParams(p_edbFolder);
                        l_folderItemsCnt = getFolder(l_threadParams, p_oGetparams);
                    }
                }

                lv_objFolderCompletion.m_objFolderID = p_objFolderIds;
                lv_objFolderCompletion.m_uiFolderItemsCnt = l_folderItemsCnt;
                if (eFolderItemsCompletion != null)
                {
                    eFolderItemsCompletion(lv_objFolderCompletion);
                }
                // Forces a full garbage collection after each folder request, which blocks the
                // calling thread while it runs.
                GC.Collect();
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                return 0;
            }
            return l_folderItemsCnt;
        }

        /// <summary>
        /// Overload without GetParams: getFolder then takes the legacy GetMailList for mail folders
        /// and passes null GetParams to the other list methods.
        /// </summary>
        public uint GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint l_folderItemsCnt = 0;

            try
            {
                l_folderItemsCnt = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                return 0;
            }

            return l_folderItemsCnt;
        }

        //pass mailbox , folder id, returns the folder read at the end of revovery
        private EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            // Looks up a folder in the structures Scan or DeSerialize built. For a public-folder
            // scan it searches only the PublicFolders of the first hshEDBPublicFolder entry, since
            // the loop breaks after one. Otherwise it searches the named mailbox's MailBoxFolders.
            // A folder ID missing from the table gives null, and an unknown mailbox key throws
            // inside the try, so it is logged and null is returned.
            EdbFolder l_rtFolder = null;
            try
            {
                //if hash contains the folder
                //which was read during the basic EDB
                //mailbox-folder was already read
                //return that folder
                if (m_appVariables.isPublicFolderScan)
                {
                    foreach (DictionaryEntry publicStore in m_appVariables.hshEDBPublicFolder)
                    {
                        EDBPublicFolder l_edbPublicFolder = (EDBPublicFolder)publicStore.Value;
                        l_rtFolder = (EdbFolder)l_edbPublicFolder.PublicFolders[p_folderID] as EdbFolder;
                        break;
                    }
                }
                else
                {
                    EdbMailbox l_edbMailbox
                        = (EdbMailbox)m_appVariables.hshMailbox[p_mailboxID];
                    l_rtFolder = (EdbFolder)l_edbMailbox.MailBoxFolders[p_folderID] as EdbFolder;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            return l_rtFolder;

        }



        //contains the map of folder then tab num
        //which is creted during szero to build the heirarcy
        //get the tab num based on key of the map
        //which return array indexint32
        //this int32 is then sent to hsheedbtable to get the object

        #region Processing MAIL/CALENDAR/CONTACT messages
        private uint processMsgTask(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            // Turns a folder's cached item table into TaskIDs, each built from this reader's GUID,
            // the mailbox and folder IDs and the row's first column. It reloads them through
            // GetTaskList and returns its count. The array is sized to the row count, and if a
            // stop arrives while it is being filled, the check after the loop returns 0 before any
            // item is read.
            uint f_TaskMessageCnt = 0;
            TaskID[] f_TaskArray = null;
            object[] l_itemArray = null;
            int f_TaskArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return f_TaskMessageCnt;

                // One slot per row, e.g. a table of 25 rows yields an array of 25 IDs passed
                // together to the list method.
                f_TaskArray = new TaskID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    // Column 0 of each row holds the item ID that the list method later looks up
                    // in m_masterMessageOffsetHash.
                    f_TaskArray[f_TaskArrayIndex++] = new TaskID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return f_TaskMessageCnt;

                f_TaskMessageCnt = GetTaskList(p_oGetParams, f_TaskArray);

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_TaskArray = null;
                l_itemArray = null;
            }
            return f_TaskMessageCnt;

        }

        /// <summary>
        /// Same shape as processMsgTask for journal items, ending in GetJournalList with the
        /// caller's GetParams.
        /// </summary>
        private uint processMsgJournal(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint f_JournalMessageCnt = 0;
            JournalID[] f_JournalArray = null;
            object[] l_itemArray = null;
            int f_JournalArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return f_JournalMessageCnt;

                f_JournalArray = new JournalID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    f_JournalArray[f_JournalArrayIndex++] = new JournalID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return f_JournalMessageCnt;

                f_JournalMessageCnt = GetJournalList(p_oGetParams, f_JournalArray);

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_JournalArray = null;
                l_itemArray = null;
            }
            return f_JournalMessageCnt;

        }

        /// <summary>
        /// Same shape as processMsgTask for sticky notes, ending in GetNoteList.
        /// </summary>
        private uint processMsgStickyNote(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint f_NoteMessageCnt = 0;
            NoteID[] f_NoteArray = null;
            object[] l_itemArray = null;
            int f_NoteArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return f_NoteMessageCnt;

                f_NoteArray = new NoteID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    f_NoteArray[f_NoteArrayIndex++] = new NoteID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return f_NoteMessageCnt;

                f_NoteMessageCnt = GetNoteList(p_oGetParams, f_NoteArray);

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_NoteArray = null;
                l_itemArray = null;
            }
            return f_NoteMessageCnt;

        }

        /// <summary>
        /// Same shape as processMsgTask for appointments, ending in GetCalendarList, which also
        /// handles recurrence, time zone and .ics output per item.
        /// </summary>
        private uint processMsgCalendar(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint f_CalendarMessageCnt = 0;
            AppointmentID[] f_CalendarArray = null;
            object[] l_itemArray = null;
            int f_CalendarArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return f_CalendarMessageCnt;

                f_CalendarArray = new AppointmentID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    f_CalendarArray[f_CalendarArrayIndex++] = new AppointmentID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return f_CalendarMessageCnt;

                f_CalendarMessageCnt = GetCalendarList(p_oGetParams, f_CalendarArray);

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_CalendarArray = null;
                l_itemArray = null;
            }
            return f_CalendarMessageCnt;
        }

        /// <summary>
        /// Same shape as processMsgTask for contacts, ending in GetContactList with the caller's
        /// GetParams.
        /// </summary>
        private uint processMsgContact(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint ContactMessageCnt = 0;
            ContactID[] l_contactArray = null;
            object[] l_itemArray = null;
            int l_contactArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return ContactMessageCnt;

                l_contactArray = new ContactID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    l_contactArray[l_contactArrayIndex++] = new ContactID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return ContactMessageCnt;

                ContactMessageCnt = GetContactList(p_oGetParams, l_contactArray);

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_contactArray = null;
                l_itemArray = null;
            }
            return ContactMessageCnt;

        }

        /// <summary>
        /// Same shape as processMsgTask for mail. With GetParams it uses the filtering GetMailList
        /// overload; without them it uses the legacy overload, which goes through GetMail and
        /// writes EML files whenever they are missing.
        /// </summary>
        private uint processMsgMail(System.Data.DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint f_emailMessageCnt = 0;
            MailID[] f_emailArray = null;
            object[] l_itemArray = null;
            int f_emailArrayIndex = 0;

            try
            {

                if (m_appVariables.isStopEventRaised)
                    return f_emailMessageCnt;

                f_emailArray = new MailID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    l_itemArray = null;
                    l_itemArray = l_dataRow.ItemArray;
                    f_emailArray[f_emailArrayIndex++] = new MailID(this.m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_itemArray[0].ToString());
                }

                if (m_appVariables.isStopEventRaised)
                    return f_emailMessageCnt;

                if (p_oGetParams != null)
                {
                    f_emailMessageCnt = GetMailList(p_oGetParams, f_emailArray);
                }
                else
                {
                    f_emailMessageCnt = GetMailList(f_emailArray);
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                f_emailArray = null;
                l_itemArray = null;
            }
            return f_emailMessageCnt;
        }
        #endregion

        /// <summary>
        /// Reads one folder's items for a GetFolderItems request and returns how many items were
        /// raised. If the folder still holds an item table from an earlier read, each row is
        /// reloaded by ID through the processMsg* method chosen by container class, provided that
        /// content type is switched on. An empty container class is treated as mail, and any other
        /// class yields 0. Without a cached table, readFolderMessages reads the folder afresh.
        /// </summary>
        private uint getFolder(Object p_threadData, GetParams p_oGetParams)
        {

            ThreadParams f_threadParams = (ThreadParams)p_threadData;
            EdbFolder p_edbFolder = f_threadParams.edbFolder;

            uint f_folderItemsCnt = 0;
            try
            {
                if (p_edbFolder != null) //folder may be NULL
                {
                    if (m_appVariables.isStopEventRaised)
                        return f_folderItemsCnt;

                    // A non-empty cached table means the folder was read before, so its items are
                    // reloaded by ID instead of scanned again.
                    if (p_edbFolder.m_dtabItems != null && p_edbFolder.m_dtabItems.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(p_edbFolder.strContainerClass))
                        {
                            switch (p_edbFolder.strContainerClass)
                            {
                                case "IPF.Note":
                                    // Each content type needs both a scan object, set by Scan or
                                    // restored with saved state, and its own flag. With a null
                                    // scan object nothing in the folder is read.
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bMail)
                                        {
                                            f_folderItemsCnt = processMsgMail(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                                case "IPF.Appointment":
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bCalendar)
                                        {
                                            f_folderItemsCnt = processMsgCalendar(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                                case "IPF.Contact":
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bContact)
                                        {
                                            f_folderItemsCnt = processMsgContact(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                                case "IPF.StickyNote":
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bNote)
                                        {
                                            f_folderItemsCnt = processMsgStickyNote(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                                case "IPF.Journal":
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bJournal)
                                        {
                                            f_folderItemsCnt = processMsgJournal(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                                case "IPF.Task":
                                    if (m_appVariables.m_oScanObject != null)
                                    {
                                        if (m_appVariables.m_oScanObject.m_bTask)
                                        {
                                            f_folderItemsCnt = processMsgTask(
                                                p_edbFolder.m_dtabItems
                                                , p_edbFolder.strMailboxId
                                                , p_edbFolder.strFolderID, p_oGetParams);
                                        }
                                    }
                                    break;
                            }

                        }
                        else
                        {
                            if (m_appVariables.m_oScanObject != null)
                            {
                                if (m_appVariables.m_oScanObject.m_bMail)
                                {
                                    f_folderItemsCnt = processMsgMail(
                                        p_edbFolder.m_dtabItems
                                        , p_edbFolder.strMailboxId
                                        , p_edbFolder.strFolderID, p_oGetParams);
                                }
                            }
                        }
                    }
                    else
                    {
                        //if folder Items Query is Selected in Plugin/CLI Mode generate the eml files
                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.EnumMode.Equals(Mode.NATIVEPASSTHROUGH))
                            {
                                // The shared flag stays set for every later read on this instance,
                                // not only for this folder.
                                m_appVariables.m_generateEmlFile = true;
                            }
                        }


                        ThreadParams threadData = new ThreadParams(p_edbFolder);
                        // readFolderMessages raises each item as it is recovered, unlike the
                        // ID-based branch above, and returns how many were raised.
                        f_folderItemsCnt = readFolderMessages(threadData);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return f_folderItemsCnt;
        }

        //gets the mesage contents based on the offset


        private void getMessageFromOffset(EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            // Loads a message into its table from a stored offset. The offset's table name is
            // mapped to a table number through m_hshTabNameMap, and the number to an EdbTable
            // through m_hshEDBTable. The table then gets a fresh MsgParam before reading. An
            // unknown table name fails when the missing entry is unboxed to int and is logged; a
            // table number with no table is skipped without a log entry.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                //retrun the message as MAIL object
                //get table from the oofset
                //call get mail from table based onn
                int l_tabNum
                    = (int)m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable l_edbTable
                    = (EdbTable)m_appVariables.m_hshEDBTable[l_tabNum];

                MsgParam lv_objParam = new MsgParam();
                if (l_edbTable != null)
                {
                    l_edbTable.m_objParam = lv_objParam;
                    l_edbTable.getMessageFromOffset(p_edbMsgOffset);
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }

        #endregion

        #region IReader2 Functions
        /// <summary>
        /// Fixed sub-type string naming the format version this reader handles.
        /// </summary>
        public string GetReaderSubType()
        {
            return "2010";
        }

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }


        /// <summary>
        /// Builds the mailbox and folder model for the file and raises Mailbox and Folder events; a
        /// deep scan also raises every item. It returns false at once when no destination folder is
        /// set. Scan options are copied into shared state first: attachment filter, thread count,
        /// the scan object that switches content types on, and EML generation. A deep scan goes
        /// through EdbHelper's advance scan, while any other type reads the catalog, Mailbox and
        /// Folders tables directly. Progress goes through eGetPercentage, and any exception is
        /// logged and gives false.
        /// </summary>
        public bool Scan(ScanParams p_objScanParams)
        {
            bool l_bRetVal = false;
            SysReader2CommanMethods l_gAppMethods = null;
            scanObject l_oScanObject = null;
            try
            {
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                    return false;

                // Cleared first so a scan without GetParams does not inherit the filter of an
                // earlier scan.
                m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null)
                {
                    m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }

                m_appVariables.m_strEdbPath = m_strEdbPath;
                m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;

                l_gAppMethods = new SysReader2CommanMethods();
                l_oScanObject = new scanObject();
                l_gAppMethods.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref l_oScanObject);
                m_appVariables.m_oScanObject = l_oScanObject;
                l_gAppMethods = null;

                // Only native passthrough turns EML generation on here; other modes leave the flag
                // as it was.
                if (p_objScanParams.m_objMode == Mode.NATIVEPASSTHROUGH)
                {
                    m_appVariables.m_generateEmlFile = true;
                }
                //Folders gives FolderIds
                //Advance/Standard/FlashFrag scan switch
                if (p_objScanParams.m_objScanType == ScanType.DEEP)
                {
                    //Advance Scan
                    m_appVariables.m_bIsAdvanceScan = true;
                    // Removing before adding keeps exactly one subscription when Scan runs more
                    // than once on the same instance, so progress is not reported twice.
                    m_objHelper.updateScanStatus -= new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);

                    // On success the folders are walked with the advance-scan flag, which reads
                    // every folder's items as it is raised. Per-folder progress is reported as 50
                    // plus a share of 50, and a final 100 is sent afterwards.
                    if (m_objHelper.ProcessAdvanceScan())
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");
                        l_bRetVal = true;
                        readMailboxFolders(m_appVariables.isPublicFolderScan, true, false, null);
                        if (eGetPercentage != null)
                        {
                            eGetPercentage(100);
                        }
                        GC.Collect();
                    }
                    else
                    {
                        l_bRetVal = false;
                    }
                }
                else
                {
                    //Standard/FlashFrag Scan
                    //read the catalog, then the Mailbox and Folders tables it maps
                    EdbTable l_systableFlashTable = new EdbTable(m_appVariables);
                    // The catalog table is read first, from a fixed root page; the table-name and
                    // table lookups below are made after this read.
                    l_systableFlashTable.m_strTableName = "MSysObjects";
                    l_systableFlashTable.m_i32RootPgNo = 4;

                    l_systableFlashTable.ReadTable(true);
                    if (eGetPercentage != null)
                    {
                        eGetPercentage(40);
                    }
                    // A file without a "Mailbox" table is treated as a public-folder store, and
                    // every later branch follows isPublicFolderScan.
                    if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    {
                        m_appVariables.isPublicFolderScan = true;
                    }
                    else
                    {
                        m_appVariables.isPublicFolderScan = false;
                    }
                    if (m_appVariables.isPublicFolderScan)
                    {
                        EDBPublicFolder l_objPublicFolder = new EDBPublicFolder(m_appVariables);
                        // The public store lives in slot 0 of hshEDBPublicFolder, where
                        // GetAllMailBoxes, findFolder, readMailboxFolders and getTotalFolderCount
                        // look for it.
                        m_appVariables.hshEDBPublicFolder[0] = l_objPublicFolder;
                    }
                    if (!m_appVariables.isPublicFolderScan)
                    {
                        //reading mailbox table
                        if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        {
                            // The table name is mapped to a table number and the number to an
                            // EdbTable; hshMailbox is checked right after this read and logged
                            // with its count.
                            int l_tabnum = (int)m_appVariables.m_hshTabNameMap["Mailbox"]; //find the table in the hash
                            if (m_appVariables.m_hshEDBTable.ContainsKey(l_tabnum))
                            {
                                EdbTable l_objTempTable = (EdbTable)m_appVariables.m_hshEDBTable[l_tabnum];//if the mailbox doesnt exist in the file its null
                                l_objTempTable.ReadTable(true);//read the mailbox table
                            }
                        }
                        else
                        {
                            //If the data is there, but the returned value is 0 it indicates table does not exist at all in the Edb
                            //Final output will result in  No Msgs found,no folders extracted!
                            throw new EdbException(3758096435, "Could find Mailbox repository");
                        }


                        if (m_appVariables.hshMailbox.Count == 0)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Mailboxes " + m_appVariables.hshMailbox.Count.ToString());
                        }
                    }
                    if (eGetPercentage != null)
                    {
                        eGetPercentage(60);
                    }
                    // Each private mailbox has its own folders table named "Folders-" plus the
                    // formatted mailbox ID. A mailbox without such a table gets no folders read,
                    // with nothing logged.
                    if (m_appVariables.hshMailbox.Count != 0)
                    {
                        foreach (string mailBoxId in m_appVariables.hshMailbox.Keys)
                        {
                            EdbMailbox l_tempMailbox = (EdbMailbox)m_appVariables.hshMailbox[mailBoxId];
                            string mailboxIdForm = EdbMailbox.GetFormattedId(l_tempMailbox.strMailBoxId);
                            if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders-" + mailboxIdForm))
                            {
                                int l_tabnum = (int)m_appVariables.m_hshTabNameMap["Folders-" + mailboxIdForm]; //find the table in the hash
                                if (m_appVariables.m_hshEDBTable.ContainsKey(l_tabnum))
                                {
                                    EdbTable l_objTempTable = (EdbTable)m_appVariables.m_hshEDBTable[l_tabnum];//if the mailbox doesnt exist in the file its null
                                    l_objTempTable.ReadTable(true);//read the mailbox table
                                }
                            }
                        }
                    }
                    else
                    {
                        //Public Folder
                        //find the Folders table and read the folder
                        if (m_appVariables.isPublicFolderScan)
                        {
                            // A public store without a "Folders" table aborts the scan: the
                            // exception is caught below and Scan returns false. A private store
                            // with no mailboxes reaches neither branch and reads no folders table.
                            if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders"))
                            {
                                int l_tabnum = (int)m_appVariables.m_hshTabNameMap["Folders"]; //find the table in the hash
                                if (m_appVariables.m_hshEDBTable.ContainsKey(l_tabnum))
                                {
                                    EdbTable l_objTempTable = (EdbTable)m_appVariables.m_hshEDBTable[l_tabnum];//if the mailbox doesnt exist in the file its null
                                    l_objTempTable.ReadTable(true);//read the folder table
                                }
                            }
                            else
                            {
                                //If the data is there, but the returned value is 0 it indicates table does not exist at all in the Edb
                                //Final output will result in  No Msgs found,no folders extracted!
                                throw new EdbException(3758096485, "Could find Folder repository");
                            }
                        }
                    }
                    // With the tables read, the trees are walked to raise mailbox and folder
                    // events only: the advance flag is false and this is not a deserialize call.
                    readMailboxFolders(m_appVariables.isPublicFolderScan, false, false, null);
                    if (eGetPercentage != null)
                    {
                        eGetPercentage(100);
                    }
                    l_bRetVal = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                l_bRetVal = false;
            }

            return l_bRetVal;
        }

        #region Read Mailbox Folders
        /// <summary>
        /// Walks the mailbox and folder trees already held in shared state and raises Folder
        /// events, plus Mailbox events unless p_isDeserializeCall is true. With p_isAdvanceScan it
        /// first counts all folders for progress and then reads each folder's items as it is
        /// raised. A public store has two fixed roots, raised in turn. A private store walks every
        /// mailbox on the scan path, or only the mailbox keyed by p_mailboxKey on the GetAllFolders
        /// path.
        /// </summary>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, string p_mailboxKey)
        {
            EDBPublicFolder l_EDBPublicFolder = null;
            TORTEZA.SysMessagingItems.Mailbox l_mailbox;
            EdbFolder l_edbfolder;
            EdbFolder l_edbSearchFolder;


            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (p_isAdvanceScan)
                {
                    // The count must be complete before the first folder is read, because
                    // readFoldersForAdvanceScan divides by it.
                    getTotalFolderCount(p_isPublicStore);
                }

                if (p_isPublicStore)
                {
                    try
                    {
                        l_EDBPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (l_EDBPublicFolder != null)
                        {
                            //construct the mailbox
                            //raise the mailbox event with mailbox object
                            if (m_appVariables.isStopEventRaised)
                                return;

                            if (p_isDeserializeCall == false)//allow during serialize opertaion
                            {
                                if (eGetMailbox != null)
                                {
                                    l_mailbox = new TORTEZA.SysMessagingItems.Mailbox(
                                        new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), l_EDBPublicFolder.strPublicFolderId),
                                        l_EDBPublicFolder.Name
                                        );

                                    l_mailbox.m_isPublicStore = true;
                                    eGetMailbox(l_mailbox);

                                }
                            }
                            // The first fixed root key; its absence is logged as the IPM folder
                            // missing and ends the walk, so the second root is not raised either.
                            if (!l_EDBPublicFolder.PublicFolders.Contains("0100000000000006"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }

                            l_edbfolder
                                = (EdbFolder)l_EDBPublicFolder.PublicFolders["0100000000000006"];
                            // Root paths take the form "\\<store name>\<folder name>", and each
                            // child path appends "\<name>" to its parent's path.
                            l_edbfolder.FolderPath = @"\\" + l_EDBPublicFolder.Name + @"\" + l_edbfolder.strFolderName;

                            // The store ID is also passed as the parent folder ID for a root.
                            raiseFolderEvent(l_edbfolder, l_EDBPublicFolder.strPublicFolderId, l_EDBPublicFolder.Name, l_EDBPublicFolder.strPublicFolderId);

                            if (p_isAdvanceScan)
                            {
                                readFoldersForAdvanceScan(l_edbfolder);
                            }

                            addSubNodesForPublicFolders(l_edbfolder.FolderPath, ref l_edbfolder.alistSubFolderIds,
                                l_edbfolder.strFolderID, ref l_EDBPublicFolder, p_isAdvanceScan);
                            //the folder object contains
                            //folder related infor - fodlerid etc and list of subfolder ids

                            if (!l_EDBPublicFolder.PublicFolders.Contains("0100000000000009"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }
                            // The second fixed root is raised only after the whole first subtree
                            // has been walked.
                            l_edbSearchFolder = (EdbFolder)l_EDBPublicFolder.PublicFolders["0100000000000009"];
                            l_edbSearchFolder.FolderPath = @"\\" + l_EDBPublicFolder.Name + @"\" + l_edbSearchFolder.strFolderName;
                            raiseFolderEvent(l_edbSearchFolder, l_EDBPublicFolder.strPublicFolderId, l_EDBPublicFolder.Name, l_EDBPublicFolder.strPublicFolderId);

                            if (p_isAdvanceScan)
                            {
                                readFoldersForAdvanceScan(l_edbSearchFolder);
                            }

                            addSubNodesForPublicFolders(l_edbSearchFolder.FolderPath, ref l_edbSearchFolder.alistSubFolderIds,
                                l_edbSearchFolder.strFolderID, ref l_EDBPublicFolder, p_isAdvanceScan);
                        }
                    }
                    catch (Exception f_ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                    }
                }
                else
                {
                    // On the scan path every mailbox in hshMailbox is walked. On the GetAllFolders
                    // path only the requested key is walked, and a key missing from hshMailbox
                    // makes readPrivateStoreMailbox log and return.
                    if (p_isDeserializeCall == false)//for serial only
                    {
                        foreach (string mailBoxId in m_appVariables.hshMailbox.Keys)
                        {
                            readPrivateStoreMailbox(mailBoxId, p_isAdvanceScan, p_isDeserializeCall);
                        }
                    }
                    else
                    {
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }

                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_EDBPublicFolder = null;
                l_mailbox = null;
                l_edbfolder = null;
                l_edbSearchFolder = null;
            }
        }
        #endregion
        //Serialise and Deserialise Mailbox Reading
        #region Read Private Store Mailbox
        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            // Raises the Mailbox event (scan path only) and then each top-level folder of one
            // private mailbox with its subtree. Mailboxes whose stored or cleaned name contains
            // "/o", which also covers "/ou", are neither announced nor walked. Folder paths use
            // the cleaned display name, while events carry the stored name unchanged.
            try
            {
                string l_strMailboxName;
                EdbMailbox l_edbMailbox
                            = (EdbMailbox)m_appVariables.hshMailbox[key];
                if (m_appVariables.isStopEventRaised)
                    return;

                if (p_isDeserializeCall == false)//allow during serialize opertaion
                {
                    // The Mailbox event is tested against the stored name as it is; the folder
                    // walk below tests the cleaned name.
                    if (!(l_edbMailbox.strMailBoxName.Contains("/o") || l_edbMailbox.strMailBoxName.Contains("/ou")))
                    {
                        if (eGetMailbox != null)
                        {

                            TORTEZA.SysMessagingItems.Mailbox l_mailbox
                                        = new TORTEZA.SysMessagingItems.Mailbox(
                                            new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), l_edbMailbox.strMailBoxId),
                                            l_edbMailbox.strMailBoxName
                                            );
                            eGetMailbox(l_mailbox);
                        }
                    }
                }
                // A name containing a NUL loses its last character, so the NUL is expected to be
                // the final character. For example, "Mailbox - Sales\0" becomes "Mailbox - Sales",
                // and the two steps below turn it into "Sales".
                if (l_edbMailbox.strMailBoxName.Contains("\0"))
                {
                    l_strMailboxName = l_edbMailbox.strMailBoxName.Remove(l_edbMailbox.strMailBoxName.Length - 1);
                }
                else
                {
                    l_strMailboxName = l_edbMailbox.strMailBoxName;
                }
                l_strMailboxName = l_strMailboxName.Replace("Mailbox -", "");
                l_strMailboxName = l_strMailboxName.Trim();
                // The same "/o" test on the cleaned name decides whether any folder of this
                // mailbox is raised.
                if (!(l_strMailboxName.Contains("/o") || l_strMailboxName.Contains("/ou")))
                {
                    if (l_edbMailbox.alistSubFolderIds.Count != 0)
                    {
                        // Top-level folder IDs are looked up by string key, and IDs with no folder
                        // entry are skipped.
                        for (int iMailbox = 0; iMailbox < l_edbMailbox.alistSubFolderIds.Count; iMailbox++)
                        {
                            EdbFolder l_edbTempFolder
                                = (EdbFolder)l_edbMailbox.MailBoxFolders[l_edbMailbox.alistSubFolderIds[iMailbox].ToString()];

                            //Assigning the container class to EDB of FolderClass ++ Assigning the corresponding folder Type
                            if (l_edbTempFolder != null)
                            {
                                // For example, mailbox "Sales" and folder "Inbox" give the path
                                // "\\Sales\Inbox".
                                l_edbTempFolder.FolderPath = @"\\" + l_strMailboxName + @"\" + l_edbTempFolder.strFolderName;
                                raiseFolderEvent(l_edbTempFolder, l_edbMailbox.strMailBoxId, l_edbMailbox.strMailBoxName, l_edbMailbox.strMailBoxId);

                                if (p_isAdvanceScan)
                                {
                                    readFoldersForAdvanceScan(l_edbTempFolder);
                                }

                                addSubNodes(l_edbTempFolder.FolderPath, ref l_edbTempFolder.alistSubFolderIds, 
                                    l_strMailboxName, l_edbTempFolder.strFolderID, ref l_edbMailbox, p_isAdvanceScan);


                            }
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        #endregion
        #region Get Total Folder Count
        /// <summary>
        /// Adds the number of folders in the tree to m_totalFoldersInEDB without raising anything.
        /// For a public store both fixed roots must exist, or nothing is counted; then the two
        /// roots count as two and their descendants are added recursively. For a private store each
        /// mailbox's top-level folders and their descendants are counted. A failure in one mailbox
        /// is ignored and counting moves on, and a stop ends the mailbox loop.
        /// </summary>
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            try
            {
                if (p_isPublicStore)
                {
                    try
                    {
                        EDBPublicFolder l_EDBPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (l_EDBPublicFolder != null)
                        {
                            if (!l_EDBPublicFolder.PublicFolders.Contains("0100000000000006"))
                            {
                                return;
                            }
                            if (!l_EDBPublicFolder.PublicFolders.Contains("0100000000000009"))
                            {
                                return;
                            }
                            EdbFolder l_edbParent
                                = (EdbFolder)l_EDBPublicFolder.PublicFolders["0100000000000006"];
                            EdbFolder l_edbSearchFolder
                                = (EdbFolder)l_EDBPublicFolder.PublicFolders["0100000000000009"];

                            // One increment for each of the two fixed roots.
                            ++m_totalFoldersInEDB;
                            ++m_totalFoldersInEDB;

                            addSubNodesForPublicFolders(ref l_edbParent.alistSubFolderIds, ref l_EDBPublicFolder);
                            addSubNodesForPublicFolders(ref l_edbSearchFolder.alistSubFolderIds, ref l_EDBPublicFolder);
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    //find out total number of folders in
                    //each mailbox and child folder
                    foreach (string mailBoxId in m_appVariables.hshMailbox.Keys)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        EdbMailbox l_edbMailbox
                                   = (EdbMailbox)m_appVariables.hshMailbox[mailBoxId];
                        try
                        {
                            if (l_edbMailbox.alistSubFolderIds.Count != 0)
                            {
                                for (int iMailbox = 0; iMailbox < l_edbMailbox.alistSubFolderIds.Count; iMailbox++)
                                {
                                    EdbFolder l_edbTempFolder
                                        = (EdbFolder)l_edbMailbox.MailBoxFolders[l_edbMailbox.alistSubFolderIds[iMailbox].ToString()];

                                    if (l_edbTempFolder != null)
                                    {
                                        ++m_totalFoldersInEDB;
                                        addSubNodes
                                            (ref l_edbTempFolder.alistSubFolderIds, ref l_edbMailbox);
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
            catch
            {
            }
        }
        #endregion
        #region Subroutine for getTotalFilderCount
        /// <summary>
        /// Counts each listed child ID that resolves to a public folder and recurses into its
        /// children. Each child has its own try, so a failing child is skipped and its siblings are
        /// still counted. A stop request ends the loop at the current level.
        /// </summary>
        public void addSubNodesForPublicFolders(ref ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder l_edbSubNode
                            = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (l_edbSubNode != null)
                        {
                            ++m_totalFoldersInEDB;
                            if (l_edbSubNode.alistSubFolderIds.Count != 0)
                            {
                                addSubNodesForPublicFolders(ref l_edbSubNode.alistSubFolderIds, ref p_objMailbox);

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
        /// Private-store counterpart of the counter above. Here the try wraps the whole loop, so an
        /// exception stops counting the rest of that level, while the caller's level carries on
        /// because the nested call catches its own failure.
        /// </summary>
        public void addSubNodes(ref ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder l_edbSubNode
                            = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (l_edbSubNode != null)
                        {
                            ++m_totalFoldersInEDB;
                            if (l_edbSubNode.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(ref l_edbSubNode.alistSubFolderIds, ref p_objMailbox);

                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
        #region Subroutine for readFolderMailboxes
        /// <summary>
        /// Depth-first walk of one public-folder level. Each resolved child gets its path (parent
        /// path + "\" + name), a Folder event naming this parent ID, an item read in advance scans,
        /// and then its own children, all before the next sibling. For example, "\\Public\IPM" with
        /// child "Projects" gives "\\Public\IPM\Projects". Per-child exceptions are logged and the
        /// walk continues with the next sibling.
        /// </summary>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            for (int i = 0; i < p_alistSubNodeIds.Count; i++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder l_edbSubNode
                            = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i]];
                        if (l_edbSubNode != null)
                        {
                            l_edbSubNode.FolderPath = p_currentFolderPath + @"\" + l_edbSubNode.strFolderName;
                            raiseFolderEvent(l_edbSubNode, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);

                            //Advance Scan Here
                            if (p_isAdvanceScan)
                            {
                                readFoldersForAdvanceScan(l_edbSubNode);
                            }
                            //end here




                            //raise event here
                            if (l_edbSubNode.alistSubFolderIds.Count != 0)
                            {
                                addSubNodesForPublicFolders(l_edbSubNode.FolderPath, ref l_edbSubNode.alistSubFolderIds,
                                    l_edbSubNode.strFolderID, ref p_objMailbox, p_isAdvanceScan);

                            }
                        }
                    }
                }
                catch (Exception f_ex)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Private-store counterpart of the walk above: same order and same path rule, with events
        /// carrying the mailbox ID and stored mailbox name. The try wraps the whole loop, so an
        /// exception ends the remaining siblings at that level. mailBoxName is passed down
        /// unchanged.
        /// </summary>
        public void addSubNodes(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            try
            {
                for (int i = 0; i < p_alistSubNodeIds.Count; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i].ToString()))
                    {
                        EdbFolder l_edbSubNode
                            = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i]];
                        if (l_edbSubNode != null)
                        {
                            l_edbSubNode.FolderPath = p_currentFolderPath + @"\" + l_edbSubNode.strFolderName;
                            raiseFolderEvent(l_edbSubNode, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);

                            //Advance Scan Here
                            if (p_isAdvanceScan)
                            {
                                readFoldersForAdvanceScan(l_edbSubNode);
                            }
                            //end here




                            //raise event here
                            if (l_edbSubNode.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(l_edbSubNode.FolderPath, ref l_edbSubNode.alistSubFolderIds
                                    , mailBoxName, l_edbSubNode.strFolderID, ref p_objMailbox, p_isAdvanceScan);

                            }
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        #endregion
        #region Subroutine for readNodes
        /// <summary>
        /// Reads and raises every item in one folder during an advance scan. It then raises the
        /// folder's completion event with a FolderID typed from the container class and reports
        /// progress. Progress maps folders read onto 50 to 100 percent with integer arithmetic:
        /// after 3 folders of 12, 50 + (3*50)/12 = 50 + 12 = 62.
        /// </summary>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            ThreadParams l_tParams = null;
            uint numOfCases = 0;

            try
            {
                if (p_edbFolder != null)//folder may be NULL
                {
                    try
                    {
                        l_tParams = new ThreadParams(p_edbFolder);
                        numOfCases = readFolderMessages(l_tParams);
                        ClsFolderCompletion lv_objFolderCompletion = new ClsFolderCompletion();
                        lv_objFolderCompletion.m_objFolderID
                            = new FolderID(this.m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                        lv_objFolderCompletion.m_uiFolderItemsCnt = numOfCases;
                        FolderID lv_FolderID = lv_objFolderCompletion.m_objFolderID as FolderID;
                        switch (p_edbFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                lv_FolderID.m_FolderType = (int)FolderType.CALENDARITEM;
                                break;
                            case "IPF.Contact":
                                lv_FolderID.m_FolderType = (int)FolderType.CONTACTITEM;
                                break;
                            case "IPF.Journal":
                                lv_FolderID.m_FolderType = (int)FolderType.JOURNALITEM;
                                break;
                            case "IPF.StickyNote":
                                lv_FolderID.m_FolderType = (int)FolderType.NOTEITEM;
                                break;
                            case "IPF.Task":
                                lv_FolderID.m_FolderType = (int)FolderType.TASKITEM;
                                break;
                            case "IPF.Note":
                                lv_FolderID.m_FolderType = (int)FolderType.MAIL;
                                break;
                            default:
                                lv_FolderID.m_FolderType = (int)FolderType.OTHERS;
                                break;

                        }

                        if (eFolderItemsCompletion != null)
                        {
                            eFolderItemsCompletion(lv_objFolderCompletion);
                        }
                        m_currentFolderCountInEDB++;
                        // The product is formed before dividing, so the share is rounded down
                        // once; 7 of 9 folders gives 350/9 = 38, reported as 88.
                        int intTemPer = (m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB;
                        if (eGetPercentage != null)
                        {
                            eGetPercentage(50 + intTemPer);
                        }
                    }
                    catch (Exception f_ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_tParams = null;
            }
        }
        #endregion
        #region Raise Folder Event
        /// <summary>
        /// Builds a Folder carrying this reader's composite FolderID, the mailbox name, the parent
        /// ID and the folder name, and copies the folder's path. It sets the folder type on both
        /// the Folder and its FolderID from the container class: IPF.Note is mail, and unknown
        /// classes are OTHERS. Nothing is built, raised or counted without an eGetFolder subscriber
        /// or after a stop.
        /// </summary>
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId)
        {
            TORTEZA.SysMessagingItems.Folder l_objFolder = null;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eGetFolder != null)
                {
                    l_objFolder
                        = new TORTEZA.SysMessagingItems.Folder(
                            new FolderID(this.m_ReaderGuid.ToString(), p_mailboxID, p_edbFolder.strFolderID),
                            p_mailboxName,
                            p_parentFolderId,
                            p_edbFolder.strFolderName
                            );
                    l_objFolder.m_folderPath = p_edbFolder.FolderPath;
                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            l_objFolder.m_FolderType = FolderType.CALENDARITEM;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.CALENDARITEM;
                            break;
                        case "IPF.Contact":
                            l_objFolder.m_FolderType = FolderType.CONTACTITEM;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.CONTACTITEM;
                            break;
                        case "IPF.Journal":
                            l_objFolder.m_FolderType = FolderType.JOURNALITEM;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.JOURNALITEM;
                            break;
                        case "IPF.StickyNote":
                            l_objFolder.m_FolderType = FolderType.NOTEITEM;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.NOTEITEM;
                            break;
                        case "IPF.Task":
                            l_objFolder.m_FolderType = FolderType.TASKITEM;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.TASKITEM;
                            break;
                        case "IPF.Note":
                            l_objFolder.m_FolderType = FolderType.MAIL;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.MAIL;
                            break;
                        default:
                            l_objFolder.m_FolderType = FolderType.OTHERS;
                            l_objFolder.m_objFolderID.m_FolderType = (int)FolderType.OTHERS;
                            break;

                    }


                    eGetFolder(l_objFolder);
                    m_uiFoldersRaised++;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_objFolder = null;
            }
        }
        #endregion

        /// <summary>
        /// Forwards a folder object to eGetFolder; unlike the mailbox forwarder below, it does not
        /// check the stop flag.
        /// </summary>
        private void f_objFolderTab_eGetFolder(object p_obj)
        {

            try
            {
                if (eGetFolder != null)
                {
                    eGetFolder(p_obj);
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
            }

        }


        /// <summary>
        /// Forwards a mailbox object to eGetMailbox unless a stop has been requested.
        /// </summary>
        private void f_objMailboxTab_eGetMailbox(object p_obj)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eGetMailbox != null)
                {
                    eGetMailbox(p_obj);
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
            }
        }
        //raising event
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            // Handler Scan attaches to EdbHelper's progress event. It relays the percentage
            // unchanged, and any exception thrown by a subscriber is swallowed, so progress
            // reporting cannot end the scan.
            try
            {
                if (eGetPercentage != null)
                {
                    eGetPercentage(p_intPer);
                }
            }
            catch
            {

            }
        }
        #region Raise journal,Sticky Note,Task,Calendar,Contact and MailEvents
        /// <summary>
        /// Used while scanning. It gives the item a fresh composite JournalID built from this
        /// reader's GUID and the mailbox, folder and message IDs, sets its path and folder type,
        /// and raises the event. The item is left untouched when there is no subscriber or a stop
        /// was requested.
        /// </summary>
        private void raiseJournalEvent(string p_mailboxID, string p_folderId, string p_messageID
            , JournalItem p_JournalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventJournalFound != null)
                {
                    p_JournalItem.Journal_ID = new JournalID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    // FolderID is a reference type (it is obtained with as), so setting the type
                    // through this local changes the ID stored on the item.
                    FolderID l_objFolderID = p_JournalItem.Journal_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventJournalFound != null)
                    {
                        eventJournalFound(p_JournalItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Same steps as raiseJournalEvent, with a NoteID and eventNoteFound.
        /// </summary>
        private void raiseNoteEvent(string p_mailboxID, string p_folderId, string p_messageID
            , NoteItem p_NoteItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventNoteFound != null)
                {
                    p_NoteItem.Note_ID = new NoteID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    FolderID l_objFolderID = p_NoteItem.Note_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventNoteFound != null)
                    {
                        eventNoteFound(p_NoteItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Same steps as raiseJournalEvent, with a TaskID and eventTaskFound.
        /// </summary>
        private void raiseTaskEvent(string p_mailboxID, string p_folderId, string p_messageID
                    , TaskItem p_TaskItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventTaskFound != null)
                {
                    p_TaskItem.Task_ID = new TaskID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    FolderID l_objFolderID = p_TaskItem.Task_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventTaskFound != null)
                    {
                        eventTaskFound(p_TaskItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Same steps as raiseJournalEvent, with an AppointmentID and eventCalendarFound.
        /// </summary>
        private void raiseCalendarEvent(string p_mailboxID, string p_folderId, string p_messageID
                            , AppointmentItem p_CalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventCalendarFound != null)
                {
                    p_CalItem.Appointment_ID = new AppointmentID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;
                    FolderID l_objFolderID = p_CalItem.Appointment_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventCalendarFound != null)
                    {
                        eventCalendarFound(p_CalItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Same steps as raiseJournalEvent, with a ContactID and eventContactFound; the path goes
        /// into FoldePath.
        /// </summary>
        private void raiseContactEvent(string p_mailboxID, string p_folderId, string p_messageID
                            , ContactItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventContactFound != null)
                {
                    p_ContactItem.Contact_ID = new ContactID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;
                    FolderID l_objFolderID = p_ContactItem.Contact_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventContactFound != null)
                    {
                        eventContactFound(p_ContactItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Unlike the other raise helpers, this one writes the EML when EML generation is on and
        /// sets the mail's IDs and paths even when nobody subscribes to eGetMail; only the final
        /// raise depends on a subscriber. The EML is written before the composite ID is assigned.
        /// </summary>
        private void raiseEmailEvent(string p_mailboxID, string p_folderId, string p_messageID
                            , Mail p_emailItem, string p_emlFilePath, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (p_emailItem != null)
                {
                    if (m_appVariables.m_generateEmlFile)
                    {
                        MailManipulator l_objMailMani = new MailManipulator();
                        if (p_emailItem != null)
                        {
                            // processMail builds a non-empty path only when the same
                            // m_generateEmlFile flag is on, so this branch gets the real file name
                            // rather than the empty one.
                            l_objMailMani.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, m_strDestFolderPath);
                        }
                    }

                    p_emailItem.m_objMailID = new MailID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;
                    FolderID l_objFolderID = p_emailItem.m_objMail_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    
                    if (eGetMail != null)
                    {
                        eGetMail(p_emailItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Maps a container class to a FolderType with exact, case-sensitive matching:
        /// IPF.Appointment is calendar, IPF.Contact contact, IPF.Journal journal, IPF.StickyNote
        /// note, IPF.Task task and IPF.Note mail; anything else is OTHERS. A null or empty class
        /// leaves the existing type unchanged, whereas raiseFolderEvent and readMail turn it into
        /// OTHERS.
        /// </summary>
        private static void SetFolderTypeInFolderID(ref FolderID p_objFolderID, string p_containerClass)
        {
            try
            {
                //Assigning the container class to EDB ++ Assigning the corresponding folder Type

                if (!string.IsNullOrEmpty(p_containerClass))
                {
                    switch (p_containerClass)
                    {
                        case "IPF.Appointment":
                            p_objFolderID.m_FolderType = (int)FolderType.CALENDARITEM;
                            break;
                        case "IPF.Contact":
                            p_objFolderID.m_FolderType = (int)FolderType.CONTACTITEM;
                            break;
                        case "IPF.Journal":
                            p_objFolderID.m_FolderType = (int)FolderType.JOURNALITEM;
                            break;
                        case "IPF.StickyNote":
                            p_objFolderID.m_FolderType = (int)FolderType.NOTEITEM;
                            break;
                        case "IPF.Task":
                            p_objFolderID.m_FolderType = (int)FolderType.TASKITEM;
                            break;
                        case "IPF.Note":
                            p_objFolderID.m_FolderType = (int)FolderType.MAIL;
                            break;
                        default:
                            p_objFolderID.m_FolderType = (int)FolderType.OTHERS;
                            break;
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

        }
        #endregion
        /// <summary>
        /// Reads all items of one folder straight from the file and raises each through the
        /// process* method for the folder's container class, returning how many were raised. Only
        /// classes whose content flag is on in the scan object are processed. An empty class is
        /// treated as mail, and any other class reads rows but raises nothing. Rows with an empty
        /// first column, the item ID, are skipped, and a row that throws is logged and skipped.
        /// </summary>
        private uint readFolderMessages(Object p_threadData)
        {
            //IMPORTANT: PATCH :
            //At this level i dunno Folder type is CALENDAR/MAIL/CONTACT/...
            //init a switch and appropritaly return the folder items based on the case

            uint folderItemsCount = 0;
            ThreadParams f_threadParams = (ThreadParams)p_threadData;
            EdbFolder p_edbFolder = f_threadParams.edbFolder;
            if (p_edbFolder != null)
            {

                if (m_appVariables.isStopEventRaised)
                    return folderItemsCount;

                DataTable f_dataTableMessages = p_edbFolder.GetFolderItems();
                bool l_isMessageGenerated = false;

                if (f_dataTableMessages != null && f_dataTableMessages.Rows != null)
                {
                    //for each element if the folder table - it should havve a message  - folder item ID - "ICON" of  byte type which if 03 00 00 or 07  
                    foreach (DataRow f_dataRow in f_dataTableMessages.Rows)
                    {
                        l_isMessageGenerated = false;
                        try
                        {
                            if (m_appVariables.isStopEventRaised)
                                break;

                            object[] f_objRowArray = f_dataRow.ItemArray;
                            // Reading column 3 means a row with fewer than four columns throws
                            // here and is skipped by the catch, before any processing.
                            string l_temp = f_objRowArray[3].ToString();
                            if (f_objRowArray[0] != null)
                            {
                                if (!string.IsNullOrEmpty(f_objRowArray[0].ToString()))
                                {
                                    if (!string.IsNullOrEmpty(p_edbFolder.strContainerClass))
                                    {
                                        switch (p_edbFolder.strContainerClass)
                                        {
                                            case "IPF.Note":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bMail)
                                                    {
                                                        l_isMessageGenerated = processMail(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                            case "IPF.Appointment":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bCalendar)
                                                    {
                                                        l_isMessageGenerated = processCalendar(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                            case "IPF.Contact":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bContact)
                                                    {
                                                        l_isMessageGenerated = processContact(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                            case "IPF.StickyNote":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bNote)
                                                    {
                                                        l_isMessageGenerated = processStickyNote(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                            case "IPF.Journal":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bJournal)
                                                    {
                                                        l_isMessageGenerated = processJournal(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                            case "IPF.Task":
                                                if (m_appVariables.m_oScanObject != null)
                                                {
                                                    if (m_appVariables.m_oScanObject.m_bTask)
                                                    {
                                                        l_isMessageGenerated = processTask(p_edbFolder, f_objRowArray);
                                                        if (l_isMessageGenerated)
                                                            ++folderItemsCount;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        if (m_appVariables.m_oScanObject != null)
                                        {
                                            if (m_appVariables.m_oScanObject.m_bMail)
                                            {
                                                l_isMessageGenerated = processMail(p_edbFolder, f_objRowArray);
                                                if (l_isMessageGenerated)
                                                    ++folderItemsCount;
                                            }
                                        }
                                    }
                                }
                            }
                            f_objRowArray = null;
                        }
                        catch (Exception f_ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString()); 
                        }
                    }
                }
                // a read cut short (Stop, the demo limit) keeps no item table: the next read reads the folder again
                if (m_appVariables.isStopEventRaised)
                    p_edbFolder.m_dtabItems = null;
            }
            return folderItemsCount;
        }

        #region Processing JOURNAL/STICKYNOTE/TASK/CALENDAR/CONTACT/MAIL messages
        /// <summary>
        /// Recovers one journal row through the folder, prepares embedded attachments, raises
        /// attachment events with the scan-time filter, records the message offset and raises the
        /// journal event. Returns true only when the item was raised. A stop request between steps
        /// returns false, and an exception is logged and returns false.
        /// </summary>
        private bool processJournal(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                if (p_edbFolder.GetJournal(p_itemArray, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    // Runs before the attachment pass so m_embededAttachmentOffset holds this
                    // row's embedded offsets.
                    if (l_genericMessageItem != null)
                        checkEmbededAttachment(ref l_genericMessageItem);

                    if (l_attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(l_genericMessageItem
                            , p_edbFolder.strMailboxId
                            , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                            , l_attachOffsetList
                            , TORTEZA.SysMessagingItems.IPMClassType.JOURNALITEM, m_AttachFilter);

                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                      string.Empty, l_genericMessageItem, l_messageOffset);

                    //raises, event nad hash entry
                    p_messageIsGenerated = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return p_messageIsGenerated;
        }

        /// <summary>
        /// Sticky-note counterpart of processJournal, recovering through GetNote and tagging
        /// attachments with the NOTE class.
        /// </summary>
        private bool processStickyNote(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                if (p_edbFolder.GetNote(p_itemArray, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (l_genericMessageItem != null)
                        checkEmbededAttachment(ref l_genericMessageItem);

                    if (l_attachOffsetList != null)
                    {
                        raiseAttachmentEventObj(l_genericMessageItem
                            , p_edbFolder.strMailboxId
                            , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                            , l_attachOffsetList
                            , TORTEZA.SysMessagingItems.IPMClassType.NOTE, m_AttachFilter);

                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                  string.Empty, l_genericMessageItem, l_messageOffset);
                    //raises, event nad hash entry
                    p_messageIsGenerated = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return p_messageIsGenerated;
        }

        /// <summary>
        /// Task counterpart of processJournal, recovering through GetTask and tagging attachments
        /// with the TASKITEM class.
        /// </summary>
        private bool processTask(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                if (p_edbFolder.GetTask(p_itemArray, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (l_genericMessageItem != null)
                        checkEmbededAttachment(ref l_genericMessageItem);

                    if (l_attachOffsetList != null)
                    {

                        raiseAttachmentEventObj(l_genericMessageItem
                            , p_edbFolder.strMailboxId
                            , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                            , l_attachOffsetList
                            , TORTEZA.SysMessagingItems.IPMClassType.TASKITEM, m_AttachFilter);

                    }
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                  string.Empty, l_genericMessageItem, l_messageOffset);

                    //raises, event nad hash entry
                    p_messageIsGenerated = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            return p_messageIsGenerated;
        }

        /// <summary>
        /// Calendar counterpart of processJournal, with two extra steps. Appointments whose start
        /// or end year is 1 or 9999 (the years of DateTime.MinValue and MaxValue) return true, so
        /// they count toward the folder total, yet raise no event and no attachments. With EML
        /// generation on, an .ics file is written to the destination before attachments are raised.
        /// </summary>
        private bool processCalendar(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                if (p_edbFolder.GetCalendar(p_itemArray, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {

                    if (m_appVariables.isStopEventRaised)
                        return false;


                    TORTEZA.SysMessagingItems.AppointmentItem l_objtmp =
                         l_genericMessageItem as TORTEZA.SysMessagingItems.AppointmentItem;
                    if (l_objtmp != null)
                    {
                        // For example, an End of 01/01/0001 returns true here, before
                        // checkEmbededAttachment and before any offset is recorded for the row.
                        if (l_objtmp.Start.Year == 1 || l_objtmp.End.Year == 1 || l_objtmp.End.Year == 9999 || l_objtmp.Start.Year == 9999)
                        {
                            return true;
                        }
                    }

                    if (l_genericMessageItem != null)
                        checkEmbededAttachment(ref l_genericMessageItem);

                    // The .ics file is written from the typed appointment, so an item that is not
                    // an AppointmentItem writes none.
                    if (m_appVariables.m_generateEmlFile)
                    {
                        if (l_objtmp != null)
                        {
                            TORTEZA.SysReader2Helper.SysReader2CommanMethods l_objSysMeth = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                            l_objSysMeth.CreateIcsFile(ref l_objtmp, m_strDestFolderPath);
                            l_objSysMeth = null;
                        }
                    }

                    if (l_attachOffsetList != null)
                    {

                        raiseAttachmentEventObj(l_genericMessageItem
                            , p_edbFolder.strMailboxId
                            , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                            , l_attachOffsetList
                            , TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENTITEM, m_AttachFilter);
                    }

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                        string.Empty, l_genericMessageItem, l_messageOffset);

                    //raises, event nad hash entry
                    p_messageIsGenerated = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return p_messageIsGenerated;
        }

        /// <summary>
        /// Contact counterpart of processJournal, recovering through GetContact and tagging
        /// attachments with the CONTACTITEM class.
        /// </summary>
        private bool processContact(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                if (p_edbFolder.GetContact(p_itemArray, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (l_genericMessageItem != null)
                        checkEmbededAttachment(ref l_genericMessageItem);

                    if (l_attachOffsetList != null)
                    {

                        raiseAttachmentEventObj(l_genericMessageItem
                            , p_edbFolder.strMailboxId
                            , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                            , l_attachOffsetList
                            , TORTEZA.SysMessagingItems.IPMClassType.CONTACTITEM, m_AttachFilter);

                    }

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                        string.Empty, l_genericMessageItem, l_messageOffset);

                    //raises, event nad hash entry
                    p_messageIsGenerated = true;
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }

            return p_messageIsGenerated;
        }

        /// <summary>
        /// Recovers one mail row, passing true as GetMessageAsObject's second argument. With EML
        /// generation on, the EML path is derived as in readMail and raiseEmailEvent writes the
        /// file; otherwise an empty path is passed. A false or null result means not raised, and so
        /// does any exception, which this catch does not log.
        /// </summary>
        private bool processMail(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool p_messageIsGenerated = false;
            string l_emlFilePath = string.Empty;
            GenericMessageItem l_genericMessageItem = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_attachOffsetList = null;

            try
            {
                // Function calls mime externally
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out l_genericMessageItem,
                    out l_messageOffset, out l_attachOffsetList))
                {
                    if (l_genericMessageItem != null)
                    {
                        // e.g. destination "D:\out" and item ID "1234" give
                        // "D:\out\<guid>_1234.eml", the same name readMail later checks for.
                        if (m_appVariables.m_generateEmlFile)
                        {
                            //fast mime chnages lies elow
                            l_emlFilePath = m_strDestFolderPath + @"\" + this.m_ReaderGuid.ToString() + "_" + p_itemArray[0].ToString() + ".eml";
                        }

                        if (m_appVariables.isStopEventRaised)
                            return false;

                        if (l_genericMessageItem != null)
                            checkEmbededAttachment(ref l_genericMessageItem);

                        if (l_attachOffsetList != null)
                        {
                            raiseAttachmentEvent(ref l_genericMessageItem
                                , p_edbFolder.strMailboxId
                                , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                , l_attachOffsetList, m_AttachFilter);
                        }

                        if (m_appVariables.isStopEventRaised)
                            return false;

                        raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                            l_emlFilePath, l_genericMessageItem, l_messageOffset);

                        //raises, event nad hash entry
                        p_messageIsGenerated = true;
                    }
                    else
                    {
                        p_messageIsGenerated = false;
                    }
                }
                else
                {
                    p_messageIsGenerated = false;
                }
            }
            catch
            {
                p_messageIsGenerated = false;
            }
            finally
            {
                l_emlFilePath = null;
                l_genericMessageItem = null;
            }

            return p_messageIsGenerated;
        }

        /// <summary>
        /// Distribution-list counterpart of raiseContactEvent, reached from raiseGenericMsgEvent
        /// when the item is a DistListItem.
        /// </summary>
        private void raiseDistListEvent(string p_mailboxID, string p_folderId, string p_messageID
                            , DistListItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (eventDistListFound != null)
                {
                    p_ContactItem.DistList_ID = new DistributionListID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    FolderID l_objFolderID = p_ContactItem.DistList_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);
                    if (eventDistListFound != null)
                    {
                        eventDistListFound(p_ContactItem);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Records the row's offset in m_masterMessageOffsetHash under its item ID first, so later
        /// Get* calls and Serialize see it even when no event follows. It then dispatches on the
        /// item's exact runtime type name, upper-cased; a subclass or any other type matches no
        /// case and raises nothing. Each case passes the folder's mailbox ID, folder ID, path and
        /// container class, and the mail case also passes the EML path.
        /// </summary>
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray,
           string f_emlFilePath, GenericMessageItem f_genericMessageItem, EdbMessageOffset f_edbMessageOffset)
        {
            try
            {
                {
                    {
                        // The item ID is the first column of the row, the same key the read*
                        // methods use when reloading.
                        m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
                        switch (f_genericMessageItem.GetType().ToString().ToUpper())
                        {
                            case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                                Mail f_tempEmail = f_genericMessageItem as Mail;
                                if (f_tempEmail != null)
                                {
                                    raiseEmailEvent(p_edbFolder.strMailboxId
                                        , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                        , f_tempEmail, f_emlFilePath
                                        , p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                }
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                AppointmentItem f_tempCal = f_genericMessageItem as AppointmentItem;
                                raiseCalendarEvent(p_edbFolder.strMailboxId
                                    , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                    , f_tempCal, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                            // Both type names share one case: the item is tried as a ContactItem
                            // first and, failing that, as a DistListItem.
                            case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                                ContactItem f_tempContact = f_genericMessageItem as TORTEZA.SysMessagingItems.ContactItem;
                                if (f_tempContact != null)
                                {
                                    raiseContactEvent(p_edbFolder.strMailboxId
                                        , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                        , f_tempContact, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                    break;
                                }

                                DistListItem f_tempList = f_genericMessageItem as TORTEZA.SysMessagingItems.DistListItem;
                                if (f_tempList != null)
                                {
                                    raiseDistListEvent(p_edbFolder.strMailboxId
                                        , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                        , f_tempList, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                }
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                                TaskItem f_tempTask = f_genericMessageItem as TaskItem;
                                raiseTaskEvent(p_edbFolder.strMailboxId
                                    , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                    , f_tempTask, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                                JournalItem f_tempJournal = f_genericMessageItem as JournalItem;
                                raiseJournalEvent(p_edbFolder.strMailboxId
                                    , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                    , f_tempJournal, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                NoteItem f_tempNotes = f_genericMessageItem as NoteItem;
                                raiseNoteEvent(p_edbFolder.strMailboxId
                                    , p_edbFolder.strFolderID, p_itemArray[0].ToString()
                                    , f_tempNotes, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                                break;
                        }
                    }
                }

            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Prepares and raises each attachment of a non-mail item, then records attachment offsets
        /// for later GetAttachment calls. For each attachment in turn, an embedded one first gets
        /// its offset copied into the master hash. Its ID is then replaced by a composite
        /// AttachmentID carrying the item's IPM class, its extension or size is set, the filter may
        /// drop its data, and the event is raised. A stop request ends either loop.
        /// </summary>
        private void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem
            , string p_mailBoxId, string p_folderId, string p_mailId
            , ArrayList p_attachOffsetList
            , TORTEZA.SysMessagingItems.IPMClassType p_objType
            , AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                if (p_GenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_GenericItem.Attachments.Count; i++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if ((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).IsEmbeded == true)
                        {
                            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem
                                = (TORTEZA.SysMessagingItems.Mail)(p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).EmbeddedMessage;

                            // Both hashes are keyed by the attachment's original ID string, so the
                            // copy has to happen before the ID object is replaced below. An
                            // existing entry is not overwritten.
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID))
                            {
                                this.m_masterAttachmentOffsetHash[(p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[(p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID];
                            }
                        }

                        //assign complete reference to the attachment
                        //of the post email item
                        string l_templId = (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID;
                        (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID
                            = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, l_templId, p_objType);

                        //PATCH For fast mime HERE
                        //do not write filename as it conatins data

                        if ((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).IsEmbeded)
                        {
                            (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension = ".eml";
                        }
                        else
                        {
                            // Embedded messages get the ".eml" extension, while other attachments
                            // take their size from the data array; a 2048-byte array sets FileSize
                            // to 2048. This happens before filtering, so a filtered attachment
                            // keeps its size but loses its data.
                            if ((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray != null)
                            {
                                (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).FileSize
                                = (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray.Length;
                            }
                        }

                        if (p_oAttachFilter != null)
                        {
                            // Contact photos are exempt from filtering here, unlike in
                            // raiseAttachmentEvent.
                            if ((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AttachmentContactPhoto == false)
                            {
                                if (p_oAttachFilter.ExcludeAll)
                                {
                                    (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray = null;
                                }
                                if (p_oAttachFilter.ExcludeSpecific)
                                {
                                    if (!string.IsNullOrEmpty((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension))
                                    {
                                        // The extension is matched case-insensitively as a
                                        // substring of the whole exclusion string: with
                                        // ExtToExclude ".exe;.zip", an attachment with ".ZIP" has
                                        // its data removed, as does any extension occurring inside
                                        // that string.
                                        if (p_oAttachFilter.ExtToExclude.ToLower().Contains((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension.ToLower()))
                                        {
                                            (p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray = null;
                                        }
                                    }
                                }
                            }
                        }

                        if (eGetAttachment != null)
                        {
                            eGetAttachment((p_GenericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment));
                        }
                    }
                }

                if (p_attachOffsetList != null)
                {
                    // Plain attachments are recorded from the offset list returned with the item,
                    // and the first entry per ID wins. Each element is cast to AttachmentOffset as
                    // it is enumerated.
                    foreach (AttachmentOffset l_tempOffsetObj in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(l_tempOffsetObj.m_attachmentId))
                        {

                            this.m_masterAttachmentOffsetHash[l_tempOffsetObj.m_attachmentId] = l_tempOffsetObj;
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {

                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());


            }
        }
        //Attachment Embeded Support added
        private int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize)
        {

            // Walks an item's attachments recursively and returns the running total size. An
            // embedded message adds its Mail Size and then the totals of its own attachments, a
            // plain attachment adds its data length, and one without data adds nothing. Each
            // embedded attachment's offset is stored in m_embededAttachmentOffset, and its
            // EmailItemWorker wrapper is replaced by the Mail inside. Example: a 1000-byte file
            // plus an embedded mail of Size 5000 holding a 200-byte file gives 1000 + 5000 + 200 =
            // 6200.
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int attachObjectIndex = 0; attachObjectIndex < p_oGenericItem.Attachments.Count; attachObjectIndex++)
                    {
                        TORTEZA.SysMessagingItems.Attachment p_attachments = (TORTEZA.SysMessagingItems.Attachment)p_oGenericItem.Attachments[attachObjectIndex];
                        if (p_attachments != null)
                        {
                            if (p_attachments.IsEmbeded == true)
                            {
                                // The offset must be read from the wrapper before the next line
                                // replaces the wrapper with the Mail, after which it is no longer
                                // reachable here.
                                this.m_embededAttachmentOffset[p_attachments.Attachment_ID.m_strAttachmentID] = (p_attachments.EmbeddedMessage as EmailItemWorker).m_edbMessageOffset;
                                p_attachments.EmbeddedMessage = (p_attachments.EmbeddedMessage as EmailItemWorker).m_oMail;
                                TORTEZA.SysMessagingItems.Mail l_emailItem = (TORTEZA.SysMessagingItems.Mail)p_attachments.EmbeddedMessage;
                                p_attachmentSize += l_emailItem.Size;
                                p_attachmentSize = processEmbededAttachment(l_emailItem, p_attachmentSize);
                            }
                            else
                            {
                                if (p_attachments.AsArray != null)
                                    p_attachmentSize += p_attachments.AsArray.Length;
                            }
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            return p_attachmentSize;
        }

        /// <summary>
        /// Starts a fresh embedded-offset map for one item and fills it through
        /// processEmbededAttachment, returning the total size computed there, or 0 on failure.
        /// Because the map is replaced, the previous item's offsets are gone, so this must run for
        /// an item immediately before that item's attachment events.
        /// </summary>
        private int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem)
        {
            int l_attachmentSize = 0;
            try
            {
                this.m_embededAttachmentOffset = new Hashtable();

                l_attachmentSize = processEmbededAttachment(p_oGenericMsgItem, 0);
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            return l_attachmentSize;
        }

        /// <summary>
        /// Mail counterpart of raiseAttachmentEventObj, with the same order of steps. The composite
        /// AttachmentID is built without an IPM class, and the filter applies to every attachment,
        /// contact photos included.
        /// </summary>
        private void raiseAttachmentEvent(ref GenericMessageItem p_genericItem
            , string p_mailBoxId, string p_folderId
            , string p_mailId, ArrayList p_attachOffsetList
           , AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                if (p_genericItem.Attachments != null)
                {
                    for (int i = 0; i < p_genericItem.Attachments.Count; i++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if ((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).IsEmbeded == true)
                        {
                            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).EmbeddedMessage;
                            if (!this.m_masterAttachmentOffsetHash.ContainsKey((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID))
                            {
                                this.m_masterAttachmentOffsetHash[(p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[(p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID];
                            }
                        }

                        //assign complete reference to the attachment
                        //of the post email item
                        string l_templId = (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID.m_strAttachmentID;
                        (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Attachment_ID
                            = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, l_templId);

                        //PATCH For fast mime HERE
                        //do not write filename as it conatins data
                        if ((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).IsEmbeded)
                        {
                            (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension = ".eml";
                        }
                        else
                        {
                            if ((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray != null)
                            {
                                (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).FileSize
                                = (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray.Length;
                            }
                        }
                        // Same exclusion rules as in raiseAttachmentEventObj: ExcludeAll drops all
                        // data, and ExcludeSpecific drops data whose extension occurs in
                        // ExtToExclude, ignoring case.
                        if (p_oAttachFilter != null)
                        {
                            if (p_oAttachFilter.ExcludeAll)
                            {
                                (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific)
                            {
                                if (!string.IsNullOrEmpty((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension))
                                {
                                    if (p_oAttachFilter.ExtToExclude.ToLower().Contains((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).Extension.ToLower()))
                                    {
                                        (p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment).AsArray = null;
                                    }
                                }
                            }
                        }
                        if (eGetAttachment != null)
                        {
                            eGetAttachment((p_genericItem.Attachments[i] as TORTEZA.SysMessagingItems.Attachment));
                        }
                    }
                }

                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset l_tempOffsetObj in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (!this.m_masterAttachmentOffsetHash.ContainsKey(l_tempOffsetObj.m_attachmentId))
                        {

                            this.m_masterAttachmentOffsetHash[l_tempOffsetObj.m_attachmentId] = l_tempOffsetObj;
                        }
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        #endregion

        #region Stop-Reset function
        /// <summary>
        /// Sets the shared stop flag. Work in progress ends at its next stop check rather than at
        /// once, and the flag stays set until Reset or DeSerialize clears it. Always returns true.
        /// </summary>
        public bool StopProcess()
        {
            raiseStopEvent(true);
            return true;
        }

        /// <summary>
        /// Clears the stop flag so the same instance can scan or read again.
        /// </summary>
        public void Reset()
        {
            raiseStopEvent(false);
        }

        //Global Instance for a Particular EDB Reader Object ,and we are setting those global variables to true upon calling StopProcess and to false upon calling Reset function

        internal void raiseStopEvent(bool p_raiseEvent)
        {
            // The flag lives on the shared ApplicationVariables, where every loop in this class
            // polls it.
            try
            {
                m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
        }
        #endregion
        #endregion

        #region IReader2 Member


        /// <summary>
        /// Interface wrapper over readJournal; any exception gives null.
        /// </summary>
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            JournalItem l_oJournalItem = null;
            try
            {
                l_oJournalItem = readJournal(p_objJournalID, p_objGetParams);
            }
            catch
            {

            }
            return l_oJournalItem;
        }

        /// <summary>
        /// Interface wrapper over readNote; any exception gives null.
        /// </summary>
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            NoteItem l_oNoteItem = null;
            try
            {
                l_oNoteItem = readNote(p_objNoteID, p_objGetParams);
            }
            catch
            {

            }
            return l_oNoteItem;
        }

        /// <summary>
        /// Interface wrapper over readTask; any exception gives null.
        /// </summary>
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            TaskItem l_oTaskItem = null;
            try
            {
                l_oTaskItem = readTask(p_objTaskID, p_objGetParams);
            }
            catch
            {

            }
            return l_oTaskItem;
        }

        /// <summary>
        /// Interface wrapper over readDistList; any exception gives null.
        /// </summary>
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            DistListItem l_oDLItem = null;
            try
            {
                l_oDLItem = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch
            {

            }
            return l_oDLItem;
        }
        /// <summary>
        /// Reloads one distribution list like readContact. It shares EdbContact.m_hshContactMap and
        /// the CONTACT map kind, tags attachment IDs with the DISTLISTITEM class, and returns null
        /// when the folder yields no message.
        /// </summary>
        private DistListItem readDistList(TORTEZA.SysMessagingItems.DistributionListID p_objContactId, GetParams p_oGetParams)
        {
            DistListItem f_returnContact = null;

            string l_strContactID = string.Empty;
            string l_strFolderID = string.Empty;
            string l_strMailboxID = string.Empty;
            EdbMessageOffset l_emailMessageOffset = null;
            GenericMessageItem f_oGenericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            EdbFolder l_ContainerFolder = null;
            AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                {
                    l_oAttachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null)
                {
                    l_strContactID = p_objContactId.strDistributionListID;
                    l_strFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    l_strMailboxID = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return null;

                    if (!string.IsNullOrEmpty(l_strContactID) && !string.IsNullOrEmpty(l_strFolderID) && !string.IsNullOrEmpty(l_strMailboxID))
                    {
                        l_emailMessageOffset = this.m_masterMessageOffsetHash[l_strContactID] as EdbMessageOffset;
                        EdbContact.m_hshContactMap[l_strContactID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (l_emailMessageOffset != null)
                            getMessageFromOffset(l_emailMessageOffset, l_strContactID);

                        l_ContainerFolder = findFolder(l_strMailboxID, l_strFolderID);
                        if (l_ContainerFolder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam f_objParam = new MsgParam();
                                l_ContainerFolder.GetGenericMessage(l_strContactID, ref f_oGenericMessageItem, ref l_emailMessageOffset, ref f_attachOffsetList, ref f_objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }

                        if (f_oGenericMessageItem == null)
                        {
                            return null;
                        }

                        checkEmbededAttachment(ref f_oGenericMessageItem);
                        // o/p : mail object, attachmetn offsets, list of attachments objects
                        if (l_ContainerFolder != null && f_attachOffsetList != null)
                        {
                            raiseAttachmentEventObj(f_oGenericMessageItem
                                , p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID
                                , l_ContainerFolder.strFolderID, l_strContactID
                                , f_attachOffsetList
                                , TORTEZA.SysMessagingItems.IPMClassType.DISTLISTITEM, l_oAttachFilter);
                        }
                        f_returnContact = f_oGenericMessageItem as DistListItem;

                        //set the composite id
                        f_returnContact.DistList_ID = p_objContactId;
                        if (l_ContainerFolder != null)
                        {
                            f_returnContact.FolderPath = l_ContainerFolder.FolderPath;
                        }

                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace.ToString());
            }
            finally
            {
                l_strContactID = null;
                l_emailMessageOffset = null;
                l_ContainerFolder = null;
                l_oAttachFilter = null;
            }
            return f_returnContact;
        }

        /// <summary>
        /// Reads each ID through readDistList and raises eventDistListFound for each result,
        /// returning the count raised. A null array or an exception ends the loop and returns the
        /// count so far. There is no stop check between items; readDistList itself returns null
        /// once a stop is requested.
        /// </summary>
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            uint l_uiMsgCnt = 0;
            DistListItem l_oDLItem = null;
            try
            {
                foreach (DistributionListID l_oDLId in p_objMailId)
                {
                    l_oDLItem = readDistList(l_oDLId, p_objGetParams);
                    if (l_oDLItem != null)
                    {
                        if (eventDistListFound != null)
                        {
                            eventDistListFound(l_oDLItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Interface wrapper over readContact; any exception gives null.
        /// </summary>
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            ContactItem l_oContactItem = null;
            try
            {
                l_oContactItem = readContact(p_objContactID, p_objGetParams);
            }
            catch
            {

            }
            return l_oContactItem;
        }

        /// <summary>
        /// Interface wrapper over readCalendar; any exception gives null.
        /// </summary>
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            AppointmentItem l_oCalendarItem = null;
            try
            {
                l_oCalendarItem = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch
            {

            }
            return l_oCalendarItem;
        }

        /// <summary>
        /// Interface wrapper over readMail with the caller's GetParams, which decide filtering and
        /// whether an EML file is written.
        /// </summary>
        public Mail GetMail(GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            Mail l_oMail = null;
            try
            {
                l_oMail = readMail(p_objMailId, p_objGetParams);
            }
            catch
            {

            }
            return l_oMail;
        }

       
        /// <summary>
        /// Contact version of the list pattern: it reads each ID through readContact, raises
        /// eventContactFound, and counts only items actually raised. A null array gives 0.
        /// </summary>
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            uint l_uiMsgCnt = 0;
            ContactItem l_oContactItem = null;
            try
            {
                foreach (ContactID l_OContactId in p_objContactIDs)
                {
                    l_oContactItem = readContact(l_OContactId, p_objGetParams);
                    if (l_oContactItem != null)
                    {
                        if (eventContactFound != null)
                        {
                            eventContactFound(l_oContactItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Calendar version of the list pattern, reading through readCalendar and raising
        /// eventCalendarFound; any exception ends the loop with the count so far.
        /// </summary>
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            uint l_uiMsgCnt = 0;
            AppointmentItem l_oCalItem = null;
            try
            {
                foreach (AppointmentID l_OCalId in p_objCalendarIDs)
                {
                    l_oCalItem = readCalendar(l_OCalId, p_objGetParams);
                    if (l_oCalItem != null)
                    {
                        if (eventCalendarFound != null)
                        {
                            eventCalendarFound(l_oCalItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Note version of the list pattern, reading through readNote and raising eventNoteFound.
        /// </summary>
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            uint l_uiMsgCnt = 0;
            NoteItem l_oNoteItem = null;
            try
            {
                foreach (NoteID l_oNoteId in p_objNotesIDs)
                {
                    l_oNoteItem = readNote(l_oNoteId, p_objGetParams);
                    if (l_oNoteItem != null)
                    {
                        if (eventNoteFound != null)
                        {
                            eventNoteFound(l_oNoteItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Task version of the list pattern, reading through readTask and raising eventTaskFound.
        /// </summary>
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            uint l_uiMsgCnt = 0;
            TaskItem l_oTaskItem = null;
            try
            {
                foreach (TaskID l_oTaskId in p_objTaskIDs)
                {
                    l_oTaskItem = readTask(l_oTaskId, p_objGetParams);
                    if (l_oTaskItem != null)
                    {
                        if (eventTaskFound != null)
                        {
                            eventTaskFound(l_oTaskItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Journal version of the list pattern, reading through readJournal and raising
        /// eventJournalFound.
        /// </summary>
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            uint l_uiMsgCnt = 0;
            JournalItem l_oJournalItem = null;
            try
            {
                foreach (JournalID l_oJrnId in p_objJournalIDs)
                {
                    l_oJournalItem = readJournal(l_oJrnId, p_objGetParams);
                    if (l_oJournalItem != null)
                    {
                        if (eventJournalFound != null)
                        {
                            eventJournalFound(l_oJournalItem);
                            ++l_uiMsgCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_uiMsgCnt;
        }

        /// <summary>
        /// Filtered counterpart of the legacy GetMailList. It reads through GetMail with the
        /// caller's GetParams and checks the stop flag after each read, so the mail read when a
        /// stop arrives is not raised. Any exception is swallowed and the count so far returned,
        /// and a null array gives 0.
        /// </summary>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            uint l_emailCnt = 0;
            Mail lv_objMailMessage = null;
            try
            {
                //for each mailID in the array
                //note: need to pass the folderID too
                foreach (MailID l_mailId in p_objMailId)
                {
                    lv_objMailMessage = GetMail(p_objGetParams, l_mailId);

                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (lv_objMailMessage != null)
                    {
                        if (eGetMail != null)
                        {
                            eGetMail(lv_objMailMessage);
                            ++l_emailCnt;
                        }
                    }
                }
            }
            catch
            {

            }
            return l_emailCnt;
        }

        /// <summary>
        /// GetParams overload of GetFolderItems; processFolderItems catches its own failures and
        /// returns 0 for them.
        /// </summary>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            uint l_folderItemsCnt = 0;
            l_folderItemsCnt = processFolderItems(p_objFolderIds, p_objGetParams);
            return l_folderItemsCnt;
        }

        #endregion
    }
}
