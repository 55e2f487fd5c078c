namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Input and result of EdbHelper.searchSpecifiedChars: the characters to look for, per character
	/// the direction, whether it is Unicode and whether to go back to the start first, and the
	/// positions found.
	/// </summary>
	internal struct SearchCriteria
	{
		internal short[] i16charsTosearch;
		internal bool[] bsearchDir;
		internal bool[] bIsUnicodeChar;
		internal bool[] bResetPos;
		internal long[] lPosfound;
	}
}
