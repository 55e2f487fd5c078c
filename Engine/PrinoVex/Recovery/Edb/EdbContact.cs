using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using EdbEngine;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class manages the Contact and Distribution list information: pulls their properties out
    /// of the records and assigns them to the ContactItem or DistListItem (message class IPM.DistList).
    /// The contact columns are the same in the Exchange 2003, 2007 and 2010 stores; a distribution
    /// list's members are the one-off entry ids of N8054, read into EDBDistList entries.
    /// </summary>
    public class EdbContact
    {
        /// <summary>
        /// application variables of type EdbEngine.ApplicationVariables, it contains variables
        /// used in read operations through out the application
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Reference of ContactItem class
        /// </summary>
        public ContactItem m_oContact;
        /// <summary>
        /// Reference of DistListItem class, when the record is a distribution list
        /// </summary>
        public DistListItem m_oDistList;
        /// <summary>
        /// stores fileOffset details of the message
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// this variable hold the messageID of the contact
        /// </summary>
        internal string m_messageID;
        /// <summary>
        /// store the list of AttachOffsetList attched with message
        /// </summary>
        internal ArrayList m_attachOffsetList;
        /// <summary>
        /// it contain hashtabel with messageID as Key and EdbContact object as Value
        /// </summary>
        internal static Hashtable m_hshContactMap = new Hashtable();
        /// <summary>
        /// The folder view row of the item, by EdbCalendar.VIEW_COLUMNS
        /// </summary>
        private string[] m_arrViewRow = new string[EdbCalendar.VIEW_COLUMNS.Length];

        /// <summary>
        /// provider id (MUIDOneOffEntryID) that every one-off entry id carries after its 4 flag bytes
        /// </summary>
        private const string ONE_OFF_PROVIDER = "812B1FA4BEA310199D6E00DD010F5402";

        /// <summary>
        /// object of EdbContact class
        /// </summary>
        /// <param name="p_appVariables">application variables used in read operations</param>
        internal EdbContact(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
        }

        /// <summary>
        /// This function reads the contact or distribution list properties of a view table row or a
        /// message record
        /// </summary>
        /// <param name="p_dictColVal">column values of the record</param>
        /// <param name="p_strTableName">table of the item's attachments</param>
        /// <returns>bool</returns>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolReturn = false;
            try
            {
                ArrayList arlClass;
                GenericMessageItem objItem;
                if (p_dictColVal.TryGetValue("S1a", out arlClass) && arlClass != null && Convert.ToString(arlClass[0]).StartsWith("IPM.DistList"))
                {
                    objItem = m_oDistList = new DistListItem();
                    objItem.m_objIPMClassType = IPMClassType.DISTLISTITEM;
                }
                else
                {
                    objItem = m_oContact = new ContactItem();
                    objItem.m_objIPMClassType = IPMClassType.CONTACTITEM;
                }
                string strTableName = p_strTableName;
                EdbCalendar.SetFields(p_dictColVal, objItem, m_arrViewRow, (strColumn, strValue, arlValue) =>
                {
                    if (m_oDistList != null)
                        SetDistListField(strColumn, arlValue);
                    else
                        SetContactField(strColumn, strValue, strTableName);
                });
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
        /// Sets a contact column
        /// </summary>
        private void SetContactField(string p_strColumn, string p_strValue, string p_strTableName)
        {
            switch (p_strColumn)
            {
                // 0x3A06, 0x3A44, 0x3A11 - given, middle and surname
                case "S3a06":
                    m_oContact.FirstName = p_strValue;
                    break;
                case "S3a44":
                    m_oContact.MiddleName = p_strValue;
                    break;
                case "S3a11":
                    m_oContact.LastName = p_strValue;
                    break;
                // 0x3001 - display name
                case "S3001":
                    m_oContact.FullName = p_strValue;
                    break;
                // 0x3A05 - generation, 0x3A45 - display name prefix
                case "S3a05":
                    m_oContact.Suffix = p_strValue;
                    break;
                case "S3a45":
                    m_oContact.Title = p_strValue;
                    break;
                // 0x8005 - file under
                case "S8005":
                    m_oContact.FileAs = p_strValue;
                    break;
                // 0x3A16 - company
                case "S3a16":
                    m_oContact.CompanyName = p_strValue;
                    break;
                // 0x3A08, 0x3A09, 0x3A1C, 0x3A24 - business, home, mobile and business fax numbers
                case "S3a08":
                    m_oContact.BusinessTelephoneNumber = p_strValue;
                    break;
                case "S3a09":
                    m_oContact.HomeTelephoneNumber = p_strValue;
                    break;
                case "S3a1c":
                    m_oContact.MobileTelephoneNumber = p_strValue;
                    break;
                case "S3a24":
                    m_oContact.BusinessFaxNumber = p_strValue;
                    break;
                // 0x8025 - journal the contact's items
                case "B8025":
                    m_oContact.Journal = p_strValue == "true";
                    break;
                // 0x67B3 - attachment ids
                case "N67b3":
                    m_attachOffsetList = EdbCalendar.GetAttachments(p_strValue, p_strTableName, m_messageID, m_oContact, m_appVariables);
                    break;
            }
        }

        /// <summary>
        /// Adds the item's row to the view table of its folder
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            return EdbCalendar.AddViewRow(m_arrViewRow, m_appVariables);
        }

        /// <summary>
        /// Sets a distribution list column: its name (0x8053) or its members (0x8054, one-off entry
        /// ids, one per value), which become the list's To line "Name &lt;address&gt;;...".
        /// </summary>
        private void SetDistListField(string p_strColumn, ArrayList p_arlValue)
        {
            if (p_strColumn == "S8053")
            {
                m_oDistList.DLName = p_arlValue[0].ToString();
            }
            else if (p_strColumn == "N8054")
            {
                List<EDBDistList> lstMembers = new List<EDBDistList>();
                foreach (object objValue in p_arlValue)
                {
                    if (objValue != null)
                        ReadOneOffEntryIds(EdbHelper.HexStringToByteArray(objValue.ToString()), lstMembers);
                }
                StringBuilder sbTo = new StringBuilder();
                foreach (EDBDistList objMember in lstMembers)
                {
                    if (sbTo.Length > 0)
                        sbTo.Append(";");
                    sbTo.Append(objMember.Name + " <" + objMember.Email + ">");
                }
                m_oDistList.To = sbTo.ToString();
            }
        }

        /// <summary>
        /// Reads one-off entry ids one after the other: 4 flag bytes, the provider id, version (2),
        /// flags (2; 0x8000 = UTF-16 strings), then display name, address type and address, each
        /// ending in a null character.
        /// </summary>
        private static void ReadOneOffEntryIds(byte[] p_btData, List<EDBDistList> p_lstMembers)
        {
            int intPos = 0;
            while (intPos + 24 <= p_btData.Length && BitConverter.ToString(p_btData, intPos + 4, 16).Replace("-", "") == ONE_OFF_PROVIDER)
            {
                bool blUnicode = (BitConverter.ToUInt16(p_btData, intPos + 22) & 0x8000) != 0;
                intPos += 24;
                EDBDistList objMember = new EDBDistList();
                objMember.Name = ReadString(p_btData, ref intPos, blUnicode);
                objMember.AddressType = ReadString(p_btData, ref intPos, blUnicode);
                objMember.Email = ReadString(p_btData, ref intPos, blUnicode);
                p_lstMembers.Add(objMember);
            }
        }

        private static string ReadString(byte[] p_btData, ref int p_intPos, bool p_blUnicode)
        {
            int intWidth = p_blUnicode ? 2 : 1;
            int intEnd = p_intPos;
            while (intEnd + intWidth <= p_btData.Length && (p_btData[intEnd] != 0 || (p_blUnicode && p_btData[intEnd + 1] != 0)))
                intEnd += intWidth;
            string strValue = (p_blUnicode ? Encoding.Unicode : Encoding.Default).GetString(p_btData, p_intPos, intEnd - p_intPos);
            p_intPos = intEnd + intWidth;
            return strValue;
        }
    }
}
