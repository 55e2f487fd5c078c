/*
 * Turns mail-store items into grid rows, marshals reader progress, mailbox, folder and
 * folder-completion callbacks onto the UI thread, builds export file names and folder keys, and
 * resets the list and preview views. The reader callbacks and clear helpers share static state:
 * OutlookStyleUIObj (set by StoreOutlookStyleUiObj, so it must be stored before any callback
 * runs), ViewDict, m_SelectedFilePath, m_ReaderId_FilePath and ExportFlag. Each callback checks
 * InvokeRequired and either calls the UI method directly or sends it through Invoke or
 * BeginInvoke. Most methods catch every exception, log it through LogObj.LogError and return a
 * null or partial result instead of throwing.
 */
namespace RalneLio.Tools.OutlookComponent
{
	using System;
	using System.Data;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using TORTEZA.SysMessagingItems;
	using GalneVan.Widgets.BriroNex;
	using GalneVan.Widgets.BriroNex.TabControls;
	using GalneVan.Widgets.BriroNex.ViewUserControls;

	internal static partial class ViewManager
	{
		#region Delegate Implementations
		/// <summary>
		/// Adds a row for the given item to the data table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AssignRowToMailDT(DataTable p_DataTable, TORTEZA.SysMessagingItems.GenericMessageItem p_GenItem)
		{
			// The item type is tested with separate if statements, not else-if, so an item
			// matching more than one type adds one row per match; any exception is logged and
			// swallowed, and the caller gets no sign that no row was added.
			try
			{
				if (p_GenItem is Mail)
				{
					Mail p_MailObj = (Mail)p_GenItem;

					// Integer division truncates toward zero: a Size of 1500 bytes shows as 1 KB,
					// and anything under 1024 bytes shows as 0.
					int iSize = p_MailObj.Size / 1024;

					DataRow row = null;
					// NewRow only builds a row with the table's schema; it joins the table at
					// Rows.Add below, so a failure while filling it leaves the table unchanged.
					row = p_DataTable.NewRow();

					if (p_MailObj.Attachments != null && p_MailObj.Attachments.Count > 0)
					{
						// Each column name used below must exist in the table, or the indexer
						// throws, the row is dropped and the error is logged.
						row["Image"] = Common.BitMapAttachImg;
					}
					else
					{
						row["Image"] = null;
					}
					if (p_MailObj.UnRead == true)
					{
						row["Icon"] = Common.BitMapUnReadMailImg;
					}
					else
					{
						row["Icon"] = Common.BitMapReadMailImg;
					}
					row["Select All"] = false;
					// The sender's address is preferred, and the display name is used only when
					// the address is null or empty.
					if (!string.IsNullOrEmpty(p_MailObj.SenderEmailAddress))
						row["From"] = p_MailObj.SenderEmailAddress;
					else
						row["From"] = p_MailObj.SenderName;
					row["Subject"] = p_MailObj.Subject;
					row["To"] = p_MailObj.To;
					// Convert.ToString on a DateTime formats with the current culture, so the text
					// in these columns depends on the machine's regional settings.
					row["Sent"] = Convert.ToString(p_MailObj.SentOn);
					row["Received"] = Convert.ToString(p_MailObj.ReceivedDateTime);
					row["Size(KB)"] = Convert.ToString(iSize);
					row["Tag"] = p_MailObj.m_objMail_ID;
					row["Type"] = "Mail";
					p_DataTable.Rows.Add(row);
				}

				// Non-mail items are added with positional values, which map to columns in the
				// table's column order: a false flag, the type icon, the attachment image, sender,
				// subject, recipients, sent time, an empty eighth column, size, id and a type
				// label.
				if (p_GenItem is AppointmentItem)
				{
					AppointmentItem objAppt = (AppointmentItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}

					// Reordering the table's columns would silently put these values under the
					// wrong headers, and a wrong value count makes Rows.Add throw. Size is written
					// as given here, without the KB division used for mail.
					p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, imgAttch,
					                     objAppt.SenderEmailAddress, objAppt.Subject, objAppt.To, Convert.ToString(objAppt.SentOn), null,
					                     Convert.ToString(objAppt.Size), objAppt.Appointment_ID, "Calendar");
				}

				// Same positional layout as the calendar row; only the icon, id field and type
				// label differ.
				if (p_GenItem is ContactItem)
				{
					ContactItem objContact = (ContactItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objContact.Attachments != null && objContact.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}

					p_DataTable.Rows.Add(false, Common.BitMapContactImg, imgAttch,
					                     objContact.SenderEmailAddress, objContact.Subject, objContact.To, Convert.ToString(objContact.SentOn), null,
					                     Convert.ToString(objContact.Size), objContact.Contact_ID, "Contact");
				}

				// Distribution lists use the same layout with their own icon and a "DistList"
				// label.
				if (p_GenItem is DistListItem)
				{
					DistListItem objDistList = (DistListItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}

					p_DataTable.Rows.Add(false, Common.BitMapDistListImg, imgAttch,
					                     objDistList.SenderEmailAddress, objDistList.Subject, objDistList.To, Convert.ToString(objDistList.SentOn), null,
					                     Convert.ToString(objDistList.Size), objDistList.DistList_ID, "DistList");
				}

				// Notes follow the same positional layout with the note icon and a "Note" label.
				if (p_GenItem is NoteItem)
				{
					NoteItem objNote = (NoteItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objNote.Attachments != null && objNote.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}
					p_DataTable.Rows.Add(false, Common.BitMapNoteImg, imgAttch,
					                     objNote.SenderEmailAddress, objNote.Subject, objNote.To, Convert.ToString(objNote.SentOn), null,
					                     Convert.ToString(objNote.Size), objNote.Note_ID, "Note");
				}

				// Tasks follow the same positional layout with the task icon and a "Task" label.
				if (p_GenItem is TaskItem)
				{
					TaskItem objTask = (TaskItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objTask.Attachments != null && objTask.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}
					p_DataTable.Rows.Add(false, Common.BitMapTaskImg, imgAttch,
					                     objTask.SenderEmailAddress, objTask.Subject, objTask.To, Convert.ToString(objTask.SentOn), null,
					                     Convert.ToString(objTask.Size), objTask.Task_ID, "Task");
				}

				// Journal entries follow the same positional layout with the journal icon and a
				// "Journal" label.
				if (p_GenItem is JournalItem)
				{
					JournalItem objJournal = (JournalItem)p_GenItem;
					Bitmap imgAttch = null;
					if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
					{
						imgAttch = Common.BitMapAttachImg;
					}
					else
					{
						imgAttch = null;
					}
					p_DataTable.Rows.Add(false, Common.BitMapJournalImg, imgAttch,
					                     objJournal.SenderEmailAddress, objJournal.Subject, objJournal.To, Convert.ToString(objJournal.SentOn), null,
					                     Convert.ToString(objJournal.Size), objJournal.Journal_ID, "Journal");
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", _e);
			}
		}

		/// <summary>
		/// Gets the data table.
		/// </summary>
		/// <param name="p_FoldType">Type of the folder.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static DataTable GetAppropriateDataTable(FolderType p_FoldType)
		{
			DataTable Dt = null;
			try
			{
				// Folder types without a case leave Dt null; DistList reuses the contacts table,
				// so contacts and lists share one grid source.
				switch (p_FoldType)
				{
					case FolderType.Inbox:
					case FolderType.SentMail:
						Dt = UserInput.GetDataTable("MailsViewUserControl");
						break;
					case FolderType.Calendar:
						Dt = UserInput.GetDataTable("CalendarsViewUserControl");
						break;
					case FolderType.Contact:
						Dt = UserInput.GetDataTable("ContactsViewUserControl");
						break;
					case FolderType.DistList:
						Dt = UserInput.GetDataTable("ContactsViewUserControl");
						break;
					case FolderType.Note:
						Dt = UserInput.GetDataTable("NotesViewUserControl");
						break;
					case FolderType.Task:
						Dt = UserInput.GetDataTable("TasksViewUserControl");
						break;
					case FolderType.Journal:
						Dt = UserInput.GetDataTable("JournalsViewUserControl");
						break;
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "GetAppropriateDataTable", _e);
			}
			// Returns null for an unhandled folder type or when the lookup throws.
			return Dt;
		}

		/// <summary>
		/// Removes the invalid chars from file name.
		/// </summary>
		/// <param name="filename">The filename.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string RemoveInvalidCharsFromFileName(String filename)
		{
			String res = filename;
			// Each character invalid in a file name is replaced by an underscore, so on Windows
			// "Re: hi?" becomes "Re_ hi_"; a null filename throws here, and this method does not
			// catch it.
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				res = res.Replace(c, '_');
			}

			// Names longer than 250 characters keep only their first 250, so a 300-character
			// subject loses its last 50.
			if (res.Length > 250)
			{
				res = res.Substring(0, 250);
			}

			return res;
		}
		#endregion

		#region Common Methods

		/// <summary>
		/// Delegate for reporting Progress (percentage).
		/// Methods name maintained as in old code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetPercentage(int p_iPercentatge)
		{
			try
			{
				// Values above 100 are clamped so the progress display never passes full; negative
				// values pass through unchanged.
				if (p_iPercentatge > 100)
				{
					p_iPercentatge = 100;
				}
				// BeginInvoke posts the update to the UI thread and returns at once, so the reader
				// thread is not blocked by the progress display.
				if (OutlookStyleUIObj.InvokeRequired)
				{
					OutlookStyleUIObj.BeginInvoke(new m_SetProgressDel(OutlookStyleUIObj.SetScanProgress), new object[] { p_iPercentatge });
				}
				else
				{
					OutlookStyleUIObj.SetScanProgress(p_iPercentatge);
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetPercentage", _e);
			}
		}

		/// <summary>
		/// Converts the Image into byte Array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] imageToByteArray(System.Drawing.Image imageIn)
		{
			try
			{
				if(imageIn != null)
				{
					MemoryStream ms = new MemoryStream();
					if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Emf);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Exif);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Icon);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					}
					else
						if(imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Tiff);
					}
					else
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					}
					return ms.ToArray();
				}
				return null;
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "imageToByteArray", _e);
			}
			return null;
		}
		#endregion

		#region Interface implementations

		/// <summary>
		///  Delegate for Getting file and folders
		/// Methods name maintained as in old code.
		/// </summary>
		/// <param name="p_obj">The mailbox.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetMailbox(object p_obj)
		{
			try
			{
				// A non-Mailbox argument throws InvalidCastException here, which is logged and no
				// node is added.
				Mailbox p_MailboxObj = (Mailbox)p_obj;
				// The node takes m_SelectedFilePath as it is when the callback runs, so the path
				// must be set before the reader reports mailboxes.
				Common.NodeInfo NodeObj = new Common.NodeInfo();
				NodeObj.FilePath = m_SelectedFilePath;
				NodeObj.Nodetype = Common.NodeType.Mailbox;
				NodeObj.Fldr = p_MailboxObj;

				// Invoke is synchronous here, unlike the folder callback, so the mailbox node
				// exists before this returns, and any folder node queued afterwards with
				// BeginInvoke runs after it.
				if (OutlookStyleUIObj.InvokeRequired)
				{
					OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { NodeObj });
				}
				else
				{
					OutlookStyleUIObj.AddFolderToTreeView(NodeObj);
				}
				// The queued call keeps its own reference through the argument array, so clearing
				// the local has no effect on it.
				NodeObj = null;
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMailbox", _e);
			}
		}

		/// <summary>
		/// Delegate for Getting file and folders
		/// Methods name maintained as in old code.
		/// </summary>
		/// <param name="p_obj">The folder.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetFolder(object p_obj)
		{
			try
			{
				// Folders are wrapped the same way as mailboxes but marked NodeType.Folder.
				Folder p_Folder = (Folder)p_obj;
				Common.NodeInfo NodeObj = new Common.NodeInfo();
				NodeObj.Fldr = p_Folder;
				NodeObj.Nodetype = Common.NodeType.Folder;
				NodeObj.FilePath = m_SelectedFilePath;

				if (OutlookStyleUIObj.InvokeRequired)
				{
					// BeginInvoke returns before the tree is updated; NodeObj already holds the
					// file path captured at this point, so later changes to m_SelectedFilePath do
					// not affect it.
					OutlookStyleUIObj.BeginInvoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { NodeObj });
				}
				else
				{
					OutlookStyleUIObj.AddFolderToTreeView(NodeObj);
				}
				NodeObj = null;
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", _e);
			}
		}

		/// <summary>
		/// Shows the item count of a completed folder.
		/// </summary>
		/// <param name="p_ClsFolderCompletion">The folder completion info.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eFolderItemsCompletion(TORTEZA.MailExaminerCommon.ClsFolderCompletion p_ClsFolderCompletion)
		{
			try
			{
				// The completion's folder ID identifies both the folder and, through its mailbox
				// ID, the reader whose file path is looked up below.
				TORTEZA.SysMessagingItems.FolderID p_lpFolderID = (TORTEZA.SysMessagingItems.FolderID)p_ClsFolderCompletion.m_objFolderID;
				// During an export the folder counts are not pushed to the tree at all.
				if (!ExportFlag)
				{
					if (OutlookStyleUIObj.InvokeRequired)
					{
						// The reader ID selects the source file path in m_ReaderId_FilePath; if
						// the lookup fails, the exception is logged and no count is shown. Invoke
						// blocks the reader until the count is set.
						OutlookStyleUIObj.Invoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount), new object[] { p_lpFolderID, m_ReaderId_FilePath[p_lpFolderID.m_objMailboxId.m_strReaderID], p_ClsFolderCompletion.m_uiFolderItemsCnt });
					}
					else
					{
						OutlookStyleUIObj.SetFolderItemCount(p_lpFolderID, m_ReaderId_FilePath[p_lpFolderID.m_objMailboxId.m_strReaderID], p_ClsFolderCompletion.m_uiFolderItemsCnt);
					}
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "p_IReaderObj_eFolderItemsCompletion", _e);
			}
		}

		/// <summary>
		/// Export File format
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetFileNameFromNamingConvention(Common.NamingConvention p_NamConv, TORTEZA.SysMessagingItems.Mail p_objMail)
		{
			string strFileName = string.Empty;
			string strDate = string.Empty;

			try
			{
				// Date parts are written without zero padding: subject "Report" sent 5 March 2021
				// under Subject_Date_DD_MM_YYYY gives "Report_5_3_2021".
				switch (p_NamConv)
				{
					case Common.NamingConvention.Subject:
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName = p_objMail.Subject;
						else
							strFileName = "no subject";
						break;
					case Common.NamingConvention.Subject_Date_DD_MM_YYYY:
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName = p_objMail.Subject;
						else
							strFileName = "no subject";
						DateTime dtSentOn = p_objMail.SentOn;
						strFileName += "_" + p_objMail.SentOn.Day.ToString() + "_" + p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Year.ToString();
						break;
					// An empty sender leaves the name starting with "_", which the final Trim
					// removes: no sender, no subject, 2021-03-05 gives "no subject_2021_3_5".
					case Common.NamingConvention.From_Subject_Date_YYYY_MM_DD:
						if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
							strFileName = p_objMail.SenderEmailAddress;
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName += "_" + p_objMail.Subject;
						else
							strFileName += "_no subject";
						DateTime dtSentOn1 = p_objMail.SentOn;
						strFileName += "_" + p_objMail.SentOn.Year.ToString() + "_" + p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Day.ToString();
						break;
					// An empty sender address is skipped, so the date is followed directly by the
					// subject part.
					case Common.NamingConvention.Date_DD_MM_YYYY_From_Subject:
						DateTime dtSentTime = p_objMail.SentOn;
						strFileName = p_objMail.SentOn.Day.ToString() + "_" + p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Year.ToString();
						if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
							strFileName += "_" + p_objMail.SenderEmailAddress;
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName += "_" + p_objMail.Subject;
						else
							strFileName += "_no subject";
						break;
					// This variant puts the subject before the sender, the reverse of the other
					// date-first conventions.
					case Common.NamingConvention.Date_MM_DD_YYYY_Subject_From:
						DateTime dtSentTime3 = p_objMail.SentOn;
						strFileName = p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Day.ToString() + "_" + p_objMail.SentOn.Year.ToString();
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName += "_" + p_objMail.Subject;
						else
							strFileName += "_no subject";
						if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
							strFileName += "_" + p_objMail.SenderEmailAddress;
						break;
					case Common.NamingConvention.Date_YYYY_MM_DD_From_Subject:
						DateTime dtSentTime4 = p_objMail.SentOn;
						strFileName = p_objMail.SentOn.Year.ToString() + "_" + p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Day.ToString();
						if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
							strFileName += "_" + p_objMail.SenderEmailAddress;
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName += "_" + p_objMail.Subject;
						else
							strFileName += "_no subject";
						break;
					// This variant leaves out the sender entirely.
					case Common.NamingConvention.Date_YYYY_MM_DD_Subject:
						DateTime dtSentTime5 = p_objMail.SentOn;
						strFileName = p_objMail.SentOn.Year.ToString() + "_" + p_objMail.SentOn.Month.ToString() + "_" + p_objMail.SentOn.Day.ToString();
						if (!string.IsNullOrEmpty(p_objMail.Subject))
							strFileName += "_" + p_objMail.Subject;
						else
							strFileName += "_no subject";
						break;
					// An unhandled convention returns an empty string.
					default:
						break;
				}
				// Clearing the parameter affects only this local copy, not the caller's reference.
				p_objMail = null;
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "GetFileNameFromNamingConvention", _e);
			}
			// Trim removes leading and trailing underscores, including ones from the subject
			// itself, so "Report_" becomes "Report"; after an exception whatever was built so far
			// is returned. Invalid file-name characters are not replaced here.
			return strFileName.Trim('_');
		}

		/// <summary>
		/// GetUniqueFolderID
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetUniqueFolderID(TORTEZA.SysMessagingItems.FolderID p_objFolderID)
		{
			string strUID = null;
			try
			{
				// The key joins reader ID, mailbox ID and folder ID with underscores, e.g.
				// "R1_M2_F3"; a null argument is logged and null is returned.
				strUID = p_objFolderID.m_objMailboxId.m_strReaderID + "_" + p_objFolderID.m_objMailboxId.m_strMailboxID + "_" + p_objFolderID.m_strFolderID;
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "GetUniqueFolderID", _e);
			}
			return strUID;
		}

		/// <summary>
		/// Clear all user controlls
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ClearUserControls()
		{
			try
			{
				// Each control is looked up by key and null-checked, so missing views are skipped;
				// a list view and its preview are cleared together for every folder kind.
				if (ViewDict != null)
				{
					// One try covers every clear, so a failing cast or clear stops all later
					// controls from being reset.
					if (ViewDict.ContainsKey("MailsViewUserControl"))
					{
						MailsViewUserControl oMV_UDC = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
						if (oMV_UDC != null)
							oMV_UDC.ClearMailsViewUserCtrl();
					}
					if (ViewDict.ContainsKey("MailViewUserControl"))
					{
						SysMailPreviewTabControl oM_UDC = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
						if (oM_UDC != null)
							oM_UDC.SetObjectToView(null);
					}
					if (ViewDict.ContainsKey("CalendarsViewUserControl"))
					{
						CalendarsViewUserControl oPV_UDC = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
						if (oPV_UDC != null)
							oPV_UDC.ClearCalendarViewUserCtrl();
					}
					if (ViewDict.ContainsKey("CalendarViewUserControl"))
					{
						SysPreviewControls.UserControls.Task.DetailCalendarView oP_UDC = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
						if (oP_UDC != null)
							oP_UDC.ClearValues();
					}
					if (ViewDict.ContainsKey("ContactsViewUserControl"))
					{
						ContactsViewUserControl oPV_UDC = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
						if (oPV_UDC != null)
							oPV_UDC.ClearContactsViewUserCtrl();
					}
					if (ViewDict.ContainsKey("ContactViewUserControl"))
					{
						SysPreviewControls.UserControls.Contacts.DetailContactView oP_UDC = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
						if (oP_UDC != null)
							oP_UDC.ClearValues();
					}
					if (ViewDict.ContainsKey("TasksViewUserControl"))
					{
						TasksViewUserControl oPV_UDC = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
						if (oPV_UDC != null)
							oPV_UDC.ClearTasksViewUserCtrl();
					}
					if (ViewDict.ContainsKey("TaskViewUserControl"))
					{
						SysPreviewControls.UserControls.Task.DetailTaskView oP_UDC = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
						if (oP_UDC != null)
							oP_UDC.ClearValues();
					}
					if (ViewDict.ContainsKey("NotesViewUserControl"))
					{
						NotesViewUserControl oPV_UDC = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
						if (oPV_UDC != null)
							oPV_UDC.ClearNotesViewUserCtrl();
					}
					if (ViewDict.ContainsKey("NoteViewUserControl"))
					{
						SysPreviewControls.UserControls.DetailNoteView oP_UDC = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
						if (oP_UDC != null)
							oP_UDC.ClearValues();
					}
					if (ViewDict.ContainsKey("JournalsViewUserControl"))
					{
						JournalsViewUserControl oPV_UDC = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
						if (oPV_UDC != null)
							oPV_UDC.ClearJournalsViewUserCtrl();
					}
					if (ViewDict.ContainsKey("JournalViewUserControl"))
					{
						SysPreviewControls.UserControls.Journal.DetailJournalView oP_UDC = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
						if (oP_UDC != null)
							oP_UDC.ClearValues();
					}
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "ClearUserControl", _e);
			}
		}

		/// <summary>
		/// Clears the user control.
		/// </summary>
		/// <param name="p_FolderObj">The folder obj.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ClearUserControl(TORTEZA.SysMessagingItems.Folder p_FolderObj)
		{
			try
			{
				// Unlike ClearUserControls, this indexes ViewDict directly, so a missing key
				// throws, the error is logged and later steps in that case are skipped. DistList
				// and other types match no case and clear nothing.
				switch (p_FolderObj.m_FolderType)
				{
					case FolderType.Inbox:
					case FolderType.SentMail:
						{
							// The grid is cleared first, then the preview is reset with a null
							// object.
							MailsViewUserControl oMV_UDC = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
							oMV_UDC.ClearMailsViewUserCtrl();
							SysMailPreviewTabControl oM_UDC = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
							oM_UDC.SetObjectToView(null);
						}
						break;
					case FolderType.Calendar:
						{
							CalendarsViewUserControl oPV_UDC = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
							oPV_UDC.ClearCalendarViewUserCtrl();
							SysPreviewControls.UserControls.Task.DetailCalendarView oP_UDC = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
							oP_UDC.ClearValues();
						}
						break;
					case FolderType.Contact:
						{
							ContactsViewUserControl oPV_UDC = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
							oPV_UDC.ClearContactsViewUserCtrl();
							SysPreviewControls.UserControls.Contacts.DetailContactView oP_UDC = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
							oP_UDC.ClearValues();
						}
						break;
					case FolderType.Task:
						{
							TasksViewUserControl oPV_UDC = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
							oPV_UDC.ClearTasksViewUserCtrl();
							SysPreviewControls.UserControls.Task.DetailTaskView oP_UDC = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
							oP_UDC.ClearValues();
						}
						break;
					case FolderType.Note:
						{
							NotesViewUserControl oPV_UDC = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
							oPV_UDC.ClearNotesViewUserCtrl();
							SysPreviewControls.UserControls.DetailNoteView oP_UDC = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
							oP_UDC.ClearValues();
						}
						break;
					case FolderType.Journal:
						{
							JournalsViewUserControl oPV_UDC = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
							oPV_UDC.ClearJournalsViewUserCtrl();
							SysPreviewControls.UserControls.Journal.DetailJournalView oP_UDC = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
							oP_UDC.ClearValues();
						}
						break;
				}
			}
			catch (Exception _e)
			{
				LogObj.LogError(CLASS_NAME, "ClearUserControl", _e);
			}
		}
		#endregion

		#region Method implementations

		/// <summary>
		/// Stores the outlook style UI obj.
		/// </summary>
		/// <param name="p_OutlookStyleUIObj">The outlook style UI obj.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StoreOutlookStyleUiObj(OutlookStyleUIView p_OutlookStyleUIObj)
		{
			// Every reader callback above dereferences this field, so it must be stored before
			// reading starts; until then those callbacks throw and only log the error.
			OutlookStyleUIObj = p_OutlookStyleUIObj;
		}

		#endregion
	}
}
