using System;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// What EdbTable.FindRecord reports of a message besides the item: whether it was read only in
	/// part, and its sender and subject.
	/// </summary>
	[Serializable]
	public class MsgParam
	{
		public bool boolIsPartial;

		public string strFrom;

		public string strSubject;
	}
}
