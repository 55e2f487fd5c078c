using System;
using System.Collections;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Where an Exchange 2003 message's MIME content lies in the .stm file (column F6659): the size
    /// of the content in bytes (32 bits), then runs of pages, each its first page and its page count
    /// (32 bits each). The content is the runs' pages one after the other, cut to the size.
    /// </summary>
    internal class F6659
    {
        /// <summary>
        /// size of the content in bytes
        /// </summary>
        internal int m_i32Size;
        /// <summary>
        /// the runs: first page and page count, as int[2]
        /// </summary>
        internal ArrayList m_arlRuns;

        internal F6659()
        {
            m_arlRuns = new ArrayList();
        }

        /// <summary>
        /// Reads the run list from the column value (hex).
        /// </summary>
        internal void Init(string p_strHexData)
        {
            byte[] btData = EdbHelper.HexStringToByteArray(p_strHexData);
            m_arlRuns.Clear();
            m_i32Size = btData.Length >= 4 ? BitConverter.ToInt32(btData, 0) : 0;
            for (int intPos = 4; intPos + 8 <= btData.Length; intPos += 8)
            {
                m_arlRuns.Add(new int[] { BitConverter.ToInt32(btData, intPos), BitConverter.ToInt32(btData, intPos + 4) });
            }
        }
    }
}
