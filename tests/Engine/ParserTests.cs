/*
 * Runs the ESE parser end to end on files from EdbSampleWriter, opened through the factory exactly
 * as Open sets them up. Open writes the sample file, optionally damages it, creates the reader and
 * sends every event it raises into shared lists. Scan must run before anything else: it fills
 * m_lstFolders, and Folder and FolderItems look folders up there. FolderItems clears m_lstEvents
 * and then lists one folder, so what remains afterwards belongs to that folder alone. The
 * single-item reads build their IDs from the reader's Guid, the sample mailbox ID, a scanned
 * folder's ID and a fixed record key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EdbEngine;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// The ESE parser through EDBFactory.CreateInstance(CreateParam, key) as the program calls it, on
    /// files of EdbSampleWriter: quick scan, folder items, item reads, attachments, damaged files.
    /// </summary>
    public class ParserTests : IDisposable
    {
        /// <summary>
        /// Handed to the factory with the CreateParam in every test.
        /// </summary>
        private const string PROGRAM_KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// A new Guid per instance, so each test writes its sample files into a folder of its own.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "ParserTests-" + Guid.NewGuid());
        /// <summary>
        /// Collects the mailbox, items and folder completions in the order they are raised;
        /// FolderItems clears it before each listing.
        /// </summary>
        private readonly List<object> m_lstEvents = new List<object>();
        /// <summary>
        /// Every percentage raised; the scan test checks that the last one is 100.
        /// </summary>
        private readonly List<int> m_lstPercent = new List<int>();
        /// <summary>
        /// Filled only by eGetFolder during a scan; Folder looks names up here.
        /// </summary>
        private readonly List<Folder> m_lstFolders = new List<Folder>();

        public ParserTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        /// <summary>
        /// The file name carries the page size. The damage callback runs after the sample is
        /// written and before the factory opens it, so the reader only ever sees the altered bytes.
        /// The events are wired before the reader is returned, so everything raised by a later Scan
        /// is recorded.
        /// </summary>
        private IReader2 Open(int p_iPageSize, int p_iMaxRowsPerLeaf = 3, Action<string> p_objDamage = null, bool p_b2003 = false)
        {
            string strPath = Path.Combine(m_strFolder, "Mailbox" + p_iPageSize + ".edb");
            EdbSampleWriter.Write(strPath, p_iPageSize, p_iMaxRowsPerLeaf, p_b2003);
            p_objDamage?.Invoke(strPath);
            IReader2 objReader = new EDBFactory().CreateInstance(new CreateParam { m_strSourcePath = strPath, m_strDestinationPath = m_strFolder }, PROGRAM_KEY);
            objReader.eGetMailbox += o => m_lstEvents.Add(o);
            // Every folder event is cast to Folder; anything else raised here would throw an
            // InvalidCastException.
            objReader.eGetFolder += o => m_lstFolders.Add((Folder)o);
            objReader.eGetMail += o => m_lstEvents.Add(o);
            objReader.eventTaskFound += o => m_lstEvents.Add(o);
            objReader.eventNoteFound += o => m_lstEvents.Add(o);
            objReader.eventJournalFound += o => m_lstEvents.Add(o);
            objReader.eventCalendarFound += o => m_lstEvents.Add(o);
            objReader.eventContactFound += o => m_lstEvents.Add(o);
            objReader.eventDistListFound += o => m_lstEvents.Add(o);
            objReader.eFolderItemsCompletion += o => m_lstEvents.Add(o);
            objReader.eGetPercentage += i => m_lstPercent.Add(i);
            return objReader;
        }

        private static bool Scan(IReader2 p_objReader, ScanType p_objType = ScanType.Partial)
        {
            // Scan belongs to IReader, hence the cast. CheckItemType with bChkAll ticks every kind
            // of item, and the method passes on the scan's success result.
            return ((IReader)p_objReader).Scan(new ScanParams(p_objType, 1, Mode.Shallow, new CheckItemType { bChkAll = true }, null));
        }

        private Folder Folder(string p_strName)
        {
            // Single throws if the name is missing or appears twice, so folder names in the sample
            // must be unique and a scan must already have run.
            return m_lstFolders.Single(f => f.m_strFolderName == p_strName);
        }

        private List<T> FolderItems<T>(IReader2 p_objReader, string p_strFolder)
        {
            // Cleared first, so only this folder's items and its completion remain for the result
            // and for the caller's later checks.
            m_lstEvents.Clear();
            p_objReader.GetFolderItems(new GetParams { EnumMode = Mode.Both }, Folder(p_strFolder).m_objFolderID);
            // Only the events of type T are returned; the folder completion and items of other
            // types stay in m_lstEvents.
            return m_lstEvents.OfType<T>().ToList();
        }

        /// <summary>
        /// The 2010, 2007 and 2003 families, trees of one root leaf or of leaves with common keys under
        /// a branch root, quick and advanced scan (which raises every item while it scans).
        /// </summary>
        [Theory]
        [InlineData(32768, 3, ScanType.Partial)]
        [InlineData(8192, 3, ScanType.Partial)]
        [InlineData(4096, 3, ScanType.Partial)]
        [InlineData(32768, 100, ScanType.Partial)]
        [InlineData(32768, 3, ScanType.Full)]
        [InlineData(8192, 3, ScanType.Full)]
        [InlineData(4096, 3, ScanType.Full, true)]
        public void ScanRaisesTheMailboxAndEveryFolderWithItsPath(int p_iPageSize, int p_iMaxRowsPerLeaf, ScanType p_objType, bool p_b2003 = false)
        {
            IReader2 objReader = Open(p_iPageSize, p_iMaxRowsPerLeaf, null, p_b2003);

            Assert.True(Scan(objReader, p_objType));

            // Exactly one mailbox, whatever the page size, tree shape or scan type.
            Mailbox objMailbox = m_lstEvents.OfType<Mailbox>().Single();
            Assert.Equal(EdbSampleWriter.MAILBOX_ID, objMailbox.m_objMailboxID.m_strMailboxID);
            // Ordinal order, so the check does not depend on the order in which folders are
            // raised; Inbox\Projects shows that a subfolder's path is built under its parent.
            Assert.Equal(new[] { @"\\Alice Smith\Calendar", @"\\Alice Smith\Contacts", @"\\Alice Smith\Deleted Items", @"\\Alice Smith\Inbox", @"\\Alice Smith\Inbox\Projects", @"\\Alice Smith\Journal",
                @"\\Alice Smith\Notes", @"\\Alice Smith\Tasks" }, m_lstFolders.Select(f => f.m_folderPath).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal(FolderType.TASKITEM, Folder("Tasks").m_FolderType);
            Assert.Equal(FolderType.NOTEITEM, Folder("Notes").m_FolderType);
            Assert.Equal(100, m_lstPercent.Last());
            if (p_objType == ScanType.Full)
            {
                // the advanced scan reads every folder's items while it scans
                Assert.Equal(EdbSampleWriter.Items.Length, m_lstEvents.OfType<GenericMessageItem>().Count());
                // Seven distinct item classes across the sample's folders, raised because every
                // kind is ticked.
                Assert.Equal(7, m_lstEvents.OfType<GenericMessageItem>().Select(i => i.GetType()).Distinct().Count());
            }
        }

        [Fact]
        public void StopProcessStopsTheScanAndResetClearsIt()
        {
            IReader2 objReader = Open(32768);
            // Multicast delegates run in the order they were added, so Open's handler has already
            // stored the mailbox when this one sees a count of 1 and stops the scan before any
            // folder is raised.
            objReader.eGetMailbox += o => { if (m_lstEvents.Count == 1) objReader.StopProcess(); };

            Scan(objReader);
            Assert.Empty(m_lstFolders);

            ((IReader)objReader).Reset();
            Scan(objReader);
            Assert.Equal(8, m_lstFolders.Count);
        }

        [Theory]
        [InlineData(32768)]
        [InlineData(8192)]
        public void FolderItemsRaiseEachItemAndTheCompletionWithTheCount(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);

            List<Mail> lstMails = FolderItems<Mail>(objReader, "Inbox");
            // Ordered before comparing, so the check does not depend on the order in which the
            // items are raised.
            Assert.Equal(new[] { "Quarterly report", "RTF memo", "Team lunch" }, lstMails.Select(m => m.Subject).OrderBy(s => s));
            ClsFolderCompletion objCompletion = m_lstEvents.OfType<ClsFolderCompletion>().Single();
            // The completion reports the number of items it raised: three for Inbox.
            Assert.Equal(3u, objCompletion.m_uiFolderItemsCnt);
            // The completion carries the listed folder's ID, so it can be matched to the folder
            // that was requested.
            Assert.Equal(Folder("Inbox").m_objFolderID.m_strFolderID, ((FolderID)objCompletion.m_objFolderID).m_strFolderID);

            Assert.Equal(new[] { "Book the room", "Write the summary" }, FolderItems<TaskItem>(objReader, "Tasks").Select(t => t.Subject).OrderBy(s => s));
            Assert.Equal(new[] { "Parking: level 3", "Wi-Fi code" }, FolderItems<NoteItem>(objReader, "Notes").Select(n => n.Subject).OrderBy(s => s));
            Assert.Equal("Call with Bob", FolderItems<JournalItem>(objReader, "Journal").Single().Subject);
            Assert.Equal("Project kickoff", FolderItems<Mail>(objReader, "Projects").Single().Subject);
        }

        [Theory]
        [InlineData(32768)]
        [InlineData(4096)]
        public void ItemsAreReadWithBodyRecipientsSenderAndAttachment(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);
            // The folder's items are listed before the single reads below.
            FolderItems<Mail>(objReader, "Inbox");
            FolderID objInbox = Folder("Inbox").m_objFolderID;
            GetParams objParams = new GetParams { EnumMode = Mode.ALL };

            // The MailID joins the reader's Guid, the sample mailbox, the Inbox ID and the record
            // key that EdbSampleWriter gave the report mail.
            Mail objMail = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001001"));
            Assert.Equal("Please find the report attached.", objMail.Body);
            Assert.Equal("Ann Lee <ann@example.org>", objMail.To);
            Assert.Equal("bob@example.org", objMail.CC);
            Assert.Equal("carol@example.com", objMail.SenderEmailAddress);
            Attachment objAttachment = (Attachment)objMail.Attachments.Cast<object>().Single();
            Assert.Equal("report.txt", objAttachment.FileName);

            // The attachment's data is read in a separate call, using the ID taken from the mail
            // that was just read.
            Attachment objRead = objReader.GetAttachment(objAttachment.Attachment_ID);
            Assert.Equal("report.txt", objRead.FileName);
            Assert.StartsWith("Revenue: 42", System.Text.Encoding.ASCII.GetString(objRead.AsArray));
            // The full length confirms that the whole attachment was read, not only its start.
            Assert.Equal(1513, objRead.AsArray.Length);

            Mail objHtml = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001002"));
            Assert.Contains("<p>Lunch at noon?</p>", System.Text.Encoding.UTF8.GetString(objHtml.ByteArrHtmlBody));
            Mail objRtf = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001003"));
            // The stored RTF comes back decompressed, with its closing line break kept.
            Assert.Equal(@"{\rtf1\ansi\ansicpg1252\pard hello world}" + "\r\n", objRtf.RTFBody);

            FolderItems<TaskItem>(objReader, "Tasks");
            FolderID objTasks = Folder("Tasks").m_objFolderID;
            TaskItem objTask = objReader.GetTask(objParams, new TaskID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objTasks.m_strFolderID, "0100000000002001"));
            Assert.Equal(new[] { "Write the summary", "Two pages at most." }, new[] { objTask.Subject, objTask.Body });
            TaskItem objTaskWithFile = objReader.GetTask(objParams, new TaskID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objTasks.m_strFolderID, "0100000000002002"));
            Assert.Equal("room.txt", ((Attachment)objTaskWithFile.Attachments.Cast<object>().Single()).FileName);
            FolderItems<NoteItem>(objReader, "Notes");
            FolderID objNotes = Folder("Notes").m_objFolderID;
            // The é checks that the note's text keeps non-ASCII characters when it is decoded.
            Assert.Equal("Wi-Fi code 1234, café.", objReader.GetNote(objParams, new NoteID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objNotes.m_strFolderID, "0100000000003002")).HTMLBody);
            FolderItems<JournalItem>(objReader, "Journal");
            FolderID objJournal = Folder("Journal").m_objFolderID;
            Assert.Equal("Talked about the budget.", objReader.GetJournal(objParams, new JournalID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objJournal.m_strFolderID, "0100000000004001")).HTMLBody);
        }
    
        /// <summary>
        /// A calendar folder raises its appointments; GetCalendar reads times, location and the
        /// weekly recurrence, and writes the .ics when the mode asks for it.
        /// </summary>
        [Theory]
        [InlineData(32768)]
        [InlineData(8192)]
        public void CalendarItemsAreReadWithTimesLocationRecurrenceAndIcs(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);

            Assert.Equal(new[] { "Budget meeting", "Weekly review" }, FolderItems<AppointmentItem>(objReader, "Calendar").Select(a => a.Subject).OrderBy(s => s));
            FolderID objCalendar = Folder("Calendar").m_objFolderID;
            AppointmentItem objItem = objReader.GetCalendar(new GetParams { EnumMode = Mode.ALL }, new AppointmentID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objCalendar.m_strFolderID, "0100000000005001"));
            // The expected times are converted with ToLocalTime, so the reader is expected to give
            // local times; a duration of 60 matches the one hour between start and end.
            Assert.Equal(new object[] { "Room 4", EdbSampleWriter.START.ToLocalTime(), EdbSampleWriter.START.AddHours(1).ToLocalTime(), 60, "Status of each project." },
                new object[] { objItem.Location, objItem.Start, objItem.End, objItem.Duration, objItem.Body });
            Assert.True(objItem.IsRecurring);
            Assert.Equal(RecType.Weekly, objItem.RecurrenceObject.RecurrencePattern);
            Assert.Equal("1", objItem.RecurrenceObject.WeeklyRecurrence.WeekDays);

            // A yearly recurrence on the nth weekday, read where dates are written day first.
            System.Globalization.CultureInfo objCulture = System.Globalization.CultureInfo.CurrentCulture;
            // en-GB writes dates day first, so this shows whether reading the yearly rule depends
            // on the thread's culture; the finally block restores the previous culture whatever
            // happens.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Yearly objYearly;
            try
            {
                objYearly = objReader.GetCalendar(new GetParams { EnumMode = Mode.ALL }, new AppointmentID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objCalendar.m_strFolderID, "0100000000005002")).RecurrenceObject.YearlyRecurrence;
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = objCulture;
            }
            Assert.Equal(new object[] { WeekDays.Tuesday, Weeks.Second, Months.May }, new object[] { objYearly.WeekDaysEnum, objYearly.WeekEnum, objYearly.MonthOfYearEnum });

            // Mode.RECOVER makes the reader write an .ics file and set ICSPath; the item is read
            // again by the ID from the first read.
            AppointmentItem objIcs = objReader.GetCalendar(new GetParams { EnumMode = Mode.RECOVER }, objItem.Appointment_ID);
            string strIcs = File.ReadAllText(objIcs.ICSPath);
            // The start is written in UTC, marked by the trailing Z.
            Assert.Contains("DTSTART:20100510T090000Z", strIcs);
            Assert.Contains("LOCATION:Room 4", strIcs);
        }

        /// <summary>
        /// Only the ticked kinds (tasks among them) are raised, here by the advanced scan.
        /// </summary>
        [Fact]
        public void AdvancedScanRaisesOnlyTheTickedKinds()
        {
            IReader2 objReader = Open(32768);

            ((IReader)objReader).Scan(new ScanParams(ScanType.Full, 1, Mode.Shallow, new CheckItemType { bCkhTask = true, bCkhContact = true }, null));

            Assert.Equal(new[] { "ContactItem", "DistListItem", "TaskItem" }, m_lstEvents.OfType<GenericMessageItem>().Select(i => i.GetType().Name).Distinct().OrderBy(s => s));
        }

        /// <summary>
        /// A date filter on appointments keeps the one sent in its range and drops the other.
        /// </summary>
        [Theory]
        [InlineData(32768)]
        [InlineData(8192)]
        public void DateFilterKeepsTheAppointmentInRangeAndDropsTheOther(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);
            FolderItems<AppointmentItem>(objReader, "Calendar");
            FolderID objCalendar = Folder("Calendar").m_objFolderID;
            // The window runs from one day before SENT to one day after it; item 5001 falls inside
            // it and 5002 outside.
            GetParams objParams = new GetParams { EnumMode = Mode.ALL, ObjectFilter = new ObjectFilterOptions { bIsEmailFilter = true,
                ObjDateCalFrom = EdbSampleWriter.SENT.AddDays(-1), ObjDateCalTo = EdbSampleWriter.SENT.AddDays(1) } };

            Assert.NotNull(objReader.GetCalendar(objParams, new AppointmentID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objCalendar.m_strFolderID, "0100000000005001")));
            // An item the filter drops comes back as null rather than as an exception.
            Assert.Null(objReader.GetCalendar(objParams, new AppointmentID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objCalendar.m_strFolderID, "0100000000005002")));
        }

        /// <summary>
        /// A contacts folder raises its contact and its distribution list; GetContact reads names and
        /// numbers, GetDistributionList the list's name and members.
        /// </summary>
        [Theory]
        [InlineData(32768)]
        [InlineData(8192)]
        public void ContactsAndDistributionListsAreReadWithNamesNumbersAndMembers(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);

            // Listed as GenericMessageItem so the contact and the distribution list are both kept;
            // the list is still in m_lstEvents for the next line.
            Assert.Equal("Ann Lee", FolderItems<GenericMessageItem>(objReader, "Contacts").OfType<ContactItem>().Single().FullName);
            Assert.Equal("Project team", m_lstEvents.OfType<DistListItem>().Single().DLName);
            FolderID objContacts = Folder("Contacts").m_objFolderID;
            ContactItem objContact = objReader.GetContact(new GetParams { EnumMode = Mode.ALL }, new ContactID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objContacts.m_strFolderID, "0100000000006001"));
            Assert.Equal(new[] { "Ann", "Lee", "Lee, Ann", "Example Ltd", "+1 555 0100", "+1 555 0199" },
                new[] { objContact.FirstName, objContact.LastName, objContact.FileAs, objContact.CompanyName, objContact.BusinessTelephoneNumber, objContact.MobileTelephoneNumber });
            DistListItem objList = objReader.GetDistributionList(new GetParams { EnumMode = Mode.ALL }, new DistributionListID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objContacts.m_strFolderID, "0100000000006002"));
            Assert.Equal("Project team", objList.DLName);
            Assert.Equal("Ann Lee <ann@example.org>;Bob <bob@example.org>", objList.To);
        }

        /// <summary>
        /// Exchange 2003 (4 KiB pages, revision 9): a plain mail's MIME and an attachment's data are
        /// read from the .stm file beside the .edb by their run lists.
        /// </summary>
        [Fact]
        public void Exchange2003MailBodyAndAttachmentAreReadFromTheStmFile()
        {
            IReader2 objReader = Open(4096, 3, null, true);
            // A 4096-byte page with the 2003 flag opens as the Edb2003 reader.
            Assert.IsType<PrinoVex.Recovery.Edb.Edb2003>(objReader);
            Scan(objReader);

            // Trimmed, because the body is taken from MIME held in the .stm file and may carry
            // surrounding whitespace.
            Assert.Equal("Kickoff on Monday.", FolderItems<Mail>(objReader, "Projects").Single().Body.Trim());
            FolderItems<Mail>(objReader, "Inbox");
            Mail objMail = objReader.GetMail(new GetParams { EnumMode = Mode.ALL }, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, Folder("Inbox").m_objFolderID.m_strFolderID, "0100000000001001"));
            Attachment objAttachment = (Attachment)objMail.Attachments.Cast<object>().Single();
            Assert.StartsWith("Revenue: 42", System.Text.Encoding.ASCII.GetString(objAttachment.AsArray));
        }

        /// <summary>
        /// A file cut short (the catalog's leaves beyond its end) or a page tag pointing past the
        /// page's values: the scan reports failure, raises nothing and throws nothing.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DamagedFileFailsTheScanWithoutACrash(bool p_bTruncate)
        {
            // Truncating keeps 6 × 8192 = 49152 bytes, which cuts off the catalog's leaves.
            // Otherwise 0x1FFF, the largest 13-bit value, goes into the eight bytes at the end of
            // the sixth page, where the page tags are kept, so a tag points past that page's
            // values.
            IReader2 objReader = Open(8192, 3, strPath =>
            {
                byte[] btFile = File.ReadAllBytes(strPath);
                if (!p_bTruncate)
                {
                    BitConverter.GetBytes((ushort)0x1FFF).CopyTo(btFile, 6 * 8192 - 8);
                }
                File.WriteAllBytes(strPath, p_bTruncate ? btFile.Take(6 * 8192).ToArray() : btFile);
            });

            // The scan must return false and raise nothing; the test would fail if anything were
            // thrown.
            Assert.False(Scan(objReader));
            Assert.Empty(m_lstEvents);
        }

        /// <summary>
        /// Page tags: value size then offset; 4/8 KiB pages keep 13-bit fields and the flags in the
        /// offset's upper 3 bits, 16/32 KiB pages 15-bit fields (flags in the entry's first 16 bits).
        /// </summary>
        [Fact]
        public void PageTagFormsFollowThePageSize()
        {
            // Read as two little-endian ushorts: 0x5234 for the size word and 0x9678 for the
            // offset word.
            byte[] btTag = { 0x34, 0x52, 0x78, 0x96 };
            short iOffset, iFlags, iSize;

            // With 8 KiB pages the fields are 13 bits wide: size 0x5234 & 0x1FFF = 0x1234, offset
            // 0x9678 & 0x1FFF = 0x1678, and flags 0x9678 >> 13 = 4.
            PrinoVex.Recovery.Edb.EdbTable.ScanPageTag(ref btTag, out iOffset, out iFlags, out iSize, 8192);
            Assert.Equal(new[] { 0x1678, 4, 0x1234 }, new[] { (int)iOffset, iFlags, iSize });

            // With 32 KiB pages the fields are 15 bits wide: size 0x5234 & 0x7FFF = 0x5234, offset
            // 0x9678 & 0x7FFF = 0x1678, and no flags in the tag.
            PrinoVex.Recovery.Edb.EdbTable.ScanPageTag(ref btTag, out iOffset, out iFlags, out iSize, 32768);
            Assert.Equal(new[] { 0x1678, 0, 0x5234 }, new[] { (int)iOffset, iFlags, iSize });
            // Here the flags sit in the top three bits of the entry's first 16 bits: 0x8005 >> 13
            // = 4.
            ushort iEntryStart = 0x8005;
            Assert.Equal(4, PrinoVex.Recovery.Edb.EdbTable.GetPageTagFlag(ref iEntryStart));
        }
}
}
