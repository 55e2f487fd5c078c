/*
 * Holds a contact's name, company and phone fields on top of the shared message fields, with
 * Contact_ID locating it in its folder.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Contact item.
	/// </summary>
	[Serializable()]
	public class ContactItem : GenericMessageItem
	{
		public ContactID Contact_ID { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public string LastName { get; set; }
		public string FullName { get; set; }
		public string Suffix { get; set; }
		public string Title { get; set; }
		public string FileAs { get; set; }
		public string CompanyName { get; set; }
		public string BusinessTelephoneNumber { get; set; }
		public string BusinessFaxNumber { get; set; }
		public string HomeTelephoneNumber { get; set; }
		public string MobileTelephoneNumber { get; set; }
		public bool Journal { get; set; }

		/// <summary>
		/// The folder path, under the name the readers set it by
		/// </summary>
		public string FoldePath
		{
			// Reads and writes the base class's FolderPath, so both names always show the same
			// value.
			get { return FolderPath; }
			set { FolderPath = value; }
		}
	}
}
