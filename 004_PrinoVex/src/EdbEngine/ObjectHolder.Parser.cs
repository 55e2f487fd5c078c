using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace EdbEngine
{
	public partial class ObjectHolder
	{
		/// <summary>
		/// Reads the records of a table from the leaf pages the advanced scan collected.
		/// (Filled by the ESE parser issue.)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ReadTableLeafPages(string p_strTableName, ApplicationVariables p_appVariables)
		{
			throw new NotImplementedException("ObjectHolder.ReadTableLeafPages: the ESE parser issue fills it");
		}

		/// <summary>
		/// Sorts the key lists of every leaf page collection of the given map.
		/// (Filled by the ESE parser issue.)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SortAllKeysArrayLists(Hashtable p_hshPages, ApplicationVariables p_appVariables)
		{
			throw new NotImplementedException("ObjectHolder.SortAllKeysArrayLists: the ESE parser issue fills it");
		}
	}
}
