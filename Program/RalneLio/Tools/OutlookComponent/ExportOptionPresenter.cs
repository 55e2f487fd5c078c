/*
 * Backs an export dialog: it fills the view's captions from a shared resource manager, shows a
 * save-file or folder picker for the destination, and checks that destination before clearing the
 * view's cancel flag. The view holds all the state (destination path, format, export type, cancel
 * flag), and the presenter only reads and writes it through the view's properties. Each method
 * catches and logs its own exceptions instead of throwing them to the caller.
 */
using System;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using static RalneLio.Tools.OutlookComponent.Common;
using System.IO;
using PelneFen;

namespace RalneLio.Tools.OutlookComponent
{
    class ExportOptionPresenter
    {
        /// <summary>
        /// Passed to the logger's constructor and as the first argument of each LogError call.
        /// </summary>
        const string CLASS_NAME = "ExportOptionPresenter";

        /// <summary>
        /// Static, so each new presenter's constructor replaces the logger that all instances use.
        /// </summary>
        static Logger.ExceptionLogger m_LogObj;

        ExportOptionView m_ExpOptViewObj;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportOptionPresenter(ExportOptionView p_ExportOptionViewObj)
        {
            // Created before Init so that failures inside Init can be logged.
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);

            m_ExpOptViewObj = p_ExportOptionViewObj;

            // Init only makes sure the shared resource manager exists; the captions are set later
            // by InitializeControlTextFromResource.
            Init();
        }

        /// <summary>
        /// Initialize required objects.
        /// </summary>
        private void Init()
        {
            try
            {
                InitializeControlLabelsFrmResource();
            }
            catch (Exception p_Exception)
            {
                m_LogObj.LogError(CLASS_NAME, "Init", p_Exception);
            }
        }

        /// <summary>
        /// Method used to Initialize resource in static variable.
        /// </summary>        
        private void InitializeControlLabelsFrmResource()
        {
            // The manager is created only while the shared ClassObjects slot is empty, so the
            // first caller sets it and later ones reuse it; its base name is this namespace plus
            // ".OutlookComponent", giving RalneLio.Tools.OutlookComponent.OutlookComponent, loaded
            // from OutlookStyleUIView's assembly.
            try
            {
                //Initializing resource strings
                if (ClassObjects.ResourceStrManager == null)
                    ClassObjects.ResourceStrManager = new ClassResourceManager(this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
            }
            catch (Exception p_ExpObj)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFrmResource", p_ExpObj);
            }
        }

        /// <summary>
        /// Performs Export option.
        /// </summary>
        internal void ExportClicked()
        {
            // The checks run in order, and each failure shows a warning and returns with
            // ExportCanceled left as it was, so the flag is set false only when every check
            // passes.
            try
            {
                if (string.IsNullOrEmpty(m_ExpOptViewObj.DestPath))
                {
                    Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.SELECT_DESTINATION_EXPORT, Choice.OK, IconType.MsgWarning);
                    return;
                }

                // A PST destination must name a file ending in .pst in any letter case:
                // "C:\out\mail" has no extension and "C:\out\mail.txt" has the wrong one, and both
                // get the same warning.
                if (m_ExpOptViewObj.ExpAs == Common.ExportAs.PST)
                {
                    if (string.IsNullOrEmpty(Path.GetExtension(m_ExpOptViewObj.DestPath)))
                    {
                        Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.PROVIDE_PROPER_DEST_PST_FILE, Choice.OK, IconType.MsgWarning);
                        return;
                    }

                    if (!string.Equals(Path.GetExtension(m_ExpOptViewObj.DestPath), ".pst", StringComparison.OrdinalIgnoreCase))
                    {
                        Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.PROVIDE_PROPER_DEST_PST_FILE, Choice.OK, IconType.MsgWarning);
                        return;
                    }
                }

                // For PST the parent folder must exist; other formats pass if either the parent or
                // the path itself is an existing folder, so a drive root "D:\", whose
                // GetDirectoryName is null, still passes because Directory.Exists("D:\") is true.
                if (Directory.Exists(Path.GetDirectoryName(m_ExpOptViewObj.DestPath)) == false && (m_ExpOptViewObj.ExpAs == Common.ExportAs.PST || Directory.Exists(m_ExpOptViewObj.DestPath) == false))
                {
                    Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.DEST_DIR_DOES_NOT_EXITS, Choice.OK, IconType.MsgWarning);
                    return;
                }

                // Only when exporting chosen folders does the view have to report that something
                // was selected.
                if (m_ExpOptViewObj.ExpType == ExportType.ExpFolders && m_ExpOptViewObj.CheckIfMailsSelectedForExport() == false)
                {
                    Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.SELECT_FOLDERS_TO_EXPORT, Choice.OK, IconType.MsgWarning);
                    return;
                }

                // Reached only after every check above has passed.
                m_ExpOptViewObj.ExportCanceled = false;
            }
            catch (Exception p_Exception)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportClicked", p_Exception);
            }
        }


        /// <summary>
        /// Launch destination browser.
        /// </summary>
        internal void BrowseClicked()
        {
            try
            {
                // The format decides the picker: PST needs a file name to save to, while the other
                // formats need a target folder.
                if (m_ExpOptViewObj.ExpAs == Common.ExportAs.PST)
                {
                    SaveFileDialog sfDlg = new SaveFileDialog();
                    sfDlg.DefaultExt = ".pst";
                    sfDlg.Filter = "PST Files(*.pst)|*.pst";
                    if (DialogResult.OK == sfDlg.ShowDialog())
                    {
                        // Text box and DestPath get the same value, so ExportClicked checks
                        // exactly the path shown; if the dialog is cancelled, neither changes.
                        m_ExpOptViewObj.sysTextBoxText = sfDlg.FileName;
                        m_ExpOptViewObj.DestPath = sfDlg.FileName;
                    }
                    sfDlg.Dispose();
                }
                else
                {
                    FolderBrowserDialog fDlg = new FolderBrowserDialog();

                    if (DialogResult.OK == fDlg.ShowDialog())
                    {
                        // Same pairing as the PST branch, here with the chosen folder path.
                        m_ExpOptViewObj.sysTextBoxText = fDlg.SelectedPath;
                        m_ExpOptViewObj.DestPath = fDlg.SelectedPath;
                    }

                    fDlg.Dispose();
                    fDlg = null;
                }
            }
            catch (Exception p_Exception)
            {
                m_LogObj.LogError(CLASS_NAME, "BrowseClicked", p_Exception);
            }
        }

        /// <summary>
        /// Cancels export dialog.
        /// </summary>
        internal void CancelClicked()
        {
            try
            {
                // Cancelling only sets the flag and performs no checks.
                m_ExpOptViewObj.ExportCanceled = true;
            }
            catch (Exception p_Exception)
            {
                m_LogObj.LogError(CLASS_NAME, "CancelClicked", p_Exception);
            }
        }


        /// <summary>
        /// Method used to initialize all controls from resource dll.
        /// </summary>
        internal void InitializeControlTextFromResource()
        {
            // The resource manager is created lazily here too, so captions can still load if the
            // attempt made from Init left the slot empty.
            try
            {
                //Initializing resource strings.
                if (ClassObjects.ResourceStrManager == null)
                    ClassObjects.ResourceStrManager = new ClassResourceManager(this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);

                // Each caption is fetched by key for Strings.AppLanguage; if any lookup throws,
                // the captions after it keep their previous text and the error is logged.
                m_ExpOptViewObj.sysLabel_TitleText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_TITLE", Strings.AppLanguage);
                m_ExpOptViewObj.sysgroupBox_ExportAsText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_EXPORT_AS", Strings.AppLanguage);
                m_ExpOptViewObj.sysRadioBtn_PSTText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_PST", Strings.AppLanguage);
                m_ExpOptViewObj.sysRadioBtn_MSGText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_MSG", Strings.AppLanguage);
                m_ExpOptViewObj.sysRadioBtn_EMLText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_EML", Strings.AppLanguage);
                m_ExpOptViewObj.sysRadioBtn_PDFText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_PDF", Strings.AppLanguage);
                m_ExpOptViewObj.sysLabel_PSTDescpnText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_PSTDESC", Strings.AppLanguage);
                m_ExpOptViewObj.sysLabel_MSGDescpnText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_MSGDESC", Strings.AppLanguage);
                m_ExpOptViewObj.sysLabelEMLDescpnText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_EMLDESC", Strings.AppLanguage);
                m_ExpOptViewObj.sysLabelPDFDecpnText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_PDFDESC", Strings.AppLanguage);
                m_ExpOptViewObj.sysGrpBox_NamConvText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_NAM_CONV", Strings.AppLanguage);
                m_ExpOptViewObj.sysGroupBox_DestText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_DEST", Strings.AppLanguage);
                m_ExpOptViewObj.sysButton_BrowseText = ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_BROWSE", Strings.AppLanguage);
                m_ExpOptViewObj.sysButton_ExportText = ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXPORT", Strings.AppLanguage);
                m_ExpOptViewObj.sysButton_CancelText = ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_CANCEL", Strings.AppLanguage);
                m_ExpOptViewObj.sysGrpBox_FolderTreeText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GRPBOX_FOLDER_TREE_EXPORT", Strings.AppLanguage);
                m_ExpOptViewObj.sysLbl_EMLMsgText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_EMLMSG", Strings.AppLanguage);
            }
            catch (Exception p_ExpObj)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlTextFromResource", p_ExpObj);
            }
        }
    }
}
