using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelneFen;
using TORTEZA.SysMessagingItems;
using log4net;
using GalneVan.Tools.SysMVPCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Contains methods to create a form with view factory
    /// facilitate user to add views
    /// </summary>
    internal static partial class ViewManager
    {
        #region views

        /// <summary>
        /// A delegate for asyncronous call.
        /// </summary>
        /// <param name="p_ViewAttr"></param>
        /// <param name="p_IView"></param>
        private delegate void LoadView(ViewAttributes p_ViewAttr, IView
            p_IView);

        /// <summary>
        /// A delegate to set the status.
        /// </summary>
        /// <param name="p_Status"></param>
        private delegate void SetStatus(string p_Status);

        /// <summary>
        /// A delegate to set the mail.
        /// </summary>
        /// <param name="p_Mail"></param>
        private delegate void SetObjectToView(object p_Mail);

        /// <summary>
        /// A delegate to set the item count.
        /// </summary>
        /// <param name="f_FoldID"></param>
        /// <param name="p_filePath"></param>
        /// <param name="f_ItemCnt"></param>
        private delegate void SetFolderItemCount(FolderID f_FoldID, string p_filePath, uint f_ItemCnt);

        #endregion

        #region UI delegates
        /// <summary>
        /// A delegate to refresh user control.
        /// </summary>
        private delegate void m_RefreshUsrCtrl();

        /// <summary>
        /// A delegate to get folder.
        /// </summary>
        /// <param name="p_FolderIDObj"></param>
        /// <param name="p_FilePath"></param>
        /// <returns></returns>
        private delegate object m_GetFolderFromTreeView(
            TORTEZA.SysMessagingItems.FolderID p_FolderIDObj, string p_FilePath);

        /// <summary>
        /// A delegate to add a node.
        /// </summary>
        /// <param name="p_NodeInfoObj"></param>
        private delegate void m_AddNodeDel(Common.NodeInfo p_NodeInfoObj);

        /// <summary>
        /// A delegate to set the progress.
        /// </summary>
        /// <param name="p_Percent"></param>
        private delegate void m_SetProgressDel(int p_Percent);
        #endregion
        #region Common for OutlookStyleForm and MsgTreeForm

        /// <summary>
        /// Gets all folder item count of the current folder.
        /// </summary>
        /// <param name="p_FoldId"></param>
        /// <param name="p_ItemType"></param>
        /// <returns></returns>
        internal static int GetAllFolderItemCount(FolderID p_FoldId, 
            string p_ItemType)
        {
            int f_ItemCnt = 0;
            try
            {
                string f_ReaderID = p_FoldId.m_objMailboxId.m_strReaderID;
                string f_UniqueFolderId = p_FoldId.GetUniqueFolderID();
                f_UniqueFolderId = f_UniqueFolderId.Remove(f_UniqueFolderId.
                    LastIndexOf('_'));
                DataTable f_DelDataTable;
                Dictionary<string, DataTable> f_FoldId_Dt_Dict = m_ReaderId_Dict[f_ReaderID];
                // only a folder of unknown type keeps one table per item kind
                bool f_IsUnknownFolder = p_FoldId.m_FolderType == (int)FolderType.FolderTypeUnknown;
                switch (p_ItemType)
                {
                    #region Mail
                    case "Mail":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Mail";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Mail'").Length;
                        }
                        break;
                    #endregion
                    #region Calender
                    case "Calendar":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Calendar";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Calendar'").Length;
                        }
                        break;
                    #endregion
                    #region Contact
                    case "Contact":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Contact";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Contact' OR Type='DistList'").Length;
                        }
                        break;
                    #endregion
                    #region Journal
                    case "Journal":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Journal";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Journal'").Length;
                        }
                        break;
                    #endregion
                    #region Note
                    case "Note":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Note";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Note'").Length;
                        }
                        break;
                    #endregion
                    #region Task
                    case "Task":
                        if (f_IsUnknownFolder)
                            f_UniqueFolderId += "_" + "Task";
                        if (f_FoldId_Dt_Dict.ContainsKey(f_UniqueFolderId))
                        {
                            f_DelDataTable = f_FoldId_Dt_Dict[f_UniqueFolderId];
                            f_ItemCnt = f_DelDataTable.Select("Type='Task'").Length;
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception err)
            {
                LogObj.LogError(CLASS_NAME, "AllFolderItemCount", err);
            }
            return f_ItemCnt;
        }

        #endregion
    }//End of class
}//End of namespace
