namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for Importance.
	/// </summary>
	public enum Importance
	{
		Low=0,
		Normal=1,
		High=2
	}
}
