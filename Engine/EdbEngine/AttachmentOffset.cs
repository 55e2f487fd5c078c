/*
 * Two small serializable records. AttachmentOffset ties an attachment id and name to its message
 * id and table name, and PublicFolderParams pairs a folder id with a mailbox id. Their
 * parameterless constructors leave every field null.
 */
using System;





namespace EdbEngine

{
	[Serializable]

	public class AttachmentOffset

	{
		#region class members

		internal string m_messageId;

		internal string m_attachmentId;

		internal string m_attachmentName;

		internal string m_TableName;

		#endregion



		#region constructor
		public AttachmentOffset()

		{
		}

		/// <summary>
		/// Arguments come in the order table, attachment id, message id, name, which differs from
		/// the field order above.
		/// </summary>
		public AttachmentOffset(string m_TableName, string m_attachmentId, string m_messageId, string m_attachmentName)

		{

			this.m_attachmentId = m_attachmentId;

			this.m_TableName = m_TableName;

			this.m_messageId = m_messageId;

			this.m_attachmentName = m_attachmentName;

		}

		#endregion
	}

    [Serializable]

	public class PublicFolderParams

	{
		#region class members

        internal string folderId;

		internal string mailboxId;


		#endregion



		#region constructor
		public PublicFolderParams()

		{
		}

        public PublicFolderParams(string folderId, string mailboxId)

		{
            this.folderId = folderId;

			this.mailboxId = mailboxId;

		}

		#endregion
	}
}
