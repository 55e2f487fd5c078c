/*
 * Forms the core of a grid control that shows rows as a flat list, a tree, or groups built from
 * grouping columns. It holds the column, row, group and selection collections, switches renderers
 * and their color schemes, and maps mouse points to elements. Most property setters store the
 * value and call Invalidate only when it actually changes, so repainting is deferred. Sorting, row
 * height and renderer changes also walk the row or group hierarchy or rewire the scroll bars.
 * HitTest does no layout of its own: it reads rectangles stored in renderContext and the bounds
 * already held by visible rows and groups.
 */
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Design;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Input;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.ScrollBar;
using System.ComponentModel;
using SYSALIN.Controls.Common;

namespace SYSALIN.Controls.Grid
{
    /// <summary>
    /// TreeListView control
    /// 1. Grouping
    /// 2. Multi column sorting
	/// </summary>
    public partial class TreeListView : Control, IRenderSupport
    {
        /// <summary>
        /// Sorting
        /// The column that has to be sorted
        /// </summary>
        [DefaultValue(null)]
        [Category("SYSALIN.Controls.Grid")]
        public TreeListColumn SortColumn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sortColumn; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is stored before any sorting, because the ApplySort calls below may
                // read the current sort column; a null value skips all sorting but still repaints.
                sortColumn = value;
                if(sortColumn != null)
                {
                    if(!IsGrouped)
                    {
                        // Uses the field rather than the Rows property, so sorting never creates
                        // an empty collection as a side effect.
                        if(rows != null)
                            rows.ApplySort();
                    }
                    else
                    {
                        // When the sort column is a grouping column, the groups at that column's
                        // level are reordered; otherwise only the rows inside the groups are.
                        if(sortColumn.Grouped)
                        {
                            // Example: with grouping columns [A, B, C], sorting on B gives index
                            // 1, so the child groups of the top-level groups are sorted; sorting
                            // on A gives 0, so the top-level collection itself is sorted.
                            int groupIndex = GetTreeListGroupIndex(sortColumn);
                            if(groupIndex == 0)
                                this.groups.ApplySort();
                            else
                                SortGroupsInGroup(groups, groupIndex);
                        }
                        else
                        {
                            this.SortRowsInGroup(groups);
                        }
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Sorts the child collection of every group whose Level is one less than the target level,
        /// so that the groups at the target level are reordered. Example: level 2 sorts the
        /// children of groups with Level 1. It recurses only into expanded groups, so collapsed
        /// branches keep their previous order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortGroupsInGroup(TreeListGroupCollection groups, int level)
        {
            foreach(TreeListGroup group in groups)
            {
                if( group.Children != null &&
                    group.Level == level - 1)
                    group.Children.ApplySort();
                if(group.IsExpanded)
                    SortGroupsInGroup(group.Children, level);
            }
        }

        /// <summary>
        /// Returns the zero-based position of the column in groupingColumns, or -1 when it is not
        /// there; this position is the group nesting level that the column produces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetTreeListGroupIndex(TreeListColumn groupingColumn)
        {
            int index = 0;
            // The scan is linear and stops at the first match, so if a column appeared twice its
            // first position would be used.
            foreach(TreeListColumn column in groupingColumns)
            {
                if(column == groupingColumn)
                    return index;
                ++index;
            }
            return -1;
        }

        /// <summary>
        /// Sorts the leaf rows held by every group, descending only into expanded groups; rows
        /// under collapsed groups are left unsorted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortRowsInGroup(TreeListGroupCollection groups)
        {
            foreach(TreeListGroup group in groups)
            {
                if(group.Rows != null)
                    group.Rows.ApplySort();
                if(group.IsExpanded)
                    SortRowsInGroup(group.Children);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        /// <summary>
        /// Contains all of the visible rows. This will include rows while scrolling
        /// and exclude rows when collapsing and scrolling.
        /// </summary>
        public List<TreeListRow> VisibleRows
        {
            // Returns the control's own list instead of a copy, so callers see later changes and
            // any edits they make affect the control.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visibleRows; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        /// <summary>
        /// Contains all of the visible groups. This will include rows while scrolling
        /// and exclude rows when collapsing and scrolling.
        /// </summary>
        public List<TreeListGroup> VisibleGroups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visibleGroups; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        /// <summary>
        /// Returns the selected rows
        /// </summary>
        public TreeListElementCollection SelectedElements
        {
            // The setter is internal, so only code inside the control library can replace the
            // selection collection.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedElements; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { selectedElements = value; }
        }

        [Category("SYSALIN.Controls.Grid")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListColumnCollection Columns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return columns; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { columns = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        /// <summary>
        /// Returns the rows
        /// </summary>
        public TreeListRowCollection Rows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created on first access with this control as owner, so reading Rows never
                // returns null; assigning null makes the next read create a new, empty collection.
                if(rows == null)
                        rows = new TreeListRowCollection(this);
                return rows;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { rows = value; }
        }

        public EnRenderType RenderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return renderType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Changing the value swaps the renderer only when the current one is not already
                // of the matching class, so an existing renderer and its state are kept.
                if(renderType != value)
                {
                    renderType = value;
                    switch(renderType)
                    {
                        case EnRenderType.Office2007:
                            // Reading Renderer creates a default Office2007 renderer if none
                            // exists yet, so this check can itself create one.
                            if(!(Renderer is Office2007TreeListRenderer))
                                Renderer = new Office2007TreeListRenderer();
                            break;
                        case EnRenderType.Office2010:
                        // Office2010 and Office2010Light share one renderer class, so switching
                        // between the two keeps the same instance.
                        case EnRenderType.Office2010Light:
                            if(!(Renderer is Office2010TreeListRenderer))
                                Renderer = new Office2010TreeListRenderer();
                            break;
                        case EnRenderType.Metro:
                            // The Metro color scheme is reapplied on every switch to Metro,
                            // including when the existing Metro renderer is kept.
                            if(!(Renderer is MetroTreeListRenderer))
                                Renderer = new MetroTreeListRenderer();
                            (this.Renderer as MetroTreeListRenderer).ApplyColorScheme(this.MetroColorScheme);
                            break;
                    }
                    Invalidate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The scheme is applied again once the window handle exists, after the base handler
            // has run.
            ApplyColorScheme();
        }

        [DefaultValue(MetroScheme.Orange)]
        public MetroScheme MetroColorScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.colorScheme; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A change reapplies the scheme to a Metro renderer right away; other renderers
                // ignore it until RenderType switches to Metro.
                if(colorScheme != value)
                {
                    colorScheme = value;
                    ApplyColorScheme();
                    Invalidate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyColorScheme()
        {
            // Reads the field instead of the Renderer property, so no default renderer is created
            // here; nothing happens unless a Metro renderer is active.
            if(this.renderer is MetroTreeListRenderer)
            {
                (this.renderer as MetroTreeListRenderer).ApplyColorScheme(this.colorScheme);
                (((this.renderer as MetroTreeListRenderer).GetScrollBarRenderer() as ScrollBarExRendererMetro)).ApplyColorScheme(this.colorScheme);
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        [Description("Gets or sets the type of renderer")]
        [DefaultValue(typeof(Office2007TreeListRenderer))]
        [TypeConverter(typeof(RendererTypeConverter))]
        public ITreeListRenderer Renderer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Goes through the setter, not the field, so the lazily created default is also
                // initialized and wired to the scroll bars.
                if(this.renderer == null)
                    Renderer = new Office2007TreeListRenderer();
                return this.renderer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same instance again does nothing, so Initialize is not repeated. A
                // new value must be non-null, because Initialize is called on it directly.
                if(this.renderer != value)
                {
                    this.renderer = value;
                    // Initialize binds the renderer to this control before its scroll bar renderer
                    // is requested.
                    this.renderer.Initialize(this);
                    // Both scroll bars take their renderer from the grid renderer, so they always
                    // follow a renderer change.
                    this.vertScrollBar.Renderer = this.Renderer.GetScrollBarRenderer();
                    this.horizScrollBar.Renderer = this.Renderer.GetScrollBarRenderer();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Selects the element
        /// </summary>
        /// <param name="element">A tree list element which can be selected.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectElement(TreeListElement element)
        {
            // Delegates to the shared selection helper with both flags set to true.
            SelectionUtil.SelectElement(element, true, true);
        }

        /// <summary>
        /// In TreeListView mode the rows have to be displayed hierarchically.
        /// In this mode you have to use the TreeListRow object.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public bool TreeMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.treeMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(treeMode != value)
                {
                    // Only the flag and a repaint change here; the rows themselves are not
                    // rebuilt.
                    treeMode = value;
                    Invalidate();
                }
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        public int ColumnHeadersHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return columnHeadersHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(columnHeadersHeight != value)
                {
                    columnHeadersHeight = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the row headers panel.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public int RowHeadersWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rowHeadersWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(rowHeadersWidth != value)
                {
                    rowHeadersWidth = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(true)]
        [Category("SYSALIN.Controls.Grid")]
        [Description("Gets or sets whether columns for databinding will be generated automatically")]
        public bool AutoGenerateBoundColumns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.autoGenerateBoundColumns; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.autoGenerateBoundColumns = value; }
        }

        [Category("SYSALIN.Controls.Grid")]
        public int RowHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.rowHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(rowHeight != value)
                {
                    // The new height is pushed into every existing row. The count check is what
                    // skips an empty grid, since reading Rows always yields a collection; in that
                    // case neither the rows nor the display are touched.
                    rowHeight = value;
                    if(this.Rows != null && this.Rows.Count > 0)
                    {
                        SetNewRowHeightForAllRows(this.Rows);
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Walks the whole tree, recursing into the children of any row that has them whether or
        /// not it is expanded, so hidden rows get the new height too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetNewRowHeightForAllRows(TreeListRowCollection rows)
        {
            foreach(TreeListRow row in rows)
            {
                row.Height = rowHeight;
                if(row.HasChildren)
                    SetNewRowHeightForAllRows(row.Children);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(TreeListRow row)
        {
            // A child row is detached from its parent's Children; a top-level row is removed from
            // the control's Rows collection.
            if(row.ParentRow != null)
                row.ParentRow.Children.Remove(row);
            else
                Rows.Remove(row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshGrouping()
        {
            // Rebuilds the groups from the current grouping columns, for example after the row
            // data has changed.
            GroupByColumns(this.groupingColumns);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSelectedRows()
        {
            TreeListElementCollection selectedRows = SelectedElements;
            // Walks backwards so the indexes still to be visited stay valid if removing a row also
            // drops it from the selection.
            for(int i = selectedRows.Count - 1; i >= 0; --i)
            {
                // Each selected element is cast to TreeListRow before removal.
                TreeListRow selectedRow = selectedRows[i] as TreeListRow;
                if(selectedRow != null)
                    Remove(selectedRow);
            }
            // Refresh repaints at once, so the removed rows vanish before the method returns.
            Refresh();
        }

        /// <summary>
        /// HitTest
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HitTestData HitTest(int x, int y)
        {
            // A fresh result whose fields are changed only by the region that contains the point;
            // outside every region it is returned unchanged.
            HitTestData result = new HitTestData();

            // The group box is tested on its own, before the region chain below, and a later
            // matching region overwrites what is set here.
            if(renderContext.GroupBox.Contains(x, y))
            {
                // Without grouping columns, any point in the group box reports a GroupHeader with
                // no element.
                if(this.groupingColumns == null)
                {
                    result.ElementType = TreeListElementType.GroupHeader;
                    result.Element = null;
                }
                else
                {
                    // The loop does not stop at a match, so if column bounds overlap, the last
                    // matching grouping column wins.
                    foreach(TreeListColumn column in this.groupingColumns)
                    {
                        if(column.Bounds.Contains(x, y))
                        {
                            result.ElementType = TreeListElementType.GroupHeader;
                            result.Element = column;
                        }
                    }
                }
            }

            // The corner cell above the row headers is tested first, so the overlapping header and
            // row-header regions do not claim it.
            if(renderContext.RowColumnHeader.Contains(x, y))
            {
                result.Element = null;
                result.ColIndex = -1;
                result.RowIndex = -1;
                result.ElementType = TreeListElementType.RowColumnHeader;
            }
            else
            if(renderContext.ColumnHeaders.Contains(x, y))
            {
                TreeListColumn column = Columns.GetColumnByXCoord(x);
                // A point past the last column returns no column, and the result then keeps its
                // default values.
                if(column != null)
                {
                    result.Element = column;
                    result.ColIndex = column.Index;
                    result.RowIndex = -1;
                    result.ElementType = TreeListElementType.ColumnHeader;
                }
            }
            else
            if(renderContext.Data.Contains(x, y))
            {
                // Without grouping the point can only hit a row.
                if(!IsGrouped)
                {
                    FindRowByY(x, y, result);
                }
                else
                {
                    // With grouping, group header bands take priority; only a point outside every
                    // group band is resolved to a row.
                    if(FindGroupByY(x, y, result))
                        result.ElementType = TreeListElementType.Group;
                    else
                        FindRowByY(x, y, result);
                }
            }
            else
            if(renderContext.RowHeaders.Contains(x, y))
            {
                FindRowHeaderByY(x, y, result);
                result.ElementType = TreeListElementType.RowHeader;
            }
            else
            if(renderContext.FilterRow.Contains(x, y))
            {
                // The bottom five pixels of the filter row are not reported. Example: with
                // FilterRow.Bottom at 100, y from 95 to 99 returns no element.
                if(y<renderContext.FilterRow.Bottom - 5)
                {
                    FindFilterRowByY(x, y, result);
                    result.ElementType = TreeListElementType.Row;
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindFilterRowByY(int x, int y, HitTestData result)
        {
            // Only the column varies: the element is always the single filterRow and RowIndex
            // stays at its default.
            TreeListColumn column = Columns.GetColumnByXCoord(x);
            int newColIndex = column != null ? column.Index : -1;
            result.ColIndex = newColIndex;
            result.Element = filterRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindRowByY(int x, int y, HitTestData result)
        {
            if(visibleRows != null)
            {
                foreach(TreeListRow row in visibleRows)
                {
                    bool hasRowDetails = row.RowDetails != null;
                    // The bottom edge is inclusive and includes any expanded details area.
                    // Example: Y = 40, Height = 20, no details gives rows covering y 40 through
                    // 59.
                    int bottom = row.Bounds.Y + row.Height + GetRowDetailsExpansionHeight(row) - 1;
                    // The loop does not break on a match, so if row bounds overlap, the last
                    // matching row in visibleRows wins.
                    if(y >= row.Bounds.Y && y <= bottom)
                    {
                        // Uses SelectionIndex here, whereas row headers report VisibleIndex.
                        result.RowIndex = row.SelectionIndex;
                        TreeListColumn newColIndex = Columns.GetColumnByXCoord(x);
                        result.ColIndex = newColIndex != null ? newColIndex.Index : -1;

                        result.Element = row;
                        result.ElementType = TreeListElementType.Row;
                        if(hasRowDetails)
                        {
                            // Inside the details expansion bounds the element is still the row,
                            // but the type changes so callers can tell a click on the expansion
                            // indicator from a click on the row.
                            if(row.DetailsExpansionBounds.Contains(x, y))
                                result.ElementType = TreeListElementType.RowDetailsExpansionIndicator;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FindGroupByY(int x, int y, HitTestData result)
        {
            foreach(TreeListGroup group in visibleGroups)
            {
                // Both ends are inclusive (Y through Y + Height), so a pixel on the border between
                // two groups goes to the earlier group in visibleGroups, since the search returns
                // at the first match.
                if(y >= group.Bounds.Y)
                {
                    if(y <= group.Bounds.Y + group.Bounds.Height)
                    {
                        // Only the element is set; HitTest itself sets the Group element type when
                        // this returns true.
                        result.Element = group;
                        return true;
                    }
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindRowHeaderByY(int x, int y, HitTestData result)
        {
            if(visibleRows != null)
            {
                foreach(TreeListRow row in visibleRows)
                {
                    if(y >= row.Bounds.Y)
                    {
                        // The height check is inclusive and ignores any row details area, unlike
                        // FindRowByY; with no break, the later row wins on a shared boundary
                        // pixel.
                        if(y <= row.Bounds.Y + row.Height)
                        {
                            // Reports VisibleIndex rather than SelectionIndex. HitTest marks the
                            // result as RowHeader even when no row matches.
                            result.RowIndex = row.VisibleIndex;
                            result.Element = row;
                        }
                    }
                }
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        /// <summary>
        /// Gets a value that determines whether the column headers will be visible.
        /// </summary>
        public bool ShowColumnHeaders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showColumnHeaders; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(showColumnHeaders != value)
                {
                    showColumnHeaders = value;
                    // The flag is mirrored into renderContext, which holds the region rectangles
                    // that HitTest reads.
                    renderContext.ColumnHeadersVisible = value;
                    Invalidate();
                }
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        /// <summary>
        /// Gets or sets a value that determines whether the row headers will be visible.
        /// </summary>
        public bool ShowRowHeaders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showRowHeaders; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(showRowHeaders != value)
                {
                    showRowHeaders = value;
                    // Mirrored into renderContext for the same reason as ShowColumnHeaders.
                    renderContext.RowHeadersVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets which gridlines will be rendered in the control.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public GridLines GridLines
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return gridLines; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(gridLines != value)
                {
                    // A new GridLines value only triggers a repaint; which lines appear is decided
                    // by the renderer.
                    gridLines = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the vertical lines in the control.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public Color GridLineColorVertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return gridLineColorVertical; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(gridLineColorVertical != value)
                {
                    gridLineColorVertical = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the horizontal lines in the control.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public Color GridLineColorHorizontal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return gridLineColorHorizontal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(gridLineColorHorizontal != value)
                {
                    gridLineColorHorizontal = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Occurs when the columns have been generated based on the data source.
        /// </summary>
        [Description("Event is raised when the bound columns are generated")]
        public event System.EventHandler BoundColumnsGenerated;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBoundColumnsGenerated()
        {
            // Public and virtual, so other code can raise the event and a subclass can add
            // behavior; nothing happens when there are no subscribers.
            if(this.BoundColumnsGenerated != null)
                this.BoundColumnsGenerated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the groups have been expanded
        /// </summary>
        [Description("Event is raised when a group is expanded")]
        public event EventHandler<GroupEventArgs> GroupExpanded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnGroupExpanded(TreeListGroup group)
        {
            // Each raise wraps the group in a new GroupEventArgs.
            if(this.GroupExpanded != null)
                this.GroupExpanded(this, new GroupEventArgs(group));
        }

        /// <summary>
        /// Occurs when the groups have been collapsed
        /// </summary>
        [Description("Event is raised when a group is collpased")]
        public event EventHandler<GroupEventArgs> GroupCollapsed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnGroupCollapsed(TreeListGroup group)
        {
            if(this.GroupCollapsed != null)
                this.GroupCollapsed(this, new GroupEventArgs(group));
        }

        /// <summary>
        /// Event is raised when a data row is bound.
        /// </summary>
        public event RowDataBoundEventHandler RowDataBound;
        /// <summary>
        /// Unlike the other events, the sender passed to handlers is the bound data item, not this
        /// control; the row is reached through the RowEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnRowDataBound(object dataItem, TreeListRow row)
        {
            if(this.RowDataBound != null)
            {
                RowEventArgs eventArgs = new RowEventArgs(row);
                this.RowDataBound(dataItem, eventArgs);
            }
        }

        public event DataBindingCompleteEventHandler DataBindingComplete;
    }
}
