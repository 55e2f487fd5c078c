using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Base of the detail views of calendar, task, journal, contact and note items. Minimal: it shows the
    /// item in a property grid; the detail views issue gives each view its fields and attachment list.
    /// </summary>
    public class DetailItemView : MVPUserControlView
    {
        protected PropertyGrid m_propertyGrid;

        public DetailItemView()
        {
            m_propertyGrid = new PropertyGrid();
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.HelpVisible = false;
            m_propertyGrid.ToolbarVisible = false;
            this.Controls.Add(m_propertyGrid);
        }

        /// <summary>
        /// Shows an item.
        /// </summary>
        protected void ShowItem(object p_objItem)
        {
            m_propertyGrid.SelectedObject = p_objItem;
        }

        /// <summary>
        /// Clears the view.
        /// </summary>
        public void ClearValues()
        {
            m_propertyGrid.SelectedObject = null;
        }
    }

    /// <summary>
    /// Details of a note.
    /// </summary>
    public class DetailNoteView : DetailItemView
    {
        public void AssignValues(TORTEZA.SysMessagingItems.NoteItem p_objItem)
        {
            ShowItem(p_objItem);
        }
    }
}

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Details of a calendar item.
    /// </summary>
    public class DetailCalendarView : DetailItemView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(TORTEZA.SysMessagingItems.AppointmentItem p_objItem)
        {
            ShowItem(p_objItem);
        }
    }

    /// <summary>
    /// Details of a task.
    /// </summary>
    public class DetailTaskView : DetailItemView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(TORTEZA.SysMessagingItems.TaskItem p_objItem)
        {
            ShowItem(p_objItem);
        }
    }
}

namespace SysPreviewControls.UserControls.Journal
{
    /// <summary>
    /// Details of a journal entry.
    /// </summary>
    public class DetailJournalView : DetailItemView
    {
        public delegate byte[] GetAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the item.
        /// </summary>
        public event GetAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(TORTEZA.SysMessagingItems.JournalItem p_objItem)
        {
            ShowItem(p_objItem);
        }
    }
}

namespace SysPreviewControls.UserControls.Contacts
{
    /// <summary>
    /// Details of a contact or a distribution list.
    /// </summary>
    public class DetailContactView : DetailItemView
    {
        public void AssignValues(TORTEZA.SysMessagingItems.ContactItem p_objItem, object p_objReserved)
        {
            ShowItem(p_objItem);
        }

        public void AssignValues(TORTEZA.SysMessagingItems.DistListItem p_objItem, object p_objReserved)
        {
            ShowItem(p_objItem);
        }
    }
}
