using System;
using System.Windows.Forms;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Represents the Presenter in MVP (Model-View-Presenter) architecture. 
    /// Contains methods to handle Event handlers' functionality.
    /// </summary>
    internal class AddFilePresenter
    {
        #region variable

        /// <summary>
        /// Represents the Add File view object.
        /// </summary>
        private AddFileView m_AddFileObj;

        /// <summary>
        /// Represents the class name
        /// </summary>
        private const string CLASS_NAME = "AddFilePresenter";

        /// <summary>
        /// Handles exception.
        /// </summary>
        private static ExceptionLogger m_LogObj;

        /// <summary>
        /// Represents the slected file path.
        /// </summary>
        internal string SelectedFilePath;

        #endregion

        #region constructor

        /// <summary>
        /// constructor with 'AddFileView' as parameter.
        /// </summary>
        /// <param name="p_AddFile"></param>
        public AddFilePresenter(AddFileView p_AddFile)
        {
            m_AddFileObj = p_AddFile;
            m_LogObj = new ExceptionLogger(CLASS_NAME);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets the control labels from resource bundle.
        /// </summary>
        internal void InitializeControlLabelsFromResourceFile()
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
                m_AddFileObj.LabelHeaderText = Common.ClassObjects.ResourceStrManager.
                    GetString("ADDFILEFORM_LABEL_Header",
                    Common.Strings.AppLanguage);
                m_AddFileObj.LabelSelectFileText = Common.ClassObjects.
                    ResourceStrManager.GetString("ADDFILEFORM_LABEL_SELECT_FILE",
                    Common.Strings.AppLanguage);
                m_AddFileObj.LabelScanModeText = Common.ClassObjects.
                    ResourceStrManager.GetString("ADDFILEFORM_SCAN_MODE",
                    Common.Strings.AppLanguage);
                m_AddFileObj.RadioButton_QuickText = Common.ClassObjects.
                    ResourceStrManager.GetString("ADDFILEFORM_RADIOBUTTON_QUICK",
                    Common.Strings.AppLanguage);
                m_AddFileObj.RadioButton_AdvanceText = Common.ClassObjects.
                    ResourceStrManager.GetString("ADDFILEFORM_RADIOBUTTON_ADVANCED",
                    Common.Strings.AppLanguage);
                m_AddFileObj.BtnAddFileText = Common.ClassObjects.ResourceStrManager.
                    GetString("ADDFILEFORM_BUTTON_ADDFILE",
                    Common.Strings.AppLanguage);
                m_AddFileObj.BtnBrowseText = Common.ClassObjects.ResourceStrManager.
                    GetString("COMMON_ACTION_BROWSE",
                    Common.Strings.AppLanguage);
                m_AddFileObj.BtnCancelText = Common.ClassObjects.ResourceStrManager.
                    GetString("COMMON_ACTION_CANCEL",
                    Common.Strings.AppLanguage);
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFromResourceFile", err);
            }
        }

        /// <summary>
        /// Handles the click event of the Browse button.
        /// </summary>
        internal void btnBrowse_Click()
        {
            try
            {
                Browse();
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "btnBrowse_Click", err);
            }
        }

        /// <summary>
        /// Handles the click event of the Cancel button.
        /// </summary>
        internal void btnCancel_Click()
        {
            try
            {
                m_AddFileObj.AddFileCanceled = true;
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "btnCancel_Click", err);
            }
        }

        /// <summary>
        /// Handles the click event of the Add File button.
        /// </summary>
        internal void btnAddFile_Click()
        {
            try
            {
                m_AddFileObj.AddFileCanceled = false;
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "btnAddFile_Click", err);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Displays file dialogue to select a file.
        /// </summary>
        private void Browse()
        {
            try
            {
                OpenFileDialog f_DlgFileOpen = new OpenFileDialog();
                f_DlgFileOpen.Filter = "EDB Files(*.edb)|*.edb";
                if (DialogResult.OK == f_DlgFileOpen.ShowDialog())
                {
                    if (f_DlgFileOpen.FileName != string.Empty)
                    {
                        m_AddFileObj.SelectedFilePath = f_DlgFileOpen.FileName;
                    }
                }
                f_DlgFileOpen.Dispose();
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "Browse", err);
            }
        }

        #endregion
    }//End of class
}//End of namespace
