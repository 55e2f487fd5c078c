/*
 * Holds one distribution list entry as three strings (name, address type and email), which only
 * code in the same assembly can set.
 */
namespace EdbEngine
{
    //Distribution list

    internal class EDBDistList
    {
        private string m_strName;
        private string m_strAddressType;
        private string m_strEmail;


        public string Name
        {
            get { return m_strName; }
            internal set { m_strName = value; }
        }

        public string AddressType
        {
            get { return m_strAddressType; }
            internal set { m_strAddressType = value; }
        }

        public string Email
        {
            get { return m_strEmail; }
            internal set { m_strEmail = value; }
        }

       /// <summary>
       /// Starts every property as an empty string, so readers see empty text rather than null
       /// until a value is assigned.
       /// </summary>
       internal EDBDistList()
        {
            Name = "";
            AddressType = "";
            Email = "";
        }

    }
}
