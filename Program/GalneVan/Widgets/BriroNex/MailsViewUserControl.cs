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

        /// <summary>
        /// A row was selected: raises eGetMailObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetMailObject != null)
                eGetMailObject(p_objId);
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
