using System;
using System.Collections;
using System.Runtime.CompilerServices;
using EdbEngine;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// The public folder store, shown as one mailbox: its folders and top-level folder ids.
	/// </summary>
	[Serializable]
	public class EDBPublicFolder
	{
		#region class members

		/// <summary>
		/// Mailbox id of the public store: EdbFolder.SetFields gives public folders this mailbox id.
		/// </summary>
		public string strPublicFolderId;

		public string Name;

		/// <summary>
		/// Folder id -> EdbFolder of every public folder.
		/// </summary>
		public Hashtable PublicFolders;

		public ArrayList alistSubFolderIds;

		private ApplicationVariables m_appVariables;

		#endregion

		#region constructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EDBPublicFolder(ApplicationVariables p_appVariables)
		{
			m_appVariables = p_appVariables;
			strPublicFolderId = "0000000000000000";
			Name = "Public Folders";
			PublicFolders = new Hashtable();
			alistSubFolderIds = new ArrayList();
		}

		#endregion
	}
}
