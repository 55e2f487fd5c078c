using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for DistListEntry.
	/// </summary>
	[Serializable()]
	public struct DistListEntry
	{
		public string Name;
		public string flags;
		public string Type;
		public string EmailID;
		public string EntryID;
	}
}
