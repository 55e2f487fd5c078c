using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// A folder of a mailbox as the readers report it and the writers add it.
	/// </summary>
	[Serializable()]
	public class Folder
	{
		public FolderID m_objFolderID;
		public FolderType m_FolderType = FolderType.NOTE;
		public string m_folderPath;
		public string m_strFolderName;
		public string m_strMailboxName;
		public string m_strParentFolderID;

		public Folder()
		{
		}

		public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_strParentFolderID, string p_strFolderName)
		{
			m_objFolderID = p_objFolderID;
			m_strMailboxName = p_strMailboxName;
			m_strParentFolderID = p_strParentFolderID;
			m_strFolderName = p_strFolderName;
		}
	}
}
