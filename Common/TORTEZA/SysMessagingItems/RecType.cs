namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for RecType.
	/// </summary>
	public enum RecType
	{
		Daily,
		Weekly,
		Monthly,
		Yearly,
		Custom
	}

}
