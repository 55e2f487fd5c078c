using System.Data;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// List of the calendar items of a folder.
    /// </summary>
    public class CalendarsViewUserControl : ItemsViewUserControl
    {
        public delegate void GetCalendarObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetCalendarObject eGetCalendarObject;

        public CalendarsViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        /// <summary>
        /// A row was selected: raises eGetCalendarObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetCalendarObject != null)
                eGetCalendarObject(p_objId);
        }

        public void ClearCalendarViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateCalendarsViewUserCtrl()
        {
            UpdateView();
        }
    }
}
