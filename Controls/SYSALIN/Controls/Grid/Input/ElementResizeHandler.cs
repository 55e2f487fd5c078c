using System;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
    /// <summary>
    /// Handles resizingtreelist columns and rows using mouse.
    /// </summary>
    internal class ElementResizeHandler : InputHandlerBase
    {
        TreeListColumn currentResizeColumn;
        TreeListRow currentResizeRow;

        internal ElementResizeHandler(TreeListView treeListView) : base(treeListView)
        { }

        /// <summary>
        /// Gets or sets column whose size is being changed
        /// </summary>
        public TreeListColumn CurrentResizeColumn
        {
            get { return currentResizeColumn; }
            set { currentResizeColumn = value; }
        }

        /// <summary>
        /// Gets or sets row whose size is being changed
        /// </summary>
        public TreeListRow CurrentResizeRow
        {
            get { return currentResizeRow; }
            set { currentResizeRow = value; }
        }

        /// <summary>
        /// Clears the data
        /// </summary>
        public void Clear()
        {
            currentResizeColumn = null;
            currentResizeRow = null;
        }

        /// <summary>
        /// Checks whether either column or row resizing is set.
        /// </summary>
        public bool IsResizeElementSet
        {
            get { return (currentResizeColumn != null || currentResizeRow != null); }
        }

        /// <summary>
        /// Checks the new height of the row. 
        /// </summary>
        public void CheckForNewRowHeight(int y)
        {
            if (CurrentResizeRow != null)
            {
                int nextHeight = y - CurrentResizeRow.Bounds.Y;

                CurrentResizeRow.Height = nextHeight;
            }
        }

        /// <summary>
        /// Checks the position of the mouse under the treelist
        /// header column and resizes the next column accordingly.
        /// </summary>
        public void CheckForNextColumnWidths(int x, bool rightToLeft)
        {           
            if (currentResizeColumn != null)
            {
                int nextWidth;
                if (!rightToLeft)
                    nextWidth = x - this.CurrentResizeColumn.Bounds.X;
                else
                    nextWidth = -x + this.CurrentResizeColumn.Bounds.X + CurrentResizeColumn.Bounds.Width;

                if (nextWidth <= 0)
                    return;
                if(nextWidth <= currentResizeColumn.MinWidth)
                {
                    nextWidth = currentResizeColumn.MinWidth + 1;
                }

                int dif = nextWidth - CurrentResizeColumn.Width;
                this.CurrentResizeColumn.SetWidth(nextWidth);

                // adjust proportionaly the width of the columns
                if (treeListView.ColumnAdjustMode == Data.ColumnAdjustMode.Proportional)
                {
                    List<TreeListColumn> columns = new List<TreeListColumn>();
                    for (int i = 0; i < treeListView.Columns.Count; i++)
                    {
                        TreeListColumn column = treeListView.Columns[i];
                        if (column.VisibleIndex > currentResizeColumn.VisibleIndex && column.Visible &&
                            !column.Grouped && column.AllowResize && !Object.ReferenceEquals(column, CurrentResizeColumn))
                            columns.Add(column);
                    }

                    int divided = -(int)Math.Floor((double)dif / (double)columns.Count);
                    foreach (TreeListColumn c in columns)
                        c.SetWidth(c.Width + divided);
                }
            }
        }
    }
}
