/*
 * Exports messaging items as .eml files. The program's writer loading calls
 * EmlWriterFactory.CreateInstance for a new writer. WriteItem, overridden from WriterBase, either
 * copies a mail's existing .eml file or builds a MIME message with MimeKit from the item's fields,
 * and returns the path it wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Writers;

namespace EMLWriter
{
    #region EmlWriterFactory class
    /// <summary>
    /// Factory the program names in XML\Writer.xml for the EML export.
    /// </summary>
    public class EmlWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            return new EmlWriter(p_objCreateParam);
        }
    }
    #endregion

    #region EmlWriter class
    /// <summary>
    /// Writes each item as an .eml file: a mail whose reader already made its .eml is copied as it is,
    /// any other item is built as a MIME message (MimeKit) from its properties.
    /// </summary>
    public class EmlWriter : WriterBase
    {
        private const string CLASS_NAME = "EmlWriter";
        /// <summary>
        /// Fixed identity returned by GetWriterID, the same for every instance.
        /// </summary>
        private static readonly Guid m_objWriterID = new Guid("6F1B7C2E-3D4A-4E8B-9C21-7A5D0E4F1B02");

        public EmlWriter(CreateWriterParams p_objWriterParams)
            : base(p_objWriterParams, CLASS_NAME)
        {
        }

        public override Guid GetWriterID()
        {
            return m_objWriterID;
        }

        protected override string WriteItem(Folder p_objFolder, CreateParams p_objParams)
        {
            GenericMessageItem f_objItem = p_objParams.objGenericMsgItem;
            string f_strPath = GetUniqueFilePath(p_objParams, ".eml");
            Mail f_objMail = f_objItem as Mail;
            // File.Exists is false for a missing or null path, so such mails are built from their
            // fields instead. This File.Copy overload does not overwrite, so it throws if the
            // target already exists.
            if (f_objMail != null && File.Exists(f_objMail.m_strEMLFilePath))
            {
                File.Copy(f_objMail.m_strEMLFilePath, f_strPath);
                return f_strPath;
            }

            MimeMessage f_objMessage = new MimeMessage();
            f_objMessage.From.Add(GetFrom(f_objItem));
            f_objMessage.To.AddRange(GetAddresses(f_objItem.To));
            f_objMessage.Cc.AddRange(GetAddresses(f_objItem.CC));
            f_objMessage.Bcc.AddRange(GetAddresses(f_objItem.BCC));
            // A null subject becomes empty. A SentOn of DateTime.MinValue counts as unset and
            // leaves the message's own Date.
            f_objMessage.Subject = f_objItem.Subject ?? string.Empty;
            if (f_objItem.SentOn != DateTime.MinValue)
                f_objMessage.Date = f_objItem.SentOn;

            BodyBuilder f_objBody = new BodyBuilder();
            f_objBody.TextBody = GetBodyText(f_objItem);
            f_objBody.HtmlBody = GetHtmlBody(f_objItem);
            foreach (KeyValuePair<string, byte[]> f_objAttachment in GetAttachments(f_objItem))
                f_objBody.Attachments.Add(f_objAttachment.Key, f_objAttachment.Value);
            // ToMessageBody combines the text part, the HTML part and the attachments into one
            // body, which is multipart when more than one is present.
            f_objMessage.Body = f_objBody.ToMessageBody();
            f_objMessage.WriteTo(f_strPath);
            return f_strPath;
        }
    }
    #endregion
}
