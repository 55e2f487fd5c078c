using System.Data;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// List of the mails of a folder.
    /// </summary>
    public class MailsViewUserControl : ItemsViewUserControl
    {
        public delegate void GetMailObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetMailObject eGetMailObject;

        public MailsViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        public void ClearMailsViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateMailsViewUserCtrl()
        {
            UpdateView();
        }
    }
}
