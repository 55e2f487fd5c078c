using System;
using System.Collections;
using System.IO;
using Logger;
using MimeKit;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Writes a mail item (as the readers hand it out) to an .eml file with MimeKit.
    /// </summary>
    public class MailManipulator
    {
        #region Variables
        private const string CLASS_NAME = "MailManipulator";
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        #endregion

        #region Methods
        /// <summary>
        /// Writes the mail, its bodies and its attachments (an attached mail as a message/rfc822
        /// part) to an .eml file. Without a path the file is made in the temp folder and the mail's
        /// m_strEMLFilePath is set to it.
        /// </summary>
        /// <param name="p_objMail">the mail</param>
        /// <param name="p_strEmlPath">path of the .eml file to write</param>
        /// <param name="p_strTempFolderPath">folder for the .eml file when no path is given</param>
        /// <returns>true if the file was written</returns>
        public bool convertEmailItemToEml(ref Mail p_objMail, string p_strEmlPath, string p_strTempFolderPath)
        {
            bool blStatus = false;
            try
            {
                if (string.IsNullOrEmpty(p_strEmlPath))
                {
                    p_strEmlPath = Path.Combine(p_strTempFolderPath, Guid.NewGuid().ToString() + ".eml");
                    p_objMail.m_strEMLFilePath = p_strEmlPath;
                }
                string strFolderPath = Path.GetDirectoryName(Path.GetFullPath(p_strEmlPath));
                Directory.CreateDirectory(strFolderPath);

                MimeMessage objMessage = CreateMimeMessage(p_objMail);
                objMessage.WriteTo(p_strEmlPath);
                blStatus = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "convertEmailItemToEml", ex);
            }
            return blStatus;
        }

        /// <summary>
        /// Builds the MIME message of a mail.
        /// </summary>
        private MimeMessage CreateMimeMessage(Mail p_objMail)
        {
            MimeMessage objMessage = new MimeMessage();
            if (!string.IsNullOrEmpty(p_objMail.SenderName) || !string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
            {
                objMessage.From.Add(ToMailbox(p_objMail.SenderName, p_objMail.SenderEmailAddress));
            }
            AddAddresses(objMessage.To, p_objMail.To);
            AddAddresses(objMessage.Cc, p_objMail.CC);
            AddAddresses(objMessage.Bcc, p_objMail.BCC);
            objMessage.Subject = p_objMail.Subject ?? string.Empty;
            if (p_objMail.SentOn.Year > 1601)
            {
                objMessage.Date = new DateTimeOffset(p_objMail.SentOn);
            }
            if (!string.IsNullOrEmpty(p_objMail.InternetMessageID))
            {
                objMessage.MessageId = p_objMail.InternetMessageID.Trim().Trim('<', '>');
            }
            if (p_objMail.Importance == (int)Importance.High)
            {
                objMessage.Importance = MessageImportance.High;
            }
            else if (p_objMail.Importance == (int)Importance.Low)
            {
                objMessage.Importance = MessageImportance.Low;
            }

            BodyBuilder objBuilder = new BodyBuilder();
            objBuilder.TextBody = p_objMail.Body;
            objBuilder.HtmlBody = p_objMail.HTMLBody;
            if (string.IsNullOrEmpty(objBuilder.HtmlBody) && p_objMail.ByteArrHtmlBody != null)
            {
                objBuilder.HtmlBody = System.Text.Encoding.UTF8.GetString(p_objMail.ByteArrHtmlBody);
            }
            AddAttachments(objBuilder, ((GenericMessageItem)p_objMail).Attachments);
            objMessage.Body = objBuilder.ToMessageBody();
            if (string.IsNullOrEmpty(p_objMail.Body) && !string.IsNullOrEmpty(p_objMail.RTFBody))
            {
                // an RTF body is no plain text: a text/rtf part, ahead of the HTML body and the attachments
                TextPart objRtf = new TextPart("rtf") { Text = p_objMail.RTFBody };
                objMessage.Body = string.IsNullOrEmpty(objBuilder.HtmlBody) && objBuilder.Attachments.Count == 0 ? (MimeEntity)objRtf : new Multipart("mixed") { objRtf, objMessage.Body };
            }
            objMessage.Prepare(EncodingConstraint.SevenBit);
            return objMessage;
        }

        /// <summary>
        /// Adds the attachments: data, a file, or an attached mail.
        /// </summary>
        private void AddAttachments(BodyBuilder p_objBuilder, ArrayList p_arlAttachments)
        {
            if (p_arlAttachments == null)
            {
                return;
            }
            foreach (object objEntry in p_arlAttachments)
            {
                Attachment objAttachment = objEntry as Attachment;
                if (objAttachment == null)
                {
                    continue;
                }
                string strFileName = string.IsNullOrEmpty(objAttachment.FileName) ? objAttachment.DisplayName : objAttachment.FileName;
                if (string.IsNullOrEmpty(strFileName))
                {
                    strFileName = "attachment";
                }
                MimeEntity objEntity = null;
                Mail objEmbeddedMail = objAttachment.EmbeddedMessage as Mail;
                if (objEmbeddedMail != null)
                {
                    objEntity = new MessagePart { Message = CreateMimeMessage(objEmbeddedMail) };
                    objEntity.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) { FileName = strFileName };
                    p_objBuilder.Attachments.Add(objEntity);
                }
                else if (objAttachment.AsArray != null)
                {
                    objEntity = p_objBuilder.Attachments.Add(strFileName, objAttachment.AsArray);
                }
                else if (!string.IsNullOrEmpty(objAttachment.Attachment_Path) && File.Exists(objAttachment.Attachment_Path))
                {
                    objEntity = p_objBuilder.Attachments.Add(objAttachment.Attachment_Path);
                }
                if (objEntity != null && !string.IsNullOrEmpty(objAttachment.ContentID))
                {
                    objEntity.ContentId = objAttachment.ContentID.Trim('<', '>');
                }
            }
        }

        /// <summary>
        /// Adds a list of addresses separated by semicolons or commas ("name &lt;address&gt;" or
        /// bare); one that is no address is kept as a name.
        /// </summary>
        private void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            if (string.IsNullOrEmpty(p_strAddresses))
            {
                return;
            }
            foreach (string strAddress in p_strAddresses.Split(';'))
            {
                InternetAddressList objParsed;
                if (strAddress.Trim().Length == 0)
                {
                    continue;
                }
                if (InternetAddressList.TryParse(strAddress, out objParsed))
                {
                    p_objList.AddRange(objParsed);
                }
                else
                {
                    p_objList.Add(new MailboxAddress(strAddress.Trim(), string.Empty));
                }
            }
        }

        private MailboxAddress ToMailbox(string p_strName, string p_strAddress)
        {
            MailboxAddress objAddress;
            if (!MailboxAddress.TryParse(p_strAddress ?? string.Empty, out objAddress))
            {
                return new MailboxAddress(p_strName ?? p_strAddress, string.Empty);
            }
            if (!string.IsNullOrEmpty(p_strName) && p_strName != p_strAddress)
            {
                objAddress.Name = p_strName;
            }
            return objAddress;
        }
        #endregion
    }
}
