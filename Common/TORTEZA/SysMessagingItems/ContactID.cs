using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Derived class for Contact ID.
	/// </summary> 
	[Serializable()]
	public class ContactID:GenericItemID
	{
		public string strContactID;

		public ContactID()
		{

		}
		public ContactID(ContactID p_objContactID)
		{
			m_objFolderID=new FolderID(p_objContactID.m_objFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.CONTACT  ;	
			strContactID=p_objContactID.strContactID ;
			m_strGenericID = strContactID;
		}
		public ContactID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strContactID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.CONTACT  ;	
			strContactID=p_strContactID;
			m_strGenericID = strContactID;
		}
		/// <summary>
		/// Used when we need the id for ContactID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = this.m_objFolderID.GetUniqueFolderID() + "_" + this.strContactID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the ContactID object from string unique id
		/// </summary>
		public static ContactID GetContactIDObject(string p_strUniqueID)
		{
			ContactID objContactID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty; 

			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				if(str.Length==5)
				{
					objContactID =new ContactID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objContactID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objContactID.m_strGenericID=objContactID.strContactID=str[str.Length-1];
				}
			}
			return objContactID;
		}
	}
}
