using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MimeKit.Text;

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
    /// Mail preview: the header fields, the body and the attachment list of a mail. An attachment
    /// opens on a double-click (written to the preview folder, then opened by the shell) and its
    /// context menu saves it to a chosen path.
    /// </summary>
    public class MailControl : UserControl
    {
        #region Members
        private const string CLASS_NAME = "MailControl";
        private static Logger.ExceptionLogger m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);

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

        private TableLayoutPanel m_tableLayoutPanelHeader;
        private RichTextBox m_richTextBoxBody;
        private WebBrowser m_webBrowserBody;
        private ToolStrip m_toolStripAttachments;
        private ContextMenuStrip m_contextMenuAttachment;
        #endregion

        #region Constructors
        public MailControl()
        {
            m_richTextBoxBody = new RichTextBox();
            m_richTextBoxBody.Name = "m_richTextBoxBody";
            m_richTextBoxBody.Dock = DockStyle.Fill;
            m_richTextBoxBody.ReadOnly = true;
            m_richTextBoxBody.BackColor = Color.White;
            m_toolStripAttachments = new ToolStrip();
            m_toolStripAttachments.Name = "m_toolStripAttachments";
            m_toolStripAttachments.Dock = DockStyle.Top;
            m_toolStripAttachments.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStripAttachments.LayoutStyle = ToolStripLayoutStyle.Flow;
            m_toolStripAttachments.Visible = false;
            m_tableLayoutPanelHeader = new TableLayoutPanel();
            m_tableLayoutPanelHeader.Dock = DockStyle.Top;
            m_tableLayoutPanelHeader.AutoSize = true;
            m_tableLayoutPanelHeader.ColumnCount = 2;
            m_tableLayoutPanelHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tableLayoutPanelHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            m_contextMenuAttachment = new ContextMenuStrip();
            m_contextMenuAttachment.Items.Add("Open", null, AttachmentPreview_Click);
            m_contextMenuAttachment.Items.Add("Save As...", null, AttachmentSave_Click);
            this.Controls.Add(m_richTextBoxBody);
            this.Controls.Add(m_toolStripAttachments);
            this.Controls.Add(m_tableLayoutPanelHeader);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empties the header, the body and the attachment list.
        /// </summary>
        public void ClearAll()
        {
            m_tableLayoutPanelHeader.Controls.Clear();
            m_tableLayoutPanelHeader.RowCount = 0;
            m_richTextBoxBody.Clear();
            m_richTextBoxBody.Visible = true;
            if (m_webBrowserBody != null)
                m_webBrowserBody.Visible = false;
            m_toolStripAttachments.Items.Clear();
            m_toolStripAttachments.Visible = false;
        }

        /// <summary>
        /// Adds a header field; an empty one is left out.
        /// </summary>
        public void AddHeader(AttributeName p_Attribute, string p_strValue)
        {
            if (string.IsNullOrEmpty(p_strValue))
                return;
            Label l_objName = new Label();
            l_objName.Text = p_Attribute + ":";
            l_objName.AutoSize = true;
            l_objName.Font = new Font(this.Font, FontStyle.Bold);
            Label l_objValue = new Label();
            l_objValue.Text = p_strValue;
            l_objValue.AutoSize = true;
            l_objValue.Name = "m_lbl" + p_Attribute;
            m_tableLayoutPanelHeader.RowCount++;
            m_tableLayoutPanelHeader.Controls.Add(l_objName, 0, m_tableLayoutPanelHeader.RowCount - 1);
            m_tableLayoutPanelHeader.Controls.Add(l_objValue, 1, m_tableLayoutPanelHeader.RowCount - 1);
        }

        /// <summary>
        /// Shows the body: RTF as rich text, text as it is, and RTF_HTML (the path of the .mht file
        /// of an HTML body) in the browser. Under Mono the browser shows nothing, so there the text
        /// of the HTML body is shown.
        /// </summary>
        public void SetBody(string p_strBody, BodyType p_BodyType)
        {
            try
            {
                if (p_BodyType == BodyType.RTF)
                {
                    m_richTextBoxBody.Rtf = p_strBody;
                }
                else if (p_BodyType == BodyType.Text)
                {
                    m_richTextBoxBody.Text = p_strBody;
                }
                else if (Type.GetType("Mono.Runtime") != null)
                {
                    MimeKit.MimeMessage l_objMessage = MimeKit.MimeMessage.Load(p_strBody);
                    m_richTextBoxBody.Text = GetTextOfHtml(l_objMessage.HtmlBody ?? string.Empty);
                }
                else
                {
                    if (m_webBrowserBody == null)
                    {
                        m_webBrowserBody = new WebBrowser();
                        m_webBrowserBody.Dock = DockStyle.Fill;
                        this.Controls.Add(m_webBrowserBody);
                        m_webBrowserBody.BringToFront();
                    }
                    m_richTextBoxBody.Visible = false;
                    m_webBrowserBody.Visible = true;
                    m_webBrowserBody.Navigate(p_strBody);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetBody", ex);
            }
        }

        /// <summary>
        /// Gets the text of an HTML body: its text runs with the white space collapsed, a line break
        /// for each br and after each block; head, title, style and script are left out.
        /// </summary>
        private static string GetTextOfHtml(string p_strHtml)
        {
            StringBuilder l_objText = new StringBuilder();
            HtmlTokenizer l_objTokenizer = new HtmlTokenizer(new StringReader(p_strHtml));
            HtmlToken l_objToken;
            bool l_bSkip = false;
            while (l_objTokenizer.ReadNextToken(out l_objToken))
            {
                HtmlTagToken l_objTag = l_objToken as HtmlTagToken;
                HtmlDataToken l_objData = l_objToken as HtmlDataToken;
                if (l_objData != null && !l_bSkip)
                    l_objText.Append(Regex.Replace(l_objData.Data, "\\s+", " "));
                else if (l_objTag != null && (l_objTag.Id == HtmlTagId.Head || l_objTag.Id == HtmlTagId.Title || l_objTag.Id == HtmlTagId.Style || l_objTag.Id == HtmlTagId.Script))
                    l_bSkip = !l_objTag.IsEndTag;
                else if (l_objTag != null && (l_objTag.Id == HtmlTagId.Br || (l_objTag.IsEndTag && (l_objTag.Id == HtmlTagId.P || l_objTag.Id == HtmlTagId.Div || l_objTag.Id == HtmlTagId.TR || l_objTag.Id == HtmlTagId.LI || l_objTag.Id.ToString().StartsWith("H")))))
                    l_objText.Append('\n');
            }
            return l_objText.ToString().Trim();
        }

        /// <summary>
        /// Adds an attachment to the list; its Tag is the attachment's id.
        /// </summary>
        public void AddAttachment(string p_strName, object p_objTag, bool p_bHighlight, Color p_objColor)
        {
            ToolStripLabel l_objLabel = new ToolStripLabel(p_strName);
            l_objLabel.Tag = p_objTag;
            if (p_bHighlight)
                l_objLabel.BackColor = p_objColor;
            l_objLabel.DoubleClickEnabled = true;
            l_objLabel.DoubleClick += AttachmentPreview_Click;
            l_objLabel.MouseUp += Attachment_MouseUp;
            m_toolStripAttachments.Items.Add(l_objLabel);
            m_toolStripAttachments.Visible = true;
        }

        private void Attachment_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            m_contextMenuAttachment.Tag = sender;
            m_contextMenuAttachment.Show(Cursor.Position);
        }

        /// <summary>
        /// The attachment item a click is about: the item itself, or the one the context menu was
        /// opened on.
        /// </summary>
        private ToolStripItem GetClickedAttachment(object sender)
        {
            ToolStripItem l_objItem = (ToolStripItem)sender;
            if (l_objItem.Owner == m_contextMenuAttachment)
                l_objItem = (ToolStripItem)m_contextMenuAttachment.Tag;
            return l_objItem;
        }

        /// <summary>
        /// Writes the clicked attachment into the preview folder under its shown name and opens it
        /// with the program the shell has for it.
        /// </summary>
        public void AttachmentPreview_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem l_objItem = GetClickedAttachment(sender);
                byte[] l_bytData = EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(l_objItem.Tag);
                if (l_bytData != null)
                {
                    string l_strPath = Path.Combine(m_strPreViewFolderPath, l_objItem.Text);
                    Directory.CreateDirectory(m_strPreViewFolderPath);
                    File.WriteAllBytes(l_strPath, l_bytData);
                    ProcessStartInfo l_objStart = new ProcessStartInfo(l_strPath);
                    l_objStart.UseShellExecute = true;
                    Process.Start(l_objStart);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "AttachmentPreview_Click", ex);
            }
        }

        /// <summary>
        /// Saves the clicked attachment to a path the user chooses.
        /// </summary>
        private void AttachmentSave_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem l_objItem = GetClickedAttachment(sender);
                using (SaveFileDialog l_objDialog = new SaveFileDialog())
                {
                    l_objDialog.FileName = l_objItem.Text;
                    if (l_objDialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    byte[] l_bytData = EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(l_objItem.Tag);
                    if (l_bytData != null)
                        File.WriteAllBytes(l_objDialog.FileName, l_bytData);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "AttachmentSave_Click", ex);
            }
        }
        #endregion
    }
}
