using System;
using System.Threading;
using System.Windows.Forms;
using GalneVan.Tools.SysTreeView;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The main window's File > Add File and File > Close: the scan of a file runs on a worker thread
    /// while the scan progress window is open (ViewManager adds the tree nodes through Invoke).
    /// </summary>
    public partial class OutlookStyleUIView
    {
        #region scan
        /// <summary>
        /// Scans a file with ViewManager.Scan on a worker thread while the scan progress window is
        /// shown; the window closes when the scan returns.
        /// </summary>
        internal void ScanFile(string p_strFilePath)
        {
            try
            {
                ScanProgressView l_objProgressView = new ScanProgressView(p_strFilePath);
                Thread l_objScanThread = new Thread(delegate ()
                {
                    ViewManager.Scan(p_strFilePath);
                    this.BeginInvoke(new MethodInvoker(l_objProgressView.ScanReturned));
                });
                l_objScanThread.IsBackground = true;
                l_objProgressView.Shown += delegate { l_objScanThread.Start(); };
                ScanProgressViewObj = l_objProgressView;
                l_objProgressView.ShowDialog(this);
                ScanProgressViewObj = null;
                l_objProgressView.Dispose();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ScanFile", ex);
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// File > Add File: picks a file and a scan mode, then scans the file.
        /// </summary>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (AddFileView l_objAddFileView = new AddFileView())
                {
                    l_objAddFileView.ShowDialog(this);
                    if (!l_objAddFileView.AddFileCanceled && !string.IsNullOrEmpty(l_objAddFileView.SelectedFilePath))
                        ScanFile(l_objAddFileView.SelectedFilePath);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// File > Close: removes the file of the selected node from ViewManager and from the trees.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode l_objNode = null;
                foreach (SysTreeView l_objTree in m_dictTrees.Values)
                {
                    if (l_objTree.Visible)
                        l_objNode = l_objTree.SelectedNode;
                }
                if (l_objNode == null)
                    return;
                string l_strFilePath = ((Common.NodeInfo)l_objNode.Tag).FilePath;
                ViewManager.RemoveFileInfoFrmDtStruct(l_strFilePath);
                foreach (SysTreeView l_objTree in m_dictTrees.Values)
                    l_objTree.Nodes.RemoveByKey(l_strFilePath);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "closeToolStripMenuItem_Click", ex);
            }
        }
        #endregion
    }
}
