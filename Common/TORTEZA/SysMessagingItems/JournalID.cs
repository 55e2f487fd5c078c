using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Derived class for Journal ID.
	/// </summary> 
	[Serializable()]
	public class JournalID:GenericItemID
	{
		public string strJournalID;

		public JournalID()
		{

		}
		public JournalID(JournalID p_objJournalID)
		{
			m_objFolderID=new FolderID(p_objJournalID.m_objFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.JOURNAL  ;	
			strJournalID=p_objJournalID.strJournalID ;
			m_strGenericID = strJournalID;
		}
		public JournalID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strJournalID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.JOURNAL  ;	
			strJournalID=p_strJournalID;
			m_strGenericID = strJournalID;
		}
		/// <summary>
		/// Used when we need the id for JournalID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = this.m_objFolderID.GetUniqueFolderID() + "_" + this.strJournalID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the JournalID object from string unique id
		/// </summary>
		public static JournalID GetJournalIDObject(string p_strUniqueID)
		{
			JournalID objJournalID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty; 

			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				if(str.Length==5)
				{
					objJournalID =new JournalID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objJournalID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objJournalID.m_strGenericID=objJournalID.strJournalID=str[str.Length-1];
				}
			}
			return objJournalID;
		}
	}
}
