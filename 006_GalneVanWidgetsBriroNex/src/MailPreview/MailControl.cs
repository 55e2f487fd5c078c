using System;
using System.IO;
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// A word or phrase to highlight in a previewed mail.
    /// </summary>
    public class HighlightTokens
    {
        public string Token;
    }

    /// <summary>
    /// Mail preview: its body kinds, header fields and attachment handling. Minimal: it holds the members
    /// the presenters use; the mail preview issue fills the control.
    /// </summary>
    public class MailControl
    {
        public enum BodyType
        {
            RTF_HTML,
            RTF,
            Text
        }

        public enum AttributeName
        {
            From,
            To,
            CC,
            BCC,
            Subject,
            Date
        }

        public enum PreviewAttachment
        {
            PreviewCross
        }

        public enum AttachmentUITheme
        {
            Default
        }

        /// <summary>
        /// Folder an attachment is written to for its preview.
        /// </summary>
        public static string m_strPreViewFolderPath;

        public delegate byte[] GetAttachmentData(Object SelectedAttachmentID);

        /// <summary>
        /// Asks for the bytes of the attachment whose id is the Tag of the clicked item.
        /// </summary>
        public event GetAttachmentData EventGetSelectedAttachmentData;

        /// <summary>
        /// Writes the clicked attachment into the preview folder under its shown name.
        /// </summary>
        public void AttachmentPreview_Click(object sender, EventArgs e)
        {
            ToolStripItem l_objItem = (ToolStripItem)sender;
            byte[] l_bytData = EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(l_objItem.Tag);
            if (l_bytData != null)
                File.WriteAllBytes(Path.Combine(m_strPreViewFolderPath, l_objItem.Text), l_bytData);
        }
    }
}
