/*
 * A Windows Forms user control that adds five mail tabs (message header, MIME, HTML, RTF and
 * attachments) to the tabs it inherits from SysPreviewTabControl. Both constructors call init.
 * init builds the designer layout, installs mail presenters for the tab control and the inherited
 * hex view, and then calls initTabPages. Each tab is shown or hidden by passing its view's Name to
 * the inherited GetTabVisiblity and SetTabVisiblity, from both the Show properties and the
 * Show...Tabs methods. On Load the control shows every mail tab except comments. Errors during
 * construction, init and Load are logged through MainUserControl.LogError and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.TabControls.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.View;

namespace GalneVan.Widgets.BriroNex.TabControls
{
    /// <summary>
    /// Inherits m_tabControl, m_hexView, m_normalMailView, m_mailPropertiesView, m_commentsView and
    /// the tab visibility helpers from SysPreviewTabControl, and adds the five mail views declared
    /// below.
    /// </summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        private IContainer components;
        TabPage tabPageMessageHeaderView;
        /// <summary>
        /// Each view is docked to fill its own tab page, and its Name is the key used to show, hide
        /// or look up that tab.
        /// </summary>
        private MessageHeaderView m_messageHeaderView;
        TabPage tabPageMIMEView;
        TabPage tabPageHTMLView;
        TabPage tabPageRTFView;
        private MIMEView m_mimeView;
        private HTMLView m_htmlView;
        private RTFView m_rtfView;
        TabPage tabPageAttachmentView;
        private AttachmentView m_attachmentView;

        /// <summary>
        /// Tag written into every error log from this class. The constructors set it, and init then
        /// replaces it with the runtime type name, so a subclass logs under its own name.
        /// </summary>
        private string CLASS_NAME;

        #region Methods
            #region Dispose(bool disposing)
            /// <override/>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void Dispose(bool disposing)
            {

                // Managed children in components are released only on an explicit dispose; the
                // base class then releases the rest.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            #endregion
        #endregion

        #region Component Designer generated code

        #region InitializeComponent()

        // ATTENTION: The following procedure is required by the Windows Form Designer.
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {

            this.tabPageMessageHeaderView = new System.Windows.Forms.TabPage();
            this.m_messageHeaderView = new GalneVan.Widgets.BriroNex.TabPages.View.MessageHeaderView();
            this.tabPageMIMEView = new System.Windows.Forms.TabPage();
            this.m_mimeView = new GalneVan.Widgets.BriroNex.TabPages.View.MIMEView();
            this.tabPageHTMLView = new System.Windows.Forms.TabPage();
            this.m_htmlView = new GalneVan.Widgets.BriroNex.TabPages.View.HTMLView();
            this.tabPageRTFView = new System.Windows.Forms.TabPage();
            this.m_rtfView = new GalneVan.Widgets.BriroNex.TabPages.View.RTFView();
            this.tabPageAttachmentView = new System.Windows.Forms.TabPage();
            this.m_attachmentView = new GalneVan.Widgets.BriroNex.TabPages.View.AttachmentView();
            this.m_tabControl.SuspendLayout();
            this.tabPageMessageHeaderView.SuspendLayout();
            this.tabPageMIMEView.SuspendLayout();
            this.tabPageHTMLView.SuspendLayout();
            this.tabPageRTFView.SuspendLayout();
            this.tabPageAttachmentView.SuspendLayout();
            this.SuspendLayout();
            //
            // m_tabControl
            //
            this.m_tabControl.Controls.Add(this.tabPageMessageHeaderView);
            this.m_tabControl.Controls.Add(this.tabPageMIMEView);
            this.m_tabControl.Controls.Add(this.tabPageHTMLView);
            this.m_tabControl.Controls.Add(this.tabPageRTFView);
            this.m_tabControl.Controls.Add(this.tabPageAttachmentView);
            this.m_tabControl.Size = new System.Drawing.Size(896, 684);
            this.m_tabControl.Controls.SetChildIndex(this.tabPageAttachmentView, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPageRTFView, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPageHTMLView, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPageMIMEView, 0);
            this.m_tabControl.Controls.SetChildIndex(this.tabPageMessageHeaderView, 0);
            //
            // tabPageMessageHeaderView
            //
            this.tabPageMessageHeaderView.Controls.Add(this.m_messageHeaderView);
            this.tabPageMessageHeaderView.Location = new System.Drawing.Point(4, 34);
            this.tabPageMessageHeaderView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMessageHeaderView.Name = "tabPageMessageHeaderView";
            this.tabPageMessageHeaderView.Size = new System.Drawing.Size(0, 0);
            this.tabPageMessageHeaderView.TabIndex = 3;
            this.tabPageMessageHeaderView.Text = "tabPageMessageHeaderView";
            this.tabPageMessageHeaderView.UseVisualStyleBackColor = true;
            //
            // m_messageHeaderView
            //
            this.m_messageHeaderView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_messageHeaderView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_messageHeaderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_messageHeaderView.IsViewAlreadyLoaded = true;
            this.m_messageHeaderView.Location = new System.Drawing.Point(0, 0);
            this.m_messageHeaderView.Margin = new System.Windows.Forms.Padding(0);
            this.m_messageHeaderView.Name = "m_messageHeaderView";
            this.m_messageHeaderView.Size = new System.Drawing.Size(0, 0);
            this.m_messageHeaderView.TabIndex = 0;
            this.m_messageHeaderView.ViewContainer = null;
            this.m_messageHeaderView.ViewParent = null;
            //
            // tabPageMIMEView
            //
            this.tabPageMIMEView.Controls.Add(this.m_mimeView);
            this.tabPageMIMEView.Location = new System.Drawing.Point(4, 34);
            this.tabPageMIMEView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMIMEView.Name = "tabPageMIMEView";
            this.tabPageMIMEView.Size = new System.Drawing.Size(0, 0);
            this.tabPageMIMEView.TabIndex = 4;
            this.tabPageMIMEView.Text = "tabPageMIMEView";
            this.tabPageMIMEView.UseVisualStyleBackColor = true;
            //
            // m_mimeView
            //
            this.m_mimeView.AutoScroll = true;
            this.m_mimeView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_mimeView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_mimeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mimeView.IsViewAlreadyLoaded = false;
            this.m_mimeView.Location = new System.Drawing.Point(0, 0);
            this.m_mimeView.Margin = new System.Windows.Forms.Padding(0);
            this.m_mimeView.Name = "m_mimeView";
            this.m_mimeView.Size = new System.Drawing.Size(0, 0);
            this.m_mimeView.TabIndex = 0;
            this.m_mimeView.ViewContainer = null;
            this.m_mimeView.ViewParent = null;
            //
            // tabPageHTMLView
            //
            this.tabPageHTMLView.Controls.Add(this.m_htmlView);
            this.tabPageHTMLView.Location = new System.Drawing.Point(4, 34);
            this.tabPageHTMLView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageHTMLView.Name = "tabPageHTMLView";
            this.tabPageHTMLView.Size = new System.Drawing.Size(0, 0);
            this.tabPageHTMLView.TabIndex = 5;
            this.tabPageHTMLView.Text = "tabPageHTMLView";
            this.tabPageHTMLView.UseVisualStyleBackColor = true;
            //
            // m_htmlView
            //
            this.m_htmlView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_htmlView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_htmlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_htmlView.IsViewAlreadyLoaded = false;
            this.m_htmlView.Location = new System.Drawing.Point(0, 0);
            this.m_htmlView.Margin = new System.Windows.Forms.Padding(0);
            this.m_htmlView.Name = "m_htmlView";
            this.m_htmlView.Size = new System.Drawing.Size(0, 0);
            this.m_htmlView.TabIndex = 0;
            this.m_htmlView.ViewContainer = null;
            this.m_htmlView.ViewParent = null;
            //
            // tabPageRTFView
            //
            this.tabPageRTFView.Controls.Add(this.m_rtfView);
            this.tabPageRTFView.Location = new System.Drawing.Point(4, 34);
            this.tabPageRTFView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageRTFView.Name = "tabPageRTFView";
            this.tabPageRTFView.Size = new System.Drawing.Size(0, 0);
            this.tabPageRTFView.TabIndex = 6;
            this.tabPageRTFView.Text = "tabPageRTFView";
            this.tabPageRTFView.UseVisualStyleBackColor = true;
            //
            // m_rtfView
            //
            this.m_rtfView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_rtfView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_rtfView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rtfView.IsViewAlreadyLoaded = false;
            this.m_rtfView.Location = new System.Drawing.Point(0, 0);
            this.m_rtfView.Margin = new System.Windows.Forms.Padding(0);
            this.m_rtfView.Name = "m_rtfView";
            this.m_rtfView.Size = new System.Drawing.Size(0, 0);
            this.m_rtfView.TabIndex = 0;
            this.m_rtfView.ViewContainer = null;
            this.m_rtfView.ViewParent = null;
            //
            // tabPageAttachmentView
            //
            this.tabPageAttachmentView.Controls.Add(this.m_attachmentView);
            this.tabPageAttachmentView.Location = new System.Drawing.Point(4, 34);
            this.tabPageAttachmentView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageAttachmentView.Name = "tabPageAttachmentView";
            this.tabPageAttachmentView.Size = new System.Drawing.Size(0, 0);
            this.tabPageAttachmentView.TabIndex = 7;
            this.tabPageAttachmentView.Text = "tabPageAttachmentView";
            this.tabPageAttachmentView.UseVisualStyleBackColor = true;
            //
            // m_attachmentView
            //
            this.m_attachmentView.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.m_attachmentView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_attachmentView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_attachmentView.IsViewAlreadyLoaded = true;
            this.m_attachmentView.Location = new System.Drawing.Point(0, 0);
            this.m_attachmentView.Margin = new System.Windows.Forms.Padding(0);
            this.m_attachmentView.Name = "m_attachmentView";
            this.m_attachmentView.Size = new System.Drawing.Size(0, 0);
            this.m_attachmentView.TabIndex = 0;
            this.m_attachmentView.ViewContainer = null;
            this.m_attachmentView.ViewParent = null;
            //
            // SysMailPreviewTabControl
            //
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "SysMailPreviewTabControl";
            this.Size = new System.Drawing.Size(896, 684);
            this.Load += new System.EventHandler(this.SysMailPreviewTabControl_Load);
            this.m_tabControl.ResumeLayout(false);
            this.tabPageMessageHeaderView.ResumeLayout(false);
            this.tabPageMIMEView.ResumeLayout(false);
            this.tabPageHTMLView.ResumeLayout(false);
            this.tabPageRTFView.ResumeLayout(false);
            this.tabPageAttachmentView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Properties

            /// <summary>
            /// Static, and backed by a static field on MessageClass, so a value set through any
            /// instance is seen by every instance.
            /// </summary>
            public static string AttachmentIconPathXML { [MethodImpl(MethodImplOptions.NoInlining)] get { return MessageClass.m_AttachIconPathXML; } [MethodImpl(MethodImplOptions.NoInlining)] set { MessageClass.m_AttachIconPathXML = value; } }

        #region MessageHeaderView properties

        /// <summary>
        /// The lookup key is the view's Name, "m_messageHeaderView", not the tab page's name. The
        /// getter and setter both pass that key to the inherited visibility helpers.
        /// </summary>
        [Description("Select true if you want to show the Message Header View")]
        [Category("MessageHeaderView")]
        public bool ShowMessageHeaderView { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_messageHeaderView.Name); return this.GetTabVisiblity(tabName); } [MethodImpl(MethodImplOptions.NoInlining)]set { String tabName = Convert.ToString(m_messageHeaderView.Name); this.SetTabVisiblity(tabName, value); } }

        /// <summary>
        /// Read-only: the text comes from the inherited GetTabDisplayName, keyed by the view's Name
        /// like ShowMessageHeaderView.
        /// </summary>
        [Category("MessageHeaderView")]
        [Description("Display can be changed from resource file")]
        public string MessageHeaderView_DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_messageHeaderView.Name); return this.GetTabDisplayName(tabName); } }

        #endregion MessageHeaderView properties

        #region MIMEView properties

        /// <summary>
        /// Keyed by the MIME view's Name, "m_mimeView", in the same way as ShowMessageHeaderView.
        /// </summary>
        [Description("Select true if you want to show the MIME View")]
        [Category("MIMEView")]
        public bool ShowMIMEView { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_mimeView.Name); return this.GetTabVisiblity(tabName); } [MethodImpl(MethodImplOptions.NoInlining)]set { String tabName = Convert.ToString(m_mimeView.Name); this.SetTabVisiblity(tabName, value); } }

        [Category("MIMEView")]
        [Description("Display can be changed from resource file")]
        public string MIMEView_DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_mimeView.Name); return this.GetTabDisplayName(tabName); } }

        #endregion MIMEView properties

        #region HTMLView properties

        /// <summary>
        /// Keyed by the HTML view's Name, "m_htmlView".
        /// </summary>
        [Description("Select true if you want to show the HTML View")]
        [Category("HTMLView")]
        public bool ShowHTMLView { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_htmlView.Name); return this.GetTabVisiblity(tabName); } [MethodImpl(MethodImplOptions.NoInlining)]set { String tabName = Convert.ToString(m_htmlView.Name); this.SetTabVisiblity(tabName, value); } }

        [Category("HTMLView")]
        [Description("Display can be changed from resource file")]
        public string HTMLView_DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_htmlView.Name); return this.GetTabDisplayName(tabName); } }

        #endregion HTMLView properties

        #region RTFView properties

        /// <summary>
        /// Keyed by the RTF view's Name, "m_rtfView".
        /// </summary>
        [Description("Select true if you want to show the RTF View")]
        [Category("RTFView")]
        public bool ShowRTFView { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_rtfView.Name); return this.GetTabVisiblity(tabName); } [MethodImpl(MethodImplOptions.NoInlining)]set { String tabName = Convert.ToString(m_rtfView.Name); this.SetTabVisiblity(tabName, value); } }

        [Category("RTFView")]
        [Description("Display can be changed from resource file")]
        public string RTFView_DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_rtfView.Name); return this.GetTabDisplayName(tabName); } }

        #endregion RTFView properties

        #region AttachmentView properties

        /// <summary>
        /// Keyed by the attachment view's Name, "m_attachmentView".
        /// </summary>
        [Description("Select true if you want to show the Attachment View")]
        [Category("AttachmentView")]
        public bool ShowAttachmentView { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_attachmentView.Name); return this.GetTabVisiblity(tabName); } [MethodImpl(MethodImplOptions.NoInlining)]set { String tabName = Convert.ToString(m_attachmentView.Name); this.SetTabVisiblity(tabName, value); } }

        [Category("AttachmentView")]
        [Description("Display can be changed from resource file")]
        public string AttachmentView_DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]get { String tabName = Convert.ToString(m_attachmentView.Name); return this.GetTabDisplayName(tabName); } }

        /// <summary>
        /// Reads and writes the Orientation of the attachment view's m_nonFlickerSplitContainer
        /// directly, so a change applies at once to that one split container.
        /// </summary>
        [Category("AttachmentView")]
        [Description("Determines if splitter is vertical or horizontal.")]
        public System.Windows.Forms.Orientation SplitterOrientation { [MethodImpl(MethodImplOptions.NoInlining)]get { return m_attachmentView.m_nonFlickerSplitContainer.Orientation; } [MethodImpl(MethodImplOptions.NoInlining)]set { m_attachmentView.m_nonFlickerSplitContainer.Orientation = value; } }

        #endregion AttachmentView properties

        #endregion

        #region Constructors

        /// <overloads>SysMailPreviewTabControl</overloads>
        /// <summary>constructor</summary> 
        /// <seealso cref="SysMailPreviewTabControl()"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SysMailPreviewTabControl()
        {

            // Set before the try block so the catch below has a class name to log under if init
            // fails.
            CLASS_NAME = "SysMailPreviewTabControl";
            try
            {
                // Any exception here is logged and dropped, so the control is still constructed
                // even if its layout or presenters were not fully set up.
                this.init();
            }
            catch (Exception eObj)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", eObj);
            }
        }


        /// <summary>constructor</summary>
        /// <param name="p_AppDestinationPath">App Manifest Path</param>
        /// <param name="p_PreviewFolderPath">preview Folder path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SysMailPreviewTabControl(string p_AppDestinationPath, string p_PreviewFolderPath)
            : base(p_AppDestinationPath, p_PreviewFolderPath)
        {

            // The base constructor has already received both paths by this point; init then builds
            // the mail tabs as the parameterless constructor does.
            CLASS_NAME = "SysMailPreviewTabControl";
            try
            {
                this.init();
            }
            catch (Exception eObj)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", eObj);
            }
        }

        #endregion Constructors

        #region Methods
            #region init()
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void init()
            {
                try
                {
                    // Uses the runtime type, so a derived control reports its own class name in
                    // logs.
                    CLASS_NAME = Convert.ToString(this.GetType().Name);
                    // Must come first. It creates the five mail views and their tab pages, and the
                    // lines after it expect m_tabControl to already hold them.
                    InitializeComponent();
                    // Replaces the tab control presenter with the mail-specific one.
                    this.ObjTabControlPresenter = new SysMailPreviewTabControlPresenter();
                    // Gives the inherited hex view a mail-specific presenter.
                    this.m_hexView.ObjViewPresenter = new MailHexViewPresenter();
                    // Runs last, when all five mail tab pages are already in m_tabControl and both
                    // presenters are in place.
                    this.initTabPages();
                }
                catch (Exception eObj)
                {
                    MainUserControl.LogError(CLASS_NAME, "init", eObj);
                }
            }
        #endregion

            #region ShowAllMailTabsWithoutComment()
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowAllMailTabsWithoutComment()
            {

                // ClearAllTabs runs before the SetTabVisiblity calls. The eight tabs enabled
                // afterwards are every mail tab except comments: normal mail, hex, mail
                // properties, header, MIME, HTML, RTF and attachments.
                this.ClearAllTabs();
                this.SetTabVisiblity(m_normalMailView.Name, true);
                this.SetTabVisiblity(m_hexView.Name, true);
                this.SetTabVisiblity(m_mailPropertiesView.Name, true);
                this.SetTabVisiblity(m_messageHeaderView.Name, true);
                this.SetTabVisiblity(m_mimeView.Name, true);
                this.SetTabVisiblity(m_htmlView.Name, true);
                this.SetTabVisiblity(m_rtfView.Name, true);
                this.SetTabVisiblity(m_attachmentView.Name, true);
            }
        #endregion

            #region ShowAllMailTabsWithComments()
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowAllMailTabsWithComments()
            {

                // Enables the same eight tabs as ShowAllMailTabsWithoutComment, then adds the
                // comments view as a ninth.
                this.ClearAllTabs();
                this.SetTabVisiblity(m_normalMailView.Name, true);
                this.SetTabVisiblity(m_hexView.Name, true);
                this.SetTabVisiblity(m_mailPropertiesView.Name, true);
                this.SetTabVisiblity(m_messageHeaderView.Name, true);
                this.SetTabVisiblity(m_mimeView.Name, true);
                this.SetTabVisiblity(m_htmlView.Name, true);
                this.SetTabVisiblity(m_rtfView.Name, true);
                this.SetTabVisiblity(m_attachmentView.Name, true);
                this.SetTabVisiblity(m_commentsView.Name, true);
            }
        #endregion

            #region ShowNormalMailandAttachTabsWithoutComments()
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowNormalMailandAttachTabsWithoutComments()
            {

                // Reduced layout: after ClearAllTabs, only the normal mail view and the attachment
                // view are enabled.
                this.ClearAllTabs();
                this.SetTabVisiblity(m_normalMailView.Name, true);
                this.SetTabVisiblity(m_attachmentView.Name, true);
            }
        #endregion ShowNormalMailandAttachTabsWithoutComments()

            #region OnPaint(PaintEventArgs pe)
            /// <override/>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnPaint(PaintEventArgs pe)
            {
                // Adds no drawing of its own and only delegates to the base control.
                base.OnPaint(pe);
            }
            #endregion
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysMailPreviewTabControl_Load(object sender, EventArgs e)
        {

            // Passed to the error log as the method name.
            String MethodName = "SysMailPreviewTabControl_Load";
            try
            {
                // Called from the Load handler wired in InitializeComponent, so this eight-tab set
                // is applied when the control is first loaded.
                this.ShowAllMailTabsWithoutComment();
            }
            catch (Exception eObj)
            {
                // A failure while setting the default tabs is logged and the control stays loaded.
                MainUserControl.LogError(CLASS_NAME, MethodName, eObj);
            }
        }

    }
}
