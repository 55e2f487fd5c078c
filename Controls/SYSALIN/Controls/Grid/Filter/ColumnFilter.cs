/*
 * Filters a row tree by one column, using the inherited Evaluate on that column's cell. Unlike the
 * base Apply, it does not check IsApplied and does not reset Visible to true first. Rows that are
 * already hidden therefore stay hidden, and the result combines with earlier hiding. HasUI
 * defaults to true, and ControlType gives TextFilterControl unless overridden.
 */
using SYSALIN.Controls.Grid.Data;
using System;

namespace SYSALIN.Controls.Grid.Filter
{
    public class ColumnFilter : FilterBase
    {
        private bool hasUI;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ColumnFilter(TreeListView treeList) : base(treeList) {
            hasUI = true;
        }

        public bool HasUI
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return hasUI;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                hasUI = value;
            }
        }
        public virtual Type ControlType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                Type result = typeof(TextFilterControl);
                return result;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Apply(TreeListRowCollection rows, TreeListColumn column) {
            foreach (TreeListRow row in rows) {
                // The neighbour links and selection index are cleared for every visited row,
                // hidden ones included.
                row.PreviousRow = null;
                row.NextRow = null;
                row.SelectionIndex = 0;
                // Only rows still visible are tested; a hidden row is never turned visible by its
                // own cell.
                if (row.Visible) {
                    bool r = Evaluate(row.GetCell(column));
                    if (!r) {
                        row.Visible = false;
                    }
                }
                // Child rows are filtered too; a parent stays visible while a child matches.
                if (row.HasChildren) {
                    Apply(row.Children, column);
                    // Example: a parent whose cell fails is hidden, but if any child matches, this
                    // check makes it visible again.
                    if (row.Children.HasVisibleRows) {
                        row.Visible = true;
                    }
                }
            }
        }
    }
}
