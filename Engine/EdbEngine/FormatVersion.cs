namespace EdbEngine
{
	/// <summary>
	/// Highest ESE file format revision (file header offset 232) written by each Exchange version;
	/// EDBFactory picks the reader by it.
	/// </summary>
	public enum FormatVersion
	{
		EXCHANGE2003 = 11,
		EXCHANGE2007 = 12,
		EXCHANGE2010 = 17,
		EXCHANGE2013 = 20
	}
}
