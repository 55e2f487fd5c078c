/*
 * Groups the account details for one user: names, account name, OU path, domain, password, mail
 * store path and Exchange server path. Most properties throw a plain Exception from their setter
 * on null or empty text, while FirstName, LastName and exchServerName are plain fields that accept
 * anything. Checks run only on assignment, so a new User returns null from every getter until each
 * value is set.
 */
using System;

namespace TORTEZA.Writer.SysWriterCommon
{
    public class User
    {
        public string FirstName;
        public string LastName;

        /// <summary>
        /// The backing fields are internal, so code in the same assembly can write them directly
        /// and skip the setter checks.
        /// </summary>
        internal string m_SamAccountName;
        public string SamAccountName
        {
            get { return m_SamAccountName; }
            set
            {
                // IsNullOrEmpty rejects null and "" but lets whitespace through, so " " is stored
                // as an account name.
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("SamAccountName is null");
                }
                m_SamAccountName = value;
            }
        }

        internal string m_OUPath;
        public string OUPath
        {
            get { return m_OUPath; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("OUPath is null");
                }
                m_OUPath = value;
            }
        }

        /// <summary>
        /// No check applies here, unlike MSExchangeServerPath below, so null or empty is stored as
        /// given.
        /// </summary>
        public string exchServerName;

        internal string m_domainName;
        public string domainName
        {
            get { return m_domainName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("domainName is null");
                }
                m_domainName = value;
            }
        }

        internal string m_passWord;
        public string passWord
        {
            get { return m_passWord; }
            set
            {
                // The same rule as the other setters: only null and "" throw, so a password of a
                // single space is accepted.
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("passWord is null");
                }
                m_passWord = value;
            }
        }

        internal string m_pathOfMailStore;
        public string pathOfMailStore
        {
            get { return m_pathOfMailStore; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("pathOfMailStore is null");
                }
                m_pathOfMailStore = value;
            }
        }

        internal string m_MSExchangeServerPath;
        public string MSExchangeServerPath
        {
            get { return m_MSExchangeServerPath; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("MSExchangeServerPath is null");
                }
                m_MSExchangeServerPath = value;
            }
        }
    }


}
