/*
 * Fills the captions of an export progress view with localized strings. The constructor stores the
 * view and calls Init, which loads the title, folder, item count and stop button texts in the
 * current application language from a shared resource manager. The manager is created on first use
 * and then reused. Failures are logged instead of thrown, so the view may keep its default
 * captions.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// All the logic of the View object will go in this Presenter Class,
    /// This Presenter is responsible for the data binding and other presentation logic of its View object.
    /// </summary>
    internal class ExportProgressPresenter
    {
        #region Constants
        /// <summary>
        /// Passed to the logger as the class identifier on every logged error.
        /// </summary>
        private const string CLASS_NAME = "ExportProgressPresenter";
        #endregion

        #region Private member variables...
        /// <summary>
        /// This field is static, so each new presenter replaces the logger shared by all instances.
        /// </summary>
        private static Logger.ExceptionLogger m_LogObj;
        private ExportProgressView m_ExpPrgViewObj;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExportProgressPresenter(ExportProgressView p_ExpPrgViewObj)
        {
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            // The view is stored before Init runs because the label loader writes through this
            // field.
            this.m_ExpPrgViewObj = p_ExpPrgViewObj;
            Init();
        }
        #endregion

        /// <summary>
        /// Init method
        /// </summary>
        private void Init()
        {
            try
            {
                InitialiseControlLabelsFromResource();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// This method loads the localized data from the resource file.
        /// </summary>
        private void InitialiseControlLabelsFromResource()
        {
            try
            {
                // The manager is created only when no earlier caller has set it, so later
                // presenters reuse it. Its base name is this namespace plus ".OutlookComponent",
                // giving "RalneLio.Tools.OutlookComponent.OutlookComponent".
                if (Common.ClassObjects.ResourceStrManager == null)
                {
                    Common.ClassObjects.ResourceStrManager =
                        new PelneFen.ClassResourceManager(
                        this.GetType().Namespace + ".OutlookComponent",
                        typeof(OutlookStyleUIView).Assembly);
                }

                // TITLE...
                m_ExpPrgViewObj.sysLabel_TitleText = Common.ClassObjects.ResourceStrManager.GetString
                    ("EXPORTPROGRESS_LABEL_HEADER", Common.Strings.AppLanguage);

                // Every lookup uses the same language. If one lookup throws, the labels after it
                // are left unset.
                m_ExpPrgViewObj.sysLabel_FolderText = Common.ClassObjects.ResourceStrManager.GetString
                    ("EXPORTPROGRESS_LABEL_FOLDER", Common.Strings.AppLanguage);

                m_ExpPrgViewObj.sysLabel_ItemCntText = Common.ClassObjects.ResourceStrManager.GetString
                    ("EXPORTPROGRESS_LABEL_ITMCNT", Common.Strings.AppLanguage);

                m_ExpPrgViewObj.sysButton_StopText = Common.ClassObjects.ResourceStrManager.GetString
                    ("EXPORTPROGRESS_LABEL_STOP", Common.Strings.AppLanguage);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "InitialiseControlLabelsFromResource", ex);
            }
        }
    }
}
