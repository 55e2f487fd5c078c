using System;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Reads Exchange 2003 message and attachment content out of the .stm file.
    /// (Only what its callers need so far; the Exchange 2003 STM issue fills it.)
    /// </summary>
    internal static class Stm
    {
        /// <summary>
        /// Reads the raw MIME of a message.
        /// </summary>
        internal static bool ExtractEml(ref F6659 p_objArea, out byte[] p_btData, string p_strStmPath)
        {
            throw new NotImplementedException("Stm.ExtractEml: the Exchange 2003 STM issue fills it");
        }

        /// <summary>
        /// Reads the data of an attachment.
        /// </summary>
        internal static bool ExtractAttachment(ref F3701 p_objArea, out byte[] p_btData, string p_strStmPath)
        {
            throw new NotImplementedException("Stm.ExtractAttachment: the Exchange 2003 STM issue fills it");
        }
    }
}
