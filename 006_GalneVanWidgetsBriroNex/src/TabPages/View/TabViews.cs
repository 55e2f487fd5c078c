using System.Windows.Forms;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    // Minimal tab views: they hold the members the tab controls set; the mail and contact preview
    // issues give them their controls and presenters.

    /// <summary>
    /// Message header tab of a mail.
    /// </summary>
    internal class MessageHeaderView : ViewUserControl
    {
    }

    /// <summary>
    /// MIME tab of a mail.
    /// </summary>
    internal class MIMEView : ViewUserControl
    {
    }

    /// <summary>
    /// HTML tab of a mail.
    /// </summary>
    internal class HTMLView : ViewUserControl
    {
    }

    /// <summary>
    /// Attachments tab: the list of attachments and the preview of the selected one.
    /// </summary>
    internal class AttachmentView : ViewUserControl
    {
        internal SplitContainer m_nonFlickerSplitContainer;

        public AttachmentView()
        {
            m_nonFlickerSplitContainer = new SplitContainer();
            m_nonFlickerSplitContainer.Dock = DockStyle.Fill;
            this.Controls.Add(m_nonFlickerSplitContainer);
        }
    }
}
