using System.Data;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// List of the tasks of a folder.
    /// </summary>
    public class TasksViewUserControl : ItemsViewUserControl
    {
        public delegate void GetTaskObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetTaskObject eGetTaskObject;

        public TasksViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        /// <summary>
        /// A row was selected: raises eGetTaskObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetTaskObject != null)
                eGetTaskObject(p_objId);
        }

        public void ClearTasksViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateTasksViewUserCtrl()
        {
            UpdateView();
        }
    }
}
