/*
 * Declares the event delegates for six more item kinds, the IReader2 interface that extends
 * IReader with matching events and with Get and Get-list calls taking a GetParams, and the
 * abstract factory a reader DLL derives from. A caller makes a reader through one of the factory's
 * CreateInstance overloads, subscribes to the events, then calls the Get methods with options for
 * mode, attachment filtering and date filtering.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader.Reader2
{
	#region Delegates
	public delegate void CalendarFound(AppointmentItem p_objCalendar);
	public delegate void ContactFound(ContactItem p_objContact);
	public delegate void TaskFound(TaskItem p_objTask);
	public delegate void NoteFound(NoteItem p_objNote);
	public delegate void JournalFound(JournalItem p_objJournal);
	public delegate void DistributionListFound(DistListItem p_objDistList);
	#endregion

	/// <summary>
	/// A reader that also reads appointments, contacts, tasks, notes, journals and distribution
	/// lists, with options (GetParams) on every call.
	/// </summary>
	public interface IReader2 : IReader
	{
		event CalendarFound eventCalendarFound;
		event ContactFound eventContactFound;
		event TaskFound eventTaskFound;
		event NoteFound eventNoteFound;
		event JournalFound eventJournalFound;
		event DistributionListFound eventDistListFound;

		/// <summary>
		/// Overloads IReader.GetMail(MailID) by adding a GetParams first argument. A GetParams
		/// whose EnumMode is left unset asks for Mode.Shallow, and its filter objects stay null
		/// unless the caller sets them.
		/// </summary>
		Mail GetMail(GetParams p_objGetParams, MailID p_objMailId);
		AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID);
		ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID);
		TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID);
		NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID);
		JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID);
		DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID);

		/// <summary>
		/// Each list call takes an array of IDs of one kind, next to the single-item Get calls
		/// above. Like IReader.GetMailList, it returns a uint.
		/// </summary>
		uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId);
		uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs);
		uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs);
		uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs);
		uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs);
		uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs);
		uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId);
		/// <summary>
		/// Overloads IReader.GetFolderItems with the same GetParams options. Among the
		/// ObjectFilterOptions date ranges, only those for mails, calendar items and tasks apply,
		/// and they are used only when bIsEmailFilter is set.
		/// </summary>
		uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds);
	}

	/// <summary>
	/// Base of a reader DLL's factory class. The program loads the DLL by reflection, picks the
	/// factory class by its name and abstract base, and calls CreateInstance.
	/// </summary>
	public abstract class IReaderFactory2
	{
		public abstract IReader CreateInstance(string p_strSrcPath, string p_strDestFolderPath, string p_strFileType, string p_strkey);
		public abstract IReader CreateInstance(string p_strSrcPath, string p_strDestFolderPath, string p_strkey);
		public abstract IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey);
		/// <summary>
		/// This is the only overload that returns IReader2; the other three return only IReader. A
		/// caller that needs the calls above must use this one.
		/// </summary>
		public abstract IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey);
		public abstract object InitialiseSession();
	}
}
