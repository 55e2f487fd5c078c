using System.Collections;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class manages the Contact and Distribution list information: pulls their properties out
    /// of the records and assigns them to the ContactItem or DistListItem.
    /// (Only what its callers need so far; the contacts issue fills it.)
    /// </summary>
    public class EdbContact
    {
        /// <summary>
        /// Reference of ContactItem class
        /// </summary>
        public ContactItem m_oContact;
        /// <summary>
        /// Reference of DistListItem class, when the record is a distribution list
        /// </summary>
        public DistListItem m_oDistList;
        /// <summary>
        /// stores fileOffset details of the message
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// store the list of AttachOffsetList attched with message
        /// </summary>
        internal ArrayList m_attachOffsetList;
        /// <summary>
        /// it contain hashtabel with messageID as Key and EdbContact object as Value
        /// </summary>
        internal static Hashtable m_hshContactMap = new Hashtable();
    }
}
