/*
 * Looks up localized text by key and culture name through a .NET ResourceManager, for callers that
 * need display strings. The constructors differ only in where the manager is built from: a fixed
 * base name in the assembly holding this class, the same base name in a caller-given assembly, or
 * a caller-given base name and assembly. A constructor failure is logged and leaves the manager
 * null. GetString cleans the key, resolves the culture and returns the resource text, or an empty
 * string if anything throws.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

using log4net;
using log4net.Config;

namespace PelneFen
{
    #region ClassResourceManager class
    /////////////////////////////////////////
    ////Class:- ClassResourceManager
    ////                                  
    ////Description: Class responsible for getting the text out of resource and then passes back to front end
    ///////////////////////////////////////////
    public class ClassResourceManager
    {

        /// <summary>
        /// Stays null when the chosen constructor failed; GetString then throws inside its try
        /// block and returns an empty string.
        /// </summary>
        public ResourceManager p_objResourceManager;
        public ILog m_objLogFile = LogManager.GetLogger("ClassResourceManager class");
        public string CLASS_NAME = "ClassResourceManager";
        /// <summary>
        /// Uses the assembly that contains this class as the resource source.
        /// </summary>
        public ClassResourceManager()
        {
            try
            {
                ////get the resource manager
                p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", Assembly.GetExecutingAssembly());
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + ex.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + ex.StackTrace);
            }
        }

        public ClassResourceManager(Assembly p_objExecutingAssembly)
        {
            try
            {
                ////get the resource manager
                p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", p_objExecutingAssembly);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + ex.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + ex.StackTrace);
            }
        }

        public ClassResourceManager(string p_strFullyQualiFiedNameSpace, Assembly p_objExecutingAssembly)
        {
            try
            {
                ////get the resource manager
                p_objResourceManager = new ResourceManager(p_strFullyQualiFiedNameSpace, p_objExecutingAssembly);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + ex.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + ex.StackTrace);
            }
        }

        public string GetString(string p_strName, string p_strSelectedLanguage)
        {
            string strStringValue;
            try
            {
                // Parentheses are stripped before lookup, so "Save (All)" is looked up as "Save
                // All"; a null name throws here and ends in the empty-string result.
                if (p_strName.Contains("(") || p_strName.Contains(")"))
                {
                    p_strName = p_strName.Replace("(", "");
                    p_strName = p_strName.Replace(")", "");
                }
                ////get the required language object
                var objCultureInfo = new CultureInfo(p_strSelectedLanguage);

                ////get the required text based on the passed language
                strStringValue = p_objResourceManager.GetString(p_strName, objCultureInfo);
                // This can be null when neither the culture nor its fallbacks hold the key, since
                // ResourceManager.GetString returns null in that case instead of throwing.
                return strStringValue;
            }
            catch (Exception ex)
            {
                m_objLogFile.Info("ClassResourceManager->GetString::Exception Message::" + ex.Message);
                m_objLogFile.Info("ClassResourceManager->GetString::Stack Trace::" + ex.StackTrace);
                // Reached on an unknown culture name, a null name or a null manager; these are
                // logged at Info level, unlike the constructors' Error.
                return "";
            }
        }

    }
    #endregion
}
