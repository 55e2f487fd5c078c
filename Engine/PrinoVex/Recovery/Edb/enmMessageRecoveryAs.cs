namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// What EdbTable.FindRecord is asked to make of a message: an .eml file or an item object.
	/// </summary>
	public enum enmMessageRecoveryAs
	{
		RECOVER_AS_EDB_MESSAGE_OBJ,
		RECOVER_AS_EML
	}
}
