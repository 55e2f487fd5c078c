/*
 * Turns one attachment record, given as a map from column key to a list of values, into attachment
 * fields and, for embedded messages, a recovered message. Each SetFields variant walks the columns
 * once and copies the first value of known keys into this object; the overloads with an out
 * Attachment also copy them into a new Attachment. Most variants then run a pass after the loop
 * that resolves an embedded message or fills in bytes, extension and size. Embedded messages and
 * stored attachments come back from EdbTable.FindRecord through shared hash tables in the
 * ApplicationVariables instance, keyed by id (plus mailbox id for 2013 data), and entries are
 * removed once read. Static helpers split attachment id lists, and an instance method writes the
 * bytes to a file.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using System.Runtime.CompilerServices;
namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Edb Attachment data
    /// </summary>    
    public class EdbAttachment
    {
        /// <summary>
        /// Shared engine state passed in by the constructor: the stop flag, Stm path, page size,
        /// table name map, and the message, attachment and embedded-attachment hash tables with
        /// their locks, which every instance lookup here reads and writes.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// file name of attachment
        /// </summary>
        public string m_strAttachmentFileName;


        /// <summary>
        /// unique id of attachment
        /// </summary>
        internal string m_strAttachmentId;

        /// <summary>
        /// extension of attachment
        /// </summary>
        public string m_strExtention;

        /// <summary>
        /// content id of attachment if hidden
        /// </summary>
        public string m_strContentId;

        /// <summary>
        /// true if Attachment is hidden
        /// </summary>
        public bool IsHidden;

        /// <summary>
        /// attachment is a contact photo
        /// </summary>
        public bool AttachmentContactPhoto;

        /// <summary>
        /// type of same os as mail
        /// </summary>
        public string strType;

        /// <summary>
        /// embedded EdbMessage
        /// </summary>
        public EdbMessage Message;

        /// <summary>
        /// true if Attachment is embedded
        /// </summary>
        private bool m_IsEmbedded;
        /// <summary>
        /// true if Attachment is embedded
        /// </summary>
        public bool IsEmbedded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_IsEmbedded; }

            // Internal setter: only code in the same assembly can mark an attachment as embedded;
            // within this class it is set when L3705 or AttachmentMethod equals "5".
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_IsEmbedded = value; }
        }
        /// <summary>
        /// binary data of attachment
        /// </summary>
        public byte[] m_btAttachmentData;

        /// <summary>
        /// true if attachment is partial attachment
        /// </summary>
        internal bool m_IsPartial;

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdbAttachment(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Later calls read their maps, stop flag and Stm path through this reference, so it
            // has to be set before any SetFields or embedded lookup runs.
            m_appVariables = p_appVariables;
            // Within this class m_IsPartial is only assigned here, so the F3701 cases go on to
            // extract data unless other code sets the field to true first.
            m_IsPartial = false;
            IsHidden = false;
            AttachmentContactPhoto = false;
            // Goes through the internal setter; an attachment counts as embedded only after a
            // column or a caller sets it to true.
            IsEmbedded = false;
            // Message stays null for non-embedded attachments and when the embedded lookup finds
            // nothing.
            Message = null;
            // Starts empty so that the embedded lookups substitute their default message type,
            // unless S1a in SetFields_2010 supplies one first.
            strType="";
        }   


        /// <summary>
        /// To set all fields
        /// </summary>
        /// <param name="p_dictColVal"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            // Stays false unless the whole method, including the pass after the loop, finishes
            // without an uncaught exception; errors on single columns are logged and do not change
            // it.
            bool blnSuccess = false;

            F3701 clF3701 = null;

            // Holds the Te06 text, which is parsed as a Windows file time for the embedded message
            // after the loop; when Te06 is absent it stays empty, so that parse throws and is
            // swallowed.
            string strNumberOfAttachments = "";

            try
            {
                #region Set All Columns for attachments

                System.Collections.ArrayList columnValue;

                // Keys come in the dictionary's enumeration order; the cases only store values,
                // and the steps that combine several keys (embedded lookup, N3701 fallback, S3704
                // name) wait until after the loop, so their outcome does not depend on that order.
                foreach (string strKey in p_dictColVal.Keys)
                {

                    columnValue = p_dictColVal[strKey];
                    // Per-key try: a bad value, such as an empty ArrayList whose [0] throws, is
                    // logged and the loop moves on to the next key.
                    try
                    {
                        // Only the first element of each value list is ever read; a null list or a
                        // null first element skips the key.
                        if ((columnValue != null) && (columnValue[0] != null))
                        {
                            switch (strKey)
                            {
                                case "L3705":
                                    {
                                        // A value of "5" marks the attachment as embedded; any
                                        // other value leaves IsEmbedded as it was, so this case
                                        // never resets it to false.
                                        if (columnValue[0].ToString() == "5")
                                            IsEmbedded = true;
                                        break;
                                    }
                                    #region Case "B7fff"
                                case "B7fff":
                                    {
                                        try
                                        {
                                            // Compared as text, so the value must print as exactly
                                            // "True", as a bool true does; any other text leaves
                                            // the flag false.
                                            string attachContactPhoto = columnValue[0].ToString();
                                            if (attachContactPhoto == "True")
                                                AttachmentContactPhoto = true;
                                        }
                                        catch (Exception)
                                        {                                            
                                        }
                                        break;
                                    }

                                #endregion


                                #region Case "S3707"
                                case "S3707":
                                    // The name may still change: for embedded attachments an empty
                                    // name falls back to S3704 and then to the message subject.
                                    m_strAttachmentFileName = columnValue[0].ToString();
                                    break;
                                #endregion
                                #region Case "Q3f88"
                                case "Q3f88":
                                    // This id later keys the m_hshEmbeddedAttachment entry when an
                                    // embedded message is found.
                                    m_strAttachmentId = columnValue[0].ToString();
                                    break;
                                #endregion
                                #region Case "S3703"
                                case "S3703":
                                    m_strExtention = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "S3712"
                                case "S3712":
                                    {
                                        // A non-empty content id marks the attachment hidden;
                                        // empty text clears the flag.
                                        m_strContentId = columnValue[0].ToString();
                                        if ((m_strContentId != null) && (m_strContentId != ""))
                                        {
                                            IsHidden = true;
                                        }
                                        else
                                            IsHidden = false;
                                        break;
                                    }
                                #endregion
                                #region Case "F3701"

                                case "F3701":
                                    clF3701 = new F3701();

                                    // With m_IsPartial true the case stops before extracting,
                                    // leaving m_btAttachmentData null so that, for non-embedded
                                    // attachments, the N3701 fallback after the loop can fill it.
                                    if (m_IsPartial == true)
                                        break;

                                    // Re-reads the same entry that columnValue already holds; the
                                    // null checks repeat the guard above.
                                    columnValue = p_dictColVal["F3701"];

                                    if (columnValue == null)
                                        break;

                                    if (columnValue[0] == null)
                                        break;

                                    string strTemp = "";

                                    // The type is detected by name: a byte[] value becomes
                                    // uppercase hex text without separators, e.g. bytes 0x0A 0xFF
                                    // give "0AFF", so Init always receives text.
                                    if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        strTemp = BitConverter.ToString((byte[]) columnValue[0]).Replace("-", "");
                                    }
                                    else
                                    {
                                        strTemp = columnValue[0].ToString();
                                    }

                                    clF3701.Init(strTemp);

                                    byte[] btAttachmentData = null;

                                    // ExtractAttachment takes the initialised F3701 object by ref
                                    // together with the Stm path from the shared variables and
                                    // returns bytes through its out parameter; whatever comes
                                    // back, null included, replaces m_btAttachmentData.
                                    Stm.ExtractAttachment(ref clF3701, out btAttachmentData, m_appVariables.strStmPath);
                                    m_btAttachmentData = btAttachmentData;

                                    break;
                                #endregion
                                #region Case "Te06"
                                case "Te06":
                                    // Only stored here; it is parsed as a file time after the
                                    // loop.
                                    strNumberOfAttachments = columnValue[0].ToString();
                                    break;
                                #endregion
                            }
                        }
                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace.ToString());
                    }
                }

                #endregion

                // Pass after the loop: embedded attachments resolve their message and name, all
                // others make sure raw bytes are present.
                if (IsEmbedded == true)
                {
                    // N67b0 supplies the id of the embedded message record; without it the
                    // attachment stays embedded but gets no Message.
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        columnValue = p_dictColVal["N67b0"];
                        if (columnValue != null)
                        {
                            if (columnValue[0] != null)
                            {
                                string strAttachmentId = columnValue[0].ToString();
                                EdbMessage tempMessage;
                                // Looks the record up in the table named "Msg"; the boolean result
                                // is not read here, so a failed lookup simply leaves tempMessage
                                // null.
                                GetEmbeddedAttachment(strAttachmentId, "Msg", out tempMessage);
                                Message = tempMessage;
                                // Name fallback: when S3707 gave no name, S3704 is tried.
                                if ((m_strAttachmentFileName == null) || (m_strAttachmentFileName == ""))
                                {
                                    if (p_dictColVal.ContainsKey("S3704"))
                                    {
                                        columnValue = p_dictColVal["S3704"];
                                        if (columnValue != null)
                                        {
                                            if (columnValue[0] != null)
                                            {
                                                m_strAttachmentFileName = columnValue[0].ToString();
                                            }
                                        }
                                    }
                                }
                                // Name and subject are made equal: an empty name takes the
                                // subject, otherwise the name overwrites the subject. Example:
                                // name "" with subject "Invoice" gives name "Invoice"; name
                                // "a.msg" sets the subject to "a.msg".
                                if (Message != null)
                                {
                                    if ((m_strAttachmentFileName == null) || (m_strAttachmentFileName == ""))
                                        m_strAttachmentFileName = Message.strSubject;
                                    else
                                        Message.strSubject = m_strAttachmentFileName;
                                }

                                // Both times come from the same Te06 value. A null Message or
                                // unparsable text throws here and the empty catch leaves the times
                                // unset; e.g. with Te06 absent the text is "", long.Parse throws
                                // FormatException and nothing is set.
                                try
                                {
                                    Message.SentOn = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                    Message.ReceivedTime = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                }
                                catch
                                {
                                }

                                // Only a found message registers this object in
                                // m_hshEmbeddedAttachment, under the Q3f88 id.
                                if (tempMessage != null)
                                {
                                    m_appVariables.m_hshEmbeddedAttachment[m_strAttachmentId] = this;
                                }
                            }

                        }

                    }

                }
                else
                {
                    // Non-embedded path: N3701 is used only when the F3701 extraction produced
                    // nothing, so extracted data takes priority.
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            columnValue = p_dictColVal["N3701"];
                            if (columnValue != null)
                            {
                                if (columnValue[0] != null)
                                {
                                    // Raw byte[] values are taken as they are; any other value is
                                    // treated as hex text and converted by
                                    // EdbHelper.HexStringToByteArray.
                                    if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        m_btAttachmentData = (byte[]) columnValue[0];
                                    }
                                    else
                                        m_btAttachmentData = EdbHelper.HexStringToByteArray(columnValue[0].ToString());
                                }
                            }
                        }
                    }
                }

                // Reached even when single columns failed in the loop, so true means the pass
                // finished, not that every field was filled.
                blnSuccess = true;
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return blnSuccess;
        }

        /// <summary>
        /// To set all fields
        /// </summary>
        /// <param name="p_dictColVal"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal, out Attachment p_attachment)
        {
            bool blnSuccess = false;

            F3701 clF3701 = null;

            string strNumberOfAttachments = "";

            // The out Attachment is created before the try, so callers always receive an object,
            // even when the method returns false.
            p_attachment = new Attachment();

            try
            {
                #region Set All Columns for attachments

                ArrayList columnValue;

                foreach (string strKey in p_dictColVal.Keys)
                {
                    // Checked before every key; a raised stop flag returns false at once, leaving
                    // both this object and p_attachment partly filled.
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    columnValue = p_dictColVal[strKey];
                    try
                    {
                        if ((columnValue != null) && (columnValue[0] != null))
                        {
                            switch (strKey)
                            {
                                case "L3705":
                                    {
                                        if (columnValue[0].ToString() == "5")
                                        {
                                            // The chained assignment writes the same value to the
                                            // new Attachment and to this object; the other cases
                                            // use the same pattern to keep both in step.
                                            p_attachment.IsEmbeded = IsEmbedded = true;
                                        }
                                        break;
                                    }
                                #region Case "B7fff"
                                case "B7fff":
                                    {
                                        try
                                        {
                                            string attachContactPhoto = columnValue[0].ToString();
                                            if (attachContactPhoto == "True")
                                                p_attachment.AttachmentContactPhoto = AttachmentContactPhoto = true;
                                        }
                                        catch (Exception)
                                        {                                             
                                        }
                                        break;
                                    }
                                #endregion                                
                                #region Case "S3707"
                                case "S3707":
                                    p_attachment.FileName = m_strAttachmentFileName = columnValue[0].ToString();
                                    break;
                                #endregion
                                #region Case "Q3f88"
                                case "Q3f88":
                                    m_strAttachmentId = columnValue[0].ToString();
                                    try
                                    {
                                        // AttachmentLinkID is set only when the id parses as an
                                        // int; text such as "1A" leaves it unset while
                                        // m_strAttachmentId keeps the text.
                                        p_attachment.AttachmentLinkID = int.Parse(m_strAttachmentId);
                                    }
                                    catch
                                    { }
                                    break;
                                #endregion
                                #region Case "S3703"
                                case "S3703":
                                    p_attachment.Extension = m_strExtention = columnValue[0].ToString();
                                    break;
                                #endregion
                                #region Case "S3712"
                                case "S3712":
                                    {
                                        p_attachment.ContentID = m_strContentId = columnValue[0].ToString();
                                        if ((m_strContentId != null) && (m_strContentId != ""))
                                        {
                                            p_attachment.Hidden= IsHidden = true;
                                        }
                                        else
                                            p_attachment.Hidden = IsHidden = false;
                                        break;
                                    }
                                #endregion
                                #region Case "F3701"
                                case "F3701":
                                    clF3701 = new F3701();

                                    if (m_IsPartial == true)
                                        break;

                                    columnValue = p_dictColVal["F3701"];

                                    if (columnValue == null)
                                        break;

                                    if (columnValue[0] == null)
                                        break;

                                    string strTemp = "";

                                    if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        strTemp = BitConverter.ToString((byte[]) columnValue[0]).Replace("-", "");
                                    }
                                    else
                                    {
                                        strTemp = columnValue[0].ToString();
                                    }

                                    clF3701.Init(strTemp);

                                    byte[] btAttachmentData = null;

                                    Stm.ExtractAttachment(ref clF3701, out btAttachmentData, m_appVariables.strStmPath);
                                    // Sets both the Attachment bytes and m_btAttachmentData, which
                                    // the N3701 check after the loop reads.
                                    p_attachment.AsArray = m_btAttachmentData = btAttachmentData;

                                    break;
                                #endregion
                                #region Case "Te06"
                                case "Te06":
                                    strNumberOfAttachments = columnValue[0].ToString();
                                    break;
                                #endregion
                            }
                        }
                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace.ToString());
                    }
                }

                #endregion

                // This overload resolves the embedded message as an EmailItemWorker instead of an
                // EdbMessage and does not register the attachment in m_hshEmbeddedAttachment.
                if (IsEmbedded == true)
                {
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        columnValue = p_dictColVal["N67b0"];
                        if (columnValue != null)
                        {
                            if (columnValue[0] != null)
                            {
                                string strAttachmentId = columnValue[0].ToString();
                                EmailItemWorker tempMessage;
                                // Calls the EmailItemWorker lookup with table "Msg"; a failed
                                // lookup leaves tempMessage null, which the try block below turns
                                // into a swallowed exception.
                                GetEmbeddedAttachment(strAttachmentId, "Msg", out tempMessage);
                                p_attachment.EmbeddedMessage = tempMessage;
                                // Fallback order for an empty S3707 name: S3704, then S3001, each
                                // written to both this object and p_attachment.
                                if ((m_strAttachmentFileName == null) || (m_strAttachmentFileName == ""))
                                {
                                    if (p_dictColVal.ContainsKey("S3704"))
                                    {
                                        columnValue = p_dictColVal["S3704"];
                                        if (columnValue != null)
                                        {
                                            if (columnValue[0] != null)
                                            {
                                                p_attachment.FileName = m_strAttachmentFileName = columnValue[0].ToString();
                                            }
                                        }
                                    }
                                    if ((string.IsNullOrEmpty(m_strAttachmentFileName)) && (p_dictColVal.ContainsKey("S3001")))
                                    {
                                        columnValue = p_dictColVal["S3001"];
                                        if (columnValue != null)
                                        {
                                            if (columnValue[0] != null)
                                            {
                                                p_attachment.FileName = m_strAttachmentFileName = columnValue[0].ToString();
                                            }
                                        }
                                    }
                                }
                                // Copies a name held on this object, for instance from an earlier
                                // call, into the Attachment when it still has none.
                                if (string.IsNullOrEmpty(p_attachment.FileName))
                                {
                                    p_attachment.FileName = m_strAttachmentFileName;
                                }
                               
                                // Every step here reads tempMessage.m_oMail, so a null worker or
                                // mail throws on the first access and the catch skips all
                                // remaining steps, the ".eml" extension included.
                                try
                                {
                                    if (string.IsNullOrEmpty(p_attachment.FileName))
                                    {
                                        // NUL characters in the subject become spaces before it is
                                        // used as a file name, e.g. "Re: x\0" gives "Re: x ".
                                        p_attachment.FileName = tempMessage.m_oMail.Subject.Replace('\0',' ');
                                    }
                                    if (string.IsNullOrEmpty(tempMessage.m_oMail.Subject))
                                    {
                                        tempMessage.m_oMail.Subject = m_strAttachmentFileName;
                                    }
                                    // Embedded messages get the ".eml" extension, overriding any
                                    // S3703 value, provided the steps above did not throw.
                                    p_attachment.Extension = ".eml";
                                    // Parses the Te06 text as a Windows file time; empty or
                                    // non-numeric text throws and both times stay unset.
                                    tempMessage.m_oMail.SentOn = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                    tempMessage.m_oMail.ReceivedDateTime = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                }
                                catch
                                {
                                }  
                            }
                        }
                    }

                }
                else
                {
                    // For non-embedded attachments N3701 fills AsArray only while
                    // m_btAttachmentData is still null, so F3701 data wins.
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            columnValue = p_dictColVal["N3701"];
                            if (columnValue != null)
                            {
                                if (columnValue[0] != null)
                                {
                                    if (columnValue[0].GetType().ToString().ToUpper() ==
                                        "SYSTEM.BYTE[]")
                                    {
                                        p_attachment.AsArray = (byte[]) columnValue[0];
                                    }
                                    else
                                        p_attachment.AsArray = EdbHelper.HexStringToByteArray(columnValue[0].ToString());
                                }
                            }
                        }
                    }

                    // Extension repair: when the name contains a dot and the stored extension is
                    // empty or lacks a leading dot, the name's own extension replaces it. Example:
                    // "report.pdf" with extension "pdf" gives ".pdf"; ".PDF" is kept; "archive."
                    // yields an empty extension from Path.GetExtension and nothing changes.
                    if (!string.IsNullOrEmpty(p_attachment.FileName))
                    {
                        if (p_attachment.FileName.LastIndexOf('.') != -1)
                        {
                            if (
                                (string.IsNullOrEmpty(p_attachment.Extension)) ||
                                (
                                    (!string.IsNullOrEmpty(p_attachment.Extension)) &&
                                    (!p_attachment.Extension.StartsWith("."))
                                )
                               )
                            {
                                string extension = Path.GetExtension(p_attachment.FileName);
                                if (!string.IsNullOrEmpty(extension))
                                {
                                    p_attachment.Extension = extension;
                                }
                            }
                        }                        
                    }

                    // A size of zero is treated as unknown and replaced by the byte count, e.g.
                    // 2048 bytes give FileSize 2048; without bytes the size is left as it is.
                    if ((p_attachment.FileSize == 0) && (p_attachment.AsArray != null))
                    {
                        p_attachment.FileSize = p_attachment.AsArray.Length;
                    }
                }

                blnSuccess = true;
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return blnSuccess;
        }

        /// <summary>
        /// To set all fields
        /// </summary>
        /// <param name="p_dictColVal"></param>
        /// <param name="p_strMailboxID"></param>
        /// <param name="p_attachment"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, string p_strMailboxID, out Attachment p_attachment)
        {
            // Maps a record of a 2013 mailbox whose columns carry readable names; there is no pass
            // after the loop, so each case acts as soon as its key is reached.
            bool isSuccess = false;
            p_attachment = new Attachment();

            try
            {
                #region Set All Columns for attachments

                ArrayList columnValue;
                
                foreach (string strKey in p_dictColVal.Keys)
                {
                    // A raised stop flag ends the walk with false, as in the other variants that
                    // take an out Attachment.
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    columnValue = p_dictColVal[strKey];
                    try
                    {
                        if ((columnValue != null) && (columnValue[0] != null))
                        {
                            switch (strKey)
                            {
                                case "Content":
                                {
                                    // Repeats the null guard of the enclosing check; bytes are
                                    // taken as they are, other values as hex text.
                                    if(columnValue[0] != null)
                                    {
                                        if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            p_attachment.AsArray = (byte[])columnValue[0];
                                        }
                                        else
                                            p_attachment.AsArray = EdbHelper.HexStringToByteArray(columnValue[0].ToString());
                                    }
                                    
                                    break;
                                }

                                case "AttachmentMethod":
                                    {
                                        if (columnValue[0] != null)
                                        {
                                            // A value of "5" sets IsEmbedded on this object only;
                                            // p_attachment.IsEmbeded is set separately when
                                            // subobjects are resolved.
                                            if (columnValue[0].ToString() == "5") 
                                                IsEmbedded = true;
                                        }
                                        break;
                                    }

                                case "Size":
                                {
                                    // Convert.ToInt32 throws for non-numeric or out-of-range text
                                    // such as "3000000000"; the per-key catch logs it and the size
                                    // stays unset.
                                    p_attachment.FileSize = Convert.ToInt32(columnValue[0].ToString());
                                    break;
                                }

                                case "Name":
                                {
                                    p_attachment.FileName = m_strAttachmentFileName = columnValue[0].ToString();
                                    break;
                                }

                                case "ContentId":
                                {   
                                    p_attachment.ContentID = m_strContentId = columnValue[0].ToString();
                                    break;
                                }

                                // Embedded messages are found through this column:
                                // GetAttachmentIds_2013 parses its ids and each is fetched from
                                // the mailbox's attachment table.
                                case "SubobjectsBlob":
                                {
                                    ArrayList objects = null;
                                    string[] subObjects = null;
                                    try
                                    {
                                        // Reads the same entry again; an empty ArrayList makes [0]
                                        // throw, which the catch below logs.
                                        objects = p_dictColVal["SubobjectsBlob"];
                                        if (objects[0] != null)
                                        {
                                            string subobjectsData = string.Empty;
                                            // ToString of a byte[] is its type name
                                            // "System.Byte[]", so this test picks out byte arrays
                                            // and turns them into uppercase hex without
                                            // separators; other values are used as their text.
                                            if (objects[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                subobjectsData = BitConverter.ToString((byte[]) objects[0]).Replace("-", "");
                                            }
                                            else
                                            {
                                                subobjectsData = objects[0].ToString();
                                            }
                                            
                                            subObjects = null;
                                            if (!string.IsNullOrEmpty(subobjectsData))
                                            {
                                                // A parse failure returns false but can still leave
                                                // an allocated array in subObjects, partly filled
                                                // with null ids.
                                                GetAttachmentIds_2013(subobjectsData, out subObjects);
                                            }

                                            if (subObjects != null)
                                            {
                                                
                                                // Each id overwrites EmbeddedMessage and FileName,
                                                // so with several subobjects the attachment keeps
                                                // only the last worker looked up, even a null one.
                                                for (int intCounter = 0; intCounter < subObjects.Length; intCounter++)
                                                {
                                                    EmailItemWorker emailItemWorker;
                                                    // The table is "Attachment_" followed by the mailbox
                                                    // id, e.g. mailbox "12" gives "Attachment_12"; the
                                                    // shared map key is the id followed by the mailbox
                                                    // id.
                                                    GetEmbeddedAttachment_2013(subObjects[intCounter], p_strMailboxID, "Attachment_" + p_strMailboxID, out emailItemWorker);
                                                    p_attachment.IsEmbeded = true;
                                                    p_attachment.EmbeddedMessage = emailItemWorker;
                                                    // The Size value reaches the mail only if Size came
                                                    // before SubobjectsBlob in the dictionary's key
                                                    // order; otherwise FileSize has not been set yet at
                                                    // this point.
                                                    if ((emailItemWorker != null) && (emailItemWorker.m_oMail != null) &&
                                                        (emailItemWorker.m_oMail.Size == 0))
                                                    {
                                                        emailItemWorker.m_oMail.Size = p_attachment.FileSize;
                                                    }
                                                    // Takes whatever name the Name key has stored so
                                                    // far; a later Name key sets FileName again anyway.
                                                    p_attachment.FileName = m_strAttachmentFileName;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception clException)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
                                    }
                                    finally
                                    {
                                        objects = null;
                                        subObjects = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace.ToString());
                    }
                }

                #endregion                

                // Per-key failures are only logged, so the method still returns true after them.
                isSuccess = true;
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return isSuccess;
        }       

        /// <summary>
        /// Retrieves an embedded message attachment as EdbMessage
        /// </summary>
        /// <param name="p_strId"></param>
        /// <param name="p_strAttachmentTable"></param>
        /// <param name="p_objMsg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetEmbeddedAttachment(string p_strId, string p_strAttachmentTable, out EdbMessage p_objMsg)
        {
            bool blnResult = false;
            p_objMsg = null;

            try
            {
                // A raised stop flag returns false before any map entry is made.
                if (m_appVariables.isStopEventRaised)
                    return false;

                // Cache check: if an entry already exists under the id it is taken and removed
                // without a table lookup.
                if (!m_appVariables.m_hshMessageMap.Contains(p_strId))
                {  
                    MsgParam clInnieParam = new MsgParam();
                    // Embedded messages are always looked up in full, never as partial records.
                    clInnieParam.boolIsPartial = false;

                    try
                    {
                        // A marker, RECOVER_AS_EDB_MESSAGE_OBJ, is placed under the id before the
                        // lookup; Add throws if the id was inserted since the Contains check, and
                        // the empty catch below swallows that.
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            m_appVariables.m_hshMessageMap.Add(p_strId, enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ);
                        }
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Find Record for Embedded Attachments");
                        // strType is passed by ref, so a type the lookup writes back stays in this
                        // field for later lookups on this object; an empty type is replaced by
                        // "IPM.Note" first.
                        if ((strType == null) || (strType == ""))
                            strType = "IPM.Note";
                        // FindRecord receives the table name, the id, the non-partial parameters
                        // and the type; its boolean says whether the record was found.
                        blnResult = EdbTable.FindRecord(p_strAttachmentTable, p_strId, ref clInnieParam,ref strType, m_appVariables);
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            // On success the entry under the id is read back as an EdbMessage and
                            // removed; a cast failure throws into the empty catch with p_objMsg
                            // still null.
                            if (blnResult)
                            {
                                if (m_appVariables.m_hshMessageMap.Contains(p_strId))
                                {
                                    p_objMsg = (EdbMessage)m_appVariables.m_hshMessageMap[p_strId];
                                    m_appVariables.m_hshMessageMap.Remove(p_strId);
                                    blnResult = true;
                                }
                            }
                            // Removes the entry on every outcome, so no marker for this id stays
                            // behind when the lookup fails.
                            m_appVariables.m_hshMessageMap.Remove(p_strId);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    // Takes and removes the entry found by the cache check; a value of another
                    // type makes the cast throw into the outer catch, which logs it.
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        p_objMsg = (EdbMessage)m_appVariables.m_hshMessageMap[p_strId];
                        m_appVariables.m_hshMessageMap.Remove(p_strId);
                    }
                    blnResult = true;
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }
            
            return blnResult;
        }

        /// <summary>
        /// This method will return embedded attachment as 2013 Item
        /// </summary>
        /// <param name="p_strId"></param>
        /// <param name="p_mailBoxId"></param>
        /// <param name="p_strAttachmentTable"></param>
        /// <param name="p_emailItemWorker"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetEmbeddedAttachment_2013(string p_strId, string p_mailBoxId, string p_strAttachmentTable, out EmailItemWorker p_emailItemWorker)
        {
            // Same steps as the EdbMessage lookup, but the shared map key is id plus mailbox id,
            // e.g. "2A" and "m1" give "2Am1"; it returns an EmailItemWorker and does not check the
            // stop flag.
            bool blnResult = false;
            p_emailItemWorker = null;

            try
            {
                if (!m_appVariables.m_hshMessageMap.Contains(p_strId + p_mailBoxId))
                {
                    MsgParam clInnieParam = new MsgParam();
                    clInnieParam.boolIsPartial = false;

                    try
                    {
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            // Written through the indexer rather than Add, so an existing entry is
                            // overwritten instead of throwing.
                            m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }

                        if ((strType == null) || (strType == ""))
                            strType = "IPM.Note";

                        blnResult = EdbTable.FindRecord(
                            p_strAttachmentTable, 
                            p_strId, 
                            ref clInnieParam,
                            ref strType, 
                            m_appVariables);

                        // A failed lookup does not remove the marker here; it stays in the map
                        // under the combined key.
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            if (blnResult)
                            {
                                if (m_appVariables.m_hshMessageMap.Contains(p_strId + p_mailBoxId))
                                {
                                    p_emailItemWorker = (EmailItemWorker)m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId];
                                    m_appVariables.m_hshMessageMap.Remove(p_strId + p_mailBoxId);
                                    blnResult = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        // Cache hit: the entry is taken and removed, so a second call with the
                        // same key goes through the table lookup again.
                        p_emailItemWorker = (EmailItemWorker)m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId];
                        m_appVariables.m_hshMessageMap.Remove(p_strId + p_mailBoxId);
                    }
                    blnResult = true;
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return blnResult;
        }

        /// <summary>
        /// Retrieves an embedded message attachment as EmailItemWorker
        /// </summary>
        /// <param name="p_strId"></param>
        /// <param name="p_emailItemWorker"></param>
        /// <param name="p_strAttachmentTable"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetEmbeddedAttachment(string p_strId,string p_strAttachmentTable, out EmailItemWorker p_emailItemWorker)
        {
            // Same steps as the EdbMessage lookup keyed by the plain id, but it returns an
            // EmailItemWorker, does not check the stop flag, writes the marker through the indexer
            // and leaves it in place when the lookup fails.
            bool blnResult = false;
            p_emailItemWorker = null;

            try
            {
                if (!m_appVariables.m_hshMessageMap.Contains(p_strId))
                {
                    MsgParam clInnieParam = new MsgParam();
                    clInnieParam.boolIsPartial = false;

                    try
                    {
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            m_appVariables.m_hshMessageMap[p_strId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Find Record for Embedded Attachments");
                        if ((strType == null) || (strType == ""))
                            strType = "IPM.Note";
                        // The table name comes from the caller: "Msg" in SetFields, the current
                        // table's name in SetFields_2010.
                        blnResult = EdbTable.FindRecord(p_strAttachmentTable, p_strId, ref clInnieParam, ref strType, m_appVariables);
                        lock (m_appVariables.lock_hshMessageMap)
                        {
                            if (blnResult)
                            {
                                if (m_appVariables.m_hshMessageMap.Contains(p_strId))
                                {
                                    // Cast to EmailItemWorker; callers in this class treat a null
                                    // result as no embedded message.
                                    p_emailItemWorker = (EmailItemWorker)m_appVariables.m_hshMessageMap[p_strId];
                                    m_appVariables.m_hshMessageMap.Remove(p_strId);
                                    blnResult = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        p_emailItemWorker = (EmailItemWorker)m_appVariables.m_hshMessageMap[p_strId];
                        m_appVariables.m_hshMessageMap.Remove(p_strId);
                    }
                    blnResult = true;
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return blnResult;
        }

        /// <summary>
        /// To set all fields in attachment for Edb Version 2010
        /// </summary>
        /// <param name="p_dictColVal"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, EdbTable p_objTable)
        {
            bool blnSuccess = false;

            // Logs entry here and, inside the loop, every non-null key and first value at Info
            // level.
            EdbEngine.ObjectHolder.m_objLogFile.Info("In Set attachment fields");

            // Holds the T39 text, later parsed as the embedded message's file time.
            string strNumberOfAttachments = "";

            try
            {
                #region Set All Columns for attachments

                System.Collections.ArrayList columnValue;

                foreach (string strKey in p_dictColVal.Keys)
                {
                    columnValue = p_dictColVal[strKey];
                    try
                    {

                        if ((columnValue != null) && (columnValue[0] != null))
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Key " + strKey);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Value " + columnValue[0]);

                            switch (strKey)
                            {
                                #region Case "B7fff"
                                case "B7fff":
                                    {
                                        try
                                        {
                                            string attachContactPhoto = columnValue[0].ToString();
                                            if (attachContactPhoto == "True")
                                                AttachmentContactPhoto = true;
                                        }
                                        catch (Exception)
                                        {
                                            
                                        }
                                        break;
                                    }

                                #endregion

                                #region Case "S3001"
                                // In this layout S3001 carries the file name and Q674a the id,
                                // where SetFields reads S3707 and Q3f88.
                                case "S3001":
                                    m_strAttachmentFileName = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "Q674a"
                                case "Q674a":
                                    m_strAttachmentId = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "S3703"
                                case "S3703":
                                    m_strExtention = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "S3712"
                                case "S3712":
                                    {
                                        m_strContentId = columnValue[0].ToString();
                                        if ((m_strContentId != null) && (m_strContentId != ""))
                                        {
                                            IsHidden = true;
                                        }
                                        else
                                            IsHidden = false;
                                        break;
                                    }
                                #endregion

                                #region Case "S1a"
                                case "S1a":
                                    // S1a sets strType before the pass after the loop, so the
                                    // embedded lookup passes this type to FindRecord instead of
                                    // the default.
                                    strType = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "T39"
                                case "T39":
                                    strNumberOfAttachments = columnValue[0].ToString();
                                    break;
                                #endregion
                            }
                        }

                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace.ToString());
                    }
                }

                #endregion

                // No key in this loop sets IsEmbedded, so this branch runs only when it was set to
                // true through the internal setter before the call.
                if (IsEmbedded == true)
                {
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        columnValue = p_dictColVal["N67b0"];
                        if (columnValue != null)
                        {
                            if (columnValue[0] != null)
                            {
                                string strAttachmentId = columnValue[0].ToString();
                                EdbMessage p_objMsg;
                                // The embedded record is looked up in the same table as the
                                // attachment, named by p_objTable.
                                GetEmbeddedAttachment(strAttachmentId, p_objTable.m_strTableName, out p_objMsg);
                                Message = p_objMsg;
                                // Here the subject is always overwritten by the file name, even
                                // when that name is null or empty.
                                if (Message != null)
                                Message.strSubject = m_strAttachmentFileName;                                

                                try
                                {
                                    Message.SentOn = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                    Message.ReceivedTime = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                }
                                catch
                                {                                    
                                }

                                if (p_objMsg != null)
                                {
                                    // A found message registers this object under the Q674a id.
                                    m_appVariables.m_hshEmbeddedAttachment[m_strAttachmentId] = this;                                    
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same N3701 fallback as in SetFields: used only while m_btAttachmentData is
                    // still null.
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            columnValue = p_dictColVal["N3701"];
                            if (columnValue != null)
                            {
                                if (columnValue[0] != null)
                                {
                                    if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        m_btAttachmentData = (byte[])columnValue[0];
                                    }
                                    else
                                        m_btAttachmentData = EdbHelper.HexStringToByteArray(columnValue[0].ToString());
                                }
                            }
                        }
                    }
                }

                blnSuccess = true;
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            // Logged after the catch, so the name is reported on failure too.
            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment name " + m_strAttachmentFileName);

            return blnSuccess;
        }

        /// <summary>
        /// To set all fields in attachment for Edb Version 2010
        /// </summary>
        /// <param name="p_dictColVal"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields_2010(
            ref Dictionary<string, ArrayList> p_dictColVal, 
            EdbTable p_objTable, 
            out Attachment p_attachment)
        {
            bool blnSuccess = false;
            // Like the other SetFields_2010 overload, but it mirrors values into a new Attachment,
            // honours the stop flag and also reads the Le08 size.
            p_attachment = new Attachment();

            EdbEngine.ObjectHolder.m_objLogFile.Info("In Set attachment fields");

            string strNumberOfAttachments = "";

            try
            {
                #region Set All Columns for attachments

                System.Collections.ArrayList columnValue;

                foreach (string strKey in p_dictColVal.Keys)
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;

                    columnValue = p_dictColVal[strKey];
                    try
                    {

                        if ((columnValue != null) && (columnValue[0] != null))
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Key " + strKey);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Value " + columnValue[0]);

                            switch (strKey)
                            {
                                #region Case "B7fff"
                                case "B7fff":
                                    {
                                        try
                                        {
                                            string attachContactPhoto = columnValue[0].ToString();
                                            if (attachContactPhoto == "True")
                                                p_attachment.AttachmentContactPhoto = AttachmentContactPhoto = true;
                                        }
                                        catch (Exception)
                                        {
                                            
                                        }
                                        break;
                                    }

                                #endregion

                                #region Case "S3001"
                                case "S3001":
                                    p_attachment.FileName = m_strAttachmentFileName = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "Q674a"
                                case "Q674a":
                                    m_strAttachmentId = columnValue[0].ToString();
                                    try
                                    {
                                        // Non-numeric ids leave AttachmentLinkID unset; the text
                                        // id still keys the attachment map below.
                                        p_attachment.AttachmentLinkID = int.Parse(m_strAttachmentId);
                                    }
                                    catch
                                    {
                                        
                                    }
                                    break;
                                #endregion

                                #region Case "S3703"
                                case "S3703":
                                    p_attachment.Extension = m_strExtention = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "S3712"
                                case "S3712":
                                    {
                                        p_attachment.ContentID = m_strContentId = columnValue[0].ToString();
                                        if ((m_strContentId != null) && (m_strContentId != ""))
                                        {
                                            p_attachment.Hidden = IsHidden = true;
                                        }
                                        else
                                            p_attachment.Hidden = IsHidden = false;
                                        break;
                                    }
                                #endregion

                                #region Case "S1a"
                                case "S1a":
                                    strType = columnValue[0].ToString();
                                    break;
                                #endregion

                                #region Case "T39"
                                case "T39":
                                    strNumberOfAttachments = columnValue[0].ToString();
                                    break;
                                #endregion
                                #region Le08
                                case "Le08":
                                    try
                                    {
                                        if (columnValue[0] != null)                                            
                                        {
                                            // An unparsable Le08 value is caught right here, so
                                            // only the size is lost and the key counts as handled.
                                            p_attachment.FileSize = Convert.ToInt32(columnValue[0].ToString());
                                        }
                                    }
                                    catch
                                    { 
                                    }                                    
                                    break;
                                #endregion
                            }
                        }

                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace.ToString());
                    }
                }

                #endregion
                
                // As in the other 2010 overload, IsEmbedded must be set before the call for this
                // branch to run.
                if (IsEmbedded == true)
                {
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        columnValue = p_dictColVal["N67b0"];
                        if (columnValue != null)
                        {
                            if (columnValue[0] != null)
                            {
                                string strAttachmentId = columnValue[0].ToString();
                                EmailItemWorker emailItemWorker;
                                GetEmbeddedAttachment(strAttachmentId, p_objTable.m_strTableName, out emailItemWorker);
                                // Marked embedded even when the lookup found no worker.
                                p_attachment.IsEmbeded = true;
                                p_attachment.EmbeddedMessage = emailItemWorker;
                                // An embedded mail whose size is 0 takes the Le08 size, e.g.
                                // "51200" gives Size 51200; Le08 was read in the loop, so its key
                                // order does not matter here.
                                if ((emailItemWorker != null) && (emailItemWorker.m_oMail != null) &&
                                    (emailItemWorker.m_oMail.Size == 0))
                                {
                                    emailItemWorker.m_oMail.Size = p_attachment.FileSize;
                                }
                                // Overwrites the name with the S3001 value, which may be null or
                                // empty; the subject fills it in below.
                                p_attachment.FileName = m_strAttachmentFileName;
                                
                                
                                // Needs emailItemWorker and its m_oMail; a null one throws on the
                                // first access and the catch skips the rest. This variant sets no
                                // ".eml" extension.
                                try
                                {
                                    if (string.IsNullOrEmpty(p_attachment.FileName))
                                    {
                                        p_attachment.FileName = emailItemWorker.m_oMail.Subject.Replace('\0',' ');
                                    }
                                    if (string.IsNullOrEmpty(emailItemWorker.m_oMail.Subject))
                                    {
                                        emailItemWorker.m_oMail.Subject = m_strAttachmentFileName;
                                    }
                                    // The T39 text is parsed as a Windows file time for both the
                                    // sent and received times.
                                    emailItemWorker.m_oMail.SentOn = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                    emailItemWorker.m_oMail.ReceivedDateTime = DateTime.FromFileTime(long.Parse(strNumberOfAttachments));
                                }
                                catch
                                {
                                }   
                                // Publishes the Attachment under the Q674a id in the shared
                                // attachment map, the map from which GetAttachment takes and
                                // removes entries by id.
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    m_appVariables.m_hshAttachmentMap[m_strAttachmentId] = p_attachment;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            columnValue = p_dictColVal["N3701"];
                            if (columnValue != null)
                            {
                                if (columnValue[0] != null)
                                {
                                    if (columnValue[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        p_attachment.AsArray = (byte[])columnValue[0];
                                    }
                                    else
                                        p_attachment.AsArray = EdbHelper.HexStringToByteArray(columnValue[0].ToString());
                                }
                            }
                        }
                    }

                    // Same extension repair as in SetFields: a dotted name supplies the extension
                    // when the stored one is empty or has no leading dot.
                    if (!string.IsNullOrEmpty(p_attachment.FileName))
                    {
                        if (p_attachment.FileName.LastIndexOf('.') != -1)
                        {
                            if (
                                (string.IsNullOrEmpty(p_attachment.Extension)) ||
                                (
                                    (!string.IsNullOrEmpty(p_attachment.Extension)) &&
                                    (!p_attachment.Extension.StartsWith("."))
                                )
                               )
                            {
                                string extension = Path.GetExtension(p_attachment.FileName);
                                if (!string.IsNullOrEmpty(extension))
                                {
                                    p_attachment.Extension = extension;
                                }
                            }
                        } 
                    }
                    // A zero size is replaced by the byte count of AsArray.
                    if ((p_attachment.FileSize == 0) && (p_attachment.AsArray != null))
                    {
                        p_attachment.FileSize = p_attachment.AsArray.Length;
                    }
                }
                

                blnSuccess = true;
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment name " + m_strAttachmentFileName);

            return blnSuccess;

        }

        /// <summary>
        /// Returns no attachment
        /// </summary>
        /// <param name="p_strAttachmentId"></param>
        /// <param name="p_blIsPartial"></param>
        /// <param name="p_objAttachment"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAttachment(string p_strAttachmentId, bool p_blIsPartial, string p_strAttachmentTable, out EdbAttachment p_objAttachment)
        {
            bool blnSuccess = false;
            p_objAttachment = null;
            return blnSuccess;
        }                        

        /// <summary>
        /// Finds an attachment of a 2013 mailbox
        /// </summary>
        /// <param name="p_strAttachmentId"></param>
        /// <param name="p_mailBoxId"></param>
        /// <param name="p_blIsPartial"></param>
        /// <param name="p_strAttachmentTable"></param>
        /// <param name="p_Attachment"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAttachment_2013(
            string p_strAttachmentId, 
            string p_mailBoxId, 
            bool p_blIsPartial, 
            string p_strAttachmentTable, 
            out Attachment p_Attachment,
            EdbEngine.ApplicationVariables m_appVariables)
        {
            // Map entries are keyed by attachment id plus mailbox id, while FindRecord is called
            // with the attachment id alone.
            bool blnSuccess = false;
            p_Attachment = null;
            // strType starts as null and is passed by ref; nothing reads it after the call.
            string strType = null;
            try
            {
                // A cache hit on the combined key returns the stored Attachment and removes it,
                // skipping the table lookup and the size recount.
                if (!m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId + p_mailBoxId))
                {

                    MsgParam clInnieParam = new MsgParam();
                    // The caller's partial flag is passed through to the lookup.
                    clInnieParam.boolIsPartial = p_blIsPartial;

                    try
                    {
                        
                        blnSuccess = EdbTable.FindRecord(p_strAttachmentTable, p_strAttachmentId, ref clInnieParam, ref strType, m_appVariables);
                        
                        // A true FindRecord result is not enough: the Attachment must also be in
                        // the map under the combined key, otherwise p_Attachment stays null while
                        // the result is true.
                        if (blnSuccess)
                        {
                            if (m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId + p_mailBoxId))
                            {
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId + p_mailBoxId];
                                    m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId + p_mailBoxId);
                                }                                
                                blnSuccess = true;
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // The size is recounted from the bytes, overwriting any stored size, e.g. a
                    // 4096-byte array gives FileSize 4096.
                    if (p_Attachment != null)
                    {
                        if (p_Attachment.AsArray != null)
                        {
                            p_Attachment.FileSize = p_Attachment.AsArray.Length;
                        }
                    }
                }
                else
                {
                    lock (m_appVariables.lock_hshAttachmentMap)
                    {
                        p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId + p_mailBoxId];
                        m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId + p_mailBoxId);
                    }
                    blnSuccess = true;
                }
            }
            catch (Exception clException)
            {
                blnSuccess = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }
            finally
            {
                // Runs after every call, successful or not, so no m_hshEmbeddedAttachment entries
                // carry over into the next lookup.
                if (m_appVariables.m_hshEmbeddedAttachment.Count > 0)
                {
                    m_appVariables.m_hshEmbeddedAttachment.Clear();
                }
            }

            return blnSuccess;
        }

        /// <summary>
        /// Finds an attachment in the attachment tables
        /// </summary>
        /// <param name="p_strAttachmentId"></param>
        /// <param name="p_blIsPartial"></param>
        /// <param name="p_strAttachmentTable"></param>
        /// <param name="p_Attachment"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAttachment(string p_strAttachmentId,bool p_blIsPartial,string p_strAttachmentTable,out Attachment p_Attachment,EdbEngine.ApplicationVariables m_appVariables)
        {
            // Lookup order on a cache miss: the table chosen below, then the attachment map, then
            // m_hshEmbeddedAttachment, then table "1-24" again, and last table "1-A" if nothing
            // has succeeded.
            bool blnSuccess = false;
            p_Attachment = null;
            string strType = null;
            try
            {
                if (!m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                {
                                    
                    MsgParam clInnieParam = new MsgParam();
                    clInnieParam.boolIsPartial = p_blIsPartial;

                    try
                    {
                        // For page sizes of 16384 or 32768 the caller's table is searched; for
                        // other sizes the first of "1-23", "1-24" and "1-78271C" found in
                        // m_hshTabNameMap is used, and when none is present only a log line is
                        // written and the result stays false.
                        if (m_appVariables.m_intPageSize == 16384 || m_appVariables.m_intPageSize == 32768)
                        {
                            blnSuccess = EdbTable.FindRecord(p_strAttachmentTable, p_strAttachmentId, ref clInnieParam,
                                ref strType, m_appVariables);
                        }
                        else if (m_appVariables.m_hshTabNameMap.Contains("1-23"))
                        {
                            blnSuccess = EdbTable.FindRecord("1-23", p_strAttachmentId, ref clInnieParam, 
                                ref strType, m_appVariables);
                        }
                        else if (m_appVariables.m_hshTabNameMap.Contains("1-24"))
                        {
                            blnSuccess = EdbTable.FindRecord("1-24", p_strAttachmentId, ref clInnieParam,
                                ref strType, m_appVariables);

                        }
                        else if (m_appVariables.m_hshTabNameMap.Contains("1-78271C"))
                        {
                            blnSuccess = EdbTable.FindRecord("1-78271C", p_strAttachmentId, ref clInnieParam,
                                ref strType, m_appVariables);
                        }
                        else
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Niether 1-23 nor 1-24 present");
                        // After a successful lookup the Attachment is taken from the attachment
                        // map; if it is missing there, the embedded map is tried, and then table
                        // "1-24" is searched again.
                        if (blnSuccess)
                        {
                            if (m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                            {
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                    m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                }
                                blnSuccess = true;
                            }
                            else if (m_appVariables.m_hshEmbeddedAttachment.Contains(p_strAttachmentId))
                            {
                                p_Attachment =
                                    (Attachment)m_appVariables.m_hshEmbeddedAttachment[p_strAttachmentId];
                                // The embedded entry is removed once taken, like entries of the
                                // attachment map.
                                m_appVariables.m_hshEmbeddedAttachment.Remove(p_strAttachmentId);
                                blnSuccess = true;
                            }
                            else
                            {
                                // In this retry the FindRecord result becomes the method's result,
                                // even when no map entry appears for the id.
                                blnSuccess = EdbTable.FindRecord("1-24", p_strAttachmentId, ref clInnieParam, ref strType, m_appVariables);
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    if (blnSuccess)
                                    {
                                        if (m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                                        {
                                            p_Attachment = (Attachment) m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                            m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                            blnSuccess = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                    // Runs whenever the earlier attempts failed, including when no table name
                    // matched, and searches table "1-A" with the same parameters.
                    try
                    {
                        if (!blnSuccess)
                        {
                            blnSuccess = EdbTable.FindRecord("1-A", (p_strAttachmentId), ref clInnieParam, ref strType,
                                m_appVariables);

                            lock (m_appVariables.lock_hshAttachmentMap)
                            {
                                if (blnSuccess)
                                {
                                    if (m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                                    {
                                        p_Attachment = (Attachment) m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                        m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                        blnSuccess = true;
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception )
                    {
                         
                    }
                }
                else
                {
                    // Cache hit: the entry is returned and removed, so each stored attachment is
                    // handed out only once.
                    p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                    m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                    blnSuccess = true;
                }
                // On both paths the size is set from the byte count when bytes are present.
                if (p_Attachment != null)
                {
                    if (p_Attachment.AsArray != null)
                    {
                        p_Attachment.FileSize = p_Attachment.AsArray.Length;
                    }
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }
            finally
            {
                // Clears the embedded map after every call; failures while clearing are swallowed
                // so they cannot replace the result.
                try
                {
                    if (m_appVariables.m_hshEmbeddedAttachment.Count > 0)
                    {
                        m_appVariables.m_hshEmbeddedAttachment.Clear();
                    }
                }
                catch
                {
                }
            }
            return blnSuccess;
        }      

        /// <summary>
        /// Reads attachment record ids from subobjects data
        /// </summary>
        /// <param name="p_subObjectsData"></param>
        /// <param name="p_attachIDList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetAttachmentIds_2013(string p_subObjectsData, out string[] p_attachIDList)
        {
            bool isSuccess = false;
            int count = 0, attachCounter = 0;
            byte[] tempArray = null;
            // strSubOBjRecordSignature is searched for in the hex text, and its position in hex
            // characters, halved, gives a byte offset into tempArray.
            string strSubOBjRecordSignature = "182", nextBytesToReadInfo;
            int nextBytestoReadInd = 0, tempNumForHex = 0, recordStartPosition = 0;
            p_attachIDList = null;
            try
            {
                if (!string.IsNullOrEmpty(p_subObjectsData))
                {
                    // The hex text becomes bytes for the reader, while the text itself is still
                    // used for the signature search and the count.
                    tempArray = EdbHelper.HexStringToByteArray(p_subObjectsData);
                    if (tempArray != null)
                    {
                        BinaryReader binaryReader = new BinaryReader(new MemoryStream(tempArray));
                        // IndexOf counts hex characters, so a match at character 6 is byte 3; a
                        // match at an odd position falls to the lower byte by integer division.
                        recordStartPosition = p_subObjectsData.IndexOf(strSubOBjRecordSignature);
                        if (recordStartPosition != -1)
                        {
                            // The count is the single byte at hex characters 4 and 5, byte 2 of
                            // the data; e.g. "03" yields 3 ids.
                            nextBytesToReadInfo = p_subObjectsData.Substring(4, 2);
                            count = getNumberFromHexString(nextBytesToReadInfo);
                            // The array is sized before the count is tested, so a count of 0
                            // returns an empty array and false.
                            p_attachIDList = new string[count];
                            if (count > 0)
                            {
                                // Reading starts one byte after the signature's byte offset: with
                                // the signature at character 6 the reader moves to byte 4.
                                binaryReader.BaseStream.Position = recordStartPosition/2 + 1;
                                // The low four bits of this byte give the width in bytes of the
                                // key that follows; the high bits are dropped, e.g. 0x12 gives
                                // width 2.
                                nextBytestoReadInd = Convert.ToInt16(binaryReader.ReadByte().ToString()) & 0x0F;
                                tempNumForHex = getLocalPageKey(nextBytestoReadInd, binaryReader);
                                // The key is formatted as uppercase hex without padding, e.g. 300
                                // becomes "12C", and EdbHelper.GetEdb2013RecordIndex turns that
                                // into the id stored in the list.
                                p_attachIDList[attachCounter] =
                                    EdbHelper.GetEdb2013RecordIndex(tempNumForHex.ToString("X"), true);
                                attachCounter++;
                                if (count > 1)
                                {
                                    // Runs until attachCounter equals count; before each further
                                    // entry the reader skips two bytes, or three once
                                    // attachCounter passes 127.
                                    for (; attachCounter != count; attachCounter++)
                                    {
                                        binaryReader.BaseStream.Position += 1;
                                        // Example: for the second entry (attachCounter 1) two
                                        // bytes are skipped in all; from attachCounter 128 on,
                                        // three.
                                        if (attachCounter <= 127)
                                        {
                                            binaryReader.BaseStream.Position += 1;
                                        }
                                        else
                                        {
                                            binaryReader.BaseStream.Position += 2;
                                        }
                                        nextBytestoReadInd = Convert.ToInt16(binaryReader.ReadByte().ToString()) &
                                                             0x0F;
                                        tempNumForHex = getLocalPageKey(nextBytestoReadInd, binaryReader);
                                        p_attachIDList[attachCounter] =
                                            EdbHelper.GetEdb2013RecordIndex(tempNumForHex.ToString("X"), true);
                                    }
                                }
                                // Reached only when the count is above zero and no read failed; a
                                // short buffer makes the reader throw, the catch logs it, and the
                                // partly filled array stays in p_attachIDList while false is
                                // returned.
                                isSuccess = true;
                            }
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
        /// Reads a key whose width the indicator gives: 1 reads one unsigned byte (0 to 255), 2 a
        /// signed little-endian Int16, 4 a signed little-endian Int32; any other width returns 0
        /// without moving the stream, so the next read starts where this key would have been.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getLocalPageKey(int f_nextByteToReadIndicator, BinaryReader f_binaryReader)
        {
            int localPageKey = f_nextByteToReadIndicator;

            switch (localPageKey)
            {
                case 1:
                    {
                        // The byte goes through its decimal text and back into a number, which
                        // gives the same value from 0 to 255.
                        return Convert.ToInt16(f_binaryReader.ReadByte().ToString());
                    }
                case 2:
                    {
                        // A 16-bit key above 0x7FFF comes back negative, e.g. bytes FF FF give -1,
                        // which then formats as "FFFFFFFF".
                        return f_binaryReader.ReadInt16();
                    }
                case 4:
                    {
                        return f_binaryReader.ReadInt32();
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Turns hex text into a number according to the length of its decoded bytes: one byte is
        /// parsed directly as hex, two or four bytes are read by BitConverter in the machine's byte
        /// order, and other lengths or a null decode give 0. Example: "0A" gives 10, and "0A00"
        /// gives 10 on a little-endian machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getNumberFromHexString(string f_tempNo)
        {
            int result = 0;
            byte[] bytes = EdbHelper.HexStringToByteArray(f_tempNo);
            if (bytes != null)
            {
                switch (bytes.Length)
                {
                    case 1:
                        {
                            result = int.Parse(f_tempNo, System.Globalization.NumberStyles.HexNumber);
                            break;
                        }
                    case 2:
                        {
                            result = BitConverter.ToInt16(bytes, 0);
                            break;
                        }
                    case 4:
                        {
                            result = BitConverter.ToInt32(bytes, 0);
                            break;
                        }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the attachment id list into single ids
        /// </summary>
        /// <param name="p_strN67b3"></param>
        /// <param name="p_strAttachmentIds"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAttachmentIds(string p_strN67b3, out string[] p_strAttachmentIds)
        {
            p_strAttachmentIds = null;
            int intCount = 0;
            bool blnSuccess = false;

            try
            {

                // The text must be a non-empty multiple of 24 characters; any other length returns
                // false with a null array, and a null string throws, is logged and also returns
                // false.
                if (p_strN67b3.Length % 24 == 0 && p_strN67b3.Length != 0)
                {
                    int intIndex = 0;
                    p_strAttachmentIds = new string[p_strN67b3.Length / 24];

                    intCount = p_strN67b3.Length / 24;

                    for (int intCounter = 0; intCounter < intCount; intCounter++)
                    {
                        // Each 24-character block keeps its first 16 characters and drops the last
                        // 8. Example: a 48-character string gives two ids, taken from characters 0
                        // to 15 and 24 to 39.
                        p_strAttachmentIds[intCounter] = p_strN67b3.Substring(intIndex, 24);
                        p_strAttachmentIds[intCounter] =
                            p_strAttachmentIds[intCounter].Substring(0, p_strAttachmentIds[intCounter].Length - 8);
                        intIndex = intIndex + 24;
                    }
                    blnSuccess = true;
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }
            return blnSuccess;
        }

        /// <summary>
        /// Writes the attachment data to a temporary file
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateAttachmentFile()
        {
            // Returns the path that was written, or an empty string when the name is empty or any
            // step fails.
            string strTempFileName = "";
            string strDataPath = "";
            try
            {
                // Files go into a temp2 folder under the process's current directory, built with
                // backslash separators; the folder is not created here, so FileStream throws if it
                // is missing and the method returns an empty string.
                strDataPath = System.Environment.CurrentDirectory + "\\temp2";

                if (m_strAttachmentFileName != "")
                {
                    // The base path is normalised to end in exactly one backslash, so the prefix
                    // test below cannot match a sibling folder such as temp2x.
                    string strBasePath = Path.GetFullPath(strDataPath).TrimEnd('\\') + "\\";
                    strDataPath = strDataPath + "\\" + m_strAttachmentFileName;
                    string strFullPath = Path.GetFullPath(strDataPath);
                    // Rejects names that resolve outside temp2 or to temp2 itself, such as
                    // "..\\a.txt" or "."; the IOException is logged by the outer catch and an
                    // empty string is returned.
                    if (!strFullPath.StartsWith(strBasePath, StringComparison.OrdinalIgnoreCase) ||
                        strFullPath.Length == strBasePath.Length)
                    {
                        throw new IOException("Attachment file name does not denote a file in " + strBasePath);
                    }
                    // FileMode.Create replaces an existing file of the same name.
                    FileStream fs = new FileStream(strDataPath, FileMode.Create);

                    BinaryWriter TempWrite = new BinaryWriter(fs);

                    try
                    {
                        // If m_btAttachmentData is null, Write throws and the catch logs it,
                        // leaving an empty file behind while an empty string is returned.
                        TempWrite.Write(this.m_btAttachmentData);
                        // The path is returned only after the write has succeeded.
                        strTempFileName = strDataPath;
                    }
                    catch (Exception clException)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
                    }
                    finally
                    {
                        // Closing the writer also closes the FileStream beneath it.
                        TempWrite.Close();
                    }
                }
            }
            catch (Exception clException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(clException.StackTrace);
            }

            return strTempFileName;
        }
    }
}
