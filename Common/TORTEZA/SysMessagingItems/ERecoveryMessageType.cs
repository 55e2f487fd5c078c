namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Item kind of a recovered folder, as the int that FolderID.m_FolderType holds: the same
	/// numbers as FolderType.
	/// </summary>
	public static class ERecoveryMessageType
	{
		public const int TYPE_CALENDAR = (int)FolderType.APPOINTMENT;
		public const int TYPE_CONTACT = (int)FolderType.CONTACT;
		public const int TYPE_JOURNAL = (int)FolderType.JOURNAL;
		public const int TYPE_MAIL = (int)FolderType.NOTE;
		public const int TYPE_NOTES = (int)FolderType.STICKYNOTE;
		public const int TYPE_TASK = (int)FolderType.TASK;
		public const int TYPE_UNKNOWN = (int)FolderType.OTHERS;
	}
}
