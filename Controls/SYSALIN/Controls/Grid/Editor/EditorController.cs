/*
 * Bundles the tree list view, the cell being edited and the editor host for one editing session.
 * Instances are created only inside this assembly, and the three references are fixed at
 * construction and read-only afterward, so an editor's Initialize and ApplyEdit work on the same
 * cell and host.
 */
using SYSALIN.Controls.Grid.Data;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Editor
{
    /// <summary>
    /// Denotes an editor host
    /// </summary>
    public class EditorController
    {
        // controls
        private TreeListView treeListView = null;
        private TreeListCell cell = null;
        private EditorHost host = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        internal EditorController(TreeListView treeListView, TreeListCell cell, EditorHost host)
        {
            // save
            this.treeListView = treeListView;
            this.cell = cell;
            this.host = host;
        }

        /// <summary>
        /// Gets the current cell the editor is on
        /// </summary>
        public TreeListCell Cell
        {
            get { return this.cell; }
        }

        /// <summary>
        /// Gets the controlling tree list view
        /// </summary>
        public TreeListView TreeListView
        {
            get { return this.treeListView; }
        }

        /// <summary>
        /// Gets the editor host
        /// </summary>
        public EditorHost Host
        {
            get { return this.host; }
        }
    }
}
