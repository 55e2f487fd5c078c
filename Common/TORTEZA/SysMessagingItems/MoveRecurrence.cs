namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for MoveRecurrence.
	/// </summary>
	public enum MoveRecurrence
	{
		DoNotMove=0,
		MoveToFriday=1,
		MoveToMonday=2,
		MoveToNearestWeekday=3
	}
}
