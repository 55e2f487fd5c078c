/*
 * Holds one recovered mail item and fills it from a dictionary that maps column keys to lists of
 * cell values, of which only element 0 is read. SetFields and the 2013 setters copy header
 * columns; SetMessageTableFields and its 2013 variant then fill body, subject, flags, attachments,
 * recipients and sender, either by parsing an EML pulled from the stream file when F6659 has a
 * value or from single columns tried in a fixed order. AddItemToGlobalHash and its 2013 variant
 * append the item as a row to a DataTable shared through m_appVariables, so they must run after
 * the setters. Nearly every step catches its own exceptions, so a bad column leaves its field
 * unchanged instead of stopping the item.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Data;
using System.Runtime.InteropServices;
using Chilkat;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// One mail item's recovered properties. The setters are internal, so values come from the fill
    /// methods here or from code in the same assembly. The engine's shared state arrives through
    /// the constructor and supplies the format version, the stream file path, the stop flag and the
    /// folder and mailbox tables.
    /// </summary>
    public class EdbMessage
    {
        #region Private Members...........................

        /// <summary>
        /// Shared engine state: m_formatVersion picks the 2013 index encoding, strStmPath locates
        /// the stream file for EML extraction, isStopEventRaised stops rows from being added, and
        /// hshFidDatatableMap and hshMailbox hold the tables that rows go into.
        /// </summary>
        EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// Logger used by SetFields for per-column errors; the other methods log through
        /// EdbEngine.ObjectHolder.m_objLogFile instead.
        /// </summary>
        internal static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("EDB Engine");
        bool f_boolReturn = true;

        #endregion Private Members........................

        #region Public members

        /// <summary>
        /// Kept as the text of the Le08 or C17 column and copied unchanged into the Size column of
        /// the folder table; null when neither column had a value.
        /// </summary>
        string m_Size;
        public string Size
        {
            get { return m_Size; }
            internal set { m_Size = value; }
        }

        /// <summary>
        /// Starts as an empty string so SetFields can append Se1d and prepend C8 or S3d in either
        /// key order, and so the S70 fallback in SetMessageTableFields can test for "" to see
        /// whether a subject was already found.
        /// </summary>
        string m_strSubject;
        public string strSubject
        {
            get { return m_strSubject; }
            internal set { m_strSubject = value; }
        }

        /// <summary>
        /// -1 means no L3fde column was seen; the N827b body decoding in SetMessageTableFields
        /// falls back to UTF-8 for any value of 0 or below.
        /// </summary>
        int m_intInternetCodePageID;
        public int InternetCodePageID
        {
            get { return m_intInternetCodePageID; }
            internal set { m_intInternetCodePageID = value; }
        }

        /// <summary>
        /// Passed to EdbAttachment.GetAttachment for every attachment id; nothing in this class
        /// sets it to true.
        /// </summary>
        bool m_boolIsPartial;
        internal bool IsPartial
        {
            get { return m_boolIsPartial; }
            set { m_boolIsPartial = value; }
        }

        string m_strSenderDisplayName;
        public string strSenderDisplayName
        {
            get { return m_strSenderDisplayName; }
            internal set { m_strSenderDisplayName = value; }
        }

        /// <summary>
        /// Key into hshFidDatatableMap for AddItemToGlobalHash and the FolderID column of the 2013
        /// items table; filled from Q6748 in SetFields or FolderId in SetFields_2013, and an empty
        /// value keeps SetValues_2013 from adding a row.
        /// </summary>
        string m_strFolderId;
        public string strFolderId
        {
            get { return m_strFolderId; }
            internal set { m_strFolderId = value; }
        }

        /// <summary>
        /// The To, CC and BCC backing fields are filled either from the parsed EML or by
        /// EdbRecipient.GetRecepients, which receives them by ref; they stay null unless one of
        /// these assigns them.
        /// </summary>
        EdbRecipient[] m_objTo;
        public EdbRecipient[] To
        {
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }

        EdbRecipient[] m_objCC;
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }

        EdbRecipient[] m_objBCC;
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }

        /// <summary>
        /// Set from the EML's From header, or built from the N67b6 column, where an existing
        /// display name is kept over the decoded one.
        /// </summary>
        EdbRecipient m_objFrom;
        public EdbRecipient From
        {
            get { return m_objFrom; }
            internal set { m_objFrom = value; }
        }

        /// <summary>
        /// Written to the Id column of both row layouts. In format 20 the column value is turned
        /// into a record index through GetEdb2013RecordIndex; in other formats it is kept as text.
        /// </summary>
        string m_strMessageIndexId;
        public string strMessageIndexId
        {
            get { return m_strMessageIndexId; }
            internal set { m_strMessageIndexId = value; }
        }

        /// <summary>
        /// Filled only by SetFields_2013 from MessageDocumentId; SetValues_2013 adds no row while
        /// it is null or empty.
        /// </summary>
        string m_strLocalPageKey;
        public string strLocalPageKey
        {
            get { return m_strLocalPageKey; }
            internal set { m_strLocalPageKey = value; }
        }

        string m_strSenderEmail;
        public string strSenderEmail
        {
            get { return m_strSenderEmail; }
            internal set { m_strSenderEmail = value; }
        }
        /*
         * Internet Message ID
         */
        string m_strMessageID;
        /// <summary>
        /// Filled from S1035 in SetFields or from a view table row, and written to the MessageID
        /// column only when not null.
        /// </summary>
        public string strMessageID
        {
            get { return m_strMessageID; }
            internal set { m_strMessageID = value; }
        }

        string m_strTransportHeader;
        public string strTransportHeader
        {
            get { return m_strTransportHeader; }
            internal set { m_strTransportHeader = value; }
        }

        string m_strType;
        public string strType
        {
            get { return m_strType; }
            internal set { m_strType = value; }
        }

        /// <summary>
        /// Set from C12 or Be1b; the text comparison is case-sensitive, so only the exact text
        /// "true" sets it, and whichever of the two keys is enumerated last decides the value.
        /// </summary>
        bool m_boolHasAttachment;
        public bool boolHasAttachment
        {
            get { return m_boolHasAttachment; }
            internal set { m_boolHasAttachment = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue (year 1). SetFields replaces any year outside 1900 to 2030
        /// with ReceivedTime, and SetPropertiesFromViewTable treats a year below 1950 as not yet
        /// set.
        /// </summary>
        DateTime m_SentOn;
        public DateTime SentOn
        {
            get { return m_SentOn; }
            set { m_SentOn = value; }
        }

        /// <summary>
        /// Set from T6709 as a FILETIME; it is the fallback SetFields copies into SentOn when the
        /// sent year is out of range.
        /// </summary>
        DateTime m_ReceivedTime;
        public DateTime ReceivedTime
        {
            get { return m_ReceivedTime; }
            set { m_ReceivedTime = value; }
        }

        /// <summary>
        /// Holds the decompressed N1009 or NativeBody RTF, but on the EML path it receives the
        /// plain-text body instead, so it need not contain RTF.
        /// </summary>
        string m_strRTFBody;
        public string RTFBody
        {
            get { return m_strRTFBody; }
            set { m_strRTFBody = value; }
        }

        /// <summary>
        /// Last non-empty value among S8027 in SetFields and S8027 then S802a in
        /// SetMessageTableFields; written to the FollowUp column only when not null.
        /// </summary>
        string m_strFlagRequest;
        public string FlagRequest
        {
            get { return m_strFlagRequest; }
            internal set { m_strFlagRequest = value; }
        }

        string m_strSensitivity;
        public string strSensitivity
        {
            get { return m_strSensitivity; }
            set { m_strSensitivity = value; }
        }

        /// <summary>
        /// Starts at 1. SetMessageTableFields stores the L26 value plus one, so a stored 0 becomes
        /// 1 and a stored 2 becomes 3; the result goes to the Importance column as text.
        /// </summary>
        int m_iImportance;
        public int Importance
        {
            get { return m_iImportance; }
            set { m_iImportance = value; }
        }

        /// <summary>
        /// Overwritten by each of L8076, L80cb, L8120 and L8146 in that order, so the last of these
        /// columns with a parsable value wins.
        /// </summary>
        int m_iFlagStatus;
        //http://msdn.microsoft.com/en-us/library/ee202455(v=exchg.80).aspx
        public int FlagStatus
        {
            get { return m_iFlagStatus; }
            set { m_iFlagStatus = value; }
        }

        /// <summary>
        /// Set to false only when the Le07 value equals the string "2" under object equality; any
        /// other non-null value, including a number that is not a string, sets true. Stays false
        /// when the column is missing or holds a null.
        /// </summary>
        bool m_boolReadUnread;
        public bool boolReadUnread
        {
            get { return m_boolReadUnread; }
            internal set { m_boolReadUnread = value; }
        }

        /// <summary>
        /// Raw body bytes from N1013. While this is non-null the S1000, N827b and N1009 body
        /// columns are all skipped, so it takes precedence over every other body source.
        /// </summary>
        internal byte[] m_btMessageBody;
        public byte[] bytArrMessageBody
        {
            get { return m_btMessageBody; }
            internal set { m_btMessageBody = value; }
        }

        /// <summary>
        /// Body text from S1000, N827b or the EML's HTML part; on the EML path it is wrapped so it
        /// contains both &lt;html&gt; and &lt;/html&gt;.
        /// </summary>
        internal string m_strMessageBody;
        public string MessageBody
        {
            get { return m_strMessageBody; }
            internal set { m_strMessageBody = value; }
        }

        /// <summary>
        /// The N67b3 loop writes this field directly and can leave null slots where an attachment
        /// could not be read, while the EML path fills every slot with a new EdbAttachment.
        /// </summary>
        internal EdbAttachment[] objAttachment;
        public EdbAttachment[] Attachments
        {
            get { return objAttachment; }
            internal set { objAttachment = value;}
        }
        #endregion Public members

        #region Methods

        /// <summary>
        /// Sets the string fields that later code compares with "" or concatenates to, plus the
        /// defaults -1 for code page and 1 for importance; all other fields stay null, false, zero
        /// or MinValue until a fill method runs.
        /// </summary>
        public EdbMessage(EdbEngine.ApplicationVariables p_appVariables)
        {
            f_boolReturn = true;

            try
            {
                m_appVariables = p_appVariables;
                strSubject = "";
                strSenderDisplayName = "";
                strFolderId = "";
                strMessageIndexId = "";
                InternetCodePageID = -1;
                Importance = 1;
                IsPartial = false;
            }
            catch (Exception f_Ex)
            {
                
            }
        }

        /// <summary>
        /// Copies Date and MessageID from a view table row. Both lookups share one try, so a row
        /// without a Date column throws before MessageID is read and the method silently does
        /// nothing.
        /// </summary>
        internal void SetPropertiesFromViewTable(DataRow p_dtRow)
        {
            try
            {
                if (p_dtRow != null)
                {
                    // A year below 1950 means SentOn was not filled from a FILETIME column yet, so
                    // only then is the text Date parsed; a date already set is kept.
                    if(this.SentOn.Year < 1950)
                    {
                        if (p_dtRow["Date"] != DBNull.Value)
                        {
                            // DateTime.Parse uses the current culture, so the Date text must match
                            // it; a parse failure ends the method before MessageID is read.
                            this.SentOn = DateTime.Parse(p_dtRow["Date"].ToString());
                        }
                    }
                    // A DBNull value is not null, so it passes this test and yields an empty
                    // string, overwriting any MessageID set before.
                    if (p_dtRow["MessageID"] != null)
                    {
                        this.strMessageID = p_dtRow["MessageID"].ToString();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only the C4 column is used, copied into strSubject so a contact's full name shows as its
        /// subject; C3 is matched and ignored, and all other keys fall to default. Each key has its
        /// own try, so an empty value list, where arr[0] throws, is logged and the next key
        /// continues; the method returns true unless the enumeration itself fails.
        /// </summary>
        internal bool SetContactFields_2013(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            bool f_boolret = false;
            ArrayList arr = null;
            try
            {
                foreach (string str in p_dictColVal.Keys)
                {
                    arr = p_dictColVal[str];
                    try
                    {
                        if (arr != null && arr[0] != null)
                        {
                            switch (str)
                            {
                                case "C3"://First names	Names										
                                    break;
                                case "C4"://full name
                                    this.strSubject = arr[0].ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }
                f_boolret = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolret;
        }
        /// <summary>
        /// Reads the three 2013 index columns by name instead of iterating keys. An exception in
        /// any step, such as a MessageDocumentId beyond the Int32 range, skips the remaining
        /// columns and returns false.
        /// </summary>
        internal bool SetFields_2013(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            bool f_boolret = false;
            ArrayList arr = null;
            try
            {
                if (p_dictColVal.ContainsKey("MessageDocumentId"))
                {
                    arr = p_dictColVal["MessageDocumentId"];
                    if (arr != null && arr[0] != null)
                    {
                        // Values containing M and the value "0" are skipped. Otherwise the decimal
                        // text is formatted as upper-case hex before GetEdb2013RecordIndex: 255
                        // becomes "FF" and 4096 becomes "1000".
                        if (!arr[0].ToString().Contains("M") && arr[0].ToString() != "0")
                            this.strLocalPageKey = EdbHelper.GetEdb2013RecordIndex(Convert.ToInt32(arr[0].ToString()).ToString("X"), false);
                    }
                }
                if (p_dictColVal.ContainsKey("FolderId"))
                {
                    arr = p_dictColVal["FolderId"];
                    if (arr != null && arr[0] != null)
                    {
                        this.strFolderId = arr[0].ToString();
                    }
                }
                if (p_dictColVal.ContainsKey("MessageId"))
                {
                    arr = p_dictColVal["MessageId"];
                    if (arr != null && arr[0] != null)
                    {
                        this.strMessageIndexId = arr[0].ToString();
                    }
                }
                f_boolret = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolret;
        }

        /// <summary>
        /// Copies header columns by iterating every key and dispatching on its name; keys not
        /// listed are ignored. Each key runs in its own try, so one bad value only loses that
        /// field. After the loop SentOn falls back to ReceivedTime when its year is out of range,
        /// which only helps if T6709 was in the same dictionary. Returns false only if enumerating
        /// the dictionary throws.
        /// </summary>
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            bool f_boolret = false;
            try
            {
                ArrayList arr = null;
                foreach (string str in p_dictColVal.Keys)
                {
                    try
                    {
                        arr = p_dictColVal[str];
                        // arr[0] throws on an empty list; the per-key catch logs it and moves on
                        // to the next key.
                        if (arr != null && arr[0] != null)
                        {
                            switch (str)
                            {
                                case "L3fde"://InternetCodePage
                                    // int.Parse on text that is not a plain integer throws and
                                    // leaves InternetCodePageID at -1, which later makes N827b
                                    // decode as UTF-8.
                                    this.InternetCodePageID = int.Parse(arr[0].ToString());
                                    break;
                                case "S1a"://Message class
                                    this.strType = arr[0].ToString();
                                    break;
                                case "S42"://Sender Display Name
                                    this.strSenderDisplayName = arr[0].ToString();
                                    break;
                                case "S4031"://Sender Email Address
                                    this.strSenderEmail = arr[0].ToString();
                                    break;
                                case "S1035":/*Internet Message ID*/
                                    // In format 20 the value is cast straight to Int32, so it must
                                    // be a boxed int; a value of another type throws and leaves
                                    // strMessageID unchanged. The hex text of the number, such as
                                    // "1A" for 26, is what GetEdb2013RecordIndex receives.
                                    if (m_appVariables.m_formatVersion == 20)
                                    {
                                            this.strMessageID = EdbHelper.GetEdb2013RecordIndex(((Int32)arr[0]).ToString("X"), false);
                                    }
                                    else
                                    {
                                        this.strMessageID = arr[0].ToString();
                                    }
                                    break;
                                // Se1d is appended and C8 or S3d prepended, so the result is the
                                // same in either key order: with C8 "RE: " and Se1d "Hello", Se1d
                                // first gives "Hello" then "RE: Hello", and C8 first gives "RE: "
                                // then "RE: Hello".
                                case "Se1d":/*Subject*/
                                    strSubject += arr[0].ToString();
                                    break;
                                
                                // Skipped when any element of the list is null, not only the
                                // first.
                                case "Le07"://READ UNREAD FLAG
                                    if (arr.Contains(null))
                                        break;
                                    if (arr[0].Equals("2"))
                                    {
                                        this.boolReadUnread = false;
                                    }
                                    else
                                    {
                                        this.boolReadUnread = true;
                                    }
                                    break;
                                // Like Le07, skipped when any element is null;
                                // SetMessageTableFields may later overwrite FlagRequest from S8027
                                // or S802a.
                                case "S8027":
                                    //https://msdn.microsoft.com/en-us/library/ee180823(v=exchg.80).aspx
                                    if (arr.Contains(null))
                                        break;
                                    this.FlagRequest = arr[0].ToString();
                                    break;
                                // Only source of strFolderId in this method; a missing Q6748
                                // leaves the "" default, which still serves as a hash key in
                                // AddItemToGlobalHash.
                                case "Q6748": //FolderId
                                    this.strFolderId = arr[0].ToString();
                                    break;
                                case "C23":
                                case "C24":
                                case "N67b0":
                                    // Format 20 applies the same filter and decimal-to-hex
                                    // conversion as MessageDocumentId in SetFields_2013, while
                                    // other formats keep the text. Whichever of C23, C24 and N67b0
                                    // is enumerated last and passes the filter sets the id.
                                    if (this.m_appVariables.m_formatVersion == 20)
                                    {
                                        if (!arr[0].ToString().Contains("M") && arr[0].ToString() != "0")
                                            this.strMessageIndexId = EdbHelper.GetEdb2013RecordIndex(Convert.ToInt32(arr[0].ToString()).ToString("X"), false);
                                    }
                                    else
                                    {
                                        //Id
                                        this.strMessageIndexId = arr[0].ToString();
                                    }
                                    break;
                                case "C12":
                                case "Be1b":
                                    if (arr[0].ToString() == "true")
                                        this.boolHasAttachment = true;
                                    else
                                        this.boolHasAttachment = false;
                                    break;
                                //https://gallery.technet.microsoft.com/office/Exchange-16-Database-Schema-2d335b02
                                case "T6709"://Original Delivery Time
                                    try
                                    {
                                        string strDate = arr[0].ToString();
                                        this.ReceivedTime = DateTime.FromFileTime(long.Parse(strDate));
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    break;
                                // T39 and Te06 both write SentOn, so the one enumerated last wins;
                                // SetMessageTableFields later overwrites SentOn again from T836e
                                // when that column is present.
                                case "T39":
                                    try
                                    {
                                        string strDate = arr[0].ToString();
                                        this.SentOn = DateTime.FromFileTime(long.Parse(strDate));
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    break;
                                case "Te06"://Original Sent Time
                                    try
                                    {
                                        string strDate = arr[0].ToString();
                                        this.SentOn = DateTime.FromFileTime(long.Parse(strDate));
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    break;
                                // Prepending keeps this prefix ahead of any Se1d text that was
                                // appended earlier.
                                case "C8":
                                case "S3d":
                                    strSubject = arr[0].ToString() + strSubject;
                                    break;
                                // Le08 and C17 both set Size, so the one enumerated last wins.
                                case "Le08":
                                case "C17":
                                    if (arr[0] != null)
                                        this.Size = arr[0].ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message);
                        m_objLogFile.Error(ex.StackTrace);
                    }
                }

                // Fallback for dates that are missing or outside 1900 to 2030: an unset SentOn has
                // year 1 and takes ReceivedTime, which may itself still be MinValue. A sent year
                // of 2031 is replaced as well.
                int intyear;
                try
                {
                    intyear = int.Parse(this.SentOn.Year.ToString());
                    if (intyear < 1900 || intyear > 2030)
                    {
                        this.SentOn = this.ReceivedTime;
                    }
                }
                catch (Exception ex)
                {

                }
                f_boolret = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolret;
        }

        #region Conversion From Table to Object

        /// <summary>
        /// Parses raw EML bytes into this object: CreateEml writes them to a new temporary file,
        /// Chilkat.Email.LoadEml reads it back, and attachments, recipients, sender, date, subject
        /// and both bodies are copied across. On a successful load the temporary file is deleted
        /// but its path is still returned; on a failed load the file stays and nothing is copied.
        /// Exceptions are logged and the path is returned as far as it was set.
        /// </summary>
        private string ConvertEmlToEdbMsgObj(object p_objEmldata)
        {
            string f_strEmlPath = null;
            int cnt = 0;
            int intTotal = 0;

            try
            {
                f_strEmlPath = CreateEml(p_objEmldata, true);
                Chilkat.Email f_objChkatMail = new Chilkat.Email();
                bool f_boolRet = f_objChkatMail.LoadEml(f_strEmlPath);
                if (f_boolRet)
                {
                    // Each attachment keeps its file name, data and content id; the array is only
                    // replaced when the mail has at least one attachment, otherwise any earlier
                    // array stays.
                    intTotal = f_objChkatMail.NumAttachments;
                    if (intTotal > 0)
                    {
                        this.Attachments = new EdbAttachment[intTotal];
                        for (cnt = 0; cnt < intTotal; cnt++)
                        {
                            this.Attachments[cnt] = new EdbAttachment(m_appVariables);
                            this.Attachments[cnt].m_strAttachmentFileName = f_objChkatMail.GetAttachmentFilename(cnt);
                            this.Attachments[cnt].m_btAttachmentData = f_objChkatMail.GetAttachmentData(cnt);
                            this.Attachments[cnt].m_strContentId = f_objChkatMail.GetAttachmentContentID(cnt);
                        }
                    }
                    // Recipient entries carry only the address from GetBcc, GetCC and GetTo, with
                    // no display name; as with attachments, a count of zero leaves the earlier
                    // array.
                    intTotal = f_objChkatMail.NumBcc;
                    if (intTotal > 0)
                    {
                        this.BCC = new EdbRecipient[intTotal];
                        for (cnt = 0; cnt < intTotal; cnt++)
                        {
                            this.BCC[cnt] = new EdbRecipient();
                            this.BCC[cnt].strEmail = f_objChkatMail.GetBcc(cnt);
                        }
                    }
                    intTotal = f_objChkatMail.NumCC;
                    if (intTotal > 0)
                    {
                        this.CC = new EdbRecipient[intTotal];
                        for (cnt = 0; cnt < intTotal; cnt++)
                        {
                            this.CC[cnt] = new EdbRecipient();
                            this.CC[cnt].strEmail = f_objChkatMail.GetCC(cnt);
                        }
                    }
                    intTotal = f_objChkatMail.NumTo;
                    if (intTotal > 0)
                    {
                        this.To = new EdbRecipient[intTotal];
                        for (cnt = 0; cnt < intTotal; cnt++)
                        {
                            this.To[cnt] = new EdbRecipient();
                            this.To[cnt].strEmail = f_objChkatMail.GetTo(cnt);
                        }
                    }

                    // From is rebuilt only when the From header is non-empty; strSenderEmail and
                    // From.strEmail receive the same address.
                    if (!String.IsNullOrEmpty(f_objChkatMail.From))
                    {
                        this.From = new EdbRecipient();
                        this.strSenderEmail = this.From.strEmail = f_objChkatMail.FromAddress;
                        this.From.strName = f_objChkatMail.FromName;
                    }

                    // SentOn takes the parsed date only when raw bytes were given; with null data
                    // CreateEml writes an empty file and SentOn keeps its earlier value.
                    if (p_objEmldata != null)
                    {
                        this.SentOn = f_objChkatMail.EmailDate;
                    }

                    // The parsed subject replaces any subject found earlier by SetFields.
                    this.strSubject = f_objChkatMail.Subject;
                    
                    // The plain-text part goes into RTFBody, so on this path that property holds
                    // plain text rather than RTF.
                    if (f_objChkatMail.HasPlainTextBody())
                    {
                        this.RTFBody = f_objChkatMail.GetPlainTextBody();
                    }
                    // The tag tests are case-sensitive substring checks: "<p>Hi</p>" becomes
                    // "<html><p>Hi</p></html>", while a body that only holds "<HTML>" still gets a
                    // lower-case <html> added in front.
                    if (f_objChkatMail.HasHtmlBody())
                    {
                        this.MessageBody = f_objChkatMail.GetHtmlBody();
                        if (this.MessageBody != null)
                        {
                            if (!this.MessageBody.Contains("<html>"))
                            {
                                this.MessageBody = "<html>" + this.MessageBody;
                            }
                            if (!this.MessageBody.Contains("</html>"))
                            {
                                this.MessageBody = this.MessageBody + "</html>";
                            }
                        }
                    }

                    // Removes the temporary file once every value is copied out; it sits inside
                    // the success branch, so a file Chilkat could not load is left on disk.
                    if (File.Exists(f_strEmlPath))
                    {
                        File.Delete(f_strEmlPath);
                    }
                    
                    
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_strEmlPath;
        }

        /// <summary>
        /// Non-2013 counterpart of SetMessageTableFields_2013. When F6659 has a value the whole
        /// message comes from the EML in the stream file and p_strEmlPath receives the temporary
        /// path; otherwise each column is read in turn in its own try and p_strEmlPath stays "".
        /// S7d is read in both cases. Returns false for a null dictionary or an exception outside
        /// the inner tries; a true result does not mean any field was found.
        /// </summary>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, out string p_strEmlPath)
        {
            bool f_boolRet = false;
            string f_strDataFeald = "";
            p_strEmlPath = "";
            ASCIIEncoding ascii = new ASCIIEncoding();
            UnicodeEncoding f_objUTF16 = new UnicodeEncoding();
            ArrayList f_alsTemp = null;

            EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");
            if (p_dictColVal == null)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields()");
                return false;
            }
            try
            {
                #region Obtain Eml
                // F6659 is normalised to hex text: a byte array {0x0A, 0xFF} becomes "0AFF"
                // through BitConverter.ToString with the dashes removed, and any other value is
                // used as its ToString text.
                if (p_dictColVal.ContainsKey("F6659"))
                {
                    f_alsTemp = p_dictColVal["F6659"];
                    if (f_alsTemp != null && f_alsTemp[0] != null)
                    {
                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            f_strDataFeald = BitConverter.ToString((byte[])f_alsTemp[0]).Replace("-", "");
                        }
                        else
                        {
                            f_strDataFeald = f_alsTemp[0].ToString();
                        }
                    }
                }
                // A non-empty F6659 selects the stream path: F6659.Init parses the hex text,
                // Stm.ExtractEml reads the EML bytes from the file at strStmPath, and
                // ConvertEmlToEdbMsgObj copies them into this object. None of the body, flag,
                // attachment or recipient columns are read on this path.
                if (f_strDataFeald != "")
                {//SP1
                    F6659 area = new F6659();
                    area.Init(f_strDataFeald);
                    byte[] f_arrEmlObj = null;
                    p_dictColVal.TryGetValue("T836e", out f_alsTemp);
                    
                    Stm.ExtractEml(ref area, out f_arrEmlObj, m_appVariables.strStmPath);
                    p_strEmlPath = ConvertEmlToEdbMsgObj(f_arrEmlObj);
                        
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Message In Stm!!!");
                }
                else
                {
                    String f_strTemp = "";
                    try
                    {
                        // N1013 is the first body source, and hex text is turned into bytes; a
                        // failure here is ignored and the next sources are tried.
                        if (p_dictColVal.TryGetValue("N1013", out f_alsTemp))
                        {
                            if (f_alsTemp[0] != null)
                            {
                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    this.bytArrMessageBody = (byte[])f_alsTemp[0];
                                }
                                else
                                {
                                    this.bytArrMessageBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #region S1000 = ASCII HTML BODY
                    try
                    {
                        // S1000 is read only when N1013 gave no bytes; the whole body text is also
                        // written to the info log.
                        if (this.m_btMessageBody == null)
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.ContainsKey("S1000"))
                            {
                                f_alsTemp = p_dictColVal["S1000"];
                                if (f_alsTemp[0] != null)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Ascii Html");
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(f_alsTemp[0].ToString());
                                    this.MessageBody = f_alsTemp[0].ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion S1000 = ASCII HTML BODY
                    #region N827b = HTML BODY
                    try
                    {
                        // N827b is the third body source, used only when neither N1013 nor S1000
                        // produced one. Its bytes are decoded with InternetCodePageID, so
                        // SetFields must run first for L3fde to apply; otherwise UTF-8 is used.
                        // With a code page of 1252, for example, the bytes decode as Windows-1252.
                        // An unknown code page throws and leaves MessageBody empty.
                        if (this.m_btMessageBody == null && String.IsNullOrEmpty(this.MessageBody))
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.TryGetValue("N827b", out f_alsTemp))
                            {
                                if (f_alsTemp[0] != null)
                                {
                                    try
                                    {
                                        byte[] arrNativeBody = null;

                                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            arrNativeBody = (byte[])f_alsTemp[0];
                                        }
                                        else
                                        {
                                            arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                        }
                                        if (arrNativeBody != null)
                                        {
                                            string strConvData = (this.InternetCodePageID > 0 ? Encoding.GetEncoding(this.InternetCodePageID) : Encoding.UTF8).GetString(arrNativeBody);

                                            this.MessageBody = strConvData;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N827b = HTML BODY

                    #region N1009 = RTF BODY
                    try
                    {
                        // N1009 is the last body source: the compressed RTF is decoded by this
                        // class's LzfuDecoderVersion2 into RTFBody, while MessageBody stays empty,
                        // so such items carry only RTF.
                        if (this.m_btMessageBody == null && String.IsNullOrEmpty(this.MessageBody))
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.TryGetValue("N1009", out f_alsTemp))
                            {
                                if (f_alsTemp[0] != null)
                                {
                                    string f_strBody = "";
                                    try
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("RTF");

                                        byte[] arrNativeBody = null;

                                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            arrNativeBody = (byte[])f_alsTemp[0];
                                        }
                                        else
                                        {
                                            arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                        }


                                        if (LzfuDecoderVersion2(arrNativeBody, out f_strBody))
                                        {
                                            this.RTFBody = f_strBody;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N1009 = RTF BODY
                    try
                    {
                        // S70 only fills a subject that SetFields left empty; the subject found is
                        // logged at error level.
                        if (p_dictColVal.ContainsKey("S70"))
                        {
                            f_alsTemp = p_dictColVal["S70"];
                            if (f_alsTemp[0] != null && this.strSubject == "")
                            {
                                f_strTemp = f_alsTemp[0].ToString();
                                this.strSubject = f_strTemp;
                                
                                EdbEngine.ObjectHolder.m_objLogFile.Error("subject : " + this.strSubject);

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        //16	Importance	32-bit integer			0.normal, 1.low and 2.high importance
                        //Show level of Importance. values:    1 - Not Important/Low   2 - Normal   3 - High/Urgent



                        ArrayList al;
                        // A missing L26 keeps the default 1, and a null element throws on ToString
                        // and is ignored. The parsed value is incremented: 0 gives 1, 1 gives 2, 2
                        // gives 3.
                        if (p_dictColVal.TryGetValue("L26", out al))
                        {
                            string strImportance = al[0].ToString();
                            if (strImportance != null && strImportance != "")
                            {
                                this.Importance = int.Parse(strImportance);
                                this.Importance = this.Importance + 1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #region Flags
                    //L26  L8076  L80cb  L8120  L8146 *
                    //http://msdn.microsoft.com/en-us/library/ee202455(v=exchg.80).aspx
                    //http://msdn.microsoft.com/en-us/library/ee180823(v=exchg.80).aspx
                    try
                    {
                        // The four flag columns are read in the order L8076, L80cb, L8120, L8146,
                        // each overwriting FlagStatus, so with L8076 = 1 and L8146 = 2 the result
                        // is 2. A value that fails Int32.Parse leaves the previous one.
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8076", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L80cb", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8120", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8146", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        // S8027 then S802a set FlagRequest, so a non-empty S802a wins; both
                        // replace any S8027 value SetFields stored.
                        ArrayList al; string strFlagRequest = "";
                        if (p_dictColVal.TryGetValue("S8027", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagRequest = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagRequest))
                                {
                                    FlagRequest = strFlagRequest;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagRequest = "";
                        if (p_dictColVal.TryGetValue("S802a", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagRequest = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagRequest))
                                {
                                    FlagRequest = strFlagRequest;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion
                    #region N67b3 ATTACHMENT
                    try
                    {
                        // N67b3 lists the attachment ids as text; EdbAttachment.GetAttachmentIds
                        // splits it and each id is loaded with EdbAttachment.GetAttachment. The
                        // array is sized to the id count before loading, so a failed load leaves a
                        // null slot, and an exception part way through leaves the remaining slots
                        // null as well.
                        if (p_dictColVal.ContainsKey("N67b3"))
                        {
                            f_alsTemp = p_dictColVal["N67b3"];
                            if (f_alsTemp[0] != null)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("N67b3 attachments");
                                string f_strAttachment4 = f_alsTemp[0].ToString();

                                #region GET ATTACHMENT...............................
                                string[] strAttachmentIds = null;
                                if (EdbAttachment.GetAttachmentIds(f_strAttachment4, out strAttachmentIds))
                                {
                                    if (strAttachmentIds != null)
                                    {
                                        objAttachment = new EdbAttachment[strAttachmentIds.Length];
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment cnt " + strAttachmentIds.Length);
                                        for (int intAtt = 0; intAtt < strAttachmentIds.Length; intAtt++)
                                        {
                                            EdbAttachment objAttach = null;
                                            // For the Msg table the literal table name "1-23" is
                                            // passed to GetAttachment; any other table name is
                                            // passed on as given.
                                            if (p_strTableName == "Msg")
                                            {
                                                EdbAttachment.GetAttachment(strAttachmentIds[intAtt], this.IsPartial, "1-23", out objAttach);
                                            }
                                            else
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("get attachments " + p_strTableName);
                                                EdbAttachment.GetAttachment(strAttachmentIds[intAtt], this.IsPartial, p_strTableName, out objAttach);
                                            }
                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Iteration");
                                            if (objAttach == null)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                            }
                                            objAttachment[intAtt] = objAttach;
                                        }
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Return from attachment");
                                    }
                                }
                                #endregion GET ATTACHMENT
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N67b3 ATTACHMENT
                    #region T836e SET SENT DATE
                    // T836e overrides any SentOn from SetFields. It is read as FILETIME text; a
                    // year that starts with 8 is only logged and the value is kept, and a parse
                    // failure logs the message together with the unchanged SentOn.
                    if (p_dictColVal.TryGetValue("T836e", out f_alsTemp))
                    {//T836e - Original Sent Time
                        //T845f - Client Submit Time
                        try
                        {
                            string strDate = f_alsTemp[0].ToString();
                            this.SentOn = DateTime.FromFileTime(long.Parse(strDate));
                            if (this.SentOn.Year.ToString().StartsWith("8"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("wrong date");
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("date");
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Sent on " + this.SentOn.ToString());
                        }
                    }
                    #endregion T836e SET SENT DATE

                    // N67b4 holds the recipient list, normalised to hex text the same way as
                    // F6659. Empty text or text starting with "0000" is skipped; otherwise
                    // EdbRecipient.GetRecepients fills the To, CC and BCC backing fields through
                    // ref, without going through the property setters.
                    if (p_dictColVal.ContainsKey("N67b4"))
                    {
                        try
                        {
                            f_alsTemp = null;
                            f_alsTemp = p_dictColVal["N67b4"];
                            if (f_alsTemp[0] != null)
                            {
                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    f_strTemp = BitConverter.ToString((byte[])f_alsTemp[0]).Replace("-", "");
                                }
                                else
                                {
                                    f_strTemp = f_alsTemp[0].ToString();
                                }
                                if (!f_strTemp.StartsWith("0000") && f_strTemp != "")
                                {
                                    EdbRecipient.GetRecepients(f_strTemp, ref m_objTo, ref m_objCC, ref m_objBCC);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    try
                    {
                        // Any display name already on From is captured first so it can be put back
                        // after the N67b6 decode.
                        string f_strDisplayName = "";
                        if (From != null)
                        {
                            f_strDisplayName = From.strName;
                            string f_strEmail = From.strEmail;
                        }

                        // N67b6 bytes are decoded by N67b6.GetFromValueWithCodePage with the L3fde
                        // code page, or with -1 when that column is missing or null.
                        if (p_dictColVal.ContainsKey("N67b6"))
                        {
                            f_alsTemp = null;
                            f_alsTemp = p_dictColVal["N67b6"];
                            if (f_alsTemp[0] != null)
                            {
                                EdbRecipient objrep = null;
                                ArrayList alsCodePage = null;
                                int intCodepage = -1;

                                byte[] arrNativeBody = null;

                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    arrNativeBody = (byte[])f_alsTemp[0];
                                }
                                else
                                {
                                    arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                }

                                p_dictColVal.TryGetValue("L3fde", out alsCodePage);
                                if (alsCodePage != null)
                                {
                                    if (alsCodePage[0] != null)
                                    {
                                        // An L3fde value that is not an integer throws here and
                                        // skips the whole sender step.
                                        intCodepage = int.Parse(alsCodePage[0].ToString());
                                    }
                                }

                                if (N67b6.GetFromValueWithCodePage(arrNativeBody, out objrep, intCodepage))
                                {
                                    if (this.From == null)
                                    {
                                        this.From = new EdbRecipient();
                                    }
                                    // strName is set to the decoded address when there is one and
                                    // to the decoded name otherwise, then put back to the earlier
                                    // display name if that was non-empty and different. With an
                                    // earlier name "Ann", strName ends as "Ann" and strEmail holds
                                    // the decoded address.
                                    if (objrep.strEmail != "")
                                    {
                                        this.From.strName = objrep.strEmail;
                                    }
                                    else
                                    {
                                        this.From.strName = objrep.strName;
                                    }
                                    this.From.strEmail = objrep.strEmail;
                                    if (f_strDisplayName != "" && f_strDisplayName != this.From.strName)
                                    {
                                        this.From.strName = f_strDisplayName;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        
                    }
                }
                #endregion Obtain Eml

                try
                {
                    // S7d is read on both the stream and the column path, so the transport header
                    // is kept even when the rest came from the EML.
                    if (p_dictColVal.ContainsKey("S7d"))
                    {
                        f_alsTemp = null;
                        f_alsTemp = p_dictColVal["S7d"];
                        if (f_alsTemp[0] != null)
                        {
                            this.strTransportHeader = f_alsTemp[0].ToString();
                        }
                    }
                }
                catch
                {

                }
                // Reached whenever the outer block did not throw, even if every column step failed
                // silently.
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolRet;
        }

        /*
         * Start of Converting To EML File Logic
         */

        private string ConvertEdbMsgToEML(string p_strEmlPath)
        {
            // Writes this object back out as an EML: EdbHelper.GenerateEmlPath supplies a new
            // temporary path and ChilkatManager.CreateEml fills it. The new path is returned only
            // when both succeed; otherwise the caller's path comes back unchanged.
            string f_strTempPath = EdbHelper.GenerateEmlPath();
            
            if (f_strTempPath != "" && ChilkatManager.CreateEml(f_strTempPath , this))
            {
                p_strEmlPath = f_strTempPath;
            }
            return p_strEmlPath;
        }        

        /*
         * END of Converting To EML File Logic
         */

        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, out string p_strEmlPath)
        {
            // Same flow and column order as SetMessageTableFields, with two differences:
            // NativeBody is decoded first through EdbHelper.LzfuDecoderVersion2 and kept only when
            // the text contains \rtf, and N827b is decoded as ASCII instead of with the item's
            // code page. A NativeBody that is not a byte array fails the cast, lands in the outer
            // catch and makes the method return false before any other column is read.
            bool f_boolRet = false;
            string f_strDataFeald = "";
            p_strEmlPath = "";
            ASCIIEncoding ascii = new ASCIIEncoding();
            UnicodeEncoding f_objUTF16 = new UnicodeEncoding();
            ArrayList f_alsTemp = null;

            EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");
            if (p_dictColVal == null)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields_2013()");
                return false;
            }
            try
            {
                if (p_dictColVal.ContainsKey("NativeBody"))
                {
                    f_alsTemp = null;
                    f_alsTemp = p_dictColVal["NativeBody"];
                    if (f_alsTemp[0] != null)
                    {
                        string f_strBody = "";
                        EdbHelper.LzfuDecoderVersion2((byte[])f_alsTemp[0], out f_strBody);

                        // The RTF from NativeBody does not count as a body for the later guards,
                        // which check only the raw bytes and MessageBody, so N1009 can still
                        // replace it.
                        if (f_strBody != null && f_strBody.Contains(@"\rtf"))
                        {
                            this.RTFBody = f_strBody;
                        }
                    }
                }

                #region Obtain Eml
                if (p_dictColVal.ContainsKey("F6659"))
                {
                    f_alsTemp = p_dictColVal["F6659"];
                    if (f_alsTemp != null && f_alsTemp[0] != null)
                    {
                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            f_strDataFeald = BitConverter.ToString((byte[])f_alsTemp[0]).Replace("-", "");
                        }
                        else
                        {
                            f_strDataFeald = f_alsTemp[0].ToString();
                        }
                    }
                }
                // The stream path works exactly as in SetMessageTableFields; the NativeBody RTF
                // set above stays unless the EML has a plain-text part.
                if (f_strDataFeald != "")
                {//SP1
                    F6659 area = new F6659();
                    area.Init(f_strDataFeald);
                    byte[] f_arrEmlObj = null;
                    p_dictColVal.TryGetValue("T836e", out f_alsTemp);

                    Stm.ExtractEml(ref area, out f_arrEmlObj, m_appVariables.strStmPath);
                    p_strEmlPath = ConvertEmlToEdbMsgObj(f_arrEmlObj);

                    EdbEngine.ObjectHolder.m_objLogFile.Info("Message In Stm!!!");
                }
                else
                {
                    String f_strTemp = "";
                    try
                    {
                        if (p_dictColVal.TryGetValue("N1013", out f_alsTemp))
                        {
                            if (f_alsTemp[0] != null)
                            {
                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    this.bytArrMessageBody = (byte[])f_alsTemp[0];
                                }
                                else
                                {
                                    this.bytArrMessageBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #region S1000 = ASCII HTML BODY
                    try
                    {
                        if (this.m_btMessageBody == null)
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.ContainsKey("S1000"))
                            {
                                f_alsTemp = p_dictColVal["S1000"];
                                if (f_alsTemp[0] != null)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Ascii Html");
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(f_alsTemp[0].ToString());
                                    this.MessageBody = f_alsTemp[0].ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion S1000 = ASCII HTML BODY
                    #region N827b = HTML BODY
                    try
                    {
                        if (this.m_btMessageBody == null && String.IsNullOrEmpty(this.MessageBody))
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.TryGetValue("N827b", out f_alsTemp))
                            {
                                if (f_alsTemp[0] != null)
                                {
                                    try
                                    {
                                        byte[] arrNativeBody = null;
                                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            arrNativeBody = (byte[])f_alsTemp[0];
                                        }
                                        else
                                        {
                                            arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                        }
                                        if (arrNativeBody != null)
                                        {
                                            // ASCIIEncoding maps every byte above 0x7F to '?', so
                                            // non-ASCII characters in N827b are lost on this path.
                                            string strConvData = ascii.GetString(arrNativeBody);

                                            this.MessageBody = strConvData;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N827b = HTML BODY

                    #region N1009 = RTF BODY SOURCE
                    try
                    {
                        if (this.m_btMessageBody == null && String.IsNullOrEmpty(this.MessageBody))
                        {
                            f_alsTemp = null;
                            if (p_dictColVal.TryGetValue("N1009", out f_alsTemp))
                            {
                                if (f_alsTemp[0] != null)
                                {
                                    string f_strBody = "";
                                    try
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("RTF");

                                        byte[] arrNativeBody = null;

                                        if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            arrNativeBody = (byte[])f_alsTemp[0];
                                        }
                                        else
                                        {
                                            arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                        }


                                        // Uses this class's own LzfuDecoderVersion2, while
                                        // NativeBody at the start goes through the EdbHelper
                                        // decoder.
                                        if (LzfuDecoderVersion2(arrNativeBody, out f_strBody))
                                        {
                                            this.RTFBody = f_strBody;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N1009 = RTF BODY SOURCE
                    try
                    {
                        if (p_dictColVal.ContainsKey("S70"))
                        {
                            f_alsTemp = p_dictColVal["S70"];
                            if (f_alsTemp[0] != null && this.strSubject == "")
                            {
                                f_strTemp = f_alsTemp[0].ToString();
                                this.strSubject = f_strTemp;

                                EdbEngine.ObjectHolder.m_objLogFile.Error("subject : " + this.strSubject);

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        //16	Importance	32-bit integer			0.normal, 1.low and 2.high importance
                        //Show level of Importance. values:    1 - Not Important/Low   2 - Normal   3 - High/Urgent

                        ArrayList al;
                        if (p_dictColVal.TryGetValue("L26", out al))
                        {
                            string strImportance = al[0].ToString();
                            if (strImportance != null && strImportance != "")
                            {
                                this.Importance = int.Parse(strImportance);
                                this.Importance = this.Importance + 1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #region Flags
                    //L26  L8076  L80cb  L8120  L8146 *
                    //http://msdn.microsoft.com/en-us/library/ee202455(v=exchg.80).aspx
                    //http://msdn.microsoft.com/en-us/library/ee180823(v=exchg.80).aspx
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8076", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L80cb", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8120", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagSet = "";
                        if (p_dictColVal.TryGetValue("L8146", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagSet = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagSet))
                                {
                                    FlagStatus = Int32.Parse(strFlagSet);//34080256
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagRequest = "";
                        if (p_dictColVal.TryGetValue("S8027", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagRequest = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagRequest))
                                {
                                    FlagRequest = strFlagRequest;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        ArrayList al; string strFlagRequest = "";
                        if (p_dictColVal.TryGetValue("S802a", out al))
                        {
                            if (al[0] != null)
                            {
                                strFlagRequest = al[0].ToString();
                                if (!String.IsNullOrEmpty(strFlagRequest))
                                {
                                    FlagRequest = strFlagRequest;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion
                    #region N67b3 ATTACHMENT
                    try
                    {
                        if (p_dictColVal.ContainsKey("N67b3"))
                        {
                            f_alsTemp = p_dictColVal["N67b3"];
                            if (f_alsTemp[0] != null)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("N67b3 attachments");
                                string f_strAttachment4 = f_alsTemp[0].ToString();

                                #region GET ATTACHMENT...............................
                                string[] strAttachmentIds = null;
                                if (EdbAttachment.GetAttachmentIds(f_strAttachment4, out strAttachmentIds))
                                {
                                    if (strAttachmentIds != null)
                                    {
                                        objAttachment = new EdbAttachment[strAttachmentIds.Length];
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment cnt " + strAttachmentIds.Length);
                                        for (int intAtt = 0; intAtt < strAttachmentIds.Length; intAtt++)
                                        {
                                            EdbAttachment objAttach = null;
                                            if (p_strTableName == "Msg")
                                            {
                                                EdbAttachment.GetAttachment(strAttachmentIds[intAtt], this.IsPartial, "1-23", out objAttach);
                                            }
                                            else
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("get attachments " + p_strTableName);
                                                EdbAttachment.GetAttachment(strAttachmentIds[intAtt], this.IsPartial, p_strTableName, out objAttach);
                                            }
                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Iteration");
                                            if (objAttach == null)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                            }
                                            objAttachment[intAtt] = objAttach;
                                        }
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Return from attachment");
                                    }
                                }
                                #endregion GET ATTACHMENT
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion N67b3 ATTACHMENT
                    #region T836e SET SENT DATE
                    if (p_dictColVal.TryGetValue("T836e", out f_alsTemp))
                    {//T836e - Original Sent Time
                        //T845f - Client Submit Time
                        try
                        {
                            string strDate = f_alsTemp[0].ToString();
                            this.SentOn = DateTime.FromFileTime(long.Parse(strDate));
                            if (this.SentOn.Year.ToString().StartsWith("8"))
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("wrong date");
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("date");
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Sent on " + this.SentOn.ToString());
                        }
                    }
                    #endregion T836e SET SENT DATE

                    #region SET RECIPIENTS
                    if (p_dictColVal.ContainsKey("N67b4"))
                    {
                        try
                        {
                            f_alsTemp = null;
                            f_alsTemp = p_dictColVal["N67b4"];
                            if (f_alsTemp[0] != null)
                            {
                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    f_strTemp = BitConverter.ToString((byte[])f_alsTemp[0]).Replace("-", "");
                                }
                                else
                                {
                                    f_strTemp = f_alsTemp[0].ToString();
                                }
                                if (!f_strTemp.StartsWith("0000") && f_strTemp != "")
                                {
                                    // Same recipient handling as in SetMessageTableFields: the
                                    // backing fields are replaced through ref.
                                    EdbRecipient.GetRecepients(f_strTemp, ref m_objTo, ref m_objCC, ref m_objBCC);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    #endregion SET RECIPIENTS

                    #region SET FROM
                    try
                    {
                        string f_strDisplayName = "";
                        if (From != null)
                        {
                            f_strDisplayName = From.strName;
                            string f_strEmail = From.strEmail;
                        }

                        if (p_dictColVal.ContainsKey("N67b6"))
                        {
                            f_alsTemp = null;
                            f_alsTemp = p_dictColVal["N67b6"];
                            if (f_alsTemp[0] != null)
                            {
                                EdbRecipient objrep = null;
                                ArrayList alsCodePage = null;
                                int intCodepage = -1;

                                byte[] arrNativeBody = null;

                                if (f_alsTemp[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    arrNativeBody = (byte[])f_alsTemp[0];
                                }
                                else
                                {
                                    arrNativeBody = EdbHelper.HexStringToByteArray(f_alsTemp[0].ToString());
                                }

                                p_dictColVal.TryGetValue("L3fde", out alsCodePage);
                                if (alsCodePage != null)
                                {
                                    if (alsCodePage[0] != null)
                                    {
                                        intCodepage = int.Parse(alsCodePage[0].ToString());
                                    }
                                }

                                // Same sender rules as in SetMessageTableFields: the decoded
                                // address becomes the name unless an earlier display name differs
                                // from it.
                                if (N67b6.GetFromValueWithCodePage(arrNativeBody, out objrep, intCodepage))
                                {
                                    if (this.From == null)
                                    {
                                        this.From = new EdbRecipient();
                                    }
                                    if (objrep.strEmail != "")
                                    {
                                        this.From.strName = objrep.strEmail;
                                    }
                                    else
                                    {
                                        this.From.strName = objrep.strName;
                                    }
                                    this.From.strEmail = objrep.strEmail;
                                    if (f_strDisplayName != "" && f_strDisplayName != this.From.strName)
                                    {
                                        this.From.strName = f_strDisplayName;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion SET FROM
                }
                #endregion Obtain Eml
                try
                {
                    if (p_dictColVal.ContainsKey("S7d"))
                    {
                        f_alsTemp = null;
                        f_alsTemp = p_dictColVal["S7d"];
                        if (f_alsTemp[0] != null)
                        {
                            this.strTransportHeader = f_alsTemp[0].ToString();
                        }
                    }
                }
                catch
                {

                }
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolRet;

        }
        /// <summary>
        /// Decodes a compressed RTF blob with a 16-byte header of four little-endian Int32 values:
        /// the first and fourth are skipped, the second is the output size and the third the type.
        /// LZFu data is expanded through a 4096-byte ring buffer preset with a fixed RTF prefix;
        /// MELA data is copied as it is after the header. The bytes become text as UTF-8. Any other
        /// type, or an exception such as a too-short header, returns false with p_StrValue null.
        /// </summary>
        private bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
        {
            p_StrValue = null;
            // Preset dictionary text; it is pure ASCII, so its UTF-8 byte count equals its
            // character count, which the copy below and the starting write position rely on.
            string StrPrebuf = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
            byte[] Dict = null;
            byte[] chContent = new byte[4096];
            byte[] StrPrebufArr = null;
            MemoryStream bufIn = new MemoryStream(p_InBufferArr);
            BinaryReader sr = new BinaryReader(bufIn);
            try
            {
                sr.ReadInt32();
                int cbRawSize = sr.ReadInt32(); //header
                int compressedType = sr.ReadInt32();
                sr.ReadInt32(); //header
                // The output size comes straight from the header and decides how large Dict is; a
                // negative size throws and the method returns false.
                if (compressedType == 0x75465A4C)// "LZFu" = compressed bytes
                {
                    Dict = new byte[cbRawSize];
                    int wrOffset = 0;

                    // Ref: https://msdn.microsoft.com/en-us/library/hh554745(v=exchg.80).aspx
                    // http://linux.die.net/man/1/unrtf
                    try
                    {
                        StrPrebufArr = System.Text.Encoding.UTF8.GetBytes(StrPrebuf);
                        System.Array.Copy(StrPrebufArr, 0, chContent, 0, StrPrebuf.Length);
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                    int currDictBuildIndex = StrPrebuf.Length;

                    // Compressed data starts after the 16-byte header. The bound is tested once
                    // per control byte; the up to eight tokens that follow read without their own
                    // length test, and a read past the end throws to the outer catch.
                    int rdOffset = 16; //new offset
                    while (((rdOffset < p_InBufferArr.Length - 2)) && (wrOffset < Dict.Length))
                    {
                        // Each control byte describes eight tokens, lowest bit first: a 1 bit
                        // means a two-byte dictionary reference, a 0 bit a literal byte.
                        int flags = p_InBufferArr[rdOffset++] & 0xFF;
                        int flagCount;
                        for (flagCount = 0; flagCount < 8 && (wrOffset < Dict.Length); flagCount++)
                        {
                            bool isReference = (flags & 0x01) == 0x01;
                            flags >>= 1;
                            if (isReference)
                            {
                                int high = p_InBufferArr[rdOffset++] & 0xFF;
                                int low = p_InBufferArr[rdOffset++] & 0xFF;

                                // The reference packs a 12-bit ring position in the high byte and
                                // the upper nibble of the low byte, and a length of 2 to 17 as the
                                // low nibble plus 2. For high 0x12 and low 0x34 the position is
                                // 0x123 (291) and the length 4 + 2 = 6.
                                int offset = (int)((high << 4) | (low >> 4));
                                int length = (int)((low & 0xF) + 2);

                                try
                                {
                                    int srcOffset = (int)offset;
                                    // Each copied byte goes to the output and is written back at
                                    // the ring's write position; both positions wrap at 4096, so a
                                    // reference may read bytes it has just produced.
                                    for (int iB = 0; iB < length && (wrOffset < Dict.Length); ++iB)
                                    {
                                        Dict[wrOffset++] = chContent[srcOffset];
                                        chContent[currDictBuildIndex] = chContent[srcOffset];
                                        currDictBuildIndex++;
                                        currDictBuildIndex %= 4096;
                                        srcOffset++;
                                        srcOffset = srcOffset % 4096;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                }
                            }
                            else
                            {
                                // Literals are both emitted and appended to the ring, keeping the
                                // dictionary in step with the output.
                                chContent[currDictBuildIndex] = p_InBufferArr[rdOffset];
                                currDictBuildIndex++;
                                currDictBuildIndex = currDictBuildIndex % 4096;
                                Dict[wrOffset++] = p_InBufferArr[rdOffset++];
                            }
                        }
                    }
                    // A size mismatch is only logged; the output is still returned, with trailing
                    // zero bytes when fewer were produced.
                    if (wrOffset != cbRawSize)
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + cbRawSize + " bytes, got " + wrOffset + "bytes");

                    p_StrValue = System.Text.Encoding.UTF8.GetString(Dict);
                    return true;
                }

                else if (compressedType == 0x414C454D)// "MELA" = uncompressed bytes
                {
                    // MELA data is taken as the rest of the buffer after the header; the header's
                    // size field is not used here.
                    Dict = new byte[p_InBufferArr.Length - 16];
                    System.Array.Copy(p_InBufferArr, 16, Dict, 0, p_InBufferArr.Length - 16);

                    p_StrValue = System.Text.Encoding.UTF8.GetString(Dict);

                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
                if (bufIn != null)
                {
                    bufIn.Close();
                    bufIn = null;
                }
                Dict = null;
                StrPrebufArr = null;
                chContent = null;
            }
            return false;
        }
        /// <summary>
        /// Another LZFu decoder: it reads the header into lzfuheader, presets a 4096-byte ring with
        /// the RTF prefix and starts writing at initDictOffSet. Output goes into a buffer of
        /// cbRawSize + 20 bytes, is closed with two } characters and a zero, mapped byte for byte
        /// from ISO-8859-1 to UTF-8 and trimmed of trailing NULs. Whenever it returns it returns
        /// true, with p_StrValue null after a caught exception; the header reads sit outside the
        /// try, so a buffer shorter than 16 bytes throws to the caller.
        /// </summary>
        private bool lzfuDecoder(byte[] p_InBufferArr, out string p_StrValue)
        {
            p_StrValue = null;
            const string rtfdict = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscrip" + "t \\fdecor MS Sans SerifSymbolArialTimes New Rom" + "anCourier{\\colortbl\\red0\\green0\\blue0\r\n" + "\\p" + "ar \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
            const uint DICTLENGTH = 4096;

            byte[] tmpBuf = new byte[DICTLENGTH];
            lzfuheader lzHeader = new lzfuheader();

            for (uint f = 0; f < rtfdict.Length; f++)
            {
                tmpBuf[f] = (byte)rtfdict[(int)f];
            }

            lzHeader.cbSize = BitConverter.ToUInt32(p_InBufferArr, 0);
            lzHeader.cbRawSize = BitConverter.ToUInt32(p_InBufferArr, 4);
            lzHeader.dwMagic = BitConverter.ToUInt32(p_InBufferArr, 8);
            lzHeader.dwCRC = BitConverter.ToUInt32(p_InBufferArr, 12);
            const uint initDictOffSet = 0xCF;
            uint wrOffset = initDictOffSet;
            try
            {
                uint curr_flag;
                byte flag;
                uint wrOffSetStart;
                byte[] begin_decmp_buf;

                flag = 0;
                wrOffSetStart = 0;
                uint intCountRelServOffset;
                uint intCtr = 0;
                begin_decmp_buf = new byte[lzHeader.cbRawSize + 20];
                // wrOffSetStart counts bytes after the 16-byte header, so every read adds 16; the
                // outer and inner loops stop once fewer than two bytes remain before cbSize.
                while (wrOffSetStart + 17 < lzHeader.cbSize)
                {

                    curr_flag = p_InBufferArr[wrOffSetStart + 16];
                    wrOffSetStart++;

                    for (flag = 1; flag != 0 && wrOffSetStart + 17 < lzHeader.cbSize; flag <<= 1)
                    {
                        if ((flag & curr_flag) == flag)
                        {
                            ushort u16 = BitConverter.ToUInt16(p_InBufferArr, (int)wrOffSetStart + 16);
                            wrOffSetStart += 2;

                            // On a little-endian machine BitConverter reads the pair reversed, so
                            // the bytes are swapped back to put the first one high: bytes 0x12
                            // 0x34 read as 0x3412, swap to 0x1234, giving ring position 0x123 and
                            // length 4 + 2 = 6.
                            u16 = (ushort)(((u16 & 0xFF00) >> 8) + ((u16 & 0xFF) << 8));
                            ushort refOffsetFull = (ushort)((u16 & 0xFFF0) >> 4);
                            ushort servOffset = (ushort)((u16 & 0x0F) + 2);

                            for (intCountRelServOffset = 0; intCountRelServOffset < servOffset; intCountRelServOffset++)
                            {
                                // Reads go through the ring modulo 4096, and each byte is written
                                // both to the ring and to the output.
                                byte b = tmpBuf[(refOffsetFull + intCountRelServOffset) % DICTLENGTH];
                                tmpBuf[wrOffset] = b;
                                wrOffset = (wrOffset + 1) % DICTLENGTH;
                                begin_decmp_buf[intCtr] = b;
                                intCtr++;
                            }
                        }
                        else
                        {
                            // run just a natural byte copy here:
                            byte b = p_InBufferArr[wrOffSetStart + 16];
                            tmpBuf[wrOffset] = b;
                            wrOffset = (wrOffset + 1) % DICTLENGTH;
                            begin_decmp_buf[intCtr] = b;
                            intCtr++;
                            wrOffSetStart++;
                        }
                    }
                }

                begin_decmp_buf[intCtr] = (byte)'}';
                begin_decmp_buf[intCtr + 1] = (byte)'}';
                begin_decmp_buf[intCtr + 2] = (byte)0;

                // Encoding.Convert from ISO-8859-1 to UTF-8 followed by a UTF-8 decode maps each
                // byte to the character with the same code, so bytes above 0x7F survive as Latin-1
                // characters.
                p_StrValue = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"), System.Text.Encoding.UTF8, begin_decmp_buf));
                p_StrValue = (p_StrValue).TrimEnd('\0');
            }
            catch (Exception ex)
            {

            }
            return true;
        }

        /// <summary>
        /// Appends this item as a row to its folder's table in hshFidDatatableMap, keyed by
        /// strFolderId. The first item of a folder creates the table and its columns through
        /// InitializeDatatable and stores it only if the row was added; later items reuse the
        /// stored table. Returns false, adding nothing, when the stop flag is set or a step throws.
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            bool f_boolret = false;
            DataTable d_tblFolder = null;
            try
            {
                //Add item to its corresponding datatable which contains all iemsin its respective folders
                if (m_appVariables.hshFidDatatableMap.Contains(this.strFolderId))
                {
                    d_tblFolder = (DataTable)m_appVariables.hshFidDatatableMap[this.strFolderId];
                    f_boolret = SetValues(ref d_tblFolder);
                    if (f_boolret)
                    {
                        // The row is already in the stored table object; this assignment stores
                        // the same reference again.
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = d_tblFolder;
                    }
                }
                else
                {
                    d_tblFolder = new DataTable();
                    f_boolret = InitializeDatatable(ref d_tblFolder);
                    if (f_boolret)
                    {
                        f_boolret = SetValues(ref d_tblFolder);
                    }
                    if (f_boolret)
                    {
                        m_appVariables.hshFidDatatableMap[this.strFolderId] = d_tblFolder;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return f_boolret;
        }

        /// <summary>
        /// Records one PropNumber to PropDispId pair in the mailbox's
        /// m_extendedPropertyNameMapping. The pair is skipped when the mailbox id or either value
        /// is empty, or when PropDispId reads "NULL" in any case. The first mapping for a property
        /// number wins and later duplicates are ignored. Returns true when the pair was stored or
        /// its number was already present.
        /// </summary>
        internal bool AddPropertyMappingToGlobalHash_2013(ref Dictionary<string, ArrayList> p_dictColVal, string f_strMailboxId)
        {
            bool f_boolret = false;
            ArrayList arrTemp = null;
            string f_strpropnumber = null;
            string f_strpropdispid = null;
            Hashtable f_hstProperties = null;
            try
            {
                if (p_dictColVal.ContainsKey("PropNumber"))
                {
                    arrTemp = p_dictColVal["PropNumber"];
                    if (arrTemp != null && arrTemp[0] != null)
                    {
                        f_strpropnumber = arrTemp[0].ToString();
                    }
                }
                if (p_dictColVal.ContainsKey("PropDispId"))
                {
                    arrTemp = p_dictColVal["PropDispId"];
                    if (arrTemp != null && arrTemp[0] != null)
                    {
                        f_strpropdispid = arrTemp[0].ToString();
                    }
                }

                if (!String.IsNullOrEmpty(f_strMailboxId) && !String.IsNullOrEmpty(f_strpropnumber) && !String.IsNullOrEmpty(f_strpropdispid) && f_strpropdispid.ToUpper() != "NULL")
                {
                    //if f_strmailboxid exists, then take the properyname hashmap from it else create new
                    EdbMailbox edbmb = m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox;
                    // When the mailbox id is missing from hshMailbox the lookup gives null and the
                    // else branch dereferences it; the exception is logged and false returned. A
                    // mailbox made by the EdbMailbox constructor already has a mapping table, so
                    // the else branch creates one only when that field was set to null.
                    if (edbmb != null && edbmb.m_extendedPropertyNameMapping != null)
                    {
                        f_hstProperties = ((EdbMailbox)m_appVariables.hshMailbox[f_strMailboxId]).m_extendedPropertyNameMapping;
                        if (f_hstProperties != null)
                        {
                            if (!f_hstProperties.ContainsKey(f_strpropnumber))
                            {
                                f_hstProperties.Add(f_strpropnumber, f_strpropdispid);
                            }
                        }
                    }
                    else
                    {
                        f_hstProperties = new Hashtable();
                        f_hstProperties.Add(f_strpropnumber, f_strpropdispid);
                        
                        ((EdbMailbox)m_appVariables.hshMailbox[f_strMailboxId]).m_extendedPropertyNameMapping = f_hstProperties;
                    }
                    f_boolret = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return f_boolret;
        }

        /// <summary>
        /// Appends this item's Id, LocalPageKey and FolderID to the mailbox's m_dtabItems, creating
        /// the three-column table on the first item. An empty mailbox id returns false without
        /// work, and an id not in hshMailbox makes the creation branch throw, which is logged and
        /// returns false.
        /// </summary>
        internal bool AddItemToGlobalHash_2013(string f_strMailboxId)
        {
            bool f_boolret = false;
            DataTable d_tblFolder = null;
            try
            {
                if (!String.IsNullOrEmpty(f_strMailboxId))
                {
                    EdbMailbox edbmb = m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox;
                    if (edbmb != null && edbmb.m_dtabItems != null)
                    {
                        d_tblFolder = ((EdbMailbox)m_appVariables.hshMailbox[f_strMailboxId]).m_dtabItems;
                        f_boolret = SetValues_2013(ref d_tblFolder, f_strMailboxId);
                    }
                    else
                    {
                        d_tblFolder = new DataTable();
                        f_boolret = InitializeDatatable_2013(ref d_tblFolder);
                        if (f_boolret)
                        {
                            f_boolret = SetValues_2013(ref d_tblFolder, f_strMailboxId);
                        }
                        if (f_boolret)
                        {
                            ((EdbMailbox)m_appVariables.hshMailbox[f_strMailboxId]).m_dtabItems = d_tblFolder;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return f_boolret;
        }

        /// <summary>
        /// Fills a new row from the header fields and adds it unless the stop flag is set. Column
        /// names must match InitializeDatatable, or the indexer throws and the row is lost with a
        /// false result.
        /// </summary>
        private bool SetValues(ref DataTable p_dtabFolderItems)
        {
            bool f_boolRet = false;
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    /* Stop Event Called. Return false. */
                    return false;
                }
                if (p_dtabFolderItems != null)
                {
                    DataRow r;
                    r = p_dtabFolderItems.NewRow();

                    r["Size"] = this.Size;
                    r["Id"] = strMessageIndexId;
                    r["From"] = this.strSenderDisplayName;
                    r["Subject"] = this.strSubject;

                    if (this.strType != null)
                    {
                        r["Type"] = this.strType;
                    }

                    r["Date"] = this.SentOn;
                    r["FolderID"] = this.strFolderId;
                    r["Has Attachment"] = this.boolHasAttachment.ToString();
                    r["Read"] = this.boolReadUnread.ToString();
                    if (this.FlagRequest != null)
                    {
                        r["FollowUp"] = this.FlagRequest;
                    }
                    int app = this.Importance;
                    r["Importance"] = this.Importance.ToString();
                    if (this.strSensitivity != null)
                    {
                        r["Sensitivity"] = this.strSensitivity.ToString();
                    }
                    if (this.strMessageID != null)
                    {
                        r["MessageID"] = this.strMessageID;
                    }
                    if (this.strType != null)
                    {
                        // Only these message classes are kept as they are, with IPM.Document
                        // matched by substring. Any other class, such as "IPM.Note.SMIME" or
                        // "IPM.Schedule.Meeting.Request", is stored as "IPM.Note", and strType
                        // itself is changed too.
                        if (strType == "IPM.Note" || strType == "IPM.Appointment" || strType == "IPM.Post" || strType == "IPM.Activity" || strType == "IPM.Contact" || strType == "IPM.Task" || strType == "IPM.Journal" || strType == "IPM.Sharing" || strType.Contains("IPM.Document"))
                        {
                            p_dtabFolderItems.Rows.Add(r);
                        }
                        else
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Type different : " + strType);
                            strType = "IPM.Note";
                            r["Type"] = strType;
                            p_dtabFolderItems.Rows.Add(r);
                        }
                    }
                    else
                    {
                        // A null class is stored as "IPM.Note" as well, so every added row has a
                        // Type.
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Type null : " + strType);
                        strType = "IPM.Note";
                        r["Type"] = strType;
                        p_dtabFolderItems.Rows.Add(r);
                    }
                }
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace); 
            }
            return f_boolRet;
        }

        /// <summary>
        /// Adds the Id, LocalPageKey and FolderID values by position, so their order must match
        /// InitializeDatatable_2013. Items missing any of the three are skipped, yet the method
        /// still returns true, so true does not mean a row was added.
        /// </summary>
        private bool SetValues_2013(ref DataTable p_dtabFolderItems, string p_strMailboxId)
        {
            bool f_boolRet = false;
            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    /* Stop Event Called. Return false. */
                    return false;
                }
                if (p_dtabFolderItems != null && !String.IsNullOrEmpty(this.strMessageIndexId)
                    && !String.IsNullOrEmpty(this.strFolderId)
                    && !String.IsNullOrEmpty(this.strLocalPageKey))
                {
                    p_dtabFolderItems.Rows.Add(this.strMessageIndexId, this.strLocalPageKey, this.strFolderId);
                }
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolRet;
        }

        /// <summary>
        /// Creates the text columns SetValues writes by name; it is called only on a new empty
        /// table, since adding a column name twice throws DuplicateNameException.
        /// </summary>
        private bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            bool f_boolRet = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("Read");
                p_dtabFolderItems.Columns.Add("Importance");
                p_dtabFolderItems.Columns.Add("FollowUp");

                p_dtabFolderItems.Columns.Add("Sensitivity");
                p_dtabFolderItems.Columns.Add("MessageID");
                p_dtabFolderItems.Columns.Add("Size");
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolRet;
        }

        /// <summary>
        /// Creates the three text columns SetValues_2013 fills by position, in the order Id,
        /// LocalPageKey, FolderID.
        /// </summary>
        private bool InitializeDatatable_2013(ref DataTable p_dtabFolderItems)
        {
            bool f_boolRet = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("LocalPageKey");
                p_dtabFolderItems.Columns.Add("FolderID");
                f_boolRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_boolRet;
        }

        #endregion

        /// <summary>
        /// Writes raw EML bytes to a new path from EdbHelper.GenerateEmlPath, replacing any file
        /// already there, and returns that path. Null data gives an empty file, and p_boolIsRaw
        /// false writes nothing and returns "". On an exception the path is cleared to "", which
        /// ConvertEmlToEdbMsgObj then passes to LoadEml.
        /// </summary>
        private string CreateEml(object p_objEmlData, bool p_boolIsRaw)
        {
            string f_strPath = "";
            try
            {
                if (p_boolIsRaw)
                {
                    byte[] arrTemp;
                    arrTemp = (byte[])p_objEmlData;
                    f_strPath = EdbHelper.GenerateEmlPath();
                    FileStream fs = new FileStream(f_strPath, FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    if (arrTemp != null)
                        w.Write(arrTemp);
                    // Closing the BinaryWriter also closes the FileStream beneath it, releasing
                    // the file before Chilkat opens it.
                    w.Close();
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                f_strPath = "";
            }
            return f_strPath;
        }

        #endregion Methods
    }
}
