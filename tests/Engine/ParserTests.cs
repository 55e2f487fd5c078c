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
        private const string PROGRAM_KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "ParserTests-" + Guid.NewGuid());
        private readonly List<object> m_lstEvents = new List<object>();
        private readonly List<int> m_lstPercent = new List<int>();
        private readonly List<Folder> m_lstFolders = new List<Folder>();

        public ParserTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        private IReader2 Open(int p_iPageSize, int p_iMaxRowsPerLeaf = 3, Action<string> p_objDamage = null)
        {
            string strPath = Path.Combine(m_strFolder, "Mailbox" + p_iPageSize + ".edb");
            EdbSampleWriter.Write(strPath, p_iPageSize, p_iMaxRowsPerLeaf);
            p_objDamage?.Invoke(strPath);
            IReader2 objReader = new EDBFactory().CreateInstance(new CreateParam { m_strSourcePath = strPath, m_strDestinationPath = m_strFolder }, PROGRAM_KEY);
            objReader.eGetMailbox += o => m_lstEvents.Add(o);
            objReader.eGetFolder += o => m_lstFolders.Add((Folder)o);
            objReader.eGetMail += o => m_lstEvents.Add(o);
            objReader.eventTaskFound += o => m_lstEvents.Add(o);
            objReader.eventNoteFound += o => m_lstEvents.Add(o);
            objReader.eventJournalFound += o => m_lstEvents.Add(o);
            objReader.eFolderItemsCompletion += o => m_lstEvents.Add(o);
            objReader.eGetPercentage += i => m_lstPercent.Add(i);
            return objReader;
        }

        private static bool Scan(IReader2 p_objReader, ScanType p_objType = ScanType.Partial)
        {
            return ((IReader)p_objReader).Scan(new ScanParams(p_objType, 1, Mode.Shallow, new CheckItemType { bChkAll = true }, null));
        }

        private Folder Folder(string p_strName)
        {
            return m_lstFolders.Single(f => f.m_strFolderName == p_strName);
        }

        private List<T> FolderItems<T>(IReader2 p_objReader, string p_strFolder)
        {
            m_lstEvents.Clear();
            p_objReader.GetFolderItems(new GetParams { EnumMode = Mode.Both }, Folder(p_strFolder).m_objFolderID);
            return m_lstEvents.OfType<T>().ToList();
        }

        /// <summary>
        /// Both families, trees of one root leaf or of leaves with common keys under a branch root,
        /// quick and advanced scan.
        /// </summary>
        [Theory]
        [InlineData(32768, 3, ScanType.Partial)]
        [InlineData(8192, 3, ScanType.Partial)]
        [InlineData(4096, 3, ScanType.Partial)]
        [InlineData(32768, 100, ScanType.Partial)]
        [InlineData(32768, 3, ScanType.Full)]
        [InlineData(8192, 3, ScanType.Full)]
        public void ScanRaisesTheMailboxAndEveryFolderWithItsPath(int p_iPageSize, int p_iMaxRowsPerLeaf, ScanType p_objType)
        {
            IReader2 objReader = Open(p_iPageSize, p_iMaxRowsPerLeaf);

            Assert.True(Scan(objReader, p_objType));

            Mailbox objMailbox = m_lstEvents.OfType<Mailbox>().Single();
            Assert.Equal(EdbSampleWriter.MAILBOX_ID, objMailbox.m_objMailboxID.m_strMailboxID);
            Assert.Equal(new[] { @"\\Alice Smith\Deleted Items", @"\\Alice Smith\Inbox", @"\\Alice Smith\Inbox\Projects", @"\\Alice Smith\Journal", @"\\Alice Smith\Notes", @"\\Alice Smith\Tasks" },
                m_lstFolders.Select(f => f.m_folderPath).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal(FolderType.TASKITEM, Folder("Tasks").m_FolderType);
            Assert.Equal(100, m_lstPercent.Last());
        }

        [Fact]
        public void StopProcessStopsTheScanAndResetClearsIt()
        {
            IReader2 objReader = Open(32768);
            objReader.eGetMailbox += o => { if (m_lstEvents.Count == 1) objReader.StopProcess(); };

            Scan(objReader);
            Assert.Empty(m_lstFolders);

            ((IReader)objReader).Reset();
            Scan(objReader);
            Assert.Equal(6, m_lstFolders.Count);
        }

        [Theory]
        [InlineData(32768)]
        [InlineData(8192)]
        public void FolderItemsRaiseEachItemAndTheCompletionWithTheCount(int p_iPageSize)
        {
            IReader2 objReader = Open(p_iPageSize);
            Scan(objReader);

            List<Mail> lstMails = FolderItems<Mail>(objReader, "Inbox");
            Assert.Equal(new[] { "Quarterly report", "RTF memo", "Team lunch" }, lstMails.Select(m => m.Subject).OrderBy(s => s));
            ClsFolderCompletion objCompletion = m_lstEvents.OfType<ClsFolderCompletion>().Single();
            Assert.Equal(3u, objCompletion.m_uiFolderItemsCnt);
            Assert.Equal(Folder("Inbox").m_objFolderID.m_strFolderID, ((FolderID)objCompletion.m_objFolderID).m_strFolderID);

            Assert.Equal(2, FolderItems<TaskItem>(objReader, "Tasks").Count);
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
            FolderItems<Mail>(objReader, "Inbox");
            FolderID objInbox = Folder("Inbox").m_objFolderID;
            GetParams objParams = new GetParams { EnumMode = Mode.ALL };

            Mail objMail = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001001"));
            Assert.Equal("Please find the report attached.", objMail.Body);
            Assert.Equal("Ann Lee <ann@example.org>", objMail.To);
            Assert.Equal("bob@example.org", objMail.CC);
            Assert.Equal("carol@example.com", objMail.SenderEmailAddress);
            Attachment objAttachment = (Attachment)objMail.Attachments.Cast<object>().Single();
            Assert.Equal("report.txt", objAttachment.FileName);

            Attachment objRead = objReader.GetAttachment(objAttachment.Attachment_ID);
            Assert.Equal("report.txt", objRead.FileName);
            Assert.StartsWith("Revenue: 42", System.Text.Encoding.ASCII.GetString(objRead.AsArray));
            Assert.Equal(1513, objRead.AsArray.Length);

            Mail objHtml = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001002"));
            Assert.Contains("<p>Lunch at noon?</p>", System.Text.Encoding.UTF8.GetString(objHtml.ByteArrHtmlBody));
            Mail objRtf = objReader.GetMail(objParams, new MailID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objInbox.m_strFolderID, "0100000000001003"));
            Assert.StartsWith(@"{\rtf1\ansi\ansicpg1252\pard hello world}", objRtf.RTFBody);

            FolderItems<TaskItem>(objReader, "Tasks");
            FolderID objTasks = Folder("Tasks").m_objFolderID;
            Assert.Equal("Two pages at most.", objReader.GetTask(objParams, new TaskID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objTasks.m_strFolderID, "0100000000002001")).Body);
            FolderItems<NoteItem>(objReader, "Notes");
            FolderID objNotes = Folder("Notes").m_objFolderID;
            Assert.Equal("Wi-Fi code 1234.", objReader.GetNote(objParams, new NoteID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objNotes.m_strFolderID, "0100000000003002")).HTMLBody);
            FolderItems<JournalItem>(objReader, "Journal");
            FolderID objJournal = Folder("Journal").m_objFolderID;
            Assert.Equal("Talked about the budget.", objReader.GetJournal(objParams, new JournalID(objReader.m_ReaderGuid.ToString(), EdbSampleWriter.MAILBOX_ID, objJournal.m_strFolderID, "0100000000004001")).HTMLBody);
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
            IReader2 objReader = Open(8192, 3, strPath =>
            {
                byte[] btFile = File.ReadAllBytes(strPath);
                if (!p_bTruncate)
                {
                    BitConverter.GetBytes((ushort)0x1FFF).CopyTo(btFile, 6 * 8192 - 8);
                }
                File.WriteAllBytes(strPath, p_bTruncate ? btFile.Take(6 * 8192).ToArray() : btFile);
            });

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
            byte[] btTag = { 0x34, 0x52, 0x78, 0x96 };
            short iOffset, iFlags, iSize;

            PrinoVex.Recovery.Edb.EdbTable.ScanPageTag(ref btTag, out iOffset, out iFlags, out iSize, 8192);
            Assert.Equal(new[] { 0x1678, 4, 0x1234 }, new[] { (int)iOffset, iFlags, iSize });

            PrinoVex.Recovery.Edb.EdbTable.ScanPageTag(ref btTag, out iOffset, out iFlags, out iSize, 32768);
            Assert.Equal(new[] { 0x1678, 0, 0x5234 }, new[] { (int)iOffset, iFlags, iSize });
            ushort iEntryStart = 0x8005;
            Assert.Equal(4, PrinoVex.Recovery.Edb.EdbTable.GetPageTagFlag(ref iEntryStart));
        }
}
}
