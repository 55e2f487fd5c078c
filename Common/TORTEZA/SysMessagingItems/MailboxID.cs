using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for MailboxID.
	/// </summary>
	[Serializable()]
	public class MailboxID
	{
		public string m_strReaderID;
		public string m_strMailboxID;

		public MailboxID()
		{
			m_strReaderID=null;
			m_strMailboxID=null;
		}

		public MailboxID(MailboxID p_objMailboxID)
		{
			m_strReaderID=p_objMailboxID.m_strReaderID;
			m_strMailboxID=p_objMailboxID.m_strMailboxID;
		}
		public MailboxID(string p_strReaderID,string p_strMailboxID)
		{
			m_strReaderID=p_strReaderID;
			m_strMailboxID=p_strMailboxID;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(MailboxID))
			{
				//Incompatible or no object
				return false;
			}
			MailboxID objMailboxID = (MailboxID)obj;
			if(string.Equals(objMailboxID.m_strMailboxID, this.m_strMailboxID)
				&& string.Equals(objMailboxID.m_strReaderID, this.m_strReaderID))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Used when we need the id for MailboxID object as a string
		/// </summary>
		public string GetUniqueID()
		{
			string strReturn = string.Empty; 
			strReturn = m_strReaderID + "_" + m_strMailboxID ;
			return strReturn;
		}
	}
}
