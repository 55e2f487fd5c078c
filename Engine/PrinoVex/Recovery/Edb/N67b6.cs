using System;


using System.Text;

using System.IO;


using System.Data;

using System.Data.OleDb;


using System.Diagnostics;


using EdbEngine;



namespace PrinoVex.Recovery.Edb

{ 
	internal class N67b6

	{
        


		#region members

		/// <summary>

		/// Function to read and extract From details of message

		/// </summary>

		/// <param name="p_btData">Bytes which store information about FROM</param>

		/// <param name="objFrom">Variable to store From details</param>

		/// <returns>returns true if FROM reading was successful else false</returns>

		internal static bool GetFromValue(byte[] p_btData, out EdbRecipient objFrom)

		{

			Boolean blFlag = false;



			int itrVar = 0;



			byte tempVar;



			objFrom = null;

			Stream objMemoryStream = null;

			BinaryReader objBinaryReader = null;

			ASCIIEncoding objAsciiEncoding = null;



			try

			{//try #0 starts

				//create Stream

				objMemoryStream = new MemoryStream(p_btData);

				objBinaryReader = new BinaryReader(objMemoryStream);

				objAsciiEncoding = new ASCIIEncoding();



				objMemoryStream.Position = 4;



				int intOffset = 5;



				itrVar = objBinaryReader.ReadByte();



				if (itrVar > 0)

				{

					objFrom = new EdbRecipient();

					objFrom.strName = objAsciiEncoding.GetString(p_btData, intOffset, itrVar);

				}



				objBinaryReader.BaseStream.Position = objBinaryReader.BaseStream.Position + itrVar;

				//move after readingFromName



				tempVar = objBinaryReader.ReadByte();



				int blLenEmail = 0;



				if (tempVar < 0x41)

				{

					//email header stored in ascii format

					blLenEmail = tempVar;

					byte[] btEmailId = objBinaryReader.ReadBytes(blLenEmail);



					string strEmailId = objAsciiEncoding.GetString(btEmailId);



					if (strEmailId.Contains("@") && strEmailId.Contains("."))

					{

						if (objFrom == null) objFrom = new EdbRecipient();
						objFrom.strEmail = strEmailId;

					}

				}

				else

				{

					//email id stored in teh form of unicode

					StringBuilder sbEmailId = new StringBuilder();
					if (objFrom == null) objFrom = new EdbRecipient();

					objBinaryReader.BaseStream.Position = objBinaryReader.BaseStream.Position - 1;

					string strTemp = "";



					tempVar = objBinaryReader.ReadByte();

					//Get email id INFO

					while (tempVar != 0x00 && objMemoryStream.Position < objMemoryStream.Length)

					{

						sbEmailId.Append(char.ConvertFromUtf32(tempVar));

						tempVar = objBinaryReader.ReadByte();

					}
					if (tempVar != 0x00) sbEmailId.Append(char.ConvertFromUtf32(tempVar));



					strTemp = sbEmailId.ToString();

					if (strTemp.Contains("@") && strTemp.Contains("."))

					{

						objFrom.strEmail = strTemp;

					}



					sbEmailId.Length = 0;



					tempVar = objMemoryStream.Position < objMemoryStream.Length ? objBinaryReader.ReadByte() : (byte)0x00;

					//Get email id INFO

					while (tempVar != 0x00 && objMemoryStream.Position < objMemoryStream.Length)

					{

						sbEmailId.Append(char.ConvertFromUtf32(tempVar));

						tempVar = objBinaryReader.ReadByte();

					}
					if (tempVar != 0x00) sbEmailId.Append(char.ConvertFromUtf32(tempVar));



					strTemp = sbEmailId.ToString();

					if (strTemp.Contains("@"))

					{

						objFrom.strEmail = strTemp;

					}

				}



				blFlag = true;

			}//try #0 ends

			catch (Exception)

			{

				//catch #0 starts

			}//catch #0 ends

			finally

			{

				//finally #0 starts

				if (objMemoryStream != null)

				{

					objMemoryStream.Close();

					objMemoryStream = null;

				}

				if (objBinaryReader != null)

				{

					objBinaryReader.Close();

					objBinaryReader = null;

				}

			}//finally #0 ends

			return blFlag;

		}



		/// <summary>

		/// Function to read and extract From details of message with supplied code page id

		/// </summary>

		/// <param name="p_btData">Bytes which store information about FROM</param>

		/// <param name="objFrom">Variable to store From details</param>

		/// <param name="p_intInternetCodePageId">Code page id</param>

		/// <returns>returns true if reading code was successful else false</returns>

		internal static bool GetFromValueWithCodePage(byte[] p_btData, out EdbRecipient objFrom, int p_intInternetCodePageId)

		{

			bool blFlag = false;

			Int32 itrVar = 0;

			byte tempVar;

			objFrom = null;

			Stream objMemoryStream = null;

			BinaryReader objBinaryReader = null;

			Encoding objAsciiEncoding = null;

			try

			{//try #0 starts

				//create Stream

				objMemoryStream = new MemoryStream(p_btData);

				objBinaryReader = new BinaryReader(objMemoryStream);

				if (p_intInternetCodePageId != -1)

				{

					objAsciiEncoding = Encoding.GetEncoding(p_intInternetCodePageId);

					ObjectHolder.m_objLogFile.Info("Internet code page id : " + p_intInternetCodePageId);

				}

				else

				{

					objAsciiEncoding = new ASCIIEncoding();

					ObjectHolder.m_objLogFile.Info("Using ASCII by default");

				}



				objMemoryStream.Position = 4;



				int intOffset = 5;



				itrVar = objBinaryReader.ReadByte();



				if (itrVar > 0)

				{

					objFrom = new EdbRecipient();

					if (objAsciiEncoding.EncodingName.StartsWith("Unicode"))

					{

						objAsciiEncoding = Encoding.GetEncoding(28591);

					}



					objFrom.strName = objAsciiEncoding.GetString(p_btData, intOffset, itrVar);

				}



				objBinaryReader.BaseStream.Position = objBinaryReader.BaseStream.Position + itrVar;





				tempVar = objBinaryReader.ReadByte();



				int blLenEmail = 0;



				if (tempVar < 0x41)

				{

					//email header stored in ascii format

					blLenEmail = tempVar;

					byte[] btEmailId = objBinaryReader.ReadBytes(blLenEmail);



					string strEmailId = objAsciiEncoding.GetString(btEmailId);



					if (strEmailId.Contains("@") && strEmailId.Contains("."))

					{

						if (objFrom == null) objFrom = new EdbRecipient();
						objFrom.strEmail = strEmailId;

					}

				}

				else

				{

					//email id stored in teh form of unicode

					StringBuilder sbEmailId = new StringBuilder();
					if (objFrom == null) objFrom = new EdbRecipient();

					objBinaryReader.BaseStream.Position = objBinaryReader.BaseStream.Position - 1;

					string strTemp = "";



					tempVar = objBinaryReader.ReadByte();

					//Get email id INFO

					while (tempVar != 0x00 && objMemoryStream.Position < objMemoryStream.Length)

					{

						sbEmailId.Append(char.ConvertFromUtf32(tempVar));

						tempVar = objBinaryReader.ReadByte();

					}
					if (tempVar != 0x00) sbEmailId.Append(char.ConvertFromUtf32(tempVar));



					strTemp = sbEmailId.ToString();

					if (strTemp.Contains("@") && strTemp.Contains("."))

					{

						objFrom.strEmail = strTemp;

					}

					sbEmailId.Length = 0;

					tempVar = objMemoryStream.Position < objMemoryStream.Length ? objBinaryReader.ReadByte() : (byte)0x00;

					//Get email id INFO

					while (tempVar != 0x00 && objMemoryStream.Position < objMemoryStream.Length)

					{

						sbEmailId.Append(char.ConvertFromUtf32(tempVar));

						tempVar = objBinaryReader.ReadByte();

					}
					if (tempVar != 0x00) sbEmailId.Append(char.ConvertFromUtf32(tempVar));



					strTemp = sbEmailId.ToString();

					if (strTemp.Contains("@"))

					{

						objFrom.strEmail = strTemp;

					}

				}



				blFlag = true;

			}//try #0 ends

			catch (Exception e)

			{

				//catch #0 starts

				ObjectHolder.m_objLogFile.Error(e.Message);

				ObjectHolder.m_objLogFile.Error(e.StackTrace);

			}//catch #0 ends

			finally

			{

				//finally #0 starts

				if (objMemoryStream != null)

				{

					objMemoryStream.Close();

					objMemoryStream = null;

				}

				if (objBinaryReader != null)

				{

					objBinaryReader.Close();

					objBinaryReader = null;

				}

			}//finally #0 ends

			return blFlag;

		}





		#endregion

	}
}
