using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// A view that is a user control, shown inside a container of its parent form.
    /// </summary>
    public class MVPUserControlView : UserControl, IView
    {
        /// <summary>
        /// Form the view belongs to.
        /// </summary>
        public Form ViewParent { get; set; }

        /// <summary>
        /// Control of the parent form the view is docked in.
        /// </summary>
        public Control ViewContainer { get; set; }
    }

    /// <summary>
    /// A view that is a form of its own.
    /// </summary>
    public class MVPWinFormView : Form, IView
    {
        /// <summary>
        /// Form that owns the view.
        /// </summary>
        public Form ViewParent { get; set; }

        /// <summary>
        /// Whether the view is shown modal or modeless.
        /// </summary>
        public ViewDisplayType DisplayType { get; set; }
    }
}
