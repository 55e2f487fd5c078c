/*
 * Builds a small mail database page by page in memory and writes it to disk. In the 2003 layout it
 * also writes a .stm side file. Write turns the mailbox, the folders and the sample items into
 * records through AddRow, which packs fixed, variable and tagged columns and moves large tagged
 * values into each table's long value list. It then adds one catalog row per table, column and
 * long value tree, and lays every row list out as a page tree with WriteTree, Entry and Page.
 * Finally it writes two header copies followed by the pages. These helpers share static state that
 * each Write resets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// Writes a small Exchange database in the ESE layout the engine parses (and libesedb reads):
    /// file header and shadow header (revision, page size), the catalog MSysObjects at page 4, a page
    /// tree per table (leaves of at most a few records under a branch root, common key prefixes in
    /// the leaves), long values in a long value tree per table. 32 KiB pages give the Exchange 2010
    /// family (revision 17, 80-byte page headers, Folders-101 / MsgHeader-101 / Body-101 /
    /// Attachment-101), 4 or 8 KiB pages the 2007 family (revision 12, 40-byte page headers, Folders,
    /// a view table per folder such as 1-31, Msg, 1-23); the 2003 layout (4 KiB pages, revision 9)
    /// keeps the MIME of plain mails (F6659) and attachment data (F3701) in the .stm file beside it
    /// (4 KiB pages, page n at (n + 1) * 4096; a run list: size, then first page and page count).
    /// One mailbox "Alice Smith" with Inbox (and its subfolder Projects), Tasks, Notes, Journal,
    /// Calendar and Contacts and their items (Items), and an empty Deleted Items.
    /// </summary>
    public static class EdbSampleWriter
    {
        /// <summary>
        /// The large-page table names come from this id. The hex after its first four characters,
        /// 000000000065, is 101, which gives names such as Folders-101.
        /// </summary>
        public const string MAILBOX_ID = "0100000000000065";

        /// <summary>
        /// A sample item: its folder, message class, subject, sender, recipients, bodies and attachment.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Fields left null are left out of the record. Html and Rtf end up in tagged columns
            /// as bytes.
            /// </summary>
            public string Id, Folder, Class, Subject, From, Body, Html, AttachmentName, AttachmentText;
            public byte[] Rtf;
            public string[] To = new string[0], Cc = new string[0];
            /// <summary>
            /// Write copies these entries into the message row after the standard fields, so a key
            /// it also sets there, such as T39 in Budget meeting, is replaced. The view row keeps
            /// the standard value.
            /// </summary>
            public Dictionary<string, object> Props = new Dictionary<string, object>();
        }

        /// <summary>
        /// Each id is both the row key in Folders and, in the 2007 layout, the source of the
        /// folder's view table name: 0100000000000031 gives 1-31.
        /// </summary>
        public static readonly string[][] Folders =
        {
            // id, parent, name, container class
            new[] { "0100000000000031", MAILBOX_ID, "Inbox", "IPF.Note" },
            new[] { "0100000000000032", "0100000000000031", "Projects", "IPF.Note" },
            new[] { "0100000000000033", MAILBOX_ID, "Tasks", "IPF.Task" },
            new[] { "0100000000000034", MAILBOX_ID, "Notes", "IPF.StickyNote" },
            new[] { "0100000000000035", MAILBOX_ID, "Journal", "IPF.Journal" },
            new[] { "0100000000000036", MAILBOX_ID, "Calendar", "IPF.Appointment" },
            new[] { "0100000000000037", MAILBOX_ID, "Contacts", "IPF.Contact" },
            new[] { "0100000000000038", MAILBOX_ID, "Deleted Items", "IPF.Note" },
        };

        // MS-OXRTFCP example: "{\rtf1\ansi\ansicpg1252\pard hello world}\r\n" compressed
        private static readonly byte[] RTF = ("2d 00 00 00 2b 00 00 00 4c 5a 46 75 f1 c5 c7 a7 03 00 0a 00 72 63 70 67 31 32 35 42 32 0a f3 20 "
            + "68 65 6c 09 00 20 62 77 05 b0 6c 64 7d 0a 80 0f a0").Split(' ').Select(s => Convert.ToByte(s, 16)).ToArray();

        /// <summary>
        /// Kept in UTC so ToFileTimeUtc gives the same values on any machine. Item times are
        /// offsets from these two.
        /// </summary>
        public static readonly DateTime SENT = new DateTime(2010, 5, 4, 10, 30, 0, DateTimeKind.Utc), START = new DateTime(2010, 5, 10, 9, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Items are written in this order, followed by any extra mails. Attachment ids follow the
        /// same order, so the first item with an attachment gets 0100000000005001.
        /// </summary>
        public static readonly Item[] Items =
        {
            new Item { Id = "0100000000001001", Folder = "0100000000000031", Class = "IPM.Note", Subject = "Quarterly report", From = "carol@example.com",
                To = new[] { "Ann Lee", "ann@example.org" }, Cc = new[] { "", "bob@example.org" }, Body = "Please find the report attached.",
                AttachmentName = "report.txt", AttachmentText = "Revenue: 42\r\n" + new string('#', 1500) },
            new Item { Id = "0100000000001002", Folder = "0100000000000031", Class = "IPM.Note", Subject = "Team lunch", From = "dave@example.com",
                To = new[] { "Alice Smith", "alice@example.com" }, Html = "<html><body><p>Lunch at noon?</p>" + new string(' ', 1200) + "</body></html>" },
            new Item { Id = "0100000000001003", Folder = "0100000000000031", Class = "IPM.Note", Subject = "RTF memo", From = "erin@example.com",
                To = new[] { "Alice Smith", "alice@example.com" }, Rtf = RTF },
            new Item { Id = "0100000000001004", Folder = "0100000000000032", Class = "IPM.Note", Subject = "Project kickoff", From = "frank@example.com",
                To = new[] { "Alice Smith", "alice@example.com" }, Body = "Kickoff on Monday." },
            new Item { Id = "0100000000002001", Folder = "0100000000000033", Class = "IPM.Task", Subject = "Write the summary", Body = "Two pages at most." },
            new Item { Id = "0100000000002002", Folder = "0100000000000033", Class = "IPM.Task", Subject = "Book the room", Body = "Room 4 on Friday.", AttachmentName = "room.txt", AttachmentText = "Room 4, first floor." },
            new Item { Id = "0100000000003001", Folder = "0100000000000034", Class = "IPM.StickyNote", Subject = "Parking: level 3", Body = "Parking: level 3, row B, by the café." },
            new Item { Id = "0100000000003002", Folder = "0100000000000034", Class = "IPM.StickyNote", Subject = "Wi-Fi code", Html = "Wi-Fi code 1234, café.", AttachmentName = "wifi.txt", AttachmentText = "SSID: office" },
            new Item { Id = "0100000000004001", Folder = "0100000000000035", Class = "IPM.Activity", Subject = "Call with Bob", Body = "Talked about the budget." },
            new Item { Id = "0100000000005001", Folder = "0100000000000036", Class = "IPM.Appointment", Subject = "Weekly review", Body = "Status of each project.",
                Props = { { "T820d", START.ToFileTimeUtc() }, { "T820e", START.AddHours(1).ToFileTimeUtc() }, { "L8213", 60 }, { "S8208", "Room 4" }, { "L8231", 2 },
                    // weekly on Mondays, no end: versions, frequency, pattern type, calendar, first date, period, sliding, days, end type, count
                    { "N8216", new[] { 0x3004, 0x3004, 0x200B, 1, 0 }.SelectMany(i => BitConverter.GetBytes((short)i)).Concat(new[] { 0, 1, 0, 2, 0x2023, 10 }.SelectMany(BitConverter.GetBytes)).ToArray() } } },
            new Item { Id = "0100000000005002", Folder = "0100000000000036", Class = "IPM.Appointment", Subject = "Budget meeting",
                Props = { { "T39", SENT.AddYears(1).ToFileTimeUtc() }, { "T820d", START.AddYears(1).ToFileTimeUtc() }, { "T820e", START.AddYears(1).AddHours(2).ToFileTimeUtc() }, { "S8208", "Room 7" },
                    // yearly on the second Tuesday of the month the range starts in: ..., pattern type 3 (nth weekday), ..., interval 12, sliding, days (Tuesday), nth, end type, count
                    { "L8231", 4 }, { "T8235", START.AddYears(1).ToFileTimeUtc() },
                    { "N8216", new[] { 0x3004, 0x3004, 0x200D, 3, 0 }.SelectMany(i => BitConverter.GetBytes((short)i)).Concat(new[] { 0, 12, 0, 4, 2, 0x2023, 10 }.SelectMany(BitConverter.GetBytes)).ToArray() } } },
            new Item { Id = "0100000000006001", Folder = "0100000000000037", Class = "IPM.Contact", Subject = "Ann Lee", AttachmentName = "card.txt", AttachmentText = "Ann Lee, Example Ltd",
                Props = { { "S3a06", "Ann" }, { "S3a11", "Lee" }, { "S3001", "Ann Lee" }, { "S8005", "Lee, Ann" }, { "S3a16", "Example Ltd" }, { "S3a08", "+1 555 0100" }, { "S3a1c", "+1 555 0199" } } },
            new Item { Id = "0100000000006002", Folder = "0100000000000037", Class = "IPM.DistList", Subject = "Project team",
                Props = { { "S8053", "Project team" }, { "N8054", OneOff("Ann Lee", "ann@example.org").Concat(OneOff("Bob", "bob@example.org")).ToArray() } } },
        };

        /// <summary>
        /// Does nothing unless EDB_SAMPLE is set. Otherwise it uses 32 KiB pages, the non-2003
        /// layout, no extra mails and at most 3 records per leaf unless the variables say
        /// otherwise. A value that is not a number makes int.Parse throw.
        /// </summary>
        [Fact]
        public static void WriteSampleFileToEnvPath()
        {
            // EDB_SAMPLE=/tmp/sample.edb [EDB_SAMPLE_PAGE_SIZE=32768|8192|4096] [EDB_SAMPLE_2003=1] [EDB_SAMPLE_EXTRA_MAILS=n]: writes a sample file there
            string strPath = Environment.GetEnvironmentVariable("EDB_SAMPLE");
            if (!string.IsNullOrEmpty(strPath))
            {
                Write(strPath, int.Parse(Environment.GetEnvironmentVariable("EDB_SAMPLE_PAGE_SIZE") ?? "32768"), 3, Environment.GetEnvironmentVariable("EDB_SAMPLE_2003") == "1",
                    int.Parse(Environment.GetEnvironmentVariable("EDB_SAMPLE_EXTRA_MAILS") ?? "0"));
            }
        }

        /// <summary>
        /// The id range sets the column's kind: below 128 fixed, 128 to 255 variable, 256 and up
        /// tagged. Size is the fixed width for types 1, 4, 5 and 9 and 0 for every other type.
        /// </summary>
        private class Column
        {
            public int Id, Type, CodePage;
            public string Name;
            public int Size { get { return Type == 1 ? 1 : Type == 4 ? 4 : Type == 5 ? 8 : Type == 9 ? 8 : 0; } }
        }

        /// <summary>
        /// Rows and long values are stored as key/data pairs and stay unsorted until WriteTree.
        /// Root is both the first page and the object id; LvRoot stays 0 until the catalog pass
        /// finds long values.
        /// </summary>
        private class Table
        {
            public string Name;
            public int Root, LvRoot;
            public List<Column> Columns = new List<Column>();
            public List<KeyValuePair<byte[], byte[]>> Rows = new List<KeyValuePair<byte[], byte[]>>();
            public List<KeyValuePair<byte[], byte[]>> LongValues = new List<KeyValuePair<byte[], byte[]>>();
        }

        /// <summary>
        /// Shared by all helpers during one Write: the page size, the header size (80 from 16 KiB
        /// up, else 40), the most records per leaf, and the page list indexed by page number.
        /// </summary>
        private static int s_iPageSize, s_iHeaderSize, s_iMaxRows;
        private static List<byte[]> s_lstPages;

        /// <param name="p_iExtraMails">mails "Status 1".."Status n" added to Projects</param>
        public static void Write(string p_strPath, int p_iPageSize, int p_iMaxRowsPerLeaf = 3, bool p_b2003 = false, int p_iExtraMails = 0)
        {
            var objStm = new MemoryStream();
            // The .stm image starts with two empty 4 KiB pages, so the first run Stm appends
            // begins at page 1, offset 8192.
            objStm.SetLength(2 * 4096);
            s_iPageSize = p_iPageSize;
            s_iHeaderSize = p_iPageSize >= 16384 ? 80 : 40;
            s_iMaxRows = p_iMaxRowsPerLeaf;
            // Slot 0 is never written because the header copies take its place in the file. Slots
            // 1 to 3 become empty pages and 4 holds the catalog root, so the first Alloc returns
            // 5.
            s_lstPages = new List<byte[]> { null, null, null, null, null };
            bool bLarge = p_iPageSize >= 16384;
            string strSuffix = "-" + Convert.ToUInt64(MAILBOX_ID.Substring(4), 16);
            var lstTables = new List<Table>();
            // Each spec is name:id:type with an optional code page. Roots are allocated in
            // creation order: with large pages Mailbox gets 5, Folders 6, MsgHeader-101 7,
            // Body-101 8 and Attachment-101 9. With small pages the eight view tables take 7 to
            // 14, Msg 15 and 1-23 16.
            Func<string, string, Table> objNewTable = (strName, strColumns) =>
            {
                Table objTable = new Table { Name = strName, Root = Alloc() };
                foreach (string strColumn in strColumns.Split(' '))
                {
                    string[] arrParts = strColumn.Split(':');
                    objTable.Columns.Add(new Column { Name = arrParts[0], Id = int.Parse(arrParts[1]), Type = int.Parse(arrParts[2]), CodePage = arrParts.Length > 3 ? int.Parse(arrParts[3]) : 0 });
                }
                lstTables.Add(objTable);
                return objTable;
            };

            Table objMailbox = objNewTable("Mailbox", "Q6764:1:9 S3001:128:10:1200");
            AddRow(objMailbox, Hex(MAILBOX_ID), new Dictionary<string, object> { { "Q6764", Hex(MAILBOX_ID) }, { "S3001", "Alice Smith" } });

            // Folder rows are keyed by their 8-byte folder id. L3601 is set to 1 for every folder.
            Table objFolders = objNewTable(bLarge ? "Folders" + strSuffix : "Folders", "Q6748:1:9 Q6749:2:9 Q6764:3:9 L3601:4:4 S3001:128:10:1200 S3613:129:10:1252");
            foreach (string[] arrFolder in Folders)
            {
                AddRow(objFolders, Hex(arrFolder[0]), new Dictionary<string, object> { { "Q6748", Hex(arrFolder[0]) }, { "Q6749", Hex(arrFolder[1]) },
                    { "Q6764", Hex(MAILBOX_ID) }, { "L3601", 1 }, { "S3001", arrFolder[2] }, { "S3613", arrFolder[3] } });
            }

            // The column list shared by every view table: four fixed and four variable columns.
            const string VIEW = "Q6748:1:9 T39:2:5 Be1b:3:1 Le08:4:4 N67b0:128:9 S1a:129:10:1252 Se1d:130:10:1200 S42:131:10:1200";
            var dicViews = new Dictionary<string, Table>();
            foreach (string[] arrFolder in Folders)
            {
                // Small pages give one view per folder, 1-31 to 1-38, while large pages give one
                // shared table. The map is keyed by both view name and folder id, so each item
                // finds its view through its folder.
                string strView = bLarge ? "MsgHeader" + strSuffix : "1-" + Convert.ToUInt64(arrFolder[0].Substring(4), 16).ToString("X");
                if (!dicViews.ContainsKey(strView))
                {
                    dicViews[strView] = objNewTable(strView, VIEW);
                }
                dicViews[arrFolder[0]] = dicViews[strView];
            }
            Table objMessages = objNewTable(bLarge ? "Body" + strSuffix : "Msg", "Q6748:1:9 T39:2:5 L3fde:3:4 Le08:4:4 N67b0:128:9 S1a:129:10:1252 S70:130:10:1200 "
                + "Se1d:131:10:1200 S42:132:10:1200 S1000:256:12:1200 N1013:257:11 N1009:258:11 N67b4:259:11 N67b6:260:11 N67b3:261:11 F6659:262:11 T820d:263:5 "
                + "T820e:264:5 L8213:265:4 S8208:266:10:1200 N8216:267:11 L8231:268:4 S3a06:269:10:1200 S3a11:270:10:1200 S3001:271:10:1200 S8005:272:10:1200 "
                + "S3a16:273:10:1200 S3a08:274:10:1200 S3a1c:275:10:1200 S8053:276:10:1200 N8054:277:11 T8235:278:5");
            Table objAttachments = objNewTable(bLarge ? "Attachment" + strSuffix : "1-23", (bLarge ? "Q674a:1:9" : "Q3f88:1:9") + " Le08:2:4 "
                + (bLarge ? "S3001" : "S3707") + ":128:10:1200 S3703:129:10:1252 N3701:256:11 F3701:257:11");

            int iAttachment = 0;
            // Extra mails Status 1 to n go to Projects, with ids 0100000000007001 upward.
            foreach (Item objItem in Items.Concat(Enumerable.Range(1, p_iExtraMails).Select(i => new Item { Id = "01000000000070" + i.ToString("X2"),
                Folder = "0100000000000032", Class = "IPM.Note", Subject = "Status " + i, From = "gina@example.com", To = new[] { "Alice Smith", "alice@example.com" }, Body = "Status " + i })))
            {
                // These fields appear in both the folder's view row and the message row. Be1b is
                // true only for items with an attachment, and a missing sender falls back to the
                // mailbox owner's name.
                var dicView = new Dictionary<string, object> { { "Q6748", Hex(objItem.Folder) }, { "T39", SENT.ToFileTimeUtc() }, { "Be1b", objItem.AttachmentName != null },
                    { "Le08", 1000 }, { "N67b0", Hex(objItem.Id) }, { "S1a", objItem.Class }, { "Se1d", objItem.Subject }, { "S42", objItem.From ?? "Alice Smith" } };
                AddRow(dicViews[objItem.Folder], Hex(objItem.Id), dicView);
                // Html is stored as UTF-8 bytes. Entries left null here produce no column value.
                var dicMessage = new Dictionary<string, object>(dicView) { { "L3fde", 65001 }, { "S70", objItem.Subject }, { "S1000", objItem.Body },
                    { "N1013", objItem.Html == null ? null : Encoding.UTF8.GetBytes(objItem.Html) }, { "N1009", objItem.Rtf } };
                dicMessage.Remove("Be1b");
                foreach (var objProp in objItem.Props)
                {
                    dicMessage[objProp.Key] = objProp.Value;
                }
                // 2003 only, for mails that have a sender and a plain body but no attachment; in
                // the list above that is Project kickoff plus the extra mails. The body column is
                // cleared and a plain-text MIME message built from the first To name and address
                // goes into the .stm file, with F6659 holding its run list.
                if (p_b2003 && objItem.From != null && objItem.Body != null && objItem.AttachmentName == null)
                {
                    dicMessage["S1000"] = null;
                    dicMessage["F6659"] = Stm(objStm, Encoding.ASCII.GetBytes("From: " + objItem.From + "\r\nTo: " + objItem.To[0] + " <" + objItem.To[1] + ">\r\nSubject: "
                        + objItem.Subject + "\r\nMIME-Version: 1.0\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\n" + objItem.Body + "\r\n"));
                }
                // Items without a sender get neither blob. The sender blob is four zero bytes
                // followed by the address twice, each copy with a one-byte length.
                if (objItem.From != null)
                {
                    dicMessage["N67b4"] = Recipients(objItem.To, objItem.Cc);
                    dicMessage["N67b6"] = new byte[4].Concat(Counted(Encoding.ASCII.GetBytes(objItem.From))).Concat(Counted(Encoding.ASCII.GetBytes(objItem.From))).ToArray();
                }
                if (objItem.AttachmentName != null)
                {
                    // Attachment ids count up in item order: 0100000000005001, then 02, and so on.
                    // The message refers to its attachment by that 8-byte id followed by four zero
                    // bytes.
                    byte[] btId = Hex("01000000000050" + (++iAttachment).ToString("X2"));
                    dicMessage["N67b3"] = btId.Concat(new byte[4]).ToArray();
                    byte[] btData = Encoding.ASCII.GetBytes(objItem.AttachmentText);
                    // The 2003 layout stores the data in .stm and puts its run list in F3701.
                    // Otherwise N3701 holds the bytes, which AddRow moves to the long value tree
                    // when they pass 1000 bytes, as report.txt does at 1513.
                    AddRow(objAttachments, btId, new Dictionary<string, object> { { bLarge ? "Q674a" : "Q3f88", btId }, { "Le08", btData.Length },
                        { bLarge ? "S3001" : "S3707", objItem.AttachmentName }, { "S3703", Path.GetExtension(objItem.AttachmentName) }, { p_b2003 ? "F3701" : "N3701", p_b2003 ? Stm(objStm, btData) : btData } });
                }
                AddRow(objMessages, Hex(objItem.Id), dicMessage);
            }

            // the catalog: per table its definition, its columns and its long value tree
            Table objCatalog = new Table { Name = "MSysObjects", Root = 4 };
            foreach (Table objTable in lstTables)
            {
                // A table's object id is its root page. Fixed columns get record offsets counting
                // from 4, the layout AddRow writes, and worked for Folders that is 4, 12, 20 and
                // 28. Variable and tagged columns get offset 0.
                int iObjectId = objTable.Root;
                AddCatalogRow(objCatalog, iObjectId, 1, iObjectId, objTable.Root, 1, 0, 1, 0, objTable.Name);
                int iOffset = 4;
                foreach (Column objColumn in objTable.Columns)
                {
                    // Space is the fixed width, 255 for variable columns and 0 for tagged ones.
                    // The flag values 1, 0 and 2 follow the same three kinds.
                    AddCatalogRow(objCatalog, iObjectId, 2, objColumn.Id, objColumn.Type, objColumn.Id < 128 ? objColumn.Size : objColumn.Id < 256 ? 255 : 0,
                        objColumn.Id < 128 ? 1 : objColumn.Id < 256 ? 0 : 2, objColumn.CodePage, (short)(objColumn.Id < 128 ? iOffset : 0), objColumn.Name);
                    iOffset += objColumn.Id < 128 ? objColumn.Size : 0;
                }
                if (objTable.LongValues.Count > 0)
                {
                    // Long values exist only once all rows are added, so their roots are allocated
                    // here, after every table root.
                    objTable.LvRoot = Alloc();
                    AddCatalogRow(objCatalog, iObjectId, 4, objTable.LvRoot, objTable.LvRoot, 1, 0, 1, 0, "LV");
                }
            }
            // The catalog rows are complete before any tree is laid out. WriteTree allocates the
            // leaf pages it needs as it goes, and no catalog row refers to them.
            foreach (Table objTable in lstTables)
            {
                WriteTree(objTable.Root, objTable.Root, objTable.Rows, 0);
                if (objTable.LvRoot != 0)
                {
                    WriteTree(objTable.LvRoot, objTable.LvRoot, objTable.LongValues, 0x80);
                }
            }
            // The catalog is written to page 4 under object id 2, after every other tree. Once the
            // file reaches past page 24, a second copy goes to the reserved page 24 under object
            // id 3.
            WriteTree(4, 2, objCatalog.Rows, 0);
            if (s_lstPages.Count > 24)
            {
                WriteTree(24, 3, objCatalog.Rows, 0);
            }
            for (int iPage = 1; iPage <= 3; iPage++)
            {
                // Pages 1 to 3 each hold only an empty tag 0, with object id 1 and flags 0x2008.
                s_lstPages[iPage] = Page(iPage, 1, 0x2008, new byte[0], new List<byte[]>(), new List<int>(), 0, 0);
            }

            if (p_b2003)
            {
                // The .stm file is written next to the database, with the same name and the .stm
                // extension.
                File.WriteAllBytes(Path.ChangeExtension(p_strPath, ".stm"), objStm.ToArray());
            }
            using (FileStream objFile = File.Create(p_strPath))
            {
                // Large pages take precedence: they get revision 17 even when the 2003 flag is
                // set. Otherwise the 2003 flag gives 9 and everything else 12.
                byte[] btHeader = FileHeader(bLarge ? 17 : p_b2003 ? 9 : 12);
                objFile.Write(btHeader, 0, btHeader.Length);
                // The second copy is the shadow header. With two page-sized headers, page n starts
                // at (n + 1) times the page size.
                objFile.Write(btHeader, 0, btHeader.Length);
                for (int iPage = 1; iPage < s_lstPages.Count; iPage++)
                {
                    // Every slot from 1 to the end must have been filled by this point, including
                    // any page Alloc skipped.
                    objFile.Write(s_lstPages[iPage], 0, s_iPageSize);
                }
            }
        }

        /// <summary>
        /// Appends the data to the .stm pages and returns its run list (one run).
        /// </summary>
        private static byte[] Stm(MemoryStream p_objStm, byte[] p_btData)
        {
            // Worked: at the initial 8192 bytes iFirst is 1. Writing 100 bytes rounds the stream
            // up to 12288, so the run list is 100, 1, 1. Because the length is rounded up after
            // each append, every run starts on a fresh page.
            int iFirst = (int)(p_objStm.Length / 4096) - 1;
            p_objStm.Position = p_objStm.Length;
            p_objStm.Write(p_btData, 0, p_btData.Length);
            p_objStm.SetLength((p_objStm.Length + 4095) / 4096 * 4096);
            return new[] { p_btData.Length, iFirst, (int)(p_objStm.Length / 4096) - 1 - iFirst }.SelectMany(BitConverter.GetBytes).ToArray();
        }

        /// <summary>
        /// A one-off entry id: flags, provider id, version, flags (UTF-16), name, address type, address.
        /// </summary>
        private static byte[] OneOff(string p_strName, string p_strAddress)
        {
            // The name, the text SMTP and the address are each ended by a null character and
            // stored in UTF-16LE.
            return new byte[4].Concat(Hex("812B1FA4BEA310199D6E00DD010F5402")).Concat(new byte[] { 0, 0, 0x90, 0x81 })
                .Concat(Encoding.Unicode.GetBytes(p_strName + "\0SMTP\0" + p_strAddress + "\0")).ToArray();
        }

        private static int Alloc()
        {
            s_lstPages.Add(null);
            // When this call makes the list 25 long, the new index would be 24. That slot is kept
            // free and the call returns 25 instead.
            if (s_lstPages.Count == 25)
            {
                s_lstPages.Add(null); // page 24: the backup catalog, which libesedb reads in a file that long
            }
            return s_lstPages.Count - 1;
        }

        public static byte[] Hex(string p_strHex)
        {
            // Two hex digits make each byte, read left to right. A trailing odd digit is dropped.
            return Enumerable.Range(0, p_strHex.Length / 2).Select(i => Convert.ToByte(p_strHex.Substring(2 * i, 2), 16)).ToArray();
        }

        private static byte[] Counted(byte[] p_btData)
        {
            // The length is a single byte, so only data up to 255 bytes long is counted correctly.
            return new[] { (byte)p_btData.Length }.Concat(p_btData).ToArray();
        }

        /// <summary>
        /// The recipients blob as EdbRecipient reads it: count, then type (1 To, 2 CC), name, address.
        /// </summary>
        private static byte[] Recipients(string[] p_arrTo, string[] p_arrCc)
        {
            // The arrays hold name and address pairs, so the count is half their combined length.
            // Worked for Quarterly report: two To and two Cc entries give 2 recipients, a type 1
            // entry and then a type 2 entry with an empty name.
            var lstBlob = new List<byte>(BitConverter.GetBytes((ushort)((p_arrTo.Length + p_arrCc.Length) / 2)));
            for (int i = 0; i < p_arrTo.Length + p_arrCc.Length; i += 2)
            {
                string[] arrList = i < p_arrTo.Length ? p_arrTo : p_arrCc;
                int j = i < p_arrTo.Length ? i : i - p_arrTo.Length;
                lstBlob.Add((byte)(i < p_arrTo.Length ? 1 : 2));
                // Names and addresses are UTF-8 encoded, each with a one-byte length.
                lstBlob.AddRange(Counted(Encoding.UTF8.GetBytes(arrList[j])));
                lstBlob.AddRange(Counted(Encoding.UTF8.GetBytes(arrList[j + 1])));
            }
            return lstBlob.ToArray();
        }

        /// <summary>
        /// Builds a catalog record with ten fixed columns and one variable name column. Its header
        /// is 10, 128, 39, where 39 is the 4-byte header plus 33 bytes of fixed values
        /// (4+2+4+4+4+4+4+1+2+4) plus 2 null-bit bytes. In the key, object id 5 becomes 80 00 00 05
        /// after the sign flip, so unsigned byte order matches numeric order and rows sort by
        /// table, then type, then id.
        /// </summary>
        private static void AddCatalogRow(Table p_objCatalog, int p_iObjectId, short p_iType, int p_iId, int p_iTypeOrPage, int p_iSpace, int p_iFlags, int p_iPagesOrCodePage, short p_iRecordOffset, string p_strName)
        {
            // normalized key: 0x7F, then each value big-endian with its sign bit flipped
            byte[] btKey = new byte[] { 0x7F }.Concat(BigEndian(p_iObjectId ^ int.MinValue)).Concat(new byte[] { 0x7F })
                .Concat(BigEndian((short)(p_iType ^ short.MinValue))).Concat(new byte[] { 0x7F }).Concat(BigEndian(p_iId ^ int.MinValue)).ToArray();
            var objRecord = new MemoryStream();
            var objWriter = new BinaryWriter(objRecord);
            objWriter.Write((byte)10);
            objWriter.Write((byte)128);
            objWriter.Write((ushort)39);
            objWriter.Write(p_iObjectId); objWriter.Write(p_iType); objWriter.Write(p_iId); objWriter.Write(p_iTypeOrPage); objWriter.Write(p_iSpace);
            objWriter.Write(p_iFlags); objWriter.Write(p_iPagesOrCodePage); objWriter.Write((byte)0); objWriter.Write(p_iRecordOffset); objWriter.Write(0);
            // The two null-bit bytes for the ten fixed columns, all clear because every fixed
            // value is present.
            objWriter.Write((ushort)0);
            // The single variable column's end offset is the name length, followed by the name in
            // ASCII.
            objWriter.Write((ushort)p_strName.Length);
            objWriter.Write(Encoding.ASCII.GetBytes(p_strName));
            p_objCatalog.Rows.Add(new KeyValuePair<byte[], byte[]>(btKey, objRecord.ToArray()));
        }

        private static byte[] BigEndian(int p_iValue)
        {
            // Reversing the little-endian bytes gives the big-endian order that byte-wise key
            // comparison needs.
            return Enumerable.Reverse(BitConverter.GetBytes(p_iValue)).ToArray();
        }

        private static byte[] BigEndian(short p_iValue)
        {
            return Enumerable.Reverse(BitConverter.GetBytes(p_iValue)).ToArray();
        }

        /// <summary>
        /// A record: header (last fixed id, last variable id, offset of the variable sizes), fixed
        /// columns and their null bits, variable end offsets (0x8000 = empty) and data, tagged columns
        /// (id, offset; 0x4000 = a flag byte comes first, always so on 32 KiB pages); values over
        /// 1000 bytes go to the long value tree (flag 0x04, the long value id in the record).
        /// </summary>
        private static void AddRow(Table p_objTable, byte[] p_btKey, Dictionary<string, object> p_dicValues)
        {
            bool bLarge = s_iPageSize >= 16384;
            // Fixed ids must run 1, 2, 3 and variable ids 128, 129 in list order. The null bits
            // are indexed by id - 1, and the header stores 127 + count as the last variable id.
            List<Column> lstFixed = p_objTable.Columns.Where(c => c.Id < 128).ToList();
            List<Column> lstVariable = p_objTable.Columns.Where(c => c.Id >= 128 && c.Id < 256).ToList();
            var objRecord = new MemoryStream();
            var objWriter = new BinaryWriter(objRecord);
            objWriter.Write((byte)lstFixed.Count);
            objWriter.Write((byte)(127 + lstVariable.Count));
            // Worked for Folders: 4 header bytes + 28 bytes of fixed values (three of 8 bytes, one
            // of 4) + 1 null-bit byte = 33.
            objWriter.Write((ushort)(4 + lstFixed.Sum(c => c.Size) + (lstFixed.Count + 7) / 8));
            byte[] btNullBits = new byte[(lstFixed.Count + 7) / 8];
            foreach (Column objColumn in lstFixed)
            {
                byte[] btValue = Value(objColumn, p_dicValues);
                if (btValue == null)
                {
                    // A missing fixed value sets its null bit and still takes its full width as
                    // zeros, so the offsets of later columns stay put.
                    btNullBits[(objColumn.Id - 1) / 8] |= (byte)(1 << ((objColumn.Id - 1) % 8));
                }
                objWriter.Write(btValue ?? new byte[objColumn.Size]);
            }
            objWriter.Write(btNullBits);
            var objVariableData = new MemoryStream();
            foreach (Column objColumn in lstVariable)
            {
                byte[] btValue = Value(objColumn, p_dicValues);
                objVariableData.Write(btValue ?? new byte[0], 0, btValue == null ? 0 : btValue.Length);
                // Each entry is the running end offset, with 0x8000 set when the value is missing.
                // Worked: 10 bytes, then a missing value, then 6 bytes give 10, 0x800A and 16.
                objWriter.Write((ushort)(objVariableData.Length | (btValue == null ? 0x8000 : 0)));
            }
            objWriter.Write(objVariableData.ToArray());
            var lstTagged = new List<Tuple<int, byte[], bool>>();
            foreach (Column objColumn in p_objTable.Columns.Where(c => c.Id >= 256))
            {
                byte[] btValue = Value(objColumn, p_dicValues);
                // A missing tagged value is left out entirely instead of being marked.
                if (btValue == null)
                {
                    continue;
                }
                byte btFlags = 0;
                if (btValue.Length > 1000)
                {
                    // The id comes from the list count, which also counts segment entries. A first
                    // long value of 1500 bytes takes id 1 and three entries (the header plus
                    // segments at 0 and 1024), so the next id is 4.
                    int iLongValueId = p_objTable.LongValues.Count + 1;
                    byte[] btId = BigEndian(iLongValueId);
                    // The header entry, keyed by the big-endian id, holds two ints: 1 and the
                    // total length. Each segment is keyed by the id plus its big-endian start
                    // offset and holds up to 1024 bytes.
                    p_objTable.LongValues.Add(new KeyValuePair<byte[], byte[]>(btId, BitConverter.GetBytes(1).Concat(BitConverter.GetBytes(btValue.Length)).ToArray()));
                    for (int iSegment = 0; iSegment < btValue.Length; iSegment += 1024)
                    {
                        p_objTable.LongValues.Add(new KeyValuePair<byte[], byte[]>(btId.Concat(BigEndian(iSegment)).ToArray(), btValue.Skip(iSegment).Take(1024).ToArray()));
                    }
                    // The record keeps only the 4-byte long value id, flagged 0x04.
                    btValue = BitConverter.GetBytes(iLongValueId);
                    btFlags = 0x04;
                }
                // On large pages every tagged value gets a leading flag byte, 0 when it is plain.
                // On small pages only long value references get one, and Item3 marks them for the
                // 0x4000 bit.
                lstTagged.Add(Tuple.Create(objColumn.Id, bLarge || btFlags != 0 ? new[] { btFlags }.Concat(btValue).ToArray() : btValue, !bLarge && btFlags != 0));
            }
            // Offsets count from the start of the tagged area, which opens with a 4-byte id and
            // offset pair per value. Worked: two values of 5 and 9 bytes sit at 8 and 13.
            int iTaggedOffset = 4 * lstTagged.Count;
            foreach (var objTagged in lstTagged)
            {
                objWriter.Write((ushort)objTagged.Item1);
                objWriter.Write((ushort)(iTaggedOffset | (objTagged.Item3 ? 0x4000 : 0)));
                iTaggedOffset += objTagged.Item2.Length;
            }
            foreach (var objTagged in lstTagged)
            {
                objWriter.Write(objTagged.Item2);
            }
            p_objTable.Rows.Add(new KeyValuePair<byte[], byte[]>(p_btKey, objRecord.ToArray()));
        }

        /// <summary>
        /// Type 1 gives one byte, 4 an int32, 5 an int64, and 10 or 12 text. Text is UTF-16LE for
        /// code page 1200 and ASCII otherwise, so non-ASCII characters become question marks. Any
        /// other type must already be a byte array. A missing key or a null value gives null.
        /// </summary>
        private static byte[] Value(Column p_objColumn, Dictionary<string, object> p_dicValues)
        {
            object objValue;
            if (!p_dicValues.TryGetValue(p_objColumn.Name, out objValue) || objValue == null)
            {
                return null;
            }
            switch (p_objColumn.Type)
            {
                case 1: return new[] { (byte)((bool)objValue ? 1 : 0) };
                case 4: return BitConverter.GetBytes(Convert.ToInt32(objValue));
                case 5: return BitConverter.GetBytes(Convert.ToInt64(objValue));
                case 10:
                case 12: return (p_objColumn.CodePage == 1200 ? Encoding.Unicode : Encoding.ASCII).GetBytes((string)objValue);
                default: return (byte[])objValue;
            }
        }

        /// <summary>
        /// Writes a page tree: one root leaf, or a branch root over leaves of at most s_iMaxRows records
        /// whose shared key prefix is the leaf's common key (tag 0).
        /// </summary>
        private static void WriteTree(int p_iRoot, int p_iObjectId, List<KeyValuePair<byte[], byte[]>> p_lstRows, int p_iFlags)
        {
            // Dashes fall at the same positions in every key's hex text, so comparing the text
            // compares byte by byte with uppercase digits in numeric order. A key that is a prefix
            // of another sorts first.
            var lstRows = p_lstRows.OrderBy(r => BitConverter.ToString(r.Key), StringComparer.Ordinal).ToList();
            // Tag 0 of a root page is 16 bytes: two ints of 1 and then 8 zero bytes.
            byte[] btRootHeader = BitConverter.GetBytes(1).Concat(BitConverter.GetBytes(1)).Concat(new byte[8]).ToArray();
            // Long value trees add 0x80 to the leaf flags.
            int iLeafFlags = 0x2802 | p_iFlags;
            // A small set stays on the root page, flagged as a leaf that is also the root (bit 1)
            // and with no common prefix. The budget counts 8 extra bytes per record and must stay
            // under half a page.
            if (lstRows.Count <= s_iMaxRows && lstRows.Sum(r => r.Key.Length + r.Value.Length + 8) < s_iPageSize / 2)
            {
                s_lstPages[p_iRoot] = Page(p_iRoot, p_iObjectId, iLeafFlags | 1, btRootHeader, lstRows.Select(r => Entry(r.Key, r.Value, 0)).ToList(), lstRows.Select(r => 0).ToList(), 0, 0);
                return;
            }
            var lstChunks = new List<List<KeyValuePair<byte[], byte[]>>>();
            foreach (var objRow in lstRows)
            {
                // A new leaf starts when there is none yet, when the current one holds s_iMaxRows
                // records, or when this row would push it past half a page. Worked: 7 rows with a
                // limit of 3 give leaves of 3, 3 and 1.
                if (lstChunks.Count == 0 || lstChunks.Last().Count == s_iMaxRows || lstChunks.Last().Sum(r => r.Key.Length + r.Value.Length + 8) + objRow.Key.Length + objRow.Value.Length > s_iPageSize / 2)
                {
                    lstChunks.Add(new List<KeyValuePair<byte[], byte[]>>());
                }
                lstChunks.Last().Add(objRow);
            }
            // All leaves are allocated together, so they take consecutive page numbers for the
            // previous and next links.
            int[] arrLeaves = lstChunks.Select(c => Alloc()).ToArray();
            var lstBranch = new List<byte[]>();
            for (int i = 0; i < lstChunks.Count; i++)
            {
                var lstChunk = lstChunks[i];
                // The prefix shrinks from the first key's length to what every key in the leaf
                // shares. A one-row leaf keeps its whole key as the prefix and an empty local key.
                int iCommon = lstChunk[0].Key.Length;
                foreach (var objRow in lstChunk)
                {
                    int j = 0;
                    while (j < iCommon && j < objRow.Key.Length && objRow.Key[j] == lstChunk[0].Key[j]) j++;
                    iCommon = j;
                }
                // Tag 0 holds the prefix and every entry drops it. When there is a prefix, tag
                // flag 4 marks the entries. Leaves link to their neighbours, with 0 at either end.
                s_lstPages[arrLeaves[i]] = Page(arrLeaves[i], p_iObjectId, iLeafFlags, lstChunk[0].Key.Take(iCommon).ToArray(),
                    lstChunk.Select(r => Entry(r.Key, r.Value, iCommon)).ToList(), lstChunk.Select(r => iCommon > 0 ? 4 : 0).ToList(),
                    i > 0 ? arrLeaves[i - 1] : 0, i + 1 < arrLeaves.Length ? arrLeaves[i + 1] : 0);
                // Each leaf gets one branch entry: its last key as the separator and its page
                // number as the data. The last leaf gets an empty key.
                lstBranch.Add(Entry(i + 1 < lstChunks.Count ? lstChunk.Last().Key : new byte[0], BitConverter.GetBytes(arrLeaves[i]), 0));
            }
            // The branch root uses flags 0x2805 and has no common prefix.
            s_lstPages[p_iRoot] = Page(p_iRoot, p_iObjectId, 0x2805, btRootHeader, lstBranch, lstBranch.Select(r => 0).ToList(), 0, 0);
        }

        /// <summary>
        /// A page entry: [common key size (tag flag 0x4)] local key size, local key, data; on 32 KiB
        /// pages the tag flags sit in the upper 3 bits of the first 16-bit value.
        /// </summary>
        private static byte[] Entry(byte[] p_btKey, byte[] p_btData, int p_iCommon)
        {
            var lstEntry = new List<byte>();
            // Worked: a 12-byte key with a 10-byte prefix gives the common size, the local size 2,
            // the last 2 key bytes and then the data. On large pages the common size is stored as
            // 0x800A; small pages keep it at 10 and Page adds the flag to the tag.
            int iTagFlags = s_iPageSize >= 16384 && p_iCommon > 0 ? 4 << 13 : 0;
            if (p_iCommon > 0)
            {
                lstEntry.AddRange(BitConverter.GetBytes((ushort)(p_iCommon | iTagFlags)));
            }
            lstEntry.AddRange(BitConverter.GetBytes((ushort)(p_btKey.Length - p_iCommon)));
            lstEntry.AddRange(p_btKey.Skip(p_iCommon));
            lstEntry.AddRange(p_btData);
            return lstEntry.ToArray();
        }

        /// <summary>
        /// A page: header (page number, previous/next page, FDP object id, free space, first free
        /// offset and tag, flags; 80 bytes on 32 KiB pages with the page number again at 64), the
        /// values after it and the tags (size, offset | flags on small pages) from the end backwards.
        /// </summary>
        private static byte[] Page(int p_iPageNo, int p_iObjectId, int p_iFlags, byte[] p_btTag0, List<byte[]> p_lstEntries, List<int> p_lstTagFlags, int p_iPrevious, int p_iNext)
        {
            // Values follow the header in order, starting with tag 0. Tag i sits 4 * (i + 1) bytes
            // from the end of the page and holds its size and its offset from the header end. On
            // small pages the entry's flag goes into the top three bits of that offset.
            byte[] btPage = new byte[s_iPageSize];
            var lstValues = new List<byte[]> { p_btTag0 };
            lstValues.AddRange(p_lstEntries);
            int iOffset = 0;
            for (int i = 0; i < lstValues.Count; i++)
            {
                int iTagFlags = i > 0 && s_iPageSize < 16384 ? p_lstTagFlags[i - 1] << 13 : 0;
                Array.Copy(lstValues[i], 0, btPage, s_iHeaderSize + iOffset, lstValues[i].Length);
                BitConverter.GetBytes((ushort)lstValues[i].Length).CopyTo(btPage, s_iPageSize - 4 * (i + 1));
                BitConverter.GetBytes((ushort)(iOffset | iTagFlags)).CopyTo(btPage, s_iPageSize - 4 * (i + 1) + 2);
                iOffset += lstValues[i].Length;
            }
            // The check covers the header, all the values and the 4 bytes of every tag.
            if (s_iHeaderSize + iOffset + 4 * lstValues.Count > s_iPageSize)
            {
                throw new InvalidOperationException("page " + p_iPageNo + " overflows");
            }
            BitConverter.GetBytes(p_iPageNo).CopyTo(btPage, 4);
            // Offset 8 holds a fixed 64-bit 1.
            BitConverter.GetBytes(1L).CopyTo(btPage, 8);
            BitConverter.GetBytes(p_iPrevious).CopyTo(btPage, 16);
            BitConverter.GetBytes(p_iNext).CopyTo(btPage, 20);
            BitConverter.GetBytes(p_iObjectId).CopyTo(btPage, 24);
            // Worked: a 4 KiB page with a 40-byte header, 100 bytes of values and three tags has
            // 4096 - 40 - 100 - 12 = 3944 bytes free.
            BitConverter.GetBytes((ushort)(s_iPageSize - s_iHeaderSize - iOffset - 4 * lstValues.Count)).CopyTo(btPage, 28);
            // The first free offset is the total of the value bytes, counted from the header end,
            // and offset 34 holds the number of tags.
            BitConverter.GetBytes((ushort)iOffset).CopyTo(btPage, 32);
            BitConverter.GetBytes((ushort)lstValues.Count).CopyTo(btPage, 34);
            BitConverter.GetBytes(p_iFlags).CopyTo(btPage, 36);
            if (s_iHeaderSize == 80)
            {
                BitConverter.GetBytes((long)p_iPageNo).CopyTo(btPage, 64);
            }
            return btPage;
        }

        /// <summary>
        /// The file header: checksum, signature EF CD AB 89, format version 0x620, clean shutdown,
        /// format revision at 232, page size at 236.
        /// </summary>
        private static byte[] FileHeader(int p_iRevision)
        {
            // The header is a full page of zeros apart from these fields. The format value and
            // revision are stored twice, at 8 and 232 and again at 340 and 344.
            byte[] btHeader = new byte[s_iPageSize];
            BitConverter.GetBytes(0x89ABCDEF).CopyTo(btHeader, 4);
            BitConverter.GetBytes(0x620).CopyTo(btHeader, 8);
            BitConverter.GetBytes(3).CopyTo(btHeader, 52);
            BitConverter.GetBytes(p_iRevision).CopyTo(btHeader, 232);
            BitConverter.GetBytes(s_iPageSize).CopyTo(btHeader, 236);
            BitConverter.GetBytes(0x620).CopyTo(btHeader, 340);
            BitConverter.GetBytes(p_iRevision).CopyTo(btHeader, 344);
            uint iChecksum = 0;
            // The checksum is the XOR of every 32-bit word from offset 8 to byte 667, stored at 0
            // once all the fields are set. A field written after this loop would fall outside it.
            for (int i = 8; i < 668; i += 4)
            {
                iChecksum ^= BitConverter.ToUInt32(btHeader, i);
            }
            BitConverter.GetBytes(iChecksum).CopyTo(btHeader, 0);
            return btHeader;
        }
    }
}
