/*
 * Builds the tab views of a mail item in code. Each is a ViewUserControl whose base constructor
 * calls createPresenter before the subclass constructor runs, so a subclass can already cast
 * ObjViewPresenter to its own presenter type. NormalMailView fills a MailControl, AttachmentView
 * fills a tool strip and a property grid, and TextView shows a string in a read-only monospaced
 * box; MessageHeaderView, MIMEView and HTMLView only pick a presenter, while HexView formats bytes
 * into text first. Each ResetControl clears its own controls before the base clears
 * IsViewAlreadyLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using SelriVel.UI.MailPreview;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    /// <summary>
    /// Normal tab of a mail: its header fields, its body and its attachment list in a MailControl.
    /// </summary>
    internal class NormalMailView : ViewUserControl
    {
        private string CLASS_NAME = "NormalMailView";
        internal MailControl m_mailControl;

        public NormalMailView()
        {
            m_mailControl = new MailControl();
            m_mailControl.Name = "m_mailControl";
            m_mailControl.Dock = DockStyle.Fill;
            // The cast works because the base constructor has already called createPresenter,
            // which set a NormalMailViewPresenter; attachment data the control asks for is served
            // by that presenter.
            m_mailControl.EventGetSelectedAttachmentData += ((NormalMailViewPresenter)ObjViewPresenter).MailControl_EventGetSelectedAttachmentData;
            this.Controls.Add(m_mailControl);
        }

        protected override void createPresenter()
        {
            this.ObjViewPresenter = new NormalMailViewPresenter();
        }

        internal override bool LoadViewDetails(object p_viewDetails)
        {
            try
            {
                NormalMailViewDetails l_objDetails = p_viewDetails as NormalMailViewDetails;
                // Any other input, null included, leaves the control untouched and reports false.
                if (l_objDetails == null)
                    return false;
                // Headers, body and attachments are only added here, never cleared, so
                // ResetControl has to run before another item is loaded.
                foreach (KeyValuePair<MailControl.AttributeName, string> l_objHeader in l_objDetails.Header)
                    m_mailControl.AddHeader(l_objHeader.Key, l_objHeader.Value);
                // A null body leaves the body as it was; headers and attachments still load.
                if (l_objDetails.Body != null)
                    m_mailControl.SetBody(l_objDetails.Body, l_objDetails.BodyKind);
                foreach (KeyValuePair<string, object> l_objAttachment in l_objDetails.Attachments)
                    m_mailControl.AddAttachment(l_objAttachment.Key, l_objAttachment.Value, false, Color.Empty);
                return true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "LoadViewDetails", ex);
            }
            return false;
        }

        internal override void ResetControl()
        {
            m_mailControl.ClearAll();
            base.ResetControl();
        }
    }

    /// <summary>
    /// A tab that shows the text its presenter makes of the item, read-only.
    /// </summary>
    internal class TextView : ViewUserControl
    {
        private string CLASS_NAME = "TextView";
        protected TextBox m_textBox;

        public TextView()
        {
            m_textBox = new TextBox();
            m_textBox.Name = "m_textBox";
            m_textBox.Multiline = true;
            m_textBox.ReadOnly = true;
            m_textBox.WordWrap = false;
            m_textBox.ScrollBars = ScrollBars.Both;
            m_textBox.BackColor = Color.White;
            m_textBox.Font = new Font(FontFamily.GenericMonospace, 9);
            m_textBox.Dock = DockStyle.Fill;
            this.Controls.Add(m_textBox);
        }

        internal override bool LoadViewDetails(object p_viewDetails)
        {
            try
            {
                // Convert.ToString turns null into an empty string, so a null item shows an empty
                // box and returns false.
                string l_strText = Convert.ToString(p_viewDetails);
                // CRLF is first folded to LF so it is not doubled, then every LF becomes
                // Environment.NewLine, which the multiline TextBox needs to break lines:
                // "a\r\nb\nc" becomes "a\r\nb\r\nc" on Windows.
                m_textBox.Text = l_strText.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                return l_strText.Length > 0;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "LoadViewDetails", ex);
            }
            return false;
        }

        internal override void ResetControl()
        {
            m_textBox.Text = string.Empty;
            base.ResetControl();
        }
    }

    /// <summary>
    /// Message header tab of a mail.
    /// </summary>
    internal class MessageHeaderView : TextView
    {
        protected override void createPresenter()
        {
            this.ObjViewPresenter = new MessageHeaderViewPresenter();
        }
    }

    /// <summary>
    /// MIME tab of a mail.
    /// </summary>
    internal class MIMEView : TextView
    {
        protected override void createPresenter()
        {
            this.ObjViewPresenter = new MIMEViewPresenter();
        }
    }

    /// <summary>
    /// HTML tab of a mail: the HTML body as text.
    /// </summary>
    internal class HTMLView : TextView
    {
        protected override void createPresenter()
        {
            this.ObjViewPresenter = new HTMLViewPresenter();
        }
    }

    /// <summary>
    /// Hex tab: the bytes its presenter gives, 16 a line, with their offset and characters.
    /// </summary>
    internal class HexView : TextView
    {
        internal override bool LoadViewDetails(object p_viewDetails)
        {
            byte[] l_bytData = p_viewDetails as byte[];
            // A non-byte[] input returns false without touching the text box; an empty array
            // yields empty text and false from the base.
            if (l_bytData == null)
                return false;
            StringBuilder l_objText = new StringBuilder();
            // Each pass writes one line for up to 16 bytes: an eight-digit hex offset, two spaces,
            // the hex bytes, then their characters. With 20 bytes, i takes 0 and 16, giving lines
            // at 00000000 and 00000010, the second holding 4 bytes.
            for (int i = 0; i < l_bytData.Length; i += 16)
            {
                int l_iCount = Math.Min(16, l_bytData.Length - i);
                l_objText.Append(i.ToString("X8")).Append("  ");
                // BitConverter gives "41-42-..." and the dashes become spaces, so 16 bytes take 47
                // columns. Padding to 48 keeps the character column aligned on a short last line:
                // 4 bytes take 11 columns plus 37 spaces.
                l_objText.Append(BitConverter.ToString(l_bytData, i, l_iCount).Replace('-', ' ').PadRight(48));
                for (int j = i; j < i + l_iCount; j++)
                    l_objText.Append(l_bytData[j] >= 32 && l_bytData[j] < 127 ? (char)l_bytData[j] : '.');
                // A bare LF is enough, since TextView.LoadViewDetails turns it into
                // Environment.NewLine.
                l_objText.Append('\n');
            }
            return base.LoadViewDetails(l_objText.ToString());
        }
    }

    /// <summary>
    /// Attachments tab: the list of attachments and the properties of the clicked one; a
    /// double-click opens an attachment.
    /// </summary>
    internal class AttachmentView : ViewUserControl
    {
        private string CLASS_NAME = "AttachmentView";
        internal SplitContainer m_nonFlickerSplitContainer;
        private ToolStrip m_toolStripAttachments;
        private PropertyGrid m_propertyGrid;
        private AttachmentPresenter m_objAttachmentPresenter;

        public AttachmentView()
        {
            m_nonFlickerSplitContainer = new SplitContainer();
            m_nonFlickerSplitContainer.Dock = DockStyle.Fill;
            m_toolStripAttachments = new ToolStrip();
            m_toolStripAttachments.Name = "m_toolStripAttachments";
            m_toolStripAttachments.Dock = DockStyle.Fill;
            m_toolStripAttachments.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStripAttachments.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            m_propertyGrid = new PropertyGrid();
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.ToolbarVisible = false;
            m_nonFlickerSplitContainer.Panel1.Controls.Add(m_toolStripAttachments);
            m_nonFlickerSplitContainer.Panel2.Controls.Add(m_propertyGrid);
            this.Controls.Add(m_nonFlickerSplitContainer);
            m_objAttachmentPresenter = new AttachmentPresenter();
            // As in NormalMailView, the cast relies on createPresenter having run in the base
            // constructor. The AttachmentPresenter that fills the strip gets attachment data from
            // the view's AttachmentViewPresenter.
            m_objAttachmentPresenter.EventGetSelectedAttachmentData += ((AttachmentViewPresenter)ObjViewPresenter).MailControl_EventGetSelectedAttachmentData;
        }

        protected override void createPresenter()
        {
            this.ObjViewPresenter = new AttachmentViewPresenter();
        }

        internal override bool LoadViewDetails(object p_viewDetails)
        {
            ArrayList l_arrAttachments = p_viewDetails as ArrayList;
            if (l_arrAttachments == null)
                return false;
            m_objAttachmentPresenter.AddAttachments(l_arrAttachments, ref m_toolStripAttachments);
            // Click handlers are attached only after the items exist; each item's Tag later tells
            // Attachment_Click which attachment was clicked.
            foreach (ToolStripItem l_objItem in m_toolStripAttachments.Items)
                l_objItem.Click += Attachment_Click;
            // True only when at least one item ended up on the strip.
            return m_toolStripAttachments.Items.Count > 0;
        }

        private void Attachment_Click(object sender, EventArgs e)
        {
            try
            {
                // The clicked item's Tag goes to the presenter, and whatever property object it
                // returns is shown in the grid.
                m_propertyGrid.SelectedObject = ((AttachmentViewPresenter)ObjViewPresenter).GetAttachmentProperties(((ToolStripItem)sender).Tag);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Attachment_Click", ex);
            }
        }

        internal override void ResetControl()
        {
            // The items leave the strip together with their click handlers and the grid is
            // emptied, so the next load starts from nothing.
            m_toolStripAttachments.Items.Clear();
            m_propertyGrid.SelectedObject = null;
            base.ResetControl();
        }
    }
}
