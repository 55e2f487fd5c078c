namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for Status.
	/// </summary>
	public enum Status
	{
		NotStarted=0,
		InProgress=1,
		Completed=2,
		WaitingForSomeOneElse=3,
		Deferred=4,
		Waiting=WaitingForSomeOneElse
	}
}
