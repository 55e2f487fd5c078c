/*
 * Carries the view and the element an element event concerns. When no element was given, the
 * view's active element is reported instead, and it is read when the property is asked for, not
 * when the arguments were made.
 */
using SYSALIN.Controls.Grid.Data;
using System;

namespace SYSALIN.Controls.Grid.Events
{
    public class TreeListElementEventArgs : EventArgs
    {
        private TreeListView treeListView;
        /// <summary>
        /// Returns the <code>TreeListView</code> this event occurs for.
        /// </summary>
        public TreeListView TreeListView
        {
            get
            {
                return this.treeListView;
            }
        }

        private TreeListElement relatedElement;
        /// <summary>
        /// Returns the <code>TreeListElement</code> this event occurs for.
        /// </summary>
        public TreeListElement RelatedElement
        {
            get
            {
                // A null related element, whether never set or set to null later, falls back to
                // the view's ActiveElement. The view itself is never null, because the constructor
                // refuses it.
                if (this.relatedElement == null)
                {
                    return this.treeListView.ActiveElement;
                }
                else
                {
                    return this.relatedElement;
                }
            }
            set
            {
                this.relatedElement = value;
            }
        }

        public TreeListElementEventArgs(TreeListView treeListView)
        {
            if (treeListView == null)
                throw new ArgumentException("Treelistview param is not allowed to be null");

            this.treeListView = treeListView;
        }

        public TreeListElementEventArgs(TreeListView treeListView, TreeListElement relatedElement)
            : this(treeListView)
        {
            this.relatedElement = relatedElement;
        }
    }
}
