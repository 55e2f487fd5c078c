/*
 * Holds a user name and password pair whose setters throw a plain Exception on null or empty text,
 * so a new instance can only be built from two non-empty strings.
 */
using System;

namespace TORTEZA.Writer.SysWriterCommon
{
    public class Credentials
    {
        internal string m_UserName;
        internal string m_Password;

        /// <summary>
        /// Assigning through the properties applies the setter checks; UserName is set first, so
        /// with an empty user name the password is never checked.
        /// </summary>
        public Credentials(string p_UserName, string p_Password)
        {
            UserName = p_UserName;
            Password = p_Password;
        }

        public string UserName
        {
            get { return m_UserName; }
            set
            {
                // Only null and "" are rejected here, so a value of " " is accepted.
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("UserName is null");
                }
                m_UserName = value;
            }
        }

        public string Password
        {
            get { return m_Password; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Password is null");
                }
                m_Password = value;
            }
        }
    }
}
