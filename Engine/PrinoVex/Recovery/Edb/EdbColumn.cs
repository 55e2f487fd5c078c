/*
 * Serializable column record holding three strings; order, record offset, length, flag, type id
 * and locale numbers; and tagged and variable flags. After construction, every number is zero,
 * both flags false and the strings null.
 */
using System;
using System.Runtime.CompilerServices;
namespace PrinoVex.Recovery.Edb
{
	[Serializable]
	internal class EdbColumn
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdbColumn()
		{
			this.m_i32ColOrder = 0;
			this.m_i32RecordOffset = 0;
			this.m_i32Length = 0;
			this.m_i32Flag = 0;
			this.m_intLocale = 0;
			this.m_blIsTagged = false;
			this.m_blIsVariable = false;
		}

		internal string m_strColName;

		internal string m_strColType;

		internal string m_strDefualt;

		internal int m_i32ColOrder;

		internal int m_i32RecordOffset;

		internal int m_i32Length;

		internal int m_i32Flag;

		internal bool m_blIsTagged;

		internal bool m_blIsVariable;

		internal int m_intTypeId;

		internal int m_intLocale;
	}
}
