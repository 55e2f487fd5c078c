/*
 * Shows a calendar item in read-only fields under the common item fields of DetailItemView.
 * AssignValues hands the item to the base class first, then fills location, start, end and a
 * recurrence line built by GetRecurrenceText. Attachment bytes are not held here: requests from
 * the base view are passed to the handler of EventGetSelectedAttachmentData, and errors are logged
 * through MainUserControl.
 */
using System;
using GalneVan.Widgets.BriroNex;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Details of a calendar item: subject, location, start, end, recurrence, text and attachments.
    /// </summary>
    public partial class DetailCalendarView : DetailItemView
    {
        #region Members
        private const string CLASS_NAME = "DetailCalendarView";

        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the shown item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;
        #endregion

        #region Constructors
        public DetailCalendarView()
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
        /// Shows a calendar item.
        /// </summary>
        public void AssignValues(AppointmentItem p_objAppointment)
        {
            // One try covers every field, so an exception at any step is logged and the fields
            // after it are not set by this call.
            try
            {
                AssignItemValues(p_objAppointment);
                SetField(m_lblLocation, m_txtLocation, p_objAppointment.Location);
                SetField(m_lblStart, m_txtStart, p_objAppointment.Start);
                SetField(m_lblEnd, m_txtEnd, p_objAppointment.End);
                SetField(m_lblRecurrence, m_txtRecurrence, GetRecurrenceText(p_objAppointment));
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignValues", ex);
            }
        }

        /// <summary>
        /// The recurrence of a recurring item: its pattern and range; empty for a single item.
        /// </summary>
        private string GetRecurrenceText(AppointmentItem p_objAppointment)
        {
            // A non-recurring item gives the empty string, and a recurring item with no
            // RecurrenceObject gives "Recurring". Otherwise the text is the pattern, then ", from"
            // plus the start date and " until" plus the end date, each added only when that date
            // is not DateTime.MinValue, which marks it unset. With both dates set, the result
            // reads "<pattern>, from dd MMM yyyy until dd MMM yyyy". On an exception midway, the
            // text built so far is returned.
            string l_strRecurrence = string.Empty;
            try
            {
                Recurrence l_objRecurrence = p_objAppointment.RecurrenceObject;
                if (!p_objAppointment.IsRecurring)
                    return l_strRecurrence;
                if (l_objRecurrence == null)
                    return "Recurring";

                l_strRecurrence = l_objRecurrence.RecurrencePattern.ToString();
                if (l_objRecurrence.RecurrenceStartDate != DateTime.MinValue)
                    l_strRecurrence += ", from " + l_objRecurrence.RecurrenceStartDate.ToString("dd MMM yyyy");
                if (l_objRecurrence.RecurrenceEndDate != DateTime.MinValue)
                    l_strRecurrence += " until " + l_objRecurrence.RecurrenceEndDate.ToString("dd MMM yyyy");
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetRecurrenceText", ex);
            }
            return l_strRecurrence;
        }

        /// <summary>
        /// Returns null when nothing handles the event; with several handlers, the value of the
        /// last one invoked is returned.
        /// </summary>
        protected override byte[] RequestAttachmentData(object p_objAttachmentId)
        {
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_objAttachmentId);
        }
        #endregion
    }
}
