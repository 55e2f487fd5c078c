using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.BriroNex.TabControls.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.View;

namespace GalneVan.Widgets.BriroNex.TabControls
{
    /// <summary>
    /// Base of the preview tab controls: a tab control whose tabs are views; the item set to view goes
    /// through each shown tab's presenter into its view. It holds the normal, hex, properties and comments
    /// tabs; the derived controls add theirs. A tab's display name is the string resource named
    /// after its view.
    /// </summary>
    public class SysPreviewTabControl : MVPUserControlView
    {
        #region Members
        private string CLASS_NAME = "SysPreviewTabControl";

        public static string AppDestinationPath;
        public static string PreviewFolderPath;
        public static string Image_NoPreviewAvailableFilePath;
        public static string DSOFramerDllPath;
        public static string Image_HomePageFilePath;
        public static bool IsFirstImage;

        protected TabControl m_tabControl;
        protected ViewUserControl m_normalMailView;
        protected ViewUserControl m_hexView;
        protected ViewUserControl m_mailPropertiesView;
        protected ViewUserControl m_commentsView;

        /// <summary>
        /// Every tab page by the name of its view, shown or not.
        /// </summary>
        private Dictionary<string, TabPage> m_dictTabPages = new Dictionary<string, TabPage>();

        public SysPreviewTabControlPresenter ObjTabControlPresenter { get; set; }

        public delegate object RequestItem(object p_objId);
        public delegate void ShowProcessing(string p_strItemType);
        public delegate void HideProcessing(string p_strItemType);

        /// <summary>
        /// Asks for an item (an attachment) by its id.
        /// </summary>
        public event RequestItem OnRequestItem;
        public event ShowProcessing OnShowProcessing;
        public event HideProcessing OnHideProcessing;
        #endregion

        #region Constructors
        public SysPreviewTabControl()
        {
            m_tabControl = new TabControl();
            m_tabControl.Dock = DockStyle.Fill;
            m_normalMailView = AddTab(new NormalMailView(), "m_normalMailView");
            m_hexView = AddTab(new HexView(), "m_hexView");
            m_mailPropertiesView = AddTab(new PropertiesView(), "m_mailPropertiesView");
            m_commentsView = AddTab(new ViewUserControl(), "m_commentsView");
            this.Controls.Add(m_tabControl);
        }

        public SysPreviewTabControl(string p_AppDestinationPath, string p_PreviewFolderPath)
            : this()
        {
            AppDestinationPath = p_AppDestinationPath;
            PreviewFolderPath = p_PreviewFolderPath;
        }
        #endregion

        #region Methods
        private ViewUserControl AddTab(ViewUserControl p_objView, string p_strName)
        {
            TabPage l_objPage = new TabPage(p_strName);
            p_objView.Name = p_strName;
            p_objView.Dock = DockStyle.Fill;
            l_objPage.Controls.Add(p_objView);
            m_tabControl.Controls.Add(l_objPage);
            return p_objView;
        }

        /// <summary>
        /// Collects the tab pages of the tab control by the names of their views and gives them their
        /// display names.
        /// </summary>
        protected void initTabPages()
        {
            foreach (TabPage l_objPage in m_tabControl.TabPages)
            {
                if (l_objPage.Controls.Count > 0)
                {
                    m_dictTabPages[l_objPage.Controls[0].Name] = l_objPage;
                    l_objPage.Text = Properties.Resources.ResourceManager.GetString(l_objPage.Controls[0].Name) ?? l_objPage.Text;
                }
            }
        }

        /// <summary>
        /// Hides every tab.
        /// </summary>
        protected void ClearAllTabs()
        {
            m_tabControl.TabPages.Clear();
        }

        /// <summary>
        /// Shows or hides the tab of the named view.
        /// </summary>
        protected void SetTabVisiblity(string p_strViewName, bool p_bVisible)
        {
            TabPage l_objPage = m_dictTabPages[p_strViewName];
            if (p_bVisible && !m_tabControl.TabPages.Contains(l_objPage))
                m_tabControl.TabPages.Add(l_objPage);
            else if (!p_bVisible)
                m_tabControl.TabPages.Remove(l_objPage);
        }

        protected bool GetTabVisiblity(string p_strViewName)
        {
            return m_tabControl.TabPages.Contains(m_dictTabPages[p_strViewName]);
        }

        protected string GetTabDisplayName(string p_strViewName)
        {
            return m_dictTabPages[p_strViewName].Text;
        }

        /// <summary>
        /// Shows an item in every shown tab (a tab without a presenter shows the item itself); null
        /// clears the tabs. The .eml files of the mails go to AppDestinationPath, the preview files
        /// to PreviewFolderPath.
        /// </summary>
        public void SetObjectToView(object p_objectToView)
        {
            try
            {
                if (OnShowProcessing != null)
                    OnShowProcessing(string.Empty);
                MessageClass.str_AppDestinationPath = AppDestinationPath;
                MessageClass.str_AppFilePreviewPath = PreviewFolderPath;
                SelriVel.UI.MailPreview.MailControl.m_strPreViewFolderPath = PreviewFolderPath;
                Directory.CreateDirectory(AppDestinationPath);
                Directory.CreateDirectory(PreviewFolderPath);
                foreach (TabPage l_objPage in m_tabControl.TabPages)
                {
                    ViewUserControl l_objView = (ViewUserControl)l_objPage.Controls[0];
                    l_objView.ResetControl();
                    if (p_objectToView != null && l_objView.ObjViewPresenter != null)
                    {
                        l_objView.ObjViewPresenter.RequestItemHandler = OnRequestItem;
                        l_objView.IsViewAlreadyLoaded = l_objView.LoadViewDetails(l_objView.ObjViewPresenter.InitViewDetails(p_objectToView));
                    }
                    else if (p_objectToView != null)
                    {
                        l_objView.IsViewAlreadyLoaded = l_objView.LoadViewDetails(p_objectToView);
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "SetObjectToView", ex);
            }
            finally
            {
                if (OnHideProcessing != null)
                    OnHideProcessing(string.Empty);
            }
        }
        #endregion
    }
}
