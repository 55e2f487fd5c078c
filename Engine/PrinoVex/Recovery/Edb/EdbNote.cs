/*
 * Turns one row of a mailbox message table into a NoteItem, given as a dictionary from column name
 * to a list whose first element is the value. There are three parse methods.
 * SetMessageTableFields_2013 reads readable column names and passes packed property blobs to
 * SetProperties_2013, which needs the mailbox to be registered in the shared application
 * variables. SetMessageTableFields and SetMessageTableFields_2010 read coded column names, also
 * fill this class's summary properties, and resolve attachment IDs into attachments plus offset
 * records. Each parse method starts a new NoteItem, and a failure in one column is logged and
 * skipped. AddItemToGlobalHash then appends the summary properties to a per-folder DataTable held
 * in the shared variables, so strFolderId has to be set before it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.IO;
using TORTEZA.SysReader2Helper;
using TORTEZA;   
using TORTEZA.MessagingHelper;
namespace PrinoVex.Recovery.Edb  
{
    /// <summary>
    /// Class containing a note item stored in an Exchange mailbox.
    /// </summary>
    public class EdbNote
    {
        /// <summary>
        /// Shared engine state passed in through the constructor. SetProperties_2013 reads
        /// hshMailbox from it, AddItemToGlobalHash reads and writes hshFidDatatableMap, and it is
        /// passed on to EdbAttachment.GetAttachment when attachments are resolved.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        //Held per note
        public NoteItem m_oNoteItem;
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// Read here but never assigned in this class. The caller sets it before parsing, because
        /// every AttachmentOffset record and the 2013 "MessageId" case copy its value.
        /// </summary>
        internal string m_messageID;
        /// <summary>
        /// Null until an attachment column is processed, and created again each time one is. It
        /// gets one entry per attachment that is kept, in the same order as
        /// m_oNoteItem.Attachments, so index i in both lists refers to the same attachment.
        /// </summary>
        internal ArrayList m_attachOffsetList;

        /// <summary>
        /// EdbNoteMap instance for temporary mapping between Note and Chains.
        /// </summary>
        // <mapPath> is the key and <EdbNoteMap(instance)> is the value
        internal static Hashtable f_hshNoteMap = new Hashtable();
        public EdbAttachment[] objNoteAttachment;
        /// <summary>
        /// Stores only the shared variables. Every other field stays null, false or zero until a
        /// parse method runs.
        /// </summary>
        public EdbNote(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
        }
        /// <summary>
        /// Filled from the "Q6748" column by the two non-2013 parse methods. AddItemToGlobalHash
        /// uses it as the hash key that picks the folder's DataTable, so a note parsed only by the
        /// 2013 method leaves it null.
        /// </summary>
        private string m_strFolderId;
        /// <summary>
        /// Property holding the folder id where this item is located at the moment.
        /// </summary>
        public string strFolderId
        {
            get { return m_strFolderId; }
            internal set { m_strFolderId = value; }
        }
        private int m_iColor = 0;
        public int Color
        {
            get { return m_iColor; }
            internal set { m_iColor = value; }
        }
        private string m_mailBoxID;
        /// <summary>
        /// Property holding the mail box id of this note.
        /// </summary>
        public string strMailBoxID
        {
            get { return m_mailBoxID; }
            internal set { m_mailBoxID = value; }
        }
        private string m_strCategories;
        public string Categories
        {
            get { return m_strCategories; }
            internal set { m_strCategories = value; }
        }
        /// <summary>
        /// Filled from the "N67b0" column and written to the "Id" cell of the folder table.
        /// </summary>
        private string m_strNoteId;
        /// <summary>
        /// Id for this mail item.
        /// </summary>
        public string strNoteId
        {
            get { return m_strNoteId; }
            internal set { m_strNoteId = value; }
        }
        private string m_strFrom;
        /// <summary>
        /// Property holding the sender of this mail item.
        /// </summary>
        public string strFrom
        {
            get { return m_strFrom; }
            internal set { m_strFrom = value; }
        }
        /// <summary>
        /// Unlike the other summary properties, this setter is public. The parse methods fill it
        /// from "Se1d" or "S70", and whichever of those the dictionary enumerates last wins.
        /// </summary>
        private string m_strSubject;
        /// <summary>
        /// Property holding the subject of this mail item.
        /// </summary>
        public string strSubject
        {
            get { return m_strSubject; }
            set { m_strSubject = value; }
        }
        /// <summary>
        /// Property holding whether this mail item has attachment in it.
        /// </summary>
        private bool m_boolHasAttachment;
        /// <summary>
        /// Set only from the text of the "Be1b" column. The folder table stores it through
        /// bool.ToString(), so as "True" or "False".
        /// </summary>
        public bool boolHasAttachment
        {
            get { return m_boolHasAttachment; }
            internal set { m_boolHasAttachment = value; }
        }
        /// <summary>
        /// Holds the creation time from the "T39" column, after conversion to local time, formatted
        /// by DateTime.ToString() with the current culture. It is therefore text and does not sort
        /// as a date.
        /// </summary>
        private string m_strDate;
        /// <summary>
        /// Property holding the date this item was posted on.
        /// </summary>
        public string strDate
        {
            get { return m_strDate; }
            internal set { m_strDate = value; }
        }
        /// <summary>
        /// Written by both the "N1013" and "S1000" cases. After the column loop, an empty value
        /// triggers the RTF fallback. It is not cleared when a parse method starts, so text from an
        /// earlier call on the same instance also suppresses that fallback.
        /// </summary>
        private string m_strBody;
        public string strBody
        {
            get { return m_strBody; }
            internal set { m_strBody = value; }
        }
        /// <summary>
        /// Property - holding this item's type, e.g. mail/calendar/contact etc.
        /// </summary>
        private string m_strType;
        /// <summary>
        /// Copy of the "S1a" column text, which is also stored as the NoteItem's MessageClass.
        /// </summary>
        public string strType
        {
            get { return m_strType; }
            internal set { m_strType = value; }
        }
        /// <summary>
        /// This object - representing all the email address this item is been sent to.
        /// </summary>
        private EdbRecipient[] m_objTo;
        public EdbRecipient[] To
        {
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }
        private string m_strRTFBody;
        public string strRTFBody
        {
            get { return m_strRTFBody; }
            internal set { m_strRTFBody = value; }
        }
        /// <summary>
        /// This object - represting all the email address items this item is being CC'ed to.
        /// </summary>
        private EdbRecipient[] m_objCC;
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }
        /// <summary>
        /// This object - represting all the email address items this item is being BCC'ed to.
        /// </summary>
        private EdbRecipient[] m_objBCC;
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }
     
        /// <summary>
        /// Parses a row keyed by readable column names such as "DateSent", "NativeBody" and
        /// "PropertyBlob". The "CodePage" and "BodyType" keys must exist. The dictionary indexer
        /// throws KeyNotFoundException for a missing key, and the outer catch then logs it and
        /// returns false with the NoteItem only partly filled. Within the loop, each column has its
        /// own try, so one bad value is logged and the rest are still parsed. p_strTableName is not
        /// read by this method.
        /// </summary>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal,ref string p_strTableName,string p_strMailBoxID)
        {
            bool boolRetVal = false;
            // Local ID holders filled by the "MessageId" and "FolderId" cases. Because dictionary
            // order is not fixed, either case may run first, and the FolderID is attached to the
            // NoteID whenever its case runs.
            NoteID objNoteId = new NoteID();
            FolderID objFolderId = new FolderID();
            // Fallback values used when a column value cannot be converted. 1252 is used as a code
            // page. 3 reaches the default branch of the body-format switch below, which stores the
            // body as HTML.
            int iCodeePage = 1252;
            int iBodyType = 3; // html is the default bodytype

            byte[] arrTemp = null;
            try
            {
                m_oNoteItem = new NoteItem();
                m_oNoteItem.m_objIPMClassType = IPMClassType.IPM_CLASS_NOTE;
                
                // CodePage and BodyType are read before the loop because the "NativeBody" and
                // "PropertyBlob" cases depend on InternetCodepage and BodyFormat, and the
                // dictionary gives no control over the order in which columns are visited. If the
                // list is null, the NoteItem keeps whatever value it starts with.
                ArrayList arrLstTemp = p_dictColVal["CodePage"];
                if (arrLstTemp != null)
                {
                    try
                    {
                        // The inner try catches any conversion failure. For example, "65001"
                        // becomes 65001, while "abc", an empty list or a null element all fall
                        // back to 1252. The same pattern applies to BodyType just below.
                        iCodeePage = Convert.ToInt32(arrLstTemp[0].ToString());
                    }
                    catch (Exception)
                    {
                        iCodeePage = 1252;
                    }
                    m_oNoteItem.InternetCodepage = iCodeePage;
                }
                arrLstTemp = p_dictColVal["BodyType"];
                if (arrLstTemp != null)
                {
                    try
                    {
                        // The chosen value controls where the native body is stored. For example,
                        // "1" stores it as Body, "2" as RTFBody, and anything unparsable becomes 3
                        // and is stored as HTML.
                        iBodyType = Convert.ToInt32(arrLstTemp[0].ToString());
                    }
                    catch (Exception)
                    {
                        iBodyType = 3;// html is the default bodytype
                    }
                    m_oNoteItem.BodyFormat = iBodyType;
                }

                ArrayList l_arrColArr;


                // Only the first element of each column's list is used. A column whose list or
                // first element is null is skipped without logging. An exception inside a case is
                // caught per column and logged at Error level, and the loop then moves on to the
                // next key.
                foreach (string strCol in p_dictColVal.Keys)
                {
                    l_arrColArr = p_dictColVal[strCol];
                    try
                    {
                        if (l_arrColArr != null)
                        {
                            if (l_arrColArr[0] != null)
                            {
                                switch (strCol)
                                {
                                    // Date fields
                                    case "DateCreated":
                                        {
                                            // DateTime.Parse uses the current culture. Text it
                                            // cannot read throws, the per-column catch logs the
                                            // error, and the date field stays unset. The same
                                            // applies to DateSent and DateReceived.
                                            m_oNoteItem.CreationTime = DateTime.Parse(l_arrColArr[0].ToString());
                                            break;
                                        }
                                    case "DateSent":
                                        {
                                            m_oNoteItem.SentOn = DateTime.Parse(l_arrColArr[0].ToString());
                                            break;
                                        }
                                    case "DateReceived":
                                        {
                                            m_oNoteItem.ReceivedTime = DateTime.Parse(l_arrColArr[0].ToString());
                                            break;
                                        }
                                       
                                    // Badge values of outlook messages
                                    case "IsRead":
                                        {
                                            // The comparison ignores case, so "True" and "TRUE"
                                            // both mark the item as read. Any other text,
                                            // including "1", marks it as unread.
                                            if (l_arrColArr[0].ToString().ToLower().Equals("true"))
                                            {
                                                m_oNoteItem.Read = true;
                                            }
                                            else
                                            {
                                                m_oNoteItem.Read = false;
                                            }
                                            break;
                                        }
                                    case "Size":
                                        {
                                            // There is no local try here, so a non-integer size
                                            // goes to the per-column catch and is logged at Error
                                            // level. Importance and Sensitivity below have their
                                            // own try blocks and log only at Info level.
                                            m_oNoteItem.Size = int.Parse(l_arrColArr[0].ToString());
                                            break;
                                        }
                                    case "Importance":
                                        {
                                            try
                                            {
                                                 m_oNoteItem.Importance = int.Parse(l_arrColArr[0].ToString());
                                            }
                                            catch (Exception expNT)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    case "Sensitivity":
                                        {
                                            try
                                            {
                                                m_oNoteItem.Sensitivity = int.Parse(l_arrColArr[0].ToString());
                                            }
                                            catch (Exception expNT)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    // The column's own value is not read. The note ID is taken
                                    // from m_messageID, so the caller must set that field before
                                    // parsing.
                                    case "MessageId":
                                        {
                                            // id of this note item
                                            objNoteId.strNoteID = m_messageID;
                                            break;
                                        }
                                    // The folder ID text is wrapped in a FolderID, which is then
                                    // attached to the local NoteID built by the "MessageId" case.
                                    case "FolderId":
                                        {
                                            // id of folder which contains this note item
                                            objFolderId.m_strFolderID = l_arrColArr[0].ToString();
                                            objNoteId.m_objFolderID = objFolderId;
                                            break;
                                        }
                                    // The native body arrives either as a byte array or as hex
                                    // text. It is decoded in one of three ways, tried in order,
                                    // and the result is stored according to BodyFormat. If
                                    // decoding produces nothing, strTemp stays as an empty string
                                    // and that empty string is still stored.
                                    case "NativeBody":
                                        {
                                            string strTemp = "";
                                            arrTemp = null;
                                            if (l_arrColArr[0] != null)
                                            {
                                                // A byte[] reports its type name "System.Byte[]"
                                                // from ToString(), and that is how a raw array is
                                                // told apart from hex text. Hex text is converted by
                                                // EdbHelper.HexStringToByteArray.
                                                if (l_arrColArr[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    arrTemp = EdbHelper.HexStringToByteArray(l_arrColArr[0].ToString());
                                                }
                                                if (arrTemp != null)
                                                {
                                                    // The format check by the helper comes first, and a
                                                    // leading 0x18 byte is tested only when that check
                                                    // fails. Bytes matching neither are treated as plain
                                                    // text in the note's internet code page.
                                                    if (EdbHelper.isLzfuDecoderVersion2Data(arrTemp))
                                                    {
                                                        EdbHelper.LzfuDecoderVersion2(arrTemp, out strTemp);
                                                    }
                                                    else if (arrTemp[0] == 0x18)
                                                    {
                                                        // start of rtf data
                                                        byte[] btRTFData = null;
                                                        // The output of DecompressWin2k3 is kept as
                                                        // uppercase hex with no separators, not as decoded
                                                        // text. For example, the bytes 0x7B 0x5C become the
                                                        // string "7B5C". If the output is null, strTemp
                                                        // stays empty.
                                                        EdbHelper.DecompressWin2k3(ref arrTemp, out btRTFData);
                                                        if (btRTFData != null)
                                                        {
                                                            strTemp = BitConverter.ToString(btRTFData).Replace("-", "");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Encoding.GetEncoding throws for a code page it
                                                        // does not support. The per-column catch logs that
                                                        // error, and because the body switch below is never
                                                        // reached, no body is stored.
                                                        Encoding utf = Encoding.GetEncoding(m_oNoteItem.InternetCodepage);
                                                        if (utf != null)
                                                        {
                                                            strTemp = utf.GetString(arrTemp);
                                                        }
                                                    }
                                                }
                                            }
                                            // Example: a BodyType of "2" sends the decoded text to
                                            // RTFBody. Both 3 and any value other than 1 or 2 go
                                            // to HTMLBody.
                                            switch (m_oNoteItem.BodyFormat)
                                            {
                                                case 1:
                                                    {
                                                        m_oNoteItem.Body = strTemp;
                                                        break;
                                                    }
                                                case 2:
                                                    {
                                                        m_oNoteItem.RTFBody = strTemp;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        // html as default
                                                        m_oNoteItem.HTMLBody = strTemp;
                                                        break;
                                                    }
                                            }
                                            break;
                                        }
                                    // Blob bytes are obtained the same way as for the native body.
                                    // They are parsed only when a mailbox ID is supplied, because
                                    // SetProperties_2013 looks up that mailbox. The boolean
                                    // returned by SetProperties_2013 is not checked.
                                    case "PropertyBlob":
                                        {
                                            arrTemp = null;
                                            // blob is used for getting display name & angle bracket fields
                                            if (l_arrColArr[0] != null)
                                            {
                                                if (l_arrColArr[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    arrTemp = EdbHelper.HexStringToByteArray(l_arrColArr[0].ToString());
                                                }
                                            }
                                            // If p_strMailBoxID is null or empty, the blob is
                                            // skipped silently and no properties come from it.
                                            if (arrTemp != null && !string.IsNullOrEmpty(p_strMailBoxID))
                                            {
                                                SetProperties_2013(arrTemp,p_strMailBoxID);
                                            }
                                            break;
                                        }
                                    // This goes down the same path as "PropertyBlob". Both blobs
                                    // write into the same NoteItem fields, so for a property
                                    // present in both, the blob visited later overwrites the
                                    // values set by the earlier one.
                                    case "OffPagePropertyBlob":
                                        {
                                            arrTemp = null;
                                            // Off page blob is used for getting display name & angle bracket fields
                                            if (l_arrColArr[0] != null)
                                            {
                                                if (l_arrColArr[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    arrTemp = EdbHelper.HexStringToByteArray(l_arrColArr[0].ToString());
                                                }
                                            }
                                            // Same mailbox condition as for the on-page blob.
                                            if (arrTemp != null && !string.IsNullOrEmpty(p_strMailBoxID))
                                            {
                                                SetProperties_2013(arrTemp,p_strMailBoxID);

                                            }
                                            break;
                                        }
                                    case "RecipientList":
                                        {
                                            try
                                            {
                                                string strTempString;
                                                string TO;
                                                string CC;
                                                string BCC;
                                                strTempString = null;
                                                TO = null;
                                                CC = null;
                                                BCC = null;

                                                strTempString = null;
                                                strTempString = l_arrColArr[0].ToString();
                                                // EdbRecipient.GetRecepients splits the column text
                                                // into To, CC and BCC through its ref parameters.
                                                // The three results are stored on the NoteItem as
                                                // plain strings. A failure is logged at Info level
                                                // and leaves the recipients unset.
                                                EdbRecipient.GetRecepients(strTempString, ref TO, ref CC, ref BCC);
                                                m_oNoteItem.To = TO;
                                                m_oNoteItem.CC = CC;
                                                m_oNoteItem.BCC = BCC;
                                                strTempString = null;
                                                TO = null;
                                                CC = null;
                                                BCC = null;
                                            }
                                            catch (Exception expNT)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expNT.StackTrace.ToString());
                                            }
                                            break;
                                        }

                                }
                            }
                        }
                    }
                    catch (Exception expIn)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expIn.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expIn.StackTrace.ToString());
                    }
                }
                // This is reached even when some columns failed, because those failures are caught
                // inside the loop. The method returns false only when something outside the
                // per-column try throws, such as a missing CodePage or BodyType key.
                boolRetVal = true;
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return boolRetVal;
        }

        /// <summary>
        /// Reads a packed property blob. The first 6 bytes are skipped, an unsigned 16-bit entry
        /// count follows at offset 6, and 8-byte entries start at offset 8. Each entry holds a
        /// 16-bit type, a 16-bit property ID and a 32-bit field, all little-endian as read by
        /// BinaryReader. Depending on the type, that field is either the value itself or an
        /// absolute offset into p_btData. Recognised IDs are copied into m_oNoteItem, so the
        /// NoteItem must already exist when this is called.
        /// </summary>
        internal bool SetProperties_2013(byte[] p_btData,string p_strMailboxId)
        {
            bool bolRetVal = false;
            // Offsets inside the entries are positions in the whole array. That is why the
            // EdbHelper readers below receive p_btData itself rather than the stream.
            MemoryStream lMS = new MemoryStream(p_btData);
            BinaryReader lBR = new BinaryReader(lMS);
            ushort iCount = 0;
            uint iTempVal = 0;
            ushort usPropID = 0;
            ushort usPropDataType = 0;
            uint iValOffset = 0;
            ulong iStartTime = 0;
            DateTime dtStartTime = DateTime.Now;
            string strTemp = "";
            ushort usTempOffset = 0;
            try
            {
                // find the mailbox from hashtable
                EdbMailbox l_objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                // A Hashtable returns null for a key it does not hold, so an unregistered mailbox
                // ID skips parsing entirely. The mailbox is required because it supplies the
                // property ID remapping used below.
                if (l_objMailbox != null)
                {
                    // Skip the initial 6 bytes
                    lMS.Position += 6;
                    // Get the count for this blob
                    iCount = lBR.ReadUInt16();
                    
                    // Loop through all items available in the blob
                    while (iCount > 0)
                    {
                        // each property entry needs 8 bytes, so stop reading once the end of the array is reached
                        if (lBR.BaseStream.Length - lBR.BaseStream.Position < 8)
                        {
                            // end this loop
                            break;
                        }
                        #region Get Blob properties
                        // parse the values which we are interested in
                        // get value offset only provided the value is stored in the same page
                        usPropDataType = lBR.ReadUInt16();
                        // The loop stops when fewer than 8 bytes remain, so a count larger than
                        // the blob can hold ends early. For example, a 24-byte blob has room for
                        // entries only at offsets 8 and 16, so a count of 5 processes just two
                        // entries.
                        usPropID = lBR.ReadUInt16();
                        // Worked entry: the bytes 48 48 37 00 20 00 00 00 give type 0x4848, ID
                        // 0x0037 and field 32. Type 0x4848 is decoded as a string at offset 32,
                        // and ID 0x0037 then sends that string to Subject.
                        iValOffset = lBR.ReadUInt32();
                       
                        // Special handling for the datetime values
                        //For the datetime value inthe blob, ushort is appended
                      
						if (usPropDataType == (ushort)0x1818
                            || usPropDataType == (ushort)0x0808)
                        {
                            // For these two types the 32-bit field is the value itself, with no
                            // offset to follow. iTempVal is not reset between entries, so the
                            // integer cases in the switch below (Color, Width, Height, Left, Top)
                            // receive the value of the most recent entry that set it.
                            iTempVal = iValOffset;
                        }

                        // datetime
                        else if (usPropDataType == (ushort)0x3838)
                        {
                            // skip the type & value for this property
                            usTempOffset = (ushort)lBR.BaseStream.Position;
                            // For this type the reader saves its position, jumps to iValOffset +
                            // 1, reads 64 bits if enough bytes remain, and then restores the saved
                            // position. Restoring it is what makes the next loop pass read the
                            // next 8-byte entry instead of the data just visited.
                            dtStartTime = DateTime.Now;
                            // skip first byte & set it to the iValoffset position to read all 64 bits;
                            lBR.BaseStream.Position = (iValOffset + 1);
                            try
                            {
                                // Example: with iValOffset 30 in a 40-byte blob, the position
                                // becomes 31 and 9 bytes remain, so bytes 31 to 38 are read. With
                                // 7 or fewer bytes remaining, the read is skipped. Errors in the
                                // conversion are swallowed by the empty catch.
                                if (lBR.BaseStream.Length - lBR.BaseStream.Position >= 8)
                                {
                                    iStartTime = lBR.ReadUInt64();
                                    DateTime obj = DateTime.FromFileTime((long)iStartTime);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // go back to the saved offset position so that the next loop will start from there
                            lBR.BaseStream.Position = usTempOffset;
                        }
                        else if (usPropDataType == (ushort)0xC8C8)
                        {
                            // get the angle brackets based on this 
                            EdbHelper.ReadMultivaluedData_2013(p_btData, iValOffset, out strTemp);
                        }
                       
                        else if (usPropDataType == (ushort)0x4848)
                        {
                            // string
                            EdbHelper.ReadRecord(p_btData, iValOffset, m_oNoteItem.InternetCodepage, out strTemp);
                        }
                        else if (usPropDataType == (ushort)0x5050)
                        {
                            // string
                            EdbHelper.ReadRecord(p_btData, iValOffset, m_oNoteItem.InternetCodepage, out strTemp);
                        }
                        else if (usPropDataType == (ushort)0x3030)
                        {
                            // double - read the value and skip it
                            usTempOffset = (ushort)lBR.BaseStream.Position;
                            // A double is handled the same way, by saving the position, reading at
                            // iValOffset + 1 and restoring, but without a length check. Reading
                            // past the end throws EndOfStreamException. The outer catch then ends
                            // the whole blob, and fields already set are kept. Zeroing iTempVal
                            // means an integer case that follows a double entry receives 0.
                            iTempVal = 0;
                            lBR.BaseStream.Position = (iValOffset + 1);
                            lBR.ReadDouble();
                            lBR.BaseStream.Position = usTempOffset;
                        }
                            
                        #endregion
                        string strCheckIfExists;
                        // strTemp is filled by the 0xC8C8 multivalued branch and the 0x4848 and
                        // 0x5050 string branches. Like iTempVal, it is not reset per entry. The
                        // mapping is looked up with the decimal text of the ID: for example, ID
                        // 0x8000 is looked up as "32768".
                        if (l_objMailbox.m_extendedPropertyNameMapping != null && l_objMailbox.m_extendedPropertyNameMapping.ContainsKey(usPropID.ToString()))
                        {
                            try
                            {
                                strCheckIfExists = l_objMailbox.m_extendedPropertyNameMapping[usPropID.ToString()] as string;
                                if (!string.IsNullOrEmpty(strCheckIfExists))
                                {
                                    // Only the ID is remapped. The value was already read
                                    // according to the entry's type, so remapping changes only
                                    // which NoteItem field receives it. For example, a mapped
                                    // value "35584" becomes 0x8B00 and lands in Color. Text that
                                    // cannot be converted is ignored, and the original ID is kept.
                                    usPropID = Convert.ToUInt16(strCheckIfExists);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // now get the property values for each property set 
                        switch (usPropID)
                        {
							//0x0037
                            case (ushort)(0x0037):
                                {
                                    // 0x0037 always overwrites Subject. 0x0E1D fills Subject only
                                    // while it is empty, so if both appear, the 0x0037 value ends
                                    // up in Subject whatever their order in the blob.
                                    m_oNoteItem.Subject = strTemp;
                                    break;
                                }
                                //0x0E1D
                            case (ushort)(0x0E1D):
                                {
                                    if (string.IsNullOrEmpty(m_oNoteItem.Subject))
                                    {
                                        m_oNoteItem.Subject = strTemp;
                                    }
                                    break;
                                }

                            case (ushort)(0x8B00):
                                {
                                    // Each of these layout and colour cases copies iTempVal, cast
                                    // from uint to int, into the matching NoteItem field.
                                    m_oNoteItem.Color = (int)iTempVal;
                                    break;
                                }

                            case (ushort)(0x8B02):
                                {
                                    m_oNoteItem.Width = (int)iTempVal;
                                    break;
                                }
                            case (ushort)(0x8B03):
                                {
                                    m_oNoteItem.Height = (int)iTempVal;
                                    break;
                                }
                            case (ushort)(0x8B04):
                                {
                                    m_oNoteItem.Left = (int)iTempVal;
                                    break;
                                }
                            case (ushort)(0x8B05):
                                {
                                    m_oNoteItem.Top = (int)iTempVal;
                                    break;
                                }
                            case (ushort)(0x8B01):
                                {
                                    break;
                                }
                        }
                        // The loop ends when the count reaches zero or the 8-byte check fails. A
                        // count of 0 reads no entries.
                        iCount--;
                    }
                }
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return bolRetVal;
        }

        /// <summary>
        /// Parses a row keyed by coded column names. It fills both the new NoteItem and this
        /// class's summary properties, which AddItemToGlobalHash reads later. Missing columns are
        /// simply absent from the dictionary and are no error. When several columns feed the same
        /// field, whichever the dictionary enumerates last wins. p_strTableName is used only to
        /// fetch attachments and to label their offset records.
        /// </summary>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolRetVal = false;
            try
            {
                // A fresh NoteItem per call means nothing from an earlier row's NoteItem survives.
                // The summary properties such as strBody and strSubject are not reset, however.
                m_oNoteItem = new NoteItem();
                m_oNoteItem.m_objIPMClassType = IPMClassType.IPM_CLASS_NOTE;
                
                // Go through all the columns of the method
                ArrayList l_arrColArr;
                byte[] arrTemp;

                foreach (string strCol in p_dictColVal.Keys)
                {
                    l_arrColArr = p_dictColVal[strCol];
                    try
                    {
                        if (l_arrColArr != null)
                        {
                            if (l_arrColArr[0] != null)
                            {
								switch (strCol)
                                {
                                    // Colour can come from any of "L8213", "L8223" or "L8228",
                                    // each parsed as an int. Non-numeric text throws, and the
                                    // per-column catch logs it at Error level, leaving the colour
                                    // from any earlier column in place.
                                    case "L8213":
                                        m_oNoteItem.Color = int.Parse(l_arrColArr[0].ToString());
                                        break;

                                    case "L8223":
                                        m_oNoteItem.Color = int.Parse(l_arrColArr[0].ToString());
                                        break;
                                    case "L8228":
                                        m_oNoteItem.Color = int.Parse(l_arrColArr[0].ToString());
                                        break;
                                    case "S42":
                                        {
                                            m_oNoteItem.SenderEmailAddress = l_arrColArr[0].ToString();
                                            break;
                                        }
                                    //0x0E1D
                                    case "Se1d":
                                        {
                                            // "Se1d" and "S70" both overwrite the subject
                                            // unconditionally, so dictionary order decides which
                                            // one is kept.
                                            m_oNoteItem.Subject = l_arrColArr[0].ToString();
                                            this.strSubject = l_arrColArr[0].ToString();
                                            break;
                                        }
                                    //0x0037
                                    case "S70":
                                        {
                                            m_oNoteItem.Subject = l_arrColArr[0].ToString();
                                            this.strSubject = l_arrColArr[0].ToString();
                                            break;
                                        }

                                    // outlook specific properties
                                    case "Q6748":
                                        // This becomes the key under which AddItemToGlobalHash
                                        // files the note.
                                        this.strFolderId = l_arrColArr[0].ToString();
                                        break;

                                    // 0x67B0 
                                    case "N67b0":
                                        this.strNoteId = l_arrColArr[0].ToString();
                                        break;

                                    // 0x000E1B - has attachment or not
                                    case "Be1b":
                                        // Only the exact lowercase text "true" sets the flag.
                                        // "True", "TRUE" or any other text clears it.
                                        if (l_arrColArr[0].ToString() == "true")
                                        {
                                            this.boolHasAttachment = true;
                                        }
                                        else
                                        {
                                            this.boolHasAttachment = false;
                                        }
                                        break;
                                    // 0x1013 - HTML BODY COLUMN
                                    case "N1013":
                                        {
                                            try
                                            {
                                                if (l_arrColArr[0] != null)
                                                {
                                                    arrTemp = null;
                                                    // The runtime type name tells raw bytes apart from
                                                    // hex text, which is converted with
                                                    // EdbHelper.HexStringToByteArray.
                                                    if (l_arrColArr[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                    {
                                                        arrTemp = (byte[])l_arrColArr[0];
                                                    }
                                                    else
                                                    {
                                                        arrTemp = EdbHelper.HexStringToByteArray(l_arrColArr[0].ToString());
                                                    }
                                                    // ASCII is the default, and it turns every byte
                                                    // above 0x7F into '?'. When an "L3fde" column holds
                                                    // a code page, that encoding is used instead; for
                                                    // example, 65001 selects UTF-8. A code page
                                                    // GetEncoding does not support throws, the local
                                                    // catch logs it at Info level, and the body is left
                                                    // as it was.
                                                    Encoding objEnt = new ASCIIEncoding();
                                                    ArrayList l_arrCodePage;
                                                    if (p_dictColVal.TryGetValue("L3fde", out l_arrCodePage) && l_arrCodePage != null && l_arrCodePage[0] != null)
                                                        objEnt = Encoding.GetEncoding(Convert.ToInt32(l_arrCodePage[0]));
                                                    // "S1000" writes the same two fields, so if both
                                                    // columns are present, the one enumerated last
                                                    // supplies the body.
                                                    this.strBody = objEnt.GetString(arrTemp);
                                                    m_oNoteItem.HTMLBody = this.strBody;
                                                }
                                            }
                                            catch (Exception expTmp)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTmp.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTmp.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    case "MS80db":
                                        // Categories can come from "MS80db", "MS8008" or "MS8025".
                                        // Each overwrites the previous one, so dictionary order
                                        // decides the result.
                                        m_oNoteItem.Categories = l_arrColArr[0].ToString();
                                        break;
                                    //0x8008
                                    case "MS8008":
                                        m_oNoteItem.Categories = l_arrColArr[0].ToString();
                                        break;
                                    case "MS8025":
                                        m_oNoteItem.Categories = l_arrColArr[0].ToString();
                                        break;
                                    // 0x1000 - body
                                    case "S1000":
                                        {
                                            if (l_arrColArr[0] != null)
                                            {
                                                arrTemp = null;
                                                if (l_arrColArr[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    // A string value is encoded to UTF-8 and decoded
                                                    // straight back, which returns the same text. A byte
                                                    // array is always decoded as UTF-8, whatever "L3fde"
                                                    // says, and invalid sequences become U+FFFD instead
                                                    // of throwing.
                                                    arrTemp = System.Text.Encoding.UTF8.GetBytes(l_arrColArr[0].ToString());
                                                }
                                                System.Text.UTF8Encoding objEnte = new System.Text.UTF8Encoding();
                                                this.strBody = objEnte.GetString(arrTemp);
                                                m_oNoteItem.HTMLBody = this.strBody;
                                            }
                                            break;
                                        }
                                    // 0x300B - time
                                    case "T39":
                                        {
                                            try
                                            {
                                                // The column holds a Windows file time, counted in
                                                // 100-nanosecond ticks, which FromFileTime converts
                                                // to local time. For example, 10,000,000 ticks is
                                                // one second past the file-time epoch. Negative or
                                                // out-of-range values throw
                                                // ArgumentOutOfRangeException, which the local catch
                                                // logs at Info level, leaving both date fields
                                                // unset.
                                                Int64 iTime = System.Convert.ToInt64(l_arrColArr[0].ToString());
                                                DateTime dDate = DateTime.FromFileTime(iTime);
                                                this.strDate = dDate.ToString();
                                                m_oNoteItem.CreationTime = dDate;
                                            }
                                            catch (Exception expTemp)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    
                                    // 0x001A - type
                                    case "S1a":
                                        {
                                            // The same text is stored twice: as strType for the
                                            // folder table and as MessageClass on the NoteItem.
                                            this.strType = l_arrColArr[0].ToString();
                                            m_oNoteItem.MessageClass =  l_arrColArr[0].ToString();
                                            break;
                                        }
                                    // 0x40B4 - To address
                                    case "N67b4":
                                        {
                                            string strTempString = null;
                                            string TO = null;
                                            string CC = null;
                                            string BCC = null;
                                            strTempString = null;
                                            strTempString = l_arrColArr[0].ToString();
                                            try
                                            {
                                                // The column text is split into To, CC and BCC
                                                // strings through ref parameters. A failure is
                                                // logged at Info level and leaves the recipients
                                                // unset.
                                                EdbRecipient.GetRecepients(strTempString, ref TO, ref CC, ref BCC);
                                                m_oNoteItem.To = TO;
                                                m_oNoteItem.CC = CC;
                                                m_oNoteItem.BCC = BCC;
                                                strTempString = null;
                                                TO = null;
                                                CC = null;
                                                BCC = null;
                                            }
                                            catch (Exception expTemp)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    case "N67b3":
                                        {
                                            // 0x40b3 - attachment
                                            // get the attachments
                                            ArrayList arrAttachIds = null;
                                            string[] arrAttachIDs = null;
                                            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                                            string strTemp;
                                            try
                                            {
                                                // This reads the same list as l_arrColArr.
                                                // EdbAttachment.GetAttachmentIds parses its text
                                                // into an ID array, and the loop runs only when that
                                                // call returns true and the array is not null.
                                                arrAttachIds = p_dictColVal["N67b3"];
                                                if (arrAttachIds[0] != null)
                                                {
                                                    strTemp = arrAttachIds[0].ToString();
                                                    arrAttachIDs = null;
                                                    if (EdbAttachment.GetAttachmentIds(strTemp, out arrAttachIDs))
                                                    {
                                                        if (arrAttachIDs != null)
                                                        {
                                                            // Both lists are rebuilt here, so they reflect only
                                                            // this column and stay parallel. Any exception from
                                                            // here on is swallowed by the empty catch, which
                                                            // keeps the attachments already added.
                                                            m_oNoteItem.Attachments = new ArrayList();
                                                            m_attachOffsetList = new ArrayList();
                                                            for (int iLpCnt = 0; iLpCnt < arrAttachIDs.Length; iLpCnt++)
                                                            {
                                                                objAttachment = null;
                                                                // Each ID is resolved against the same table, with
                                                                // the shared variables passed along. A null result
                                                                // is logged and skipped, so it leaves no gap in
                                                                // either list.
                                                                EdbAttachment.GetAttachment(arrAttachIDs[iLpCnt], false, p_strTableName, out objAttachment, m_appVariables);
                                                                if (objAttachment != null)
                                                                {
                                                                    bool isEmptyAttach = false;
                                                                    // An attachment is dropped without logging only when
                                                                    // all five conditions hold: no data, no file name,
                                                                    // no extension, a size of zero and not embedded. For
                                                                    // example, an attachment whose only non-empty field
                                                                    // is FileSize 10 is still kept.
                                                                    if (objAttachment.AsArray == null && string.IsNullOrEmpty(objAttachment.FileName) && string.IsNullOrEmpty(objAttachment.Extension) && objAttachment.FileSize == 0 && objAttachment.IsEmbeded == false)
                                                                    {
                                                                        isEmptyAttach = true;
                                                                    }

                                                                    if (!isEmptyAttach)
                                                                    {
                                                                        // The attachment ID is built with its first four
                                                                        // parts empty and the table-level attachment ID in
                                                                        // the last position.
                                                                        objAttachment.Attachment_ID = new AttachmentID("", "", "", "", arrAttachIDs[iLpCnt]);
                                                                        m_oNoteItem.Attachments.Add(objAttachment);
                                                                        // The offset record ties together the table, the
                                                                        // attachment ID, this note's m_messageID and the
                                                                        // file name.
                                                                        EdbEngine.AttachmentOffset attOffset = new EdbEngine.AttachmentOffset(p_strTableName, arrAttachIDs[iLpCnt], m_messageID, objAttachment.FileName);
                                                                        m_attachOffsetList.Add(attOffset);
                                                                       
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                   EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                                }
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
                                                arrAttachIds = null;
                                                arrAttachIDs = null;
                                                objAttachment = null;
                                            }
                                            break;
                                        }
                                  }
                            }
                        }
                    }
                    catch (Exception expTemp)
                    {
                        // Any failure in a column case without its own try, such as an int.Parse
                        // on a colour column, is logged here at Error level, and the loop
                        // continues.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expTemp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expTemp.StackTrace.ToString());
                    }
                }
                // If Body is empty, get Clear TextBody
                if ((this.strBody == null || this.strBody == ""))
                {
                    // If it's Empty, get the value from RTF decoding
                    ArrayList rtfBody = null;
                    // The fallback runs only when neither "N1013" nor "S1000" produced text.
                    // ContainsKey makes a missing "N1009" column a normal case. The bytes are
                    // decoded by EdbHelper.LzfuDecoderVersion2 and stored in RTFBody only when
                    // that call returns true; its failures are swallowed.
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        rtfBody = p_dictColVal["N1009"];
                        // Indexing an empty list here throws outside the inner try. The outer
                        // catch then logs it and the method returns false.
                        if (rtfBody[0] != null)
                        {
                            try
                            {
                                arrTemp = null;
                                if (rtfBody[0] != null)
                                {
                                    if (rtfBody[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        arrTemp = (byte[])rtfBody[0];
                                    }
                                    else
                                    {
                                        arrTemp = EdbHelper.HexStringToByteArray(rtfBody[0].ToString());
                                    }
                                    string strRTFBody;
                                    if ((arrTemp != null) && EdbHelper.LzfuDecoderVersion2(arrTemp, out strRTFBody))
                                    {
                                        m_oNoteItem.RTFBody = strRTFBody;
                                        strRTFBody = null;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // This is reached even when some columns failed, because those failures are caught
                // inside the loop.
                boolRetVal = true;
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return boolRetVal;
        }

        /// <summary>
        /// Follows the same flow as SetMessageTableFields, including the attachment handling and
        /// the RTF fallback. Its switch has no colour columns, and categories come only from
        /// "MS8003", so neither NoteItem.Color nor the other category columns are set by this
        /// variant.
        /// </summary>
        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolRetVal = false;
            try
            {
                m_oNoteItem = new NoteItem();
                m_oNoteItem.m_objIPMClassType = IPMClassType.IPM_CLASS_NOTE;
                
                // Go through all the columns of the method
                ArrayList l_arrColArr;
                byte[] arrTemp;

                foreach (string strCol in p_dictColVal.Keys)
                {
                    l_arrColArr = p_dictColVal[strCol];
                    try
                    {
                        if (l_arrColArr != null)
                        {
                            if (l_arrColArr[0] != null)
                            {
                                switch (strCol)
                                {
                                    case "S42":
                                        {
                                            m_oNoteItem.SenderEmailAddress = l_arrColArr[0].ToString();
                                            break;
                                        }
                                    //0x0E1D
                                    case "Se1d":
                                        {
                                            m_oNoteItem.Subject = l_arrColArr[0].ToString();
                                            this.strSubject = l_arrColArr[0].ToString();
                                            break;
                                        }
                                    //0x0037
                                    case "S70":
                                        {
                                            m_oNoteItem.Subject = l_arrColArr[0].ToString();
                                            this.strSubject = l_arrColArr[0].ToString();
                                            break;
                                        }

                                    // outlook specific properties
                                    case "Q6748":
                                        this.strFolderId = l_arrColArr[0].ToString();
                                        break;
                                

                                    // 0x8003
                                    case "MS8003":
                                        // This is the only category column this variant reads.
                                        m_oNoteItem.Categories = l_arrColArr[0].ToString();
                                        break;

                                    // 0x67B0 
                                    case "N67b0":
                                        this.strNoteId = l_arrColArr[0].ToString();
                                        break;

                                    // 0x000E1B - has attachment or not
                                    case "Be1b":
                                        if (l_arrColArr[0].ToString() == "true")
                                        {
                                            this.boolHasAttachment = true;
                                        }
                                        else
                                        {
                                            this.boolHasAttachment = false;
                                        }
                                        break;
                                    // 0x1013 - HTML BODY COLUMN
                                    case "N1013":
                                        // Declared at section level because this case has no
                                        // braces of its own. It is cleared in the finally block
                                        // after the body is decoded.
                                        Encoding objEn = null;
                                        try
                                        {
                                            if (l_arrColArr[0] != null)
                                            {
                                                arrTemp = null;
                                                if (l_arrColArr[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    arrTemp = EdbHelper.HexStringToByteArray(l_arrColArr[0].ToString());
                                                }
                                                // ASCII stays the default unless "L3fde" supplies a
                                                // code page. An unsupported code page is caught and
                                                // logged at Info level, and the body is left as it
                                                // was.
                                                objEn = new ASCIIEncoding();
                                                ArrayList l_arrCodePage;
                                                if (p_dictColVal.TryGetValue("L3fde", out l_arrCodePage) && l_arrCodePage != null && l_arrCodePage[0] != null)
                                                    objEn = Encoding.GetEncoding(Convert.ToInt32(l_arrCodePage[0]));
                                                this.strBody = objEn.GetString(arrTemp);
                                                m_oNoteItem.HTMLBody = this.strBody;
                                            }
                                        }
                                        catch (Exception expTmp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(expTmp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(expTmp.StackTrace.ToString());
                                        }
                                        finally
                                        {
                                            objEn = null;
                                        }
                                        break;

                                    // 0x1000 - body
                                    case "S1000":
                                        {
                                            if (l_arrColArr[0] != null)
                                            {
                                                arrTemp = null;
                                                if (l_arrColArr[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    arrTemp = (byte[])l_arrColArr[0];
                                                }
                                                else
                                                {
                                                    arrTemp = System.Text.Encoding.UTF8.GetBytes(l_arrColArr[0].ToString());
                                                }
                                                System.Text.UTF8Encoding objEnte = new System.Text.UTF8Encoding();
                                                this.strBody = objEnte.GetString(arrTemp);
                                                m_oNoteItem.HTMLBody = this.strBody;
                                            }
                                            break;
                                        }

                                    // 0x300B - time
                                    case "T39":
                                        {
                                            try
                                            {
                                                // Same conversion as the other parse method:
                                                // file-time ticks become local time, and a value out
                                                // of range is logged at Info level while both date
                                                // fields stay unset.
                                                Int64 iTime = System.Convert.ToInt64(l_arrColArr[0].ToString());
                                                DateTime dDate = DateTime.FromFileTime(iTime);
                                                this.strDate = dDate.ToString();
                                                m_oNoteItem.CreationTime = dDate;
                                            }
                                            catch (Exception expTemp)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    
                                    // 0x001A - type
                                    case "S1a":
                                        {
                                            this.strType = l_arrColArr[0].ToString();
                                            m_oNoteItem.MessageClass =  l_arrColArr[0].ToString();
                                            break;
                                        }
                                    // 0x40B4 - To address
                                    case "N67b4":
                                        {
                                            try
                                            {
                                                string strTempString = null;
                                                string TO = null;
                                                string CC = null;
                                                string BCC = null;

                                                strTempString = l_arrColArr[0].ToString();
                                                // In this variant the column's ToString() call also
                                                // runs inside the try, so any failure is logged at
                                                // Info level instead of reaching the per-column
                                                // catch.
                                                EdbRecipient.GetRecepients(strTempString, ref TO, ref CC, ref BCC);
                                                m_oNoteItem.To = TO;
                                                m_oNoteItem.CC = CC;
                                                m_oNoteItem.BCC = BCC;
                                                strTempString = null;
                                                TO = null;
                                                CC = null;
                                                BCC = null;
                                            }
                                            catch (Exception expTemp)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(expTemp.StackTrace.ToString());
                                            }
                                            break;
                                        }
                                    case "N67b3":
                                        {
                                            // 0x40b3 - attachment
                                            // get the attachments
                                            ArrayList arrAttachIds = null;
                                            string[] arrAttachIDs = null;
                                            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                                            string strTemp;
                                            try
                                            {
                                                // Resolves attachments the same way as in
                                                // SetMessageTableFields. Attachments with no data,
                                                // no name, no extension, zero size and not embedded
                                                // are dropped, and each one kept gets a matching
                                                // offset record.
                                                arrAttachIds = p_dictColVal["N67b3"];
                                                if (arrAttachIds[0] != null)
                                                {
                                                    strTemp = arrAttachIds[0].ToString();
                                                    arrAttachIDs = null;
                                                    if (EdbAttachment.GetAttachmentIds(strTemp, out arrAttachIDs))
                                                    {
                                                        if (arrAttachIDs != null)
                                                        {
                                                            m_oNoteItem.Attachments = new ArrayList();
                                                            m_attachOffsetList = new ArrayList();
                                                            for (int iLpCnt = 0; iLpCnt < arrAttachIDs.Length; iLpCnt++)
                                                            {
                                                                objAttachment = null;
                                                                EdbAttachment.GetAttachment(arrAttachIDs[iLpCnt], false, p_strTableName, out objAttachment, m_appVariables);
                                                                if (objAttachment != null)
                                                                {
                                                                    bool isEmptyAttach = false;
                                                                    if (objAttachment.AsArray == null && string.IsNullOrEmpty(objAttachment.FileName) && string.IsNullOrEmpty(objAttachment.Extension) && objAttachment.FileSize == 0 && objAttachment.IsEmbeded == false)
                                                                    {
                                                                        isEmptyAttach = true;
                                                                    }

                                                                    if (!isEmptyAttach)
                                                                    {
                                                                        objAttachment.Attachment_ID = new AttachmentID("", "", "", "", arrAttachIDs[iLpCnt]);
                                                                        m_oNoteItem.Attachments.Add(objAttachment);
                                                                        EdbEngine.AttachmentOffset attOffset = new EdbEngine.AttachmentOffset(p_strTableName, arrAttachIDs[iLpCnt], m_messageID, objAttachment.FileName);
                                                                        m_attachOffsetList.Add(attOffset);
                                                                      
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                                }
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
                                                arrAttachIds = null;
                                                arrAttachIDs = null;
                                                objAttachment = null;
                                            }
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    catch (Exception expTemp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expTemp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(expTemp.StackTrace.ToString());
                    }
                }
                // If Body is empty, get Clear TextBody
                if ((this.strBody == null || this.strBody == ""))
                {
                    // If it's Empty, get the value from RTF decoding
                    ArrayList rtfBody = null;
                    // Same fallback as in SetMessageTableFields: it runs only when no body text
                    // was found, and decoded RTF is stored only when the decoder returns true.
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        rtfBody = p_dictColVal["N1009"];
                        if (rtfBody[0] != null)
                        {
                            try
                            {
                                arrTemp = null;
                                if (rtfBody[0] != null)
                                {
                                    if (rtfBody[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        arrTemp = (byte[])rtfBody[0];
                                    }
                                    else
                                    {
                                        arrTemp = EdbHelper.HexStringToByteArray(rtfBody[0].ToString());
                                    }
                                    string strRTFBody;
                                    if ((arrTemp != null) && EdbHelper.LzfuDecoderVersion2(arrTemp, out strRTFBody))
                                    {
                                        m_oNoteItem.RTFBody = strRTFBody;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                boolRetVal = true;
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return boolRetVal;
        }

        /// <summary>
        ///Initialize the datatable for Edb notes - used in CSV generation
        /// </summary>
        /// <param name="p_dtabFolderItems"></param>
        /// <returns></returns>
        private bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            // Adds eight columns in a fixed order. Columns.Add(string) creates them with the
            // string type. A name that already exists throws DuplicateNameException, which is
            // logged and returns false, so this is meant only for a new, empty table.
            bool boolRetVal = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Posted on");

                boolRetVal = true;
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return boolRetVal;
        }

        /// <summary>
        /// Set the initialized datatable for Note item
        /// </summary>
        /// <param name="p_dtabFolderItems"></param>
        /// <returns></returns>
        private bool SetDatatableValues(ref DataTable p_dtabFolderItems)
        {
            // Cells are assigned by column name, so the table must have been set up by
            // InitializeDatatable. A missing column throws, the row is not added, and false is
            // returned.
            bool boolRetVal = false;
            try
            {
                DataRow drEmailData = p_dtabFolderItems.NewRow();
                drEmailData["Id"] = this.strNoteId;
                drEmailData["From"] = this.strFrom;
                drEmailData["Subject"] = this.strSubject;
                drEmailData["Type"] = this.strType;
                drEmailData["Date"] = this.strDate;
                drEmailData["FolderID"] = this.strFolderId;
                drEmailData["Has Attachment"] = this.boolHasAttachment.ToString();
                p_dtabFolderItems.Rows.Add(drEmailData);
                boolRetVal = true;
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }
            return boolRetVal;
        }
        /// <summary>
        /// Datatable used for csv generation from PC reader
        /// </summary>
        /// <returns></returns>
        internal bool AddItemToGlobalHash()
        {
            // Groups notes into one DataTable per folder ID inside the shared hshFidDatatableMap.
            // The first note of a folder creates and initialises the table, and later notes only
            // append rows.
            bool boolRetVal = false;
            DataTable dtabTemp = null;
            try
            {
                // Hashtable.Contains throws ArgumentNullException for a null key, so a note whose
                // strFolderId was never set is logged and returns false without being added.
                if (m_appVariables.hshFidDatatableMap.Contains(this.strFolderId))
                {
                    dtabTemp = (System.Data.DataTable)m_appVariables.hshFidDatatableMap[this.strFolderId];
                    boolRetVal = SetDatatableValues(ref dtabTemp);
                    if (boolRetVal)
                    {
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = dtabTemp;
                    }
                }
                else
                {
                    // note doesn't exist in the hash table - create new entry & datatable
                    dtabTemp = new DataTable();
                    // The table is stored only when both initialisation and row insertion succeed.
                    // This way a failed first note does not leave an empty table registered for
                    // its folder.
                    boolRetVal = InitializeDatatable(ref dtabTemp);
                    if (boolRetVal)
                    {
                        // set the values
                        boolRetVal = SetDatatableValues(ref dtabTemp);
                    }
                    if (boolRetVal)
                    {
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = dtabTemp;
                    }
                }
            }
            catch (Exception expOut)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(expOut.StackTrace.ToString());
            }

            return boolRetVal;
        }
    }
   
}
