/*
 * Shows a task under the common item fields of DetailItemView. AssignValues hands the item to the
 * base class, then fills start and due date, status, percent complete and owner. Attachment
 * requests from the base view go to the handler of EventGetSelectedAttachmentData, and errors are
 * logged through MainUserControl.
 */
using System;
using GalneVan.Widgets.BriroNex;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Details of a task: subject, start and due date, status, percent complete, owner, text and
    /// attachments.
    /// </summary>
    public partial class DetailTaskView : DetailItemView
    {
        #region Members
        private const string CLASS_NAME = "DetailTaskView";

        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the shown item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;
        #endregion

        #region Constructors
        public DetailTaskView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows a task.
        /// </summary>
        public void AssignValues(TaskItem p_objTask)
        {
            // A single try covers all fields, so an exception at any step is logged and the later
            // fields are not set by this call.
            try
            {
                AssignItemValues(p_objTask);
                SetField(m_lblStartDate, m_txtStartDate, p_objTask.StartDate);
                SetField(m_lblDueDate, m_txtDueDate, p_objTask.DueDate);
                SetField(m_lblStatus, m_txtStatus, p_objTask.Status.ToString());
                // The number is shown with a percent sign, so 40 gives "40%".
                SetField(m_lblPercentComplete, m_txtPercentComplete, Convert.ToString(p_objTask.PercentComplete) + "%");
                SetField(m_lblOwner, m_txtOwner, p_objTask.Owner);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignValues", ex);
            }
        }

        protected override byte[] RequestAttachmentData(object p_objAttachmentId)
        {
            // Null when no handler is attached.
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_objAttachmentId);
        }
        #endregion
    }
}
