/*
 * Holds the column names used when reading message records, as shared static strings that other
 * code refers to by field name. The fields are static but not readonly, so any code in the
 * assembly can reassign one, and every later reader then sees the changed name.
 */
namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Column names (MAPI type letter + property tag) of the message tables.
	/// </summary>
	internal static class EdbConstants
	{
		internal static string STR_F6659 = "F6659";
		internal static string STR_N1013 = "N1013";
		internal static string STR_S1000 = "S1000";
		internal static string STR_N827b = "N827b";
		internal static string STR_N1009 = "N1009";
		internal static string STR_S70 = "S70";
		internal static string STR_Le08 = "Le08";
		internal static string STR_L26 = "L26";
		internal static string STR_L8076 = "L8076";
		internal static string STR_L80cb = "L80cb";
		internal static string STR_L8120 = "L8120";
		internal static string STR_L8146 = "L8146";
		internal static string STR_S8027 = "S8027";
		internal static string STR_S802a = "S802a";
		internal static string STR_N67b3 = "N67b3";
		internal static string STR_N67b4 = "N67b4";
		internal static string STR_N67b6 = "N67b6";
		internal static string STR_S7d = "S7d";
	}
}
