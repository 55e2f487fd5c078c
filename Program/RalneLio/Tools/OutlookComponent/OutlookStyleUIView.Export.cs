using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The export part of the main window: File > Export and the row context menu open the export dialog,
    /// its choices go into a Common.ExportInfo, and ViewManager.Export runs on a thread of its own while the
    /// export progress window is shown.
    /// </summary>
    public partial class OutlookStyleUIView
    {
        #region variable
        /// <summary>
        /// The naming conventions the export dialog offers, in the order of Common.NamingConvention.
        /// </summary>
        private static readonly List<string> m_lstNamingConventions = new List<string>
        {
            "Subject", "Subject+Date(DD-MM-YYYY)", "From+Subject+Date(YYYY-MM-DD)", "Date(DD-MM-YYYY)+From+Subject",
            "Date(YYYY-MM-DD)+From+Subject", "Date(MM-DD-YYYY)+Subject+From", "Date(YYYY-MM-DD)+Subject"
        };
        #endregion

        #region methods
        /// <summary>
        /// Opens the export dialog for an export of this kind and exports what it was given.
        /// </summary>
        /// <param name="p_ExpType">the current item, the ticked items, or the folders ticked in the dialog</param>
        /// <param name="p_objItemId">id of the current item (ExpCurrentItem only)</param>
        internal void ShowExportOptions(Common.ExportType p_ExpType, object p_objItemId)
        {
            try
            {
                using (ExportOptionView l_objView = new ExportOptionView())
                {
                    l_objView.ExpType = p_ExpType;
                    l_objView.AddNamingConvToComboBox(m_lstNamingConventions);
                    if (p_ExpType == Common.ExportType.ExpFolders)
                    {
                        ViewManager.m_SelectedMailFolders.Clear();
                        l_objView.evt_TreeViewAfterChk += new ExportOptionView.TreeViewAfterChk(this.ExportOptionView_TreeViewAfterChk);
                        l_objView.ShowFolderSelTreeView(sysTreeView_FolderList.Nodes, sysTreeView_FolderList.ImageList);
                    }
                    l_objView.ShowDialog(this);
                    if (l_objView.ExportCanceled)
                        return;

                    RunExport(GetExportInfo(l_objView, p_objItemId));
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowExportOptions", ex);
            }
        }

        /// <summary>
        /// What the export dialog chose, as ViewManager.Export takes it: the format and its writer, the kind of
        /// export, the naming convention, and the destination (a .pst file, or a folder for the other formats).
        /// </summary>
        internal static Common.ExportInfo GetExportInfo(ExportOptionView p_objView, object p_objItemId)
        {
            Common.ExportInfo l_objExpInfo = new Common.ExportInfo();
            l_objExpInfo.ExpAs = p_objView.ExpAs;
            l_objExpInfo.ExportType = p_objView.ExpType;
            l_objExpInfo.NameConv = p_objView.NameConv;
            l_objExpInfo.ExportItem = p_objItemId;
            l_objExpInfo.WriterName = p_objView.ExpAs.ToString();
            if (p_objView.ExpAs == Common.ExportAs.PST)
            {
                l_objExpInfo.DestFilePath = p_objView.DestPath;
                l_objExpInfo.DestFolderPath = Path.GetDirectoryName(p_objView.DestPath);
                l_objExpInfo.DestFileNameWithOutExt = Path.GetFileNameWithoutExtension(p_objView.DestPath);
            }
            else
            {
                l_objExpInfo.DestFolderPath = p_objView.DestPath;
            }
            l_objExpInfo.ShortFolderPath = l_objExpInfo.DestFolderPath;
            return l_objExpInfo;
        }

        /// <summary>
        /// Runs ViewManager.Export off the UI thread and shows the export progress window until it ends.
        /// </summary>
        internal void RunExport(Common.ExportInfo p_objExpInfo)
        {
            try
            {
                ExportProgressViewObj = new ExportProgressView();
                ViewManager.m_ExpStopFlag = false;
                ViewManager.ExportFlag = true;
                ExportProgressView l_objProgressView = ExportProgressViewObj;
                Thread l_objThread = new Thread(delegate ()
                {
                    ViewManager.Export(p_objExpInfo);
                    l_objProgressView.BeginInvoke(new MethodInvoker(l_objProgressView.Close));
                });
                l_objThread.IsBackground = true;
                // Started once the window is shown, so that it can be closed from the thread when the export ends.
                l_objProgressView.Shown += delegate { l_objThread.Start(); };
                l_objProgressView.ShowDialog(this);
                l_objThread.Join();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "RunExport", ex);
            }
            finally
            {
                ViewManager.ResetReaders();
                ViewManager.ExportFlag = false;
                ExportProgressViewObj = null;
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// A folder ticked in the export dialog's tree joins the folders to export.
        /// </summary>
        private void ExportOptionView_TreeViewAfterChk(TreeNode p_objNode)
        {
            try
            {
                Common.NodeInfo l_objNodeInfo = p_objNode.Tag as Common.NodeInfo;
                if (l_objNodeInfo != null && l_objNodeInfo.Nodetype == Common.NodeType.Folder)
                    ViewManager.AddFolderIdToSelectedList(((Folder)l_objNodeInfo.Fldr).m_objFolderID, true);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportOptionView_TreeViewAfterChk", ex);
            }
        }

        /// <summary>
        /// File > Export: the ticked items when there are any, else the folders ticked in the dialog.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowExportOptions(ViewManager.IsItemsSelected() ? Common.ExportType.ExpSelectedItems : Common.ExportType.ExpFolders, null);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// Export in a row's context menu: the item of that row.
        /// </summary>
        private void exportItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowExportOptions(Common.ExportType.ExpCurrentItem, ContextMenuItemId);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "exportItemToolStripMenuItem_Click", ex);
            }
        }
        #endregion
    }
}
