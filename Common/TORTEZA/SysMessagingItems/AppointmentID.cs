/*
 * Identifies a calendar item by a FolderID, with its folder type forced to calendar, together with
 * strCalendarID. strCalendarID is copied into m_strGenericID as well. GetUniqueID joins the
 * folder's unique ID and the calendar ID with an underscore. GetAppointmentIDObject splits such a
 * string back into a FolderID and a calendar ID.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable()]
    public class AppointmentID : GenericItemID
    {
         public string strCalendarID;

        
        public AppointmentID() 
        {
        }

        public AppointmentID(AppointmentID p_objAppointmentID)
        {
            // Builds a new FolderID from the source's folder ID. The folder type is then set to
            // calendar whatever the source held.
            m_objFolderID = new FolderID(p_objAppointmentID.m_objFolderID);
            m_objFolderID.m_FolderType = (int)FolderType.Calender;
            strCalendarID = p_objAppointmentID.strCalendarID;
            // m_strGenericID always mirrors strCalendarID, in both constructors and in the parser
            // below.
            m_strGenericID = strCalendarID;
        }

        public AppointmentID(String p_strReaderID, String p_strMailboxID, String p_strFolderID, String p_strCalendarID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)FolderType.Calender;
            strCalendarID = p_strCalendarID;
            m_strGenericID = strCalendarID;
        }

     
        /// <summary>
        /// Method to return a Unique ID a calIDentity item by Combining properties with an underscore ("_") as a spacer.
        /// </summary>
        /// <returns></returns>
        public string GetUniqueID()
        {
            string l_strUniqueID = string.Empty;
            l_strUniqueID = m_objFolderID.GetUniqueFolderID() + "_" + this.strCalendarID;
            return l_strUniqueID;
        } 
        /// <summary>
        /// This function returns a Appointment ID Object from Unique ID (ReaderID_MailBoxID_FolderID_CalendarID_CalendaName
        /// </summary>
        /// <param name="p_strUniqueID"></param>
        /// <returns></returns>
        public static AppointmentID GetAppointmentIDObject(string p_strUniqueID)
        {
            AppointmentID l_objAppointmentID = null;
            char l_chrKey = '_';

            string l_strFolderID = string.Empty;

            // Returns null when the string has no underscore, or when it does not split into
            // exactly five parts. For example, "a_b_c_d_e" parses, but a calendar ID that holds
            // its own underscore gives six parts and returns null.
            if (p_strUniqueID.Contains(l_chrKey.ToString()))
            {
                string[] l_arrString = p_strUniqueID.Split(l_chrKey);
                if (l_arrString.Length == 5)
                {
                    l_objAppointmentID = new AppointmentID();
                    // The folder part is everything before the last underscore: "a_b_c_d" from
                    // "a_b_c_d_e". FolderID.GetFolderObject parses that part, and "e" becomes the
                    // calendar ID.
                    l_strFolderID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(l_chrKey));
                    l_objAppointmentID.m_objFolderID = FolderID.GetFolderObject(l_strFolderID);

                    l_objAppointmentID.m_strGenericID = l_objAppointmentID.strCalendarID = l_arrString[l_arrString.Length-1];
                }
            }
            return l_objAppointmentID;
        }
    }

}
