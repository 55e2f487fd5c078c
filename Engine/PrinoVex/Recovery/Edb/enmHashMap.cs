namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Which per-type map EdbFolder.GetGenericMessage reads an item back from.
	/// </summary>
	public enum enmHashMap
	{
		MAIL,
		CALENDAR,
		JOURNAL,
		TASK,
		CONTACT,
		NOTE
	}
}
