/*
 * Reads a mail store file of the 2003 format version and hands its contents to the caller through
 * events: mailboxes, folders, mail, calendar, contact, task, note, journal and distribution-list
 * items, and attachments. Scan reads the catalog table and decides between a public-folder store
 * and a mailbox store by whether a table named "Mailbox" exists. It then loads the Mailbox and
 * Folders tables and walks each folder tree, raising mailbox and folder events. Folder reads go
 * through getFolder and readFolderMessages, which record item offsets in m_masterMessageOffsetHash
 * and attachment offsets in m_masterAttachmentOffsetHash; the Get... and Get...List methods later
 * look items up by ID through those tables. All of this shares one ApplicationVariables object,
 * whose stop flag the read loops poll, and Serialize/DeSerialize save and restore it with the
 * offset tables so a later instance can serve reads without a new scan.
 */
#region NameSpaceInclusions
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Oyster.Math;
#endregion NameSpaceInclusions
namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// An instance carries the reader GUID, the two offset tables and the shared
    /// ApplicationVariables. The class is marked Serializable, but the state kept across runs is
    /// what Serialize writes explicitly: the GUID, both offset tables and m_appVariables. Most
    /// methods catch and log their own exceptions, so a caller sees failure as a null result, a
    /// zero count or a false return. The key checks in the constructors are the exception: they
    /// throw to the caller.
    /// </summary>
    [Serializable]
    public class Edb2003 : EdbEngine.IEDBEngine, TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
    {
        /// <summary>
        /// Shared state passed to the helpers constructed with it: table maps, mailbox and folder
        /// maps, scan options, output paths and the stop flag. DeSerialize replaces this reference
        /// outright, so values set on it before a deserialize are lost unless the saved object
        /// holds them too.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// Callers subscribe to these. Each raise site checks for a null delegate first, and
        /// several counters grow only when a handler is attached: GetAllMailBoxes, the Get...List
        /// methods and the folder counter in raiseFolderEvent. With no subscribers, those calls
        /// report zero.
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        public event TORTEZA.Reader.FolderFound eGetFolder;
        public event TORTEZA.Reader.MailFound eGetMail;
        public event TORTEZA.Reader.AttachmentFound eGetAttachment;
        /// <summary>
        /// Receives progress as a percentage. A normal scan reports 40, 60 and 100. An advance scan
        /// first forwards the helper's own values, then reports 50 plus each folder's share of the
        /// second half.
        /// </summary>
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage;
        public event TORTEZA.Reader.FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Raised by raiseDistListEvent during folder walks and by GetDistributionItemsList on
        /// reads by ID.
        /// </summary>
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;

        #region Constructor
        #region Edb2003_ConOverload-1
        /// <summary>
        /// Constructor with Load case
        /// </summary>
        /// <param name="p_strkey">key required to create the reader</param>
        public Edb2003(string p_strkey)
        {
            // Both key checks run before any field is set, so a missing or wrong key leaves no
            // half-built reader. A null or empty key raises ArgumentNullException; any value other
            // than the fixed key string raises a plain Exception.
            if (string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);
            
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
                throw new Exception();

            // This load constructor sets up only what a later DeSerialize needs. Page size, header
            // size, paths and the reader GUID stay unset, so m_ReaderGuid is Guid.Empty until a
            // saved state restores one.
            m_appVariables = new EdbEngine.ApplicationVariables();
            // The enum value's GetHashCode is stored as the numeric format version; for an
            // int-backed enum that is the numeric value itself.
            m_appVariables.m_formatVersion = EdbEngine.FormatVersion.EXCHANGE2003.GetHashCode();

            // The offset tables start empty. Folder reads fill them and Serialize writes them out,
            // so lookups by ID find no offset until one of those has happened.
            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            // Scan copies m_strEdbPath into m_appVariables, so a Scan on an instance built here
            // copies an empty path unless the public field is set first.
            m_strEdbPath = "";

            // Default for the VerifyUnicode property.
            g_bVerifyUnicode = true;

            // log4net reads its settings from the application's configuration file; each
            // constructor repeats this call.
            log4net.Config.XmlConfigurator.Configure();

            // The helper is built after m_appVariables so both refer to the same shared object.
            m_objHelper = new EdbHelper(m_appVariables);
        }
        #endregion Edb2003_ConOverload-1

        #region Edb2003_ConOverload-2
        /// <summary>
        /// Constructor with scan case
        /// </summary>
        /// <param name="p_strEdbPath">path of the edb file</param>
        /// <param name="p_strDestFolderPath">destination folder for recovered items</param>
        /// <param name="p_edbPageSize">page size of the edb file</param>
        /// <param name="p_strkey">key required to create the reader</param>
        public Edb2003(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
        {
            // Same key checks as the load constructor, again before any state is created.
            if(string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
                throw new Exception();

            m_appVariables = new EdbEngine.ApplicationVariables();

            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            m_strEdbPath = "";

            g_bVerifyUnicode = true;

            // A fresh GUID per instance. It becomes part of every mailbox, folder, item and
            // attachment ID this reader issues, and of each .eml file name it builds. IDs
            // therefore name this instance unless DeSerialize later restores a saved GUID.
            m_ReaderGuid = Guid.NewGuid();

            m_appVariables.m_formatVersion     = EdbEngine.FormatVersion.EXCHANGE2003.GetHashCode();
            m_appVariables.m_ReaderGuid = this.m_ReaderGuid;
            // The destination folder is kept both in m_appVariables and in the property. Scan
            // returns false while the property is empty, and .eml and .ics files are written under
            // it.
            m_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath                = p_strDestFolderPath;

            // The source path is stored three times: m_strEdbPath (which Scan copies back into
            // m_appVariables), m_strSrcFilePath and m_appVariables.m_strEdbPath.
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            m_appVariables.m_strEdbPath        = p_strEdbPath;

            // Derives the companion .stm path from the edb path. For example, C:\data\priv1.edb
            // splits into C:\data and priv1.edb; the name becomes priv1.stm and the result
            // C:\data\priv1.stm. Only the exact spellings .edb and .EDB are replaced, and every
            // occurrence in the name is replaced. A name such as priv1.Edb keeps its extension, so
            // the .stm path then equals the edb path.
            string temp_sDirectoryName = System.IO.Path.GetDirectoryName(p_strEdbPath);
            string temp_svFileName = System.IO.Path.GetFileName(p_strEdbPath);

            if (temp_svFileName.Contains(".edb"))
                temp_svFileName = temp_svFileName.Replace(".edb", ".stm");
            else if (temp_svFileName.Contains(".EDB"))
                temp_svFileName = temp_svFileName.Replace(".EDB", ".STM");
            m_appVariables.strStmPath = temp_sDirectoryName + "\\" + temp_svFileName;

            // The caller supplies the page size; the body size below is derived from it.
            m_appVariables.m_intPageSize       = p_edbPageSize;

            m_objHelper = new EdbHelper(m_appVariables);

            //Assign values to common section of appvaribles

            m_appVariables.m_intHeaderSize = 40;
            // Each page is treated as a 40-byte header plus a body. With a 4096-byte page, the
            // body is 4056 bytes.
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // Configure log file.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Builds a reader from a saved state file. It first configures a fresh
        /// ApplicationVariables the same way the scan constructor does, then DeSerialize replaces
        /// it with the saved one. Non-empty destination and source paths from the parameters then
        /// override the saved paths. IDs issued afterwards carry the GUID read from the file.
        /// </summary>
        public Edb2003(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
        {
            if(string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
                throw new Exception();

            m_appVariables = new EdbEngine.ApplicationVariables();

            m_masterMessageOffsetHash = new Hashtable();
            m_masterAttachmentOffsetHash = new Hashtable();

            m_strEdbPath = "";

            g_bVerifyUnicode = true;

            m_appVariables.m_formatVersion     = EdbEngine.FormatVersion.EXCHANGE2003.GetHashCode();
            m_appVariables.m_intPageSize       = p_edbPageSize;

            m_objHelper = new EdbHelper(m_appVariables);

            //Assign values to common section of appvaribles

            m_appVariables.m_intHeaderSize = 40;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;
            
            // Configure log file.
            log4net.Config.XmlConfigurator.Configure();

            // On success, this replaces m_appVariables with the saved object, so the page size and
            // header size set above give way to the saved values. When the path is empty or the
            // file is missing, the object configured above stays in place and no mailboxes or
            // folders are loaded.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);

            // Parameter paths replace the saved ones only when non-empty. Either way, the
            // properties are then synced from m_appVariables.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;

            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;

            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;

            m_strSrcFilePath = m_appVariables.m_strEdbPath;
        }
        #endregion Edb2003_ConOverload-2
        #endregion Constructor

        /// <summary>
        ///     Gets or sets the VerifyUnicode.
        /// </summary>
        /// <value>The g_b verify unicode.</value>
        public bool VerifyUnicode
        {
            get { return g_bVerifyUnicode; }
            set { g_bVerifyUnicode = value; }
        }

        /// <summary>
        /// Helper that runs the advance scan and reports its progress through updateScanStatus.
        /// Every constructor builds it with that constructor's m_appVariables.
        /// </summary>
        internal EdbHelper m_objHelper;

        /// <summary>
        /// Backing store for m_ReaderGuid; Guid.Empty until a constructor or DeSerialize sets it.
        /// </summary>
        internal System.Guid m_GUID;
        #region IREADER_SERIALIZATION & DESERIALIZATION

        /// <summary>
        /// Gets or sets the Reader guid value.
        /// </summary>
        /// <value>The g_ guid.</value>
        public Guid m_ReaderGuid
        {
            get { return m_GUID; }
            set { m_GUID = value; }
        }

        /// <summary>
        /// Backing store for m_strDestFolderPath, the folder that receives .eml and .ics output.
        /// </summary>
        internal string m_strFolderPath;
        /// <summary>
        ///     Gets or sets the destination folder path.
        /// </summary>
        /// <value>The g_Str destination folder path.</value>
        public string m_strDestFolderPath
        {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }

        /// <summary>
        /// Backing store for m_strSrcFilePath, set from the edb path by the scan and resume
        /// constructors.
        /// </summary>
        internal string m_strSrcFile;
        /// <summary>
        ///     Gets or sets the source file path.
        /// </summary>
        /// <value>The g_Str source file path.</value>
        public string m_strSrcFilePath
        {
            get { return m_strSrcFile; }
            set { m_strSrcFile = value; }
        }
        #endregion


        #region Variable Declaration
        #region GlobalVariables
        /// <summary>
        ///     The g_ message offset hash
        /// </summary>
        internal Hashtable m_masterMessageOffsetHash;
        /// <summary>
        ///     The g_ attachment offset hash
        /// </summary>
        internal Hashtable m_masterAttachmentOffsetHash;
        /// <summary>
        ///     The offsets of embedded attachments of the current item
        /// </summary>
        internal Hashtable m_embededAttachmentOffset;
        /// <summary>
        ///     The Logger
        /// </summary>
        internal static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("EDB Engine");
        /// <summary>
        ///     The total number of folders in the edb file
        /// </summary>
        internal int m_totalFoldersInEDB;
        /// <summary>
        ///     The number of folders processed so far
        /// </summary>
        internal int m_currentFolderCountInEDB;
        /// <summary>
        ///     The number of folder events raised
        /// </summary>
        [NonSerialized]
        private uint m_uiFoldersRaised;

        /// <summary>
        /// Attachment filter for items read during folder walks. Scan resets it to null and takes
        /// it from the scan's get-params when present. The read... methods use the filter from
        /// their own GetParams instead.
        /// </summary>
        private TORTEZA.MailExaminerCommon.AttachFilterOptions m_AttachFilter;
        #endregion
        #region LOCAL-VARIABLES
        /// <summary>
        /// Source edb path. Scan copies it into m_appVariables before reading, so a change here
        /// takes effect at the next Scan.
        /// </summary>
        public String m_strEdbPath;

        /// <summary>
        /// Private; reached through VerifyUnicode and set to true by the constructors.
        /// </summary>
        private bool g_bVerifyUnicode;
        #region Events

        #region Events-Inheritted
        /// <summary>
        /// Item events for the non-mail types. The raise...Event methods fire them during folder
        /// walks, and the Get...List methods fire them on reads by ID.
        /// </summary>
        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;        
        #endregion

        #endregion
        #endregion LOCAL-VARIABLES
        #endregion Variable Declaration
        #region PublicMethods
        #region Edb2003_PublicMethodsEngine
        #region ReaderSubType

        /// <summary>
        /// Fixed sub-type string that identifies this reader's format.
        /// </summary>
        public string GetReaderSubType()
        {
            return "2003";
        }
        #endregion

        #region ReaderGuid

        /// <summary>
        /// Returns the GUID embedded in every ID this instance issues.
        /// </summary>
        public Guid GetReaderGuid()
        {
            return this.m_ReaderGuid;
        }
        #endregion

        #region Scan

        /// <summary>
        /// Runs one scan and returns whether it completed. Without a destination folder it returns
        /// false at once. An advance scan hands the work to the helper and then walks all folders
        /// while reading their items. A normal scan reads the catalog, Mailbox and Folders tables
        /// itself, then walks folders without reading items. Any exception is logged and turns the
        /// result to false, but events raised before it stand.
        /// </summary>
        public bool Scan(TORTEZA.MailExaminerCommon.ScanParams p_objScanParams)
        {
            bool bScanStatus = false;
            TORTEZA.SysReader2Helper.SysReader2CommanMethods objSysReader2CommonMethods = null;
            TORTEZA.SysReader2Helper.scanObject objScanObject = null;

            try
            {
                if(string.IsNullOrEmpty(m_strDestFolderPath))
                    return false;

                // Scan settings are copied into the shared object before anything reads them:
                // source path and thread count.
                m_appVariables.m_strEdbPath = this.m_strEdbPath;
                m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;
                objSysReader2CommonMethods = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                objScanObject = new TORTEZA.SysReader2Helper.scanObject();
                // Cleared first so a filter from a previous scan does not carry over when this
                // scan has no get-params.
                m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null)
                    m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                // GetScanObject fills objScanObject from the list. Its m_bMail, m_bCalendar and
                // sibling flags later decide which container classes getFolder and
                // readFolderMessages process.
                objSysReader2CommonMethods.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref objScanObject);
                m_appVariables.m_oScanObject = objScanObject;
                objSysReader2CommonMethods = null;

                // RECOVER mode switches .eml generation on. Nothing in this class switches it back
                // off, so it stays on for later reads on this instance unless DeSerialize loads a
                // saved value.
                if (p_objScanParams.m_objMode == TORTEZA.MailExaminerCommon.Mode.RECOVER)
                    m_appVariables.m_generateEmlFile = true;

                //-----------------------------------------------
                // NOTE :: See if scan is advance scan
                //-----------------------------------------------
                if (p_objScanParams.m_objScanType == TORTEZA.MailExaminerCommon.ScanType.ADVANCE)
                {
                    // Removing the handler before adding it keeps repeated advance scans from
                    // subscribing it twice. Removing a handler that is not attached does nothing.
                    m_appVariables.m_bIsAdvanceScan = true;
                    m_objHelper.updateScanStatus -= new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    
                    // ProcessAdvanceScan prepares the store. A true result leads to a folder walk
                    // that also reads each folder's items and reports progress; false ends the
                    // scan with false.
                    if (m_objHelper.ProcessAdvanceScan())
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");

                        bScanStatus = true;
                        // The store kind comes from m_appVariables, as the helper left it. The
                        // advance flag makes the walk count folders first and read items per
                        // folder.
                        readMailboxFolders(m_appVariables.isPublicFolderScan, true, false, null);

                        if (eGetPercentage != null)
                            eGetPercentage(100);

                        // Collects garbage once the whole walk has finished.
                        System.GC.Collect();
                    }
                    else
                        bScanStatus = false;

                    return bScanStatus;
                }


                // Get the root page for objects-table using predefined page number
                // i.e. 4 (Page Number of Objects-Table)
                EdbTable tempObjectTable = new EdbTable(m_appVariables);

                // The catalog has to be read first, because the lookups below expect
                // m_hshTabNameMap (table name to root page) and m_hshEDBTable (root page to table
                // object) to be filled.
                tempObjectTable.m_strTableName = "MSysObjects";
                tempObjectTable.m_i32RootPgNo = 4;
                tempObjectTable.ReadTable(true);


                // First progress mark, once the catalog has been read.
                if (this.eGetPercentage != null)
                    this.eGetPercentage(40);


                // A store without a Mailbox table is handled as a public-folder store; a store
                // with one is handled as a mailbox store.
                if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    m_appVariables.isPublicFolderScan = true;
                else
                    m_appVariables.isPublicFolderScan = false;

                // Create public folder enumerator object
                if (m_appVariables.isPublicFolderScan)
                {
                    // The public-folder object is stored under key 0, which GetAllMailBoxes,
                    // readMailboxFolders and getTotalFolderCount read back.
                    EDBPublicFolder objEdbPublicFolder = new EDBPublicFolder(m_appVariables);
                    m_appVariables.hshEDBPublicFolder[0] = objEdbPublicFolder;
                }

                if (!m_appVariables.isPublicFolderScan)
                {
                    // Check for the repository i.e MailBox
                    if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    {
                        // The name map gives the table's root page number, which is the key of the
                        // table object in m_hshEDBTable.
                        int intTableRootPageNo = (int)m_appVariables.m_hshTabNameMap["Mailbox"];

                        // Check if the table with the Root page 
                        if (m_appVariables.m_hshEDBTable.ContainsKey(intTableRootPageNo))
                        {
                            // If found read the table and the associated catalog rows
                            EdbTable tempMailBoxTab = (EdbTable)m_appVariables.m_hshEDBTable[intTableRootPageNo];
                            // The mailbox count logged below is read from hshMailbox right after
                            // this table read.
                            tempMailBoxTab.ReadTable(true);
                        }
                    }
                    else
                        throw new EdbException((uint)0xE0000033, "Could find Mailbox repository");

                    if (m_appVariables.hshMailbox.Count == 0)
                        EdbEngine.ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                    else
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Mailboxes " + m_appVariables.hshMailbox.Count.ToString());
                }

                if (this.eGetPercentage != null)
                    this.eGetPercentage(60);


                // Check for the folder repository i.e Folders
                if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders"))
                {
                    // Same lookup for the Folders table. Its read comes before the walk below,
                    // which takes folders from the mailbox and public-folder maps.
                    int intTableRootPageNo = (int)m_appVariables.m_hshTabNameMap["Folders"];

                    // Check if the table with the Root page 
                    if (m_appVariables.m_hshEDBTable.ContainsKey(intTableRootPageNo))
                    {
                        // If found read the table and the associated catalog rows
                        EdbTable tempMailBoxTab = (EdbTable)m_appVariables.m_hshEDBTable[intTableRootPageNo];
                        tempMailBoxTab.ReadTable(true);
                    }
                }
                else
                    throw new EdbException((uint)0xE0000065, "Could find Folder repository");

                // Normal-scan walk: raises mailbox and folder events without reading items. Items
                // are read later through GetFolderItems.
                readMailboxFolders(m_appVariables.isPublicFolderScan, false, false, null);

                if (this.eGetPercentage != null)
                    this.eGetPercentage(100);

                bScanStatus = true;
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace. Progress, mailbox and folder events raised
                // before the failure are not withdrawn.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                bScanStatus = false;
            }

            return bScanStatus;
        }

        #endregion

        #region GetAllMailBoxes
        /// <summary>
        /// This method reads all the mailboxes found in the EDB file.
        /// Also sends back an Event to the caller, containing data about mailbox Found
        /// </summary>
        /// <returns></returns>
        public uint GetAllMailBoxes()
        {
            // Raises one mailbox event per mailbox known after Scan or DeSerialize and returns the
            // number raised; with no eGetMailbox handler the count stays 0. A public-folder store
            // yields at most one mailbox, flagged as a public store. A mailbox store yields one
            // per hshMailbox entry with no name filtering, whereas readPrivateStoreMailbox skips
            // names containing "/o".
            uint uiMailBoxCnt = 0; ;

            try
            {
                if (m_appVariables.isPublicFolderScan)
                {
                    // Key 0 is where Scan stored the public-folder object; a missing entry gives
                    // null and no event.
                    EDBPublicFolder tempEgPubFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];

                    if (tempEgPubFolder != null)
                    {
                        if (null != this.eGetMailbox)
                        {
                            TORTEZA.SysMessagingItems.Mailbox oMailBox = new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), tempEgPubFolder.strPublicFolderId), tempEgPubFolder.Name);
                            oMailBox.m_isPublicStore = true;

                            eGetMailbox(oMailBox);

                            uiMailBoxCnt++;
                        }
                    }
                }
                else
                {
                    // Mailbox IDs in the events come from each EdbMailbox, combined with the
                    // reader GUID.
                    foreach (String strKey in m_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox tempEgMailbox = (EdbMailbox)m_appVariables.hshMailbox[strKey];

                        if (null != this.eGetMailbox)
                        {
                            TORTEZA.SysMessagingItems.Mailbox oMailBox = new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), tempEgMailbox.strMailBoxId), tempEgMailbox.strMailBoxName);
                            eGetMailbox(oMailBox);

                            uiMailBoxCnt++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return uiMailBoxCnt;
        }
        #endregion


        #region   GetAllFolders
        /// <summary>
        /// This method reads all the folders of given mailbox/publicfolder.
        /// Also sends back an Event to the caller, containing data about folders Found
        /// </summary>
        /// <param name="p_objMailBoxId"></param>
        /// <returns></returns>
        public uint GetAllFolders(TORTEZA.SysMessagingItems.MailboxID p_objMailBoxId)
        {
            // Walks the folder tree of one mailbox and returns the number of folder events raised.
            // The counter is zeroed here and raiseFolderEvent increments it, so the result counts
            // only events that reached a handler. The true deserialize flag suppresses the mailbox
            // event and, for a mailbox store, limits the walk to the given key. For a public store
            // the key is not used and the single store is walked.
            uint uiFolderCnt = 0;
            try
            {
                m_uiFoldersRaised = 0;
                readMailboxFolders(m_appVariables.isPublicFolderScan, false, true, p_objMailBoxId.m_strMailboxID);
                uiFolderCnt = m_uiFoldersRaised;

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return uiFolderCnt;
        }
        #endregion


        #region GetAttachment
        /// <summary>
        /// Returns an Attachment
        /// Attachment can be Embedded Message or an actual Attachment.
        /// When Attachment Object is Embedded, then also they have a proper attachment ID.
        /// </summary>
        /// <param name="p_attachmentID"></param>
        /// <returns></returns>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_attachmentID)
        {
            // Rebuilds one attachment by ID from m_masterAttachmentOffsetHash, which folder reads
            // filled. Entries are AttachmentOffset objects for attachments recorded from an offset
            // list, or EdbMessageOffset objects for embedded messages; the switch on the type name
            // picks how to read each kind. A null ID, an unknown ID, a stop request or a failed
            // read yields null.
            TORTEZA.SysMessagingItems.Attachment _Attachment = null;

            try
            {
                if (p_attachmentID != null)
                {
                    object obj = m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (obj != null)
                    {
                        // The type name is compared in upper case, so only these two exact class
                        // names are handled; any other entry type leaves the result null.
                        switch (obj.GetType().Name.ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                {
                                    EdbEngine.AttachmentOffset tempMsg = obj as EdbEngine.AttachmentOffset;
                                    if (tempMsg != null)
                                    {
                                        if (m_appVariables.isStopEventRaised)
                                            return _Attachment;

                                        // Reads from the table recorded with the offset, using the
                                        // offset's own attachment ID.
                                        if (!EdbAttachment.GetAttachment(tempMsg.m_attachmentId, false, tempMsg.m_TableName, out _Attachment, m_appVariables))
                                            _Attachment = null;
                                    }
                                    break;
                                }
                            case "EDBMESSAGEOFFSET":
                                {
                                    EdbEngine.EdbMessageOffset tempMsg = obj as EdbEngine.EdbMessageOffset;
                                    if (tempMsg != null)
                                    {
                                        // An offset recorded against the Msg table is read from
                                        // the fixed table name "1-23". Any other table name is
                                        // used as recorded, and both branches pass the caller's
                                        // attachment ID.
                                        if (tempMsg.m_TableName == "Msg")
                                        {
                                            //Membership Attachment
                                            EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out _Attachment, m_appVariables);
                                        }
                                        else
                                        {
                                            //Attachment of Embedded Message
                                            EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, tempMsg.m_TableName, out _Attachment, m_appVariables);
                                        }
                                    }
                                    break;
                                }
                        }
                        if (_Attachment == null)
                            return null;

                        // The returned attachment carries the caller's ID object, not the one
                        // built during the read.
                        _Attachment.Attachment_ID = p_attachmentID;

                        // An embedded message arrives wrapped in an EmailItemWorker and is
                        // unwrapped to its mail. checkEmbededAttachment then unwraps the messages
                        // nested inside that mail and rebuilds m_embededAttachmentOffset for them.
                        if (_Attachment.IsEmbeded)
                        {
                            _Attachment.EmbeddedMessage = ((EmailItemWorker)(_Attachment.EmbeddedMessage)).m_oMail;

                            TORTEZA.SysMessagingItems.GenericMessageItem _GenericMsgItem = _Attachment.EmbeddedMessage as TORTEZA.SysMessagingItems.GenericMessageItem;

                            checkEmbededAttachment(ref _GenericMsgItem);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return _Attachment;
        }
        #endregion


        #region GetAttachmentsFromAttachmentIds
        /// <summary>
        /// Gets all attachment objects
        /// </summary>
        /// <param name="p_objAttachmentIds">Array of Attachment Ids</param>
        /// <returns></returns>
        public uint GetAttachmentsFromAttachmentIds(TORTEZA.SysMessagingItems.AttachmentID[] p_objAttachmentIds)
        {
            // Raises one attachment event per ID that GetAttachment can read and returns the
            // number raised. Without an eGetAttachment handler nothing is read and 0 is returned.
            // Null IDs are skipped, a failing ID is logged without stopping the loop, and a stop
            // request ends the loop early. An exception outside the per-ID block returns 0 even
            // when some events were already raised.
            uint i32AttachmentCount = 0;

            try
            {
                if (eGetAttachment != null)
                {
                    if (p_objAttachmentIds != null)
                    {
                        if (p_objAttachmentIds.Length > 0)
                        {
                            foreach (TORTEZA.SysMessagingItems.AttachmentID _objAttachmentId in p_objAttachmentIds)
                            {
                                if (m_appVariables.isStopEventRaised)
                                    break;

                                if (_objAttachmentId != null)
                                {
                                    try
                                    {
                                        TORTEZA.SysMessagingItems.Attachment _Attachment = null;

                                        // GetAttachment itself checks the stop flag and catches
                                        // its own errors; this inner try covers the event handler
                                        // as well.
                                        _Attachment = GetAttachment(_objAttachmentId);

                                        if (_Attachment != null)
                                        {
                                            eGetAttachment(_Attachment);
                                            i32AttachmentCount++;
                                        }
                                        _Attachment = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                                    }
                                }
                            }//END_FOR
                        }//END_IF
                    }//END_IF
                }//END_IF
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return i32AttachmentCount;
        }

        #endregion
        #region Serialize

        /// <summary>
        ///     Serialize all necessary variables to a 
        ///     file pointed by the input path.
        /// </summary>
        /// <param name="f_filePath">Output file location.</param>
        /// <returns></returns>
        public bool Serialize(String f_filePath)
        {
            // Writes the state needed to serve reads later: reader GUID, message offset table,
            // attachment offset table and m_appVariables, in that order. DeSerialize reads them
            // back in the same order, so changing one order requires changing the other. An
            // existing file is overwritten. An empty path or any failure returns false, and the
            // stream is closed either way.
            System.IO.Stream MyStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                MyFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            try
            {
                if (string.IsNullOrEmpty(f_filePath))
                    return false;

                MyStream = System.IO.File.Open(f_filePath, System.IO.FileMode.Create);

                MyFormat.Serialize(MyStream, this.m_ReaderGuid);

                MyFormat.Serialize(MyStream, this.m_masterMessageOffsetHash);
                MyFormat.Serialize(MyStream, this.m_masterAttachmentOffsetHash);

                // m_oleDbObjects is cleared before the shared object is written, so it is not
                // saved and stays null on this instance afterwards.
                this.m_appVariables.m_oleDbObjects = null;

                MyFormat.Serialize(MyStream, this.m_appVariables);

                return true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (MyStream != null)
                    MyStream.Close();
            }
        }

        #endregion

        #region Deserialize

        /// <summary>
        ///     Deserialize saved scan data to current instance
        /// </summary>
        /// <param name="f_filePath">Input previously saved location.</param>
        /// <returns></returns>
        public bool DeSerialize(String f_filePath)
        {
            // Loads a state written by Serialize, replacing the GUID, both offset tables and
            // m_appVariables. The previous references are kept so that a failure before the shared
            // object is loaded restores the old tables and shared object; the GUID, read first, is
            // not restored. A failure after that point, such as while reopening the database,
            // keeps the loaded state and still returns false. An empty path or missing file
            // returns false with nothing changed.
            System.IO.Stream MyStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                MyFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            EdbEngine.ApplicationVariables prevAppVariables = this.m_appVariables;
            Hashtable prevMessageOffsetHash = this.m_masterMessageOffsetHash;
            Hashtable prevAttachmentOffsetHash = this.m_masterAttachmentOffsetHash;

            try
            {
                if (string.IsNullOrEmpty(f_filePath))
                    return false;

                if (!System.IO.File.Exists(f_filePath))
                    return false;

                // Cleared first so the catch can tell whether loading got as far as the shared
                // object: it is still null only when reading failed before that point.
                this.m_appVariables = null;
                this.m_masterMessageOffsetHash = null;
                this.m_masterAttachmentOffsetHash = null;

                MyStream = System.IO.File.Open(f_filePath, System.IO.FileMode.Open);

                // Read in the order Serialize wrote them.
                this.m_ReaderGuid = (System.Guid)MyFormat.Deserialize(MyStream);

                this.m_masterMessageOffsetHash = (Hashtable)MyFormat.Deserialize(MyStream);
                this.m_masterAttachmentOffsetHash = (Hashtable)MyFormat.Deserialize(MyStream);

                this.m_appVariables = (EdbEngine.ApplicationVariables)MyFormat.Deserialize(MyStream);

                // Clears the loaded stop flag, since a state saved while a stop was in effect
                // would otherwise make every later read return at once.
                this.raiseStopEvent(false);

                // The leaf-page database connection is reopened only for an advance-scan state
                // that recorded leaf pages and whose database file still exists at DBPath.
                if (m_appVariables.m_bIsAdvanceScan && m_appVariables.m_hshLeafPages.Count > 0 && System.IO.File.Exists(m_appVariables.DBPath))
                    LeafNodeDictionaryCollection<Oyster.Math.IntX, Int32>.createDBConnetion(this.m_appVariables);

                return true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                if (this.m_appVariables == null)
                {
                    this.m_appVariables = prevAppVariables;
                    this.m_masterMessageOffsetHash = prevMessageOffsetHash;
                    this.m_masterAttachmentOffsetHash = prevAttachmentOffsetHash;
                }
                return false;
            }
            finally
            {
                if (MyStream != null)
                    MyStream.Close();
            }
        }

        #endregion

        #region StopProcess
        /// <summary>
        /// Stops all the ongoing processing.
        /// Sets the Stop Event to true, the processing loops monitor it.
        /// </summary>
        /// <returns></returns>
        public bool StopProcess()
        {
            //Set the Stop Event to True, this will stop the ongoing file processing.
            raiseStopEvent(true);
            // Only sets the stop flag. Running loops see it at their next check, so this returns
            // true before the work has actually ended.
            return true;
        }
        #endregion

        #region Reset
        /// <summary>
        /// Resets the EDB Reader By Making the stop Event to false
        /// </summary>
        public void Reset()
        {
            // Clears the stop flag so reads can run again after StopProcess; DeSerialize does the
            // same.
            raiseStopEvent(false);
        }
        #endregion
        #endregion Edb2003_PublicMethodsEngine

        #region U2FPublicEvents

        #region CRUD

        /// <summary>
        /// Returns an Array of Mail objects for the given Array of Mail IDs
        /// </summary>
        /// <param name="p_objMailId">Array of Mail IDs</param>
        /// <returns></returns>
        public uint GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            // Reads mails by ID without get-params, raises eGetMail for each one found and returns
            // the number raised. A null or empty array returns 0, null IDs are skipped, and a
            // failing ID is logged without ending the loop. The stop flag is checked after each
            // read, so a mail read just as the stop arrives is dropped, not raised.
            uint _iCount = 0;

            try
            {
                if (p_objMailId != null)
                {
                    if (p_objMailId.Length > 0)
                    {
                        foreach (TORTEZA.SysMessagingItems.MailID _objMailId in p_objMailId)
                        {
                            try
                            {
                                if (_objMailId != null)
                                {
                                    // GetMail passes no get-params, so no object filter applies
                                    // and readMail writes the .eml file when it does not exist
                                    // yet.
                                    TORTEZA.SysMessagingItems.Mail _Mail = GetMail(_objMailId);

                                    if (m_appVariables.isStopEventRaised)
                                        break;

                                    if (_Mail != null)
                                    {
                                        if (this.eGetMail != null)
                                        {
                                            eGetMail(_Mail);
                                            _iCount++;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return _iCount;
        }
        /// <summary>
        /// Processes all the items of the given folder and raises the folder completion event
        /// </summary>
        /// <param name="p_objFolderIds"></param>
        /// <returns></returns> 
        uint processFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds, TORTEZA.MailExaminerCommon.GetParams p_oGetparams)
        {
            // Reads one folder's items for GetFolderItems and reports completion. The folder is
            // found by mailbox and folder ID and read through getFolder. eFolderItemsCompletion is
            // raised with the item count even when the folder ID is null or no folder is found, in
            // which case the count is 0. An exception returns 0.
            EdbFolder oFolder = null;
            uint uiFolderItems = 0;
            TORTEZA.MailExaminerCommon.ClsFolderCompletion oFolderCompletion = new TORTEZA.MailExaminerCommon.ClsFolderCompletion();

            try
            {
                if (p_objFolderIds != null)
                {
                    oFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);

                    if (oFolder != null)
                    {

                        // getFolder expects the folder wrapped in a ThreadParams.
                        ThreadParams _objParams = new ThreadParams(oFolder);
                        uiFolderItems = (uint)getFolder(_objParams, p_oGetparams);
                    }
                }

                oFolderCompletion.m_objFolderID = p_objFolderIds;
                oFolderCompletion.m_uiFolderItemsCnt = uiFolderItems;

                if (eFolderItemsCompletion != null)
                {
                    eFolderItemsCompletion(oFolderCompletion);
                }

                // Garbage collection after each folder read.
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }

            return uiFolderItems;
        }

        /// <summary>
        /// Reads a folder's items with no get-params, so no object filter applies to any item type,
        /// and mails go through GetMailList(MailID[]).
        /// </summary>
        public uint GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint uiFolderItems = 0;

            try
            {
                uiFolderItems = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return uiFolderItems;

        }

        /// <summary>
        /// Looks a folder up by mailbox and folder ID in the maps filled by scan or deserialize.
        /// For a public store the mailbox ID is not used: only the first entry of
        /// hshEDBPublicFolder is searched. For a mailbox store, an unknown mailbox ID makes the
        /// folder lookup throw; the exception is logged and null is returned, as for an unknown
        /// folder ID.
        /// </summary>
        EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            EdbFolder folder = null;

            try
            {
                if (m_appVariables.isPublicFolderScan)
                {
                    foreach (DictionaryEntry t in m_appVariables.hshEDBPublicFolder)
                    {
                        EDBPublicFolder p = (EDBPublicFolder)t.Value;
                        // The break ends the loop after the first public-folder entry, whether or
                        // not that entry held the folder.
                        folder = (EdbFolder)p.PublicFolders[p_folderID];
                        break;
                    }
                }
                else
                {
                    EdbMailbox mailbox = (EdbMailbox)m_appVariables.hshMailbox[p_mailboxID];
                    folder = (EdbFolder)mailbox.MailBoxFolders[p_folderID];
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return folder;
        }
        #endregion CRUD


        #endregion U2FPublicEvents

        #region private_procMsgTask

        /// <summary>
        /// This method collects the task IDs from the rows and reads the tasks.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgTask(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Turns the cached item rows of a task folder into TaskIDs and reads them through
            // GetTaskList, returning the number of task events raised. The array is sized to the
            // row count. If a stop arrives during the loop, the check after it returns 0, so a
            // partly filled array never reaches GetTaskList.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.TaskID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.TaskID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    // Each ID carries the reader GUID and the folder's mailbox and folder IDs,
                    // plus the row's first column as the item ID. i32Outer advances once per row,
                    // so the array follows row order.
                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());

                }

                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                _processMsgCount = GetTaskList(p_oGetParams, pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion

        #region private_procMsgJournal

        /// <summary>
        /// This method collects the journal IDs from the rows and reads the journal entries.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgJournal(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Same row-to-ID pass as processMsgTask, building JournalIDs and reading them through
            // GetJournalList. A stop during the loop returns 0 before any read.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.JournalID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.JournalID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    // The row's first column is the item ID that readJournal looks up in
                    // m_masterMessageOffsetHash.
                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());

                }

                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                _processMsgCount = GetJournalList(p_oGetParams, pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion

        #region private_procMsgStickyNote

        /// <summary>
        /// This method collects the note IDs from the rows and reads the notes.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgStickyNote(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Same row-to-ID pass for sticky notes, read through GetNoteList.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.NoteID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.NoteID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    // The note ID carries the same four parts as the other item IDs: reader GUID,
                    // mailbox, folder and item ID.
                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());


                }

                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                _processMsgCount = GetNoteList(p_oGetParams, pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion



        #region private_procMsgCalendar
        /// <summary>
        /// This method collects the appointment IDs from the rows and reads the appointments.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgCalendar(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Same row-to-ID pass for appointments, read through GetCalendarList, which applies
            // the get-params filter and .ics output.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.AppointmentID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.AppointmentID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());

                }


                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                _processMsgCount = GetCalendarList(p_oGetParams, pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion

        #region private_procMsgContact
        /// <summary>
        /// This method collects the contact IDs from the rows and reads the contacts.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgContact(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Same row-to-ID pass for contacts, read through GetContactList.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.ContactID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.ContactID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());

                }


                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                _processMsgCount = GetContactList(p_oGetParams, pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion

        #region private_procMsgMail
        /// <summary>
        /// This method collects the mail IDs from the rows and reads the mails.
        /// </summary>
        /// <param name="p_messagesFound"></param>
        /// <returns></returns>
        uint processMsgMail(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Builds MailIDs from the cached rows like the other processMsg... methods, but picks
            // the reader by get-params. With params, GetMailList(params, ids) applies the object
            // filter; without them, GetMailList(ids) reads unfiltered.
            uint _processMsgCount = 0;
            TORTEZA.SysMessagingItems.MailID[] pMailIDs = null;
            object[] itemsArray = null;
            int i32Outer = 0;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;


                //Allocate memorey for the PageObject to hold the Messages
                pMailIDs = new TORTEZA.SysMessagingItems.MailID[p_messagesFound.Rows.Count];

                foreach (System.Data.DataRow dataRow in p_messagesFound.Rows)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Since it's a single row the row would have only on item array placed in it
                    // row.ItemArray() returns array of items so 0 index is used
                    itemsArray = null;
                    itemsArray = dataRow.ItemArray;

                    pMailIDs[i32Outer++] = new TORTEZA.SysMessagingItems.MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemsArray[0].ToString());

                }


                if (m_appVariables.isStopEventRaised)
                    return _processMsgCount;

                if (p_oGetParams != null)
                    _processMsgCount = GetMailList(p_oGetParams, pMailIDs);
                else
                    _processMsgCount = GetMailList(pMailIDs);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            pMailIDs = null;
            itemsArray = null;

            return _processMsgCount;
        }
        #endregion

        #region private_getFolder
        /// <summary>
        /// This Method gets the folder and processes its items according to the container class.
        /// </summary>
        /// <param name="p_threadData"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        uint getFolder(object p_threadData, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Reads one folder's items and returns the number of item events raised. If the folder
            // already holds a cached item table with rows, items are re-read by ID through the
            // processMsg... method for its container class, only when the scan object enables that
            // type. An empty class counts as mail; an unknown class reads nothing. Without cached
            // rows, the folder is read directly. Example: an IPF.Contact folder with 3 cached rows
            // and m_bContact set builds 3 ContactIDs.
            ThreadParams thData = (ThreadParams)p_threadData;
            EdbFolder p_edbFolder = thData.edbFolder;            

            uint _i32Count = 0;
            
            try
            {
                if (p_edbFolder != null)
                {
                    if (m_appVariables.isStopEventRaised)
                        return _i32Count;

                    // A folder whose last read was stopped has no cached table, because
                    // readFolderMessages clears it, so it takes the direct-read branch again.
                    if (p_edbFolder.m_dtabItems != null && p_edbFolder.m_dtabItems.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(p_edbFolder.strContainerClass))
                        {
                            switch (p_edbFolder.strContainerClass)
                            {
                                case "IPF.Note":
                                    {
                                        // Each type is read only when a scan object exists and
                                        // enables that type; with a null scan object nothing is
                                        // read in this branch.
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail)
                                            _i32Count = processMsgMail(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                case "IPF.Appointment":
                                    {
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bCalendar)
                                            _i32Count = processMsgCalendar(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                case "IPF.Contact":
                                    {
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bContact)
                                            _i32Count = processMsgContact(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                case "IPF.StickyNote":
                                    {
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bNote)
                                            _i32Count = processMsgStickyNote(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                case "IPF.Journal":
                                    {
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bJournal)
                                            _i32Count = processMsgJournal(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                case "IPF.Task":
                                    {
                                        if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bTask)
                                            _i32Count = processMsgTask(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                            // A folder without a container class is treated as a mail folder.
                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail)
                                _i32Count = processMsgMail(p_edbFolder.m_dtabItems, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_oGetParams);
                        }
                    }
                    else
                    {
                        // RECOVER mode turns on .eml generation before the direct read, which then
                        // writes .eml and .ics files for the items it raises.
                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.EnumMode == TORTEZA.MailExaminerCommon.Mode.RECOVER)
                                m_appVariables.m_generateEmlFile = true;
                        }

                        ThreadParams _objThreadParams = new ThreadParams(p_edbFolder);
                        _i32Count = readFolderMessages(_objThreadParams);
                    }

                   
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return _i32Count;
        }
        #endregion

        #region private_getMessageFromOffset

        /// <summary>
        /// method to retreive particular message from its offset
        /// </summary>
        /// <param name="p_edbMsgOffset"></param>
        /// <param name="p_messageId"></param>
        private void getMessageFromOffset(EdbEngine.EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            //Get root page number for the page
            try
            {
                // Hands a recorded offset to the table that owns it, ahead of the folder read that
                // follows in each caller. Nothing happens once a stop has been requested.
                if (m_appVariables.isStopEventRaised)
                    return;

                // The table name stored with the offset gives the root page, and the root page
                // gives the EdbTable. An unknown name makes the unboxing to int throw; that is
                // logged, and the caller's read goes ahead without this step.
                int handle = (int)m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable tableToCheck = (EdbTable)m_appVariables.m_hshEDBTable[handle];

                // The Parameter for table usage status check must be set before every calls 
                MsgParam oMsgParam = new MsgParam();

                if (tableToCheck != null)
                {
                    tableToCheck.m_objParam = oMsgParam;
                    tableToCheck.getMessageFromOffset(p_edbMsgOffset);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_getMessageFromOffset


        #region private_readMailboxFolders


        /// <summary>
        /// This method reads the folders in the mailbox and sends it to the caller via Event
        /// The the Folders are in the form of DataTable
        /// This method is called from the Scan Method.
        /// </summary>
        /// <param name="p_isPublicStore"></param>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, string p_mailboxKey)
        {
            // Walks folder trees and raises mailbox and folder events. For a public store it
            // raises the store as one mailbox (skipped on a deserialize call), then the top IPM
            // folder and its subtree, then the top non-IPM folder and its subtree. For a mailbox
            // store it walks every mailbox, or only p_mailboxKey on a deserialize call. With the
            // advance flag it counts folders first and reads each folder's items as it reaches
            // them.
            EDBPublicFolder objEDBPublicFolder = null;
            TORTEZA.SysMessagingItems.Mailbox objMailbox = null;

            EdbFolder tempEgTopIPMFolder = null;
            EdbFolder tempEgTopNonIPMFolder = null;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                // The total is counted before the walk because readFoldersForAdvanceScan divides
                // by it for each progress mark. This call adds to the counter rather than
                // resetting it.
                if (p_isAdvanceScan)
                    getTotalFolderCount(p_isPublicStore);


                if (p_isPublicStore)
                {
                    try
                    {

                        // Key 0 is where Scan put the public-folder object; a missing entry skips
                        // the public walk.
                        objEDBPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];

                        if (objEDBPublicFolder != null)
                        {

                            if (m_appVariables.isStopEventRaised)
                                return;


                            if (!p_isDeserializeCall)
                            {
                                if (null != this.eGetMailbox)
                                {
                                    objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), objEDBPublicFolder.strPublicFolderId), objEDBPublicFolder.Name);
                                    objMailbox.m_isPublicStore = true;
                                    eGetMailbox(objMailbox);
                                }
                            }

                            // The two top folders are looked up under fixed keys. Without the IPM
                            // folder nothing is raised for the store; without the non-IPM folder
                            // the walk ends after the IPM subtree.
                            if (!objEDBPublicFolder.PublicFolders.Contains("0100000000000006"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }
                            tempEgTopIPMFolder = (EdbFolder)objEDBPublicFolder.PublicFolders["0100000000000006"];

                            // Folder paths start with two backslashes, then the store name and
                            // folder name. For a store named Store and a folder named Top, the
                            // path is \\Store\Top, and subfolders append \name to it.
                            tempEgTopIPMFolder.FolderPath = @"\\" + objEDBPublicFolder.Name + @"\" + tempEgTopIPMFolder.strFolderName;

                            // Top folders are raised with the store ID as their parent ID.
                            raiseFolderEvent(tempEgTopIPMFolder, objEDBPublicFolder.strPublicFolderId, objEDBPublicFolder.Name, objEDBPublicFolder.strPublicFolderId);

                            // The top folder's items are read before its subfolders are walked, so
                            // its completion and progress come first.
                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(tempEgTopIPMFolder);

                            addSubNodesForPublicFolders(tempEgTopIPMFolder.FolderPath, ref tempEgTopIPMFolder.alistSubFolderIds, tempEgTopIPMFolder.strFolderID, ref objEDBPublicFolder, p_isAdvanceScan);

                            // Add non ipm folder
                            if (!objEDBPublicFolder.PublicFolders.Contains("0100000000000009"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }
                            // The non-IPM top folder gets its path and event in the same way,
                            // after the whole IPM subtree.
                            tempEgTopNonIPMFolder = (EdbFolder)objEDBPublicFolder.PublicFolders["0100000000000009"];
                            tempEgTopNonIPMFolder.FolderPath = @"\\" + objEDBPublicFolder.Name + @"\" + tempEgTopNonIPMFolder.strFolderName;

                            raiseFolderEvent(tempEgTopNonIPMFolder, objEDBPublicFolder.strPublicFolderId, objEDBPublicFolder.Name, objEDBPublicFolder.strPublicFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(tempEgTopNonIPMFolder);

                            addSubNodesForPublicFolders(tempEgTopNonIPMFolder.FolderPath, ref tempEgTopNonIPMFolder.alistSubFolderIds, tempEgTopNonIPMFolder.strFolderID, ref objEDBPublicFolder, p_isAdvanceScan);

                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
                else
                {
                    // A full walk covers each mailbox in hshMailbox; a deserialize call from
                    // GetAllFolders covers only the requested mailbox.
                    if (!p_isDeserializeCall)
                    {
                        foreach (String strKey in m_appVariables.hshMailbox.Keys)
                        {
                            readPrivateStoreMailbox(strKey, p_isAdvanceScan, p_isDeserializeCall);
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
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            objEDBPublicFolder = null;
            objMailbox = null;
            tempEgTopIPMFolder = null;
            tempEgTopNonIPMFolder = null;
        }

        /// <summary>
        /// Raises one mailbox event and walks that mailbox's folder tree. Mailboxes whose names
        /// contain "/o" get neither a mailbox event nor a folder walk. The name is cleaned for
        /// paths: if it contains a NUL the last character is dropped, "Mailbox -" is removed and
        /// the rest is trimmed, so "Mailbox - Sales\0" becomes Sales. Each ID in alistSubFolderIds
        /// is a top folder, raised with the mailbox ID as parent and then walked by addSubNodes.
        /// </summary>
        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            try
            {

                // An unknown key gives null here, and the first member access below throws; the
                // exception is logged and the mailbox is skipped.
                EdbMailbox objEgMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];

                if (m_appVariables.isStopEventRaised)
                    return;

                if (!p_isDeserializeCall)
                {
                    if (null != this.eGetMailbox)
                    {
                        if (!objEgMailbox.strMailBoxName.Contains("/o") && !objEgMailbox.strMailBoxName.Contains("/ou"))
                        {
                            TORTEZA.SysMessagingItems.Mailbox objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new TORTEZA.SysMessagingItems.MailboxID(this.m_ReaderGuid.ToString(), objEgMailbox.strMailBoxId), objEgMailbox.strMailBoxName);
                            eGetMailbox(objMailbox);
                        }
                    }
                }

                String strMailBoxName;

                //remove the cater '\0' from MailBox name manually
                if (objEgMailbox.strMailBoxName.Contains("\0"))
                    strMailBoxName = objEgMailbox.strMailBoxName.Remove(objEgMailbox.strMailBoxName.Length - 1);
                else
                    strMailBoxName = objEgMailbox.strMailBoxName;

                // Example: "Mailbox - Sales" becomes " Sales" here and "Sales" after the trim
                // below.
                strMailBoxName = strMailBoxName.Replace("Mailbox -", "");

                strMailBoxName = strMailBoxName.Trim();

                //You must have only have one top folder under the mailbox as per the documentation of exchange data structure
                int i32Index;

                if (!strMailBoxName.Contains("/o") && !strMailBoxName.Contains("/ou"))
                {
                    if (objEgMailbox.alistSubFolderIds.Count != 0)
                    {
                        for (i32Index = 0; i32Index < objEgMailbox.alistSubFolderIds.Count; i32Index++)
                        {
                            // Folder IDs in the list are converted to strings to match the keys of
                            // MailBoxFolders; IDs without an entry give null and are skipped.
                            EdbFolder tempEgFolder = (EdbFolder)objEgMailbox.MailBoxFolders[objEgMailbox.alistSubFolderIds[i32Index].ToString()];

                            if (tempEgFolder != null)
                            {

                                tempEgFolder.FolderPath = @"\\" + strMailBoxName + @"\" + tempEgFolder.strFolderName;

                                // The folder event carries the raw mailbox name, while the path
                                // uses the cleaned one.
                                raiseFolderEvent(tempEgFolder, objEgMailbox.strMailBoxId, objEgMailbox.strMailBoxName, objEgMailbox.strMailBoxId);
                                
                                if (p_isAdvanceScan)
                                    readFoldersForAdvanceScan(tempEgFolder);

                                // The cleaned mailbox name is passed down through the whole
                                // subtree; each child's parent ID is this top folder's ID.
                                addSubNodes(tempEgFolder.FolderPath, ref tempEgFolder.alistSubFolderIds, strMailBoxName, tempEgFolder.strFolderID, ref objEgMailbox, p_isAdvanceScan);

                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Adds the number of folders to m_totalFoldersInEDB without raising events, for the
        /// advance-scan percentage. A public store is counted only when both top folders exist:
        /// both of them plus their subtrees. A mailbox store counts each top folder of each mailbox
        /// plus its subtree. Errors are swallowed, so a damaged mailbox lowers the count. Example:
        /// one top folder with two subfolders, one of which has a child, adds 1 + 2 + 1 = 4.
        /// </summary>
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            try
            {

                if (p_isPublicStore)
                {
                    try
                    {
                        EDBPublicFolder objEDBPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];

                        if (objEDBPublicFolder != null)
                        {
                            if (!objEDBPublicFolder.PublicFolders.Contains("0100000000000006"))
                                return;
                            // Add non ipm folder
                            if (!objEDBPublicFolder.PublicFolders.Contains("0100000000000009"))
                                return;
                            EdbFolder tempEgTopIPMFolder = (EdbFolder)objEDBPublicFolder.PublicFolders["0100000000000006"];
                            EdbFolder tempEgTopNonIPMFolder = (EdbFolder)objEDBPublicFolder.PublicFolders["0100000000000009"];

                            // The two top folders count before their subtrees.
                            m_totalFoldersInEDB++;
                            m_totalFoldersInEDB++;
                            addSubNodesForPublicFolders(ref tempEgTopIPMFolder.alistSubFolderIds, ref objEDBPublicFolder);
                            addSubNodesForPublicFolders(ref tempEgTopNonIPMFolder.alistSubFolderIds, ref objEDBPublicFolder);

                        }
                    }
                    catch { }
                }
                else
                {
                    // The stop flag is checked between mailboxes; a stop leaves the total counted
                    // so far.
                    foreach (String strKey in m_appVariables.hshMailbox.Keys)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        EdbMailbox objEgMailbox = (EdbMailbox)m_appVariables.hshMailbox[strKey];

                        try
                        {
                            //You must have only have one top folder under the mailbox as per the documentation of exchange data structure

                            if (objEgMailbox.alistSubFolderIds.Count != 0)
                            {
                                for (int i32Index = 0; i32Index < objEgMailbox.alistSubFolderIds.Count; i32Index++)
                                {
                                    EdbFolder tempEgFolder = (EdbFolder)objEgMailbox.MailBoxFolders[objEgMailbox.alistSubFolderIds[i32Index].ToString()];

                                    if (tempEgFolder != null)
                                    {
                                        m_totalFoldersInEDB++;
                                        addSubNodes(ref tempEgFolder.alistSubFolderIds, ref objEgMailbox);
                                    }

                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        #region addSubNodes

        /// <summary>
        /// This method recursively counts all the public folders.
        /// </summary>
        /// <param name="p_alistSubNodeIds"></param>
        /// <param name="p_objMailbox"></param>
        public void addSubNodesForPublicFolders(ref System.Collections.ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            // Depth-first count of public subfolders. Each ID present in the store's folder map
            // adds one, and that folder's own subfolder list is counted recursively. IDs missing
            // from the map are skipped, and an error on one ID is swallowed while the loop goes
            // on.
            for (int i32Index = 0; i32Index < p_alistSubNodeIds.Count; i32Index++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i32Index].ToString()))
                    {
                        EdbFolder tempEgFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i32Index]];

                        if (tempEgFolder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (tempEgFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodesForPublicFolders(ref tempEgFolder.alistSubFolderIds, ref p_objMailbox);

                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// This method recursively counts all the mail folders.
        /// </summary>
        /// <param name="p_alistSubNodeIds"></param>
        /// <param name="p_objMailbox"></param>
        public void addSubNodes(ref System.Collections.ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            // Mailbox counterpart of the counting pass. Here the try wraps the whole loop, so an
            // error ends the count of the remaining siblings at that level.
            try
            {
                for (int i32Index = 0; i32Index < p_alistSubNodeIds.Count; i32Index++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i32Index].ToString()))
                    {
                        EdbFolder tempEgFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i32Index]];

                        if (tempEgFolder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (tempEgFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(ref tempEgFolder.alistSubFolderIds, ref p_objMailbox);

                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region addSubNodes
        /// <summary>
        /// This method recursively retrieves all the public folders.
        /// </summary>
        /// <param name="p_currentFolderPath"></param>
        /// <param name="p_alistSubNodeIds"></param>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref System.Collections.ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            // Depth-first walk over public subfolders. For each one it sets the path from the
            // parent's path, raises the folder event with the parent folder's ID, reads its items
            // on an advance scan and then recurses, so a parent is raised before its subtree. An
            // error on one subfolder is logged and the next sibling is still walked.
            for (int i32Index = 0; i32Index < p_alistSubNodeIds.Count; i32Index++)
            {
                try
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[i32Index].ToString()))
                    {
                        EdbFolder tempEgFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[i32Index]];

                        if (tempEgFolder != null)
                        {
                            // Example: parent path \\Store\Top and folder name Sub give
                            // \\Store\Top\Sub.
                            tempEgFolder.FolderPath = p_currentFolderPath + @"\" + tempEgFolder.strFolderName;

                            raiseFolderEvent(tempEgFolder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(tempEgFolder);

                            if (tempEgFolder.alistSubFolderIds.Count != 0)
                            {
                                // The current folder's ID becomes the parent ID of its children.
                                addSubNodesForPublicFolders(tempEgFolder.FolderPath, ref tempEgFolder.alistSubFolderIds, tempEgFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }


                }
                catch (Exception ex)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// This method recursively retrieves all the mail folders.
        /// </summary>
        /// <param name="p_currentFolderPath"></param>
        /// <param name="mailBoxName"></param>
        public void addSubNodes(string p_currentFolderPath, ref System.Collections.ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            // Mailbox counterpart of the raising walk. mailBoxName is passed down unchanged, and
            // because the try wraps the whole loop an error ends the walk of the remaining
            // siblings at that level.
            try
            {
                for (int i32Index = 0; i32Index < p_alistSubNodeIds.Count; i32Index++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[i32Index].ToString()))
                    {
                        EdbFolder tempEgFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[i32Index]];

                        if (tempEgFolder != null)
                        {
                            // The path grows one level per recursion, from the top folder's
                            // \\mailbox\name path.
                            tempEgFolder.FolderPath = p_currentFolderPath + @"\" + tempEgFolder.strFolderName;

                            raiseFolderEvent(tempEgFolder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(tempEgFolder);

                            if (tempEgFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(tempEgFolder.FolderPath, ref tempEgFolder.alistSubFolderIds, mailBoxName, tempEgFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Advance-scan step for one folder. It reads the folder's items directly, raises
        /// eFolderItemsCompletion with the item count and a folder ID typed by container class,
        /// then reports progress as 50 plus this folder's share of the second half. Example: the
        /// 3rd of 8 counted folders gives 3 * 50 / 8 = 18 in integer division, so 68 is reported;
        /// the last folder gives 100 when the running count matches the total.
        /// </summary>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            ThreadParams _objThreadParams = null;
            uint uiRowCount = 0;

            try
            {
                if (p_edbFolder != null)
                {
                    try
                    {
                        _objThreadParams = new ThreadParams(p_edbFolder);
                        // The count is the number of items raised, not the number of rows in the
                        // folder.
                        uiRowCount = readFolderMessages(_objThreadParams);

                        TORTEZA.MailExaminerCommon.ClsFolderCompletion objFolderCompletion = new TORTEZA.MailExaminerCommon.ClsFolderCompletion();

                        objFolderCompletion.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID(this.m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                        objFolderCompletion.m_uiFolderItemsCnt = uiRowCount;

                        // The cast returns the FolderID just built, so setting its type below
                        // changes the ID the completion object carries; the as cast also shows
                        // FolderID is a reference type.
                        TORTEZA.SysMessagingItems.FolderID objFolder = objFolderCompletion.m_objFolderID as TORTEZA.SysMessagingItems.FolderID;

                        switch (p_edbFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CALENDAR;
                                break;
                            case "IPF.Contact":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CONTACT;
                                break;
                            case "IPF.Journal":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_NOTES;
                                break;
                            case "IPF.Task":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_TASK;
                                break;
                            case "IPF.Note":
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_MAIL;
                                break;
                            default:
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_UNKNOWN;
                                break;
                        }

                        if (eFolderItemsCompletion != null)
                        {
                            //raise event to complete the read on folder.
                            eFolderItemsCompletion(objFolderCompletion);
                        }

                        ++m_currentFolderCountInEDB;
                        // m_currentFolderCountInEDB is incremented here and in no other place in
                        // this class.
                        int i32Percentage = (m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB;

                        if (this.eGetPercentage != null)
                            this.eGetPercentage(50 + i32Percentage);
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                _objThreadParams = null;
            }
        }

        /// <summary>
        /// Raises the folder event for the given folder
        /// </summary>
        /// <param name="p_edbFolder"></param>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_mailboxName"></param>
        /// <param name="p_parentFolderId"></param>
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId)
        {
            // Builds the caller's Folder object for one folder and raises eGetFolder. The
            // container class sets two type values: the Folder's own m_FolderType and the one on
            // its FolderID. Any class other than the six listed, including none, gives the unknown
            // type, since a null string falls to the default case. The counter that GetAllFolders
            // returns grows only when a handler is attached and the event returned without
            // throwing.
            TORTEZA.SysMessagingItems.Folder objFolder = null;

            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eGetFolder)
                {
                    // The FolderID ties the folder to this reader's GUID and the given mailbox.
                    // The parent ID is the store or mailbox ID for top folders and the parent
                    // folder's ID below them.
                    objFolder = new TORTEZA.SysMessagingItems.Folder(new TORTEZA.SysMessagingItems.FolderID(this.m_ReaderGuid.ToString(), p_mailboxID, p_edbFolder.strFolderID), p_mailboxName, p_parentFolderId, p_edbFolder.strFolderName);
                    objFolder.m_folderPath = p_edbFolder.FolderPath;

                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_CALENDAR;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CALENDAR;
                            }
                            break;
                        case "IPF.Contact":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_CONTACT;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CONTACT;
                            }
                            break;
                        case "IPF.Journal":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_JOURNAL;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_JOURNAL;
                            }
                            break;
                        case "IPF.StickyNote":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_NOTES;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_NOTES;
                            }
                            break;
                        case "IPF.Task":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_TASK;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_TASK;
                            }
                            break;
                        case "IPF.Note":
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_MAIL;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_MAIL;
                            }
                            break;
                        default:
                            {
                                objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.ERecoveryMessageTypeU2FConstantsVS_TYPE_UNKNOWN;
                                objFolder.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_UNKNOWN;
                            }
                            break;
                    }
                    eGetFolder(objFolder);
                    // Counted after the handler returns, so a handler that throws leaves this
                    // folder uncounted.
                    m_uiFoldersRaised++;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                objFolder = null;
            }
        }

        /// <summary>
        /// Forwards a folder object to eGetFolder as is; unlike the mailbox forwarder below, it
        /// does not check the stop flag.
        /// </summary>
        void f_objFolderTab_eGetFolder(object p_obj)
        {
            try
            {
                if (null != this.eGetFolder)
                {
                    eGetFolder(p_obj);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a mailbox object to eGetMailbox unless a stop has been requested.
        /// </summary>
        void f_objMailboxTab_eGetMailbox(object p_obj)
        {
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eGetMailbox)
                {
                    eGetMailbox(p_obj);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }


        /// <summary>
        /// Relays the helper's progress during an advance scan. Scan subscribes it, and an
        /// exception from the caller's handler is swallowed so it cannot end the scan.
        /// </summary>
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            try
            {
                if (this.eGetPercentage != null)
                    this.eGetPercentage(p_intPer);
            }
            catch { }
        }

        #endregion private_readMailboxFolders

        #region private_raiseJournalEvent
        /// <summary>
        /// For raising of Journal Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_JournalItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseJournalEvent(string p_mailboxID,
                                    string p_folderId,
                                    string p_messageID,
                                    TORTEZA.SysMessagingItems.JournalItem p_JournalItem,
                                    string p_folderPath,
                                    string p_containerClass)
        {
            // Completes a journal item for the event: gives it an ID built from the reader GUID,
            // mailbox, folder and item ID, sets its folder path and types the ID's folder by
            // container class. Nothing changes when no handler is attached or a stop has been
            // requested.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventJournalFound)
                {
                    p_JournalItem.Journal_ID = new TORTEZA.SysMessagingItems.JournalID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_JournalItem.Journal_ID.m_objFolderID;
                    // FolderID is a reference type, so the type set through this local lands on
                    // the item's own ID.
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);
                    if (null != this.eventJournalFound)
                    {
                        this.eventJournalFound(p_JournalItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion private_raiseJournalEvent
        #region private_raiseNoteEvent
        /// <summary>
        /// For raising of Note Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_NoteItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseNoteEvent(string p_mailboxID,
                                    string p_folderId,
                                    string p_messageID,
                                    TORTEZA.SysMessagingItems.NoteItem p_NoteItem,
                                    string p_folderPath,
                                    string p_containerClass)
        {
            // Note counterpart of raiseJournalEvent, filling Note_ID and FolderPath before raising
            // eventNoteFound.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventNoteFound)
                {
                    p_NoteItem.Note_ID = new TORTEZA.SysMessagingItems.NoteID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_NoteItem.Note_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eventNoteFound)
                    {
                        this.eventNoteFound(p_NoteItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion private_raiseNoteEvent
        #region private_raiseTaskEvent
        /// <summary>
        /// For raising of Task Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_TaskItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseTaskEvent(string p_mailboxID, 
                                    string p_folderId, 
                                    string p_messageID, 
                                    TORTEZA.SysMessagingItems.TaskItem p_TaskItem, 
                                    string p_folderPath, 
                                    string p_containerClass)
        {
            // Task counterpart of raiseJournalEvent, filling Task_ID and FolderPath before raising
            // eventTaskFound.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventTaskFound)
                {
                    p_TaskItem.Task_ID = new TORTEZA.SysMessagingItems.TaskID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_TaskItem.Task_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eventTaskFound)
                    {
                        this.eventTaskFound(p_TaskItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion private_raiseTaskEvent
        #region private_raiseCalendarEvent
        /// <summary>
        /// For raising of Calendar Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_CalItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseCalendarEvent(string p_mailboxID, 
                                        string p_folderId, 
                                        string p_messageID,
                                        TORTEZA.SysMessagingItems.AppointmentItem p_CalItem,
                                        string p_folderPath,
                                        string p_containerClass)
        {
            // Calendar counterpart of raiseJournalEvent, filling Appointment_ID and FolderPath
            // before raising eventCalendarFound.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventCalendarFound)
                {
                    p_CalItem.Appointment_ID = new TORTEZA.SysMessagingItems.AppointmentID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_CalItem.Appointment_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eventCalendarFound)
                    {
                        this.eventCalendarFound(p_CalItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_raiseCalendarEvent
        #region private_raiseContactEvent
        /// <summary>
        /// For raising of Contact Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_ContactItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseContactEvent(string p_mailboxID, 
                                        string p_folderId, 
                                        string p_messageID, 
                                        TORTEZA.SysMessagingItems.ContactItem p_ContactItem, 
                                        string p_folderPath, 
                                        string p_containerClass)
        {
            // Contact counterpart of raiseJournalEvent; the contact's path property is named
            // FoldePath.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventContactFound)
                {
                    p_ContactItem.Contact_ID = new TORTEZA.SysMessagingItems.ContactID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_ContactItem.Contact_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eventContactFound)
                    {
                        this.eventContactFound(p_ContactItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_raiseContactEvent
        #region private_raiseDistListEvent
        /// <summary>
        /// For raising of Distribution List Event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_ContactItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseDistListEvent(string p_mailboxID,
                                        string p_folderId,
                                        string p_messageID,
                                        TORTEZA.SysMessagingItems.DistListItem p_ContactItem,
                                        string p_folderPath,
                                        string p_containerClass)
        {
            // Distribution-list counterpart of raiseJournalEvent, filling DistList_ID with a
            // DistributionListID before raising eventDistListFound.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (null != this.eventDistListFound)
                {
                    p_ContactItem.DistList_ID = new TORTEZA.SysMessagingItems.DistributionListID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_ContactItem.DistList_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eventDistListFound)
                    {
                        this.eventDistListFound(p_ContactItem);
                    }

                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_raiseDistListEvent


        #region private_raiseEmailEvent
        /// <summary>
        /// For raising of an email event
        /// </summary>
        /// <param name="p_mailboxID"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_messageID"></param>
        /// <param name="p_emailItem"></param>
        /// <param name="p_folderPath"></param>
        /// <param name="p_containerClass"></param>
        private void raiseEmailEvent(string p_mailboxID,
                                     string p_folderId,
                                     string p_messageID,
                                     TORTEZA.SysMessagingItems.Mail p_emailItem,
                                     string p_emlFilePath,
                                     string p_folderPath,
                                     string p_containerClass)
        {
            // Differs from the other raise methods: the mail is completed whether or not eGetMail
            // has a handler. When .eml generation is on, the mail is also converted and written to
            // p_emlFilePath under the destination folder before its ID is set. A null mail or a
            // stop request changes nothing.
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return;

                if (p_emailItem != null)
                {
                    if (m_appVariables.m_generateEmlFile)
                    {
                        TORTEZA.MessagingHelper.MailManipulator objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                        
                        if (p_emailItem != null)
                            objMailManipulator.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, m_strDestFolderPath);
                    }

                    // The mail keeps the .eml path passed in even when generation is off;
                    // processMail passes an empty path in that case.
                    p_emailItem.m_objMailID = new TORTEZA.SysMessagingItems.MailID(this.m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;

                    TORTEZA.SysMessagingItems.FolderID objFolderID = p_emailItem.m_objMail_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref objFolderID, p_containerClass);

                    if (null != this.eGetMail)
                    {
                        this.eGetMail(p_emailItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion private_raiseEmailEvent
        #region private_SetFolderTypeInFolderID
        /// <summary>
        /// For Setting the Folder Type In FolderId On the Basis of Container
        /// </summary>
        /// <param name="p_objFolderID"></param>
        /// <param name="p_containerClass"></param>
        private static void SetFolderTypeInFolderID(ref TORTEZA.SysMessagingItems.FolderID p_objFolderID, string p_containerClass)
        {
            // Maps a container class to the folder type stored on a FolderID. A null or empty
            // class leaves the type as it was, while any other unlisted class sets TYPE_UNKNOWN.
            // The match is exact and case-sensitive: "IPF.Task" gives TYPE_TASK, but "ipf.task"
            // and "IPF.Post" give TYPE_UNKNOWN.
            try
            {
                if (!string.IsNullOrEmpty(p_containerClass))
                {
                    switch (p_containerClass)
                    {
                        case "IPF.Appointment":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CALENDAR;
                            }
                            break;
                        case "IPF.Contact":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CONTACT;
                            }
                            break;
                        case "IPF.Journal":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_JOURNAL;
                            }
                            break;
                        case "IPF.StickyNote":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_NOTES;
                            }
                            break;
                        case "IPF.Task":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_TASK;
                            }
                            break;
                        case "IPF.Note":
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_MAIL;
                            }
                            break;
                        default:
                            {
                                p_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_UNKNOWN;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_SetFolderTypeInFolderID

        #region private_readFolderMessages
        /// <summary>
        /// This Method reads the message in the folder , in this function ,
        /// Calendar , Contact , Mail event are raised
        /// </summary>
        /// <param name="p_threadDataObject"></param>
        /// <returns></returns>
            uint readFolderMessages(object p_threadDataObject)
        {
            // Reads a folder's items straight from its table and processes each row by container
            // class, returning the number of items raised. Rows whose first column is null or
            // empty are skipped. An exception on one row is logged and the next row is read. Each
            // type is processed only when the scan object enables it, and an empty container class
            // is read as mail.
            uint _i32Count = 0;
            
            ThreadParams thData = (ThreadParams)p_threadDataObject;
            EdbFolder edbFolder = thData.edbFolder;

            if (edbFolder != null)
            {
                if (m_appVariables.isStopEventRaised)
                    return _i32Count;

                // The first column of each row is the item ID used for offsets, IDs and .eml file
                // names.
                System.Data.DataTable dTable = edbFolder.GetFolderItems();

                if (dTable != null && dTable.Rows != null)
                {
                    bool bFlag = false;

                    foreach (System.Data.DataRow tempRow in dTable.Rows)
                    {
                        bFlag = false;

                        try
                        {
                            // A stop ends the loop here; the check after the loop then drops the
                            // cached table.
                            if (m_appVariables.isStopEventRaised)
                                break;

                            object[] objArray = tempRow.ItemArray;

                            if (objArray[0] != null && !String.IsNullOrEmpty(objArray[0].ToString()))
                            {
                                if (!string.IsNullOrEmpty(edbFolder.strContainerClass))
                                {
                                    switch (edbFolder.strContainerClass)
                                    {
                                        case "IPF.Note":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail)
                                                {
                                                    bFlag = processMail(edbFolder, objArray);

                                                    // A row counts only when its process method returns
                                                    // true.
                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        case "IPF.Appointment":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bCalendar)
                                                {
                                                    bFlag = processCalendar(edbFolder, objArray);

                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        case "IPF.Contact":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bContact)
                                                {
                                                    bFlag = processContact(edbFolder, objArray);

                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        case "IPF.StickyNote":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bNote)
                                                {
                                                    bFlag = processStickyNote(edbFolder, objArray);

                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        case "IPF.Journal":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bJournal)
                                                {
                                                    bFlag = processJournal(edbFolder, objArray);

                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        case "IPF.Task":
                                            {
                                                if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bTask)
                                                {
                                                    bFlag = processTask(edbFolder, objArray);

                                                    if (bFlag)
                                                        ++_i32Count;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail)
                                    {
                                        bFlag = processMail(edbFolder, objArray);

                                        if (bFlag)
                                            ++_i32Count;
                                    }
                                }

                            }//END-IF-objArray[0] != null
                            objArray = null;
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }

                    }//END FOREACH
                }//END IF-dTable
                // a read cut short (Stop, the demo limit) keeps no item table: the next read reads the folder again
                if (m_appVariables.isStopEventRaised)
                    edbFolder.m_dtabItems = null;
            }//END-IF-p_edbFolder != null

            return _i32Count;
        }


        /// <summary>
        /// Reads one journal row and raises its events in a fixed order: item read,
        /// embedded-message unwrap, attachment events, then the journal event. The unwrap has to
        /// come first because the attachment pass takes embedded offsets from
        /// m_embededAttachmentOffset, which checkEmbededAttachment fills. Returns true once
        /// raiseGenericMsgEvent has run; a stop request between steps returns false.
        /// </summary>
        private bool processJournal(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool bRetValue = false;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_edbFolder.GetJournal(p_itemArray, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (_GenericItem != null)
                        checkEmbededAttachment(ref _GenericItem);

                    // Attachment events are raised only when the read produced an offset list. The
                    // listed offsets are then recorded for GetAttachment as well.
                    if (_ALOffset != null)
                        raiseAttachmentEventObj(_GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_JOURNAL, m_AttachFilter);

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    // Records the item's offset in m_masterMessageOffsetHash and raises the item
                    // event; the empty string means no .eml path.
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, _GenericItem, _EDBOffset);

                    bRetValue = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return bRetValue;
        }


        /// <summary>
        /// Same sequence as processJournal for a note item; attachment IDs are typed IPM_NOTE.
        /// </summary>
        private bool processStickyNote(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool bRetValue = false;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_edbFolder.GetNote(p_itemArray, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (_GenericItem != null)
                        checkEmbededAttachment(ref _GenericItem);

                    if (_ALOffset != null)
                        raiseAttachmentEventObj(_GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE, m_AttachFilter);

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, _GenericItem, _EDBOffset);

                    bRetValue = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return bRetValue;
        }


        /// <summary>
        /// Same sequence as processJournal for a task item; attachment IDs are typed IPM_TASK.
        /// </summary>
        private bool processTask(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool bRetValue = false;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_edbFolder.GetTask(p_itemArray, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (_GenericItem != null)
                        checkEmbededAttachment(ref _GenericItem);

                    if (_ALOffset != null)
                        raiseAttachmentEventObj(_GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_TASK, m_AttachFilter);

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, _GenericItem, _EDBOffset);

                    bRetValue = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return bRetValue;
        }


        /// <summary>
        /// Same sequence as processJournal, with two additions. Appointments whose start or end
        /// year is 1 or 9999, the years of DateTime.MinValue and DateTime.MaxValue, are skipped yet
        /// still return true, so they count toward the folder's total without any event. With .eml
        /// generation on, an .ics file is also written under the destination folder.
        /// </summary>
        private bool processCalendar(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool bRetValue = false;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_edbFolder.GetCalendar(p_itemArray, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    TORTEZA.SysMessagingItems.AppointmentItem _Calendar = _GenericItem as TORTEZA.SysMessagingItems.AppointmentItem;
                    if (_Calendar != null)
                    {
                        // Example: an appointment whose End equals DateTime.MaxValue has Year 9999
                        // and ends processing here with true.
                        if (_Calendar.Start.Year == 1 || _Calendar.End.Year == 1 || _Calendar.End.Year == 9999 || _Calendar.Start.Year == 9999)
                            return true;
                    }

                    if (_GenericItem != null)
                        checkEmbededAttachment(ref _GenericItem);

                    // The .ics file is written before the attachment and item events, and only for
                    // an item that is an AppointmentItem.
                    if (m_appVariables.m_generateEmlFile && _Calendar != null)
                    {
                        TORTEZA.SysReader2Helper.SysReader2CommanMethods mySys2Helper = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                        mySys2Helper.CreateIcsFile(ref _Calendar, m_strDestFolderPath);
                        mySys2Helper = null;
                    }

                    if (_ALOffset != null)
                        raiseAttachmentEventObj(_GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_CALENDAR, m_AttachFilter);

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, _GenericItem, _EDBOffset);

                    bRetValue = true;
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return bRetValue;
        }


        /// <summary>
        /// Same sequence as processJournal. The item may be a contact or a distribution list;
        /// raiseGenericMsgEvent tells them apart.
        /// </summary>
        private bool processContact(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool bRetValue = false;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_edbFolder.GetContact(p_itemArray, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    if (_GenericItem != null)
                        checkEmbededAttachment(ref _GenericItem);

                    if (_ALOffset != null)
                        raiseAttachmentEventObj(_GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_CONTACT, m_AttachFilter);

                    if (m_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, _GenericItem, _EDBOffset);

                    bRetValue = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return bRetValue;
        }


        /// <summary>
        /// Mail counterpart of processJournal. It uses raiseAttachmentEvent, whose attachment IDs
        /// carry no item class. When .eml generation is on, it passes a path built from the
        /// destination folder, a backslash, the reader GUID, an underscore and the item ID, so item
        /// 42 under D:\out gets D:\out\ followed by the GUID and _42.eml. Any exception returns
        /// false without logging.
        /// </summary>
        private bool processMail(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            String strEMLFilePath = String.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset _EDBOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            bool bRetValue = false;

            try
            {
                // The true argument is passed through to the folder's read; a null item despite
                // success still returns false.
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out _GenericItem, out _EDBOffset, out _ALOffset))
                {
                    if (_GenericItem != null)
                    {
                        if (m_appVariables.m_generateEmlFile)
                        {
                            strEMLFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + p_itemArray[0].ToString() + ".eml";
                        }

                        if (m_appVariables.isStopEventRaised)
                            return false;

                        if (_GenericItem != null)
                            checkEmbededAttachment(ref _GenericItem);

                        if (_ALOffset != null)
                            raiseAttachmentEvent(ref _GenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _ALOffset, m_AttachFilter);

                        if (m_appVariables.isStopEventRaised)
                            return false;

                        raiseGenericMsgEvent(p_edbFolder, p_itemArray, strEMLFilePath, _GenericItem, _EDBOffset);

                        bRetValue = true;
                    }
                    else
                        bRetValue = false;
                }
                else
                    bRetValue = false;
            }
            catch
            {
                bRetValue = false;
            }

            strEMLFilePath = null;
            _GenericItem = null;

            return bRetValue;
        }

        /// <summary>
        /// Records the item's offset under its ID (the row's first column) in
        /// m_masterMessageOffsetHash, replacing any earlier entry, so later reads by ID find it. It
        /// then raises the event matching the item's runtime type. The offset is stored before the
        /// type switch, so it is kept even when no event follows.
        /// </summary>
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray, String f_emlFilePath, TORTEZA.SysMessagingItems.GenericMessageItem f_genericMessageItem, EdbEngine.EdbMessageOffset f_edbMessageOffset)
        {
            try
            {
                m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
                // The full type name is compared in upper case, so only these exact classes are
                // raised; a subclass with another name raises nothing.
                switch (f_genericMessageItem.GetType().ToString().ToUpper())
                {
                    case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        {
                            TORTEZA.SysMessagingItems.Mail _Mail = f_genericMessageItem as TORTEZA.SysMessagingItems.Mail;

                            if (_Mail != null)
                                raiseEmailEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Mail, f_emlFilePath, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        {
                            TORTEZA.SysMessagingItems.AppointmentItem _Calendar = (TORTEZA.SysMessagingItems.AppointmentItem)f_genericMessageItem;
                            raiseCalendarEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Calendar, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                        {
                            // Both casts are tried, and a distribution list reaches
                            // raiseDistListEvent only when it is not also a ContactItem.
                            TORTEZA.SysMessagingItems.ContactItem _Contact = f_genericMessageItem as TORTEZA.SysMessagingItems.ContactItem;
                            TORTEZA.SysMessagingItems.DistListItem _DistList = f_genericMessageItem as TORTEZA.SysMessagingItems.DistListItem;

                            if (_Contact != null)
                                raiseContactEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Contact, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            else
                                if (_DistList != null)
                                    raiseDistListEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _DistList, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        {
                            TORTEZA.SysMessagingItems.TaskItem _Task = (TORTEZA.SysMessagingItems.TaskItem)f_genericMessageItem;
                            raiseTaskEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Task, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        {
                            TORTEZA.SysMessagingItems.JournalItem _Journal = (TORTEZA.SysMessagingItems.JournalItem)f_genericMessageItem;
                            raiseJournalEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Journal, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        {
                            TORTEZA.SysMessagingItems.NoteItem _Note = (TORTEZA.SysMessagingItems.NoteItem)f_genericMessageItem;
                            raiseNoteEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), _Note, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_readFolderMessages
        #region private_processEmbededAttachment
        /// <summary>
        /// Records the offsets of embedded messages and sums up the attachment sizes
        /// </summary>
        /// <param name="p_oGenericItem"></param>
        /// <returns></returns>
        int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize)
        {
            // Walks an item's attachments recursively and returns the running size. For an
            // embedded message, the offset is stored in m_embededAttachmentOffset under its
            // attachment ID, the EmailItemWorker wrapper is replaced by its mail, the mail's Size
            // is added and its own attachments are walked. A plain attachment adds its byte
            // length. Example: a 1000-byte file plus an embedded mail of Size 5000 holding a
            // 200-byte file gives 6200.
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_oGenericItem.Attachments.Count; i++)
                    {
                        // Assign the ID to the attachment - Internal Use
                        TORTEZA.SysMessagingItems.Attachment oCurrentAttachcment = (TORTEZA.SysMessagingItems.Attachment)p_oGenericItem.Attachments[i];

                        if (oCurrentAttachcment != null)
                        {

                            // Embedded entries must still be wrapped when this runs; the wrapper
                            // cast fails on one that was already unwrapped, and the exception is
                            // logged with the size counted so far returned.
                            if (oCurrentAttachcment.IsEmbeded)
                            {
                                //Add EdbEngine.EdbMessageOffset of embedded mail to hashtable
                                m_embededAttachmentOffset[oCurrentAttachcment.Attachment_ID.m_strAttachmentID] = ((EmailItemWorker)(oCurrentAttachcment.EmbeddedMessage)).m_edbMessageOffset;

                                // Extract Embeded Mail
                                oCurrentAttachcment.EmbeddedMessage = ((EmailItemWorker)(oCurrentAttachcment.EmbeddedMessage)).m_oMail;
                                TORTEZA.SysMessagingItems.Mail oMail = (TORTEZA.SysMessagingItems.Mail)oCurrentAttachcment.EmbeddedMessage;
                                // The embedded mail's own Size is added before its attachments, so
                                // nested attachments count in addition to it.
                                p_attachmentSize = p_attachmentSize + oMail.Size;

                                //If we are actually working for the embeded messages.
                                p_attachmentSize = processEmbededAttachment(oMail, p_attachmentSize);
                            }
                            else if (oCurrentAttachcment.AsArray != null)
                            {
                                // FILL GLOBAL SIZE VALUE
                                p_attachmentSize = p_attachmentSize + oCurrentAttachcment.AsArray.Length;
                            }
                        }
                    }//END-FOR
                }//END-IF-p_oGenericItem.Attachments != null
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return p_attachmentSize;
        }
        #endregion private_processEmbededAttachment

        #region private_checkEmbededAttachment

        private int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem)
        {
            int i32MesTotalAttachmentSize = 0;
            try
            {
                // A new table per call, so it holds only the offsets of the item just read; the
                // attachment pass that follows looks them up here.
                m_embededAttachmentOffset = new Hashtable();
                i32MesTotalAttachmentSize = processEmbededAttachment(p_oGenericMsgItem, 0);

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return i32MesTotalAttachmentSize;
        }

        #endregion private_checkEmbededAttachment

        #region Crud-Stuffs
        #region private_raiseAttachmentEvent
        /// <summary>
        ///     This Method raises Attachment Event of Email Descriptor
        /// </summary>
        /// <param name="p_genericItem"></param>
        /// <param name="p_mailBoxId"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_mailId"></param>
        /// <param name="p_attachOffsetList"></param>
        private void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId, System.Collections.ArrayList p_attachOffsetList, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            // Raises attachment events for a mail and records attachment offsets for
            // GetAttachment. Each attachment goes through these steps: an embedded one not yet in
            // m_masterAttachmentOffsetHash gets the offset checkEmbededAttachment stored for it.
            // Its ID is then replaced by a full one carrying the reader GUID and the mailbox,
            // folder and mail IDs. Embedded ones get the .eml extension and others a FileSize from
            // their bytes. The filter may drop the bytes, and then the event is raised.
            try
            {
                // Raise event for recognized attachments
                if (p_genericItem.Attachments != null)
                {
                    for (int tempSubCounter = 0; tempSubCounter < p_genericItem.Attachments.Count; tempSubCounter++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).IsEmbeded)

                        {

                            TORTEZA.SysMessagingItems.Mail _MapiEmbededMessage = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).EmbeddedMessage;
                            // Only the first offset recorded for an ID is kept; a later read of
                            // the same attachment does not replace it.
                            if (!m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID))
                            {
                                m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID];
                            }
                        }

                        // The short ID is read before the full ID replaces it, since it is both
                        // the key used above and a part of the new ID.
                        string strAttachmentId = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID;

                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(this.m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, strAttachmentId);

                        if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).AsArray.Length;
                        }

                        // FileSize is set before filtering, so it keeps the original size even
                        // when the bytes are dropped. ExcludeAll drops every attachment's bytes.
                        // ExcludeSpecific drops those whose extension occurs as a substring of
                        // ExtToExclude, ignoring case: with ExtToExclude ".exe;.zip", an
                        // attachment with extension ".ZIP" loses its bytes.
                        if (p_oAttachFilter != null)
                        {
                            if (p_oAttachFilter.ExcludeAll)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).AsArray = null;                            
                            }

                            if (p_oAttachFilter.ExcludeSpecific)
                            {
                                if (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Extension))
                                {
                                    if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).Extension.ToLower()))
                                    {
                                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]).AsArray = null;
                                    }
                                }

                            }

                        }

                        // The event fires for each attachment whether or not its bytes were
                        // filtered out.
                        if (null != this.eGetAttachment)
                        {
                            this.eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[tempSubCounter]);
                        }
                    }//END-FOR
                }//END-IF

                // Raise event for unrecognized attachments
                if (p_attachOffsetList != null)
                {
                    // Offsets from the list are recorded without raising events, and the first one
                    // stored for an ID is kept, so GetAttachment can read these attachments later
                    // by ID.
                    foreach (EdbEngine.AttachmentOffset oAttachMent in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (!m_masterAttachmentOffsetHash.ContainsKey(oAttachMent.m_attachmentId))
                        {
                            m_masterAttachmentOffsetHash[oAttachMent.m_attachmentId] = oAttachMent;
                        }
                    }
                }//END-IF
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_raiseAttachmentEvent

        #region private_raiseAttachmentEvent
        /// <summary>
        ///     This Method raises Attachment Event of Email Descriptor
        /// </summary>
        /// <param name="p_GenericItem"></param>
        /// <param name="p_mailBoxId"></param>
        /// <param name="p_folderId"></param>
        /// <param name="p_mailId"></param>
        /// <param name="p_attachOffsetList"></param>
        private void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem, string p_mailBoxId, string p_folderId, string p_mailId, System.Collections.ArrayList p_attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType p_objType, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            // Counterpart of raiseAttachmentEvent for non-mail items. It differs in two ways: the
            // full ID also carries the item class p_objType, and attachments flagged as contact
            // photos keep their bytes whatever the filter says.
            try
            {
                // Raise event for recognized attachments
                if (p_GenericItem.Attachments != null)
                {
                    for (int tempSubCounter = 0; tempSubCounter < p_GenericItem.Attachments.Count; tempSubCounter++)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).IsEmbeded)
                        {
                            TORTEZA.SysMessagingItems.Mail _MapiEmbededMessage = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).EmbeddedMessage;
                            if (!m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID))
                            {
                                m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID];
                            }
                        }


                        string strAttachmentId = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Attachment_ID.m_strAttachmentID;

                        ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(this.m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, strAttachmentId, p_objType);

                        if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).AsArray.Length;
                        }

                        if (p_oAttachFilter != null)
                        {
                            // A contact photo bypasses both ExcludeAll and ExcludeSpecific.
                            if (!((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).AttachmentContactPhoto)
                            {
                                if (p_oAttachFilter.ExcludeAll)
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).AsArray = null;
                                }

                                if (p_oAttachFilter.ExcludeSpecific)
                                {
                                    if  (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Extension))
                                    {
                                        if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).Extension.ToLower()))
                                        {
                                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]).AsArray = null;
                                        }
                                    }
                                }
                            }
                        }

                        if (null != this.eGetAttachment)
                        {
                            this.eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[tempSubCounter]);
                        }
                    }//END-FOR
                }//END-IF

                // Raise event for unrecognized attachments
                if (p_attachOffsetList != null)
                {
                    foreach (EdbEngine.AttachmentOffset oAttachMent in p_attachOffsetList)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        if (!m_masterAttachmentOffsetHash.ContainsKey(oAttachMent.m_attachmentId))
                        {
                            m_masterAttachmentOffsetHash[oAttachMent.m_attachmentId] = oAttachMent;
                        }
                    }
                }//END-IF
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion private_raiseAttachmentEvent
        #endregion

        #region raiseStopEvent

        /// <summary>
        /// Sets the shared stop flag that the read loops and raise methods check: true asks running
        /// work to end, false lets reads run again.
        /// </summary>
        internal void raiseStopEvent(bool p_raiseEvent)
        {
            try
            {
                m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion raiseStopEvent

        #region C.R.U.D befor IReader2
        /// <summary>
        /// Reads the journal.
        /// </summary>
        /// <param name="p_objJournalId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.JournalItem readJournal(TORTEZA.SysMessagingItems.JournalID p_objJournalId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Reads one journal by ID and raises its attachment events, returning the item or
            // null. The ID's item, folder and mailbox parts must all be non-empty. The item is
            // marked in the journal map for recovery as an edb message object, any recorded offset
            // is handed to its table, and the folder then reads the item under lock_hshMessageMap.
            // The item gets the caller's ID and the folder's path. No object filter applies to
            // journals.
            TORTEZA.SysMessagingItems.JournalItem _Journal = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            EdbFolder _Folder = null;

            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_oGetParams != null)
                {
                    oAttachFilter = p_oGetParams.AttachFilter;
                }

                if (p_objJournalId != null)
                {
                    sRedID = p_objJournalId.strJournalID;
                    sFolderId = p_objJournalId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Journal;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {


                        // A missing entry gives null, and the read still goes ahead without the
                        // offset step.
                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;

                        // EdbJounal.m_hshJournalMap is reached through the type, so it is static
                        // and shared by every reader instance in the process; the entry is written
                        // before the read that is passed this map.
                        EdbJounal.m_hshJournalMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            // The read runs under lock_hshMessageMap with a fresh MsgParam;
                            // without a folder, no item is read and null is returned below.
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                            }
                        }

                        if (_GenericItem == null)
                            return null;

                        // Embedded messages are unwrapped before the attachment pass, which needs
                        // the offsets this stores.
                        checkEmbededAttachment(ref _GenericItem);

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_GenericItem, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_JOURNAL, oAttachFilter);

                        _Journal = _GenericItem as TORTEZA.SysMessagingItems.JournalItem;

                        // A read item that is not a JournalItem makes this assignment throw; the
                        // catch logs it and null is returned.
                        _Journal.Journal_ID = p_objJournalId;

                        if (_Folder != null)
                            _Journal.FolderPath = _Folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Journal;
        }

        /// <summary>
        /// Reads the note.
        /// </summary>
        /// <param name="p_objNoteId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.NoteItem readNote(TORTEZA.SysMessagingItems.NoteID p_objNoteId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Note counterpart of readJournal, using EdbNote.f_hshNoteMap and IPM_NOTE attachment
            // IDs; no object filter applies.
            TORTEZA.SysMessagingItems.NoteItem _Note = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            TORTEZA.SysMessagingItems.GenericMessageItem _GenericNote = null;
            System.Collections.ArrayList _ALOffset = null;
            EdbFolder _Folder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            try
            {
                if (p_oGetParams != null)
                {
                    oAttachFilter = p_oGetParams.AttachFilter;
                }

                if (p_objNoteId != null)
                {
                    sRedID = p_objNoteId.strNoteID;
                    sFolderId = p_objNoteId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Note;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;

                        // Static note map shared across instances, written before the read that is
                        // passed it.
                        EdbNote.f_hshNoteMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericNote, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                            }
                        }

                        if (_GenericNote == null)
                            return null;

                        checkEmbededAttachment(ref _GenericNote);

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_GenericNote, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE, oAttachFilter);

                        _Note = _GenericNote as TORTEZA.SysMessagingItems.NoteItem;

                        _Note.Note_ID = p_objNoteId;

                        if (_Folder != null)
                            _Note.FolderPath = _Folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Note;
        }

        /// <summary>
        /// Reads the task.
        /// </summary>
        /// <param name="p_objTaskId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.TaskItem readTask(TORTEZA.SysMessagingItems.TaskID p_objTaskId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Task counterpart of readJournal with an object filter. When the get-params carry an
            // email filter, applyFilter decides whether the task is kept, and a rejected task
            // returns null before any attachment events. Unlike the journal and note reads, the
            // stop check comes after the ID parts are validated.
            TORTEZA.SysMessagingItems.TaskItem _Task = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            EdbFolder _Folder = null;

            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_objTaskId != null)
                {
                    if (p_oGetParams != null)
                    {
                        oAttachFilter = p_oGetParams.AttachFilter;
                    }

                    sRedID = p_objTaskId.strTaskID;
                    sFolderId = p_objTaskId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        if (m_appVariables.isStopEventRaised)
                            return _Task;

                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;
                        // Static task map shared across instances, written before the read that is
                        // passed it.
                        EdbTask.m_hshTaskMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                            }
                        }

                        if (_GenericItem == null)
                            return null;

                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool bAdd = false;
                                    TORTEZA.SysReader2Helper.SysReader2CommanMethods commonMethods = null;

                                    try
                                    {
                                        commonMethods = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                        // A failure inside applyFilter is logged and the task is
                                        // kept, because the exception skips the rejection.
                                        commonMethods.applyFilter(ref bAdd, p_oGetParams, _GenericItem, TORTEZA.SysReader2Helper.MailItemType.TASK);

                                        if (!bAdd)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                                    }
                                    finally
                                    {
                                        commonMethods = null;
                                    }
                                }
                            }
                        }

                        checkEmbededAttachment(ref _GenericItem);

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_GenericItem, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_TASK, oAttachFilter);

                        _Task = _GenericItem as TORTEZA.SysMessagingItems.TaskItem;

                        _Task.Task_ID = p_objTaskId;

                        if (_Folder != null)
                            _Task.FolderPath = _Folder.FolderPath;

                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Task;
        }

        /// <summary>
        /// Reads the calendar.
        /// </summary>
        /// <param name="p_objCalendarId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.AppointmentItem readCalendar(TORTEZA.SysMessagingItems.AppointmentID p_objCalendarId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Calendar counterpart of readTask. After the filter, a recurring item (one with a
            // RecurrenceState) is marked recurring and its recurrence set up, and its time zone is
            // applied. In RECOVER mode with get-params, an .ics file is written under the
            // destination folder. Attachment IDs are typed IPM_CALENDAR.
            TORTEZA.SysMessagingItems.AppointmentItem _Calendar = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            EdbFolder _Folder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            try
            {
                if (p_oGetParams != null)
                {
                    oAttachFilter = p_oGetParams.AttachFilter;
                }

                if (p_objCalendarId != null)
                {
                    sRedID = p_objCalendarId.strCalendarID;
                    sFolderId = p_objCalendarId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Calendar;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {


                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;

                        //This line is added for getting the calendar from Commonitem table (SQL checkusage)
                        EdbCalendar.m_hshCalendarMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                            }
                        }

                        if (_GenericItem == null)
                            return null;

                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool bAdd = false;
                                    TORTEZA.SysReader2Helper.SysReader2CommanMethods commonMethods = null;

                                    try
                                    {
                                        commonMethods = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                        // A failure inside applyFilter is logged and the
                                        // appointment is kept, as in readTask.
                                        commonMethods.applyFilter(ref bAdd, p_oGetParams, _GenericItem, TORTEZA.SysReader2Helper.MailItemType.CALENDAR);

                                        if (!bAdd)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                                    }
                                    finally
                                    {
                                        commonMethods = null;
                                    }
                                }
                            }
                        }

                        TORTEZA.SysReader2Helper.SysReader2CommanMethods mySys2Helper = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();

                        checkEmbededAttachment(ref _GenericItem);

                        _Calendar = _GenericItem as TORTEZA.SysMessagingItems.AppointmentItem;

                        if (_Calendar != null)
                        {
                            // Recurrence is set up before the time zone is applied, and both come
                            // before the .ics file is written.
                            if (_Calendar.RecurrenceState != null)
                            {
                                _Calendar.IsRecurring = true;
                                mySys2Helper.setRecuurence(_Calendar);
                            }
                            mySys2Helper.setTimeZone(ref _Calendar);
                        }

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_Calendar, p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_CALENDAR, oAttachFilter);

                        if (_Calendar != null)
                        {
                            _Calendar.Appointment_ID = p_objCalendarId;
                        }

                        if (_Folder != null && _Calendar != null)
                            _Calendar.FolderPath = _Folder.FolderPath;

                        if (p_oGetParams != null)
                        {
                            if (_Calendar != null)
                            {
                                // Without get-params no .ics file is written here, unlike
                                // readMail, which writes an .eml file when no params are given.
                                if (p_oGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.RECOVER))
                                {
                                    mySys2Helper = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                    mySys2Helper.CreateIcsFile(ref _Calendar, this.m_strDestFolderPath);
                                    mySys2Helper = null; 
                                }
                            }
                        }

                        mySys2Helper = null;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Calendar;
        }

        /// <summary>
        /// Reads the contact.
        /// </summary>
        /// <param name="p_objContactId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.ContactItem readContact(TORTEZA.SysMessagingItems.ContactID p_objContactId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Contact counterpart of readJournal, using EdbContact.m_hshContactMap and IPM_CONTACT
            // attachment IDs; no object filter applies.
            TORTEZA.SysMessagingItems.ContactItem _Contact = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            EdbFolder _Folder = null;

            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            try
            {
                if (p_oGetParams != null)
                {
                    oAttachFilter = p_oGetParams.AttachFilter;
                }

                if (p_objContactId != null)
                {
                    sRedID = p_objContactId.strContactID;
                    sFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Contact;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;

                        EdbContact.m_hshContactMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }

                        if (_GenericItem == null)
                            return null;

                        checkEmbededAttachment(ref _GenericItem);

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_GenericItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_CONTACT, oAttachFilter);

                        _Contact = _GenericItem as TORTEZA.SysMessagingItems.ContactItem;

                        // A read item that is not a ContactItem makes this assignment throw; the
                        // catch logs it and null is returned.
                        _Contact.Contact_ID = p_objContactId;

                        if (_Folder != null)
                            _Contact.FoldePath = _Folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Contact;
        }

          /// <summary>
        /// Reads the distribution list.
        /// </summary>
        /// <param name="p_objContactId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.DistListItem readDistList(TORTEZA.SysMessagingItems.DistributionListID p_objContactId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Distribution-list read. Like readContact, it goes through EdbContact.m_hshContactMap
            // and the CONTACT map kind, but it types attachment IDs IPM_DIST_LIST and returns a
            // DistListItem.
            TORTEZA.SysMessagingItems.DistListItem _Contact = null;

            string sRedID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            EdbFolder _Folder = null;

            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            try
            {
                if (p_oGetParams != null)
                {
                    oAttachFilter = p_oGetParams.AttachFilter;
                }

                if (p_objContactId != null)
                {
                    sRedID = p_objContactId.strDistributionListID;
                    sFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Contact;

                    if (!string.IsNullOrEmpty(sRedID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        tempEdbMsgOffset = m_masterMessageOffsetHash[sRedID] as EdbEngine.EdbMessageOffset;

                        EdbContact.m_hshContactMap[sRedID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sRedID);

                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sRedID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                            }
                        }

                        if (_GenericItem == null)
                            return null;

                        checkEmbededAttachment(ref _GenericItem);

                        if (_Folder != null && _ALOffset != null)
                            raiseAttachmentEventObj(_GenericItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sRedID, _ALOffset, TORTEZA.SysMessagingItems.IPMClassType.IPM_DIST_LIST, oAttachFilter);

                        _Contact = _GenericItem as TORTEZA.SysMessagingItems.DistListItem;

                        // A read item that is not a DistListItem makes this assignment throw; the
                        // catch logs it and null is returned.
                        _Contact.DistList_ID = p_objContactId;

                        if (_Folder != null)
                            _Contact.FolderPath = _Folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sRedID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Contact;
        }

        /// <summary>
        /// Reads the mail.
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        TORTEZA.SysMessagingItems.Mail readMail(TORTEZA.SysMessagingItems.MailID p_objMailId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            // Reads one mail by ID and returns it or null. The mail is marked in
            // m_appVariables.m_hshMessageMap for recovery as an edb message object, any recorded
            // offset is handed to its table, and the folder reads it under lock_hshMessageMap; the
            // get-params filter may reject it. The caller's MailID gets the folder type of the
            // container class, and attachments go through raiseAttachmentEvent. An .eml file is
            // written when none exists yet and there are no get-params or the mode is RECOVER.
            TORTEZA.SysMessagingItems.Mail _Mail = null;

            string sMailID = String.Empty;
            string sFolderId = String.Empty;
            string sMailboxId = String.Empty;

            String strEMLFilePath = String.Empty;

            EdbFolder _Folder = null;

            TORTEZA.MailExaminerCommon.AttachFilterOptions oAttachFilter = null;

            TORTEZA.SysMessagingItems.GenericMessageItem _GenericItem = null;
            EdbEngine.EdbMessageOffset tempEdbMsgOffset = null;
            System.Collections.ArrayList _ALOffset = null;

            try
            {
                if (p_objMailId != null)
                {
                    if (p_oGetParams != null)
                    {
                        oAttachFilter = p_oGetParams.AttachFilter;
                    }

                    sMailID = p_objMailId.m_strMailID;
                    sFolderId = p_objMailId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised)
                        return _Mail;

                    if (!string.IsNullOrEmpty(sMailID) && !string.IsNullOrEmpty(sFolderId) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        // Unlike the other item maps, the message map lives in m_appVariables and
                        // is written under the same lock that guards the read.
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            m_appVariables.m_hshMessageMap[sMailID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }


                        tempEdbMsgOffset = m_masterMessageOffsetHash[sMailID] as EdbEngine.EdbMessageOffset;

                        if (tempEdbMsgOffset != null)
                            getMessageFromOffset(tempEdbMsgOffset, sMailID);


                        _Folder = findFolder(sMailboxId, sFolderId);

                        if (_Folder != null)
                        {
                            lock (m_appVariables.lock_hshMessageMap)
                            {
                                MsgParam oMsgParam = new MsgParam();
                                _Folder.GetGenericMessage(sMailID, ref _GenericItem, ref tempEdbMsgOffset, ref _ALOffset, ref oMsgParam, ref m_appVariables.m_hshMessageMap , enmHashMap.MAIL);
                            }
                        }

                        if (_GenericItem == null)
                            return null;


                        if (p_oGetParams != null)
                        {
                            if (p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool bAdd = false;
                                    TORTEZA.SysReader2Helper.SysReader2CommanMethods commonMethods = null;

                                    try
                                    {
                                        commonMethods = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                        commonMethods.applyFilter(ref bAdd, p_oGetParams, _GenericItem, TORTEZA.SysReader2Helper.MailItemType.MAIL);

                                        // A rejected mail returns null before any attachment event
                                        // or .eml file; a failure inside applyFilter keeps the
                                        // mail.
                                        if (!bAdd)
                                        {
                                            return null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                                    }
                                    finally
                                    {
                                        commonMethods = null;
                                    }
                                }
                            }
                        }

                        // Same naming as processMail: destination folder, backslash, reader GUID,
                        // underscore, mail ID, .eml. The path is set on the mail whether or not a
                        // file is written.
                        strEMLFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + sMailID + ".eml";

                        if (m_appVariables.isStopEventRaised)
                            return _Mail;

                        // The folder is known to be non-null here, because without it no item was
                        // read and null was already returned. The type is set on the caller's own
                        // MailID object.
                        switch (_Folder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CALENDAR;
                                break;
                            case "IPF.Contact":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_CONTACT;
                                break;
                            case "IPF.Journal":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_NOTES;
                                break;
                            case "IPF.Task":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_TASK;
                                break;
                            case "IPF.Note":
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_MAIL;
                                break;
                            default:
                                p_objMailId.m_objFolderID.m_FolderType = TORTEZA.SysMessagingItems.ERecoveryMessageType.TYPE_UNKNOWN;
                                break;
                        }

                        checkEmbededAttachment(ref _GenericItem);

                        if (_ALOffset != null)
                            raiseAttachmentEvent(ref _GenericItem, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID, _Folder.strFolderID, sMailID, _ALOffset, oAttachFilter);

                        // An existing file is left as it is, so an .eml written by an earlier read
                        // or scan is reused rather than rewritten.
                        if (!File.Exists(strEMLFilePath))
                        {
                            bool bFlag = false;
                            if (p_oGetParams == null)
                            {
                                bFlag = true;
                            }

                            if (p_oGetParams != null)
                            {
                                if (p_oGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.RECOVER))
                                {
                                    bFlag = true;
                                }
                            }

                            if (bFlag)
                            {
                                TORTEZA.SysMessagingItems.Mail _MailItem = _GenericItem as TORTEZA.SysMessagingItems.Mail;
                                TORTEZA.MessagingHelper.MailManipulator objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();

                                if (_MailItem != null)
                                    objMailManipulator.convertEmailItemToEml(ref _MailItem, strEMLFilePath, m_strDestFolderPath);
                            }

                        }

                        // A read item that is not a Mail makes the next assignment throw; the
                        // catch logs it and null is returned.
                        _Mail = _GenericItem as TORTEZA.SysMessagingItems.Mail;

                        _Mail.m_objMailID = p_objMailId;

                        _Mail.m_strEMLFilePath = strEMLFilePath;

                        _Mail.m_strFolderPath = _Folder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                sMailID = null;
                tempEdbMsgOffset = null;
                _Folder = null;
                oAttachFilter = null;
            }

            return _Mail;
        }
        #endregion
        #endregion
        #region CrudExternalMehtods
        /// <summary>
        /// Method Gets a mail item with attachment from given object of MailID
        /// </summary>
        /// <param name="p_objMailId">Object of MailID</param>
        /// <returns>Object of Mail</returns>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            // Reads with no get-params: no object filter applies, and the .eml file is written
            // when missing.
            TORTEZA.SysMessagingItems.Mail _Mail = null;
            _Mail = readMail(p_objMailId, null);
            return _Mail;
        }

        /// <summary>
        /// Method Gets a mail item with attachment from given object of MailID using the given parameters
        /// </summary>
        /// <param name="p_objGetParams">Parameters for reading the mail.</param>
        /// <param name="p_objMailId">Object of MailID</param>
        /// <returns>Object of Mail</returns>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            // Reads with the given get-params; any exception yields null.
            TORTEZA.SysMessagingItems.Mail _Mail = null;

            try
            {
                _Mail = readMail(p_objMailId, p_objGetParams);
            }
            catch { }

            return _Mail;
        }

        #region IReader2Methods

        /// <summary>
        /// Method to get the details of calendar items from given list of calendar items IDs.
        /// </summary>
        /// <param name="p_objCalendarIDs">Array of calendar item IDs whose details are required.</param>
        /// <returns>Returns total number of calendar items processed.</returns>
        public uint GetCalendarList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID[] p_objCalendarIDs)
        {
            // Reads each ID, raises eventCalendarFound for each item found and returns the number
            // raised. This loop has no stop check of its own: once a stop is requested,
            // readCalendar returns null at once for each remaining ID. A null array ends in the
            // empty catch with 0.
            uint _iCount = 0;
            TORTEZA.SysMessagingItems.AppointmentItem _Calendar = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.AppointmentID _objCalendarId in p_objCalendarIDs)
                {
                    _Calendar = readCalendar(_objCalendarId, p_objGetParams);

                    if (_Calendar != null)
                        if (eventCalendarFound != null)
                        {
                            eventCalendarFound(_Calendar);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of calendar item from given calendar item ID.
        /// </summary>
        /// <param name="p_objCalendarID">Calendar item ID whose details are required.</param>
        /// <returns>Returns an object containing calendar item details.</returns>
        public TORTEZA.SysMessagingItems.AppointmentItem GetCalendar(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID p_objCalendarID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.AppointmentItem _Calendar = null;

            try
            {
                _Calendar = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch { }

            return _Calendar;
        }

        /// <summary>
        /// Method to get the details of contact items from given list of contact items IDs.
        /// </summary>
        /// <param name="p_objContactIDs">Array of contact item IDs whose details are required.</param>
        /// <returns>Returns total number of contact items processed.</returns>
        public uint GetContactList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID[] p_objContactIDs)
        {
            // Same loop as GetCalendarList for contacts, counting only items raised to a
            // subscribed eventContactFound.
            uint _iCount = 0;

            TORTEZA.SysMessagingItems.ContactItem _Contact = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.ContactID _objContactId in p_objContactIDs)
                {
                    _Contact = readContact(_objContactId, p_objGetParams);

                    if (_Contact != null)
                        if (eventContactFound != null)
                        {
                            eventContactFound(_Contact);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of contact item from given contact item ID.
        /// </summary>
        /// <param name="p_objContactID">Contact item ID whose details are required.</param>
        /// <returns>Returns an object containing contact item details.</returns>
        public TORTEZA.SysMessagingItems.ContactItem GetContact(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID p_objContactID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.ContactItem _Contact = null;

            try
            {
                _Contact = readContact(p_objContactID, p_objGetParams);
            }
            catch { }

            return _Contact;
        }

        /// <summary>
        /// Method to get the details of task items from given list of task items IDs.
        /// </summary>
        /// <param name="p_objTaskIDs">Array of task item IDs whose details are required.</param>
        /// <returns>Returns total number of task items processed.</returns>
        public uint GetTaskList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID[] p_objTaskIDs)
        {
            // Same loop as GetCalendarList for tasks; tasks rejected by the object filter return
            // null and are not counted.
            uint _iCount = 0;

            TORTEZA.SysMessagingItems.TaskItem _Task = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.TaskID _objTaskId in p_objTaskIDs)
                {
                    _Task = readTask(_objTaskId, p_objGetParams);

                    if (_Task != null)
                        if (eventTaskFound != null)
                        {
                            eventTaskFound(_Task);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of task item from given task item ID.
        /// </summary>
        /// <param name="p_objTaskID">Task item ID whose details are required.</param>
        /// <returns>Returns an object containing task item details.</returns>
        public TORTEZA.SysMessagingItems.TaskItem GetTask(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID p_objTaskID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.TaskItem _Task = null;

            try
            {
                _Task = readTask(p_objTaskID, p_objGetParams);
            }
            catch { }

            return _Task;
        }

        /// <summary>
        /// Method to get the details of note items from given list of note items IDs.
        /// </summary>
        /// <param name="p_objNotesIDs">Array of note item IDs whose details are required.</param>
        /// <returns>Returns total number of note items processed.</returns>
        public uint GetNoteList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID[] p_objNotesIDs)
        {
            // Same loop as GetCalendarList for notes, counting only items raised to a subscribed
            // eventNoteFound.
            uint _iCount = 0;

            TORTEZA.SysMessagingItems.NoteItem _Note = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.NoteID _objNoteId in p_objNotesIDs)
                {
                    _Note = readNote(_objNoteId, p_objGetParams);

                    if (_Note != null)
                        if (eventNoteFound != null)
                        {
                            eventNoteFound(_Note);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of note item from given note item ID.
        /// </summary>
        /// <param name="p_objNoteID">Note item ID whose details are required.</param>
        /// <returns>Returns an object containing note item details.</returns>
        public TORTEZA.SysMessagingItems.NoteItem GetNote(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID p_objNoteID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.NoteItem _Note = null;

            try
            {
                _Note = readNote(p_objNoteID, p_objGetParams);
            }
            catch { }

            return _Note;
        }

        /// <summary>
        /// Method to get the details of journal items from given list of journal items IDs.
        /// </summary>
        /// <param name="p_objJournalIDs">Array of journal item IDs whose details are required.</param>
        /// <returns>Returns total number of journal items processed.</returns>
        public uint GetJournalList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID[] p_objJournalIDs)
        {
            // Same loop as GetCalendarList for journal entries, counting only items raised to a
            // subscribed eventJournalFound.
            uint _iCount = 0;

            TORTEZA.SysMessagingItems.JournalItem _Journal = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.JournalID _objJournalId in p_objJournalIDs)
                {
                    _Journal = readJournal(_objJournalId, p_objGetParams);

                    if (_Journal != null)
                        if (eventJournalFound != null)
                        {
                            eventJournalFound(_Journal);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of journal item from given journal item ID.
        /// </summary>
        /// <param name="p_objJournalID">Journal item ID whose details are required.</param>
        /// <returns>Returns an object containing journal item details.</returns>
        public TORTEZA.SysMessagingItems.JournalItem GetJournal(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID p_objJournalID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.JournalItem _Journal = null;

            try
            {
                _Journal = readJournal(p_objJournalID, p_objGetParams);
            }
            catch { }

            return _Journal;
        }

        /// <summary>
        /// Method to get the details of distribution list items from given list of distribution list items IDs.
        /// </summary>
        /// <param name="p_objMailId">Array of distribution list item IDs whose details are required.</param>
        /// <returns>Returns total number of distribution list items processed.</returns>
        public uint GetDistributionItemsList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID[] p_objMailId)
        {
            // Same loop as GetCalendarList for distribution lists, counting only items raised to a
            // subscribed eventDistListFound.
            uint _iCount = 0;

            TORTEZA.SysMessagingItems.DistListItem _DistList = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.DistributionListID _objDistributionListId in p_objMailId)
                {
                    _DistList = readDistList(_objDistributionListId, p_objGetParams);

                    if (_DistList != null)
                        if (eventDistListFound != null)
                        {
                            eventDistListFound(_DistList);
                            _iCount++;
                        }
                }
            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Method to get the details of distribution list item from given distribution list item ID.
        /// </summary>
        /// <param name="p_objDistributionListID">Distribution list item ID whose details are required.</param>
        /// <returns>Returns an object containing distribution list item details.</returns>
        public TORTEZA.SysMessagingItems.DistListItem GetDistributionList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID p_objDistributionListID)
        {
            // Single read with the caller's get-params; any exception yields null.
            TORTEZA.SysMessagingItems.DistListItem _DistList = null;

            try
            {
                _DistList = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch { }

            return _DistList;
        }
        /// <summary>
        /// Reads the mails for the given mail ids and raises the mail event for each of them
        /// </summary>
        /// <param name="p_objMailId"> Array of MailIDs</param>
        /// <returns>returns Number of mail items found</returns>
        public uint GetMailList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            // Unlike the other list methods, this one checks the stop flag after each read and
            // breaks, dropping the mail just read. Reads go through GetMail(params), so a failing
            // ID yields null rather than ending the loop.
            uint _iCount = 0;
            TORTEZA.SysMessagingItems.Mail _Mail = null;

            try
            {
                foreach (TORTEZA.SysMessagingItems.MailID _objMailId in p_objMailId)
                {
                    _Mail = GetMail(p_objGetParams, _objMailId);

                    if (m_appVariables.isStopEventRaised)
                        break;

                    if (_Mail != null)
                        if (this.eGetMail != null)
                        {
                            this.eGetMail(_Mail);
                            _iCount++;
                        }
                }

            }
            catch { }

            return _iCount;
        }

        /// <summary>
        /// Gets all the items in folders.
        /// </summary>
        /// <param name="p_objFolderIds"></param>
        /// <returns></returns>
        public uint GetFolderItems(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            // Passes the get-params down, so mails go through the filtering GetMailList, and
            // RECOVER mode turns on .eml generation for a direct folder read.
            uint uiFolderItems = 0;
            uiFolderItems = processFolderItems(p_objFolderIds, p_objGetParams);
            return uiFolderItems;
        }
        #endregion

        #endregion CrudExternalMehtods
    }//CLASS ENDS


}//CLASS ENDS
