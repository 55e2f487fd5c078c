/*
 * Pairs a mailbox identity with its name and a public-store flag; the two-argument constructor
 * leaves that flag false.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for Mailbox.
	/// </summary>
	[Serializable()]
	public class Mailbox
	{
		public string m_strMailboxName;
		public MailboxID m_objMailboxID;
		public bool m_isPublicStore;
		public Mailbox()
		{
			m_strMailboxName=string.Empty;
		}

		public Mailbox(MailboxID p_objMailboxID,string p_strMailboxName)
		{
			m_objMailboxID=p_objMailboxID;
			m_strMailboxName=p_strMailboxName;
		}
	}
}
