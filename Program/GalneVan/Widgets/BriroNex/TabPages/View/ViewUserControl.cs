using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    /// <summary>
    /// A tab of a preview tab control: shows what its presenter makes of the item to view.
    /// </summary>
    public class ViewUserControl : MVPUserControlView
    {
        private string CLASS_NAME = "ViewUserControl";

        public ViewUserControl()
        {
            createPresenter();
        }

        /// <summary>
        /// True while the view shows an item.
        /// </summary>
        public bool IsViewAlreadyLoaded { get; set; }

        /// <summary>
        /// Presenter of the view.
        /// </summary>
        public ViewPresenter ObjViewPresenter { get; set; }

        /// <summary>
        /// Creates the presenter of the view.
        /// </summary>
        protected virtual void createPresenter()
        {
        }

        /// <summary>
        /// Shows the details the presenter made.
        /// </summary>
        /// <returns>true if the details were shown</returns>
        internal virtual bool LoadViewDetails(object p_viewDetails)
        {
            return false;
        }

        /// <summary>
        /// Clears the view.
        /// </summary>
        internal virtual void ResetControl()
        {
            IsViewAlreadyLoaded = false;
        }

        /// <summary>
        /// Shows the "no preview available" image behind the view's controls.
        /// </summary>
        protected void SetNoPreviewImage()
        {
            try
            {
                if (this.BackgroundImage == null && File.Exists(SysPreviewTabControl.Image_NoPreviewAvailableFilePath))
                    this.BackgroundImage = Image.FromFile(SysPreviewTabControl.Image_NoPreviewAvailableFilePath);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "SetNoPreviewImage", ex);
            }
        }
    }
}
