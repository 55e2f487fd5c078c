/*
 * Exception carrying a numeric error code alongside its message. The message is passed to the base
 * class, so Message returns the same text.
 */
using System;







namespace PrinoVex.Recovery.Edb

{
	class EdbException : Exception

	{
		#region class members

		internal uint m_uintErrorCode;

		internal string m_strErrorMsg;

		#endregion



		#region constructor

		public EdbException(uint p_intErrorCode, string p_strErrorMsg):base(p_strErrorMsg)

		{

			m_uintErrorCode = p_intErrorCode;

			this.m_strErrorMsg = p_strErrorMsg;

		}
		#endregion
	}
}
