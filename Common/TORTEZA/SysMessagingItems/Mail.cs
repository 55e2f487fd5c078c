using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Mail item.
	/// </summary>
	[Serializable()]
	public class Mail : GenericMessageItem
	{
		public MailID m_objMailID;
		public string m_strEMLFilePath;
		public string m_strFolderPath;

		/// <summary>
		/// The same mail id as m_objMailID, under the name some callers use
		/// </summary>
		public MailID m_objMail_ID
		{
			get { return m_objMailID; }
			set { m_objMailID = value; }
		}

		public DateTime ReceivedDateTime { get; set; }
		public byte[] ByteArrHtmlBody { get; set; }
		public string InternetMessageID { get; set; }
		public string TransportMessageHeader { get; set; }
		public int FlagStatus { get; set; }
		public string BodyPrefix { get; set; }

		/// <summary>
		/// True while the mail has not been read
		/// </summary>
		public bool UnRead
		{
			get { return !Read; }
			set { Read = !value; }
		}
	}
}
