/*
 * Identifies a contact group item by a folder identity plus an item string, and converts it to and
 * from one underscore-joined string. GetUniqueID appends the item string to the folder's four-part
 * string from FolderID.GetUniqueFolderID. GetDistributionIDObject splits that five-part string
 * back apart. It hands the first four parts to FolderID.GetFolderObject and keeps the last part
 * both as strDistributionListID and as m_strGenericID.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for DistributionListID.
	/// </summary>
	[Serializable()]
	public class DistributionListID:GenericItemID
	{
		public string strDistributionListID;
		public DistributionListID()
		{

		}
		public DistributionListID(DistributionListID p_objDistributionListID)
		{
			// The copy takes its own FolderID, then has its type forced to CONTACTGROUP whatever
			// the source held.
			m_objFolderID=new FolderID(p_objDistributionListID.m_objFolderID); 
			m_objFolderID.m_FolderType= (int)FolderType.CONTACTGROUP  ;	
			strDistributionListID=p_objDistributionListID.strDistributionListID ;
			m_strGenericID = strDistributionListID;
		}
		public DistributionListID(string p_strReaderID, string p_strMailboxID, string
			p_strFolderID,string p_strDistributionListID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.CONTACTGROUP  ;	
			strDistributionListID=p_strDistributionListID;
			m_strGenericID = strDistributionListID;
		}
		/// <summary>
		/// Used when we need the id for DistributionListID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = m_objFolderID.GetUniqueFolderID() + "_" + strDistributionListID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the DistributionListID object from string unique id
		/// </summary>
		public static DistributionListID GetDistributionIDObject(string p_strUniqueID)
		{
			DistributionListID objDLID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty ; 
			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				// Exactly five parts are needed, so an underscore inside any part makes this
				// return null. For example "R_M_F_8_D" gives folder "R_M_F_8" and item "D".
				if(str.Length==5)
				{
					objDLID =new DistributionListID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objDLID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objDLID.m_strGenericID=objDLID.strDistributionListID=str[str.Length-1];
				}
			}
			return objDLID;
		}
	}
}
