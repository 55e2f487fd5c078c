/*
 * Connects the grid's scrolling, data binding, appearance settings, summaries, filters, column
 * sizing and grouping to shared control state. Scroll events copy the scroll position into
 * verticalOffset and close any open cell editor or column filter before repainting. Data binding
 * goes through a TreeListDataBindingManager that is created on first use and dropped when the data
 * source is set to null. Grouping keeps groupingColumns, the columns' Grouped flags and the groups
 * collection in step, and rebuilds all three on each change. Fitting a column to its content
 * raises widthSetting, which a short timer clears again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Filter;
using SYSALIN.Controls.Grid.Input;
using SYSALIN.Controls.Grid.Summary;
using SYSALIN.Controls.Grid.Design;

namespace SYSALIN.Controls.Grid
{
	public partial class TreeListView : Control, IRenderSupport
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void vertScrollBar_ValueChanged(object sender, EventArgs e)
		{
			this.verticalOffset = this.vertScrollBar.Value;
			if (this.inEditMode)
				this.HideEditor();
			if (this.inFilterMode)
				this.HideColumnFilter();
			this.Invalidate();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void vertScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.verticalOffset = e.NewValue;
			if (this.inEditMode)
				this.HideEditor();
			if (this.inFilterMode)
				this.HideColumnFilter();
			this.Invalidate();
		}

		[DefaultValue(null), TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		[Description("Gets or sets the datasource for databinding")]
		[Category("Data")]
		public object DataSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (this.dataBindingMgr == null)
					return null;
				else
					return this.dataBindingMgr.DataSource;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assigning the current source again does nothing, so no Reset is raised for it.
				if (value != this.DataSource)
				{
					// The first non-null assignment creates the manager. Binding is applied
					// together with the current DataMember, which is an empty string while no
					// manager exists.
					if (this.dataBindingMgr == null)
					{
						this.dataBindingMgr = new SYSALIN.Controls.Grid.Data.TreeListDataBindingManager(this);
						this.dataBindingMgr.ApplyDataBinding(value, this.DataMember);
					}
					else
					{
						this.dataBindingMgr.ApplyDataBinding(value, this.DataMember);
						// After null is applied the manager is discarded. DataSource then reads
						// null, DataMember reads empty, and the change call below raises nothing.
						if (value == null)
						{
							this.dataBindingMgr = null;
						}
					}
					this.OnDataSourceChanged(EventArgs.Empty);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void OnDataSourceChanged(EventArgs eventArgs)
		{
			if (this.dataBindingMgr != null)
			{
				this.OnDataBindingComplete(ListChangedType.Reset);
			}
		}

		[DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		[Category("Data")]
		public string DataMember
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (this.dataBindingMgr == null)
					return string.Empty;
				else
					return this.dataBindingMgr.DataMember;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Compared against the getter, which returns an empty string while no manager
				// exists. Setting an empty member on an unbound grid is therefore a no-op.
				if (value != DataMember)
				{
					if (this.dataBindingMgr == null)
					{
						// Setting a member before any DataSource still creates the manager, and
						// binding is applied with a null source.
						this.dataBindingMgr = new TreeListDataBindingManager(this);
					}
					this.dataBindingMgr.ApplyDataBinding(this.DataSource, value);
					this.OnDataMemberChanged(EventArgs.Empty);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDataMemberChanged(EventArgs eventArgs)
		{
			if (this.dataBindingMgr != null)
			{
				OnDataBindingComplete(ListChangedType.Reset);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			if (this.dataBindingMgr != null)
			{
				this.dataBindingMgr.ApplyDataBinding(DataSource, DataMember);
				if (this.dataBindingMgr.CurrencyManager != null)
				{
					this.OnDataBindingComplete(ListChangedType.Reset);
				}
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Refresh(TreeListCell cell)
		{
			Rectangle _dummy = cell.Bounds;
			if (!cell.Bounds.IsEmpty)
			{
				this.Invalidate(cell.Bounds, false);
			}
		}

		public bool ShowFilterRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return showFilterRow; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The filter row changes the layout, so ComputeLayout has to run before the
				// repaint.
				if (this.showFilterRow != value)
				{
					this.showFilterRow = value;
					ComputeLayout();
					this.Invalidate();
				}
			}
		}

		public SYSALIN.Controls.Grid.Data.TreeListFilterRow FilterRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return filterRow; }
		}

		public int WheelDelta
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return wheelDelta; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Zero and negative values are ignored and the previous step stays in place.
				if (value <= 0)
					return;
				this.wheelDelta = value;
			}
		}

		public int AlphaBackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return alphaBackColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (alphaBackColor != value)
				{
					// Values outside 0 to 255, the range of an alpha channel, are dropped without
					// error.
					if (value < 0 || value > 255)
						return;
					this.alphaBackColor = value;
					this.Invalidate();
				}

			}
		}

		public bool ShowBorder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return showBorder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.showBorder != value)
				{
					this.showBorder = value;
					this.Invalidate();
				}
			}
		}

		public bool ShowSelection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return showSelection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (showSelection != value)
				{
					this.showSelection = value;
					this.Invalidate();
				}
			}
		}

		public bool HotTracking
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return hotTracking; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.hotTracking != value)
				{
					this.hotTracking = value;
					this.Invalidate();
				}
			}
		}

		public Color BackColorContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return backColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.backColor = value;
				this.Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return base.BackColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { base.BackColor = Color.Transparent; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets whether to show the focus-rectangle for active rows or cells")]
		public bool ShowFocusRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.showFocusRectangle; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (showFocusRectangle != value)
				{
					showFocusRectangle = value;
					this.Invalidate();
				}
			}
		}

		public int ChildRowIndent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.childRowIndent; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.childRowIndent != value)
				{
					this.childRowIndent = value;
					this.Invalidate();
				}
			}
		}

		public bool ShowSelectionBorder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.showSelectionBorder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.showSelectionBorder != value)
				{
					this.showSelectionBorder = value;
					this.Invalidate();
				}
			}
		}

		public bool ShowHeaderSelection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.showHeaderSelection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.showHeaderSelection != value)
				{
					this.showHeaderSelection = value;
					this.Invalidate();
				}
			}
		}

		public bool ShowSummaryRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.showSummaryRow; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.showSummaryRow = value;
				this.Invalidate();
			}
		}

		public int SummaryRowHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.summaryRowHeight; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.summaryRowHeight = value;
				this.Invalidate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddSummarizer(TreeListColumn column, SummarizerBase summarizer)
		{
			this.summarizers.AddSummarizer(column, summarizer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyColumnSummarizers()
		{
			ApplyColumnSummarizers(this.Rows);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyColumnSummarizers(TreeListRowCollection rows)
		{
			this.summarizers.Reset();
			foreach (TreeListRow row in rows)
			{
				int columnIndex = 0;
				foreach (TreeListCell cell in row.Cells)
				{
					foreach (SummarizerBase summarizer in summarizers.GetSummarizers(this.Columns[columnIndex]))
					{
						summarizer.Summarize(cell);
					}
					columnIndex++;
				}
			}
			this.summarizers.Calculate();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FilterBase GlobalFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.globalFilter; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.globalFilter = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetFilters(TreeListRowCollection rows)
		{
			foreach (TreeListRow row in rows)
			{
				row.Visible = true;
				row.PreviousRow = null;
				row.NextRow = null;
				row.SelectionIndex = 0;

				// Filters reach collapsed children too, so they are reset as well.
				if (row.HasChildren)
				{
					this.ResetFilters(row.Children);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyGlobalFilter()
		{
			this.globalFilter.Apply(this.Rows);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyColumnFilters(TreeListRowCollection rows)
		{
			foreach (TreeListColumn column in this.Columns)
			{
				if (column.Visible && column.HasColumnFilter && column.Filter.IsApplied)
					column.Filter.Apply(rows, column);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ErrorProvider ErrorProviderCells
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return errorProviderCells; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TreeListElement ActiveElement
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.activeElement; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.activeElement = value; }
		}

		public TreeListGroupCollection Groups
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.groups; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.groups = value; }
		}

		public bool AllowDrag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.allowDrag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.allowDrag = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMatchingWidthForColumn(TreeListColumn column)
		{
			// No row is laid out before the first paint, so there is nothing to fit yet.
			if (this.visibleRows == null || this.visibleRows.Count == 0
				|| !column.AllowResize
				|| !column.Visible
				|| column.Grouped
				)
				return;

			// widthSetting stays true until the timer fires about 20 ms later and
			// DblClickTimer_Tick clears it.
			widthSetting = true;
			dblClickTimer.Tick -= new EventHandler(DblClickTimer_Tick);
			dblClickTimer.Tick += new EventHandler(DblClickTimer_Tick);
			dblClickTimer.Interval = 20;
			dblClickTimer.Start();

			// Takes the largest full cell width. For widths 40, 95 and 60, fullWidth ends at 95
			// and the column is set to 95.
			int fullWidth = 0;
			foreach (TreeListRow row in visibleRows)
			{
				TreeListCell cell = row.GetCell(column);
				fullWidth = Math.Max(cell.GetFullWidth(), fullWidth);
			}
			column.SetWidth(fullWidth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DblClickTimer_Tick(object sender, EventArgs e)
		{
			dblClickTimer.Stop();
			widthSetting = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMatchingWidthForAllColumns()
		{
			foreach (TreeListColumn column in this.Columns)
			{
				SetMatchingWidthForColumn(column);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScrollIntoView(TreeListRow row)
		{
			if (this.VerticalScrollBar.Visible)
			{
				int yPosition = 0;
				bool foundRow = false;
				if (groups.Count > 0)
				{
					TreeElementUtil.FindYPosInGroups(row, groups, this.GroupHeight, ref yPosition, ref foundRow);
				}
				else {
					TreeElementUtil.FindYPosInRows(row, rows, ref yPosition, ref foundRow);
				}

				// Clamped to Maximum, because Value may not exceed it. A row at y 1200 with
				// Maximum 900 scrolls to 900.
				if (yPosition > this.VerticalScrollBar.Maximum)
				{
					yPosition = this.VerticalScrollBar.Maximum;
				}
				this.VerticalScrollBar.Value = yPosition;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeListRow CreateRow()
		{
			return new TreeListRow(this);
		}

		public IList<TreeListColumn> GroupingColumns
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.groupingColumns; }
		}

		public bool IsGrouped
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Counts as grouped when groups exist or when at least one grouping column is
				// recorded.
				if (groups.Count > 0 || (this.groupingColumns != null && this.groupingColumns.Count > 0))
					return true;
				else
					return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddGroupingColumn(TreeListColumn column)
		{
			if (this.groupingColumns == null)
				this.groupingColumns = new List<TreeListColumn>();
			// At least one column must stay ungrouped. With 5 columns, at most 4 grouping columns
			// are accepted, and any further call is ignored.
			if (this.groupingColumns.Count < this.Columns.Count - 1)
			{
				this.groupingColumns.Add(column);
				GroupByColumns(this.groupingColumns);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveGroupingColumn(TreeListColumn currentDragColumn)
		{
			if (this.groupingColumns != null)
			{
				if (this.groupingColumns.Contains(currentDragColumn))
				{
					this.groupingColumns.Remove(currentDragColumn);
					// An empty list is replaced by null, so IsGrouped turns false and the regroup
					// below takes the ungrouped path.
					if (this.groupingColumns.Count == 0)
						this.groupingColumns = null;
				}
				// The flag is cleared even when the column was not in the list. A regroup then
				// follows whenever a list exists.
				currentDragColumn.Grouped = false;
				GroupByColumns(this.groupingColumns);
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GroupByColumns(IList<TreeListColumn> columns)
		{
			// Grouping is refused in tree mode and with row headers shown, and throws before any
			// state changes. Ungrouping (null) is always possible.
			if (columns != null && this.TreeMode)
			{
				throw new System.ArgumentException("grouping in treemode not possible");
			}
			if (columns != null && this.ShowRowHeaders)
			{
				throw new System.ArgumentException("row-headers when grouping not possible");
			}
			// The list is stored as given, so AddGroupingColumn and RemoveGroupingColumn later
			// change this same list. A fresh group collection replaces the old one on every call.
			this.groupingColumns = columns;
			this.groups = new TreeListGroupCollection(this);
			// All flags are cleared first, so only columns in the new list end up marked Grouped.
			foreach (TreeListColumn column in this.Columns)
			{
				column.Grouped = false;
			}
			if (this.groupingColumns != null)
			{
				foreach (TreeListColumn column in this.groupingColumns)
				{
					column.Grouped = true;
				}

				AssignRowsToGroups();
			}
			else {
				// reset the grouping and set the row parent to null
				foreach (TreeListRow row in this.Rows)
				{
					// Without grouping, every top-level row is detached from its former group.
					row.ParentGroup = null;
				}
			}
			// Refresh repaints at once, unlike the Invalidate used by most setters.
			this.Refresh();

		}


		public bool ShowGroupBox
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.showGroupByBox; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.showGroupByBox != value)
				{
					this.showGroupByBox = value;
					// Group box changes repaint at once through Refresh rather than waiting for
					// Invalidate.
					this.Refresh();
				}
			}
		}

		public int GroupBoxHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.groupBoxHeight; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.groupBoxHeight != value)
				{
					this.groupBoxHeight = value;
					this.Refresh();
				}
			}
		}

		public string GroupBoxText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.groupBoxText; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.groupBoxText != value)
				{
					this.groupBoxText = value;
					this.Refresh();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public override Font Font
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return base.Font; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { base.Font = value; }
		}

		[Category("SYSALIN.Controls.Grid")]

		public Font FontColumnHeader
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._fontColomHeader; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this._fontColomHeader != value)
				{
					this._fontColomHeader = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public Color AlternatingRowColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return alternatingRowColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.alternatingRowColor = value;
				// The brush follows the colour. Color.Empty sets the brush to null, and otherwise
				// the existing brush is reused with the new colour.
				if (value == Color.Empty)
					alternatingRowColorBrush = null;
				else if (alternatingRowColorBrush == null)
					this.alternatingRowColorBrush = new SolidBrush(value);
				else
					alternatingRowColorBrush.Color = value;
				this.Invalidate();
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public override Color ForeColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return base.ForeColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { base.ForeColor = value; }
		}
		[Category("Appearance")]
		public Color SelectionBackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.selectionBackColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.selectionBackColor != value)
				{
					this.selectionBackColor = value;
					this.Invalidate();
				}
			}
		}
		[Category("Appearance")]
		public Color HoverBackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.hoverBackColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.hoverBackColor != value)
				{
					this.hoverBackColor = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public Color SelectionForeColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.selectionForeColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.selectionForeColor != value)
				{
					this.selectionForeColor = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public bool MultiSelect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.multiSelect; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.multiSelect != value)
				{
					this.multiSelect = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public bool RangeSelect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.rangeSelect; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.rangeSelect != value)
				{
					this.rangeSelect = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public SelectionType SelectionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.selectionType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.selectionType != value)
				{
					this.selectionType = value;
					this.Invalidate();
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public ColumnAdjustMode ColumnAdjustMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.columnAdjustMode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.columnAdjustMode != value)
				{
					this.columnAdjustMode = value;
					this.Invalidate();
				}
			}
		}

		public bool AllowReorderColumns
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return allowReorderColumns; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (allowReorderColumns != value)
				{
					allowReorderColumns = value;
				}
			}
		}

		public bool AllowResizeColumns
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return allowResizeColumns; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (allowResizeColumns != value)
				{
					allowResizeColumns = value;
				}
			}
		}

		public bool AllowResizeRows
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return allowResizeRows; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (allowResizeRows != value)
				{
					allowResizeRows = value;
				}
			}
		}

		public bool AllowSort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return allowSort; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (allowSort != value)
				{
					allowSort = value;
				}
			}
		}

		[Category("SYSALIN.Controls.Grid")]
		public TreeListColumn TreeColumn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// With no column chosen, the first column is used and remembered. Assigning null
				// makes the getter fall back to the first column again.
				if (treeColumn == null && this.Columns != null && this.Columns.Count > 0)
				{
					treeColumn = this.Columns[0];
				}
				return treeColumn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Compared by reference through object casts, so an overloaded equality operator
				// on the column type cannot affect the check.
				if ((object)treeColumn != (object)value)
				{
					treeColumn = value;
					Invalidate();
				}
			}
		}
	}

}
