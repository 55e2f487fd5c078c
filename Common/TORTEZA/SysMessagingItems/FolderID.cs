/*
 * Names folder kinds, with many alias names folded onto a few numbers, and identifies a folder by
 * mailbox identity, folder string and type number. GetUniqueFolderID joins these four values with
 * underscores, and GetFolderObject splits such a string back into a FolderID.
 * GetObjectIdAndTheType reads a five-part item string, in which the fourth part is the folder
 * type. It uses that type to pick which item ID class to build and which item kind to report.
 * Equality compares mailbox and folder string but not the type.
 */
using System;
using System.Text;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Summary description for FolderID.
	/// </summary>
	[Serializable()]
	public enum FolderType
	{
		All=0,//for searching folder Everywhere.
		APPOINTMENT=1,
		JOURNAL=3,
		NOTE=4,
		STICKYNOTE=5,
		TASK=6,
		CONTACT=7,
		CONTACTGROUP=8,
		OTHERS=9,
		// The names the readers and the program use for the same kinds (NOTE is mail, STICKYNOTE notes),
		// so that the ID encodings below keep one number per kind.
		CALENDAR=APPOINTMENT, CALENDARITEM=APPOINTMENT, Calender=APPOINTMENT, Calendar=APPOINTMENT,
		TORTEZA_CALENDAR=APPOINTMENT, EDB_Calendar=APPOINTMENT, CalendarFolder=APPOINTMENT,
		FolderTypeCalendar=APPOINTMENT, ERecoveryMessageTypeU2FConstantsVS_TYPE_CALENDAR=APPOINTMENT,
		MAIL=NOTE, Mail=NOTE, EMAIL=NOTE, TORTEZA_MAIL=NOTE, EmailFolder=NOTE, FolderTypeEMail=NOTE,
		Inbox=NOTE, EDB_Mailbox_Private=NOTE, ERecoveryMessageTypeU2FConstantsVS_TYPE_MAIL=NOTE,
		NOTEITEM=STICKYNOTE, Note=STICKYNOTE, TORTEZA_NOTE=STICKYNOTE, EDB_Notes=STICKYNOTE,
		NoteFolder=STICKYNOTE, FolderTypeNotes=STICKYNOTE, ERecoveryMessageTypeU2FConstantsVS_TYPE_NOTES=STICKYNOTE,
		JOURNALITEM=JOURNAL, Journal=JOURNAL, TORTEZA_JOURNAL=JOURNAL, EDB_PRIVATE_JOURNALS=JOURNAL,
		JournalFolder=JOURNAL, FolderTypeJournal=JOURNAL, ERecoveryMessageTypeU2FConstantsVS_TYPE_JOURNAL=JOURNAL,
		TASKITEM=TASK, Task=TASK, TORTEZA_TASK=TASK, EDB_PRIVATE_TASKS=TASK,
		TaskFolder=TASK, FolderTypeTask=TASK, ERecoveryMessageTypeU2FConstantsVS_TYPE_TASK=TASK,
		CONTACTITEM=CONTACT, Contact=CONTACT, TORTEZA_CONTACT=CONTACT, EDB_Contact=CONTACT,
		ContactFolder=CONTACT, FolderTypeContact=CONTACT, ERecoveryMessageTypeU2FConstantsVS_TYPE_CONTACT=CONTACT,
		DistroList=CONTACTGROUP, DistList=CONTACTGROUP,
		FOLDER=OTHERS, FolderTypeUnknown=OTHERS, UknownFolder=OTHERS, ERecoveryMessageTypeU2FConstantsVS_TYPE_UNKNOWN=OTHERS,
		// The second kind of mail folder, which each of the program's switches shows as mail beside the first
		// (it sits in the same switch as the names above, so it needs a number of its own).
		SentMail=10, FolderTypeOutbox=SentMail, EmailDeletedLostMsgFolder=SentMail, EDB_Mailbox_Public=SentMail
	};
	[Serializable()]
	public class FolderID
	{
		public MailboxID m_objMailboxId;
		public string m_strFolderID;
		/// <summary>
		/// Starts as NOTE (4), so the parameterless and three-string constructors leave a folder
		/// typed as mail until a caller sets the type.
		/// </summary>
		public int m_FolderType=(int)FolderType.NOTE;
		
		public FolderID()
		{

		}
		/// <summary>
		/// A new MailboxID is built from the source's, so the copy does not share that object. The
		/// source's m_objMailboxId must be non-null, because the MailboxID copy constructor reads
		/// its fields.
		/// </summary>
		public FolderID(FolderID p_objFolderID)
		{
			m_objMailboxId=new MailboxID(p_objFolderID.m_objMailboxId) ;
			m_strFolderID=p_objFolderID.m_strFolderID;
			m_FolderType=p_objFolderID.m_FolderType;
		}
		public FolderID(string p_strReaderID,string p_strMailboxID,string p_strFolderID)
		{
			m_objMailboxId=new MailboxID(p_strReaderID,p_strMailboxID) ;
			m_strFolderID=p_strFolderID;
		}
		public FolderID(string p_strReaderID,string p_strMailboxID,string p_strFolderID,FolderType p_strFolderType)
		{
			m_objMailboxId=new MailboxID(p_strReaderID,p_strMailboxID) ;
			m_strFolderID=p_strFolderID;
			m_FolderType=(int)p_strFolderType;
		}
		/// <summary>
		/// Two FolderIDs that differ only in m_FolderType compare equal. The exact type check makes
		/// any subclass instance unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(FolderID))
			{
				//Incompatible or no object
				return false;
			}
			FolderID objFolderID = (FolderID)obj;
			// object.Equals treats two null mailboxes as equal and otherwise calls
			// MailboxID.Equals, which compares reader and mailbox strings.
			if(object.Equals(this.m_objMailboxId, objFolderID.m_objMailboxId) 
				&& string.Equals(objFolderID.m_strFolderID, this.m_strFolderID))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Used when we need the id for folders as a string
		/// </summary>
		public string GetUniqueFolderID()
		{
			// m_objMailboxId must be non-null; a null string part appends nothing. For example
			// reader "R1", mailbox "M1", folder "F1", type 1 give "R1_M1_F1_1".
			StringBuilder sbldrData =new StringBuilder(this.m_objMailboxId.m_strReaderID);
			sbldrData.Append("_");
			sbldrData.Append(this.m_objMailboxId.m_strMailboxID);
			sbldrData.Append("_");
			sbldrData.Append(this.m_strFolderID);
			sbldrData.Append("_");
			sbldrData.Append(this.m_FolderType.ToString());
			return sbldrData.ToString();
		}

		/// <summary>
		/// Used when we need the FolderID object from string unique id
		/// </summary>
		public static FolderID GetFolderObject(string p_str)
		{
			FolderID objFolderID=null;
			string[] str=null;
			char chSegbreak='_';
			int iFoldrType=0;
			
			// A null or empty input yields null without splitting.
			if(string.IsNullOrEmpty(p_str))
				return null;
			
			str=p_str.Split(chSegbreak);
			// Any count other than four parts, including one caused by an underscore inside a
			// part, returns null.
			if(str.Length==4){
				objFolderID=new FolderID(str[0],str[1],str[2]);
				// A non-numeric or empty type part throws FormatException here, and this method
				// does not catch it.
				iFoldrType= Convert.ToInt32(str[3]);
				// Types 1 and 3 to 9 are copied across. Any other number, such as 0, 2 or 10,
				// matches no case, so the type stays NOTE (4); for example "R_M_F_10" comes back
				// typed 4.
				switch(iFoldrType) 
				{
					case (int)FolderType.APPOINTMENT:
						objFolderID.m_FolderType = (int)FolderType.APPOINTMENT;
						break;
					case (int)FolderType.JOURNAL:
						objFolderID.m_FolderType = (int)FolderType.JOURNAL;
						break;
					case (int)FolderType.NOTE:
						objFolderID.m_FolderType = (int)FolderType.NOTE;
						break;
					case (int)FolderType.STICKYNOTE:
						objFolderID.m_FolderType = (int)FolderType.STICKYNOTE;
						break;
					case (int)FolderType.TASK:
						objFolderID.m_FolderType = (int)FolderType.TASK;
						break;
					case (int)FolderType.CONTACT:
						objFolderID.m_FolderType = (int)FolderType.CONTACT;
						break;
					case (int)FolderType.CONTACTGROUP:
						objFolderID.m_FolderType = (int)FolderType.CONTACTGROUP;
						break;
					case (int)FolderType.OTHERS:
						objFolderID.m_FolderType = (int)FolderType.OTHERS;
						break;
				}
			}
			return objFolderID;
		}
		/// <summary>
		/// p_oItemType is NOTE unless a known type is found, and the result is null unless the
		/// input has five parts and a type from 1 to 8 other than 2.
		/// </summary>
		public static GenericItemID GetObjectIdAndTheType(string p_strUniqueID,out IPMClassType p_oItemType)
		{
			GenericItemID objGenericItemID =null;
			char chSegbreak='_';
			string strFolderID=string.Empty;
			string strMsgClassCode=null;
			p_oItemType=IPMClassType.NOTE;
			try
			{
				if(p_strUniqueID.Contains(chSegbreak.ToString()))
				{
					string[] str=p_strUniqueID.Split(chSegbreak);
					if(str.Length==5)
					{
						// Drops the item part, leaving the four-part folder string; the text after
						// its last underscore is the type number. For example "R_M_F_6_T9" gives
						// folder "R_M_F_6", code "6", and so a TaskID with strTaskID "T9".
						strFolderID= p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chSegbreak));
						strMsgClassCode=strFolderID.Substring(strFolderID.LastIndexOf(chSegbreak) + 1);
						switch (Convert.ToInt32(strMsgClassCode)) 
						{
							// All (0), like any number without a case, leaves the result null and
							// the reported kind NOTE.
							case (int)FolderType.All:
								break;
							case (int)FolderType.APPOINTMENT:
								p_oItemType=IPMClassType.APPOINTMENT;
								AppointmentID objApptmntID=new AppointmentID();
								objApptmntID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objApptmntID.strCalendarID=str[str.Length-1];
								objGenericItemID=objApptmntID;
								break;
							case (int)FolderType.JOURNAL:
								p_oItemType=IPMClassType.JOURNAL;
								JournalID objJornID=new JournalID();
								objJornID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objJornID.strJournalID=str[str.Length-1];
								objGenericItemID=objJornID;
								break;
							case (int)FolderType.NOTE:
								p_oItemType=IPMClassType.NOTE;
								MailID objMail =new MailID();
								objMail.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objMail.m_strMailID=str[str.Length-1];
								objGenericItemID=objMail;
								break;
							case (int)FolderType.STICKYNOTE:
								p_oItemType=IPMClassType.STICKYNOTE;
								NoteID objNoteID=new NoteID();
								objNoteID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objNoteID.strNoteID=str[str.Length-1];
								objGenericItemID=objNoteID;
								break;
							case (int)FolderType.TASK:
								p_oItemType=IPMClassType.TASK;
								TaskID objTaskID=new TaskID();
								objTaskID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objTaskID.strTaskID=str[str.Length-1];
								objGenericItemID=objTaskID;
								break;
							case (int)FolderType.CONTACT:
								p_oItemType=IPMClassType.CONTACT;
								ContactID objContactID=new ContactID();
								objContactID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objContactID.strContactID=str[str.Length-1];
								objGenericItemID=objContactID;
								break;
							case (int)FolderType.CONTACTGROUP:
								p_oItemType=IPMClassType.DISTRIBUTIONLIST;
								DistributionListID objDLIDID=new DistributionListID();
								objDLIDID.m_objFolderID =FolderID.GetFolderObject(strFolderID);
								objDLIDID.strDistributionListID =str[str.Length-1];
								objGenericItemID=objDLIDID;
								break;
						}						
					}
				}	
			}
			catch(Exception)
			{
				// Reached only for a null input or a type part that is not a valid Int32. Both
				// happen before any kind or object is set, so the method returns null with
				// p_oItemType still NOTE.
				strMsgClassCode=null;			
				strFolderID = null;
			}
			return objGenericItemID;
		}
	}
}
