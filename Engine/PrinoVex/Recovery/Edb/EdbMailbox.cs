using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// One mailbox of a private store: its id and name, its folders and its top-level folder ids.
	/// </summary>
	[Serializable]
	public class EdbMailbox
	{
		#region class members

		public string strMailBoxId;

		public string strMailBoxName;

		/// <summary>
		/// Folder id -> EdbFolder of every folder of the mailbox.
		/// </summary>
		public Hashtable MailBoxFolders;

		/// <summary>
		/// Ids of the top-level folders (parent id = mailbox id).
		/// </summary>
		public ArrayList alistSubFolderIds;

		public DataTable m_dtabItems;

		/// <summary>
		/// Exchange 2013: property number -> named property of the mailbox.
		/// </summary>
		public Hashtable m_extendedPropertyNameMapping;

		public bool m_isViewTablePopulation;

		#endregion

		#region constructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdbMailbox()
		{
			strMailBoxId = "";
			strMailBoxName = "";
			MailBoxFolders = new Hashtable();
			alistSubFolderIds = new ArrayList();
			m_extendedPropertyNameMapping = new Hashtable();
		}

		#endregion

		#region methods

		/// <summary>
		/// The number that the Exchange 2010 table names of a mailbox (or public folder) carry
		/// ("Folders-n", "MsgHeader-n", "Body-n"): the global counter of its hex id (the last 6
		/// bytes), in decimal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFormattedId(string p_strId)
		{
			string strCounter = p_strId.Length > 12 ? p_strId.Substring(p_strId.Length - 12) : p_strId;
			return ulong.Parse(strCounter, NumberStyles.AllowHexSpecifier).ToString(CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
