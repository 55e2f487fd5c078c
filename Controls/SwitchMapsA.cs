/*
 * Holds seven static string-to-int dictionaries; the declarations leave each one null until some
 * code assigns it.
 */
using System.Collections.Generic;

internal class SwitchMapsA {
	// Fields
	internal static Dictionary<string, int> map1;

	internal static Dictionary<string, int> map2;

	internal static Dictionary<string, int> map3;

	internal static Dictionary<string, int> map4;

	internal static Dictionary<string, int> map5;

	internal static Dictionary<string, int> map6;

	internal static Dictionary<string, int> map7;
}
