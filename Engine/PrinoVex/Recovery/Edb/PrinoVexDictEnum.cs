/*
 * Walks an array of dictionaries as one sequence of key-value pairs. MoveNext drains the
 * dictionary at m_iCurrentdict, then steps on to the next non-null dictionary, keeping its place
 * in m_iCurrentdict and m_IEnum. Remove and Clear change the same dictionaries in place and stop
 * at the first null entry. Clear also empties the ArrayList of the same index when one was given.
 * Errors are logged and come back as false, not thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EdbEngine;
namespace PrinoVex.Recovery.Edb
{
	[Serializable]
	internal class PrinoVexDictEnum<TKey, TValue> : IEnumerator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrinoVexDictEnum(Dictionary<TKey, TValue>[] p_dictArray)
		{
			this.m_DictArrList = p_dictArray;
			this.m_iCurrentdict = 0;
		}

		/// <summary>
		/// p_arlLocalkeys runs parallel to p_dictArray, so Clear empties entry i of both arrays.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrinoVexDictEnum(Dictionary<TKey, TValue>[] p_dictArray, ArrayList[] p_arlLocalkeys)
		{
			this.m_DictArrList = p_dictArray;
			this.m_iCurrentdict = 0;
			this.m_arlArrayList = p_arlLocalkeys;
		}

		/// <summary>
		/// Returns a boxed KeyValuePair. It is the default pair until a MoveNext returns true, and
		/// it keeps the last pair after MoveNext returns false.
		/// </summary>
		public object Current
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_CurrentElement;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MoveNext()
		{
			bool flag = false;
			try
			{
				// The enumerator is made on the first call, so the constructor does not touch the
				// dictionaries.
				if (this.m_IEnum == null && this.m_DictArrList.Length > 0)
				{
					this.m_IEnum = this.m_DictArrList[this.m_iCurrentdict].GetEnumerator();
				}
				flag = this.m_IEnum.MoveNext();
				// Example: with dictionaries of 2, 0 and 1 pairs, the third call finds the first
				// one drained, skips the empty second one and returns the third one's pair; null
				// entries are stepped over.
				while (!flag && this.m_DictArrList.Length - this.m_iCurrentdict > 1)
				{
					this.m_iCurrentdict++;
					if (this.m_DictArrList[this.m_iCurrentdict] != null)
					{
						this.m_IEnum = this.m_DictArrList[this.m_iCurrentdict].GetEnumerator();
						flag = this.m_IEnum.MoveNext();
					}
				}
				if (flag)
				{
					this.m_CurrentElement = this.m_IEnum.Current;
				}
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Info(exception.Message);
				ObjectHolder.m_objLogFile.Info(exception.StackTrace);
			}
			return flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			try
			{
				for (int i = 0; i < this.m_DictArrList.Length; i++)
				{
					if (this.m_DictArrList[i] == null)
					{
						break;
					}
					if (this.m_DictArrList[i].Count > 0 && this.m_DictArrList[i] != null)
					{
						this.m_IEnum = this.m_DictArrList[i].GetEnumerator();
						this.m_IEnum.Reset();
					}
				}
				// Enumeration starts again from the first dictionary.
				this.m_iCurrentdict = 0;
				if (this.m_DictArrList.Length > 0 && this.m_DictArrList[0] != null)
				{
					this.m_IEnum = this.m_DictArrList[0].GetEnumerator();
				}
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Info(exception.Message);
				ObjectHolder.m_objLogFile.Info(exception.StackTrace);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			try
			{
				for (int i = 0; i < this.m_DictArrList.Length; i++)
				{
					if (this.m_DictArrList[i] == null)
					{
						break;
					}
					this.m_DictArrList[i].Clear();
					if (this.m_arlArrayList != null)
					{
						this.m_arlArrayList[i].Clear();
					}
				}
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Info(exception.Message);
				ObjectHolder.m_objLogFile.Info(exception.StackTrace);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Remove(TKey key)
		{
			bool flag = false;
			try
			{
				for (int i = 0; i < this.m_DictArrList.Length; i++)
				{
					if (this.m_DictArrList[i] == null)
					{
						break;
					}
					// Only the first dictionary that holds the key loses it; later dictionaries
					// are not searched.
					flag = this.m_DictArrList[i].Remove(key);
					if (flag)
					{
						break;
					}
				}
			}
			catch (Exception exception)
			{
				ObjectHolder.m_objLogFile.Info(exception.Message);
				ObjectHolder.m_objLogFile.Info(exception.StackTrace);
				return false;
			}
			return flag;
		}

		private KeyValuePair<TKey, TValue> m_CurrentElement;

		/// <summary>
		/// Enumerator of the dictionary at m_iCurrentdict; it is null until the first MoveNext or
		/// Reset.
		/// </summary>
		internal IEnumerator<KeyValuePair<TKey, TValue>> m_IEnum;

		internal Dictionary<TKey, TValue>[] m_DictArrList;

		internal int m_iCurrentdict;

		internal ArrayList[] m_arlArrayList;
	}
}
