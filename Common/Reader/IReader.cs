using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
	#region Delegates
	/// <summary>A mailbox was found (a Mailbox).</summary>
	public delegate void MailboxFound(object p_objMailbox);
	/// <summary>A folder was found (a Folder).</summary>
	public delegate void FolderFound(object p_objFolder);
	/// <summary>A mail was read (a Mail).</summary>
	public delegate void MailFound(object p_objMail);
	/// <summary>An attachment was read.</summary>
	public delegate void AttachmentFound(Attachment p_objAttachment);
	/// <summary>Progress of a scan in percent.</summary>
	public delegate void UpdatePercentage(int p_iPercentage);
	/// <summary>All items of a folder were read.</summary>
	public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);
	#endregion

	/// <summary>
	/// A reader of one mail store file: scans it for mailboxes and folders and reads their items,
	/// raising an event for each thing it finds.
	/// </summary>
	public interface IReader
	{
		event MailboxFound eGetMailbox;
		event FolderFound eGetFolder;
		event MailFound eGetMail;
		event AttachmentFound eGetAttachment;
		event UpdatePercentage eGetPercentage;
		event FolderItemsCompletion eFolderItemsCompletion;

		Guid m_ReaderGuid { get; set; }
		string m_strDestFolderPath { get; set; }
		string m_strSrcFilePath { get; set; }
		bool VerifyUnicode { get; set; }

		bool Scan(ScanParams p_objScanParams);
		void Reset();
		bool StopProcess();
		uint GetAllMailBoxes();
		uint GetAllFolders(MailboxID p_objMailBoxId);
		Mail GetMail(MailID p_objMailId);
		uint GetMailList(MailID[] p_objMailId);
		uint GetFolderItems(FolderID p_objFolderIds);
		Attachment GetAttachment(AttachmentID p_attachmentID);
		uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds);
		bool Serialize(string p_strFilePath);
		bool DeSerialize(string p_strFilePath);
		Guid GetReaderGuid();
		string GetReaderSubType();
	}
}
