using System.Data;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// List of the notes of a folder.
    /// </summary>
    public class NotesViewUserControl : ItemsViewUserControl
    {
        public delegate void GetNoteObject(object p_objId);

        /// <summary>
        /// A row was selected: the row's item id.
        /// </summary>
        public event GetNoteObject eGetNoteObject;

        public NotesViewUserControl(DataTable p_dataTable)
            : base(p_dataTable)
        {
        }

        /// <summary>
        /// A row was selected: raises eGetNoteObject with the row's item id.
        /// </summary>
        protected override void RaiseGetItemObject(object p_objId)
        {
            if (eGetNoteObject != null)
                eGetNoteObject(p_objId);
        }

        public void ClearNotesViewUserCtrl()
        {
            ClearView();
        }

        public void UpdateNotesViewUserCtrl()
        {
            UpdateView();
        }
    }
}
