using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysTreeView;
using Logger;
using TORTEZA.SysMessagingItems;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The main window in the style of Outlook: a menu, navigation panels with one tree per item kind,
    /// a list pane and a preview pane. ViewManager calls back into it to fill the trees and the panes.
    /// </summary>
    public partial class OutlookStyleUIView : Form
    {
        #region variable
        private const string CLASS_NAME = "OutlookStyleUIView";
        private static ExceptionLogger m_LogObj;
        private NavigatorPresenter m_NavigatorPresenterObj;

        /// <summary>
        /// Navigation panels: panel name, resource key of its caption, its tree, and the list and preview views it shows.
        /// </summary>
        private static readonly string[][] m_strNavigationPanels = new string[][]
        {
            new string[] { "exNavigationPanel_Mail", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL, "sysTreeView_Mails", "MailsViewUserControl", "MailViewUserControl" },
            new string[] { "exNavigationPanel_Calendar", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR, "sysTreeView_Calendar", "CalendarsViewUserControl", "CalendarViewUserControl" },
            new string[] { "exNavigationPanel_Contacts", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS, "sysTreeView_Contacts", "ContactsViewUserControl", "ContactViewUserControl" },
            new string[] { "exNavigationPanel_Tasks", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS, "sysTreeView_Tasks", "TasksViewUserControl", "TaskViewUserControl" },
            new string[] { "exNavigationPanel_Notes", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES, "sysTreeView_Notes", "NotesViewUserControl", "NoteViewUserControl" },
            new string[] { "exNavigationPanel_Journal", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL, "sysTreeView_Journal", "JournalsViewUserControl", "JournalViewUserControl" },
            new string[] { "exNavigationPanel_FolderList", ResourceMapper.OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST, "sysTreeView_FolderList", "MailsViewUserControl", "MailViewUserControl" }
        };

        /// <summary>
        /// The trees by name: one per item kind and the folder list.
        /// </summary>
        private Dictionary<string, SysTreeView> m_dictTrees = new Dictionary<string, SysTreeView>();

        /// <summary>
        /// Item whose context menu is shown.
        /// </summary>
        internal object ContextMenuItemId;

        /// <summary>
        /// Progress windows that are open while a scan or an export runs.
        /// </summary>
        internal ScanProgressView ScanProgressViewObj;
        internal ExportProgressView ExportProgressViewObj;
        #endregion

        #region constructor
        public OutlookStyleUIView()
        {
            m_LogObj = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            Init();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the trees and the navigation buttons, sets the texts from the resources and registers
        /// the window with ViewManager.
        /// </summary>
        private void Init()
        {
            try
            {
                if (Common.ClassObjects.ResourceStrManager == null)
                {
                    Common.ClassObjects.ResourceStrManager = new PelneFen.ClassResourceManager(
                        this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
                }
                this.Text = Common.Strings.Company + " " + Common.Strings.Product;
                fileToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText);
                addFileToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_ADD_FILE);
                exportToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_EXPORT);
                exportItemToolStripMenuItem.Text = exportToolStripMenuItem.Text;
                closeToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_CLOSE);
                exitToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_EXIT);
                viewToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_SWITCH_VIEW);
                horizontalToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL);
                verticalToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL);
                helpToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText);
                helpTopicsToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_HELP);
                aboutToolStripMenuItem.Text = GetResourceString(ResourceMapper.OUTLOOKSTYLEUIFORM_ABOUT_US);
                buyToolStripMenuItem.Text = GetResourceString(ResourceMapper.COMMON_ACTION_BUY);

                sysTreeView_FolderList.Name = "sysTreeView_FolderList";
                foreach (string[] l_strPanel in m_strNavigationPanels)
                {
                    SysTreeView l_objTree = l_strPanel[2] == sysTreeView_FolderList.Name ? sysTreeView_FolderList : new SysTreeView();
                    l_objTree.Name = l_strPanel[2];
                    l_objTree.Dock = DockStyle.Fill;
                    l_objTree.HideSelection = false;
                    l_objTree.Visible = false;
                    l_objTree.CheckBoxes = true;
                    l_objTree.AfterSelect += new TreeViewEventHandler(this.sysTreeView_AfterSelect);
                    l_objTree.AfterCheck += new TreeViewEventHandler(this.sysTreeView_AfterCheck);
                    m_dictTrees[l_objTree.Name] = l_objTree;
                    panel_Trees.Controls.Add(l_objTree);

                    SysButton l_objButton = new SysButton();
                    l_objButton.Name = l_strPanel[0];
                    l_objButton.Text = GetResourceString(l_strPanel[1]);
                    l_objButton.Tag = l_strPanel;
                    l_objButton.Dock = DockStyle.Top;
                    l_objButton.Height = 28;
                    l_objButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    l_objButton.Click += new EventHandler(this.NavigationPanel_Click);
                    panel_NavigationButtons.Controls.Add(l_objButton);
                    l_objButton.BringToFront();
                }
                panel_NavigationButtons.Height = 28 * m_strNavigationPanels.Length;

                ViewManager.StoreOutlookStyleUiObj(this);
                m_NavigatorPresenterObj = new NavigatorPresenter(this);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// Gets a text of the string resources in the application's language.
        /// </summary>
        private string GetResourceString(string p_strKey)
        {
            return Common.ClassObjects.ResourceStrManager.GetString(p_strKey, Common.Strings.AppLanguage);
        }

        /// <summary>
        /// Shows the navigation panel of the given button: its tree, its caption and its views.
        /// </summary>
        private void ShowNavigationPanel(SysButton p_objButton)
        {
            string[] l_strPanel = (string[])p_objButton.Tag;
            Common.CurrentContext = l_strPanel[0];
            sysLabel_NavigationHeader.Text = p_objButton.Text;
            foreach (SysTreeView l_objTree in m_dictTrees.Values)
            {
                l_objTree.Visible = l_objTree.Name == l_strPanel[2];
            }
            m_NavigatorPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { l_strPanel[3], l_strPanel[4] }, true);
        }

        /// <summary>
        /// Gets the navigation panel of a folder's item kind: its tree (besides the folder list) and its views.
        /// </summary>
        private string[] GetPanelOfFolder(Folder p_objFolder)
        {
            switch (p_objFolder.m_FolderType)
            {
                case FolderType.FolderTypeCalendar:
                    return m_strNavigationPanels[1];
                case FolderType.FolderTypeContact:
                    return m_strNavigationPanels[2];
                case FolderType.FolderTypeTask:
                    return m_strNavigationPanels[3];
                case FolderType.FolderTypeNotes:
                    return m_strNavigationPanels[4];
                case FolderType.FolderTypeJournal:
                    return m_strNavigationPanels[5];
                default:
                    return m_strNavigationPanels[0];
            }
        }

        /// <summary>
        /// Gets the tree in which a folder of this type is shown besides the folder list.
        /// </summary>
        private SysTreeView GetTreeOfFolder(Folder p_objFolder)
        {
            return m_dictTrees[GetPanelOfFolder(p_objFolder)[2]];
        }

        /// <summary>
        /// Adds a node to a tree: a file at the root, a mailbox under its file, a folder under its parent folder or else its mailbox.
        /// </summary>
        private void AddNode(SysTreeView p_objTree, Common.NodeInfo p_NodeInfo)
        {
            TreeNode l_objFileNode = p_objTree.Nodes[p_NodeInfo.FilePath];
            switch (p_NodeInfo.Nodetype)
            {
                case Common.NodeType.FileNode:
                    if (l_objFileNode == null)
                        p_objTree.Nodes.Add(p_NodeInfo.FilePath, Path.GetFileName(p_NodeInfo.FilePath)).Tag = p_NodeInfo;
                    break;
                case Common.NodeType.Mailbox:
                    Mailbox l_objMailbox = (Mailbox)p_NodeInfo.Fldr;
                    l_objFileNode.Nodes.Add(l_objMailbox.m_objMailboxID.GetUniqueID(), l_objMailbox.m_strMailboxName).Tag = p_NodeInfo;
                    break;
                case Common.NodeType.Folder:
                    Folder l_objFolder = (Folder)p_NodeInfo.Fldr;
                    TreeNode[] l_objMailboxNodes = l_objFileNode.Nodes.Find(l_objFolder.m_objFolderID.m_objMailboxId.GetUniqueID(), false);
                    TreeNode l_objParent = l_objMailboxNodes.Length > 0 ? l_objMailboxNodes[0] : l_objFileNode;
                    l_objParent = FindFolderNode(l_objParent.Nodes, l_objFolder.m_strParentFolderID) ?? l_objParent;
                    l_objParent.Nodes.Add(ViewManager.GetUniqueFolderID(l_objFolder.m_objFolderID), l_objFolder.m_strFolderName).Tag = p_NodeInfo;
                    break;
            }
        }

        /// <summary>
        /// Finds the node of a folder by the reader's folder id (Folder.m_strFolderID) among the given
        /// nodes and their children; null when the folder is not in the tree.
        /// </summary>
        private TreeNode FindFolderNode(TreeNodeCollection p_objNodes, string p_strFolderID)
        {
            foreach (TreeNode l_objNode in p_objNodes)
            {
                Folder l_objFolder = ((Common.NodeInfo)l_objNode.Tag).Fldr as Folder;
                if (l_objFolder != null && l_objFolder.m_objFolderID.m_strFolderID == p_strFolderID)
                    return l_objNode;
                TreeNode l_objFound = FindFolderNode(l_objNode.Nodes, p_strFolderID);
                if (l_objFound != null)
                    return l_objFound;
            }
            return null;
        }
        #endregion

        #region ViewManager callbacks
        /// <summary>
        /// Adds a file, mailbox or folder node to the trees: files and mailboxes to every tree, a folder to the
        /// folder list and to the tree of its kind.
        /// </summary>
        internal void AddFolderToTreeView(Common.NodeInfo p_NodeInfo)
        {
            try
            {
                if (p_NodeInfo.Nodetype == Common.NodeType.Folder)
                {
                    AddNode(sysTreeView_FolderList, p_NodeInfo);
                    AddNode(GetTreeOfFolder((Folder)p_NodeInfo.Fldr), p_NodeInfo);
                }
                else
                {
                    foreach (SysTreeView l_objTree in m_dictTrees.Values)
                        AddNode(l_objTree, p_NodeInfo);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "AddFolderToTreeView", ex);
            }
        }

        /// <summary>
        /// Checks or unchecks the selected node of a tree (of the folder list while that is shown).
        /// </summary>
        internal void CheckSelectedTreeViewNode(Common.TreeName p_TreeName, bool p_Checked)
        {
            try
            {
                TreeNode l_objNode = (sysTreeView_FolderList.Visible ? sysTreeView_FolderList : m_dictTrees[p_TreeName.ToString()]).SelectedNode;
                if (l_objNode != null)
                    l_objNode.Checked = p_Checked;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CheckSelectedTreeViewNode", ex);
            }
        }

        /// <summary>
        /// Finds a folder in the folder list by its unique folder id under the node of its file.
        /// </summary>
        /// <param name="p_strUniqueFolderId">unique folder id (ViewManager.GetUniqueFolderID: reader, mailbox, folder)</param>
        /// <param name="p_strSrcFilePath">path of the file the folder belongs to</param>
        /// <param name="p_strFolderPath">path of the folder in the tree</param>
        /// <returns>the Folder, or null when it is not in the tree</returns>
        internal object GetFolderFromFolderListTreeView(string p_strUniqueFolderId, string p_strSrcFilePath, out string p_strFolderPath)
        {
            p_strFolderPath = string.Empty;
            try
            {
                TreeNode l_objFileNode = sysTreeView_FolderList.Nodes[p_strSrcFilePath];
                TreeNode[] l_objNodes = l_objFileNode == null ? new TreeNode[0] : l_objFileNode.Nodes.Find(p_strUniqueFolderId, true);
                if (l_objNodes.Length > 0)
                {
                    // the path of the names: a folder node's text also shows its item count
                    for (TreeNode l_objNode = l_objNodes[0]; l_objNode != null; l_objNode = l_objNode.Parent)
                    {
                        Common.NodeInfo l_objInfo = l_objNode.Tag as Common.NodeInfo;
                        bool l_bFolder = l_objInfo != null && l_objInfo.Nodetype == Common.NodeType.Folder;
                        p_strFolderPath = (l_bFolder ? ((Folder)l_objInfo.Fldr).m_strFolderName : l_objNode.Text) + (p_strFolderPath.Length > 0 ? sysTreeView_FolderList.PathSeparator + p_strFolderPath : string.Empty);
                    }
                    return ((Common.NodeInfo)l_objNodes[0].Tag).Fldr;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetFolderFromFolderListTreeView", ex);
            }
            return null;
        }

        /// <summary>
        /// Shows the item count of a folder after its name, in every tree that holds it.
        /// </summary>
        internal void SetFolderItemCount(FolderID p_objFolderID, string p_strFilePath, uint p_uiItemCount)
        {
            try
            {
                foreach (SysTreeView l_objTree in m_dictTrees.Values)
                {
                    TreeNode l_objFileNode = l_objTree.Nodes[p_strFilePath];
                    if (l_objFileNode == null)
                        continue;
                    foreach (TreeNode l_objNode in l_objFileNode.Nodes.Find(ViewManager.GetUniqueFolderID(p_objFolderID), true))
                    {
                        Common.NodeInfo l_objNodeInfo = (Common.NodeInfo)l_objNode.Tag;
                        l_objNodeInfo.FolderComplete = true;
                        l_objNode.Text = ((Folder)l_objNodeInfo.Fldr).m_strFolderName + " (" + p_uiItemCount + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetFolderItemCount", ex);
            }
        }

        /// <summary>
        /// Shows the scan progress in the scan progress window while it is open.
        /// </summary>
        internal void SetScanProgress(int p_iPercent)
        {
            try
            {
                if (ScanProgressViewObj != null)
                    ScanProgressViewObj.Progress = p_iPercent;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetScanProgress", ex);
            }
        }

        /// <summary>
        /// Shows the context menu of a list row at the mouse position.
        /// </summary>
        internal void ShowContextMenu(object p_objItemId)
        {
            try
            {
                ContextMenuItemId = p_objItemId;
                contextMenuStrip_Item.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowContextMenu", ex);
            }
        }

        /// <summary>
        /// Shows the count of exported items in the export progress window while it is open (the export
        /// runs on a thread of its own, so the window is updated on the UI thread).
        /// </summary>
        internal void UpdateItmCntInExpPrg(string p_strItemCount)
        {
            try
            {
                if (InvokeRequired)
                    BeginInvoke(new Action<string>(UpdateItmCntInExpPrg), p_strItemCount);
                else if (ExportProgressViewObj != null)
                    ExportProgressViewObj.ItemCount = p_strItemCount;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateItmCntInExpPrg", ex);
            }
        }

        /// <summary>
        /// Shows the folder being exported in the export progress window while it is open (on the UI thread).
        /// </summary>
        internal void UpdateFolderNmInExpPrg(string p_strFolderName)
        {
            try
            {
                if (InvokeRequired)
                    BeginInvoke(new Action<string>(UpdateFolderNmInExpPrg), p_strFolderName);
                else if (ExportProgressViewObj != null)
                    ExportProgressViewObj.FolderName = p_strFolderName;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", ex);
            }
        }

        /// <summary>
        /// Gets where a view is shown: a list in the list pane, a preview or detail view in the preview pane.
        /// </summary>
        internal ViewAttributes GetViewAttributes(string p_strViewName)
        {
            UserControlViewAttributes l_objAttributes = new UserControlViewAttributes();
            l_objAttributes.ViewParent = this;
            l_objAttributes.ViewContainer = p_strViewName.EndsWith("sViewUserControl") ? panel_List : panel_Preview;
            return l_objAttributes;
        }

        /// <summary>
        /// Docks a view in its container in place of the view shown there, or takes it away.
        /// </summary>
        internal void ShowView(IView p_objView, bool p_bShow)
        {
            try
            {
                MVPUserControlView l_objView = (MVPUserControlView)p_objView;
                if (!p_bShow)
                {
                    l_objView.ViewContainer.Controls.Remove(l_objView);
                }
                else if (l_objView.Parent != l_objView.ViewContainer)
                {
                    l_objView.ViewContainer.Controls.Clear();
                    l_objView.Dock = DockStyle.Fill;
                    l_objView.ViewContainer.Controls.Add(l_objView);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowView", ex);
            }
        }
        #endregion

        #region event handlers
        private void OutlookStyleUIView_Load(object sender, EventArgs e)
        {
            try
            {
                ShowNavigationPanel((SysButton)panel_NavigationButtons.Controls[m_strNavigationPanels[0][0]]);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "OutlookStyleUIView_Load", ex);
            }
        }

        private void NavigationPanel_Click(object sender, EventArgs e)
        {
            try
            {
                ShowNavigationPanel((SysButton)sender);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "NavigationPanel_Click", ex);
            }
        }

        private void sysTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                Common.NodeInfo l_objNodeInfo = e.Node.Tag as Common.NodeInfo;
                if (l_objNodeInfo != null && l_objNodeInfo.Nodetype == Common.NodeType.Folder)
                {
                    // the list and preview of the folder's kind (the folder list holds every kind)
                    string[] l_strPanel = GetPanelOfFolder((Folder)l_objNodeInfo.Fldr);
                    m_NavigatorPresenterObj.OutlookStyleUIObj_NavigationPanelClicked(new string[] { l_strPanel[3], l_strPanel[4] }, true);
                    ViewManager.GetFolderItems(l_objNodeInfo);
                    ViewManager.StoreCkBoxValue(l_strPanel[3], e.Node.Checked);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysTreeView_AfterSelect", ex);
            }
        }

        /// <summary>
        /// A ticked folder is selected for export; when it is the folder shown, its rows and the list's
        /// header check box follow.
        /// </summary>
        private void sysTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                Common.NodeInfo l_objNodeInfo = e.Node.Tag as Common.NodeInfo;
                if (l_objNodeInfo == null || l_objNodeInfo.Nodetype != Common.NodeType.Folder)
                    return;
                Folder l_objFolder = (Folder)l_objNodeInfo.Fldr;
                ViewManager.AddFolderIdToSelectedList(l_objFolder.m_objFolderID, e.Node.Checked);
                if (e.Node == e.Node.TreeView.SelectedNode)
                {
                    string l_strListView = GetPanelOfFolder(l_objFolder)[3];
                    ViewManager.CheckCKBox(l_strListView, e.Node.Checked);
                    ViewManager.StoreCkBoxValue(l_strListView, e.Node.Checked);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysTreeView_AfterCheck", ex);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "exitToolStripMenuItem_Click", ex);
            }
        }

        private void horizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                splitContainer_ListPreview.Orientation = Orientation.Horizontal;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "horizontalToolStripMenuItem_Click", ex);
            }
        }

        private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                splitContainer_ListPreview.Orientation = Orientation.Vertical;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "verticalToolStripMenuItem_Click", ex);
            }
        }

        private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show(this, GetResourceString("OUTLOOKSTYLEUIFORM_NO_HELP"), helpTopicsToolStripMenuItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "helpTopicsToolStripMenuItem_Click", ex);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show(this, Common.Strings.Product + Environment.NewLine + Common.Strings.Company, aboutToolStripMenuItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "aboutToolStripMenuItem_Click", ex);
            }
        }

        private void buyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                new View.ViewerProView().ShowDialog(this);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "buyToolStripMenuItem_Click", ex);
            }
        }
        #endregion
    }
}
