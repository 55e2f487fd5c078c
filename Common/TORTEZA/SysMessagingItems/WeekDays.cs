namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Day of a yearly recurrence pattern ("the first Monday", "the last weekday").
	/// </summary>
	public enum WeekDays
	{
		Sunday=1,
		Monday=2,
		Tuesday=3,
		Wednesday=4,
		Thursday=5,
		Friday=6,
		Saturday=7,
		Day=8,
		Weekday=9,
		Weekend=10
	}
}
