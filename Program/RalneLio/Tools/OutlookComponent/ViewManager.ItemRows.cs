/*
 * Builds grid rows for five item tables. Each method takes one GenericMessageItem, tests its
 * runtime type against Mail, AppointmentItem, ContactItem, DistListItem, NoteItem, TaskItem and
 * JournalItem, and appends rows to the given DataTable in the column layout of one view: calendar,
 * journal, task, note or contact. Each row starts with false, then an icon from the shared Common
 * bitmaps (read or unread state for mail), then an attachment icon or null except in the note
 * table. After that come the view's own cells, which include Categories, and finally the item's ID
 * and a kind tag string such as "Mail" or "Calendar". Cells a view does not show for a kind are
 * filled with empty strings, so all seven kinds fit one layout per table. Exceptions are logged
 * inside each method instead of being thrown to the caller, and an item of none of the seven types
 * adds nothing.
 */
using System;
using TORTEZA.SysMessagingItems;
using System.Data;
using Logger;
using System.Runtime.CompilerServices;
namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        /// <summary>
        /// Adds a calendar-layout row of 11 values: false, kind icon, attachment icon, Subject,
        /// Location, start text, end text, a blank, Categories, ID and kind tag. Only appointments
        /// fill the start and end cells. Contacts and distribution lists fill Location, and mail,
        /// notes, tasks and journals leave all three empty. The attribute stops the JIT from
        /// inlining the method, so it keeps its own stack frame; the same holds for the four
        /// methods below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignRowToCalendarDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // The try covers every branch, so a failing property read or Rows.Add call is logged
            // below instead of reaching the caller. A null p_GenItem passes no is test and adds
            // nothing.
            try
            {
                // The type tests are separate ifs rather than an else chain, so every test runs
                // for every item, and an item adds one row for each test it passes.
                if (p_GenItem is Mail)
                {
                    Mail l_Mail = (Mail)p_GenItem;

                    // Both icons start null, and a null attachment cell is what the row holds when
                    // the mail has no attachments.
                    System.Drawing.Bitmap attachmentImg = null;
                    System.Drawing.Bitmap readMailImg = null;

                    // A null Attachments collection and an empty one are treated alike. For
                    // example, Count 0 leaves attachmentImg null, while Count 2 sets the shared
                    // attachment bitmap.
                    if (l_Mail.Attachments != null && l_Mail.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    // Mail is the only kind whose icon depends on item state: UnRead true picks
                    // the unread bitmap and false picks the read bitmap, so a mail row never gets
                    // a null icon.
                    if (l_Mail.UnRead)
                    {
                        readMailImg = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        readMailImg = Common.BitMapReadMailImg;
                    }

                    // Mail has no location or times in this layout, so cells five to eight are
                    // empty strings. Rows.Add fills cells by position, so the value order must
                    // match the table's column order.
                    p_DataTable.Rows.Add(false, readMailImg, attachmentImg,
                    l_Mail.Subject, "", "", "", "",
                    l_Mail.Categories,                    
                    l_Mail.m_objMail_ID,
                    "Mail");
                }
                // Appointments carry the calendar icon and the tag "Calendar" rather than a tag
                // taken from the class name.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_AppItem = (AppointmentItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_AppItem.Attachments != null && l_AppItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    // Start and End go through Convert.ToString in the current culture with no
                    // DateTime.MinValue check, unlike the date cells in the journal, task and note
                    // tables.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, attachmentImg,
                    l_AppItem.Subject, l_AppItem.Location, Convert.ToString(l_AppItem.Start), Convert.ToString(l_AppItem.End), "",
                    l_AppItem.Categories,
                    l_AppItem.Appointment_ID,
                    "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_ContItem = (ContactItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_ContItem.Attachments != null && l_ContItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    // Contacts fill the Location cell and leave both time cells empty.
                    // string.Empty and "" are equal strings, so the mixed spellings produce
                    // identical cells.
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, attachmentImg,
                    l_ContItem.Subject, l_ContItem.Location, "", string.Empty, "",
                    l_ContItem.Categories,
                    l_ContItem.Contact_ID,
                    "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_DLItem = (DistListItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_DLItem.Attachments != null && l_DLItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    // Distribution lists follow the contact layout exactly and differ only in
                    // icon, ID property and the "DistList" tag.
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, attachmentImg,
                    l_DLItem.Subject, l_DLItem.Location, "", string.Empty, "",
                    l_DLItem.Categories,
                    l_DLItem.DistList_ID,
                    "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_NoteItem = (NoteItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_NoteItem.Attachments != null && l_NoteItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    // Notes, tasks and journals show only Subject in this table, with every cell
                    // between Subject and Categories empty.
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, attachmentImg,
                    l_NoteItem.Subject, string.Empty, "", string.Empty, "",
                    l_NoteItem.Categories,
                    l_NoteItem.Note_ID,
                    "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_Task = (TaskItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Task.Attachments != null && l_Task.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, attachmentImg,
                    l_Task.Subject, string.Empty, "", string.Empty, "",
                    l_Task.Categories,
                    l_Task.Task_ID,
                    "Task");
                }
                // Journals show no dates here; their Start and Duration appear only in the rows
                // built by AssignRowToJournalDT.
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_Journal = (JournalItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Journal.Attachments != null && l_Journal.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        attachmentImg = null;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, attachmentImg,
                    l_Journal.Subject, string.Empty, "", string.Empty, "",
                    l_Journal.Categories,
                    l_Journal.Journal_ID,
                    "Journal");
                }
            }
            catch (Exception excp)
            {
                // The error is logged with the class name and a method label, then swallowed. The
                // caller gets no signal, so a row missing from the grid can only be traced through
                // the log.
                LogObj.LogError(CLASS_NAME, "AssignRowToCalendarDT", excp);
            }
        }

        /// <summary>
        /// Adds a journal-layout row of 11 values: false, icon, attachment icon, a blank fourth
        /// cell, then a text, a date, a duration, a blank, Categories, ID and kind tag. Only
        /// journal items fill the middle cells. Every other kind keeps its icon, attachment mark,
        /// Categories and ID, with all text cells empty, Subject included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignRowToJournalDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail l_Mail = (Mail)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Mail.Attachments != null && l_Mail.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    // The read-state icon is computed after the attachment check here, and the two
                    // results are independent, so the order does not matter.
                    System.Drawing.Bitmap readMailImg = null;
                    if (l_Mail.UnRead)
                    {
                        readMailImg = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        readMailImg = Common.BitMapReadMailImg;
                    }

                    // Mail rows hold no text in this layout: five empty strings sit between the
                    // attachment icon and Categories.
                    p_DataTable.Rows.Add(false, readMailImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_Mail.Categories,
                    l_Mail.m_objMail_ID,
                    "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_AppItem = (AppointmentItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_AppItem.Attachments != null && l_AppItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    // The remaining non-journal kinds repeat this empty pattern, so in this table
                    // only the icon, attachment mark, Categories, ID and tag tell them apart.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_AppItem.Categories,
                    l_AppItem.Appointment_ID,
                    "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_ContItem = (ContactItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_ContItem.Attachments != null && l_ContItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_ContItem.Categories,
                    l_ContItem.Contact_ID,
                    "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_DLItem = (DistListItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_DLItem.Attachments != null && l_DLItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_DLItem.Categories,
                    l_DLItem.DistList_ID,
                    "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_NoteItem = (NoteItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_NoteItem.Attachments != null && l_NoteItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_NoteItem.Categories,
                    l_NoteItem.Note_ID,
                    "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_Task = (TaskItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Task.Attachments != null && l_Task.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, attachmentImg,
                    "", string.Empty,
                    string.Empty, string.Empty, "",
                    l_Task.Categories,
                    l_Task.Task_ID,
                    "Task");
                }
                // This journal branch is the only one that fills this table's data cells.
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_Journal = (JournalItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Journal.Attachments != null && l_Journal.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    // jDate stays empty when Start equals DateTime.MinValue, so the cell is blank
                    // rather than showing the minimum date. Any other Start becomes
                    // current-culture text through Convert.ToString.
                    var jDate = string.Empty;
                    if (l_Journal.Start != DateTime.MinValue)
                    {
                        jDate = Convert.ToString(l_Journal.Start);
                    }
                    // Subject goes in the fifth cell, not the fourth used by the other tables,
                    // followed by the date text and Duration converted to a string. The fourth
                    // cell stays empty for every kind.
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, attachmentImg,
                    "", l_Journal.Subject,
                    jDate, Convert.ToString(l_Journal.Duration), "",
                    l_Journal.Categories,
                    l_Journal.Journal_ID,
                    "Journal");
                }
            }
            catch (Exception excp)
            {
                // The exception is logged under the label given here and swallowed, as in the
                // other methods.
                LogObj.LogError(CLASS_NAME, "AssignRowToNoteDT", excp);
            }
        }
        /// <summary>
        /// Adds a task-layout row of 11 values: false, icon, attachment icon, Subject, a status
        /// value, a due-date text, a blank, Categories, another blank, ID and kind tag. Unlike the
        /// calendar and journal layouts, Categories sits in the eighth cell and the blank in the
        /// ninth, so this table's columns must follow that order. Every kind fills Subject, but
        /// only task items fill status and due date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignRowToTaskDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail l_Mail = (Mail)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;
                    System.Drawing.Bitmap readMailImg = null;

                    if (l_Mail.Attachments != null && l_Mail.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    if (l_Mail.UnRead)
                    {
                        readMailImg = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        readMailImg = Common.BitMapReadMailImg;
                    }

                    // Mail shows Subject but no status or due date, with the read-state icon
                    // standing in for a kind icon as in the other tables.
                    p_DataTable.Rows.Add(false, readMailImg, attachmentImg,
                    l_Mail.Subject, string.Empty,
                    string.Empty, "", 
                    l_Mail.Categories,
                    "",
                    l_Mail.m_objMail_ID,
                    "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_AppItem = (AppointmentItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_AppItem.Attachments != null && l_AppItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, attachmentImg,
                    l_AppItem.Subject, string.Empty,
                    string.Empty, "",
                    l_AppItem.Categories,
                    "",
                    l_AppItem.Appointment_ID,
                    "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_ContItem = (ContactItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_ContItem.Attachments != null && l_ContItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, attachmentImg,
                    l_ContItem.Subject, string.Empty,
                    string.Empty, "",                    
                    l_ContItem.Categories,
                    "",
                    l_ContItem.Contact_ID,
                    "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_DLItem = (DistListItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_DLItem.Attachments != null && l_DLItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, attachmentImg,
                    l_DLItem.Subject, string.Empty,
                    string.Empty, "",
                    l_DLItem.Categories,
                    "",
                    l_DLItem.DistList_ID,
                    "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_NoteItem = (NoteItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_NoteItem.Attachments != null && l_NoteItem.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, attachmentImg,
                    l_NoteItem.Subject, string.Empty,
                    string.Empty, "",
                    l_NoteItem.Categories,
                    "",
                    l_NoteItem.Note_ID,
                    "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_Task = (TaskItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Task.Attachments != null && l_Task.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }
                    // dueDate stays empty when DueDate equals DateTime.MinValue. Any other value
                    // becomes current-culture text from Convert.ToString.
                    string dueDate = string.Empty;
                    if (l_Task.DueDate != DateTime.MinValue)
                    {
                        dueDate = Convert.ToString(l_Task.DueDate);
                    }
                    // Status is placed, as the task returns it, in the cell right after Subject,
                    // and the due-date text follows it.
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, attachmentImg,
                    l_Task.Subject, l_Task.Status,
                    dueDate, "", 
                    l_Task.Categories,
                    "",
                    l_Task.Task_ID,
                    "Task");
                }
                // Journal items in this table show Subject only; their Start and Duration are left
                // out.
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_Journal = (JournalItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (l_Journal.Attachments != null && l_Journal.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, attachmentImg,
                    l_Journal.Subject, string.Empty,
                    string.Empty, "",
                    l_Journal.Categories,
                    "",
                    l_Journal.Journal_ID,
                    "Journal");
                }
            }
            catch (Exception excp)
            {
                // Failures are logged and swallowed, so the item simply gets no row in the task
                // table.
                LogObj.LogError(CLASS_NAME, "AssignRowToNoteDT", excp);
            }
        }

        /// <summary>
        /// Adds a note-layout row, the narrowest layout, with 7 values: false, icon, Subject,
        /// creation-date text, Categories, ID and kind tag, and no attachment cell. Every kind
        /// fills Subject and the creation date, so this is the one table where all seven kinds show
        /// the same fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignRowToNoteDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail l_Mail = (Mail)p_GenItem;

                    // No attachment icon is computed for mail here because the row has no cell for
                    // it; only the read-state icon is kept.
                    System.Drawing.Bitmap readMailImg = null;
                   
                    if (l_Mail.UnRead)
                    {
                        readMailImg = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        readMailImg = Common.BitMapReadMailImg;
                    }
                    // cdate stays empty when CreationTime equals DateTime.MinValue and otherwise
                    // holds the current-culture text of CreationTime. Each branch below repeats
                    // this check on its own item.
                    string cdate = string.Empty;
                    if (l_Mail.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_Mail.CreationTime);
                    }
                    // Rows.Add throws when given more values than the table has columns. Adding an
                    // attachment cell to this row therefore also needs a matching column in the
                    // table.
                    p_DataTable.Rows.Add(false, readMailImg,
                    l_Mail.Subject,
                    cdate, 
                    l_Mail.Categories,
                    l_Mail.m_objMail_ID,
                    "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_AppItem = (AppointmentItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_AppItem.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_AppItem.CreationTime);
                    }

                    // Appointments use CreationTime here, not Start, so this table shows the
                    // creation date for every kind.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg,
                    l_AppItem.Subject, cdate, 
                    l_AppItem.Categories,
                    l_AppItem.Appointment_ID,
                    "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_ContItem = (ContactItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_ContItem.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_ContItem.CreationTime);
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg,
                    l_ContItem.Subject, cdate, 
                    l_ContItem.Categories,
                    l_ContItem.Contact_ID,
                    "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_DLItem = (DistListItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_DLItem.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_DLItem.CreationTime);
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg,
                    l_DLItem.Subject,
                    cdate, 
                    l_DLItem.Categories,
                    l_DLItem.DistList_ID,
                    "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_NoteItem = (NoteItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_NoteItem.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_NoteItem.CreationTime);
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg,
                    l_NoteItem.Subject,
                    cdate, 
                    l_NoteItem.Categories,
                    l_NoteItem.Note_ID,
                    "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_Task = (TaskItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_Task.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_Task.CreationTime);
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg,
                    l_Task.Subject,
                    cdate, 
                    l_Task.Categories,
                    l_Task.Task_ID,
                    "Task");
                }
                // Journals also use CreationTime here, not the Start value shown in the journal
                // table.
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_Journal = (JournalItem)p_GenItem;
                    string cdate = string.Empty;
                    if (l_Journal.CreationTime != DateTime.MinValue)
                    {
                        cdate = Convert.ToString(l_Journal.CreationTime);
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg,
                    l_Journal.Subject,
                    cdate, 
                    l_Journal.Categories,
                    l_Journal.Journal_ID,
                    "Journal");
                }
            }
            catch (Exception excp)
            {
                // The exception is logged and swallowed, so the item is left out of the note table
                // with no error raised.
                LogObj.LogError(CLASS_NAME, "AssignRowToNoteDT", excp);
            }
        }

        /// <summary>
        /// Adds a contact-layout row of 14 values: false, icon, attachment icon, seven text cells,
        /// a boolean cell, Categories, ID and kind tag. Contacts fill all seven text cells and the
        /// boolean. Distribution lists fill only the first text cell, with DLName, and every other
        /// kind has empty text and false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignRowToContactDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;
                    System.Drawing.Bitmap readMailImg = null;
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    if (objMail.UnRead)
                    {
                        readMailImg = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        readMailImg = Common.BitMapReadMailImg;
                    }

                    // The boolean cell before Categories is false for mail; only contacts supply
                    // their own value there.
                    p_DataTable.Rows.Add(false, readMailImg, attachmentImg,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,string.Empty,string.Empty,
                    false,
                    objMail.Categories,
                    objMail.m_objMail_ID,
                    "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppoint = (AppointmentItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objAppoint.Attachments != null && objAppoint.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, attachmentImg,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    false,
                    objAppoint.Categories,
                    objAppoint.Appointment_ID,
                    "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    // Text cells in order are FullName, CompanyName, FileAs, business phone,
                    // business fax, home phone and mobile phone. Journal fills the boolean cell,
                    // so its value must be one the column accepts, or Rows.Add throws.
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, attachmentImg,
                    objContact.FullName, objContact.CompanyName, objContact.FileAs, objContact.BusinessTelephoneNumber, objContact.BusinessFaxNumber,
                    objContact.HomeTelephoneNumber, objContact.MobileTelephoneNumber, 
                    objContact.Journal,
                    objContact.Categories,
                    objContact.Contact_ID,
                    "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    // DLName is placed in the same cell as a contact's FullName, and the six text
                    // cells after it are empty.
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, attachmentImg,
                    objDistList.DLName, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty,
                    false,
                    objDistList.Categories,
                    objDistList.DistList_ID,
                    "DistList");
                }
                // Notes, tasks and journals add only their icons, Categories, ID and tag here,
                // with every text cell empty and the boolean false.
                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, attachmentImg,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty,
                    false,
                    objNote.Categories,
                    objNote.Note_ID,
                    "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, attachmentImg,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
                    string.Empty,
                    false,
                    objTask.Categories,
                    objTask.Task_ID,
                    "Task");
                }
                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    System.Drawing.Bitmap attachmentImg = null;

                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                    {
                        attachmentImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, attachmentImg,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    false,
                    objJournal.Categories,
                    objJournal.Journal_ID,
                    "Journal");
                }
            }
            catch (Exception excp)
            {
                // The exception is logged and swallowed, so an item that fails to add leaves no
                // trace in the contact table except the log entry.
                LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", excp);
            }
        }
    }
}
