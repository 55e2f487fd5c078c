/*
 * Performs case-insensitive substring matching between a cell's value and the filter Value, both
 * converted to strings. Apply does nothing unless IsApplied is set. When it runs, it walks the
 * rows recursively and first makes each row visible. Unless the mode is Trace, it then hides any
 * row for which no visible column matches. A parent stays visible whenever a child remains
 * visible. The filter mode defaults to FilterAndTrace, so IsTraceMode is true initially.
 * TraceSettings starts as a new instance.
 */
using System;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Common;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;

namespace SYSALIN.Controls.Grid.Filter {
    /// <summary>
    /// Base filter
    /// </summary>
    public class FilterBase {
        private TreeListView treeList;
        private EnFiltermode filterMode;
        private TextTraceSettings traceSettings;
        private bool isApplied;
        private object value;
        /// <summary>
        /// Text trace settings
        /// </summary>
        public TextTraceSettings TraceSettings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return traceSettings;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The value is stored only when it is a different instance; null can be assigned.
                if (!object.ReferenceEquals(this.traceSettings, value)) {
                    traceSettings = value;
                }
            }
        }
        /// <summary>
        /// Trace mode
        /// </summary>
        public bool IsTraceMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // True only for these two modes; any other mode gives false.
                return filterMode == (EnFiltermode.FilterAndTrace) || filterMode == (EnFiltermode.Trace);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FilterBase(TreeListView treeList) {
            filterMode = (EnFiltermode.FilterAndTrace);
            traceSettings = new TextTraceSettings();
            this.treeList = treeList;
        }

        /// <summary>
        /// Filtered TreeList
        /// </summary>
        public TreeListView TreeList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return treeList;
            }
        }
        /// <summary>
        /// Filter applied value
        /// </summary>
        public bool IsApplied
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return isApplied;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                isApplied = value;
            }
        }
        /// <summary>
        /// Filter value
        /// </summary>
        public object Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.value = value;
            }
        }
        /// <summary>
        /// Filter mode
        /// </summary>
        public EnFiltermode FilterMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return filterMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                filterMode = value;
            }
        }
        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="cell">TreeListCell</param>
        /// <returns>Cell match filter</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool Evaluate(TreeListCell cell) {
            // A cell with no value never matches, so in filter mode such a row is hidden unless
            // another visible column matches.
            if (cell.Value == null) {
                return false;
            }
            // With no filter value nothing matches, so every row with a visible column is hidden
            // in filter mode.
            if (this.value == null) {
                return false;
            }
            // Both sides are lowered with the current culture. Example: cell "Alpha" and filter
            // "PH" become "alpha" and "ph", and Contains returns true.
            string cellText = cell.Value.ToString().ToLower();
            string filterText = (Value.ToString()).ToLower();
            if (cellText.Contains(filterText)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Apply filter
        /// </summary>
        /// <param name="rows">Rows to apply filter</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Apply(TreeListRowCollection rows) {
            // When the filter is not applied, rows keep their previous visibility and links.
            if (!this.IsApplied) {
                return;
            }
            foreach (TreeListRow row in rows) {
                // Resetting to visible first brings back rows hidden by an earlier pass.
                row.Visible = true;
                row.PreviousRow = null;
                row.NextRow = null;
                row.SelectionIndex = 0;
                // In Trace mode no column is evaluated, so every row stays visible.
                if (filterMode != (EnFiltermode.Trace)) {
                    // Hidden columns are skipped. A match sets the row visible and stops the loop,
                    // while each miss sets it hidden. The row therefore ends hidden only if no
                    // visible column matched. If no column is visible, the row stays visible.
                    foreach (TreeListColumn column in TreeList.Columns) {
                        if (column.Visible) {
                            bool r = Evaluate(row.GetCell(column));
                            if (r) {
                                row.Visible = true;
                                break;
                            }
                            else {
                                row.Visible = false;
                            }
                        }
                    }
                }
                // Child rows are filtered too; a parent stays visible while a child matches.
                if (row.HasChildren) {
                    // Children are filtered with the same rules, since IsApplied is still true.
                    Apply(row.Children);
                    if (row.Children.HasVisibleRows) {
                        // Example: a parent whose cells all miss is hidden above, but a matching
                        // child makes it visible here.
                        row.Visible = true;
                    }
                }
            }
        }
    }
}
