/*
 * Adds a cancel flag to the element event arguments; the flag starts false and the class only
 * stores whatever a handler sets.
 */
namespace SYSALIN.Controls.Grid.Events
{
    public class TreeListElementCancelEventArgs : TreeListElementEventArgs
    {
        private bool cancel;
        /// <summary>
        /// Provides a value for a CancelEvent
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        public TreeListElementCancelEventArgs(TreeListView treeListView)
            : base(treeListView)
        {
            this.cancel = false;
        }
    }
}
