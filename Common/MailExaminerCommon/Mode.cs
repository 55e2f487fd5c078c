namespace TORTEZA.MailExaminerCommon
{
	/// <summary>
	/// What a reader does with the items it gets or scans.
	/// </summary>
	public enum Mode
	{
		ALL=0,
		Shallow=1,
		Recovered=2,
		Both=3,
		/// <summary>
		/// Also write each item out (.eml for mails, .ics for appointments) while reading it;
		/// each reader checks this under its own name below.
		/// </summary>
		RECOVER=4,
		EMAIL_TO_EML=RECOVER,
		NATIVEPASSTHROUGH=RECOVER,
		COPY=RECOVER
	}

	/// <summary>
	/// Quick scan (the catalog's tables) or advanced scan (every page of the file).
	/// </summary>
	public enum ScanType
	{
		Partial=0,
		Full=1,
		// The names the readers check for the advanced scan.
		ADVANCE=Full,
		ADVANCE_SCAN=Full,
		ADVANCED=Full,
		DEEP=Full
	}
}
