/*
 * Pushes one render type and one Metro color scheme onto every control in a tree that implements
 * IRenderSupport. Host, RenderType and MetroColorScheme are set first; ApplyRenderSupport then
 * walks all descendants depth first, each parent before its own children, and handles the host
 * itself last. Controls without IRenderSupport are skipped, but their children are still visited.
 */
using SYSALIN.Controls.Grid.Images;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Render
{
    /// <summary>
    /// Denotes the UI render manager
    /// </summary>
    public class RenderManager
    {
        private MetroScheme metroColorScheme;        
        private SYSALIN.Controls.Common.EnRenderType renderType;
        private System.Windows.Forms.Control host = null;
        
        /// <summary>
        /// Gets/Sets the render host
        /// </summary>
        public System.Windows.Forms.Control Host
        {
            get { return this.host; }
            set { this.host = value; }
        }
        
        /// <summary>
        /// Gets/Sets the UI render type
        /// </summary>
        public SYSALIN.Controls.Common.EnRenderType RenderType
        {
            get { return renderType; }
            set { renderType = value; }
        }        

        /// <summary>
        /// Gets/Sets the ToolBox Metro color scheme
        /// </summary>
        public MetroScheme MetroColorScheme
        {
            get { return this.metroColorScheme;  }
            set { this.metroColorScheme = value; }
        }

        /// <summary>
        /// Applies the current rendering support to the Host control and its children
        /// </summary>
        public void ApplyRenderSupport()
        {
            // Host must be set before this call, since its Controls collection is read at once.
            // Only controls present now are updated, so controls added later need another call.
            this.ApplyRenderSupportRecursive(this.Host.Controls);
            this.ApplyRenderSupport(this.Host);
        }
        
        /// <summary>
        /// Apply Recursivly to children
        /// </summary>
        /// <param name="controls"></param>
        private void ApplyRenderSupportRecursive(Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
                this.ApplyRenderSupport(ctrl);
                this.ApplyRenderSupportRecursive(ctrl.Controls);
            }
        }
        
        /// <summary>
        /// Applies Render Support for a single control
        /// </summary>
        /// <param name="control"></param>
        private void ApplyRenderSupport(Control control)
        {
            // The as cast yields null for controls that do not implement IRenderSupport, so they
            // are left untouched and no exception is raised.
            IRenderSupport impl = control as IRenderSupport;
            if (impl != null)
            {
                impl.RenderType = this.RenderType;
                impl.MetroColorScheme = this.MetroColorScheme;
            }
        }
    }
}
