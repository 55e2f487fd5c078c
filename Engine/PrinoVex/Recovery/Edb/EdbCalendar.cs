using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class manages the Calendar information: pulls the appointment properties out of the
    /// records and the view table and assigns them to the AppointmentItem.
    /// The appointment columns (PSETID_Appointment named properties) are the same in the Exchange
    /// 2003, 2007 and 2010 stores: T820d start, T820e end, L8213 duration, S8208 location,
    /// N8216 recurrence blob, L8231 recurrence type, T8235/T8236 recurrence range, S8234 time zone.
    /// </summary>
    public class EdbCalendar
    {
        /// <summary>
        /// application variables of type EdbEngine.ApplicationVariables, it contains variables
        /// used in read operations through out the application
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Reference of AppointmentItem class
        /// </summary>
        public AppointmentItem m_oCalendar;
        /// <summary>
        /// stores fileOffset details of the message
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// this variable hold the messageID of the appointment
        /// </summary>
        internal string m_messageID;
        /// <summary>
        /// store the list of AttachOffsetList attched with message
        /// </summary>
        internal ArrayList m_attachOffsetList;
        /// <summary>
        /// it contain hashtabel with messageID as Key and EdbCalendar object as Value
        /// </summary>
        internal static Hashtable m_hshCalendarMap = new Hashtable();
        /// <summary>
        /// The folder view row of the item, by VIEW_COLUMNS
        /// </summary>
        private string[] m_arrViewRow = new string[VIEW_COLUMNS.Length];

        /// <summary>
        /// Columns of the folder view table rows of appointments, contacts and distribution lists
        /// </summary>
        internal static readonly string[] VIEW_COLUMNS = { "Id", "Has Attachment", "From", "Subject", "Date", "Type", "FolderID" };

        /// <summary>
        /// object of EdbCalendar class
        /// </summary>
        /// <param name="p_appVariables">application variables used in read operations</param>
        internal EdbCalendar(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
        }

        /// <summary>
        /// This function reads the appointment properties of a view table row or a message record
        /// </summary>
        /// <param name="p_dictColVal">column values of the record</param>
        /// <param name="p_strTableName">table of the item's attachments</param>
        /// <returns>bool</returns>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolReturn = false;
            try
            {
                m_oCalendar = new AppointmentItem();
                m_oCalendar.m_objIPMClassType = IPMClassType.APPOINTMENTITEM;
                string strTableName = p_strTableName;
                SetFields(p_dictColVal, m_oCalendar, m_arrViewRow, (strColumn, strValue, arlValue) => SetCalendarField(strColumn, strValue, strTableName));
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }

        /// <summary>
        /// Sets an appointment column
        /// </summary>
        private void SetCalendarField(string p_strColumn, string p_strValue, string p_strTableName)
        {
            switch (p_strColumn)
            {
                // 0x820D - start
                case "T820d":
                    m_oCalendar.Start = DateTime.FromFileTime(long.Parse(p_strValue));
                    break;
                // 0x820E - end
                case "T820e":
                    m_oCalendar.End = DateTime.FromFileTime(long.Parse(p_strValue));
                    break;
                // 0x8213 - duration in minutes
                case "L8213":
                    m_oCalendar.Duration = int.Parse(p_strValue);
                    break;
                // 0x8208 - location
                case "S8208":
                    m_oCalendar.Location = p_strValue;
                    break;
                // 0x8216 - recurrence pattern blob
                case "N8216":
                    m_oCalendar.RecurrenceState = p_strValue;
                    break;
                // 0x8231 - recurrence type (1 daily, 2 weekly, 3 monthly, 4 yearly)
                case "L8231":
                    m_oCalendar.RecurrenceType = int.Parse(p_strValue);
                    break;
                // 0x8235, 0x8236 - recurrence range
                case "T8235":
                    m_oCalendar.ClipStart = DateTime.FromFileTime(long.Parse(p_strValue));
                    break;
                case "T8236":
                    m_oCalendar.ClipEnd = DateTime.FromFileTime(long.Parse(p_strValue));
                    break;
                // 0x8234 - time zone description
                case "S8234":
                    m_oCalendar.TimeZone = p_strValue;
                    break;
                // 0x67B3 - attachment ids
                case "N67b3":
                    m_attachOffsetList = GetAttachments(p_strValue, p_strTableName, m_messageID, m_oCalendar, m_appVariables);
                    break;
            }
        }

        /// <summary>
        /// Adds the item's row to the view table of its folder
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            return AddViewRow(m_arrViewRow, m_appVariables);
        }

        /// <summary>
        /// Sets the appointment properties that the folder's view table row holds.
        /// </summary>
        internal void SetPropertiesFromViewTable(DataRow p_dtRow)
        {
            try
            {
                if (string.IsNullOrEmpty(m_oCalendar.Subject))
                {
                    m_oCalendar.Subject = p_dtRow["Subject"].ToString();
                }
            }
            catch { }
        }

        #region shared with EdbContact

        /// <summary>
        /// Hands each column that holds a value to SetItemField and, if it is none of the shared
        /// columns, to the setter (column, value, all its values); a column that fails is logged.
        /// </summary>
        internal static void SetFields(Dictionary<string, ArrayList> p_dictColVal, GenericMessageItem p_objItem, string[] p_arrViewRow, Action<string, string, ArrayList> p_objSetter)
        {
            foreach (string strColumn in p_dictColVal.Keys)
            {
                ArrayList arlValue = p_dictColVal[strColumn];
                if (arlValue == null || arlValue[0] == null)
                    continue;
                try
                {
                    if (!SetItemField(p_objItem, strColumn, arlValue[0].ToString(), p_arrViewRow))
                        p_objSetter(strColumn, arlValue[0].ToString(), arlValue);
                }
                catch (Exception ex)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(strColumn + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets a column that every kind of item has (id, folder, class, subject, sender, time, size,
        /// bodies, recipients) on the item and its view row; false for any other column.
        /// </summary>
        internal static bool SetItemField(GenericMessageItem p_objItem, string p_strColumn, string p_strValue, string[] p_arrViewRow)
        {
            switch (p_strColumn)
            {
                // 0x67B0 - message index
                case "N67b0":
                    p_arrViewRow[0] = p_strValue;
                    break;
                // 0x0E1B - has attachment or not
                case "Be1b":
                    p_arrViewRow[1] = (p_strValue == "true").ToString();
                    break;
                // 0x0042 - sender name
                case "S42":
                    p_objItem.SenderName = p_strValue;
                    p_arrViewRow[2] = p_strValue;
                    break;
                // 0x0E1D, 0x0070 - subject
                case "Se1d":
                case "S70":
                    p_objItem.Subject = p_strValue;
                    p_arrViewRow[3] = p_strValue;
                    break;
                // 0x0039 - sent
                case "T39":
                    p_objItem.SentOn = DateTime.FromFileTime(long.Parse(p_strValue));
                    p_arrViewRow[4] = p_objItem.SentOn.ToString();
                    break;
                // 0x001A - message class
                case "S1a":
                    p_objItem.MessageClass = p_strValue;
                    p_arrViewRow[5] = p_strValue;
                    break;
                // 0x6748 - folder id
                case "Q6748":
                    p_arrViewRow[6] = p_strValue;
                    break;
                // 0x0E08 - size
                case "Le08":
                    p_objItem.Size = int.Parse(p_strValue);
                    break;
                // 0x1000 - body
                case "S1000":
                    p_objItem.Body = p_strValue;
                    break;
                // 0x1013 - HTML body
                case "N1013":
                    p_objItem.HTMLBody = Encoding.UTF8.GetString(EdbHelper.HexStringToByteArray(p_strValue));
                    break;
                // 0x1009 - compressed RTF body
                case "N1009":
                    string strRtf;
                    if (EdbHelper.lzfuDecoder(EdbHelper.HexStringToByteArray(p_strValue), out strRtf))
                        p_objItem.RTFBody = strRtf;
                    break;
                // 0x67B4 - recipients
                case "N67b4":
                    EdbRecipient.GetRecepients(p_strValue, ref p_objItem);
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the attachments whose ids the column holds into the item; returns their offsets.
        /// </summary>
        internal static ArrayList GetAttachments(string p_strIds, string p_strTableName, string p_strMessageId, GenericMessageItem p_objItem, EdbEngine.ApplicationVariables p_appVariables)
        {
            ArrayList arlOffsets = new ArrayList();
            string[] arrIds;
            if (!EdbAttachment.GetAttachmentIds(p_strIds, out arrIds) || arrIds == null)
                return arlOffsets;
            p_objItem.Attachments = new ArrayList();
            foreach (string strId in arrIds)
            {
                Attachment objAttachment;
                EdbAttachment.GetAttachment(strId, false, p_strTableName, out objAttachment, p_appVariables);
                if (objAttachment == null || (objAttachment.AsArray == null && string.IsNullOrEmpty(objAttachment.FileName) && objAttachment.FileSize == 0 && !objAttachment.IsEmbeded))
                    continue;
                objAttachment.Attachment_ID = new AttachmentID("", "", "", "", strId);
                p_objItem.Attachments.Add(objAttachment);
                arlOffsets.Add(new EdbEngine.AttachmentOffset(p_strTableName, strId, p_strMessageId, objAttachment.FileName));
            }
            return arlOffsets;
        }

        /// <summary>
        /// Adds a view row (by VIEW_COLUMNS) to the view table of its folder, made on its first row
        /// </summary>
        internal static bool AddViewRow(string[] p_arrViewRow, EdbEngine.ApplicationVariables p_appVariables)
        {
            bool boolReturn = false;
            try
            {
                string strFolderId = p_arrViewRow[6];
                DataTable dtabItems = p_appVariables.hshFidDatatableMap[strFolderId] as DataTable;
                if (dtabItems == null)
                {
                    dtabItems = new DataTable();
                    foreach (string strColumn in VIEW_COLUMNS)
                        dtabItems.Columns.Add(strColumn);
                    p_appVariables.hshFidDatatableMap[strFolderId] = dtabItems;
                }
                DataRow drItem = dtabItems.NewRow();
                for (int i = 0; i < VIEW_COLUMNS.Length; i++)
                {
                    if (dtabItems.Columns.Contains(VIEW_COLUMNS[i]))
                        drItem[VIEW_COLUMNS[i]] = p_arrViewRow[i];
                }
                dtabItems.Rows.Add(drItem);
                boolReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolReturn;
        }

        #endregion
    }
}
