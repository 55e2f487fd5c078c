namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for DocumentType.
	/// </summary>
	public enum DocumentType
	{
		Image=0
	}
}
