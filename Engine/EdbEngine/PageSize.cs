namespace EdbEngine
{
	/// <summary>
	/// Database page sizes of the Exchange 2003 (4 KB) and 2007 (8 KB) files.
	/// </summary>
	public enum PageSize
	{
		PAGESIZE_4KB = 4096,
		PAGESIZE_8KB = 8192
	}
}
