namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for RecSubType.
	/// </summary>
	public enum RecSubType
	{
		None=0,
		Absolute=1,
		Relative=2,
		AsOn=Absolute,
		NthOf=Relative
	}
}
