using System.Collections;
using System.Data;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class manages the Calendar information: pulls the appointment properties out of the
    /// records and the view table and assigns them to the AppointmentItem.
    /// (Only what its callers need so far; the calendars issue fills it.)
    /// </summary>
    public class EdbCalendar
    {
        /// <summary>
        /// Reference of AppointmentItem class
        /// </summary>
        public AppointmentItem m_oCalendar;
        /// <summary>
        /// stores fileOffset details of the message
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// store the list of AttachOffsetList attched with message
        /// </summary>
        internal ArrayList m_attachOffsetList;
        /// <summary>
        /// it contain hashtabel with messageID as Key and EdbCalendar object as Value
        /// </summary>
        internal static Hashtable m_hshCalendarMap = new Hashtable();

        /// <summary>
        /// Sets the appointment properties that the folder's view table row holds.
        /// </summary>
        internal void SetPropertiesFromViewTable(DataRow p_dtRow)
        {
        }
    }
}
