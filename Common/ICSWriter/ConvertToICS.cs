using System;
using System.Globalization;
using System.IO;
using System.Text;
using Logger;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.ICSWriter
{
    /// <summary>
    /// Writes an appointment as an iCalendar (RFC 5545) .ics file.
    /// </summary>
    public class ConvertToICS
    {
        #region Variables
        private const string CLASS_NAME = "ConvertToICS";
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        private AppointmentItem m_objAppointment;
        #endregion

        #region Constructor
        public ConvertToICS(AppointmentItem p_objAppointment)
        {
            m_objAppointment = p_objAppointment;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the appointment as one VEVENT to a new .ics file in the folder.
        /// </summary>
        /// <param name="p_strFolderPath">folder of the .ics file</param>
        /// <returns>path of the .ics file, or null if it could not be written</returns>
        public string CreateICSText(string p_strFolderPath)
        {
            string strIcsPath = null;
            try
            {
                StringBuilder sbIcs = new StringBuilder();
                AppendLine(sbIcs, "BEGIN:VCALENDAR");
                AppendLine(sbIcs, "VERSION:2.0");
                AppendLine(sbIcs, "PRODID:-//TORTEZA//ICSWriter//EN");
                AppendLine(sbIcs, "METHOD:PUBLISH");
                AppendLine(sbIcs, "BEGIN:VEVENT");
                AppendLine(sbIcs, "UID:" + Guid.NewGuid().ToString());
                AppendLine(sbIcs, "DTSTAMP:" + FormatDate(DateTime.Now));
                AppendLine(sbIcs, "DTSTART:" + FormatDate(m_objAppointment.Start));
                AppendLine(sbIcs, "DTEND:" + FormatDate(m_objAppointment.End));
                AppendLine(sbIcs, "SUMMARY:" + EscapeText(m_objAppointment.Subject));
                if (!string.IsNullOrEmpty(m_objAppointment.Location))
                {
                    AppendLine(sbIcs, "LOCATION:" + EscapeText(m_objAppointment.Location));
                }
                if (!string.IsNullOrEmpty(m_objAppointment.Body))
                {
                    AppendLine(sbIcs, "DESCRIPTION:" + EscapeText(m_objAppointment.Body));
                }
                if (!string.IsNullOrEmpty(m_objAppointment.SenderEmailAddress))
                {
                    AppendLine(sbIcs, "ORGANIZER;CN=\"" + (m_objAppointment.SenderName ?? string.Empty).Replace("\"", "'") + "\":mailto:" + m_objAppointment.SenderEmailAddress);
                }
                AppendLine(sbIcs, "END:VEVENT");
                AppendLine(sbIcs, "END:VCALENDAR");

                strIcsPath = Path.Combine(p_strFolderPath, Guid.NewGuid().ToString() + ".ics");
                File.WriteAllText(strIcsPath, sbIcs.ToString(), new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateICSText", ex);
                strIcsPath = null;
            }
            return strIcsPath;
        }

        /// <summary>
        /// A date as UTC date-time ("yyyyMMddTHHmmssZ"); an unspecified kind counts as local time.
        /// </summary>
        private static string FormatDate(DateTime p_dtValue)
        {
            return p_dtValue.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes a TEXT value: backslash, semicolon, comma and line breaks.
        /// </summary>
        private static string EscapeText(string p_strValue)
        {
            return (p_strValue ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        /// <summary>
        /// Appends a content line, folded so that no line is longer than 75 characters.
        /// </summary>
        private static void AppendLine(StringBuilder p_sbIcs, string p_strLine)
        {
            int iStart = 0;
            while (p_strLine.Length - iStart > 75)
            {
                int iLength = iStart == 0 ? 75 : 74;
                if (char.IsHighSurrogate(p_strLine[iStart + iLength - 1]))
                {
                    iLength--;
                }
                p_sbIcs.Append(iStart == 0 ? string.Empty : " ").Append(p_strLine, iStart, iLength).Append("\r\n");
                iStart += iLength;
            }
            p_sbIcs.Append(iStart == 0 ? string.Empty : " ").Append(p_strLine, iStart, p_strLine.Length - iStart).Append("\r\n");
        }
        #endregion
    }
}
