/*
 * Turns one message record, given as a dictionary of column name to value list, into a populated
 * Mail item, along with attachment offsets that point back to its attachments.
 * SetMessageTableFields handles the older layout. When its F6659 column is present, the whole
 * message is pulled out of the STM store as raw EML, written to a temporary file and parsed with
 * Chilkat in ConvertEmlToEdbMsgObj; otherwise body, subject, flags, attachments, date and
 * recipients are read column by column. SetMessageTableFields_2013 walks named columns, decodes
 * property blobs through SetProperties_2013 and writes into m_oMail. SetPropertiesFromViewTable
 * fills m_oMail from a view table row, and LzfuDecoderVersion2 expands compressed RTF bodies for
 * the older path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using log4net;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Data;

using Chilkat;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Holds the state for one message while it is being read: m_oMail is the target of the 2013
	/// and view-table paths, and m_messageID tags every attachment offset. Of the public
	/// properties, the shown methods set only Importance and read strSubject, From, SentOn and
	/// strMailBoxID; message data itself is written into the Mail object.
	/// </summary>
	public class EmailItemWorker
	{
		//Application Variables
		private EdbEngine.ApplicationVariables m_appVariables;

		//Initialize the static variables
		internal static ILog m_objLogFile = LogManager.GetLogger("");

		//Store the MAIL_ID, Folder_ID
		internal Mail m_oMail;

		internal EdbEngine.EdbMessageOffset m_edbMessageOffset;

		/// <summary>
		/// One EdbEngine.AttachmentOffset per non-blank attachment, added in the same order as the
		/// Mail item's Attachments list, and replaced with a new list each time a record's
		/// attachment id list is parsed.
		/// </summary>
		internal ArrayList m_attachOffsetList;

		//MessageID (FID for 2003)
		internal string m_messageID;

		//Mail properties
		//[Subject]
		private string m_Subject;
		public string strSubject
		{
			get { return this.m_Subject; }
			internal set { this.m_Subject = value; }
		}

		//[To, CC, BCC]
		private EdbRecipient[] m_objTo;
		public EdbRecipient[] To
		{
			get
			{
				return this.m_objTo;
			}
			internal set
			{
				m_objTo = value;
			}
		}

		private EdbRecipient[] m_objCC;
		public EdbRecipient[] CC
		{
			get
			{
				return this.m_objCC;
			}
			internal set
			{
				m_objCC = value;
			}
		}

		private EdbRecipient[] m_objBCC;
		public EdbRecipient[] BCC
		{
			get
			{
				return this.m_objBCC;
			}
			internal set
			{
				m_objBCC = value;
			}
		}

		//[Sender details]
		private EdbRecipient m_objFrom;
		public EdbRecipient From
		{
			get
			{
				return this.m_objFrom;
			}
			internal set
			{
				m_objFrom = value;
			}
		}

		private string m_strSenderEmail;
		public string strSenderEmail
		{
			get
			{
				return this.m_strSenderEmail;
			}
			internal set
			{
				m_strSenderEmail = value;
			}
		}

		private string m_mailBoxID;
		public string strMailBoxID
		{
			get { return this.m_mailBoxID; }
			internal set { this.m_mailBoxID = value; }
		}

		//Sent On DATE
		private DateTime m_SentOn;
		public DateTime SentOn
		{
			get { return this.m_SentOn; }
			set { this.m_SentOn = value; }
		}
		
		//RTF Body
		private string m_RTFBody;
		public string RTFBody
		{
			get { return this.m_RTFBody; }
			set { this.m_RTFBody = value; }
		}

		//Importance
		private int m_Importance;
		/// <summary>
		/// Set by SetMessageTableFields to the stored column value plus one, and then copied to the
		/// Mail item.
		/// </summary>
		public int Importance
		{
			get { return this.m_Importance; }
			set { this.m_Importance = value; }
		}

		//Message Body
		internal string m_Body;
		public string MessageBody
		{
			get { return this.m_Body; }
			internal set { this.m_Body = value; }
		}

		//Attachment
		internal EdbAttachment[] objAttachment;
		public EdbAttachment[] Attachments
		{
			get { return objAttachment; }
			internal set { objAttachment = value; }
		}
				
		//Constructor
		public EmailItemWorker(EdbEngine.ApplicationVariables p_appVariables)
		{
			// The application variables supply the stop flag, the STM path and the mailbox table
			// that the parsing methods consult.
			m_appVariables = p_appVariables;                        
		}

		// RFC message id
		private string m_strMessageID;
		public string strMessageID
		{
			get
			{
				return this.m_strMessageID;
			}
			internal set
			{
				this.m_strMessageID = value;
			}
		}

		// Transport Header
		private string m_strTransportHeader;
		public string strTransportHeader
		{
			get
			{
				return this.m_strTransportHeader;
			}
			internal set
			{
				this.m_strTransportHeader = value;
			}
		}

		
		/// <summary>
		/// Writes the raw EML bytes to a temporary file, parses it with Chilkat and copies
		/// attachments, recipients, sender, date, subject, size, bodies and header into
		/// p_emailItem. The temporary file is deleted only when LoadEml succeeds. The path is
		/// returned in every case, and it is empty when CreateEml could not write the file.
		/// Exceptions are logged and swallowed, so a partly filled item can come back.
		/// </summary>
		private string ConvertEmlToEdbMsgObj(object p_objEmldata, ref Mail p_emailItem)
		{
			string strEmlPath = null;
			int indx = 0;
			int ctr = 0;
			try
			{
				// Passing true makes CreateEml treat the object as a byte array; a null array
				// still yields an empty file.
				strEmlPath = CreateEml(p_objEmldata, true);
				Chilkat.Email emlObj = new Chilkat.Email();
				
				if (emlObj.LoadEml(strEmlPath))
				{
					ctr = emlObj.NumAttachments;

					// When the EML carries attachments, any attachment list already on the item is
					// replaced rather than extended.
					if(ctr > 0)
					{
						((GenericMessageItem)p_emailItem).Attachments = new ArrayList();
						for(indx = 0; indx < ctr; indx++)
						{
							Attachment attach = new Attachment();
							attach.FileName = emlObj.GetAttachmentFilename(indx);
							
							try
							{
								// The extension lookup has its own try, so a file name that
								// Path.GetExtension rejects leaves Extension unset instead of
								// aborting the whole conversion.
								if (!string.IsNullOrEmpty(attach.FileName))
								{
									attach.Extension = Path.GetExtension(attach.FileName);
								}
							}
							catch { }

							attach.AsArray = emlObj.GetAttachmentData(indx);
							// FileSize keeps its default when Chilkat returns no data for the
							// attachment.
							if (attach.AsArray != null)
							{
								attach.FileSize = attach.AsArray.Length;
							}

							attach.ContentID = emlObj.GetAttachmentContentID(indx);
							
							((GenericMessageItem)p_emailItem).Attachments.Add(attach);							
						}
					}

					//Get the BCC details - Attach BCC
					ctr = emlObj.NumBcc;
					// Each address gets a trailing semicolon and the last one is trimmed, so two
					// Bcc entries a and b become "a;b".
					if(ctr > 0)
					{
						for(indx = 0; indx < ctr; indx++)
						{
							p_emailItem.BCC += emlObj.GetBcc(indx) + ";";
						}
						if (!string.IsNullOrEmpty(p_emailItem.BCC))
						{
							p_emailItem.BCC = p_emailItem.BCC.TrimEnd(new char[] { ';' });
						}
					}

					//Get the CC details - Attach CC
					ctr = emlObj.NumCC;
					// Built the same way as Bcc, as is To below.
					if(ctr > 0)
					{
						for(indx = 0; indx < ctr; indx++)
						{
							p_emailItem.CC += emlObj.GetCC(indx) + ";";
						}
						if (!string.IsNullOrEmpty(p_emailItem.CC))
						{
							p_emailItem.CC = p_emailItem.CC.TrimEnd(new char[] { ';' });
						}
					}

					//Get the To details - Attach To
					ctr = emlObj.NumTo;
					if(ctr > 0)
					{
						for(indx = 0; indx < ctr; indx++)
						{
							p_emailItem.To += emlObj.GetTo(indx) + ";";
						}
						if (!string.IsNullOrEmpty(p_emailItem.To))
						{
							p_emailItem.To = p_emailItem.To.TrimEnd(new char[] { ';' });
						}
					}

					// from details
					if (!string.IsNullOrEmpty(emlObj.From))
					{
						// FromAddress and FromName are copied only when the full From header is
						// non-empty, so a message without a sender keeps whatever the item already
						// held.
						p_emailItem.SenderEmailAddress = emlObj.FromAddress;
						p_emailItem.SenderName = emlObj.FromName;
					}


					//Set date
					if(p_objEmldata != null)
					{
						// The date is taken only when input data was given; ReceivedDateTime is
						// set equal to SentOn because only EmailDate is read.
						p_emailItem.SentOn = emlObj.EmailDate;
						p_emailItem.ReceivedDateTime = p_emailItem.SentOn;
					}

					//Set subject
					p_emailItem.Subject = emlObj.Subject;
					// NUL characters are replaced with spaces one for one, so the subject keeps
					// its length.
					p_emailItem.Subject = p_emailItem.Subject.Replace('\0', ' ');
					
					// set size
					try
					{
						// Size is read in its own try, so a failure there does not skip the body
						// and header steps that follow.
						p_emailItem.Size = emlObj.Size;
					}
					catch (Exception e) { }
					
					//Set body
					if (emlObj.HasPlainTextBody())
					{
						p_emailItem.Body = emlObj.GetPlainTextBody();
					}

					if(emlObj.HasHtmlBody())
					{
						string htmlbody = null;
						htmlbody = emlObj.GetHtmlBody();
						if (!string.IsNullOrEmpty(htmlbody))
						{
							// The check is case-sensitive and adds only the missing tag, so
							// "<p>Hi</p>" becomes "<html><p>Hi</p></html>", while a body that
							// already holds both tags is left as it is.
							if (!htmlbody.Contains("<html>"))
							{
								htmlbody = "<html>" + htmlbody;
							}

							if (!htmlbody.Contains("</html>"))
							{
								htmlbody = htmlbody + "</html>";
							}

							// The HTML body is stored as the UTF-8 bytes of the string Chilkat
							// returned.
							p_emailItem.ByteArrHtmlBody = (new System.Text.UTF8Encoding()).GetBytes(htmlbody);
						}
					}

					// set transporthead
					p_emailItem.TransportMessageHeader = emlObj.Header;

					if (File.Exists(strEmlPath))
					{
						File.Delete(strEmlPath);
					}
				}
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
			}
			return strEmlPath;
		}

		/// <summary>
		/// This function is used to set the properties for the Mail object
		/// </summary>
		internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal,
										   ref string p_strTableName, out string p_strEmlPath, ref Mail p_emailItem)
		{
			// Returns true once the record has been processed, even when individual columns failed
			// to parse, because each column is read in its own try block. False comes only from a
			// null dictionary, a raised stop event or an exception outside those blocks. The STM
			// branch and the column-by-column branch are mutually exclusive.
			bool boolReturn = false;
			string strResult = "";
			p_strEmlPath = "";
			UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
			ArrayList arrColVal = null;

			EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");

			if (p_dictColVal == null)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields()");
				return false;
			}

			try
			{
				((GenericMessageItem)p_emailItem).m_objIPMClassType = IPMClassType.IPM_NOTE;

				//This value should be F6659
				if (p_dictColVal.ContainsKey(EdbConstants.STR_F6659))
				{
					arrColVal = p_dictColVal[EdbConstants.STR_F6659];

					// A byte array is turned into uppercase hex text without dashes, so {0x0A,
					// 0xFF} becomes "0AFF"; any other value is used through ToString. The type is
					// tested by its full name, so only byte[] matches, and the same test recurs
					// for later columns.
					if ((arrColVal != null) && (arrColVal[0] != null))
					{
						if (arrColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
						{
							strResult = BitConverter.ToString((byte[])arrColVal[0]).Replace("-", "");
						}
						else
						{
							strResult = arrColVal[0].ToString();
						}
					}
				}

				// A non-empty F6659 value means the message lives in the STM file. F6659 is
				// initialised from that value, the EML bytes are extracted from the STM at
				// m_appVariables.strStmPath and then parsed, and none of the per-column reads
				// below run.
				if (strResult != "")
				{
					//The values are stored in the STM
					F6659 objStm = new F6659();
					objStm.Init(strResult);

					byte[] arrbyData = null;
					p_dictColVal.TryGetValue("T836e", out arrColVal);
					// The stop flag is checked before and after extraction, so a stop request
					// raised during extraction is honoured before any conversion starts.
					if (m_appVariables.isStopEventRaised) return false;
					Stm.ExtractEml(ref objStm, out arrbyData, m_appVariables.strStmPath);
					if (m_appVariables.isStopEventRaised) return false;

					// p_strEmlPath receives the temporary EML path, which ConvertEmlToEdbMsgObj
					// has already deleted if it could load the file.
					p_strEmlPath = ConvertEmlToEdbMsgObj(arrbyData, ref p_emailItem);
					EdbEngine.ObjectHolder.m_objLogFile.Info("Message In Stm!!!");
				}
				else
				{
					string strResult1 = "";

					// Code to handle Compressed RTF Body
					try
					{
						// Body sources are tried in a fixed order, and each later one runs only
						// when the earlier ones gave nothing: N1013 fills the HTML bytes, S1000
						// the plain body, N827b the plain body decoded with the item's code page,
						// and N1009 the RTF body through the LZFu decoder.
						if (p_dictColVal.ContainsKey(EdbConstants.STR_N1013))
						{
							ArrayList arr1013 = null;
							arr1013 = p_dictColVal[EdbConstants.STR_N1013];
							if (arr1013[0] != null)
							{
								if (arr1013[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
								{
									p_emailItem.ByteArrHtmlBody = (byte[])arr1013[0];
								}
								else
								{
									// Values that are not byte arrays are taken as hex text and
									// converted back to bytes.
									p_emailItem.ByteArrHtmlBody = EdbHelper.HexStringToByteArray(arr1013[0].ToString());
								}
							}
						}
					}
					catch (Exception e) { }

					// Handles HTML properties
					try
					{
						if (p_emailItem.ByteArrHtmlBody == null)
						{
							ArrayList arr1000 = null;
							if (p_dictColVal.ContainsKey(EdbConstants.STR_S1000))
							{
								arr1000 = p_dictColVal[EdbConstants.STR_S1000];
								if (arr1000[0] != null)
								{
									EdbEngine.ObjectHolder.m_objLogFile.Info("Ascii Html");
									EdbEngine.ObjectHolder.m_objLogFile.Info(arr1000[0].ToString());
									if (arr1000[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
									{
										p_emailItem.Body = BitConverter.ToString((byte[])arr1000[0]).Replace("-", "");
									}
									else
									{
										p_emailItem.Body = arr1000[0].ToString();
									}
								}
							}
						}
					}
					catch (Exception e) { }

					// Changed 02/09/2007
					try
					{
						if (p_emailItem.ByteArrHtmlBody == null)
						{
							if ((p_emailItem.Body == null) || (p_emailItem.Body == ""))
							{
								ArrayList arrN827b = null;
								if (p_dictColVal.ContainsKey(EdbConstants.STR_N827b))
								{
									arrN827b = p_dictColVal[EdbConstants.STR_N827b];
									if (arrN827b[0] != null)
									{
										try
										{
											byte[] bytBody = null;
											if (arrN827b[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
											{
												bytBody = (byte[])arrN827b[0];
											}
											else
											{
												bytBody = EdbHelper.HexStringToByteArray(arrN827b[0].ToString());
											}

											if (bytBody != null)
											{
												// Decodes with the item's InternetCodepage when it
												// is positive and with UTF-8 otherwise; with code
												// page 1252, for example, each byte becomes one
												// character.
												p_emailItem.Body = (p_emailItem.InternetCodepage > 0 ? Encoding.GetEncoding(p_emailItem.InternetCodepage) : Encoding.UTF8).GetString(bytBody);
											}
											bytBody = null;
										}
										catch (Exception e) { }
									}
								}
							}
						}
					}
					catch (Exception e) { }

					// Changed 02/09/2007
					try
					{
						if (p_emailItem.ByteArrHtmlBody == null)
						{
							if ((p_emailItem.Body == null) || (p_emailItem.Body == ""))
							{
								ArrayList arrN1009 = null;
								if (p_dictColVal.ContainsKey(EdbConstants.STR_N1009))
								{
									arrN1009 = p_dictColVal[EdbConstants.STR_N1009];
									if (arrN1009[0] != null)
									{
										try
										{
											EdbEngine.ObjectHolder.m_objLogFile.Info("RTF");
											byte[] bytRTFBody = null;
											if (arrN1009[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
											{
												bytRTFBody = (byte[])arrN1009[0];
											}
											else
											{
												bytRTFBody = EdbHelper.HexStringToByteArray(arrN1009[0].ToString());
											}

											// The RTF body is kept only when the decoder reports
											// success; strResult is reused as the decoder's
											// output.
											if (LzfuDecoderVersion2(bytRTFBody, out strResult))
											{
												p_emailItem.RTFBody = strResult;
											}
										}
										catch (Exception e) { }
									}
								}
							}
						}
					}
					catch (Exception e) { }

					//Subject
					try
					{
						// The subject is taken only while this worker's own strSubject is empty,
						// and NULs are replaced with spaces as on the EML path.
						if (p_dictColVal.ContainsKey(EdbConstants.STR_S70))
						{
							arrColVal = p_dictColVal[EdbConstants.STR_S70];
							if ((arrColVal[0] != null) && String.IsNullOrEmpty(this.strSubject))
							{
								strResult1 = arrColVal[0].ToString();
								p_emailItem.Subject = strResult1;
								p_emailItem.Subject = p_emailItem.Subject.Replace('\0', ' ');
							}
						}
					}
					catch (Exception e) { }

					//Message Size
					try
					{
						// The size is parsed as a 32-bit integer; a non-numeric value is caught
						// and leaves Size unchanged.
						if (p_dictColVal.ContainsKey(EdbConstants.STR_Le08))
						{
							arrColVal = p_dictColVal[EdbConstants.STR_Le08];
							if ((arrColVal[0] != null) && String.IsNullOrEmpty(this.strSubject))
							{
								strResult1 = arrColVal[0].ToString();
								p_emailItem.Size = Convert.ToInt32(strResult1);
							}
						}
					}
					catch (Exception e) { }

					//Importance Flag
					try
					{
						// Importance is stored one higher than the column value, so 0 becomes 1
						// and 2 becomes 3. A missing column or a null value gives 1, while an
						// empty string or unparsable text leaves the item unchanged.
						ArrayList arrL26 = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_L26, out arrL26))
						{
							if (arrL26[0] != null)
							{
								string strImportance = arrL26[0].ToString();
								if ((strImportance != null) && (strImportance != ""))
								{
									this.Importance = int.Parse(strImportance);
									this.Importance = this.Importance + 1;
									p_emailItem.Importance = this.Importance;
								}
							}
							else
							{
								p_emailItem.Importance = 1;
							}
						}
						else
						{
							p_emailItem.Importance = 1;
						}
					}
					catch (Exception e) { }

					//Flag Status
					try
					{
						// Flag status is read from four columns in turn, and each non-empty one
						// overwrites the last. L8146 therefore wins when several are present,
						// followed by L8120, L80cb and L8076.
						ArrayList arr8076 = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_L8076, out arr8076))
						{
							if (arr8076[0] != null)
							{
								strResult1 = arr8076[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagStatus = int.Parse(strResult1);
								}
							}
						}
					}
					catch (Exception e) { }

					// other value for flag status
					try
					{
						ArrayList arr80cb = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_L80cb, out arr80cb))
						{
							if (arr80cb[0] != null)
							{
								strResult1 = arr80cb[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagStatus = int.Parse(strResult1);
								}
							}
						}
					}
					catch (Exception e) { }

					// other value for flag status
					try
					{
						ArrayList arr8120 = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_L8120, out arr8120))
						{
							if (arr8120[0] != null)
							{
								strResult1 = arr8120[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagStatus = int.Parse(strResult1);
								}
							}
						}
					}
					catch (Exception e) { }

					// other value for flag status
					try
					{
						ArrayList arr8146 = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_L8146, out arr8146))
						{
							if (arr8146[0] != null)
							{
								strResult1 = arr8146[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagStatus = int.Parse(strResult1);
								}
							}
						}
					}
					catch (Exception e) { }

					try
					{
						// Flag request follows the same rule: S802a overrides S8027 when both are
						// present.
						ArrayList arr8027 = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_S8027, out arr8027))
						{
							if (arr8027[0] != null)
							{
								strResult1 = arr8027[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagRequest = strResult1;
								}
							}
						}
					}
					catch (Exception e) { }

					// other value for flag request
					try
					{
						ArrayList arr802a = null;
						if (p_dictColVal.TryGetValue(EdbConstants.STR_S802a, out arr802a))
						{
							if (arr802a[0] != null)
							{
								strResult1 = arr802a[0].ToString();
								if (!String.IsNullOrEmpty(strResult1))
								{
									p_emailItem.FlagRequest = strResult1;
								}
							}
						}
					}
					catch (Exception e) { }

					try
					{
						// N67b3 holds the attachment id list for the message; the item's
						// attachment list and m_attachOffsetList are recreated only when at least
						// one id is parsed.
						if (p_dictColVal.ContainsKey(EdbConstants.STR_N67b3))
						{
							ArrayList arr67b3 = null;
							arr67b3 = p_dictColVal[EdbConstants.STR_N67b3];

							if (arr67b3[0] != null)
							{
								EdbEngine.ObjectHolder.m_objLogFile.Info("N67b3 attachments");
								strResult1 = arr67b3[0].ToString();

								string[] strAttachIdList = null;
								if ((EdbAttachment.GetAttachmentIds(strResult1, out strAttachIdList))
									&& (strAttachIdList != null) && (strAttachIdList.Length > 0))
								{
									m_attachOffsetList = new ArrayList();
									((GenericMessageItem)p_emailItem).Attachments = new ArrayList();
									EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment cnt " + strAttachIdList.Length.ToString());

									for (int indx = 0; indx < strAttachIdList.Length; indx++)
									{
										// Checked once per attachment, so a stop request leaves
										// the method with false while the attachments read so far
										// stay on the item.
										if (m_appVariables.isStopEventRaised)
										{
											return false;
										}
										Attachment objAttmt = null;
										// Records from the "Msg" table look their attachments up
										// under the fixed name "1-23"; any other table name is
										// passed through unchanged.
										if (p_strTableName == "Msg")
										{
											EdbAttachment.GetAttachment(strAttachIdList[indx], false, "1-23", out objAttmt, m_appVariables);
										}
										else
										{
											EdbAttachment.GetAttachment(strAttachIdList[indx], false, p_strTableName, out objAttmt, m_appVariables);
										}

										if (objAttmt != null)
										{
											//append to the Attachment Array only if there more than one content
											//blob is stored for each attachment
											bool boolIsBlankAttachment = false;

											// An attachment counts as blank only when all five
											// fields are empty: no data, no file name, no
											// extension, zero size and not embedded. Blank ones
											// are dropped and get no offset entry.
											if (objAttmt.AsArray == null &&
												string.IsNullOrEmpty(objAttmt.FileName) &&
												string.IsNullOrEmpty(objAttmt.Extension) &&
												objAttmt.FileSize == 0 &&
												objAttmt.IsEmbeded == false)
											{
												boolIsBlankAttachment = true;
											}

											if (!boolIsBlankAttachment)
											{
												// The offset entry pairs the table name with the
												// attachment id, m_messageID and file name, so
												// offsets stay in step with the attachments list.
												objAttmt.Attachment_ID = new AttachmentID("", "", "", "", strAttachIdList[indx]);
												((GenericMessageItem)p_emailItem).Attachments.Add(objAttmt);

												EdbEngine.AttachmentOffset attachOffset = new EdbEngine.AttachmentOffset(
													p_strTableName,
													strAttachIdList[indx],
													this.m_messageID,
													objAttmt.FileName);

												m_attachOffsetList.Add(attachOffset);
											}
										}
										else
										{
											EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
										}
									}

									EdbEngine.ObjectHolder.m_objLogFile.Info("Return from attachment");
								}
							}
						}
					}
					catch (Exception e) { }

					//Time
					if (p_dictColVal.TryGetValue("T836e", out arrColVal))
					{
						try
						{
							// The value is parsed as a FILETIME and converted to local time by
							// FromFileTime, so 0 maps to 1 January 1601 UTC; the same value
							// becomes both the sent and the received date.
							if (arrColVal[0] != null)
							{
								string strLongValue = arrColVal[0].ToString();
								p_emailItem.SentOn = DateTime.FromFileTime(long.Parse(strLongValue));
								p_emailItem.ReceivedDateTime = p_emailItem.SentOn;

								// A year beginning with 8 is only logged, and the date stays on
								// the item.
								if (p_emailItem.SentOn.Year.ToString().StartsWith("8"))
								{
									EdbEngine.ObjectHolder.m_objLogFile.Info("wrong date");
								}
								else
								{
									EdbEngine.ObjectHolder.m_objLogFile.Info("date");
								}
							}
						}
						catch (Exception e)
						{
							// On a parse failure the log records this worker's SentOn property,
							// not the item's date.
							EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
							EdbEngine.ObjectHolder.m_objLogFile.Info("Sent on " + this.SentOn.ToString());
						}
					}

					//From,To,CC,BCC
					if (p_dictColVal.ContainsKey(EdbConstants.STR_N67b4))
					{
						try
						{
							ArrayList arr67b4 = null;
							arr67b4 = p_dictColVal[EdbConstants.STR_N67b4];
							if (arr67b4[0] != null)
							{
								if (arr67b4[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
								{
									strResult = BitConverter.ToString((byte[])arr67b4[0]).Replace("-", "");
								}
								else
								{
									strResult = arr67b4[0].ToString();
								}

								// Recipient data is parsed only when it is non-empty and its hex
								// text does not start with "0000".
								if (!strResult.StartsWith("0000") && strResult != "")
								{
									EdbRecipient.GetRecepients(strResult, ref p_emailItem);
								}
							}
						}
						catch (Exception e) { }
					}

					try
					{                       /*Sender Name of From*/ /*Sender Email of From*/
						string strName = "", strEmail = "";
						// Sender data from the worker's own From property is applied first, and
						// its name is kept in strName so it can override the name parsed from
						// N67b6 below.
						if (this.From != null)
						{
							strName = From.strName;
							p_emailItem.SenderName = strName;

							strEmail = From.strEmail;
							p_emailItem.SenderEmailAddress = strEmail;
						}

						//From Name&Email
						if (p_dictColVal.ContainsKey(EdbConstants.STR_N67b6))
						{
							ArrayList arr67b6 = null;
							arr67b6 = p_dictColVal[EdbConstants.STR_N67b6];

							EdbRecipient objEdb = null;
							if (arr67b6[0] != null)
							{
								EdbEngine.ObjectHolder.m_objLogFile.Info("From");
								ArrayList codePage = null;
								EdbEngine.ObjectHolder.m_objLogFile.Info(arr67b6[0].ToString());
								byte[] bytVal = null;
								if (arr67b6[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
								{
									bytVal = (byte[])arr67b6[0];
								}
								else
								{
									bytVal = EdbHelper.HexStringToByteArray(arr67b6[0].ToString());
								}

								// The code page from L3fde is stored on the item before N67b6 is
								// decoded, so the sender text is read with that code page.
								p_dictColVal.TryGetValue("L3fde", out codePage);
								if (codePage != null)
								{
									if (codePage[0] != null)
									{
										p_emailItem.InternetCodepage = int.Parse(codePage[0].ToString());
									}
								}

								if (N67b6.GetFromValueWithCodePage(bytVal, out objEdb, p_emailItem.InternetCodepage))
								{
									// When the parsed sender has an e-mail address, that address
									// also becomes SenderName; the parsed name is used only when
									// no address is present.
									if (objEdb.strEmail != "")
									{
										//Just set object section
										p_emailItem.SenderName = objEdb.strEmail;
									}
									else
									{
										//Improper recipient table case
										p_emailItem.SenderName = objEdb.strName;
									}
									p_emailItem.SenderEmailAddress = objEdb.strEmail;

									// A non-empty name from From takes precedence over whatever
									// N67b6 supplied, so in that case N67b6 contributes only the
									// address.
									if ((strName != "") && (strName != p_emailItem.SenderName))
									{
										p_emailItem.SenderName = strName;
									}
								}
							}
						}

						if (!String.IsNullOrEmpty(p_emailItem.SenderName))
						{
							// Trim removes NUL characters only at the start and end of the name,
							// not inside it.
							p_emailItem.SenderName = p_emailItem.SenderName.Trim(new char[] { '\0' });
						}
					}
					catch (Exception e) { }

					// Header Information extraction support 14-10-2007
					if (p_dictColVal.TryGetValue(EdbConstants.STR_S7d, out arrColVal))
					{
						// S7d carries the transport header as text; a failure is logged along with
						// this worker's SentOn value.
						try
						{
							if (arrColVal[0] != null)
							{
								p_emailItem.TransportMessageHeader = arrColVal[0].ToString();
							}
						}
						catch (Exception e)
						{
							EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
							EdbEngine.ObjectHolder.m_objLogFile.Info("TransportMessageHeader " + this.SentOn.ToString());
						}
					}
				}
				boolReturn = true;
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
			}

			return boolReturn;
		}


		/// <summary>
		/// This function is used to set the properties
		/// </summary>
		internal void SetPropertiesFromViewTable(DataRow p_dtRow)
		{
			// Fills m_oMail from a view table row with the columns Date, Subject, From, MessageID
			// and Size. Date is used only while the item's year is below 1950, as with an unset
			// DateTime of year 1. Sender address and message id are used only while still empty,
			// and subject and size overwrite. Any failure, such as a missing column or an
			// unparsable date, is logged and skips the remaining steps.
			try
			{
				if (p_dtRow != null)
				{

					if (this.m_oMail.SentOn.Year < 1950)
					{
						if (p_dtRow["Date"] != DBNull.Value)
						{
							this.m_oMail.SentOn =
								DateTime.Parse(p_dtRow["Date"].ToString());
							this.m_oMail.ReceivedDateTime =
								this.m_oMail.SentOn;
						}
					}

					if (p_dtRow["Subject"] != null)
					{
						this.m_oMail.Subject = p_dtRow["Subject"].ToString();
						this.m_oMail.Subject =
							this.m_oMail.Subject.Replace('\0', ' ');
					}

					if (String.IsNullOrEmpty(this.m_oMail.SenderEmailAddress))
					{
						if (p_dtRow["From"] != null)
						{
							this.m_oMail.SenderEmailAddress =
								p_dtRow["From"].ToString();
						}
					}

					if (String.IsNullOrEmpty(this.m_oMail.InternetMessageID))
					{
						if (p_dtRow["MessageID"] != null)
						{
							this.m_oMail.InternetMessageID =
								p_dtRow["MessageID"].ToString();
						}
					}

					if (p_dtRow["Size"] != null)
					{
						if (!String.IsNullOrEmpty(p_dtRow["Size"].ToString()))
						{
							// Convert.ToInt32 runs on the cell's text; non-numeric text throws and
							// is logged by the outer catch.
							this.m_oMail.Size = Convert.ToInt32(p_dtRow["Size"].ToString());
						}
					}
				}
			}
			catch (Exception ex)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
			}
		}

		/// <summary>
		/// Writes the data to a new file at the path from EdbHelper.GenerateEmlPath and returns
		/// that path. Only the raw case is handled: with p_boolIsRaw false nothing is written and
		/// an empty string is returned, as it is after any exception.
		/// </summary>
		private string CreateEml(object p_objEmlData, bool p_boolIsRaw)
		{
			string strPath = "";

			try
			{
				if (p_boolIsRaw)
				{
					byte[] baryData = (byte[])p_objEmlData;

					// FileMode.Create truncates any existing file at the generated path.
					strPath = EdbHelper.GenerateEmlPath();

					//open the file
					FileStream fs = new FileStream(strPath, FileMode.Create);
					//this is the binary writer
					BinaryWriter bw = new BinaryWriter(fs);

					//writing to the file
					if (baryData != null)
					{
						// With null data the file is still created empty; closing the BinaryWriter
						// also closes the FileStream underneath it.
						bw.Write(baryData);
					}
					//close the file
					bw.Close();
				}
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
				strPath = "";
			}

			return strPath;
		}

		/// <summary>
		/// Reads the 2013 layout into m_oMail, touching p_emailItem only to set its IPM class. Each
		/// column is handled in its own try, so a bad value is logged and skipped. The method
		/// returns true unless the dictionary is null or the setup itself throws. The MailID built
		/// from the MessageId and FolderId cases is assigned to m_oMail after the loop.
		/// </summary>
		internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal,
               ref string p_strTableName, out string p_strEmlPath, ref Mail p_emailItem, string p_strMailBoxID)
		{
			bool boolReturn = false;
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
			
			// Defaults used when the CodePage or BodyType column is missing or unparsable: code
			// page 1252, and body format 3, which the Content switch below stores as HTML.
			int intCodePage = 1252;
			int intBodyFormat = 3;
			ArrayList arrColVal = null;
			
			MailID objMailID = null;
			FolderID objFolderID = null;
			byte[] btData = null;

			EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");

			p_strEmlPath = "";

			if (p_dictColVal == null)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields_2013()");
				return false;
			}

			try
			{
				((GenericMessageItem)p_emailItem).m_objIPMClassType = IPMClassType.IPM_NOTE;
				objMailID = new MailID();
				objFolderID = new FolderID();

				// Code page for the column values
				if (p_dictColVal.ContainsKey("CodePage"))
				{
					// Code page and body type are read before the main loop because the Content
					// case needs both, and dictionary enumeration order is not guaranteed to reach
					// them first. A value that does not convert falls back to the default, which
					// is still stored on m_oMail.
					arrColVal = p_dictColVal["CodePage"];
					if (arrColVal != null)
					{
						try
						{
							intCodePage = Convert.ToInt32(arrColVal[0].ToString());
						}
						catch (Exception e)
						{
							intCodePage = 1252;
						}
						m_oMail.InternetCodepage = intCodePage;
					}
				}

				// body format of the message
				if (p_dictColVal.ContainsKey("BodyType"))
				{
					arrColVal = p_dictColVal["BodyType"];
					if (arrColVal != null)
					{
						try
						{
							intBodyFormat = Convert.ToInt32(arrColVal[0].ToString());
						}
						catch (Exception e)
						{
							intBodyFormat = 3;
						}
						m_oMail.BodyFormat = intBodyFormat;
					}
				}

				// The loop dispatches on each column name; names that are not listed fall to the
				// default case and are ignored.
				foreach (string strCol in p_dictColVal.Keys)
				{
					arrColVal = p_dictColVal[strCol];
					try
					{
						switch (strCol)
						{
							case "DateSent":
								// DateTime.Parse uses the current culture, so the stored text must
								// be in a form that culture accepts.
								m_oMail.SentOn = DateTime.Parse(arrColVal[0].ToString());
								break;

							case "DateReceived":
								m_oMail.ReceivedDateTime = DateTime.Parse(arrColVal[0].ToString());
								break;

							case "IsRead":
								// Any text other than "true", in any letter case, marks the item
								// unread.
								if (arrColVal[0].ToString().ToLower().Equals("true"))
								{
									m_oMail.Read = true;
								}
								else
								{
									m_oMail.Read = false;
								}
								break;

							case "MessageFlagsActual":
								m_oMail.Flags = int.Parse(arrColVal[0].ToString());
								break;

							case "Content":
							case "NativeBody":
								string strContent = "";
								if (arrColVal[0] != null)
								{
									if (arrColVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
									{
										btData = (byte[])arrColVal[0];
									}
									else
									{
										btData = EdbHelper.HexStringToByteArray(arrColVal[0].ToString());
									}
								}

								// Content is decoded according to its shape: LZFu-compressed data
								// goes through the RTF decoder, and data starting with byte 0x18
								// is expanded by EdbHelper.DecompressWin2k3 and kept as hex text.
								// Anything else is decoded with the item's code page.
								if ((arrColVal[0] != null) && (btData != null))
								{
									// if rtf compressed
									if (EdbHelper.isLzfuDecoderVersion2Data(btData))
									{
										EdbHelper.LzfuDecoderVersion2(btData, out strContent);
									}
									// if rle compressed
									else if (btData[0] == 0x18)   // rl compressed
									{
										byte[] btDecompressData = null;
										EdbHelper.DecompressWin2k3(ref btData, out btDecompressData);
										if (btDecompressData != null)
										{
											strContent = BitConverter.ToString(btDecompressData).Replace("-", "");
										}
									}
									else
									{
										// An unknown code page makes Encoding.GetEncoding throw,
										// which the per-column catch logs, leaving the body unset.
										Encoding enEncoding = Encoding.GetEncoding(m_oMail.InternetCodepage);
										if (enEncoding != null)
										{
											strContent = enEncoding.GetString(btData);
										}
									}
								}

								// The body format picks the target: 1 for plain text, 2 for RTF
								// and anything else for HTML, so a BodyType of 3, or no BodyType
								// column, stores the content as HTML.
								switch (m_oMail.BodyFormat)
								{
									case 1:
										m_oMail.Body = strContent;
										break;
									case 2:
										m_oMail.RTFBody = strContent;
										break;
									default:
										m_oMail.HTMLBody = strContent;
										break;
								}
								break;

							case "Importance":
								try
								{
									m_oMail.Importance = int.Parse(arrColVal[0].ToString());
								}
								catch (Exception e)
								{
									EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
									EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
								}
								break;

							// PropertyBlob and OffPagePropertyBlob are both parsed by
							// SetProperties_2013, so each can set the subject and message class,
							// and whichever is enumerated later overwrites those.
							case "PropertyBlob":
								if (arrColVal[0] != null)
								{
									if (arrColVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
									{
										btData = (byte[])arrColVal[0];
									}
									else
									{
										btData = EdbHelper.HexStringToByteArray(arrColVal[0].ToString());
									}
								}

								if (btData != null)
								{
									this.SetProperties_2013(btData, p_strMailBoxID);
								}
								break;

							// The values are in stm
							case "OffPagePropertyBlob":
								if (arrColVal[0] != null)
								{
									if (arrColVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
									{
										btData = (byte[])arrColVal[0];
									}
									else
									{
										btData = EdbHelper.HexStringToByteArray(arrColVal[0].ToString());
									}
								}

								if (btData != null)
								{
									this.SetProperties_2013(btData, p_strMailBoxID);
								}
								break;

							case "MessageId":
								// The mail id comes from this worker's m_messageID, not from the
								// column value.
								objMailID.m_strMailID = this.m_messageID;
								break;

							case "FolderId":
								// The folder id text is attached to the same MailID object, which
								// is stored on m_oMail after the loop.
								objFolderID.m_strFolderID = arrColVal[0].ToString();
								((GenericItemID)objMailID).m_objFolderID = objFolderID;
								break;

							case "SubobjectsBlob":
								ArrayList arrSubObjectBlob = null;
								string[] strAttachIdList = null;
								Attachment objAttmt = null;
								try
								{
									// The blob is read as hex text and split into attachment ids,
									// and each id is looked up in the mailbox's own table; mailbox
									// id "7", for example, gives table "Attachment_7".
									arrSubObjectBlob = p_dictColVal["SubobjectsBlob"];
									if (arrSubObjectBlob[0] != null)
									{
										string strValue = String.Empty;
										if (arrSubObjectBlob[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
										{
											strValue = BitConverter.ToString((byte[])arrSubObjectBlob[0]).Replace("-", "");
										}
										else
										{
											strValue = arrSubObjectBlob[0].ToString();
										}

										strAttachIdList = null;
										if (!String.IsNullOrEmpty(strValue))
										{
											EdbAttachment.GetAttachmentIds_2013(strValue, out strAttachIdList);
										}

										if (strAttachIdList != null)
										{
											((GenericMessageItem)this.m_oMail).Attachments = new ArrayList();
											m_attachOffsetList = new ArrayList();
											for (int i = 0; i < strAttachIdList.Length; i++)
											{
												objAttmt = null;
												string strAttachTable = "Attachment_" + this.strMailBoxID;
												EdbAttachment.GetAttachment_2013(strAttachIdList[i], this.strMailBoxID, false, strAttachTable, out objAttmt, m_appVariables);

												if (objAttmt != null)
												{
													//append to the Attachment Array only if there more than one content
													//blob is stored for each attachment
													bool boolIsBlankAttachment = false;

													// Blank attachments are filtered with the same
													// five-field test as in SetMessageTableFields, and
													// only kept ones get an offset entry.
													if (objAttmt.AsArray == null &&
														string.IsNullOrEmpty(objAttmt.FileName) &&
														string.IsNullOrEmpty(objAttmt.Extension) &&
														objAttmt.FileSize == 0 &&
														objAttmt.IsEmbeded == false)
													{
														boolIsBlankAttachment = true;
													}

													if (!boolIsBlankAttachment)
													{
														objAttmt.Attachment_ID = new AttachmentID("", "", "", "", strAttachIdList[i]);
														((GenericMessageItem)this.m_oMail).Attachments.Add(objAttmt);

														EdbEngine.AttachmentOffset attachOffset = new EdbEngine.AttachmentOffset(
															strAttachTable,
															strAttachIdList[i],
															this.m_messageID,
															objAttmt.FileName);

														m_attachOffsetList.Add(attachOffset);
													}
												}
												else
												{
													EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
												}
											}
										}
									}
								}
								catch (Exception e)
								{
									EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
									EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
								}
								finally
								{
									// The finally block only drops local references; the
									// attachments already added stay on m_oMail.
									arrSubObjectBlob = null;
									strAttachIdList = null;
									objAttmt = null;
								}
								break;

							case "Size":
								// int.Parse throws on empty or non-numeric size text, and the
								// per-column catch then leaves Size unchanged.
								m_oMail.Size = int.Parse(arrColVal[0].ToString());
								break;

							case "MessageClass":
								m_oMail.MessageClass = arrColVal[0].ToString();
								break;

							case "RecipientList":
								try
								{
									string objTo = null;
									string objCC = null;
									string objBCC = null;

									string strHexValue = null;
									if (arrColVal[0] != null)
									{
										if (arrColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
										{
											strHexValue = BitConverter.ToString((byte[])arrColVal[0]).Replace("-", "");
										}
										else
										{
											strHexValue = arrColVal[0].ToString();
										}
									}

									if (strHexValue != null)
									{
										// GetRecepients splits the recipient blob into To, CC and
										// BCC strings; all three are assigned even when null,
										// replacing any earlier values.
										EdbRecipient.GetRecepients(strHexValue, ref objTo, ref objCC, ref objBCC);
									}

									m_oMail.To = objTo;
									m_oMail.CC = objCC;
									m_oMail.BCC = objBCC;

									strHexValue = null;
									objTo = null;
									objCC = null;
									objBCC = null;
								}
								catch (Exception e)
								{
									EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
									EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
								}
								break;

							default:
								break;
						}
					}
					catch (Exception e)
					{
						EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
						EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
					}
				}
				// The MailID is assigned even when the MessageId or FolderId column was absent, in
				// which case those parts keep their defaults.
				m_oMail.m_objMail_ID = objMailID;
				boolReturn = true;
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
			}

			return boolReturn;
		}

		/// <summary>
		/// Walks a property blob: it skips six header bytes, reads a 16-bit property count, then
		/// reads 8-byte entries of type, tag id and value or offset. Some types are read at
		/// tagContent + 1 and others are decoded by EdbHelper from offset tagContent into
		/// strTempVal. The tag id then decides which of the subject, message class and sender
		/// fields of m_oMail the string updates.
		/// </summary>
		internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId)
		{
			bool boolRetVal = false;
			MemoryStream memStream = new MemoryStream(p_btData);
			BinaryReader binReader = new BinaryReader(memStream);

			// no of properties
			// this is now modified to variable as the var length of property block varies
			UInt16 intTempVal = 0;

			// tag of the properties
			UInt32 tagContent = 0;

			// propID
			UInt16 tagID = 0;

			// type of data
			UInt16 tagType = 0;

			// login date
			UInt64 llDate = 0;
			DateTime tempTime;
			String strTempVal = "";

			UInt16 iPos = 0;

			try
			{
				// The mailbox must be registered in hshMailbox under p_strMailboxId; otherwise
				// nothing is parsed.
				EdbMailbox objEdbMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
				if (objEdbMailbox != null)
				{
					// value 4 needed for correctly calculating the offset
					memStream.Position += 4 + 2;

					// get no of properties from binary array (2 bytes)
					intTempVal = (UInt16)binReader.ReadUInt16();

					// The loop stops when the count runs out or fewer than 8 bytes remain. A blob
					// with 6 header bytes, a count of 3 and only 20 entry bytes therefore yields
					// two entries, because 4 bytes are left after the second.
					while (intTempVal > 0 && (binReader.BaseStream.Length - binReader.BaseStream.Position >= 8))
					{
						// read the data
						try
						{
							tagType = binReader.ReadUInt16();
							tagID = binReader.ReadUInt16();
							tagContent = binReader.ReadUInt32();

							// Types 0x1818 and 0x0808 have no value read here; only their tag id
							// reaches the switch.
							if ((tagType != 0x1818) &&
								(tagType != 0x0808))
							{
								if (tagType == 0x3838)
								{
									// The current position is saved, the 8 bytes at tagContent + 1
									// are read as a FILETIME, and the position is restored so that
									// the next entry is read in sequence.
									iPos = (UInt16)binReader.BaseStream.Position;
									binReader.BaseStream.Position = tagContent + 1;

									try
									{
										if (binReader.BaseStream.Length - binReader.BaseStream.Position >= 8)
										{
											llDate = binReader.ReadUInt64();
											tempTime = DateTime.FromFileTime((long)llDate);
										}
									}
									catch (Exception e)
									{ }

									binReader.BaseStream.Position = iPos;
								}
								else if (tagType == 0xC8C8)
								{
									// Multivalued and record values are decoded from the whole
									// blob, starting at offset tagContent, into strTempVal; the
									// record types use the item's code page.
									EdbHelper.ReadMultivaluedData_2013(p_btData, tagContent, out strTempVal);
								}
								else if (tagType == 0x4848)
								{
									// handle appropriately
									EdbHelper.ReadRecord(p_btData, tagContent, m_oMail.InternetCodepage, out strTempVal);
								}
								else if (tagType == 0x5050)
								{
									// handle appropriately
									EdbHelper.ReadRecord(p_btData, tagContent, m_oMail.InternetCodepage, out strTempVal);
								}
								else if (tagType == 0x3030)
								{
									// Same save, read and restore pattern as above, reading an
									// 8-byte double at tagContent + 1.
									iPos = (UInt16)binReader.BaseStream.Position;
									binReader.BaseStream.Position = tagContent + 1;

									binReader.ReadDouble();

									binReader.BaseStream.Position = iPos;
								}
							}

							// check if the propId returned from get_PropertyId is
							// same as we find in the eventTable according to documents.
							// update properties for sender name, message class, sender email,
							// sender email type, subject

							if (objEdbMailbox.m_extendedPropertyNameMapping != null &&
								objEdbMailbox.m_extendedPropertyNameMapping.ContainsKey(tagID.ToString()))
							{
								try
								{
									// The mailbox's name mapping is keyed by the decimal text of
									// the tag id, so tag 0x8005 looks up "32773". A mapped value
									// replaces the id, also parsed as decimal; a value that cannot
									// be converted leaves the original id.
									string FieldName = objEdbMailbox.m_extendedPropertyNameMapping[tagID.ToString()] as string;
									if (!string.IsNullOrEmpty(FieldName))
									{
										tagID = Convert.ToUInt16(FieldName);
									}
								}
								catch (Exception)
								{}
							}

							// Only subject, message class and sender tags are acted on; every
							// other id is counted and passed over.
							switch (tagID)
							{
								// message class
								case 0x001A:
									m_oMail.MessageClass = strTempVal;
									break;

								// subject
								case 0x0037:
									m_oMail.Subject = strTempVal;
									break;

								// normalized subject
								case 0x0E1D:
									// The normalized subject fills in only when no subject is set
									// yet, so tag 0x0037 wins whichever of the two comes first.
									if (String.IsNullOrEmpty(m_oMail.Subject))
									{
										m_oMail.Subject = strTempVal;
									}
									break;

								// sender name
								case 0x0C1A:
									m_oMail.SenderName = strTempVal;
									break;

								// sender email type
								case 0x0C1E:
									m_oMail.SenderEmailType = strTempVal;
									break;

								// sender email address
								case 0x0C1F:
								case 0x5D01:
								case 0x5D02:
									//If address already updated from any other source then dont update it
									if (String.IsNullOrEmpty(m_oMail.SenderEmailAddress))
									{
										// The first candidate address fills an empty field and is
										// marked SMTP if it contains "@". Later candidates replace
										// an existing address only when that address lacks "@",
										// again setting the type to SMTP.
										m_oMail.SenderEmailAddress = strTempVal;
										if (m_oMail.SenderEmailAddress.IndexOf("@") != -1)
										{
											m_oMail.SenderEmailType = "SMTP";
										}
									}
									else
									{
										if (m_oMail.SenderEmailAddress.IndexOf("@") == -1)
										{
											m_oMail.SenderEmailAddress = strTempVal;
											m_oMail.SenderEmailType = "SMTP";
										}
									}
									break;

								default:
									break;
							}
							// The count drops only after an entry is fully handled; when an entry
							// throws, the count stays as it is and the remaining-bytes check is
							// what ends the loop.
							intTempVal--;
						}

						catch (Exception e)
						{
							EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
							EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
							EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
						}
					}
				}
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
			}

			return boolRetVal;
		}

		/// <summary>
		/// Decode LZFu Algorithm (Ported to C#)
		/// </summary>
		/// <param name="p_InBufferArr">Compressed RTF character byte array</param>
		/// <param name="p_StrValue">Decompressed RTF String</param>
		/// <returns>Success/Failure</returns>
		private bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
		{
			// Reads a 16-byte header. For the compressed marker it expands LZFu data through a
			// 4096-byte window seeded with the RTF header text; for the other known marker it
			// copies the bytes after the header. The output is decoded as UTF-8. It returns false
			// for an unknown marker, a negative size or any exception.
			p_StrValue = null;

			// The window is pre-filled with this text so that references in the compressed stream
			// can point into it from the first byte; new bytes are written into the window right
			// after it.
			const string strRtfHeader =
							"{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}" +
							"{\\f0\\fnil \\froman \\fswiss \\fmodern " +
							"\\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par " +
							"\\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";

			byte[] aryResult = null;
			byte[] aryWindow = new byte[4096];
			byte[] aryPreDefDict = null;  //Pre-populated dictionary

			MemoryStream memInBfroStream = new MemoryStream(p_InBufferArr);
			BinaryReader rtfInBuffer = new BinaryReader(memInBfroStream);

			try
			{
				rtfInBuffer.ReadInt32();               //CHeader
				// The second header word is used below as the expected output length and as the
				// upper bound of the output buffer.
				int dwCompressed = rtfInBuffer.ReadInt32();          //Compressed buffer size
				int dwMagic = rtfInBuffer.ReadInt32();				//Compressed/Uncompressed type
				rtfInBuffer.ReadInt32();               //CRC32

				// Check magic constant for compressed result
				if (dwMagic == 0x75465A4C)
				{
					if (dwCompressed < 0)
					{
						return false;
					}

					// A control byte followed by eight 2-byte dictionary references expands to at most
					// 8 * 17 bytes, so the output can never exceed 9 bytes per input byte
					long lMaxUncompressed = (long)p_InBufferArr.Length * 9;
					// The output buffer is the smaller of the declared size and nine bytes per
					// input byte, so a 100-byte input declaring 5000 bytes gets a 900-byte buffer.
					aryResult = new byte[(int)Math.Min((long)dwCompressed, lMaxUncompressed)];   //Init byte array for Decompressed resulted RTF buffer

					var dwUncompressed = 0;   //Variable to store uncompressed size

					// Initialize pre-populated dictionary
					try
					{
						aryPreDefDict = System.Text.Encoding.UTF8.GetBytes(strRtfHeader);
						Array.Copy(aryPreDefDict, 0,
						  aryWindow, 0, strRtfHeader.Length);
					}
					catch (Exception e)
					{
						EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
						EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
					}

					var posWindow = (short) strRtfHeader.Length; 
					var uckSeek = 16;   //16 Bytes Counter
					byte ucFlags;               //Control Byte
					byte uiFlag;

					// Decoding continues while more than two input bytes remain and the output
					// buffer is not full; the inner loops test the same buffer limit.
					while (uckSeek < p_InBufferArr.Length - 2 &&
						   dwUncompressed < aryResult.Length)
					{
						// Process byte per byte until fFlags to 0
						ucFlags = (byte)(p_InBufferArr[uckSeek++] & 0xFF);
						for (byte incControl = 0;
							incControl < 8 &&
							 dwUncompressed < aryResult.Length; incControl++)       //8 Bit Control Byte
						{
							//1 Control Bit first (LSB Bit 0)
							uiFlag = (byte)(ucFlags & 0x01);
							ucFlags >>= 1;

							if (uiFlag != 0)   //If has dictionary definition
							{
								byte words1 = (byte)(p_InBufferArr[uckSeek++] & 0xFF);
								byte words2 = (byte)(p_InBufferArr[uckSeek++] & 0xFF);
								// The reference holds a 12-bit window offset and a 4-bit length
								// plus 2, so bytes 0x12 0x34 give offset 0x123 (291) and length 6.
								int iSeekDict =
									words1 << 4 | words2 >> 4;                         //iOffset : First 12BITS
								var cenwSize = (words2 & 0x0F) + 2;                  //cLength : Last 4BITS [LSB]

								try
								{
									// For every dictionary character to write
									var adict = iSeekDict;
									for (var incDict = 0;
										 incDict < cenwSize &&
										 dwUncompressed < aryResult.Length; incDict++)
									{
										// Each copied byte is also written back into the window,
										// so a reference may overlap the bytes it is producing;
										// both window positions wrap at 4096.
										aryResult[dwUncompressed++] = aryWindow[adict];
										aryWindow[posWindow] = aryWindow[adict];
										posWindow++;
										posWindow %= 4096;
										adict++;
										adict %= 4096;
									}
								}
								catch (Exception e)
								{
									EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
									EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
								}

								uiFlag = 0;
							}
							else               //No Dictionary indication
							{
								//Expand single uncompressed character byte to destination array
								aryWindow[posWindow++] = p_InBufferArr[uckSeek];
								posWindow %= 4096;
								aryResult[dwUncompressed++] = p_InBufferArr[uckSeek++];
							}
						}//Control BYTE loop (8 iterations)
					}//While loop (Part of counter of Bytes read equals specified array length)

					// A length mismatch is only logged, and whatever is in the buffer is still
					// decoded and returned as success.
					if (dwUncompressed != (int)dwCompressed)
					{
						EdbEngine.ObjectHolder.m_objLogFile.Info(
							"Error decompressing RTF! Expected " + dwCompressed.ToString() + " bytes, got " + 
							dwUncompressed.ToString() + "bytes");
					}

					p_StrValue = System.Text.Encoding.UTF8.GetString(aryResult);
					
					return true;
				}
				else if (dwMagic == 0x414C454D)
				{
					// For this marker the data after the 16-byte header is taken as it is; an
					// input shorter than 16 bytes throws, and the method returns false.
					aryResult = new byte[p_InBufferArr.Length - 16];
					System.Array.Copy(p_InBufferArr, 16,
						aryResult, 0, p_InBufferArr.Length - 16);

					p_StrValue = System.Text.Encoding.UTF8.GetString(aryResult);
					return true;
				}
			}
			catch (Exception)
			{ }
			finally
			{
				// The finally block runs on every path, including the early returns, and closes
				// the reader and stream.
				if (rtfInBuffer != null)
				{
					rtfInBuffer.Close();
					rtfInBuffer = null;
				}

				if (memInBfroStream != null)
				{
					memInBfroStream.Close();
					memInBfroStream = null;
				}

				aryResult = null;
				aryPreDefDict = null;
				aryWindow = null;
			}

			return false;
		}
	}
}
