/*
 * Shows one contact or distribution list on the tab's controls. LoadViewDetails tries the item as
 * a ContactItem first and as a DistListItem second. It hands the item to the inherited
 * AssignItemValues, then fills one label and text box pair per field through SetField. The
 * presenter made in createPresenter is a ContactPropertyViewPresenter, and RequestAttachmentData
 * asks its RequestItemHandler for an attachment by id and returns that attachment's bytes.
 */
using System;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using SysPreviewControls.UserControls;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    /// <summary>
    /// Normal tab of a contact: the contact's names, company and numbers, or a distribution list's
    /// name and members, with the item's text and attachments. An attachment's bytes come through the
    /// tab control's OnRequestItem.
    /// </summary>
    internal partial class NormalContactView : DetailItemView
    {
        private const string CLASS_NAME = "NormalContactView";

        public NormalContactView()
        {
            try
            {
                // A failure here is logged and swallowed, so the view is still constructed,
                // possibly with some controls missing.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        protected override void createPresenter()
        {
            this.ObjViewPresenter = new ContactPropertyViewPresenter();
        }

        /// <summary>
        /// Shows a contact or a distribution list.
        /// </summary>
        /// <returns>true if the item was shown</returns>
        internal override bool LoadViewDetails(object p_viewDetails)
        {
            try
            {
                ContactItem l_objContact = p_viewDetails as ContactItem;
                // Both casts use as, so an object of neither type leaves both null and ends in
                // false; a contact is checked first.
                DistListItem l_objDistList = p_viewDetails as DistListItem;
                if (l_objContact != null)
                {
                    AssignItemValues(l_objContact);
                    SetField(m_lblFullName, m_txtFullName, l_objContact.FullName);
                    SetField(m_lblCompanyName, m_txtCompanyName, l_objContact.CompanyName);
                    SetField(m_lblFileAs, m_txtFileAs, l_objContact.FileAs);
                    SetField(m_lblBusinessPhone, m_txtBusinessPhone, l_objContact.BusinessTelephoneNumber);
                    SetField(m_lblHomePhone, m_txtHomePhone, l_objContact.HomeTelephoneNumber);
                    SetField(m_lblMobilePhone, m_txtMobilePhone, l_objContact.MobileTelephoneNumber);
                    SetField(m_lblBusinessFax, m_txtBusinessFax, l_objContact.BusinessFaxNumber);
                    return true;
                }
                if (l_objDistList != null)
                {
                    AssignItemValues(l_objDistList);
                    SetField(m_lblDLName, m_txtDLName, l_objDistList.DLName);
                    // the readers give the members as the list's To line, "Name <address>;..."
                    SetField(m_lblMembers, m_txtMembers, l_objDistList.To == null ? null : l_objDistList.To.Replace(";", "; "));
                    return true;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "LoadViewDetails", ex);
            }
            // Reached for null, for any other item type and after a logged exception.
            return false;
        }

        protected override byte[] RequestAttachmentData(object p_objAttachmentId)
        {
            Attachment l_objAttachment = null;
            try
            {
                // Without a handler no attachment is looked up and the method returns null.
                if (ObjViewPresenter.RequestItemHandler != null)
                    l_objAttachment = ObjViewPresenter.RequestItemHandler(p_objAttachmentId) as Attachment;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "RequestAttachmentData", ex);
            }
            // Null when no handler is set, when the handler returns something other than an
            // Attachment, or when it threw; otherwise the attachment's AsArray bytes.
            return l_objAttachment == null ? null : l_objAttachment.AsArray;
        }
    }
}
