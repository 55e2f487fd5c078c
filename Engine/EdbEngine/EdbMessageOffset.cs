/*
 * Serializable record that locates a message: a page number, short offset, flag and size values,
 * plus message type and table name. The parameterless constructor leaves the numbers zero and the
 * strings null.
 */
using System;








namespace EdbEngine

{
	[Serializable]

	public class EdbMessageOffset
	{
		#region class members

		internal int m_PageNo;

		internal short m_recOffset;

		internal short m_valFlag;

		internal short m_recSize;

		internal string m_MessageType;

		internal string m_TableName;

		#endregion



		#region constructor

		public EdbMessageOffset()

		{
		}

		public EdbMessageOffset(

			 int m_PageNo,

			 short m_recOffset,

			 short m_valFlag,

			 short m_recSize,

			 string m_MessageType,

			 string m_TableName

			)

		{

			this.m_PageNo = m_PageNo;

			this.m_recOffset = m_recOffset;

			this.m_valFlag = m_valFlag;

			this.m_recSize = m_recSize;

			this.m_MessageType = m_MessageType;

			this.m_TableName = m_TableName;



		}

		#endregion
	}
}
