namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Where an Exchange 2003 attachment's data lies in the .stm file (column F3701): a run list of
    /// the same form as F6659's.
    /// </summary>
    internal class F3701 : F6659
    {
        internal F3701()
        {
        }
    }
}
