/*
 * Adds journal-entry fields (time span, type, document flags, companies) to the shared message
 * fields; Journal_ID locates the entry, and each property is a plain stored value.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Journal item.
	/// </summary>
	[Serializable()]
	public class JournalItem : GenericMessageItem
	{
		public JournalID Journal_ID { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public int Duration { get; set; }
		public string Type { get; set; }
		public string EntryID { get; set; }
		public bool DocPosted { get; set; }
		public bool DocPrinted { get; set; }
		public bool DocRouted { get; set; }
		public bool DocSaved { get; set; }
		public string Companies { get; set; }
		public DateTime CommonStart { get; set; }
		public DateTime CommonEnd { get; set; }
	}
}
