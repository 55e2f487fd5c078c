/*
 * Holds the cells of one row. Each inserted cell is linked to that row and, when the row belongs
 * to a tree list view, to the view column at the same index. Indexers return null or ignore writes
 * for out-of-range positions and unknown column names instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Container;


namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListCellCollection : CollectionBase
    {
        private TreeListRow parentRow;

        public TreeListCellCollection(TreeListRow parentRow)
        {
            this.parentRow = parentRow;
        }

        public int Add(TreeListCell cell)
        {
            // Appends at the current end; with 3 cells, the new cell goes to index 3 and 3 is
            // returned.
            int index = Count;
            Insert(index, cell);
            return index;
        }

        public void Insert(int index, TreeListCell cell)
        {
            List.Insert(index, cell);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            // Runs for every insert through List, so Add and Insert both link the cell. Position
            // decides the column: a cell inserted at index 2 gets Columns[2]. Replacing through an
            // indexer does not pass through here, so a replacement cell keeps its own links.
            TreeListCell cell = value as TreeListCell;
            cell.ParentRow = this.parentRow;
            if (parentRow.TreeListView != null)
                cell.ParentColumn = parentRow.TreeListView.Columns[index];
        }

        public TreeListCell this[int index]
        {
            get
            {
                if (index < 0 || index >= List.Count) return null;
                return (TreeListCell)List[index];
            }
            set
            {
                if (index < 0 || index >= List.Count) return;
                List[index] = value;
            }
        }

        public TreeListCell this[string columnName]
        {
            get
            {
                // Matches by each cell's ParentColumn name; the first match wins.
                foreach (TreeListCell cell in List)
                {
                    if (cell.ParentColumn.Name == columnName)
                    {
                        return cell;
                    }
                }
                return null;
            }
            set
            {
                // i tracks the position of the match so the replacement goes into the same slot.
                int i = 0;
                bool foundIt = false;
                foreach (TreeListCell cell in List)
                {
                    if (cell.ParentColumn.Name == columnName)
                    {
                        foundIt = true;
                        break;
                    }
                    i++;
                }
                if (foundIt)
                    List[i] = value;
            }
        }
    }
}
