using System;
using Logger;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Error log of the preview controls.
    /// </summary>
    internal static class MainUserControl
    {
        private static ExceptionLogger m_LogObj = new ExceptionLogger("MainUserControl");

        /// <summary>
        /// Logs an exception of a method of a preview class.
        /// </summary>
        internal static void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_LogObj.LogError(p_strClassName, p_strMethodName, p_objException);
        }
    }
}
