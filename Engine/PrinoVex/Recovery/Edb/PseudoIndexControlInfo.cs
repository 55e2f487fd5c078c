/*
 * Serializable holder for a view table name, which starts as an empty string instead of null.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    [Serializable]
    public class PseudoIndexControlInfo
    {
        public string m_viewTableName;

        public PseudoIndexControlInfo()
        {
            m_viewTableName = String.Empty;
        }
    }
}
