using System.Data;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// List of the contacts and distribution lists of a folder.
    /// </summary>
    public class ContactsViewUserControl : ItemsViewUserControl
    {
        public delegate void GetContactObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetContactObject eGetContactObject;

        public ContactsViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        /// <summary>
        /// A row was selected: raises eGetContactObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetContactObject != null)
                eGetContactObject(p_objId);
        }

        public void ClearContactsViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateContactsViewUserCtrl()
        {
            UpdateView();
        }
    }
}
