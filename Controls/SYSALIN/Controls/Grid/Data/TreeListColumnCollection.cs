/*
 * Keeps a view's columns in insertion order and, alongside it, a second ordering by each column's
 * VisibleIndex. Every insert or removal rebuilds both cached arrays through UpdateColumnCache,
 * which also renumbers each column's Index to its list position and invalidates the view. Insert
 * and Remove keep the view's filter row at one cell per column, at the same position as the
 * column. Hit testing and the first-column lookup read the VisibleIndex order, while width totals
 * and hover resets walk the insertion order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace SYSALIN.Controls.Grid.Data
{
    [ListBindableAttribute(false)]
    public class TreeListColumnCollection : CollectionBase
    {
        /// <summary>
        /// Owning view, assigned to every column added here and invalidated after each cache
        /// rebuild; may be null.
        /// </summary>
        private TreeListView treeListView;
        /// <summary>
        /// Snapshot of the list in insertion order, rebuilt by UpdateColumnCache and emptied by
        /// OnClearComplete.
        /// </summary>
        private TreeListColumn[] columns;
        /// <summary>
        /// The same columns ordered by VisibleIndex, used for hit testing and the first-column
        /// lookup.
        /// </summary>
        private TreeListColumn[] sortedColumns;

        internal TreeListColumn[] SortedColumns
        {
            get { return sortedColumns; }
        }

        public TreeListColumnCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;

            columns = new TreeListColumn[0];
            sortedColumns = new TreeListColumn[0];
        }

        private void FlushSortedColumns()
        {
            sortedColumns = null;
        }

        /// <summary>
        /// Returns the first visible, ungrouped column in display order whose bounds contain x;
        /// both edges count, so an x on a shared edge matches the earlier column, and null means no
        /// column was hit.
        /// </summary>
        public TreeListColumn GetColumnByXCoord(int x)
        {
            foreach (TreeListColumn c in SortedColumns)
                if (c.Visible && !c.Grouped)
                    if (x >= c.Bounds.X)
                        if (x <= (c.Bounds.X + c.Bounds.Width))
                            return c;

            return null;
        }

        public int GetColumnCount()
        {
            return sortedColumns.Length;
        }

        /// <summary>
        /// Sums the widths of visible columns, grouped ones included, in insertion order; with no
        /// visible columns the result is 0.
        /// </summary>
        public int GetVisibleColumnsWidth()
        {
            int size = 0;

            foreach (TreeListColumn column in columns)
                if (column.Visible)
                    size += column.Width;

            return size;
        }

        public TreeListColumn GetFirstColumn()
        {
            return sortedColumns[0];
        }


        internal void ResetHover()
        {
            foreach (TreeListColumn column in columns)
                column.ResetHover();

            treeListView.Refresh();
        }

        private int GetColumnSortedIndex(TreeListColumn column)
        {
            for (int index = 0; index < sortedColumns.Length; index++)
                if (column.Index == sortedColumns[index].Index)
                    return index;

            return -1;
        }

        /// <summary>
        /// The new column's position is its index before insertion, which is the value returned to
        /// the caller.
        /// </summary>
        public int Add(TreeListColumn column)
        {
            int index = this.Count;
            Insert(index, column);
            column.TreeListView = treeListView;
            return index;
        }

        /// <summary>
        /// A column lives in only one collection, so it is first removed from any view that still
        /// owns it.
        /// </summary>
        private void Insert(int index, TreeListColumn column)
        {
            if (column == null)
                throw new ArgumentNullException("insert column");

            if (column.TreeListView != null)
                column.TreeListView.Columns.Remove(column);

            List.Insert(index, column);

            // OnInsertComplete runs inside List.Insert and sets the owning view, so this check
            // sees the new owner and adds the matching filter cell.
            if (column.TreeListView != null)
                column.TreeListView.FilterRow.AddCellForColumn(column);
        }

        public TreeListColumn this[int index]
        {
            get { return (TreeListColumn)List[index]; }
        }
        
        public TreeListColumn[] ToArray()
        {
            TreeListColumn[] colums = new TreeListColumn[this.Count];
            this.CopyTo(colums, 0);
            return colums;
        }

        public void CopyTo(TreeListColumn[] array, int index)
        {
            this.List.CopyTo(array, index);
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();

            if (columns.Length > 0)
            {
                Array.Clear(columns, 0, columns.Length);
                Array.Clear(sortedColumns, 0, sortedColumns.Length);

                columns = new TreeListColumn[0];
                sortedColumns = new TreeListColumn[0];
            }

            // The filter row holds one cell per column, so it is emptied with them.
            if (treeListView != null && treeListView.FilterRow != null)
                treeListView.FilterRow.Cells.Clear();
        }

        /// <summary>
        /// A VisibleIndex of 0 is taken as unset and replaced by the insertion position, so a
        /// column inserted at position 0 keeps 0.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            TreeListColumn col = (TreeListColumn)value; 
            col.TreeListView = treeListView;

            if (col.VisibleIndex == 0)
                col.VisibleIndex = index;

            UpdateColumnCache();
        }

        /// <summary>
        /// Sorts a copy of the list by VisibleIndex: with VisibleIndex values 2, 0, 1 for columns
        /// A, B, C, the display order becomes B, C, A, while Index stays 0, 1, 2. Array.Sort is not
        /// stable, so columns with equal VisibleIndex values have no guaranteed order between them.
        /// </summary>
        internal void UpdateColumnCache()
        {
            int[] indices = new int[Count];

            //Collect the visible index of each column as the sort key used below.
            for (int i = 0; i < Count; i++)
                indices[i] = this[i].VisibleIndex;

            TreeListColumn[] renumberedColumns = ToArray();
            sortedColumns = new TreeListColumn[this.Count];

            //Correctly number all columns in the order in which they have been added
            for (int i = 0; i < renumberedColumns.Length; i++)
            {
                renumberedColumns[i].Index = i;
                sortedColumns[i] = renumberedColumns[i];
            }

            Array.Sort(indices, sortedColumns);

            columns = ToArray();

            if (treeListView != null)
                treeListView.Invalidate();
        }

        /// <summary>
        /// The filter cell is removed at the column's list index before the column itself leaves
        /// the list, while the two positions still line up.
        /// </summary>
        public void Remove(TreeListColumn column)
        {
            if (List.Contains(column))
            {
                if (treeListView != null && treeListView.FilterRow != null)
                    treeListView.FilterRow.Cells.RemoveAt(List.IndexOf(column));
                List.Remove(column);
                UpdateColumnCache();
            }
        }
    }
}
