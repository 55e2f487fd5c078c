/*
 * Week-of-month ordinals, where Last equals Fifth, and appointment item kinds.
 */
namespace TORTEZA.SysMessagingItems
{
	public enum Weeks
	{
		First=1,
		Second=2,
		Third=3,
		Fourth=4,
		Fifth=5,
		Last=Fifth
	}
	public enum AppoinmentType
	{
		Appoinment=1,
		Reminder=2,
		Anniversary=3,
		AllDayEvent=4,
		Meeting=5
	}
}
