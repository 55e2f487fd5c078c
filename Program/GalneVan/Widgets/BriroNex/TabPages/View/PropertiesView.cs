/*
 * Shows the public properties of any object in a docked PropertyGrid. LoadViewDetails first sets
 * the no-preview image and hides the grid, then shows the grid only for a non-null object, and
 * ResetControl hides and empties it again. Its presenter is left null by createPresenter and is
 * assigned by the owning control.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    using System;
    using System.Windows.Forms;
    using TORTEZA.SysMessagingItems;

    internal partial class PropertiesView : ViewUserControl
    {
        /// <summary>
        /// Class name used in log entries; set in the constructor.
        /// </summary>
        string CLASS_NAME = string.Empty;

        /// <summary>
        /// Initialise User Control
        /// </summary>
        public PropertiesView()
        {
            this.CLASS_NAME = "PropertiesView";
            this.InitializeComponent();
        }

        /// <summary>
        /// No presenter is created here, so the owner must set ObjViewPresenter.
        /// </summary>
        protected override void createPresenter()
        {
            this.ObjViewPresenter = null;
        }

        /// <summary>
        /// Shows the properties of the given object in the property grid
        /// </summary>
        /// <param name="p_viewDetails">object whose properties are shown</param>
        /// <returns>returns true if the object was loaded</returns>
        internal override bool LoadViewDetails(object p_viewDetails)
        {
            // Stays false when p_viewDetails is null or when loading throws; the exception is
            // logged, not rethrown.
            bool loaded = false;

            try
            {
                this.SetNoPreviewImage();
                this.m_propertyGrid.Visible = false;

                // With a null object the grid stays hidden and the no-preview image set above
                // remains shown.
                if (p_viewDetails != null)
                {
                    this.m_propertyGrid.Visible = true;

                    this.m_propertyGrid.SelectedObject = p_viewDetails;
                    // Lets the grid show command links when the selected object offers any.
                    this.m_propertyGrid.CommandsVisibleIfAvailable = true;

                    this.m_propertyGrid.Refresh();

                    loaded = true;

                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "LoadViewDetails", ex);
            }
            finally
            {
                p_viewDetails = null;
            }

            return loaded;
        }
        /// <summary>
        /// Clears the property grid
        /// </summary>
        internal override void ResetControl()
        {
            try
            {
                // The grid is hidden and its object removed before the base reset runs.
                this.m_propertyGrid.Visible = false;
                this.m_propertyGrid.SelectedObject = null;
                base.ResetControl();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "ResetControl", ex);
            }
        }
    }
}
