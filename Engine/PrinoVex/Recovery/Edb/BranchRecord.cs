namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// holds branch tag record
    /// </summary>
    class BranchRecord
    {
        internal ushort m_ui16CommonPgKeySize;
        internal ushort m_ui16LocalPgKeySz;
        internal string m_strLocalPgKey;
        internal int m_intChildPgNo;
    }
}
