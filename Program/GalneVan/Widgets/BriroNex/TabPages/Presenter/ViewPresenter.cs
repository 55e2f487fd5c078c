using System.Collections.Generic;
using System.Text.RegularExpressions;
using SelriVel.UI.MailPreview;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Presenter of a preview tab: turns the item to view into what its view shows.
    /// </summary>
    public abstract class ViewPresenter
    {
        /// <summary>
        /// Gets an item (an attachment) by its id; set by the preview tab control.
        /// </summary>
        internal TabControls.SysPreviewTabControl.RequestItem RequestItemHandler;

        /// <summary>
        /// Gets what the view shows for the given item.
        /// </summary>
        internal abstract object InitViewDetails(object p_objectToView);

        /// <summary>
        /// Gets the charset named in an HTML text, or an empty string.
        /// </summary>
        protected string getCharSet(string p_strHtml)
        {
            Match l_objMatch = Regex.Match(p_strHtml ?? string.Empty, "charset\\s*=\\s*[\"']?([\\w-]+)", RegexOptions.IgnoreCase);
            return l_objMatch.Success ? l_objMatch.Groups[1].Value.ToLower() : string.Empty;
        }

        /// <summary>
        /// Told of a temporary file the presenter made.
        /// </summary>
        protected void m_FileCreated(string p_strFilePath)
        {
        }

        /// <summary>
        /// Gets the HTML body with its highlight tokens marked; no tokens are set, so it is the body itself.
        /// </summary>
        protected string m_GetHighlightedHtmlBody(string p_strHtmlBody)
        {
            return p_strHtmlBody;
        }

        /// <summary>
        /// Gets the highlight tokens by property name; none are set.
        /// </summary>
        protected Dictionary<string, HighlightTokens[]> m_OnGetHighlightTokens()
        {
            return null;
        }

        /// <summary>
        /// Gets an item by its id through the preview tab control.
        /// </summary>
        protected object m_OnRequestItem(object p_objId)
        {
            return RequestItemHandler == null ? null : RequestItemHandler(p_objId);
        }
    }

    /// <summary>
    /// Presenter of the hex tab of a mail: the bytes of the mail's .eml file.
    /// </summary>
    internal class MailHexViewPresenter : MailViewPresenter
    {
        private string CLASS_NAME = "MailHexViewPresenter";

        internal override object InitViewDetails(object p_objectToView)
        {
            try
            {
                TORTEZA.SysMessagingItems.Mail l_objMail = p_objectToView as TORTEZA.SysMessagingItems.Mail;
                if (l_objMail != null && ConvertEmailItemToEml(l_objMail))
                    return System.IO.File.ReadAllBytes(l_objMail.m_strEMLFilePath);
            }
            catch (System.Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }
            return null;
        }
    }

    /// <summary>
    /// Presenter of the attachments tab: the item's attachments; an attachment's properties and
    /// bytes come through the preview tab control's item request.
    /// </summary>
    internal class AttachmentViewPresenter : NormalMailViewPresenter
    {
        private AttachmentPropertyViewPresenter m_objPropertyPresenter = new AttachmentPropertyViewPresenter();

        internal override object InitViewDetails(object p_objectToView)
        {
            TORTEZA.SysMessagingItems.GenericMessageItem l_objItem = p_objectToView as TORTEZA.SysMessagingItems.GenericMessageItem;
            return l_objItem == null ? null : l_objItem.Attachments;
        }

        /// <summary>
        /// Gets the properties of the attachment with the given id.
        /// </summary>
        internal object GetAttachmentProperties(object p_objAttachmentId)
        {
            return m_objPropertyPresenter.InitViewDetails(m_OnRequestItem(p_objAttachmentId));
        }
    }

    /// <summary>
    /// Presenter of the properties tab of a contact: the property grid shows the contact itself.
    /// </summary>
    internal class ContactPropertyViewPresenter : ViewPresenter
    {
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }
    }

    /// <summary>
    /// Presenter of the RTF tab of a mail: the RTF body.
    /// </summary>
    internal class RTFViewPresenter : ViewPresenter
    {
        internal override object InitViewDetails(object p_objectToView)
        {
            TORTEZA.SysMessagingItems.Mail l_objMail = p_objectToView as TORTEZA.SysMessagingItems.Mail;
            return l_objMail == null ? null : l_objMail.RTFBody;
        }
    }
}
