using System.Data;
using GalneVan.Widgets.BriroNex;

namespace GalneVan.Widgets.BriroNex.ViewUserControls
{
    /// <summary>
    /// List of the journal entries of a folder.
    /// </summary>
    public class JournalsViewUserControl : ItemsViewUserControl
    {
        public delegate void GetJournalObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetJournalObject eGetJournalObject;

        public JournalsViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        /// <summary>
        /// A row was selected: raises eGetJournalObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetJournalObject != null)
                eGetJournalObject(p_objId);
        }

        public void ClearJournalsViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateJournalsViewUserCtrl()
        {
            UpdateView();
        }
    }
}
