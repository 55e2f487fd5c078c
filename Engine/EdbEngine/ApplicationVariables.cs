/*
 * Holds the state one scan shares, as a single serializable object: lookup tables keyed by page,
 * table, message, attachment and folder, path and page-layout settings, progress counters, and
 * lock objects. The constructor creates every Hashtable, the ArrayList, the OleDb holder and each
 * lock object, so none of these is null on a new instance. Fields the constructor does not touch
 * keep their defaults. Strings such as m_strDestFolderPath and strStmPath are null, the Guid is
 * empty, numbers are zero and flags are false.
 */
using System;



using System.Collections;





namespace EdbEngine

{
	[Serializable]

	public class ApplicationVariables

	{
		#region class members

		public Hashtable m_hshLeafPages;

		public Hashtable m_hshLongValuePages;

		public ArrayList m_arlTables;

		public bool m_blIsDBCreated;

		public bool m_blPersist;

		public bool IsPersistSet;

		public bool IsConnected;

		public string DBPath;

		internal OleDbObjects m_oleDbObjects;

		public Hashtable hshMailbox;

		public Hashtable m_hshTabNameMap;

		public Hashtable m_hshEDBTable;

		public Hashtable m_hshAttachmentMap;

		public Hashtable m_hshEmbeddedAttachment;

		public Hashtable m_hshMessageMap;

		public Hashtable m_hshAlternateMap;

		public Hashtable hshFidDatatableMap;

		public Hashtable FolderIdToMailboxMap;

		public Hashtable hshEDBPublicFolder;

		public Hashtable hshPsuedoIndexTableNameToFolderMap;

		public Guid m_ReaderGuid;

		public string m_strDestFolderPath;

		public bool m_generateEmlFile;

		/// <summary>
		/// Each lock object is a new object per instance, so callers exclude one another only when
		/// they lock on the same ApplicationVariables.
		/// </summary>
		public object lock_hshMessageMap;

		public object lock_hshAttachmentMap;
        

		public bool m_isViewTablePopulation;
        
		public Hashtable m_publicFolderParamsMap;

		public object EdbHelper_locker;

		public int m_totalNumThreads;

		public long m_lngNewPercentage;

		public int Percent;

		public int m_intCurrentPage;

		public long m_lngTotalNoOfPages;

		public long m_lngPagesPerThread;

		public object ObjectHolder_locker;

		public string m_strEdbPath;

		public bool VerifyUnicode;

		public bool isPublicFolderScan;
		public bool m_bIsAdvanceScan;
		public Int32 m_formatVersion;
		public Int32 m_intPageSize;
		public Int32 m_intHeaderSize;
		public Int32 m_intPgBodySize;
		public String strStmPath;
		public Boolean isStopEventRaised;
		public TORTEZA.SysReader2Helper.scanObject m_oScanObject;

		#endregion



		#region constructor

		public ApplicationVariables()

		{

			m_hshLeafPages = new Hashtable();

			m_hshLongValuePages = new Hashtable();

			m_arlTables = new ArrayList();

			// DBPath and m_strEdbPath start as empty strings, not null.
			DBPath = "";

			m_oleDbObjects = new OleDbObjects();

			hshMailbox = new Hashtable();

			m_hshTabNameMap = new Hashtable();

			m_hshEDBTable = new Hashtable();

			m_hshAttachmentMap = new Hashtable();

			m_hshEmbeddedAttachment = new Hashtable();

			m_hshMessageMap = new Hashtable();

			m_hshAlternateMap = new Hashtable();

			hshFidDatatableMap = new Hashtable();

			FolderIdToMailboxMap = new Hashtable();

			hshEDBPublicFolder = new Hashtable();

			hshPsuedoIndexTableNameToFolderMap = new Hashtable();

			lock_hshMessageMap = new object();

			lock_hshAttachmentMap = new object();

			m_publicFolderParamsMap = new Hashtable();

			EdbHelper_locker = new object();

			// Starts at one thread; any other count has to be assigned after construction.
			m_totalNumThreads = 1;

			ObjectHolder_locker = new object();

			m_strEdbPath = "";
		}
		#endregion
	}
}
