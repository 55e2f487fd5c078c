using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Derived class for Note ID.
	/// </summary> 
	[Serializable()]
	public class NoteID:GenericItemID
	{
		public string strNoteID;

		public NoteID()
		{

		}
		public NoteID(NoteID p_objNoteID)
		{
			m_objFolderID=new FolderID(p_objNoteID.m_objFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.STICKYNOTE  ;	
			strNoteID=p_objNoteID.strNoteID ;
			m_strGenericID = strNoteID;
		}
		public NoteID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strNoteID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.STICKYNOTE  ;	
			strNoteID=p_strNoteID;
			m_strGenericID = strNoteID;
		}
		/// <summary>
		/// Used when we need the id for NoteID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = this.m_objFolderID.GetUniqueFolderID() + "_" + this.strNoteID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the NoteID object from string unique id
		/// </summary>
		public static NoteID GetNoteIDObject(string p_strUniqueID)
		{
			NoteID objNoteID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty; 

			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				if(str.Length==5)
				{
					objNoteID =new NoteID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objNoteID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objNoteID.m_strGenericID=objNoteID.strNoteID=str[str.Length-1];
				}
			}
			return objNoteID;
		}
	}
}
