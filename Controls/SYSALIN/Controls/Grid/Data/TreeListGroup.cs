/*
 * Represents one node of a grouping tree over a TreeListView. Each node holds a column, a shared
 * value, a level, an indent, a count, a parent, child groups and its own rows. The Rows and
 * Children collections are created on first read and bound to whatever view is set at that moment.
 * Assigning TreeListView later does not rebind collections that already exist. AddRow registers a
 * row in both the view's master Rows collection and this group's collection. Groups start
 * expanded, and changing IsExpanded repaints the view only when the value actually changes.
 */
using SYSALIN.Controls.Grid.Common;
using SYSALIN.Controls.Grid.Editor;
using SYSALIN.Controls.Grid.Events;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Data {
    public class TreeListGroup : TreeListElement {
        private TreeListView treeListView;
        private TreeListRowCollection rows;
        private TreeListColumn column;
        private TreeListGroup parentGroup;
        /// <summary>
        /// Count is stored separately from Rows.Count, and AddRow never changes it, so it must be
        /// set by whatever code builds the groups.
        /// </summary>
        private int count;
        private int level;
        private int indent;
        private bool isExpanded;
        private TreeListGroupCollection children;
        private object value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeListGroup(TreeListView treeListView) {
            this.treeListView = treeListView;
            // A new group is expanded, so its rows show until IsExpanded is set to false.
            this.isExpanded = true;
        }

        public override TreeListView TreeListView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return treeListView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Only swaps the reference; Rows and Children collections created earlier keep the
                // view they were built with.
                treeListView = value;
            }
        }
        public TreeListColumn Column {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return column;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                column = value;
            }
        }
        public int Level {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return level;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                level = value;
            }
        }
        public int Count {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return count;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                count = value;
            }
        }
        public TreeListRowCollection Rows {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (rows == null) {
                    // Created lazily with the view current at first read.
                    rows = new TreeListRowCollection(this.TreeListView);
                }
                return rows;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                rows = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRow(TreeListRow row) {
            (this.TreeListView.Rows).Add(row);
            // Reading Rows here creates the group's collection if it does not exist yet.
            this.Rows.Add(row);
        }
        public int Indent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return indent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                indent = value;
            }
        }
        public bool IsExpanded {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return isExpanded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Skipping equal values avoids a needless repaint.
                if (isExpanded != value) {
                    isExpanded = value;
                    // Invalidate queues a repaint so the expanded or collapsed state is redrawn.
                    this.TreeListView.Invalidate();
                }
            }
        }
        public TreeListGroupCollection Children {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (children == null) {
                    // The collection receives this group as its owner along with the view.
                    children = new TreeListGroupCollection(this, this.TreeListView);
                }
                return children;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // This setter is public, unlike ParentGroup's internal setter; it only stores the
                // reference and does not update any child's ParentGroup.
                children = value;
            }
        }
        public TreeListGroup ParentGroup {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return parentGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {
                parentGroup = value;
            }
        }
        public object Value {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.value = value;
            }
        }
    }
}
