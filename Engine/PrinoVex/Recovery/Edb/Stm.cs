using System;
using System.IO;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Reads Exchange 2003 message and attachment content out of the .stm file. The .stm file has
    /// 4 KiB pages laid out as in the .edb: the file header and its shadow first, so page n starts
    /// at byte (n + 1) * 4096.
    /// </summary>
    internal static class Stm
    {
        private const int STM_PAGE_SIZE = 4096;

        /// <summary>
        /// Reads the raw MIME of a message.
        /// </summary>
        internal static bool ExtractEml(ref F6659 p_objArea, out byte[] p_btData, string p_strStmPath)
        {
            return ReadRuns(p_objArea, out p_btData, p_strStmPath);
        }

        /// <summary>
        /// Reads the data of an attachment.
        /// </summary>
        internal static bool ExtractAttachment(ref F3701 p_objArea, out byte[] p_btData, string p_strStmPath)
        {
            return ReadRuns(p_objArea, out p_btData, p_strStmPath);
        }

        /// <summary>
        /// Reads the pages of the runs one after the other and cuts them to the content's size;
        /// null data and false when the file is missing or a run lies beyond its end.
        /// </summary>
        private static bool ReadRuns(F6659 p_objArea, out byte[] p_btData, string p_strStmPath)
        {
            p_btData = null;
            try
            {
                using (FileStream objStream = new FileStream(p_strStmPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    MemoryStream objContent = new MemoryStream();
                    foreach (int[] arrRun in p_objArea.m_arlRuns)
                    {
                        byte[] btRun = new byte[arrRun[1] * STM_PAGE_SIZE];
                        objStream.Seek((long)(arrRun[0] + 1) * STM_PAGE_SIZE, SeekOrigin.Begin);
                        if (objStream.Read(btRun, 0, btRun.Length) != btRun.Length)
                            throw new EdbException(0xE0000080, "Run at page " + arrRun[0] + " lies beyond the end of " + p_strStmPath);
                        objContent.Write(btRun, 0, btRun.Length);
                    }
                    if (objContent.Length < p_objArea.m_i32Size)
                        throw new EdbException(0xE0000081, "Runs shorter than the content in " + p_strStmPath);
                    objContent.SetLength(p_objArea.m_i32Size);
                    p_btData = objContent.ToArray();
                }
                return true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                return false;
            }
        }
    }
}
