using System;

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// This is the base class, this has diffrent types
    /// </summary>
    public class GenericUserInfo
    {
    }

    /// <summary>
    /// User object with user name and password as the credentials
    /// </summary>
    public class CreateExchUserAndMailbox : GenericUserInfo
    {
        public User UserObj;
        public Credentials UserAdmin;
    }

    /// <summary>
    /// User object with user name and password as the credentials
    /// </summary>
    public class ExchangeUserCredentials : GenericUserInfo
    {
        public Credentials UserAdmin;

        internal string m_SamAccountName;
        public string SamAccountName
        {
            get { return m_SamAccountName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("SamAccountName is null");
                }
                m_SamAccountName = value;
            }
        }

        internal string m_exchServerName;
        public string exchServerName
        {
            get { return m_exchServerName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("exchServerName is null");
                }
                m_exchServerName = value;
            }
        }
    }
}
