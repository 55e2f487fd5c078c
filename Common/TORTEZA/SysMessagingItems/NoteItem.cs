/*
 * Adds a sticky note's color and on-screen size and position to the shared message fields.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Sticky note item.
	/// </summary>
	[Serializable()]
	public class NoteItem : GenericMessageItem
	{
		public NoteID Note_ID { get; set; }
		public int Color { get; set; }
		public int Height { get; set; }
		public int Width { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
	}
}
