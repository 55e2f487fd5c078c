using System;

using log4net;

namespace Logger
{
    #region ExceptionLogger class
    /// <summary>
    /// Writes the errors and debug messages of a class to the log4net log.
    /// </summary>
    public class ExceptionLogger
    {
        #region Variables
        private ILog m_objLog;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a logger named after the class that logs.
        /// </summary>
        /// <param name="p_strClassName">name of the class that logs</param>
        public ExceptionLogger(string p_strClassName)
        {
            m_objLog = LogManager.GetLogger(string.IsNullOrEmpty(p_strClassName) ? "ExceptionLogger" : p_strClassName);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Logs an exception thrown in a method of a class.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_objLog.Error(p_strClassName + "->" + p_strMethodName + "::Exception Message::" + (p_objException == null ? string.Empty : p_objException.Message), p_objException);
        }

        /// <summary>
        /// Logs an error message of a method of a class.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            m_objLog.Error(p_strClassName + "->" + p_strMethodName + "::" + p_strMessage);
        }

        /// <summary>
        /// Logs a debug message.
        /// </summary>
        public void LogDebug(string p_strMessage)
        {
            m_objLog.Debug(p_strMessage);
        }
        #endregion
    }
    #endregion
}
