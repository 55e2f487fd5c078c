using System;
using System.Collections;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Base class of every message item a reader hands out (mail, appointment, contact, task,
	/// note, journal, distribution list): the properties all kinds share.
	/// </summary>
	[Serializable()]
	public class GenericMessageItem
	{
		/// <summary>
		/// Attachment objects of the item
		/// </summary>
		public ArrayList Attachments = new ArrayList();
		public IPMClassType m_objIPMClassType = IPMClassType.NOTE;

		public string Subject { get; set; }
		public string Body { get; set; }
		public string HTMLBody { get; set; }
		public string RTFBody { get; set; }
		public int BodyFormat { get; set; }
		public string To { get; set; }
		public string CC { get; set; }
		public string BCC { get; set; }
		public DateTime SentOn { get; set; }
		public DateTime ReceivedTime { get; set; }
		public DateTime CreationTime { get; set; }
		public int Size { get; set; }
		public int Importance { get; set; }
		public int Sensitivity { get; set; }
		public int InternetCodepage { get; set; }
		public string MessageClass { get; set; }
		public bool Read { get; set; }
		public string SenderEmailAddress { get; set; }
		public string SenderName { get; set; }
		public string SenderEmailType { get; set; }
		public string Categories { get; set; }
		public string FlagRequest { get; set; }
		public int Flags { get; set; }
		public string FolderPath { get; set; }
		public string Location { get; set; }
	}
}
