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
    /// Presenter of the hex tab of a mail. Minimal: the mail preview issue fills it.
    /// </summary>
    internal class MailHexViewPresenter : ViewPresenter
    {
        internal override object InitViewDetails(object p_objectToView)
        {
            return null;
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
