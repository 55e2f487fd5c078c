using System;
using System.Collections;
using EdbEngine;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// A table of the ESE database: reads its pages and records.
    /// (Compile-only shell with the members the callers use; the ESE parser issue replaces this file.)
    /// </summary>
    [Serializable]
    public class EdbTable
    {
        public string m_strTableName;

        public int m_i32RootPgNo;

        public MsgParam m_objParam;

        public string strMailboxIdFor2013;

        private ApplicationVariables m_appVariables;

        public EdbTable(ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
        }

        public bool ReadTable(bool p_blReadAll)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal void Init(ArrayList p_arlPageNumbers)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal bool ReadLeafPagesForTable(ref ArrayList p_arlPageNumbers)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal bool getMessageFromOffset(EdbMessageOffset p_edbMsgOffset)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal static bool FindRecord(string p_strTableName, string p_strKey, ref MsgParam p_objParam, ref string p_strContainerClass, ApplicationVariables p_appVariables)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal static bool ScanPageTag(ref byte[] p_btTag, out short p_i16Offset, out short p_i16Flags, out short p_i16Size, int p_intPageSize)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }

        internal static int GetPageTagFlag(ref ushort p_u16Tag)
        {
            throw new NotImplementedException("EdbTable: the ESE parser issue fills it");
        }
    }
}
