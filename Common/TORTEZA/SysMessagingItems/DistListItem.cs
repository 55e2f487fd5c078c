using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Distribution list item.
	/// </summary>
	[Serializable()]
	public class DistListItem : GenericMessageItem
	{
		public DistributionListID DistList_ID { get; set; }
		public string DLName { get; set; }
	}
}
