using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabPages.View;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Base of the detail views of calendar, task, journal, contact and note items: the item's fields
    /// (each view lays out its own rows in m_tableLayoutPanelFields; a field without a value is hidden),
    /// its text and its attachments. An attachment is saved with the bytes GetAttachmentData gets.
    /// </summary>
    public partial class DetailItemView : ViewUserControl
    {
        #region Members
        private string CLASS_NAME = "DetailItemView";

        /// <summary>
        /// Lists the attachments in m_toolStripAttachments and opens one on a double-click.
        /// </summary>
        private AttachmentPresenter m_objAttachmentPresenter;

        /// <summary>
        /// Attachment the context menu was opened on.
        /// </summary>
        private ToolStripItem m_objSelectedAttachment;
        #endregion

        #region Constructors
        public DetailItemView()
        {
            try
            {
                CLASS_NAME = Convert.ToString(this.GetType().Name);

                InitializeComponent();

                m_objAttachmentPresenter = new AttachmentPresenter();
                m_objAttachmentPresenter.EventGetSelectedAttachmentData += new AttachmentPresenter.GetAttachmentData(RequestAttachmentData);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows a field; a field without a value is hidden.
        /// </summary>
        protected void SetField(Label p_lblName, TextBox p_txtValue, string p_strValue)
        {
            try
            {
                bool l_bHasValue = !string.IsNullOrEmpty(p_strValue);
                p_txtValue.Text = p_strValue;
                p_lblName.Visible = l_bHasValue;
                p_txtValue.Visible = l_bHasValue;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "SetField", ex);
            }
        }

        /// <summary>
        /// Shows a date field; a date that is not set is hidden.
        /// </summary>
        protected void SetField(Label p_lblName, TextBox p_txtValue, DateTime p_dtValue)
        {
            SetField(p_lblName, p_txtValue, p_dtValue == DateTime.MinValue ? string.Empty : p_dtValue.ToString("ddd dd MMM yyyy HH:mm"));
        }

        /// <summary>
        /// Shows the subject, the text and the attachments of an item, after clearing the view.
        /// </summary>
        protected void AssignItemValues(GenericMessageItem p_objItem)
        {
            try
            {
                ClearValues();

                SetField(m_lblSubject, m_txtSubject, p_objItem.Subject);
                // the readers give the text of a note or a journal entry as its HTML body
                if (!string.IsNullOrEmpty(p_objItem.Body))
                    m_richTextBoxBody.Text = p_objItem.Body;
                else if (!string.IsNullOrEmpty(p_objItem.HTMLBody))
                    m_richTextBoxBody.Text = p_objItem.HTMLBody;
                else if (!string.IsNullOrEmpty(p_objItem.RTFBody))
                    m_richTextBoxBody.Rtf = p_objItem.RTFBody;

                m_objAttachmentPresenter.AddAttachments(p_objItem.Attachments, ref m_toolStripAttachments);
                m_toolStripAttachments.Visible = m_toolStripAttachments.Items.Count > 0;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignItemValues", ex);
            }
        }

        /// <summary>
        /// Empties the view: every field, the text and the attachment list.
        /// </summary>
        public void ClearValues()
        {
            try
            {
                foreach (Control l_objControl in m_tableLayoutPanelFields.Controls)
                {
                    if (l_objControl is TextBox)
                        l_objControl.Text = string.Empty;
                    l_objControl.Visible = false;
                }
                m_richTextBoxBody.Clear();
                m_richTextBoxBody.BackColor = System.Drawing.Color.White;
                m_toolStripAttachments.Items.Clear();
                m_toolStripAttachments.Visible = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearValues", ex);
            }
        }

        internal override void ResetControl()
        {
            ClearValues();
            base.ResetControl();
        }

        /// <summary>
        /// Gets the bytes of an attachment of the shown item; each view asks through its own event.
        /// </summary>
        protected virtual byte[] RequestAttachmentData(object p_objAttachmentId)
        {
            return null;
        }

        /// <summary>
        /// Writes an attachment of the shown item to a file.
        /// </summary>
        /// <returns>true if the attachment's bytes were had and written</returns>
        internal bool SaveAttachment(object p_objAttachmentId, string p_strFilePath)
        {
            try
            {
                byte[] l_bytData = RequestAttachmentData(p_objAttachmentId);
                if (l_bytData == null)
                    return false;

                File.WriteAllBytes(p_strFilePath, l_bytData);
                return true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "SaveAttachment", ex);
            }
            return false;
        }
        #endregion

        #region Event Handlers
        private void m_contextMenuAttachment_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                m_objSelectedAttachment = m_toolStripAttachments.GetItemAt(m_toolStripAttachments.PointToClient(Cursor.Position));
                e.Cancel = m_objSelectedAttachment == null;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_contextMenuAttachment_Opening", ex);
            }
        }

        private void m_toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            try
            {
                m_saveFileDialogAttachment.FileName = m_objSelectedAttachment.Text;
                if (m_saveFileDialogAttachment.ShowDialog(this) == DialogResult.OK)
                    SaveAttachment(m_objSelectedAttachment.Tag, m_saveFileDialogAttachment.FileName);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_toolStripMenuItemSave_Click", ex);
            }
        }
        #endregion
    }
}
