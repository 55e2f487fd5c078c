using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Base class of the item IDs (MailID, TaskID, AppointmentID...): the folder that holds the
	/// item and the item's own id.
	/// </summary>
	[Serializable()]
	public class GenericItemID
	{
		public FolderID m_objFolderID;
		public string m_strGenericID;
	}
}
