/*
 * Contact preview tab control that shows a contact's normal view, property view and attachment
 * view on three tab pages built in its designer part. The constructor lays out the designer
 * controls, then init installs the tab-control presenter, gives the property view a
 * contact-specific presenter and calls initTabPages. When the control loads, the three contact
 * tabs are made visible.
 */
namespace GalneVan.Widgets.BriroNex.TabControls
{
    using System;
    using System.Windows.Forms;
    using TORTEZA.SysMessagingItems;
    using GalneVan.Widgets.BriroNex;
    using GalneVan.Widgets.BriroNex.TabControls.Presenter;
    using GalneVan.Widgets.BriroNex.TabPages.Presenter;

    public partial class SysContactPreviewTabControl : SysPreviewTabControl
    {
        /// <summary>
        /// Set first to a fixed string, then replaced in init by the runtime type name, so a
        /// subclass logs under its own name.
        /// </summary>
        private string CLASS_NAME;

        #region Construction && Destruction

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        public SysContactPreviewTabControl()
        {
            this.CLASS_NAME = "SysContactPreviewTabControl";
            // Must run before init, which uses m_ContactPropertyView created here.
            this.InitializeComponent();

            this.init();
        }

        private void init()
        {
            try
            {
                this.CLASS_NAME = Convert.ToString(this.GetType().Name);

                this.ObjTabControlPresenter = new GalneVan.Widgets.BriroNex.TabControls.Presenter.SysContactPreviewTabControlPresenter();

                // Set after construction because PropertiesView's createPresenter leaves its
                // presenter null.
                this.m_ContactPropertyView.ObjViewPresenter = new ContactPropertyViewPresenter();
                this.initTabPages();

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "init", ex);
            }
        }

        #endregion

        /// <summary>
        /// Clears the tabs first, then turns each tab on by passing the Name of the view it holds.
        /// </summary>
        public void ShowAllContactTabs()
        {
            this.ClearAllTabs();
            base.SetTabVisiblity(this.normalContactView1.Name, true);
            base.SetTabVisiblity(this.m_ContactPropertyView.Name, true);
            base.SetTabVisiblity(this.m_ObjAttachmentView.Name, true);
        }
        public void ShowAllContactTabsWithComments()
        {
            this.ClearAllTabs();
            base.SetTabVisiblity(this.normalContactView1.Name, true);
            base.SetTabVisiblity(this.m_ContactPropertyView.Name, true);
            base.SetTabVisiblity(this.m_ObjAttachmentView.Name, true);
            // Same three tabs as ShowAllContactTabs, plus the comments view from the base class.
            base.SetTabVisiblity(this.m_commentsView.Name, true);
        }
        /// <summary>
        /// Wired to Load in the designer part; any error from showing the tabs is logged.
        /// </summary>
        private void SysContactPreviewTabControl_Load(object sender, EventArgs e)
        {
            string METHOD_NAME = "SysContactPreviewTabControl_Load";
            try
            {
                this.ShowAllContactTabs();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, METHOD_NAME, ex);
            }
        }
    }
}
