namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Where an Exchange 2003 attachment's data lies in the .stm file (column F3701).
    /// (Only what its callers need so far; the Exchange 2003 STM issue fills it.)
    /// </summary>
    internal class F3701
    {
        internal F3701()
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
