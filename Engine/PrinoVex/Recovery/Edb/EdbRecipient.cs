using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// A recipient (or the sender) of a message: display name and e-mail address.
	/// The recipients column (N67b4 / RecipientList) holds them as one blob, read here:
	/// a 16-bit little-endian count (a blob starting "0000" holds none), then per recipient
	/// one byte recipient type (1 = To, 2 = CC, 3 = BCC, as MAPI_TO/MAPI_CC/MAPI_BCC),
	/// one byte length and the UTF-8 display name, one byte length and the UTF-8 address.
	/// </summary>
	[Serializable]
	public class EdbRecipient
	{
		#region class members

		public string strName;

		public string strEmail;

		private const byte MAPI_TO = 1;
		private const byte MAPI_CC = 2;
		private const byte MAPI_BCC = 3;

		#endregion

		#region constructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdbRecipient()
		{
			strName = "";
			strEmail = "";
		}

		#endregion

		#region methods

		/// <summary>
		/// Reads the recipients blob (as hex) into To, CC and BCC recipient lists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void GetRecepients(string p_strHexData, ref EdbRecipient[] p_objTo, ref EdbRecipient[] p_objCC, ref EdbRecipient[] p_objBCC)
		{
			ArrayList arlTo = new ArrayList();
			ArrayList arlCC = new ArrayList();
			ArrayList arlBCC = new ArrayList();
			ReadRecipients(p_strHexData, arlTo, arlCC, arlBCC);
			p_objTo = (EdbRecipient[])arlTo.ToArray(typeof(EdbRecipient));
			p_objCC = (EdbRecipient[])arlCC.ToArray(typeof(EdbRecipient));
			p_objBCC = (EdbRecipient[])arlBCC.ToArray(typeof(EdbRecipient));
		}

		/// <summary>
		/// Reads the recipients blob (as hex) into To, CC and BCC strings ("name &lt;address&gt;;...").
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void GetRecepients(string p_strHexData, ref string p_strTo, ref string p_strCC, ref string p_strBCC)
		{
			ArrayList arlTo = new ArrayList();
			ArrayList arlCC = new ArrayList();
			ArrayList arlBCC = new ArrayList();
			ReadRecipients(p_strHexData, arlTo, arlCC, arlBCC);
			p_strTo = JoinRecipients(arlTo);
			p_strCC = JoinRecipients(arlCC);
			p_strBCC = JoinRecipients(arlBCC);
		}

		/// <summary>
		/// Reads the recipients blob (as hex) into the To, CC and BCC of a mail (or any other item).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void GetRecepients<T>(string p_strHexData, ref T p_emailItem) where T : GenericMessageItem
		{
			string strTo = null, strCC = null, strBCC = null;
			GetRecepients(p_strHexData, ref strTo, ref strCC, ref strBCC);
			p_emailItem.To = strTo;
			p_emailItem.CC = strCC;
			p_emailItem.BCC = strBCC;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ReadRecipients(string p_strHexData, ArrayList p_arlTo, ArrayList p_arlCC, ArrayList p_arlBCC)
		{
			byte[] btData = EdbHelper.HexStringToByteArray(p_strHexData);
			using (BinaryReader objReader = new BinaryReader(new MemoryStream(btData)))
			{
				int intCount = objReader.ReadUInt16();
				for (int intIndex = 0; intIndex < intCount; intIndex++)
				{
					byte btType = objReader.ReadByte();
					EdbRecipient objRecipient = new EdbRecipient();
					objRecipient.strName = Encoding.UTF8.GetString(objReader.ReadBytes(objReader.ReadByte()));
					objRecipient.strEmail = Encoding.UTF8.GetString(objReader.ReadBytes(objReader.ReadByte()));
					if (btType == MAPI_CC)
					{
						p_arlCC.Add(objRecipient);
					}
					else if (btType == MAPI_BCC)
					{
						p_arlBCC.Add(objRecipient);
					}
					else
					{
						p_arlTo.Add(objRecipient);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string JoinRecipients(ArrayList p_arlRecipients)
		{
			StringBuilder sbRecipients = new StringBuilder();
			foreach (EdbRecipient objRecipient in p_arlRecipients)
			{
				if (sbRecipients.Length > 0)
				{
					sbRecipients.Append(";");
				}
				if (objRecipient.strEmail == "")
				{
					sbRecipients.Append(objRecipient.strName);
				}
				else if (objRecipient.strName == "" || objRecipient.strName == objRecipient.strEmail)
				{
					sbRecipients.Append(objRecipient.strEmail);
				}
				else
				{
					sbRecipients.Append(objRecipient.strName + " <" + objRecipient.strEmail + ">");
				}
			}
			return sbRecipients.ToString();
		}

		#endregion
	}
}
