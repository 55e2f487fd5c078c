/*
 * Builds a JournalItem from one message record of the store and adds a summary row for it to its
 * folder's grid table. Each of the three SetMessageTableFields variants creates a fresh m_oJournal
 * and walks the column dictionary once. The plain variant takes some columns only for certain page
 * sizes in m_appVariables, the _2010 variant reads another fixed set of columns, and the _2013
 * variant reads named columns plus property blobs that SetProperties_2013 decodes. A failing
 * column is logged and skipped, so it leaves one property unset instead of stopping the record.
 * AddItemToGlobalHash relies on the folder id and message class that the plain and _2010 readers
 * store on this object.
 */
using System;
using System.Collections;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Produces PST Outlook Journal objects
    /// </summary>
    public class EdbJounal
    {
        /// <summary>
        /// EdbEngine.ApplicationVariables object for getting
        /// various global settings
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// TORTEZA.SysMessagingItems.JournalItem object where journal details
        /// are built
        /// </summary>
        public JournalItem m_oJournal = null;
        /// <summary>
        /// Holds message offset, table name, Message_ID 
        /// details
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;

        /// <summary>
        /// Preparing Message Attachment offset table.
        /// </summary>
        internal string m_messageID;

        /// <summary>
        /// Holds the list Of AttachmentOffset Details.
        /// </summary>
        internal ArrayList m_attachOffsetList;

        /// <summary>
        /// Holds the table name with attachment details
        /// </summary>
        internal static Hashtable m_hshJournalMap = new Hashtable();

        #region Private Variables
        /// <summary>
        /// These backing fields belong to this wrapper and are separate from the same-named members
        /// of m_oJournal. Most column handlers write m_oJournal directly. In this file only the
        /// importance, folder id, journal id, type, body, RTF body, attachment flag, entry type and
        /// categories fields are ever assigned.
        /// </summary>
        private int m_iDuration;
        /// <summary>
        /// Starts at 1 from the constructor. The column handlers change m_oJournal.Importance, not
        /// this field.
        /// </summary>
        private int m_iImportance;
        private string m_mailBoxID;
        /// <summary>
        /// Filled from column Q6748 by the plain and _2010 readers. It is the key into
        /// hshFidDatatableMap in AddItemToGlobalHash, so a record without that column leaves the
        /// key null.
        /// </summary>
        private string m_strFolderId;
        /// <summary>
        /// Filled from column N67b0. It becomes the Id cell of the folder grid row.
        /// </summary>
        private string m_strJournalId;
        private string m_strFrom;
        private string m_strSubject;
        private string m_strMessageSize;
        private bool m_boolHasAttachment;
        private DateTime m_StartTime;
        private string m_strEndDate;
        /// <summary>
        /// Message class from column S1a or MessageClass. SetDatatableValues strips null characters
        /// from it and adds a grid row only for three classes.
        /// </summary>
        private string m_strType;
        /// <summary>
        /// Last decoded HTML or plain body. Because it is an instance field it survives between
        /// calls on the same object, and the compressed RTF fallback runs only while it is null or
        /// empty.
        /// </summary>
        private string m_strBody;
        private string m_strRTFBody;
        private EdbRecipient[] m_objTo;
        private EdbRecipient[] m_objCC;
        private EdbRecipient[] m_objBCC;
        /// <summary>
        /// Set by the entry type columns, or set to "Phone Call" once a column has been handled and
        /// no entry type was seen yet.
        /// </summary>
        private string m_strEntryType;
        private string m_strCompanies;
        /// <summary>
        /// Scratch value for the plain reader's category columns. It is passed through
        /// GetCommaSeperated and then reset to null so that the next category column starts clean.
        /// </summary>
        private string m_strCategories;
        #endregion
        #region Getter Setter Attributes

        /// <summary>
        /// Duration
        /// </summary>
        public Int32 Duration
        {
            get { return m_iDuration; }
            internal set { m_iDuration = value; }
        }

        /// <summary>
        /// Importance
        /// </summary>
        public Int32 Importance
        {
            get { return m_iImportance; }
            // Unlike the other properties here, the setter is public, so code outside the assembly
            // can change it.
            set { m_iImportance = value; }
        }

        /// <summary>
        /// Mailbox id
        /// </summary>
        public string strMailBoxID
        {
            get { return m_mailBoxID; }
            // Nothing in this file assigns it; the _2013 reader takes the mailbox id as a
            // parameter instead.
            internal set { m_mailBoxID = value; }
        }

        /// <summary>
        /// Folderid
        /// </summary>
        public string strFolderId
        {
            get { return m_strFolderId; }
            // The internal setter is what the Q6748 and _2010 handlers go through; the value keys
            // the folder's DataTable.
            internal set { m_strFolderId = value; }
        }

        /// <summary>
        /// Journal id
        /// </summary>
        public string strJournalId
        {
            get { return m_strJournalId; }
            internal set { m_strJournalId = value; }
        }

        /// <summary>
        /// From
        /// </summary>
        public string strFrom
        {
            get { return m_strFrom; }
            internal set { m_strFrom = value; }
        }

        /// <summary>
        /// Subject
        /// </summary>
        public string strSubject
        {
            get { return m_strSubject; }
            internal set { m_strSubject = value; }
        }

        /// <summary>
        /// Message Size
        /// </summary>
        public string strMessageSize
        {
            get { return m_strMessageSize; }
            internal set { m_strMessageSize = value; }
        }

        /// <summary>
        /// boolean field indicating the message has attachment or not
        /// </summary>
        public bool boolHasAttachment
        {
            get { return m_boolHasAttachment; }
            // Written from Be1b or HasAttachments, and true only when the value's text is exactly
            // "true". It fills the grid's "Has Attachment" cell.
            internal set { m_boolHasAttachment = value; }
        }

        /// <summary>
        /// Start Time
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            // This is the wrapper's own start time that the grid row shows. It is separate from
            // m_oJournal.Start, which the time columns set.
            internal set { m_StartTime = value; }
        }

        /// <summary>
        /// End Date
        /// </summary>
        public string strEndDate
        {
            get { return m_strEndDate; }
            internal set { m_strEndDate = value; }
        }

        /// <summary>
        /// Journal Type
        /// </summary>
        public string strType
        {
            get { return m_strType; }
            // Read by SetDatatableValues, which throws if it is still null because neither S1a nor
            // MessageClass was present.
            internal set { m_strType = value; }
        }

        /// <summary>
        /// PlainBody
        /// </summary>
        public string strBody
        {
            get { return m_strBody; }
            internal set { m_strBody = value; }
        }

        /// <summary>
        /// RTF Format Body
        /// </summary>
        public string strRTFBody
        {
            get { return m_strRTFBody; }
            internal set { m_strRTFBody = value; }
        }

        /// <summary>
        /// Recipient 'To' collection
        /// </summary>
        public EdbRecipient[] To
        {
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }

        /// <summary>
        /// Recipient 'CC' collection
        /// </summary>
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }

        /// <summary>
        /// Recipient 'BCC' collection
        /// </summary>
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }
        /// <summary>
        /// EntryType
        /// </summary>
        public string EntryType
        {
            get { return m_strEntryType; }
            internal set { m_strEntryType = value; }
        }

        /// <summary>
        /// Companies
        /// </summary>
        public string Companies
        {
            get { return m_strCompanies; }
            internal set { m_strCompanies = value; }
        }

        /// <summary>
        /// Categories
        /// </summary>
        public string Categories
        {
            get { return m_strCategories; }
            // Used as scratch by the plain reader's category handlers and reset to null after each
            // one.
            internal set { m_strCategories = value; }
        }

        public EdbAttachment[] objJrnlAttachment;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_appVariables">EdbEngine.ApplicationVariables object holding global variables</param>
        internal EdbJounal(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Keeps the shared application variables, which supply the page size, the mailbox
            // table and the folder-to-DataTable map to the methods below. The Importance set after
            // this writes the wrapper property only.
            m_appVariables = p_appVariables;
            //Default is Normal(1) Hence +1 is done.
            Importance = 1;
        }

        /// <summary>
        /// Sets the object properties from the value in given
        /// table corresponding to the given column
        /// </summary>
        /// <param name="p_dictColVal">table column and value details</param>
        /// <param name="p_strTableName">Current Table Name</param>
        /// <returns>bool value indicating if processing was successful</returns>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // Becomes true only after the column loop and the RTF fallback have run. Errors in
            // single columns are caught inside the loop and do not reset it.
            bool isSuccess = false;
            try
            {
                // A new JournalItem per call keeps an earlier record's values out of m_oJournal.
                // The wrapper's own fields, such as strBody and EntryType, are not reset.
                m_oJournal = new JournalItem();
                m_oJournal.m_objIPMClassType = IPMClassType.ipmJournal;
                // Several columns write the same property (duration, subject, start, entry type).
                // When more than one is present, the one enumerated last wins.
                foreach (string colName in p_dictColVal.Keys)
                {
                    ArrayList al = p_dictColVal[colName]; ;
                    try
                    {
                        // Columns whose list is null or whose first value is null are skipped. An
                        // empty ArrayList makes al[0] throw ArgumentOutOfRangeException, which the
                        // catch below logs before the loop moves on.
                        if (al != null && al[0] != null)
                        {
                            switch (colName)
                            {
                                
                                case "L26":
                                    try
                                    {
                                        // The stored value is shifted up by one before it is kept,
                                        // so a stored 0 becomes 1 and a stored 2 becomes 3.
                                        m_oJournal.Importance = int.Parse(al[0].ToString());
                                        m_oJournal.Importance += 1;
                                    }
                                    catch (Exception exp)
                                    {
                                        // Text that is not an integer is logged at Info level, and
                                        // Importance keeps whatever the previous step left.
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                // Each of these long-valued columns is parsed into Duration the
                                // same way. A value that does not parse, such as "" or "1.5", is
                                // dropped without logging.
                                case "L8227":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        // Convert.ToString turns the stored object into text
                                        // first, so both numeric and string column values reach
                                        // int.Parse.
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8331":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8346":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8236":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8238":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8239":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L823b":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "S42":
                                    // The S42 text goes straight into SenderEmailAddress, which
                                    // also fills the grid's From cell.
                                    m_oJournal.SenderEmailAddress = al[0].ToString();
                                    break;
                                //Subject
                                case "Se1d":
                                    // Se1d and S70 both set the subject; if a record has both, the
                                    // one enumerated later overwrites the other.
                                    m_oJournal.Subject = al[0].ToString();
                                    break;
                                //Subject
                                case "S70":
                                    m_oJournal.Subject = al[0].ToString();
                                    break;
                                    
                                //FolderId
                                case "Q6748":
                                    // This value is later the key of the folder's grid table in
                                    // hshFidDatatableMap.
                                    strFolderId = al[0].ToString();
                                    break;
                                //Journal Id
                                case "N67b0":
                                    // Stored on the wrapper only, for the grid's Id cell; it does
                                    // not reach m_oJournal.
                                    strJournalId = al[0].ToString();
                                    break;
                                //Attachment Edb Id
                                case "N67b3":
                                    ArrayList objLstAttachments = null;
                                    string[] AttachmentIds = null;
                                    Attachment objAttachment = null;
                                    
                                    try
                                    {
                                        // This reads the same list as al again. It is read by its
                                        // key so the block does not depend on the loop variable.
                                        objLstAttachments = p_dictColVal["N67b3"];
                                        if (objLstAttachments[0] != null)
                                        {
                                            string AttachmentNodeid = objLstAttachments[0].ToString();
                                            AttachmentIds = null;
                                            // GetAttachmentIds turns the node id text into
                                            // individual attachment ids. When it returns false or
                                            // yields null, the journal's Attachments and
                                            // m_attachOffsetList are left as they were.
                                            if (EdbAttachment.GetAttachmentIds(AttachmentNodeid, out AttachmentIds))
                                            {
                                                if (AttachmentIds != null)
                                                {
                                                    // Both lists are replaced, not appended to, so a
                                                    // second N67b3 value would discard the attachments
                                                    // collected from the first.
                                                    m_oJournal.Attachments = new System.Collections.ArrayList();
                                                    m_attachOffsetList = new System.Collections.ArrayList();
                                                    for (int attachIndex = 0; attachIndex < AttachmentIds.Length; attachIndex++)
                                                    {
                                                        objAttachment = null;
                                                        // Each id is looked up in p_strTableName, passing
                                                        // false as the second argument. The out parameter
                                                        // stays null when nothing is found, and that case is
                                                        // logged below.
                                                        EdbAttachment.GetAttachment(AttachmentIds[attachIndex],false, p_strTableName, out objAttachment, m_appVariables);
                                                        if (objAttachment != null)
                                                        {
                                                            bool iseffective = false;
                                                            // An attachment with no data array, no file name, no
                                                            // extension, zero size and not embedded counts as
                                                            // empty. It is left out of both lists, so the two
                                                            // lists stay the same length and in the same order.
                                                            if (objAttachment.AsArray == null
                  && string.IsNullOrEmpty(objAttachment.FileName)
                  && string.IsNullOrEmpty(objAttachment.Extension)
                  && objAttachment.FileSize == 0
                  && objAttachment.IsEmbeded == false)
                                                            {
                                                                iseffective = true;
                                                            }
                                                            if (!iseffective)
                                                            {
                                                                // Only the last of the five AttachmentID parts
                                                                // carries a value, the store's attachment id; the
                                                                // other four are empty strings.
                                                                objAttachment.Attachment_ID = new AttachmentID("", "", "", "", AttachmentIds[attachIndex]);
                                                                m_oJournal.Attachments.Add(objAttachment);
                                                                EdbEngine.AttachmentOffset objAttachOffset;
                                                                // The offset entry pairs the attachment id with its
                                                                // table, the owning m_messageID and the file name.
                                                                // m_messageID must already be set for the entry to
                                                                // name the right message.
                                                                objAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, AttachmentIds[attachIndex], m_messageID, objAttachment.FileName);
                                                                m_attachOffsetList.Add(objAttachOffset);
                                                            }
                                                        }
                                                        else
                                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }
                                        
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        // The locals are cleared whether or not the lookup threw.
                                        // Any exception in this block is swallowed without a log
                                        // entry.
                                        objLstAttachments = null;
                                        AttachmentIds = null;
                                        objAttachment = null;
                                    }
                                    break;
                                    
                                //Journal_Type
                                case "S829e":
                                    // S829e and S829f count as the entry type only when the page
                                    // size is 0x1000 (4096 bytes). For any other page size the
                                    // column is ignored.
                                    if (m_appVariables.m_intPageSize != 0x1000)
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S829f":
                                    if (m_appVariables.m_intPageSize != 0x1000)
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S801a":
                                    // 0x0100 << 5 is 0x2000, so S801a, S8231, S8036 and S8236
                                    // apply only to stores with 8192-byte pages.
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8231":
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8036":
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8236":
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                // The entry type columns from here down to S8233 apply at every
                                // page size.
                                case "S832b":
                                    // The same text goes into both the wrapper's EntryType and the
                                    // item's EntryID.
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8221":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8341":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8340":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S832f":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8330":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8232":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8233":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;

                                case "MS813a":
                                    // MS813a sets Companies at any page size, while MS8028 and
                                    // MS800c below apply only at 8192 bytes.
                                    m_oJournal.Companies = al[0].ToString();
                                    break;
                                case "MS8028":
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    m_oJournal.Companies = al[0].ToString();
                                    break;
                                case "MS800c":
                                    if (m_appVariables.m_intPageSize != (0x0100 << 5))
                                        break;
                                    m_oJournal.Companies = al[0].ToString();
                                    break;
                                case "MS8008":
                                    // Categories takes the column value only at 8192-byte pages.
                                    // Otherwise it keeps its current value, which is null after
                                    // any earlier category column. GetCommaSeperated then throws
                                    // ArgumentNullException on that null, and the per-column catch
                                    // logs it.
                                    if (m_appVariables.m_intPageSize == (0x0100 << 5))
                                        Categories = al[0].ToString();
                                    // GetCommaSeperated turns the packed list into comma-separated
                                    // text before it reaches the item.
                                    Categories = GetCommaSeperated(Categories);
                                    m_oJournal.Categories = Categories;
                                    // Categories is reset so the next category column does not
                                    // start from this value.
                                    Categories = null;

                                    break;
                                case "MS8025":
                                    if (m_appVariables.m_intPageSize == (0x0100 << 5))
                                        Categories = al[0].ToString();
                                    Categories = GetCommaSeperated(Categories);
                                    m_oJournal.Categories = Categories;
                                    Categories = null;

                                    break;
                                case "MS80db":
                                    // MS80db is unpacked the same way at every page size.
                                    Categories = al[0].ToString();
                                    Categories = GetCommaSeperated(Categories);
                                    m_oJournal.Categories = Categories;
                                    Categories = null;

                                    break;

                                case "Be1b":
                                    // The comparison is exact and case-sensitive, so "True" or "1"
                                    // count as false.
                                    if (al[0].ToString() == "true")
                                        boolHasAttachment = true;
                                    else
                                        boolHasAttachment = false;
                                    break;
                                case "N1013":
                                    string strBodyHtml = null;
                                    byte[] btNativeBodyHtml = null;
                                    ASCIIEncoding objNativeBodyHtml = null;
                                    try
                                    {
                                        // The column value can arrive as raw bytes or as hex text.
                                        // The type name tells the two apart.
                                        if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btNativeBodyHtml = (byte[])al[0];
                                        }
                                        else
                                        {
                                            strBodyHtml = al[0].ToString();
                                            // Hex text is turned back into bytes before decoding,
                                            // so both forms end up in the same decoder.
                                            btNativeBodyHtml = EdbHelper.HexStringToByteArray(strBodyHtml);
                                        }
                                        objNativeBodyHtml = new ASCIIEncoding();
                                        if (btNativeBodyHtml != null)
                                        {
                                            // ASCIIEncoding turns each byte above 0x7F into '?',
                                            // so characters outside ASCII in the body are
                                            // replaced.
                                            strBody = objNativeBodyHtml.GetString(btNativeBodyHtml);
                                        }
                                        // The body is stored as HTML even if no bytes came out. In
                                        // that case strBody still holds its earlier value.
                                        m_oJournal.HTMLBody = strBody;
                                        // Format 2 marks an HTML body. The RTF fallback after the
                                        // loop sets 3 instead, but only when this left strBody
                                        // empty.
                                        m_oJournal.BodyFormat = 2;
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    finally
                                    {
                                        strBodyHtml = null;
                                        btNativeBodyHtml = null;
                                        objNativeBodyHtml = null;
                                    }
                                    break;
                                case "S1000":
                                    // S1000 is a second source for the same body. Bytes are
                                    // decoded as ASCII, text is taken as it is, and the column
                                    // enumerated last between this and N1013 decides the HTML
                                    // body.
                                    if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        byte[] bdata = (byte[])al[0];
                                        if (bdata != null)
                                            strBody = Encoding.ASCII.GetString(bdata);
                                    }
                                    else
                                    {
                                        strBody = al[0].ToString();
                                    }
                                    m_oJournal.HTMLBody = strBody;
                                    m_oJournal.BodyFormat = 2;
                                    break;

                                case "T8199":
                                    try
                                    {
                                        // T8199 gives the start only at 4096-byte pages. T81be and
                                        // T81cd need 8192, T8144 needs 0x8000 (32768), and T8225
                                        // applies at any size.
                                        if (m_appVariables.m_intPageSize == 0x1000)
                                        {
                                            // The value is read as a Windows FILETIME, a count of
                                            // 100-nanosecond ticks, and FromFileTime returns it as
                                            // local time. A negative or out-of-range count throws
                                            // ArgumentOutOfRangeException, which is logged at Info
                                            // level.
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T81be":
                                    try
                                    {
                                        if (m_appVariables.m_intPageSize == (0x0100 << 5))
                                        {
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                
                                case "T81cd":
                                    try
                                    {
                                        if (m_appVariables.m_intPageSize == (0x0100 << 5))
                                        {
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8144":
                                    try
                                    {
                                        if (m_appVariables.m_intPageSize == 0x8000)
                                        {
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                
                                case "T8225":
                                    try
                                    {
                                        Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                        m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8226":
                                    try
                                    {
                                        Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                        // T8226 is the only column read for the end time, at every
                                        // page size.
                                        m_oJournal.End = System.DateTime.FromFileTime(filetime);
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;

                                case "S1a":
                                    // The message class goes both to strType, which gates the grid
                                    // row, and to the item's MessageClass.
                                    strType = al[0].ToString();
                                    m_oJournal.MessageClass = al[0].ToString();
                                    break;
                                case "N67b4":
                                    try
                                    {
                                        string To = null;
                                        string CC = null;
                                        string BCC = null;
                                        string strRecepientNodeID = al[0].ToString();
                                        // Node ids that are empty or begin with "0000" are treated
                                        // as having no recipients, and GetRecepients is not called
                                        // for them.
                                        if (!strRecepientNodeID.StartsWith("0000") && strRecepientNodeID != "")
                                        {
                                            // GetRecepients fills three recipient strings by
                                            // reference. They replace the item's To, CC and BCC
                                            // even when they come back null.
                                            EdbRecipient.GetRecepients(strRecepientNodeID, ref To, ref CC, ref BCC);
                                            m_oJournal.To = To;
                                            m_oJournal.CC = CC;
                                            m_oJournal.BCC = BCC;
                                            strRecepientNodeID = null;
                                            To = null;
                                            CC = null;
                                            BCC = null;
                                            
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // This check runs after every non-null column. EntryType therefore
                            // becomes "Phone Call" as soon as any column is handled before an
                            // entry type column, and a later entry type column still overwrites
                            // it.
                            if (EntryType == null)
                                EntryType = "Phone Call";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one column is logged at Error level here and the loop goes
                        // on with the next column.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }

                {
                    {
                        {
                            //RTF COMPRESSED
                            {
                                // Compressed RTF is used only when no HTML or plain body was
                                // decoded. strBody is an instance field, so a body left from an
                                // earlier call on this object also suppresses it.
                                if (strBody == null || strBody == "") 
                                {
                                    ArrayList al = null;
                                    // N1009 holds the compressed RTF. A present but empty list
                                    // makes al[0] throw outside the inner try, and the outer catch
                                    // then returns false.
                                    if (p_dictColVal.ContainsKey("N1009"))
                                    {
                                        al = p_dictColVal["N1009"];
                                        if (al[0] != null)
                                        {
                                            try
                                            {
                                                byte[] data = null;
                                                if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    data = (byte[])al[0];
                                                }
                                                else
                                                {
                                                    // Hex text is turned into bytes the same way as for
                                                    // the HTML body.
                                                    data = EdbHelper.HexStringToByteArray(al[0].ToString());
                                                }
                                                string strDecodedString = string.Empty;
                                                // LzfuDecoderVersion2 reports success and hands back
                                                // the decompressed RTF text. Only on success are
                                                // RTFBody and format 3 set; a failure leaves the
                                                // body empty.
                                                if (data != null && EdbHelper.LzfuDecoderVersion2(data, out strDecodedString))
                                                {
                                                    strRTFBody = strDecodedString;
                                                    m_oJournal.RTFBody = strRTFBody;
                                                    m_oJournal.BodyFormat = 3;
                                                }
                                            }
                                            catch (Exception) { }
                                        }
                                    }
                                }
                            }
                            // Reached unless an exception escapes the per-column handling, for
                            // example from an empty N1009 list. So true does not mean that every
                            // column was read.
                            isSuccess = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Unpacks a category list in which leading characters hold byte counts. Each count is the
        /// difference between two neighbouring header values, halved. Reading stops at the first
        /// odd difference, then each count selects a run of bytes, and the runs are joined with
        /// commas. For bytes {4, 12, 'W','o','r','k','H','o','m','e'}: 12 − 4 = 8 gives a count of
        /// 4; 'W' (87) − 12 = 75 is odd, so reading stops after 3 bytes. The reader goes back to
        /// byte 2, takes "Work", adds a comma and appends the rest, giving "Work,Home".
        /// </summary>
        private string GetCommaSeperated(string p_strCategories)
        {
            string commaSeperatedCatogries=p_strCategories;
            // The string is encoded to UTF-8 before the try. A null argument therefore throws
            // ArgumentNullException straight to the caller instead of being logged here.
            byte[] b = System.Text.Encoding.UTF8.GetBytes(commaSeperatedCatogries);
            string commaSeperated = "";
            byte i = 0;
            byte j = 0, prev = 0;
            int DiffInStrLen = 0;
            int DiffCount = 0;
            int TotalBytesRead = 0;
            ArrayList Diff = null;
            int ConvertedLength = 0;
            bool IsNegaiveDiff = false;
            byte[] Data =null;
            System.IO.MemoryStream mStream =null;
            System.IO.BinaryReader binReader=null;
            

            try
            {
                mStream = new System.IO.MemoryStream(b);
                binReader = new System.IO.BinaryReader(mStream);
                Diff = new System.Collections.ArrayList();

                while (true)
                {
                    // On the first pass two bytes are read, so the first difference uses the first
                    // two header values. Each later pass shifts j into i and reads one new byte.
                    if (0 == binReader.BaseStream.Position)
                    {
                        i = binReader.ReadByte();
                        j = binReader.ReadByte();
                        TotalBytesRead = TotalBytesRead + 2;
                    }
                    else
                    {
                        i = j;
                        j = binReader.ReadByte();
                        TotalBytesRead = TotalBytesRead + 1;
                        // A byte of 194 (0xC2) or more starts a two-byte UTF-8 sequence. The byte
                        // after it is used as the header value, and both bytes are counted in
                        // TotalBytesRead.
                        if (j >= 194)
                        {
                            j = binReader.ReadByte();
                            TotalBytesRead = TotalBytesRead + 1;
                        }

                    }
                    DiffInStrLen = j - i;
                    // An odd difference ends the header. The byte that produced it is counted as
                    // read but belongs to the first run of text, which is why the position is
                    // moved back below.
                    if (DiffInStrLen % 2 != 0)
                        break;
                    // Halving turns the difference into a byte count; in the example 8 / 2 = 4.
                    // Integer division on an even number leaves no remainder.
                    DiffCount = (DiffInStrLen / 2);
                    Diff.Add(DiffCount);
                }
                // Any negative count changes how far back the reader is moved. Each count is read
                // from its boxed text form.
                for (int a = 0; a < Diff.Count; a++)
                {
                    if (int.Parse(Diff[a].ToString()) < 0)
                    {
                        IsNegaiveDiff = true; ;
                    }
                }
                if (IsNegaiveDiff)
                {
                    // With a negative count the reader goes back two bytes, otherwise one. Going
                    // back one places it on the byte that ended the header, which in the example
                    // is 'W' at position 2.
                    binReader.BaseStream.Position = TotalBytesRead - 2;
                }
                else
                {
                    binReader.BaseStream.Position = TotalBytesRead - 1;
                }
                // Each run is read with its count, decoded as UTF-8 and followed by a comma. A
                // negative count makes ReadBytes throw, and the catch then returns the text built
                // so far.
                for (int a = 0; a < Diff.Count; a++)
                {
                    Int32 ConvertInt32 = 0;
                    ConvertInt32 = int.Parse(Diff[a].ToString());
                    
                    Data = binReader.ReadBytes(ConvertInt32);
                    commaSeperated = commaSeperated + System.Text.Encoding.UTF8.GetString(Data) + ",";
                }
                // Whatever follows the last counted run becomes the final entry, without a
                // trailing comma.
                Data = binReader.ReadBytes((Int32)(binReader.BaseStream.Length - binReader.BaseStream.Position));
                commaSeperated = commaSeperated+System.Text.Encoding.UTF8.GetString(Data);

            }
            catch (Exception exp)
            {
                // If the input ends before an odd difference is found, ReadByte throws
                // EndOfStreamException. The error is logged and the empty string built so far is
                // returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                b = null;
                Data = null;
                if (mStream != null)
                {
                    mStream.Close();
                    mStream = null;
                }
                if (binReader != null)
                {
                    binReader.Close();
                    binReader = null;
                }
            }

            // Returns the joined text, or "" or a partial result after a logged error.
            return commaSeperated;
        }
        /// <summary>
        /// Sets the object properties from the value in given
        /// table corresponding to the given column
        /// </summary>
        /// <param name="p_dictColVal">table column and value details</param>
        /// <param name="p_strTableName">Current Table Name</param>
        /// <returns>bool value indicating if processing was successful</returns>
        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // Follows the plain reader's flow but with another fixed set of columns and no
            // page-size checks. The attachment and recipient handling is the same, and the RTF
            // fallback runs after the loop as before.
            bool isSuccess = false;
            try
            {
                m_oJournal = new JournalItem();
                m_oJournal.m_objIPMClassType = IPMClassType.ipmJournal;
                foreach (string colName in p_dictColVal.Keys)
                {
                    ArrayList al = p_dictColVal[colName]; ;
                    try
                    {
                        if (al != null && al[0] != null)
                        {
                            switch (colName)
                            {
                                
                                case "L26":
                                    try
                                    {
                                        // As in the plain reader, the stored value is raised by
                                        // one, so 1 becomes 2.
                                        m_oJournal.Importance = int.Parse(al[0].ToString());
                                        m_oJournal.Importance += 1;
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                // L8210, L8130, L811a and L826a all set Duration. The one
                                // enumerated last wins, and values that do not parse are dropped
                                // without logging.
                                case "L8210":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L8130":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                        strDuration = null ;
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L811a":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                        strDuration = null;
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "L826a":
                                    try
                                    {
                                        string strDuration = Convert.ToString(al[0]);
                                        m_oJournal.Duration = int.Parse(strDuration);
                                        strDuration = null;
                                    }
                                    catch (Exception)
                                    { }
                                    break;
                                case "S42":
                                    m_oJournal.SenderEmailAddress = al[0].ToString();
                                    break;
                                //Subject
                                case "Se1d":
                                    m_oJournal.Subject = al[0].ToString();
                                    break;
                                //Subject
                                case "S70":
                                    m_oJournal.Subject = al[0].ToString();
                                    break;
                                    
                                //FolderId
                                case "Q6748":
                                    // The folder id is stored on the wrapper for
                                    // AddItemToGlobalHash, exactly as in the plain reader.
                                    strFolderId = al[0].ToString();
                                    break;
                                //Journal Id
                                case "N67b0":
                                    strJournalId = al[0].ToString();
                                    break;
                                //Attachment Edb Id
                                case "N67b3":
                                    ArrayList objLstAttachments = null;
                                    string[] AttachmentIds = null;
                                    Attachment objAttachment = null;
                                    
                                    try
                                    {
                                        objLstAttachments = p_dictColVal["N67b3"];
                                        if (objLstAttachments[0] != null)
                                        {
                                            string AttachmentNodeid = objLstAttachments[0].ToString();
                                            AttachmentIds = null;
                                            // Attachment ids are resolved in p_strTableName and
                                            // empty attachments are filtered out, with the same
                                            // rules as the plain reader.
                                            if (EdbAttachment.GetAttachmentIds(AttachmentNodeid, out AttachmentIds))
                                            {
                                                if (AttachmentIds != null)
                                                {
                                                    m_oJournal.Attachments = new System.Collections.ArrayList();
                                                    m_attachOffsetList = new System.Collections.ArrayList();
                                                    for (int attachIndex = 0; attachIndex < AttachmentIds.Length; attachIndex++)
                                                    {
                                                        objAttachment = null;
                                                        EdbAttachment.GetAttachment(AttachmentIds[attachIndex],false, p_strTableName, out objAttachment, m_appVariables);
                                                        if (objAttachment != null)
                                                        {
                                                            bool iseffective = false;
                                                            if (objAttachment.AsArray == null
                  && string.IsNullOrEmpty(objAttachment.FileName)
                  && string.IsNullOrEmpty(objAttachment.Extension)
                  && objAttachment.FileSize == 0
                  && objAttachment.IsEmbeded == false)
                                                            {
                                                                iseffective = true;
                                                            }
                                                            if (!iseffective)
                                                            {
                                                                objAttachment.Attachment_ID = new AttachmentID("", "", "", "", AttachmentIds[attachIndex]);
                                                                m_oJournal.Attachments.Add(objAttachment);
                                                                EdbEngine.AttachmentOffset objAttachOffset;
                                                                objAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, AttachmentIds[attachIndex], m_messageID, objAttachment.FileName);
                                                                m_attachOffsetList.Add(objAttachOffset);
                                                            }
                                                        }
                                                        else
                                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }
                                        
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        objLstAttachments = null;
                                        AttachmentIds = null;
                                        objAttachment = null;
                                    }
                                    break;
                                    
                                //Journal_Type
                                case "S8015":
                                    // S8015, S8115, S812d and S801e each set both EntryType and
                                    // the item's EntryID, at every page size.
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S8115":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S812d":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;
                                case "S801e":
                                    EntryType = al[0].ToString();
                                    m_oJournal.EntryID = al[0].ToString();
                                    break;

                                case "MS8007":
                                    // MS8007 and MS8010 both set Companies; the later one
                                    // enumerated overwrites the earlier.
                                    m_oJournal.Companies = al[0].ToString();
                                    break;
                                case "MS8010":
                                    m_oJournal.Companies = al[0].ToString();
                                    break;
                                case "MS8003":
                                    // Categories from MS8003 and MS800e are stored as read,
                                    // without the GetCommaSeperated unpacking the plain reader
                                    // applies.
                                    m_oJournal.Categories = al[0].ToString();
                                    break;
                                case "MS800e":
                                    m_oJournal.Categories = al[0].ToString();
                                    break;

                                case "Be1b":
                                    if (al[0].ToString() == "true")
                                        boolHasAttachment = true;
                                    else
                                        boolHasAttachment = false;
                                    break;
                                case "N1013":
                                    string strBodyHtml = null;
                                    byte[] btNativeBodyHtml = null;
                                    ASCIIEncoding objNativeBodyHtml = null;
                                    try
                                    {
                                        if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btNativeBodyHtml = (byte[])al[0];
                                        }
                                        else
                                        {
                                            strBodyHtml = al[0].ToString();
                                            btNativeBodyHtml = EdbHelper.HexStringToByteArray(strBodyHtml);
                                        }
                                        objNativeBodyHtml = new ASCIIEncoding();
                                        // The decoder here is called without a null check. A null
                                        // byte array makes GetString throw ArgumentNullException,
                                        // which the catch logs at Info level, leaving the body
                                        // unchanged.
                                        strBody = objNativeBodyHtml.GetString(btNativeBodyHtml);
                                        m_oJournal.HTMLBody = strBody;
                                        m_oJournal.BodyFormat = 2;
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "S1000":
                                    string StrData = null;
                                    byte[] BtData = null;
                                    ASCIIEncoding AsciiData = null;
                                    if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        BtData = (byte[])al[0];
                                    }
                                    else
                                    {
                                        StrData = al[0].ToString();
                                        // Text values are encoded to ASCII and decoded again, so
                                        // every non-ASCII character ends up as '?'.
                                        BtData = Encoding.ASCII.GetBytes(StrData);
                                    }
                                    AsciiData = new ASCIIEncoding();
                                    strBody = AsciiData.GetString(BtData);
                                    m_oJournal.HTMLBody = strBody;
                                    // As in the plain reader, S1000 and N1013 both feed HTMLBody
                                    // with format 2; the one enumerated later wins.
                                    m_oJournal.BodyFormat = 2;
                                    break;
                                case "T80a9":
                                    try
                                    {
                                       
                                            // T80a9, T820e, T8094, T8095 and T8089 all set Start
                                            // from a FILETIME at every page size; the last one
                                            // enumerated wins.
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T820e":
                                    try
                                    {
                                        
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8094":
                                    try
                                    {
                                       
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8095":
                                    try
                                    {
                                        
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8089":
                                    try
                                    {
                                       
                                            Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                            m_oJournal.Start = System.DateTime.FromFileTime(filetime);
                                        
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "T8226":
                                    try
                                    {
                                        Int64 filetime = System.Convert.ToInt64(al[0].ToString());
                                        // The end time comes from T8226, the same column the plain
                                        // reader uses.
                                        m_oJournal.End = System.DateTime.FromFileTime(filetime);
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;

                                case "S1a":
                                    strType = al[0].ToString();
                                    m_oJournal.MessageClass = al[0].ToString();
                                    break;
                                case "N67b4":
                                    try
                                    {
                                        string To = null;
                                        string CC = null;
                                        string BCC = null;
                                        string strRecepientNodeID = al[0].ToString();
                                        // Unlike the plain reader, any node id is passed to
                                        // GetRecepients, including empty ones and ones beginning
                                        // with "0000".
                                        EdbRecipient.GetRecepients(strRecepientNodeID, ref To, ref CC, ref BCC);
                                        m_oJournal.To = To;
                                        m_oJournal.CC = CC;
                                        m_oJournal.BCC = BCC;
                                        strRecepientNodeID = null;
                                        To = null;
                                        CC = null;
                                        BCC = null;
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Same defaulting as the plain reader: "Phone Call" after the first
                            // handled column unless an entry type column has already set it.
                            if (EntryType == null)
                                EntryType = "Phone Call";
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }
                {
                    {
                        {
                            //RTF COMPRESSED
                            {
                                // The compressed RTF is decoded only when no body text was found,
                                // with the same N1009 handling as the plain reader.
                                if (strBody == null || strBody == "")
                                {
                                    ArrayList al = null;
                                    if (p_dictColVal.ContainsKey("N1009"))
                                    {
                                        al = p_dictColVal["N1009"];
                                        if (al[0] != null)
                                        {
                                            try
                                            {
                                                byte[] data = null;
                                                if (al[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    data = (byte[])al[0];
                                                }
                                                else
                                                {
                                                    data = EdbHelper.HexStringToByteArray(al[0].ToString());
                                                }
                                                string strDecodedString = string.Empty;
                                                // Errors while decoding are swallowed by the empty
                                                // catch, so a damaged RTF stream just leaves the
                                                // body empty.
                                                if (EdbHelper.LzfuDecoderVersion2(data, out strDecodedString))
                                                {
                                                    m_oJournal.RTFBody = strDecodedString;
                                                    m_oJournal.BodyFormat = 3;
                                                }
                                                data = null;
                                                strDecodedString = null;
                                            }
                                            catch (Exception) { }
                                        }
                                    }
                                }
                            }
                            isSuccess = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Initializes the DataTable that is used for subsequent
        /// display in the Datagrid in EdbFolderReader
        /// </summary>
        /// <param name="p_dtabFolderItems">DataTable object</param>
        /// <returns>bool indication if process was successful</returns>
        private bool InitializeDatatable(ref System.Data.DataTable p_dtabFolderItems)
        {
            // Adds eight text columns. Adding them to a table that already has them would throw
            // DuplicateNameException, so this is only called for a newly created table.
            bool isSuccess = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Posted on");
                p_dtabFolderItems.Columns.Add("Start Time");
                isSuccess = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Sets the journal item property values to the appropriate datagrid columns
        /// </summary>
        /// <param name="p_dtabFolderItems">PST PowerView datatable object</param>
        /// <returns>bool indication if process was successful</returns>
        private bool SetDatatableValues(ref System.Data.DataTable p_dtabFolderItems)
        {
            bool isSuccess = false;
            try
            {
                // Null characters are stripped first, so "IPM.Journal\0" still matches. A null
                // strType throws here, the catch logs it, and false is returned.
                strType = strType.Replace("\0", "");
                // Only these three message classes get a grid row. Any other class still returns
                // true, so the caller stores the table unchanged.
                if (strType == "IPM.Post" || strType == "IPM.Activity" || strType == "IPM.Journal")
                {
                    System.Data.DataRow newRow = p_dtabFolderItems.NewRow();

                    // The "Posted on" column is never filled here, so every row leaves it empty.
                    newRow["Id"] = strJournalId;
                    newRow["From"] = m_oJournal.SenderEmailAddress;
                    newRow["Subject"] = m_oJournal.Subject;
                    newRow["Type"] = strType;
                    newRow["FolderID"] = strFolderId;
                    // The attachment flag is stored as the text "True" or "False".
                    newRow["Has Attachment"] = boolHasAttachment.ToString();
                    newRow["Start Time"] = StartTime.ToString();
                    p_dtabFolderItems.Rows.Add(newRow);
                }
                isSuccess = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return isSuccess;
        }
        
        /// <summary>
        /// Handles the building a datagrid with folder items
        /// </summary>
        /// <returns>bool value indicating if process was successful</returns>
        internal bool AddItemToGlobalHash()
        {
            bool isSuccess = false;
            System.Data.DataTable p_dtabFolderItems = null;
            try
            {
                // The folder's table is looked up by strFolderId. A null id makes the Hashtable
                // throw ArgumentNullException, which is logged, and false is returned.
                if (m_appVariables.hshFidDatatableMap.Contains(strFolderId))
                {
                    p_dtabFolderItems = (System.Data.DataTable)m_appVariables.hshFidDatatableMap[strFolderId];
                    // The existing table is changed in place. Writing it back stores the same
                    // reference again.
                    isSuccess = SetDatatableValues(ref p_dtabFolderItems);
                    if (isSuccess)
                        m_appVariables.hshFidDatatableMap[strFolderId] = p_dtabFolderItems;
                }
                else
                {
                    // A table is created for a folder seen for the first time. It is stored only
                    // when both setting it up and adding the row succeed.
                    p_dtabFolderItems = new DataTable();
                    isSuccess = InitializeDatatable(ref p_dtabFolderItems);
                    if (isSuccess)
                        isSuccess = SetDatatableValues(ref p_dtabFolderItems);
                    if (isSuccess)
                        m_appVariables.hshFidDatatableMap[strFolderId] = p_dtabFolderItems;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }
        
        /// <summary>
        /// Sets the datatable values(to be displayed in datatable)
        /// to the appropriate journal object properties
        /// </summary>
        /// <param name="p_dtRow">DataTable datarow</param>
        /// <returns>bool value indicating if process was successful</returns>
        internal bool SetPropertiesFromViewTable(DataRow p_dtRow)
        {
            bool isSuccess = false;
            try
            {
                // Only the subject is taken from the view row. A missing "Subject" column or a
                // null m_oJournal throws, and the empty catch turns that into false.
                m_oJournal.Subject = p_dtRow["Subject"].ToString();
                isSuccess = true;
            }
            catch
            { }
            return isSuccess;
        }

        /// <summary>
        /// Sets the object properties from the value in given
        /// table corresponding to the given column
        /// </summary>
        /// <param name="p_dictColVal">table column and value details</param>
        /// <param name="p_strTableName">Current Table Name</param>
        /// <returns>bool value indicating if processing was successful</returns>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, string p_strMailBoxID)
        {
            // Reads the named columns of the record and the property blobs. When a mailbox id is
            // given, the blobs are decoded by SetProperties_2013. The code page and body type are
            // read before the loop because NativeBody decoding depends on them.
            bool isSuccess = false;
            JournalID objJournalID = new JournalID();
            FolderID objFolderID = new FolderID();
            // 1252 and 3 are the fallbacks used when the CodePage or BodyType values fail to
            // parse.
            int CodePage = 1252;
            int BodyFormat = 3;
            byte[] btData = null;
            try
            {
                m_oJournal = new JournalItem();
                m_oJournal.m_objIPMClassType = IPMClassType.ipmJournal;
                // The indexer needs a "CodePage" key, and "BodyType" below needs one too. A
                // missing key throws KeyNotFoundException into the outer catch, and the method
                // then returns false with an empty item.
                ArrayList objCodePage = p_dictColVal["CodePage"];
                if (objCodePage != null)
                {
                    try
                    {
                        CodePage = Convert.ToInt32(objCodePage[0].ToString());
                    }
                    catch (Exception)
                    {
                        CodePage = 1252;
                    }
                    // The code page is set before the loop because the blob string readers and the
                    // NativeBody decoder both use InternetCodepage.
                    m_oJournal.InternetCodepage = CodePage;
                }
                objCodePage = p_dictColVal["BodyType"];
                if (objCodePage != null)
                {
                    try
                    {
                        BodyFormat = Convert.ToInt32(objCodePage[0].ToString());
                    }
                    catch (Exception)
                    {
                        BodyFormat = 3;
                    }
                    // BodyFormat here is the stored body type, which the NativeBody handler maps
                    // to a property below.
                    m_oJournal.BodyFormat = BodyFormat;
                }
                foreach (string colName in p_dictColVal.Keys)
                {
                    ArrayList al = p_dictColVal[colName]; ;
                    try
                    {
                        if (al != null && al[0] != null)
                        {
                            switch (colName)
                            {
                                case "DateSent":
                                    // DateTime.Parse reads the text with the current culture. A
                                    // value it cannot parse throws, and the per-column catch logs
                                    // it.
                                    m_oJournal.SentOn = DateTime.Parse(al[0].ToString());
                                    break;
                                case "DateReceived":
                                    m_oJournal.ReceivedTime = DateTime.Parse(al[0].ToString());
                                    break;
                                case "IsRead":
                                    // The comparison ignores case here, so "True" and "true" both
                                    // mark the item as read.
                                    if (al[0].ToString().ToLower().Equals("true"))
                                        m_oJournal.Read = true;
                                    else
                                        m_oJournal.Read = false;
                                    break;
                                case "Importance":
                                    try
                                    {
                                        // Unlike the L26 handlers of the other readers, the value
                                        // is stored without adding one.
                                        m_oJournal.Importance = int.Parse(al[0].ToString());
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "PropertyBlob":
                                    btData = null;
                                    if (al[0] != null)
                                    {
                                        // The ToString of a byte array is its type name
                                        // "System.Byte[]", so this tells raw bytes from hex text.
                                        if (al[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            btData = (byte[])al[0];
                                        else
                                            btData = EdbHelper.HexStringToByteArray(al[0].ToString());
                                    }
                                    // Blobs are decoded only when a mailbox id was given.
                                    // SetProperties_2013 needs it to find the mailbox's property
                                    // name mapping.
                                    if (btData != null && !string.IsNullOrEmpty(p_strMailBoxID))
                                        SetProperties_2013(btData, p_strMailBoxID);
                                    break;
                                case "OffPagePropertyBlob":
                                    // The off-page blob goes through the same decoder. Properties
                                    // it shares with PropertyBlob are overwritten in enumeration
                                    // order.
                                    btData = null;
                                    if (al[0] != null)
                                    {
                                        if (al[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            btData = (byte[])al[0];
                                        else
                                            btData = EdbHelper.HexStringToByteArray(al[0].ToString());
                                    }
                                    if (btData != null && !string.IsNullOrEmpty(p_strMailBoxID))
                                        SetProperties_2013(btData, p_strMailBoxID);
                                    break;
                                case "NativeBody":
                                    string htmlbody = "";
                                    btData = null;
                                    if (al[0] != null)
                                    {
                                        if (al[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            btData = (byte[])al[0];
                                        else
                                            btData = EdbHelper.HexStringToByteArray(al[0].ToString());
                                    }
                                    if (btData != null)
                                    {
                                        // Three forms are handled. LZFU version 2 data is
                                        // decompressed. Data starting with 0x18 goes through
                                        // DecompressWin2k3 and becomes hex text, for example bytes
                                        // {0x7B, 0x5C} give "7B5C". Anything else is decoded with
                                        // the item's code page.
                                        if (EdbHelper.isLzfuDecoderVersion2Data(btData))
                                        {
                                            string strDecodedString = string.Empty;
                                            EdbHelper.LzfuDecoderVersion2(btData, out strDecodedString);
                                            htmlbody = strDecodedString;
                                        }
                                        else if (btData[0] == 0x18)
                                        {
                                            byte[] decData = null;
                                            EdbHelper.DecompressWin2k3(ref btData, out decData);
                                            if (decData != null)
                                                htmlbody = BitConverter.ToString(decData).Replace("-", "");
                                        }
                                        else
                                        {
                                            Encoding objEncoding;
                                            // GetEncoding throws for a code page the platform does
                                            // not support. The per-column catch logs it and the
                                            // body stays unset.
                                            objEncoding = Encoding.GetEncoding(m_oJournal.InternetCodepage);
                                            if (objEncoding != null)
                                                htmlbody = objEncoding.GetString(btData);
                                        }
                                    }
                                    // The stored body type chooses the target: 1 gives Body, 2
                                    // gives RTFBody with format 3, and any other value, including
                                    // 3, gives HTMLBody with format 2.
                                    switch (m_oJournal.BodyFormat)
                                    {
                                        case 1:
                                            m_oJournal.Body = htmlbody;
                                            break;
                                        case 2:
                                            m_oJournal.RTFBody = htmlbody;
                                            m_oJournal.BodyFormat = 3;
                                            break;
                                        default:
                                            m_oJournal.HTMLBody = htmlbody;
                                            m_oJournal.BodyFormat = 2;
                                            break;
                                    }


                                    break;
                                case "MessageId":
                                    // The column's own value is not used; the id comes from
                                    // m_messageID, which must be set before this call.
                                    objJournalID.strJournalID = m_messageID;
                                    break;
                                case "FolderId":
                                    objFolderID.m_strFolderID = al[0].ToString();
                                    // The folder id is kept in a FolderID inside the JournalID.
                                    // strFolderId is not set, unlike in the plain and _2010
                                    // readers.
                                    objJournalID.m_objFolderID = objFolderID;
                                    break;
                                case "SubobjectsBlob":
                                    ArrayList objLstAttachments = null;
                                    string[] AttachmentIds = null;
                                    Attachment objAttachment = null;
                                    try
                                    {
                                        objLstAttachments = p_dictColVal["SubobjectsBlob"];
                                        if (objLstAttachments[0] != null)
                                        {
                                            string AttachmentNodeid = objLstAttachments[0].ToString();
                                            AttachmentIds = null;

                                            // GetAttachmentIds_2013 returns no success flag, so
                                            // only a null result means there are no attachments.
                                            EdbAttachment.GetAttachmentIds_2013(AttachmentNodeid, out AttachmentIds);

                                            if (AttachmentIds != null)
                                            {
                                                m_oJournal.Attachments = new System.Collections.ArrayList();
                                                m_attachOffsetList = new System.Collections.ArrayList();
                                                for (int attachIndex = 0; attachIndex < AttachmentIds.Length; attachIndex++)
                                                {
                                                    objAttachment = null;
                                                    // The attachment index name is built from the
                                                    // mailbox id; mailbox "42" gives "Attachment_42".
                                                    // The same name is used for the lookup and as the
                                                    // table of each offset entry.
                                                    string strIndexInd = "Attachment_" + p_strMailBoxID;
                                                    EdbAttachment.GetAttachment_2013(AttachmentIds[attachIndex], p_strMailBoxID, false, strIndexInd, out objAttachment, m_appVariables);
                                                    if (objAttachment != null)
                                                    {
                                                        bool iseffective = false;
                                                        // As in the other readers, an attachment with no
                                                        // data, name, extension or size that is not embedded
                                                        // is skipped, which keeps both lists aligned.
                                                        if (objAttachment.AsArray == null
              && string.IsNullOrEmpty(objAttachment.FileName)
              && string.IsNullOrEmpty(objAttachment.Extension)
              && objAttachment.FileSize == 0
              && objAttachment.IsEmbeded == false)
                                                        {
                                                            iseffective = true;
                                                        }
                                                        if (!iseffective)
                                                        {
                                                            objAttachment.Attachment_ID = new AttachmentID("", "", "", "", AttachmentIds[attachIndex]);

                                                            m_oJournal.Attachments.Add(objAttachment);
                                                            EdbEngine.AttachmentOffset objAttachOffset;

                                                            objAttachOffset = new EdbEngine.AttachmentOffset(strIndexInd, AttachmentIds[attachIndex], m_messageID, objAttachment.FileName);
                                                            m_attachOffsetList.Add(objAttachOffset);
                                                        }
                                                    }
                                                    else
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                }
                                                AttachmentIds = null;
                                            }
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                                    }
                                    finally
                                    {
                                        objLstAttachments = null;
                                        AttachmentIds = null;
                                        objAttachment = null;
                                    }
                                    break;
                                case "Size":
                                    // The size must be an integer; anything else throws, and the
                                    // per-column catch logs it.
                                    m_oJournal.Size = int.Parse(al[0].ToString());
                                    break;
                                case "HasAttachments":
                                    if (al[0].ToString() == "true")
                                        boolHasAttachment = true;
                                    else
                                        boolHasAttachment = false;
                                    break;
                                case "MessageClass":
                                    strType = al[0].ToString();
                                    m_oJournal.MessageClass = al[0].ToString();
                                    break;
                                case "RecipientList":
                                    try
                                    {
                                        string To = null;
                                        string CC = null;
                                        string BCC = null;
                                        string strRecepientNodeID = al[0].ToString();
                                        // The recipient list goes through the same GetRecepients
                                        // call as N67b4, with no check on its value.
                                        EdbRecipient.GetRecepients(strRecepientNodeID, ref To, ref CC, ref BCC);
                                        m_oJournal.To = To;
                                        m_oJournal.CC = CC;
                                        m_oJournal.BCC = BCC;
                                        strRecepientNodeID = null;
                                        To = null;
                                        CC = null;
                                        BCC = null;
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                case "Sensitivity":
                                    try
                                    {
                                        // Sensitivity is parsed as an integer. A failure is logged
                                        // at Info level and the property is left unset.
                                        m_oJournal.Sensitivity = int.Parse(al[0].ToString());
                                    }
                                    catch (Exception exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // EntryType gets the same "Phone Call" default as in the other
                            // readers; no column of this reader sets an entry type.
                            if (EntryType == null)
                                EntryType = "Phone Call";
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }
                // JournalID is attached after the loop, so the message id and folder id end up in
                // it whatever order their columns came in.
                m_oJournal.Journal_ID = objJournalID;
                isSuccess = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Decodes a property blob. After 6 skipped bytes it holds a UInt16 count, then 8-byte
        /// entries of type (UInt16), location (UInt16) and offset or value (UInt32), all
        /// little-endian. For each entry the value is read by its type code, the location is
        /// remapped through the mailbox's name mapping, and the value is applied to m_oJournal.
        /// </summary>
        internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId)
        {
            bool IsEffected = false;
            System.IO.MemoryStream mStream = new System.IO.MemoryStream(p_btData);
            System.IO.BinaryReader binReader;
            binReader = new System.IO.BinaryReader(mStream);
            UInt16 Count = 0;
            UInt32 Offset = 0;
            UInt16 DataType = 0;
            UInt16 Location = 0;
            UInt64 Value = 0;
            UInt32 BitvalueOrLength = 0;
            DateTime dateTime = DateTime.Now;
            String strString = "";
            UInt16 tempPos = 0;
            try
            {
                // You already know the Mailbox Guid, from which the edb is being handled
                EdbMailbox objMb = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                // An unknown mailbox id leaves the item unchanged. The method then returns without
                // reading the blob.
                if (objMb != null)
                {
                    mStream.Position = mStream.Position + 6;
                    Count = binReader.ReadUInt16();

                    // The loop stops after Count successful entries, or when fewer than 8 bytes
                    // remain for another entry header.
                    while (Count > 0 && binReader.BaseStream.Length - binReader.BaseStream.Position >= 8)
                    {
                        try
                        {
                            DataType = binReader.ReadUInt16();
                            Location = binReader.ReadUInt16();
                            Offset = binReader.ReadUInt32();

                            // For the two boolean type codes the 4-byte offset field is the value
                            // itself, and no seek is needed.
                            if (DataType == 0x1818 || DataType == 0x808)
                            {
                                //Boolean Values
                                BitvalueOrLength = Offset;
                            }
                            else if (DataType == 0x3838)
                            {
                                //Date
                                tempPos = (UInt16)binReader.BaseStream.Position;
                                dateTime = DateTime.Now;
                                // The date value starts one byte past the stored offset. Without 8
                                // bytes left from there, dateTime keeps the DateTime.Now set just
                                // above.
                                binReader.BaseStream.Position = Offset + 1;
                                try
                                {
                                    if (binReader.BaseStream.Length - binReader.BaseStream.Position >= 8)
                                    {
                                        Value = binReader.ReadUInt64();
                                        // The 8 bytes are read as a FILETIME and converted to
                                        // local time. An out-of-range count throws, and the empty
                                        // catch leaves DateTime.Now.
                                        dateTime = DateTime.FromFileTime((long)Value);
                                    }
                                }
                                catch (Exception)
                                { }
                                binReader.BaseStream.Position = tempPos;
                            }
                            else if (DataType == 0xc8c8)
                            {
                                //Multivalued String
                                EdbHelper.ReadMultivaluedData_2013(p_btData, Offset, out strString); ;
                            }
                            else if (DataType == 0x4848)
                            {
                                // ASCII String
                                EdbHelper.ReadRecord(p_btData, Offset, m_oJournal.InternetCodepage, out strString);
                            }
                            else if (DataType == 0x5050)
                            {
                                //ASCII String
                                EdbHelper.ReadRecord(p_btData, Offset, m_oJournal.InternetCodepage, out strString);
                            }
                            else if (DataType == 0x3030)
                            {
                                //Double Value
                                tempPos = (UInt16)binReader.BaseStream.Position;
                                BitvalueOrLength = 0;
                                binReader.BaseStream.Position = Offset + 1;

                                binReader.ReadDouble();

                                binReader.BaseStream.Position = tempPos;
                            }
                            // The mapping is keyed by the location as decimal text. If location 12
                            // maps to "34566", the entry is then treated as the start time. A
                            // value that fails conversion leaves the original location.
                            if (objMb.m_extendedPropertyNameMapping != null && objMb.m_extendedPropertyNameMapping.ContainsKey(Location.ToString()))
                            {
                                try
                                {
                                    String strLocation = objMb.m_extendedPropertyNameMapping[Location.ToString()] as String;
                                    if (!string.IsNullOrEmpty(strLocation))
                                    {
                                        Location = Convert.ToUInt16(strLocation);
                                    }
                                }
                                catch (Exception)
                                { }
                            }
                            // strString, dateTime and BitvalueOrLength carry over between entries.
                            // Each type branch above overwrites only the one it fills, so a case
                            // uses the latest value of its kind.
                            switch (Location)
                            {

                                case 3098: //SenderName
                                    m_oJournal.SenderName = strString;
                                    break;
                                // 3613 is 0x0E1D, the same tag as the Se1d subject column of the
                                // other readers.
                                case 3613: //Subject
                                    m_oJournal.Subject = strString;
                                    break;
                                case 0x8002: //Categories
                                    // Categories are stored as read, without GetCommaSeperated.
                                    m_oJournal.Categories = strString;
                                    break;
                                case 34578: //Type
                                    m_oJournal.Type = strString;
                                    break;
                                case 34575:
                                    // Only a stored value of exactly 1 counts as true; any other
                                    // value gives false.
                                    if (BitvalueOrLength == 1)
                                        m_oJournal.DocSaved = true;
                                    else
                                        m_oJournal.DocSaved = false;
                                    break;
                                case 34577:
                                    if (BitvalueOrLength == 1)
                                        m_oJournal.DocPosted = true;
                                    else
                                        m_oJournal.DocPosted = false;
                                    break;
                                case 34576:
                                    if (BitvalueOrLength == 1)
                                        m_oJournal.DocRouted = true;
                                    else
                                        m_oJournal.DocRouted = false;
                                    break;
                                case 34574:
                                    if (BitvalueOrLength == 1)
                                        m_oJournal.DocPrinted = true;
                                    else
                                        m_oJournal.DocPrinted = false;
                                    break;
                                case 34566: //Start
                                    m_oJournal.Start = dateTime;
                                    break;
                                case 34568: //End
                                    m_oJournal.End = dateTime;
                                    break;
                                case 34567: //Duration
                                    // The duration comes from BitvalueOrLength, which only the
                                    // boolean type codes set and the double branch clears to 0.
                                    m_oJournal.Duration = (int)BitvalueOrLength;
                                    break;
                                case 34105: //Companies
                                    m_oJournal.Companies = strString;
                                    break;
                                case 34070:
                                    m_oJournal.CommonStart = dateTime;
                                    break;
                                case 34071:
                                    m_oJournal.CommonEnd = dateTime;
                                    break;
                            }

                            // Count goes down only after an entry is handled without error. An
                            // entry that throws is logged and does not count toward the total.
                            Count--;
                        }
                        catch (Exception exp)
                        {
                            // The "in loop" marker sets per-entry errors apart from the outer
                            // catch's log lines.
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            // The result is false on every path. The _2013 reader ignores it.
            return IsEffected;
        }
    }
}
