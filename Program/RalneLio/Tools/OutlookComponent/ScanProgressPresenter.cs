using System;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Represents the Presenter in MVP (Model-View-Presenter) architecture. 
    /// Contains methods to handle Event handlers' functionality.
    /// </summary>
    internal class ScanProgressPresenter
    {
        #region variable
        /// <summary>
        /// Represents the class name.
        /// </summary>
        private const string CLASS_NAME = "ScanProgressPresenter";

        /// <summary>
        /// Handles exception.
        /// </summary>
        private static ExceptionLogger m_LogObj;

        /// <summary>
        /// Represents the Scan Progress View object.
        /// </summary>
        private ScanProgressView m_ScanPrgViewObj;
        #endregion

        #region constructor
        /// <summary>
        /// constructor with 'ScanProgressView' as parameter.
        /// </summary>
        /// <param name="p_ScanPrgViewObj"></param>
        public ScanProgressPresenter(ScanProgressView p_ScanPrgViewObj)
        {
            m_LogObj = new ExceptionLogger(CLASS_NAME);
            m_ScanPrgViewObj = p_ScanPrgViewObj;
            Init();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        private void Init()
        {

        }
        #endregion

        #region internal methods
        /// <summary>
        /// Gets the control labels from resource bundle.
        /// </summary>
        internal void InitializeControlsFromResource()
        {
            try
            {
                if (Common.ClassObjects.ResourceStrManager == null)
                {
                    Common.ClassObjects.ResourceStrManager = new
                        PelneFen.ClassResourceManager(
               this.GetType().Namespace + ".OutlookComponent", typeof
               (OutlookStyleUIView).Assembly);
                }
                m_ScanPrgViewObj.LabelHeaderText = Common.ClassObjects.
                    ResourceStrManager.GetString("SCANPROGRESS_LABEL_HEADER",
                    Common.Strings.AppLanguage);
                m_ScanPrgViewObj.LabelProgressFile = Common.ClassObjects.
                    ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILE",
                    Common.Strings.AppLanguage);
                m_ScanPrgViewObj.BtnStopText = Common.ClassObjects.
                    ResourceStrManager.GetString("SCANPROGRESS_BUTTON_STOP",
                    Common.Strings.AppLanguage);
                m_ScanPrgViewObj.LabelFileSize = Common.ClassObjects.
                    ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILESIZE",
                    Common.Strings.AppLanguage);
                m_ScanPrgViewObj.LabelFileCreatedOn = Common.ClassObjects.
                    ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILECREATEDON",
                    Common.Strings.AppLanguage);
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlsFromResource", err);
            }
        }
        #endregion
    }//End of class
}//End of namespace
