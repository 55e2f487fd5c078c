using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// Event arguments of BeforeRowExpand: the grid and the row about to expand. A handler can
    /// add the row's children (lazy loading) or set Cancel to keep the row collapsed.
    /// </summary>
    public class RowExpandEventArgs : RowCancelEventArgs
    {
        private TreeListView treeListView;

        /// <summary>
        /// Creates the arguments for the given grid and row.
        /// </summary>
        public RowExpandEventArgs(TreeListView treeListView, TreeListRow row)
            : base(row)
        {
            this.treeListView = treeListView;
        }

        /// <summary>
        /// The grid whose row expands.
        /// </summary>
        public TreeListView TreeListView
        {
            get { return treeListView; }
        }
    }
}
