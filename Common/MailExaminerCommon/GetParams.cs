using System;
namespace TORTEZA.MailExaminerCommon
{
	/// <summary>
	/// Options of a reader's Get... call: the mode, the attachment filter and the date filter.
	/// </summary>
	public class GetParams
	{
		public Mode EnumMode = Mode.Shallow;
		public AttachFilterOptions AttachFilter;
		public ObjectFilterOptions ObjectFilter;
	}

	/// <summary>
	/// Which attachment data a reader leaves out of the items it returns.
	/// </summary>
	public class AttachFilterOptions
	{
		public bool ExcludeAll;
		public bool ExcludeSpecific;
		/// <summary>
		/// Extensions to leave out when ExcludeSpecific is set, e.g. ".exe;.zip"
		/// </summary>
		public string ExtToExclude = string.Empty;
	}

	/// <summary>
	/// Date ranges that items must fall in when bIsEmailFilter is set; a range with an unset
	/// (MinValue) end lets every item of its kind through.
	/// </summary>
	public class ObjectFilterOptions
	{
		public bool bIsEmailFilter;
		public DateTime ObjDateMailFrom;
		public DateTime ObjDateMailTo;
		public DateTime ObjDateCalFrom;
		public DateTime ObjDateCalTo;
		public DateTime ObjDateTaskFrom;
		public DateTime ObjDateTaskTo;
	}

	/// <summary>
	/// Item kinds a scan looks for.
	/// </summary>
	[Serializable]
	public class CheckItemType
	{
		public bool bChkAll;
		public bool bCkhMail;
		public bool bCkhCalendar;
		public bool bCkhContact;
		public bool bCkhJournal;
		public bool bCkhNote;
		public bool bCkhTask;
		public bool bCkhDistList;
	}

	/// <summary>
	/// Parameters of IReader.Scan.
	/// </summary>
	public class ScanParams
	{
		public ScanType m_objScanType;
		public int m_iNumOfThreadsInPool;
		public Mode m_objMode;
		public CheckItemType m_ObjScanObjectList;
		public GetParams m_objGetParams;

		public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_objScanObjectList, GetParams p_objGetParams)
		{
			m_objScanType = p_objScanType;
			m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
			m_objMode = p_objMode;
			m_ObjScanObjectList = p_objScanObjectList;
			m_objGetParams = p_objGetParams;
		}
	}

	/// <summary>
	/// Parameters of IReaderFactory2.CreateInstance: the file to read, where to write, and the
	/// saved session to resume when m_strDeSerialiseFilePath is set.
	/// </summary>
	public class CreateParam
	{
		public string m_strSourcePath;
		public string m_strDestinationPath;
		public string m_strFileType;
		public string m_strDeSerialiseFilePath;
	}

	/// <summary>
	/// Parameters to open a reader from a session saved by IReader.Serialize.
	/// </summary>
	[Serializable]
	public struct DeSerialiseParams
	{
		public string m_strDeserialiseFilePath;
		public string m_strSourcePath;
		public string m_strDestinationPath;
		public string m_strType;
	}

	/// <summary>
	/// Sent when a reader has read all items of a folder: the folder's FolderID and its item count.
	/// </summary>
	public class ClsFolderCompletion
	{
		public object m_objFolderID;
		public uint m_uiFolderItemsCnt;
	}
}
