namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Where an Exchange 2003 message's MIME content lies in the .stm file (column F6659).
    /// (Only what its callers need so far; the Exchange 2003 STM issue fills it.)
    /// </summary>
    internal class F6659
    {
        internal F6659()
        {
        }

        /// <summary>
        /// Reads the run list from the column value (hex).
        /// </summary>
        internal void Init(string p_strHexData)
        {
        }
    }
}
