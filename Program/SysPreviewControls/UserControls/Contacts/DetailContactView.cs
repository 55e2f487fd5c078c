using System;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabControls;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Contacts
{
    /// <summary>
    /// Details of a contact or a distribution list: the contact preview tab control (the normal
    /// contact tab, the properties and the attachments). Its tabs ask for an attachment through
    /// OnRequestItem, which gets the bytes through EventGetSelectedAttachmentData.
    /// </summary>
    public class DetailContactView : SysContactPreviewTabControl
    {
        #region Members
        private const string CLASS_NAME = "DetailContactView";

        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the shown item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        /// <summary>
        /// The contact or distribution list shown.
        /// </summary>
        private GenericMessageItem m_objShownItem;
        #endregion

        #region Constructors
        public DetailContactView()
        {
            try
            {
                this.OnRequestItem += new RequestItem(DetailContactView_OnRequestItem);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows a contact.
        /// </summary>
        public void AssignValues(ContactItem p_objContact, object p_objReserved)
        {
            m_objShownItem = p_objContact;
            this.SetObjectToView(p_objContact);
        }

        /// <summary>
        /// Shows a distribution list.
        /// </summary>
        public void AssignValues(DistListItem p_objDistList, object p_objReserved)
        {
            m_objShownItem = p_objDistList;
            this.SetObjectToView(p_objDistList);
        }

        /// <summary>
        /// Empties every tab.
        /// </summary>
        public void ClearValues()
        {
            m_objShownItem = null;
            this.SetObjectToView(null);
        }

        /// <summary>
        /// The attachment of the shown item with the given id, holding the bytes
        /// EventGetSelectedAttachmentData gets.
        /// </summary>
        private object DetailContactView_OnRequestItem(object p_objAttachmentId)
        {
            Attachment l_objAttachment = null;
            try
            {
                if (EventGetSelectedAttachmentData == null || m_objShownItem == null)
                    return null;

                foreach (Attachment l_objItemAttachment in m_objShownItem.Attachments)
                {
                    if (l_objItemAttachment != null && (object)l_objItemAttachment.Attachment_ID == p_objAttachmentId)
                        l_objAttachment = l_objItemAttachment;
                }
                if (l_objAttachment != null)
                    l_objAttachment.AsArray = EventGetSelectedAttachmentData(p_objAttachmentId);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DetailContactView_OnRequestItem", ex);
            }
            return l_objAttachment;
        }
        #endregion
    }
}
