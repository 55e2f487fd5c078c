// Stand-in for Chilkat.Email (the e-mail object of the commercial Chilkat .NET library), which can't be
// had here. An adapter over MimeKit with just the members the engine (004) and the preview controls
// (006) call: load/save an .eml, read its addresses, date, subject, bodies, headers and attachments,
// and build a message from parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Chilkat
{
    /// <summary>
    /// One e-mail message, read from or written to MIME text.
    /// </summary>
    public class Email
    {
        #region Variables
        private MimeMessage m_objMessage = new MimeMessage();
        private string m_strTextBody;
        private string m_strHtmlBody;
        private string m_strCharset;
        private readonly List<MimeEntity> m_lstAttachments = new List<MimeEntity>();
        private bool m_bBodyChanged;
        #endregion

        #region Properties
        /// <summary>
        /// This stub only stores the value and nothing here reads it. In Chilkat, setting it to
        /// true makes LastErrorText carry more detailed information.
        /// </summary>
        public bool VerboseLogging { get; set; }

        public string Subject
        {
            get { return m_objMessage.Subject ?? string.Empty; }
            set { m_objMessage.Subject = value ?? string.Empty; }
        }

        /// <summary>
        /// The sender as "name &lt;address&gt;"; set it to a name, an address or both.
        /// </summary>
        public string From
        {
            get { return m_objMessage.From.Count > 0 ? m_objMessage.From[0].ToString() : string.Empty; }
            set
            {
                MailboxAddress objAddress = ToMailbox(value, value);
                m_objMessage.From.Clear();
                m_objMessage.From.Add(objAddress);
            }
        }

        public string FromAddress
        {
            get { return FromMailbox() == null ? string.Empty : FromMailbox().Address; }
            set
            {
                MailboxAddress objFrom = FromMailbox();
                From = (objFrom == null || string.IsNullOrEmpty(objFrom.Name)) ? value : MailboxText(objFrom.Name, value);
            }
        }

        public string FromName
        {
            get { return FromMailbox() == null ? string.Empty : FromMailbox().Name ?? string.Empty; }
            set
            {
                MailboxAddress objFrom = FromMailbox();
                m_objMessage.From.Clear();
                m_objMessage.From.Add(new MailboxAddress(value ?? string.Empty, objFrom == null ? string.Empty : objFrom.Address));
            }
        }

        /// <summary>
        /// The date of the message in UTC.
        /// </summary>
        public DateTime EmailDate
        {
            get { return m_objMessage.Date.UtcDateTime; }
            set { m_objMessage.Date = new DateTimeOffset(value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc)); }
        }

        /// <summary>
        /// The date of the message in local time.
        /// </summary>
        public DateTime LocalDate
        {
            get { return m_objMessage.Date.LocalDateTime; }
            set { m_objMessage.Date = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Local)); }
        }

        /// <summary>
        /// The plain-text body.
        /// </summary>
        public string Body
        {
            get { return m_strTextBody ?? string.Empty; }
            set { m_strTextBody = value; m_bBodyChanged = true; }
        }

        /// <summary>
        /// The charset of the message: the one declared by its HTML body or its text part.
        /// </summary>
        public string Charset
        {
            // This property is read-only in this stub, whereas Chilkat lets the charset be set.
            // Here the charset changes only through LoadEml, SetHtmlBody (when a charset match is
            // found) or SetMbHtmlBody.
            get { return m_strCharset; }
        }

        public int NumAttachments
        {
            get { return m_lstAttachments.Count; }
        }

        public int NumTo
        {
            get { return m_objMessage.To.Mailboxes.Count(); }
        }

        public int NumCC
        {
            get { return m_objMessage.Cc.Mailboxes.Count(); }
        }

        public int NumBcc
        {
            get { return m_objMessage.Bcc.Mailboxes.Count(); }
        }

        /// <summary>
        /// Size of the whole MIME text in bytes.
        /// </summary>
        public int Size
        {
            get
            {
                PrepareBody();
                using (MemoryStream objStream = new MemoryStream())
                {
                    m_objMessage.WriteTo(objStream);
                    return (int)objStream.Length;
                }
            }
        }

        /// <summary>
        /// The header block of the message (everything before the first empty line).
        /// </summary>
        public string Header
        {
            get
            {
                string strMime = GetMime();
                int iEnd = strMime.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (iEnd < 0)
                {
                    iEnd = strMime.IndexOf("\n\n", StringComparison.Ordinal);
                }
                return iEnd < 0 ? strMime : strMime.Substring(0, iEnd);
            }
        }
        #endregion

        #region Load and save
        public bool LoadEml(string p_strPath)
        {
            try
            {
                m_objMessage = MimeMessage.Load(p_strPath);
                m_strTextBody = m_objMessage.TextBody;
                m_strHtmlBody = m_objMessage.HtmlBody;
                TextPart objTextPart = m_objMessage.BodyParts.OfType<TextPart>().FirstOrDefault();
                m_strCharset = objTextPart == null ? null : objTextPart.ContentType.Charset;
                m_lstAttachments.Clear();
                m_lstAttachments.AddRange(m_objMessage.Attachments);
                m_bBodyChanged = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SaveEml(string p_strPath)
        {
            try
            {
                PrepareBody();
                m_objMessage.WriteTo(p_strPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The whole message as MIME text.
        /// </summary>
        public string GetMime()
        {
            PrepareBody();
            return m_objMessage.ToString();
        }

        /// <summary>
        /// Builds the MIME body from the bodies and attachments set since it was last built.
        /// </summary>
        private void PrepareBody()
        {
            if (m_bBodyChanged)
            {
                BodyBuilder objBuilder = new BodyBuilder();
                objBuilder.TextBody = m_strTextBody;
                objBuilder.HtmlBody = m_strHtmlBody;
                foreach (MimeEntity objAttachment in m_lstAttachments)
                {
                    objBuilder.Attachments.Add(objAttachment);
                }
                m_objMessage.Body = objBuilder.ToMessageBody();
                m_objMessage.Prepare(EncodingConstraint.SevenBit);
                m_bBodyChanged = false;
            }
        }
        #endregion

        #region Bodies
        public bool HasPlainTextBody()
        {
            return m_strTextBody != null;
        }

        public string GetPlainTextBody()
        {
            return m_strTextBody;
        }

        public bool HasHtmlBody()
        {
            return m_strHtmlBody != null;
        }

        public string GetHtmlBody()
        {
            return m_strHtmlBody;
        }

        /// <summary>
        /// Sets the HTML body; a charset declared in its meta tag becomes the message's charset.
        /// </summary>
        public void SetHtmlBody(string p_strHtml)
        {
            m_strHtmlBody = p_strHtml;
            m_bBodyChanged = true;
            Match objMatch = Regex.Match(p_strHtml ?? string.Empty, "charset\\s*=\\s*[\"']?([A-Za-z0-9_.:-]+)", RegexOptions.IgnoreCase);
            if (objMatch.Success)
            {
                m_strCharset = objMatch.Groups[1].Value;
            }
        }

        /// <summary>
        /// Sets the HTML body from bytes in the given charset.
        /// </summary>
        public bool SetMbHtmlBody(string p_strCharset, byte[] p_btHtml)
        {
            Encoding objEncoding;
            try
            {
                objEncoding = Encoding.GetEncoding(p_strCharset);
            }
            catch (ArgumentException)
            {
                return false;
            }
            m_strHtmlBody = objEncoding.GetString(p_btHtml);
            m_strCharset = p_strCharset;
            m_bBodyChanged = true;
            return true;
        }

        /// <summary>
        /// This method always returns true in this stub and simply replaces the stored HTML body,
        /// while Chilkat reports a failure by returning false.
        /// </summary>
        public bool AddHtmlAlternativeBody(string p_strHtml)
        {
            m_strHtmlBody = p_strHtml;
            m_bBodyChanged = true;
            return true;
        }
        #endregion

        #region Addresses
        public string GetTo(int p_iIndex)
        {
            return m_objMessage.To.Mailboxes.ElementAt(p_iIndex).ToString();
        }

        public string GetCC(int p_iIndex)
        {
            return m_objMessage.Cc.Mailboxes.ElementAt(p_iIndex).ToString();
        }

        public string GetBcc(int p_iIndex)
        {
            return m_objMessage.Bcc.Mailboxes.ElementAt(p_iIndex).ToString();
        }

        /// <summary>
        /// This method always returns true in this stub, as do AddCC and AddBcc, even when MimeKit
        /// cannot parse the address; ToMailbox then keeps the address as written. Chilkat returns
        /// false when adding the recipient fails.
        /// </summary>
        public bool AddTo(string p_strName, string p_strAddress)
        {
            m_objMessage.To.Add(ToMailbox(p_strName, p_strAddress));
            return true;
        }

        public bool AddCC(string p_strName, string p_strAddress)
        {
            m_objMessage.Cc.Add(ToMailbox(p_strName, p_strAddress));
            return true;
        }

        public bool AddBcc(string p_strName, string p_strAddress)
        {
            m_objMessage.Bcc.Add(ToMailbox(p_strName, p_strAddress));
            return true;
        }

        /// <summary>
        /// Adds a list of addresses separated by commas or semicolons.
        /// </summary>
        public bool AddMultipleTo(string p_strAddresses)
        {
            return AddMultiple(m_objMessage.To, p_strAddresses);
        }

        public bool AddMultipleCC(string p_strAddresses)
        {
            return AddMultiple(m_objMessage.Cc, p_strAddresses);
        }

        public bool AddMultipleBcc(string p_strAddresses)
        {
            return AddMultiple(m_objMessage.Bcc, p_strAddresses);
        }
        #endregion

        #region Headers and attachments
        public void AddHeaderField(string p_strName, string p_strValue)
        {
            m_objMessage.Headers.Add(p_strName, p_strValue ?? string.Empty);
        }

        public void AddDataAttachment(string p_strFileName, byte[] p_btData)
        {
            AttachmentCollection objAttachments = new AttachmentCollection();
            m_lstAttachments.Add(objAttachments.Add(p_strFileName, p_btData ?? new byte[0]));
            m_bBodyChanged = true;
        }

        public string GetAttachmentFilename(int p_iIndex)
        {
            MimeEntity objAttachment = m_lstAttachments[p_iIndex];
            MimePart objPart = objAttachment as MimePart;
            return objPart != null ? objPart.FileName : objAttachment.ContentDisposition?.FileName ?? objAttachment.ContentType.Name;
        }

        public string GetAttachmentContentID(int p_iIndex)
        {
            return m_lstAttachments[p_iIndex].ContentId;
        }

        /// <summary>
        /// The decoded content of an attachment (an attached message as its MIME text).
        /// </summary>
        public byte[] GetAttachmentData(int p_iIndex)
        {
            using (MemoryStream objStream = new MemoryStream())
            {
                MimeEntity objAttachment = m_lstAttachments[p_iIndex];
                MimePart objPart = objAttachment as MimePart;
                MessagePart objMessagePart = objAttachment as MessagePart;
                if (objPart != null && objPart.Content != null)
                {
                    objPart.Content.DecodeTo(objStream);
                }
                else if (objMessagePart != null)
                {
                    objMessagePart.Message.WriteTo(objStream);
                }
                return objStream.ToArray();
            }
        }
        #endregion

        #region Helpers
        private MailboxAddress FromMailbox()
        {
            return m_objMessage.From.Mailboxes.FirstOrDefault();
        }

        private static string MailboxText(string p_strName, string p_strAddress)
        {
            return new MailboxAddress(p_strName ?? string.Empty, p_strAddress ?? string.Empty).ToString();
        }

        /// <summary>
        /// A mailbox from a name and an address; an address that is not one stays as written.
        /// </summary>
        private static MailboxAddress ToMailbox(string p_strName, string p_strAddress)
        {
            MailboxAddress objParsed;
            if (MailboxAddress.TryParse(p_strAddress ?? string.Empty, out objParsed))
            {
                if (!string.IsNullOrEmpty(p_strName) && p_strName != p_strAddress)
                {
                    objParsed.Name = p_strName;
                }
                return objParsed;
            }
            return new MailboxAddress(p_strName ?? string.Empty, p_strAddress ?? string.Empty);
        }

        private static bool AddMultiple(InternetAddressList p_objList, string p_strAddresses)
        {
            InternetAddressList objParsed;
            if (string.IsNullOrEmpty(p_strAddresses) || !InternetAddressList.TryParse(p_strAddresses.Replace(';', ','), out objParsed))
            {
                return false;
            }
            p_objList.AddRange(objParsed);
            return true;
        }
        #endregion
    }
}
