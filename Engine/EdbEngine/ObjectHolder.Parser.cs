using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Oyster.Math;
using PrinoVex.Recovery.Edb;

namespace EdbEngine
{
	public partial class ObjectHolder
	{
		/// <summary>
		/// Reads the records of a table from the leaf pages the advanced scan collected under the
		/// table's object id (the FDP number of its pages); a table the file does not have leaves
		/// nothing to read (an Exchange 2010 mailbox store has no "Folders").
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ReadTableLeafPages(string p_strTableName, ApplicationVariables p_appVariables)
		{
			try
			{
				if (!p_appVariables.m_hshTabNameMap.ContainsKey(p_strTableName))
				{
					m_objLogFile.Info("No table " + p_strTableName);
					return true;
				}
				object objObjectId = p_appVariables.m_hshTabNameMap[p_strTableName];
				EdbTable objTable = p_appVariables.m_hshEDBTable[objObjectId] as EdbTable;
				LeafNodeDictionaryCollection<IntX, int> objLeafPages = p_appVariables.m_hshLeafPages[objObjectId] as LeafNodeDictionaryCollection<IntX, int>;
				if (objTable == null || objLeafPages == null)
				{
					return false;
				}
				ArrayList arlPageNumbers;
				if (p_appVariables.m_blPersist)
				{
					arlPageNumbers = objLeafPages.GetAllLeafPages();
				}
				else
				{
					arlPageNumbers = new ArrayList();
					for (int intDict = 0; intDict <= objLeafPages.m_iCurrentDictInUse; intDict++)
					{
						if (objLeafPages.m_DictArrList[intDict] != null)
						{
							arlPageNumbers.AddRange(new List<int>(objLeafPages.m_DictArrList[intDict].Values));
						}
					}
					arlPageNumbers.Sort();
				}
				objTable.Init(arlPageNumbers);
				return objTable.ReadLeafPagesForTable(ref arlPageNumbers);
			}
			catch (Exception objEx)
			{
				m_objLogFile.Error(objEx.Message);
				m_objLogFile.Error(objEx.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Sorts the key lists of every leaf page collection of the given map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SortAllKeysArrayLists(Hashtable p_hshPages, ApplicationVariables p_appVariables)
		{
			foreach (object objPages in p_hshPages.Values)
			{
				if (p_appVariables.isStopEventRaised)
				{
					break;
				}
				LeafNodeDictionaryCollection<IntX, int> objLeafPages = objPages as LeafNodeDictionaryCollection<IntX, int>;
				if (objLeafPages != null)
				{
					objLeafPages.SortAllArrayLists();
				}
			}
		}
	}
}
