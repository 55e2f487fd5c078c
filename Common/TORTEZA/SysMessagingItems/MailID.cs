/*
 * Identifies a mail item by a folder identity plus a mail string, with value equality and
 * conversion to and from a five-part underscore-joined string. Both constructors set the folder
 * type to NOTE, while GetMailIDObject keeps whatever type the string's fourth part gives.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Derived class for mail ID.
	/// </summary>
	[Serializable()]
	public class MailID: GenericItemID
	{
		public String m_strMailID;
		public MailID()
		{

		}
		public MailID(MailID p_objMailID)
		{
			m_objFolderID=new FolderID(p_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID,p_objMailID.m_strMailID,p_objMailID.m_objFolderID.m_strFolderID); 
			// Replaces the MailboxID built on the line above with the source's own instance, so
			// the copy and the source share one MailboxID object and changes to its fields show in
			// both.
			m_objFolderID.m_objMailboxId=p_objMailID.m_objFolderID.m_objMailboxId;
			m_objFolderID.m_strFolderID=p_objMailID.m_objFolderID.m_strFolderID; 
			m_objFolderID.m_FolderType=(int)FolderType.NOTE  ;	
			m_strMailID=p_objMailID.m_strMailID ;
			m_strGenericID = m_strMailID;
		}
		public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.NOTE  ;	
			m_strMailID=p_strMailID;
			m_strGenericID = m_strMailID;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(MailID))
			{
        //Incompatible or no object
				return false;
			}
			MailID objMailID = (MailID)obj;
			// Folder equality ignores the folder type, so two mail IDs match on reader, mailbox,
			// folder and mail strings alone.
			if(object.Equals(this.m_objFolderID, objMailID.m_objFolderID) && string.Equals(objMailID.m_strMailID, this.m_strMailID))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Used when we need the id for MailID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			// For example folder "R_M_F_4" and mail "X" give "R_M_F_4_X".
			strReturn = m_objFolderID.GetUniqueFolderID() + "_" + m_strMailID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the MailID object from string unique id
		/// </summary>
		public static MailID GetMailIDObject(string p_strUniqueID)
		{
			MailID objMailID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty ; 

			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				// Exactly five parts are required, otherwise null is returned; an underscore
				// inside the mail string breaks the count.
				if(str.Length==5)
				{
					objMailID =new MailID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objMailID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objMailID.m_strGenericID=str[str.Length-1];
					objMailID.m_strMailID = str[str.Length-1];
				}
			}
			return objMailID;
		}
	}
}
