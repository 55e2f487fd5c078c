using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using EdbEngine;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// A table of the ESE database: walks its page tree from the root page, decodes its records
    /// (fixed, variable and tagged columns, long values from the table's long value tree) into
    /// column name -> value lists and hands them to the item classes by the table's name:
    /// MSysObjects (the catalog) fills m_hshTabNameMap / m_hshEDBTable, Mailbox the mailboxes,
    /// Folders* the folders, every other table read whole is a view table whose rows become
    /// EdbMessage / EdbTask / EdbNote / EdbJounal / EdbCalendar / EdbContact rows of their folder's view.
    /// Values as the item classes read them: bit columns "true"/"false", numbers and times
    /// (FILETIME) as decimal text, binary columns as hex text, text by its code page (1200 = UTF-16).
    /// FindRecord finds a record by its page key (hex) and makes of it what the caller asked for
    /// in a map (mail, task, note, journal, appointment, contact) or else an attachment; the items of an Exchange 2010
    /// "Body-n" table keep their attachments in "Attachment-n", those of "Msg" in "1-23".
    /// </summary>
    [Serializable]
    public class EdbTable
    {
        #region class members

        public string m_strTableName;

        public int m_i32RootPgNo;

        public MsgParam m_objParam;

        public string strMailboxIdFor2013;

        /// <summary>
        /// Object id of the table (the FDP number its pages carry) and root page of its long values.
        /// </summary>
        internal int m_i32ObjectId;

        internal int m_i32LongValueRootPgNo;

        /// <summary>
        /// EdbColumn of every column of the table, from the catalog.
        /// </summary>
        internal ArrayList m_arlColumns;

        /// <summary>
        /// Leaf pages of the table found by the advanced scan.
        /// </summary>
        internal ArrayList m_arlPageNumbers;

        private ApplicationVariables m_appVariables;

        private const int MAX_TREE_DEPTH = 16;

        #endregion

        #region constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EdbTable(ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
            m_arlColumns = new ArrayList();
        }

        #endregion

        /// <summary>
        /// A page entry: where it lies, its key and its data.
        /// </summary>
        private class EdbRecord
        {
            internal int m_i32PageNo;
            internal short m_i16Offset;
            internal short m_i16Flags;
            internal short m_i16Size;
            internal byte[] m_btKey;
            internal byte[] m_btData;
        }

        #region public methods

        /// <summary>
        /// Reads every record of the table from its root page and hands it on by the table's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReadTable(bool p_blReadAll)
        {
            try
            {
                ArrayList l_arlRecords = new ArrayList();
                CollectRecords(m_i32RootPgNo, null, l_arlRecords, 0);
                foreach (EdbRecord l_objRecord in l_arlRecords)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;
                    ProcessRecord(l_objRecord);
                }
                return true;
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error("Table " + m_strTableName + ": " + f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
                throw;
            }
        }

        #endregion

        #region internal methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Init(ArrayList p_arlPageNumbers)
        {
            m_arlPageNumbers = p_arlPageNumbers;
        }

        /// <summary>
        /// Reads the records of the given leaf pages (found by the advanced scan) and hands them on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ReadLeafPagesForTable(ref ArrayList p_arlPageNumbers)
        {
            bool l_blResult = true;
            foreach (object l_objPageNo in p_arlPageNumbers)
            {
                if (m_appVariables.isStopEventRaised)
                    break;
                try
                {
                    byte[] l_btCommonKey;
                    int l_i32PageFlags;
                    foreach (EdbRecord l_objRecord in ReadPageEntries(Convert.ToInt32(l_objPageNo), out l_btCommonKey, out l_i32PageFlags))
                    {
                        ProcessRecord(l_objRecord);
                    }
                }
                catch (Exception f_ex)
                {
                    l_blResult = false;
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
                }
            }
            return l_blResult;
        }

        /// <summary>
        /// Reads the record an earlier read left in the message offset and makes of it what the maps ask for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool getMessageFromOffset(EdbMessageOffset p_edbMsgOffset)
        {
            try
            {
                byte[] l_btCommonKey;
                int l_i32PageFlags;
                foreach (EdbRecord l_objRecord in ReadPageEntries(p_edbMsgOffset.m_PageNo, out l_btCommonKey, out l_i32PageFlags))
                {
                    if (l_objRecord.m_i16Offset == p_edbMsgOffset.m_recOffset)
                    {
                        string l_strContainerClass = p_edbMsgOffset.m_MessageType;
                        return DeliverRecord(l_objRecord, BitConverter.ToString(l_objRecord.m_btKey).Replace("-", ""), ref l_strContainerClass);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Finds the record of the table whose page key is the given hex key and makes of it the item
        /// the maps ask for (see DeliverRecord).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindRecord(string p_strTableName, string p_strKey, ref MsgParam p_objParam, ref string p_strContainerClass, ApplicationVariables p_appVariables)
        {
            try
            {
                if (string.IsNullOrEmpty(p_strKey) || !p_appVariables.m_hshTabNameMap.ContainsKey(p_strTableName))
                    return false;
                EdbTable l_objTable = p_appVariables.m_hshEDBTable[p_appVariables.m_hshTabNameMap[p_strTableName]] as EdbTable;
                if (l_objTable == null)
                    return false;
                l_objTable.m_objParam = p_objParam;
                byte[] l_btKey = EdbHelper.HexStringToByteArray(p_strKey);
                ArrayList l_arlRecords = new ArrayList();
                l_objTable.CollectRecords(l_objTable.m_i32RootPgNo, l_btKey, l_arlRecords, 0);
                foreach (EdbRecord l_objRecord in l_arlRecords)
                {
                    if (l_objRecord.m_btKey.Length == l_btKey.Length)
                    {
                        return l_objTable.DeliverRecord(l_objRecord, p_strKey, ref p_strContainerClass);
                    }
                }
            }
            catch (Exception f_ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Reads a page tag (4 bytes, value size then value offset): 13-bit fields and 3 flag bits
        /// above the offset for 4/8 KiB pages; 15-bit fields for 16/32 KiB pages, whose flags lie in
        /// the first 16-bit value of the page entry (GetPageTagFlag).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ScanPageTag(ref byte[] p_btTag, out short p_i16Offset, out short p_i16Flags, out short p_i16Size, int p_intPageSize)
        {
            p_i16Offset = 0;
            p_i16Flags = 0;
            p_i16Size = 0;
            if (p_btTag == null || p_btTag.Length < 4)
                return false;
            ushort l_u16Size = BitConverter.ToUInt16(p_btTag, 0);
            ushort l_u16Offset = BitConverter.ToUInt16(p_btTag, 2);
            if (p_intPageSize >= 16384)
            {
                p_i16Offset = (short)(l_u16Offset & 0x7FFF);
                p_i16Size = (short)(l_u16Size & 0x7FFF);
            }
            else
            {
                p_i16Offset = (short)(l_u16Offset & 0x1FFF);
                p_i16Size = (short)(l_u16Size & 0x1FFF);
                p_i16Flags = (short)(l_u16Offset >> 13);
            }
            return true;
        }

        /// <summary>
        /// The page tag flags of a 16/32 KiB page entry: the upper 3 bits of its first 16-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPageTagFlag(ref ushort p_u16Tag)
        {
            return p_u16Tag >> 13;
        }

        #endregion

        #region page tree

        /// <summary>
        /// Reads the entries of a page (defunct ones left out) with their full keys; the page flags
        /// tell leaf (0x2) from branch pages. Tag 0 is the root header of a root page, else the
        /// common key that entries with tag flag 0x4 begin with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList ReadPageEntries(int p_i32PageNo, out byte[] p_btCommonKey, out int p_i32PageFlags)
        {
            EdbPage l_objPage = EdbHelper.GetEdbPageInstance(p_i32PageNo, m_appVariables);
            byte[] l_btBody = l_objPage.pageBody;
            if (l_btBody == null || l_btBody.Length != m_appVariables.m_intPgBodySize)
            {
                throw new EdbException(0xE0000070, "Page " + p_i32PageNo + " lies beyond the end of the file");
            }
            bool l_blLargePage = m_appVariables.m_intPageSize >= 16384;
            int l_i32TagCount = l_objPage.m_pgHead.TagMicFree;
            p_i32PageFlags = l_objPage.m_pgHead.Flags;
            p_btCommonKey = new byte[0];
            ArrayList l_arlEntries = new ArrayList();
            if (l_i32TagCount < 0 || l_i32TagCount * 4 > l_btBody.Length)
            {
                throw new EdbException(0xE0000071, "Page " + p_i32PageNo + " has a bad tag count");
            }
            for (int l_i32Tag = 0; l_i32Tag < l_i32TagCount; l_i32Tag++)
            {
                byte[] l_btTag = new byte[4];
                Array.Copy(l_btBody, l_btBody.Length - 4 * (l_i32Tag + 1), l_btTag, 0, 4);
                short l_i16Offset, l_i16Flags, l_i16Size;
                ScanPageTag(ref l_btTag, out l_i16Offset, out l_i16Flags, out l_i16Size, m_appVariables.m_intPageSize);
                if (l_i16Offset + l_i16Size > l_btBody.Length - 4 * l_i32TagCount || (l_i32Tag > 0 && l_i16Size < 2))
                {
                    throw new EdbException(0xE0000072, "Page " + p_i32PageNo + " has a bad tag " + l_i32Tag);
                }
                if (l_i32Tag == 0)
                {
                    if ((p_i32PageFlags & 0x1) == 0)
                    {
                        p_btCommonKey = new byte[l_i16Size];
                        Array.Copy(l_btBody, l_i16Offset, p_btCommonKey, 0, l_i16Size);
                    }
                    continue;
                }
                int l_i32Pos = l_i16Offset;
                ushort l_u16First = BitConverter.ToUInt16(l_btBody, l_i32Pos);
                if (l_blLargePage)
                {
                    l_i16Flags = (short)GetPageTagFlag(ref l_u16First);
                }
                if ((l_i16Flags & 0x2) == 0x2)
                {
                    continue;
                }
                int l_i32CommonSize = 0;
                if ((l_i16Flags & 0x4) == 0x4)
                {
                    l_i32CommonSize = l_u16First & 0x1FFF;
                    l_i32Pos += 2;
                }
                int l_i32LocalSize = BitConverter.ToUInt16(l_btBody, l_i32Pos) & 0x1FFF;
                l_i32Pos += 2;
                int l_i32DataSize = l_i16Offset + l_i16Size - l_i32Pos - l_i32LocalSize;
                if (l_i32CommonSize > p_btCommonKey.Length || l_i32DataSize < 0)
                {
                    throw new EdbException(0xE0000072, "Page " + p_i32PageNo + " has a bad entry " + l_i32Tag);
                }
                EdbRecord l_objRecord = new EdbRecord();
                l_objRecord.m_i32PageNo = p_i32PageNo;
                l_objRecord.m_i16Offset = l_i16Offset;
                l_objRecord.m_i16Flags = l_i16Flags;
                l_objRecord.m_i16Size = l_i16Size;
                l_objRecord.m_btKey = new byte[l_i32CommonSize + l_i32LocalSize];
                Array.Copy(p_btCommonKey, 0, l_objRecord.m_btKey, 0, l_i32CommonSize);
                Array.Copy(l_btBody, l_i32Pos, l_objRecord.m_btKey, l_i32CommonSize, l_i32LocalSize);
                l_objRecord.m_btData = new byte[l_i32DataSize];
                Array.Copy(l_btBody, l_i32Pos + l_i32LocalSize, l_objRecord.m_btData, 0, l_i32DataSize);
                l_arlEntries.Add(l_objRecord);
            }
            return l_arlEntries;
        }

        /// <summary>
        /// Collects, in key order, the leaf records of the tree under the page whose keys begin with
        /// the prefix (all records if null). A branch entry holds the highest key of its child (the
        /// last one none) and the child's page number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectRecords(int p_i32PageNo, byte[] p_btPrefix, ArrayList p_arlRecords, int p_i32Depth)
        {
            if (p_i32Depth > MAX_TREE_DEPTH)
            {
                throw new EdbException(0xE0000073, "Page tree of " + m_strTableName + " is too deep at page " + p_i32PageNo);
            }
            byte[] l_btCommonKey;
            int l_i32PageFlags;
            ArrayList l_arlEntries = ReadPageEntries(p_i32PageNo, out l_btCommonKey, out l_i32PageFlags);
            foreach (EdbRecord l_objEntry in l_arlEntries)
            {
                if (m_appVariables.isStopEventRaised)
                    return;
                if ((l_i32PageFlags & 0x2) == 0x2)
                {
                    if (p_btPrefix == null || StartsWith(l_objEntry.m_btKey, p_btPrefix))
                        p_arlRecords.Add(l_objEntry);
                    continue;
                }
                bool l_blLast = l_objEntry.m_btKey.Length == 0;
                if (p_btPrefix == null || l_blLast || Compare(l_objEntry.m_btKey, p_btPrefix) >= 0)
                {
                    CollectRecords(BitConverter.ToInt32(l_objEntry.m_btData, l_objEntry.m_btData.Length - 4), p_btPrefix, p_arlRecords, p_i32Depth + 1);
                    if (p_btPrefix != null && !l_blLast && !StartsWith(l_objEntry.m_btKey, p_btPrefix))
                        break;
                }
            }
        }

        private static bool StartsWith(byte[] p_btKey, byte[] p_btPrefix)
        {
            if (p_btKey.Length < p_btPrefix.Length)
                return false;
            for (int i = 0; i < p_btPrefix.Length; i++)
            {
                if (p_btKey[i] != p_btPrefix[i])
                    return false;
            }
            return true;
        }

        private static int Compare(byte[] p_btLeft, byte[] p_btRight)
        {
            for (int i = 0; i < p_btLeft.Length && i < p_btRight.Length; i++)
            {
                if (p_btLeft[i] != p_btRight[i])
                    return p_btLeft[i] - p_btRight[i];
            }
            return p_btLeft.Length - p_btRight.Length;
        }

        #endregion

        #region records

        /// <summary>
        /// The fixed columns of the catalog (MSysObjects) at their record offsets, and its name column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCatalogColumns()
        {
            string[] l_arrNames = { "ObjidTable", "Type", "Id", "ColtypOrPgnoFDP", "SpaceUsage", "Flags", "PagesOrLocale", "RootFlag", "RecordOffset", "LCMapFlags", "Name" };
            int[] l_arrTypes = { 4, 3, 4, 4, 4, 4, 4, 1, 3, 4, 10 };
            int l_i32Offset = 4;
            for (int i = 0; i < l_arrNames.Length; i++)
            {
                EdbColumn l_objColumn = new EdbColumn();
                l_objColumn.m_strColName = l_arrNames[i];
                l_objColumn.m_intTypeId = l_arrTypes[i];
                l_objColumn.m_i32ColOrder = i < 10 ? i + 1 : 128;
                l_objColumn.m_blIsVariable = i == 10;
                l_objColumn.m_i32RecordOffset = l_i32Offset;
                l_i32Offset += FixedSize(l_objColumn);
                m_arlColumns.Add(l_objColumn);
            }
        }

        private static int FixedSize(EdbColumn p_objColumn)
        {
            switch (p_objColumn.m_intTypeId)
            {
                case 1: case 2: return 1;
                case 3: case 17: return 2;
                case 4: case 6: case 14: return 4;
                case 5: case 7: case 8: case 15: return 8;
                case 16: return 16;
                default: return p_objColumn.m_i32Length;
            }
        }

        /// <summary>
        /// Decodes a record: a 4-byte header (last fixed column, last variable column, offset of the
        /// variable column sizes); the fixed columns at their record offsets with a null bit per
        /// column before the variable sizes; the variable column end offsets (0x8000 = empty) and
        /// data; then the tagged columns (id, offset; a flag byte first where 0x4000 is set or on
        /// 16/32 KiB pages; flag 0x04 = the data is a long value id). Every column of the table is in
        /// the result, null where it holds no value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, ArrayList> DecodeRecord(byte[] p_btData)
        {
            Dictionary<string, ArrayList> l_dictColVal = new Dictionary<string, ArrayList>();
            Hashtable l_hshTagged = new Hashtable();
            int l_i32LastFixed = p_btData[0];
            int l_i32LastVariable = p_btData[1];
            int l_i32VarOffset = BitConverter.ToUInt16(p_btData, 2);
            int l_i32VarCount = Math.Max(0, l_i32LastVariable - 127);
            int l_i32VarData = l_i32VarOffset + 2 * l_i32VarCount;
            int l_i32TaggedStart = l_i32VarData + (l_i32VarCount > 0 ? BitConverter.ToUInt16(p_btData, l_i32VarData - 2) & 0x7FFF : 0);
            if (l_i32TaggedStart + 4 <= p_btData.Length)
            {
                bool l_blLargePage = m_appVariables.m_intPageSize >= 16384;
                int l_i32Mask = l_blLargePage ? 0x7FFF : 0x3FFF;
                int l_i32Count = (BitConverter.ToUInt16(p_btData, l_i32TaggedStart + 2) & l_i32Mask) / 4;
                for (int i = 0; i < l_i32Count; i++)
                {
                    int l_i32Id = BitConverter.ToUInt16(p_btData, l_i32TaggedStart + 4 * i);
                    int l_i32Raw = BitConverter.ToUInt16(p_btData, l_i32TaggedStart + 4 * i + 2);
                    int l_i32Start = l_i32TaggedStart + (l_i32Raw & l_i32Mask);
                    int l_i32End = i + 1 < l_i32Count ? l_i32TaggedStart + (BitConverter.ToUInt16(p_btData, l_i32TaggedStart + 4 * i + 6) & l_i32Mask) : p_btData.Length;
                    if (l_i32Start > l_i32End || l_i32End > p_btData.Length)
                        throw new EdbException(0xE0000074, "Bad tagged column " + l_i32Id + " in " + m_strTableName);
                    int l_i32Flags = 0;
                    if ((l_blLargePage || (l_i32Raw & 0x4000) == 0x4000) && l_i32Start < l_i32End)
                    {
                        l_i32Flags = p_btData[l_i32Start++];
                    }
                    byte[] l_btValue = new byte[l_i32End - l_i32Start];
                    Array.Copy(p_btData, l_i32Start, l_btValue, 0, l_btValue.Length);
                    if ((l_i32Flags & 0x04) == 0x04)
                    {
                        l_btValue = ReadLongValue(BitConverter.ToInt32(l_btValue, 0));
                    }
                    l_hshTagged[l_i32Id] = l_btValue;
                }
            }
            foreach (EdbColumn l_objColumn in m_arlColumns)
            {
                int l_i32Id = l_objColumn.m_i32ColOrder;
                object l_objValue = null;
                if (l_i32Id <= 127)
                {
                    int l_i32NullBits = l_i32VarOffset - (l_i32LastFixed + 7) / 8;
                    if (l_i32Id <= l_i32LastFixed && (p_btData[l_i32NullBits + (l_i32Id - 1) / 8] & (1 << ((l_i32Id - 1) % 8))) == 0)
                        l_objValue = ColumnValue(l_objColumn, p_btData, l_objColumn.m_i32RecordOffset, FixedSize(l_objColumn));
                }
                else if (l_i32Id <= 255)
                {
                    int l_i32Index = l_i32Id - 128;
                    if (l_i32Id <= l_i32LastVariable)
                    {
                        int l_i32End = BitConverter.ToUInt16(p_btData, l_i32VarOffset + 2 * l_i32Index);
                        int l_i32Start = l_i32Index == 0 ? 0 : BitConverter.ToUInt16(p_btData, l_i32VarOffset + 2 * l_i32Index - 2) & 0x7FFF;
                        if ((l_i32End & 0x8000) == 0)
                            l_objValue = ColumnValue(l_objColumn, p_btData, l_i32VarData + l_i32Start, l_i32End - l_i32Start);
                    }
                }
                else if (l_hshTagged.ContainsKey(l_i32Id))
                {
                    byte[] l_btValue = (byte[])l_hshTagged[l_i32Id];
                    if (l_btValue != null)
                        l_objValue = ColumnValue(l_objColumn, l_btValue, 0, l_btValue.Length);
                }
                ArrayList l_arlValue = new ArrayList();
                l_arlValue.Add(l_objValue);
                l_dictColVal[l_objColumn.m_strColName] = l_arlValue;
            }
            return l_dictColVal;
        }

        /// <summary>
        /// A column value by its column type, as the item classes read it.
        /// </summary>
        private static object ColumnValue(EdbColumn p_objColumn, byte[] p_btData, int p_i32Start, int p_i32Length)
        {
            if (p_i32Start < 0 || p_i32Length < 0 || p_i32Start + p_i32Length > p_btData.Length)
                throw new EdbException(0xE0000074, "Bad column " + p_objColumn.m_strColName);
            switch (p_objColumn.m_intTypeId)
            {
                case 1: return p_btData[p_i32Start] != 0 ? "true" : "false";
                case 2: return p_btData[p_i32Start].ToString(CultureInfo.InvariantCulture);
                case 3: return BitConverter.ToInt16(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 4: return BitConverter.ToInt32(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 5: case 8: case 15: return BitConverter.ToInt64(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 6: return BitConverter.ToSingle(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 7: return BitConverter.ToDouble(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 14: return BitConverter.ToUInt32(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 17: return BitConverter.ToUInt16(p_btData, p_i32Start).ToString(CultureInfo.InvariantCulture);
                case 10:
                case 12:
                    if (p_objColumn.m_intLocale == 1200 && p_i32Length % 2 == 0)
                        return Encoding.Unicode.GetString(p_btData, p_i32Start, p_i32Length);
                    return Encoding.ASCII.GetString(p_btData, p_i32Start, p_i32Length);
                default:
                    return BitConverter.ToString(p_btData, p_i32Start, p_i32Length).Replace("-", "");
            }
        }

        /// <summary>
        /// A long value: its segments lie in the long value tree under the id (big-endian) followed
        /// by the segment offset; the entry under the id alone is its header.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ReadLongValue(int p_i32LongValueId)
        {
            if (m_i32LongValueRootPgNo == 0)
                return null;
            byte[] l_btId = BitConverter.GetBytes(p_i32LongValueId);
            Array.Reverse(l_btId);
            ArrayList l_arlSegments = new ArrayList();
            CollectRecords(m_i32LongValueRootPgNo, l_btId, l_arlSegments, 0);
            MemoryStream l_objValue = new MemoryStream();
            foreach (EdbRecord l_objSegment in l_arlSegments)
            {
                if (l_objSegment.m_btKey.Length == 8)
                    l_objValue.Write(l_objSegment.m_btData, 0, l_objSegment.m_btData.Length);
            }
            return l_objValue.ToArray();
        }

        private static string Value(Dictionary<string, ArrayList> p_dictColVal, string p_strColumn)
        {
            ArrayList l_arlValue;
            if (p_dictColVal.TryGetValue(p_strColumn, out l_arlValue) && l_arlValue[0] != null)
                return l_arlValue[0].ToString();
            return null;
        }

        #endregion

        #region handing records on

        /// <summary>
        /// Hands a record read whole with its table on by the table's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessRecord(EdbRecord p_objRecord)
        {
            if (m_strTableName == "MSysObjects")
            {
                if (m_arlColumns.Count == 0)
                    AddCatalogColumns();
                AddCatalogEntry(DecodeRecord(p_objRecord.m_btData));
                return;
            }
            Dictionary<string, ArrayList> l_dictColVal = DecodeRecord(p_objRecord.m_btData);
            bool l_bl2013 = m_appVariables.m_formatVersion == (int)FormatVersion.EXCHANGE2013;
            if (m_strTableName == "Mailbox")
            {
                EdbMailbox l_objMailbox = new EdbMailbox();
                l_objMailbox.strMailBoxId = Value(l_dictColVal, l_bl2013 ? "MailboxNumber" : "Q6764") ?? "";
                l_objMailbox.strMailBoxName = Value(l_dictColVal, l_bl2013 ? "DisplayName" : "S3001") ?? "";
                if (l_objMailbox.strMailBoxId != "")
                    m_appVariables.hshMailbox[l_objMailbox.strMailBoxId] = l_objMailbox;
            }
            else if (m_strTableName.StartsWith("Folders") || m_strTableName.StartsWith("Folder_"))
            {
                EdbFolder l_objFolder = new EdbFolder(false, m_appVariables);
                if (l_bl2013)
                {
                    l_objFolder.SetFields(ref l_dictColVal, m_strTableName.Substring("Folder_".Length));
                    return;
                }
                // Exchange 2010: "Folders-n" belongs to the mailbox whose id ends in n
                foreach (EdbMailbox l_objMailbox in m_appVariables.hshMailbox.Values)
                {
                    if (m_strTableName == "Folders-" + EdbMailbox.GetFormattedId(l_objMailbox.strMailBoxId))
                        l_objFolder.strMailboxId = l_objMailbox.strMailBoxId;
                }
                l_objFolder.SetFields(ref l_dictColVal);
            }
            else if (m_strTableName.StartsWith("ExtendedPropertyNameMapping_"))
            {
                new EdbMessage(m_appVariables).AddPropertyMappingToGlobalHash_2013(ref l_dictColVal, m_strTableName.Substring("ExtendedPropertyNameMapping_".Length));
            }
            else if (l_bl2013)
            {
                EdbMessage l_objMessage = new EdbMessage(m_appVariables);
                l_objMessage.SetFields_2013(ref l_dictColVal);
                l_objMessage.AddItemToGlobalHash_2013(strMailboxIdFor2013);
            }
            else
            {
                AddViewRow(l_dictColVal);
            }
        }

        /// <summary>
        /// A catalog record: a table (type 1: name, object id, root page), a column (type 2: id,
        /// column type, size, flags, code page, record offset) or a long value tree (type 4: root page).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCatalogEntry(Dictionary<string, ArrayList> p_dictColVal)
        {
            int l_i32ObjectId = int.Parse(Value(p_dictColVal, "ObjidTable"));
            int l_i32Type = int.Parse(Value(p_dictColVal, "Type"));
            int l_i32PageOrType = int.Parse(Value(p_dictColVal, "ColtypOrPgnoFDP"));
            string l_strName = Value(p_dictColVal, "Name") ?? "";
            EdbTable l_objTable = m_appVariables.m_hshEDBTable[l_i32ObjectId] as EdbTable;
            if (l_i32Type == 1)
            {
                l_objTable = new EdbTable(m_appVariables);
                l_objTable.m_strTableName = l_strName;
                l_objTable.m_i32RootPgNo = l_i32PageOrType;
                l_objTable.m_i32ObjectId = l_i32ObjectId;
                m_appVariables.m_hshTabNameMap[l_strName] = l_i32ObjectId;
                m_appVariables.m_hshEDBTable[l_i32ObjectId] = l_objTable;
                m_appVariables.m_arlTables.Add(l_strName);
            }
            else if (l_i32Type == 2 && l_objTable != null)
            {
                EdbColumn l_objColumn = new EdbColumn();
                l_objColumn.m_strColName = l_strName;
                l_objColumn.m_i32ColOrder = int.Parse(Value(p_dictColVal, "Id"));
                l_objColumn.m_intTypeId = l_i32PageOrType;
                l_objColumn.m_i32Length = int.Parse(Value(p_dictColVal, "SpaceUsage"));
                l_objColumn.m_i32Flag = int.Parse(Value(p_dictColVal, "Flags"));
                l_objColumn.m_intLocale = int.Parse(Value(p_dictColVal, "PagesOrLocale"));
                l_objColumn.m_i32RecordOffset = int.Parse(Value(p_dictColVal, "RecordOffset") ?? "0");
                l_objColumn.m_blIsVariable = l_objColumn.m_i32ColOrder > 127 && l_objColumn.m_i32ColOrder <= 255;
                l_objColumn.m_blIsTagged = l_objColumn.m_i32ColOrder > 255;
                l_objTable.m_arlColumns.Add(l_objColumn);
            }
            else if (l_i32Type == 4 && l_objTable != null)
            {
                l_objTable.m_i32LongValueRootPgNo = l_i32PageOrType;
            }
        }

        /// <summary>
        /// A view table row of a folder being read (EdbFolder.GetFolderItems puts it in
        /// FolderIdToMailboxMap) becomes a row of its folder's view: a task, a sticky note, a
        /// journal entry, an appointment, a contact or a distribution list by its message class,
        /// else a message; a 2010 task's row too is a message's (EdbMessage reads its subject, which
        /// EdbFolder.SetTaskProperties takes from the view, as SetMessageTableFields_2010 reads none).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddViewRow(Dictionary<string, ArrayList> p_dictColVal)
        {
            if (!m_appVariables.FolderIdToMailboxMap.ContainsKey(Value(p_dictColVal, "Q6748") ?? ""))
                return;
            string l_strClass = Value(p_dictColVal, "S1a") ?? "";
            bool l_bl2010 = m_appVariables.m_intPageSize == 32768;
            string l_strTableName = m_strTableName;
            if (l_strClass.StartsWith("IPM.Task") && !l_bl2010)
            {
                EdbTask l_objTask = new EdbTask(m_appVariables);
                if (l_objTask.SetMessageTableFields(ref p_dictColVal, ref l_strTableName))
                    l_objTask.AddItemToGlobalHash();
            }
            else if (l_strClass.StartsWith("IPM.StickyNote"))
            {
                EdbNote l_objNote = new EdbNote(m_appVariables);
                if (l_bl2010 ? l_objNote.SetMessageTableFields_2010(ref p_dictColVal, ref l_strTableName) : l_objNote.SetMessageTableFields(ref p_dictColVal, ref l_strTableName))
                    l_objNote.AddItemToGlobalHash();
            }
            else if (l_strClass.StartsWith("IPM.Activity") || l_strClass.StartsWith("IPM.Journal"))
            {
                EdbJounal l_objJournal = new EdbJounal(m_appVariables);
                if (l_bl2010 ? l_objJournal.SetMessageTableFields_2010(ref p_dictColVal, ref l_strTableName) : l_objJournal.SetMessageTableFields(ref p_dictColVal, ref l_strTableName))
                    l_objJournal.AddItemToGlobalHash();
            }
            else if (l_strClass.StartsWith("IPM.Appointment"))
            {
                EdbCalendar l_objCalendar = new EdbCalendar(m_appVariables);
                if (l_objCalendar.SetMessageTableFields(ref p_dictColVal, ref l_strTableName))
                    l_objCalendar.AddItemToGlobalHash();
            }
            else if (l_strClass.StartsWith("IPM.Contact") || l_strClass.StartsWith("IPM.DistList"))
            {
                EdbContact l_objContact = new EdbContact(m_appVariables);
                if (l_objContact.SetMessageTableFields(ref p_dictColVal, ref l_strTableName))
                    l_objContact.AddItemToGlobalHash();
            }
            else
            {
                EdbMessage l_objMessage = new EdbMessage(m_appVariables);
                if (l_objMessage.SetFields(ref p_dictColVal))
                    l_objMessage.AddItemToGlobalHash();
            }
        }

        /// <summary>
        /// Makes of a found record what the maps ask for under its key: an EmailItemWorker (or, for
        /// RECOVER_AS_EML, the path of its .eml) in the message map, an EdbTask / EdbNote / EdbJounal /
        /// EdbCalendar / EdbContact in their maps; a record nobody asked for is an attachment, put in the attachment map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DeliverRecord(EdbRecord p_objRecord, string p_strKey, ref string p_strContainerClass)
        {
            Dictionary<string, ArrayList> l_dictColVal = DecodeRecord(p_objRecord.m_btData);
            p_strContainerClass = Value(l_dictColVal, "S1a") ?? p_strContainerClass;
            EdbMessageOffset l_objOffset = new EdbMessageOffset(p_objRecord.m_i32PageNo, p_objRecord.m_i16Offset, p_objRecord.m_i16Flags, p_objRecord.m_i16Size, p_strContainerClass, m_strTableName);
            bool l_bl2010 = m_appVariables.m_intPageSize == 32768;
            string l_strItemTable = m_strTableName.StartsWith("Body-") ? "Attachment-" + m_strTableName.Substring("Body-".Length) : m_strTableName;
            if (m_appVariables.m_hshMessageMap.Contains(p_strKey))
            {
                EmailItemWorker l_objWorker = new EmailItemWorker(m_appVariables);
                l_objWorker.m_oMail = new Mail();
                l_objWorker.m_messageID = p_strKey;
                l_objWorker.m_edbMessageOffset = l_objOffset;
                string l_strEmlPath;
                l_objWorker.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable, out l_strEmlPath, ref l_objWorker.m_oMail);
                lock (m_appVariables.lock_hshMessageMap)
                {
                    if (enmMessageRecoveryAs.RECOVER_AS_EML.Equals(m_appVariables.m_hshMessageMap[p_strKey]))
                    {
                        l_strEmlPath = Path.Combine(m_appVariables.m_strDestFolderPath, m_appVariables.m_ReaderGuid + "_" + p_strKey + ".eml");
                        new MailManipulator().convertEmailItemToEml(ref l_objWorker.m_oMail, l_strEmlPath, m_appVariables.m_strDestFolderPath);
                        m_appVariables.m_hshMessageMap[p_strKey] = l_strEmlPath;
                    }
                    else
                    {
                        m_appVariables.m_hshMessageMap[p_strKey] = l_objWorker;
                    }
                }
            }
            else if (EdbTask.m_hshTaskMap.Contains(p_strKey))
            {
                EdbTask l_objTask = new EdbTask(m_appVariables);
                l_objTask.m_messageID = p_strKey;
                if (l_bl2010) l_objTask.SetMessageTableFields_2010(ref l_dictColVal, ref l_strItemTable); else l_objTask.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable);
                l_objTask.m_edbMessageOffset = l_objOffset;
                EdbTask.m_hshTaskMap[p_strKey] = l_objTask;
            }
            else if (EdbNote.f_hshNoteMap.Contains(p_strKey))
            {
                EdbNote l_objNote = new EdbNote(m_appVariables);
                l_objNote.m_messageID = p_strKey;
                if (l_bl2010) l_objNote.SetMessageTableFields_2010(ref l_dictColVal, ref l_strItemTable); else l_objNote.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable);
                l_objNote.m_edbMessageOffset = l_objOffset;
                EdbNote.f_hshNoteMap[p_strKey] = l_objNote;
            }
            else if (EdbJounal.m_hshJournalMap.Contains(p_strKey))
            {
                EdbJounal l_objJournal = new EdbJounal(m_appVariables);
                l_objJournal.m_messageID = p_strKey;
                if (l_bl2010) l_objJournal.SetMessageTableFields_2010(ref l_dictColVal, ref l_strItemTable); else l_objJournal.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable);
                l_objJournal.m_edbMessageOffset = l_objOffset;
                EdbJounal.m_hshJournalMap[p_strKey] = l_objJournal;
            }
            else if (EdbCalendar.m_hshCalendarMap.Contains(p_strKey))
            {
                EdbCalendar l_objCalendar = new EdbCalendar(m_appVariables);
                l_objCalendar.m_messageID = p_strKey;
                l_objCalendar.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable);
                l_objCalendar.m_edbMessageOffset = l_objOffset;
                EdbCalendar.m_hshCalendarMap[p_strKey] = l_objCalendar;
            }
            else if (EdbContact.m_hshContactMap.Contains(p_strKey))
            {
                EdbContact l_objContact = new EdbContact(m_appVariables);
                l_objContact.m_messageID = p_strKey;
                l_objContact.SetMessageTableFields(ref l_dictColVal, ref l_strItemTable);
                l_objContact.m_edbMessageOffset = l_objOffset;
                EdbContact.m_hshContactMap[p_strKey] = l_objContact;
            }
            else
            {
                EdbAttachment l_objAttachment = new EdbAttachment(m_appVariables);
                Attachment l_objItem;
                if (l_bl2010) l_objAttachment.SetFields_2010(ref l_dictColVal, this, out l_objItem); else l_objAttachment.SetFields(ref l_dictColVal, out l_objItem);
                lock (m_appVariables.lock_hshAttachmentMap)
                {
                    m_appVariables.m_hshAttachmentMap[p_strKey] = l_objItem;
                }
            }
            return true;
        }

        #endregion
    }
}
