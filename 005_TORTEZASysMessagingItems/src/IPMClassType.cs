namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for MessageClassType.
	/// </summary>
	 public enum IPMClassType
	 {
		 APPOINTMENT=1,
		 CONTACT=2,
		 JOURNAL=3,
		 NOTE=4,
		 STICKYNOTE=5,
		 TASK=6,
		 DISTRIBUTIONLIST=7,
		 OTHERS=8,
	};
}
