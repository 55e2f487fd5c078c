/*
 * Pairs an OleDbCommand with its OleDbConnection; neither is created here.
 */
using System;



using System.Data.OleDb;



namespace EdbEngine

{
	[Serializable] 

	internal class OleDbObjects

	{
		#region class members

		internal OleDbCommand m_objCommand;

		internal OleDbConnection m_objConnection;
		#endregion
	}
}
