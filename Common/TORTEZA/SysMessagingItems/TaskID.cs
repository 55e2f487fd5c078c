using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Derived class for Task ID.
	/// </summary> 
	[Serializable()]
	public class TaskID:GenericItemID
	{
		public string strTaskID;

		public TaskID()
		{

		}
		public TaskID(TaskID p_objTaskID)
		{
			m_objFolderID=new FolderID(p_objTaskID.m_objFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.TASK  ;	
			strTaskID=p_objTaskID.strTaskID ;
			m_strGenericID = strTaskID;
		}
		public TaskID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strTaskID)
		{
			m_objFolderID=new FolderID(p_strReaderID,p_strMailboxID,p_strFolderID); 
			m_objFolderID.m_FolderType=(int)FolderType.TASK  ;	
			strTaskID=p_strTaskID;
			m_strGenericID = strTaskID;
		}
		/// <summary>
		/// Used when we need the id for TaskID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = this.m_objFolderID.GetUniqueFolderID() + "_" + this.strTaskID ;
			return strReturn;
		}

		/// <summary>
		/// Used when we need the TaskID object from string unique id
		/// </summary>
		public static TaskID GetTaskIDObject(string p_strUniqueID)
		{
			TaskID objTaskID=null;
			char chSegbreak='_';
			string strFolderID=string.Empty; 

			if(p_strUniqueID.Contains(chSegbreak.ToString()))
			{
				string[] str=p_strUniqueID.Split(chSegbreak);
				if(str.Length==5)
				{
					objTaskID =new TaskID();
					strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
					objTaskID.m_objFolderID=FolderID.GetFolderObject(strFolderID);
					objTaskID.m_strGenericID=objTaskID.strTaskID=str[str.Length-1];
				}
			}
			return objTaskID;
		}
	}
}
