/*
 * A child panel hosted by an ExNavigationBar, carrying the caption, images and flags the bar uses
 * to present it. Changing Text repaints the parent so the new caption shows. Panel and footer
 * images fall back to shared static defaults, which are built from embedded resources the first
 * time any instance needs one. RectItem is a layout rectangle that is stored here but assigned
 * from outside.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Design;

namespace SYSALIN.Controls.NavigationBar
{
    [ToolboxItem(false)]
    public class ExNavigationPanel : ContainerControl
    {
        #region members

        private IContainer components = null;

        private Image _panelImage = null;
        private Image _footerImage = null;
        /// <summary>
        /// The default images are static, so every panel without its own image returns the same
        /// Image object. Disposing it through one panel would affect all of them.
        /// </summary>
        private static Image _defaultPanelImage = null;
        private static Image _defaultFooterImage = null;
        private bool _inFooter;
        private Rectangle _rectItem = Rectangle.Empty;

        #endregion

        #region Initialize / Dispose

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // call base class
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Creation

        /// <summary>
        /// Initializes a new Panel instance.
        /// </summary>
        public ExNavigationPanel()
            : base()
        {
            _inFooter = false;
            this.Text = "ExNavigationPanel";
        }
        #endregion

        /// <summary>
        /// Returns null when the panel has no parent or the parent is not an ExNavigationBar.
        /// </summary>
        private ExNavigationBar ParentBar()
        {
            return Parent as ExNavigationBar;
        }

        /// <summary>
        /// This class only stores the rectangle; it neither computes nor reads it.
        /// </summary>
        internal Rectangle RectItem
        {
            get
            {
                return _rectItem;
            }

            set
            {
                _rectItem = value;
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The repaint happens only when the text actually changes, so assigning the same
                // caption again does not refresh the parent.
                if (base.Text != value)
                {
                    base.Text = value;
                    if (Parent != null)
                        Parent.Refresh();
                }
            }
        }

        [Category("ExNavigationPanel")]
        [Description("Is panel visible in footer")]
        public bool InFooter
        {
            get
            {
                return _inFooter;
            }

            // The setter stores the flag without repainting, unlike Text.
            set
            {
                _inFooter = value;
            }
        }

        [Category("ExNavigationPanel")]
        [Description("Image in the footer representing the ExNavigationPanel.")]
        [DefaultValue(typeof(Image), null)]
        public Image FooterImage
        {
            get
            {
                // Setting the image back to null restores the shared default. The default bitmap
                // is created once, on the first get that needs it, and then reused.
                if (_footerImage == null)
                   return _defaultFooterImage ?? (_defaultFooterImage = Grid.Properties.Resources.NavBar_Small.ToBitmap());
                else
                   return _footerImage;
            }

            set
            {
                _footerImage = value;
            }
        }

        [Category("ExNavigationPanel")]
        [Description("Image on left side of the ExNavigationPanel.")]
        [DefaultValue(typeof(Image), null)]
        public Image PanelImage
        {
            get
            {
                // This works the same way as FooterImage, but uses the large resource image and
                // its own static cache.
                if (_panelImage == null)
                    return _defaultPanelImage ?? (_defaultPanelImage = Grid.Properties.Resources.NavBar_Large.ToBitmap());
                else
                    return _panelImage;
            }
            set
            {
                _panelImage = value;
            }
        }

    }
}
