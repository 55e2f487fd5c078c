/*
 * Handles mouse and keyboard input for the tree grid and tracks which row, cell, column, row
 * header and details indicator is under the pointer. A left press records a hit test and press
 * point, then starts row or cell selection, group or details expansion, a column resize, a filter
 * popup or a column drag. Mouse moves update hover state, raise drag events, show resize feedback
 * and pick the column drop target. Mouse up finishes sorting, expansion, column moves and resizes,
 * then resets the shared drag state. Because mouseDownHitTestData, mousePressPoint,
 * currentDragColumn, columnMovingTo, rowDragging and resizeHandler carry state from press to
 * release, the handlers depend on that order; the painting helpers draw the summary row and resize
 * lines.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Input;
using SYSALIN.Controls.Grid.Design;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Summary;

namespace SYSALIN.Controls.Grid
{
	/// <summary>
	/// Represents a very tweakable table based user interface control.
	/// </summary>
	public partial class TreeListView : Control, IRenderSupport
	{
		#region ' Events '

		///<summary>
		/// This method fires the click element event.
		///</summary>
		public virtual void OnClickElement(TreeListElementEventArgs e)
		{
			// Raises ClickElement only when a handler is attached, so a click with no subscribers
			// costs nothing.
			if (clickElementHandler != null)
			{
				clickElementHandler(this, e);
			}
		}

		///<summary>
		/// This is the hover element event.
		///</summary>
		public event ElementEventHandler HoverElement;

		///<summary>
		/// This method fires the hover element event.
		///</summary>
		public virtual void OnHoverElement(HitTestData data)
		{
			if (HoverElement != null)
			{
				// The args are built only when someone listens and wrap the hit element, which is
				// null when the pointer is over nothing.
				TreeListElementEventArgs e = new TreeListElementEventArgs(this, data.Element);
				HoverElement(this, e);
			}
		}

		#region ' Virtual methods fixed '

		/// <summary>
		/// This method fires the mouse double click event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// Holds the hit test from the last left press; until a left press has happened, only
			// the base handler runs.
			if (mouseDownHitTestData != null)
			{
				TreeListElementEventArgs elementEvent = new TreeListElementEventArgs(this);

				#region ' Set element depending on what is double clicked '

				// A group or row double click carries the element (the drop-down list picks the
				// row from it); headers raise DoubleClick with it left empty.
				if (mouseDownHitTestData.ElementType == TreeListElementType.Group
					|| mouseDownHitTestData.ElementType == TreeListElementType.Row)
				{
					elementEvent.RelatedElement = mouseDownHitTestData.Element;
				}

				#endregion

				// DoubleClick is raised before any column auto-size or edit, so handlers see it
				// before the grid opens an editor.
				OnDoubleClick(elementEvent);

				#region ' Column resize on double click '

				if (mouseDownHitTestData.ElementType == TreeListElementType.ColumnHeader)
				{
					TreeListColumn column = mouseDownHitTestData.Element as TreeListColumn;

					// Only a double click inside the column's own ResizeBounds auto-sizes it
					// through SetMatchingWidthForColumn; a double click elsewhere on the header
					// does not change the width.
					if (column != null && column.ResizeBounds.Contains(e.X, e.Y))
					{
						SetMatchingWidthForColumn(column);
					}
				}

				#endregion

				#region ' Row Editing for complex cell editors '

				if (mouseDownHitTestData.ElementType == TreeListElementType.Row)
				{
					TreeListRow row = mouseDownHitTestData.Element as TreeListRow;
					if (row != null)
					{
						// A double click on the expand/collapse glyph is excluded, so toggling a
						// node quickly never opens an editor; anywhere else on the row calls
						// BeginEdit.
						if (!row.ExpansionBounds.Contains(e.X, e.Y))
						{
							this.BeginEdit(true);
						}
					}
				}

				#endregion
			}

			base.OnMouseDoubleClick(e);
		}

		#endregion

		#region ' Custom implementation of the ItemDrag event '

		/// <summary>
		/// This is the ItemDrag event, similar to ListView and TreeView.
		/// </summary>
		[Description("Event is raised when an item is dragged")]
		public event ItemDragEventHandler ItemDrag;

		/// <summary>
		/// This method fires the item drag event.
		/// </summary>
		/// <param name="e">Event arguments for item drag.</param>
		public virtual void OnItemDrag(ItemDragEventArgs e)
		{
			// Raised on every left-button mouse move while rowDragging is set, not just once per
			// drag.
			if (ItemDrag != null)
			{
				ItemDrag(this, e);
			}
		}

		#endregion

		#endregion

		#region ' Methods  fixed '

		/// <summary>
		/// This method scrolls the grid to the first row.
		/// </summary>
		public void ScrollToFirstRow()
		{
			// Without a visible vertical bar the call does nothing.
			if (VerticalScrollBar.Visible)
			{
				VerticalScrollBar.Value = 0;
			}
		}

		/// <summary>
		/// This method scrolls the grid to the last row.
		/// </summary>
		public void ScrollToLastRow()
		{
			if (VerticalScrollBar.Visible)
			{
				int hBarHeight = HorizontalScrollBar.Visible 
					? HorizontalScrollBar.Height : 0;

				// The last position is the total row height minus the space left for rows, meaning
				// the control height less headers, group box and horizontal bar; e.g. rowsHeight
				// 1000, Height 400, headers 25, group box 0, bar 17 gives 1000 - 400 + 25 + 0 + 17
				// = 642. ScrollBar.Value throws ArgumentOutOfRangeException outside
				// Minimum..Maximum, so the bar's range must cover this figure.
				VerticalScrollBar.Value = rowsHeight - Height 
					+ renderContext.ColumnHeaders.Height 
					+ renderContext.GroupBox.Height + hBarHeight;
			}
		}

		///<summary>
		/// This method will select all rows or cells.
		///</summary>
		public void SelectAll()
		{
			// Any other selection type leaves the selection unchanged, but the control is still
			// invalidated.
			if (SelectionType == SelectionType.Row)
			{
				SelectionUtil.SelectRows(Rows, true);
			}
			else if (SelectionType == SelectionType.Cell)
			{
				SelectionUtil.SelectCells(Rows, true);
			}

			Invalidate();
		}

		#endregion

		#region ' Methods '

		#region ' Properties '

		/// <summary>
		/// Gets or sets the hovered row.
		/// </summary>
		internal TreeListRow HoveredRow
		{
			get { return hoveredRow; }
			set
			{
				// The equality check skips a repaint while the pointer stays on the same row; a
				// new row triggers Refresh, which paints at once instead of queueing like
				// Invalidate.
				if (hoveredRow != value)
				{
					hoveredRow = value;

					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the hovered cell.
		/// </summary>
		internal TreeListCell HoveredCell
		{
			get { return hoveredCell; }
			set
			{
				// A cell change paints nothing by itself; cell leave/hover callbacks are made in
				// OnMouseMove, and the repaint comes through HoveredRow.
				if (hoveredCell != value)
				{
					hoveredCell = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the hovered column.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeListColumn HoveredColumn
		{
			get { return hoveredColumn; }
			set
			{
				if (hoveredColumn != value)
				{
					// remove hover effect of current hovered column.
					if (value == null)
					{
						// Clearing removes the IsHovered flag from the old column before dropping
						// the reference.
						if (hoveredColumn != null)
						{
							hoveredColumn.IsHovered = false;
						}

						hoveredColumn = null;
						return;
					}

					// Setting one column straight to another does not clear the old column's
					// IsHovered, which is why OnMouseMove assigns null first and then the new
					// column.
					hoveredColumn = value;
					hoveredColumn.IsHovered = true;
				}
			}
		}

		/// <summary>
		/// Row whose details expansion indicator is under the pointer; a change invalidates so the
		/// indicator repaints in its new state.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal TreeListRow HoveredRowDetailsExpansionIndicator
		{
			get { return hoveredRowDetailsExpansionIndicator; }
			set
			{
				if (hoveredRowDetailsExpansionIndicator != value)
				{
					hoveredRowDetailsExpansionIndicator = value;

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the hovered row header.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeListRow HoveredRowHeader
		{
			get { return hoveredRowHeader; }
			set
			{
				if (hoveredRowHeader != value)
				{
					// remove hover effect of current hovered row header
					if (value == null)
					{
						// Clearing removes IsHeaderHovered from the old header first; like
						// HoveredColumn, a direct switch to another row leaves the old flag set,
						// so callers assign null first.
						if (hoveredRowHeader != null)
						{
							hoveredRowHeader.IsHeaderHovered = false;
						}

						hoveredRowHeader = null;
						return;
					}

					hoveredRowHeader = value;
					hoveredRowHeader.IsHeaderHovered = true;
				}
			}
		}

		#endregion

		#region ' Mouse events '

		/// <summary>
		/// This method handles the mouse move event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// The base handler runs first, so MouseMove subscribers are notified even on the paths
			// below that return early.
			base.OnMouseMove(e);

			// Kept for the resize indicator painters, which draw at the last pointer position.
			mousePosition = e.Location;

			#region ' Row Drag and Drop '

			// After a left press on a row with dragging allowed, every move raises ItemDrag and
			// skips all hover tracking; rowDragging is cleared on left release.
			if (e.Button == MouseButtons.Left && rowDragging != null)
			{
				ItemDragEventArgs itemDrag = new
					ItemDragEventArgs(MouseButtons.Left, rowDragging);

				OnItemDrag(itemDrag);
				return;
			}

			#endregion

			#region ' Resize ongoing '

			// During a resize only a repaint happens, so the indicator line follows mousePosition;
			// the new size is applied on mouse up.
			if (resizeHandler.IsResizeElementSet)
			{
				Invalidate();
				return;
			}

			#endregion

			// Reset on every move; the branches below set VSplit or HSplit over resize zones, and
			// the press and release handlers read Cursor to tell a resize gesture from a click.
			Cursor = Cursors.Default;

			#region ' Column moving '

			// Any movement after a header press marks columnMoving, which stops mouse up from
			// treating the release as a sort click.
			if (currentDragColumn != null)
			{
				columnMoving = true;

				TreeListColumn col = columns.GetColumnByXCoord(e.X);
				if (col != null)
				{
					// The drop side is chosen against the column's midpoint: a column at Left 100
					// with Width 80 has midpoint 140, so X 130 drops before it and X 150 after it.
					int compareVal = (int)(col.Width / 2D) + col.Bounds.Left;
					if (e.X < compareVal)
					{
						columnMovingTo = col;
						columnMoveBefore = true;
					}
					else
					{
						columnMovingTo = col;
						columnMoveBefore = false;
					}
				}
				Invalidate();
				return;
			}

			#endregion

			// The hit point is shifted by (-3, -2) here, (-3, 0) on press and not at all on click
			// and release, so element edges differ slightly between handlers.
			HitTestData data = HitTest((e.X - 3), (e.Y - 2));

			#region ' HoveredColumn refresh '

			// Fires on every move, even when the hovered element has not changed.
			OnHoverElement(data);

			#endregion

			#region ' Row or Cell hovered / hover event implementation '

			if (data.ElementType == TreeListElementType.Row)
			{
				// Dragging with the left button in multi-select mode extends the selection over
				// the rows or cells passed, calling the selection helpers with true where a press
				// passes false.
				if (e.Button == MouseButtons.Left && this.MultiSelect)
				{
					if (selectionType == SelectionType.Row) // Row based select
					{
						if (data.Element != null)
						{
							mouseInput.ApplyMouseRowSelection(e, 
								data.Element as TreeListRow, true);
						}
					}
					else if (selectionType == SelectionType.Cell) // Cell based select
					{
						if (data.Element != null)
						{
							// ElementType Row means Element is a TreeListRow, but GetCell can
							// still return null, which the selection helper receives as is.
							TreeListCell cell = (data.Element as TreeListRow).GetCell(data.ColIndex);
							mouseInput.ApplyMouseCellSelection(e, cell, true);
						}
					}
				}

				if (data.Element != null)
				{
					TreeListCell cell = (data.Element as TreeListRow).GetCell(data.ColIndex);
					if (cell != null)
					{
						// Leave is sent to the previous cell before hover goes to the new one;
						// hover is sent again on every move within the same cell.
						if (HoveredCell != null && cell != HoveredCell)
						{
							HoveredCell.OnMouseLeave(e);
						}

						cell.OnMouseHover(e);
					}

					HoveredCell = cell;
					HoveredRow = data.Element as TreeListRow;
				}
				else
				{
					HoveredRow = null;
					HoveredCell = null;
				}

				// Moving over rows drops column hover and any pending column drag.
				HoveredColumn = null;
				currentDragColumn = null;
			}
			else if (data.ElementType == TreeListElementType.ColumnHeader
				|| data.ElementType == TreeListElementType.GroupHeader)
			{
				// Pick up or continue resize
				TreeListColumn column = resizeHandler.CurrentResizeColumn == null
					? data.Element as TreeListColumn
					: resizeHandler.CurrentResizeColumn;
					
				// Allow resize columns
				if (AllowResizeColumns)
				{
					// Column header?
					if (data.ElementType == TreeListElementType.ColumnHeader)
					{
						// Not null check
						if (column != null)
						{
							// Allow resize column
							if (column.AllowResize)
							{
								// If in resize zone, set cursor accordingly
								if (column.ResizeBounds.Contains(e.X, e.Y) 
									|| column.ResizeBounds2.Contains(e.X, e.Y))
								{
									// This cursor also stops a release here from sorting, since
									// sorting needs Cursor to be Default.
									Cursor = Cursors.VSplit;
								}
							}
						}
					}
				}

				// column may be the column being resized rather than the one hit; assigning null
				// first clears the old column's flag before the new one is set.
				if (column != hoveredColumn)
				{
					HoveredColumn = null;
					HoveredColumn = data.Element as TreeListColumn;
				}

				HoveredRow = null;
				HoveredCell = null;
			}
			else
			{
				// Outside rows and headers all hover state is cleared.
				HoveredColumn = null;			
				currentDragColumn = null;
				HoveredRow = null;
				HoveredCell = null;
			}

			#endregion

			#region ' Row Details expansion indicator '

			if (data.ElementType == TreeListElementType.RowDetailsExpansionIndicator)
			{
				HoveredRowDetailsExpansionIndicator = data.Element as TreeListRow;
			}
			else
			{
				HoveredRowDetailsExpansionIndicator = null;
			}

			#endregion

			#region ' Row header '

			if (data.ElementType == TreeListElementType.RowHeader)
			{
				// Fetch and continue resize if appropriate
				TreeListRow row = resizeHandler.CurrentResizeRow == null 
					? data.Element as TreeListRow 
					: resizeHandler.CurrentResizeRow;

				// The HSplit cursor set here makes a press on this spot skip row selection, since
				// OnMouseDown selects only when Cursor is not HSplit.
				if (AllowResizeRows && row != null)
				{
					// is row resizable
					if (row.ResizeBounds.Contains(e.X, e.Y))
					{
						Cursor = Cursors.HSplit;
					}

					// continue resize
					if (!mousePressPoint.IsEmpty)
					{
						// mousePressPoint is non-empty only between a left press and its release;
						// if the press began in this row's resize area, the row becomes the resize
						// row.
						if (row.ResizeBounds.Contains(mousePressPoint))
						{
							resizeHandler.CurrentResizeRow = row;
							Cursor = Cursors.HSplit;
						}
					}
				}

				if (row != hoveredRowHeader)
				{
					HoveredRowHeader = null;
					HoveredRowHeader = data.Element as TreeListRow;
				}

				HoveredRow = null;
				HoveredCell = null;
			}
			else
			{
				// Leaving the row header area removes its hover flag.
				HoveredRowHeader = null;
			}

			#endregion
		}

		/// <summary>
		/// This method handles the mouse down event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Cleared on every press so mouse up notifies only a cell pressed by the current
			// press.
			pressedCell = null;

			// An open filter is closed and an open edit applied before hit testing, so clicking
			// elsewhere commits the edit.
			if (inFilterMode)
			{
				HideColumnFilter();
			}

			if (inEditMode)
			{
				ApplyEdit();
			}

			if (e.Button == MouseButtons.Left)
			{
				// Used for resize checks during moves and cleared on left release.
				mousePressPoint = new Point(e.X, e.Y);

				HitTestData data = HitTest((e.X - 3), e.Y);
				mouseDownHitTestData = data;

				#region ' Row selection '

				if (data.ElementType == TreeListElementType.Row
					|| data.ElementType == TreeListElementType.RowHeader)
				{
					TreeListRow row = data.Element as TreeListRow;
					if (row != null)
					{
						// Set whenever dragging is allowed, so any left-button move before release
						// raises ItemDrag.
						if (allowDrag)
						{
							rowDragging = row;
						}

						TreeListCell cell = row.GetCell(data.ColIndex);

						// When OnMouseMove has shown HSplit over a row resize area, the press
						// starts a resize and does not select.
						if (selectionType == SelectionType.Row
							&& Cursor != Cursors.HSplit)		// Row based select
						{
							if (cell != null)
							{
								pressedCell = cell;
								cell.OnMouseDown(e);
							}

							mouseInput.ApplyMouseRowSelection(e, row, false);
						}
						else if (selectionType == SelectionType.Cell
							&& cell != null
							&& data.ElementType == TreeListElementType.Row
							&& Cursor != Cursors.HSplit)		// Cell based select
						{
							// Cell selection applies only to data rows; a press on a row header
							// selects nothing in cell mode.
							pressedCell = cell; // sets pressed cell
							cell.OnMouseDown(e); // call MouseDown event
							mouseInput.ApplyMouseCellSelection(e, cell, false);
						}
					}
				}

				#endregion

				#region ' Group expand / collapse '

				else if (data.ElementType == TreeListElementType.Group)
				{
					TreeListGroup group = data.Element as TreeListGroup;
					if (group != null)
					{
						// A group toggles only when the press lands on its expansion glyph, and
						// the matching expanded or collapsed event follows.
						if (group.ExpansionBounds.Contains(e.X, e.Y))
						{
							group.IsExpanded = !group.IsExpanded;

							if (group.IsExpanded)
							{
								OnGroupExpanded(group);
							}
							else
							{
								OnGroupCollapsed(group);
							}
						}
					}
				}

				#endregion

				#region ' Select all '

				else if (data.ElementType == TreeListElementType.RowColumnHeader)
				{
					// A press on the corner header where row and column headers meet selects
					// everything.
					SelectAll();
				}

				#endregion

				#region ' Details expansion '

				else if (data.ElementType == TreeListElementType.RowDetailsExpansionIndicator)
				{
					TreeListRow row = data.Element as TreeListRow;
					// Toggles the row's details panel and repaints so the panel and indicator
					// update.
					row.RowDetails.IsExpanded = !row.RowDetails.IsExpanded;

					Invalidate();
				}

				#endregion

				#region ' Column resize / filters '

				else if (data.ElementType == TreeListElementType.ColumnHeader
					|| data.ElementType == TreeListElementType.GroupHeader)
				{
					TreeListColumn column = data.Element as TreeListColumn;
					if (column != null)
					{
						// ResizeBounds resizes this column, while ResizeBounds2 resizes the
						// previous visible column, so the shared border works from either side.
						if (column.ResizeBounds.Contains(mousePressPoint))
						{
							if (column.AllowResize)
							{
								resizeHandler.CurrentResizeColumn = column;
								Cursor = Cursors.VSplit;
							}
						}
						else if (column.ResizeBounds2.Contains(mousePressPoint))
						{
							column = column.GetPrevVisibleColumn();
							if (column != null && column.AllowResize)
							{
								resizeHandler.CurrentResizeColumn = column;
								Cursor = Cursors.VSplit;
							}
						}
						else
						{
							// A press on a filter glyph opens the filter and returns before drag
							// setup, so it never starts a column drag; the base handler is still
							// called.
							if (column.HasColumnFilter && column.Filter.HasUI)
							{
								if (column.FilterBounds.Contains(mousePressPoint))
								{
									ShowColumnFilter(column);
									base.OnMouseDown(e);
									return;
								}
							}

							if (AllowReorderColumns)
							{
								// columnMovingTo starts as the pressed column itself, so a release
								// without moving onto another column does not reorder.
								currentDragColumn = column;
								columnMovingTo = column;
							}
						}
					}
				}

				#endregion
			}

			// Non-left buttons only reach the base handler and the filter/edit cleanup above.
			base.OnMouseDown(e);
		}

		/// <summary>
		/// This method handles the mouse click event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			// A right click passes the row as the element; any other button raises ClickElement
			// with no element.
			HitTestData data = HitTest(e.X, e.Y);

			if (data.ElementType == TreeListElementType.Row)
			{
				TreeListRow row = data.Element as TreeListRow;
				if (row != null)
				{
					if (e.Button == MouseButtons.Right)
					{
						TreeListElementEventArgs elementEvent = new TreeListElementEventArgs(this, row);
						OnClickElement(elementEvent);
					}
					else
					{
						OnClickElement(new TreeListElementEventArgs(this));
					}

					TreeListCell cell = row.GetCell(data.ColIndex);
					if (cell != null)
					{
						cell.OnMouseClick(e);
					}
				}
			}
		}

		/// <summary>
		/// This method handles the mouse up event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The pressed cell gets mouse up whatever the button and wherever the pointer is
			// released.
			base.OnMouseUp(e);

			if (pressedCell != null)
			{
				pressedCell.OnMouseUp(e);
			}

			pressedCell = null;

			if (e.Button == MouseButtons.Left)
			{
				// Releasing the left button ends the row drag, so later moves no longer raise
				// ItemDrag.
				rowDragging = null;

				HitTestData data = HitTest(e.X, e.Y);

				#region ' Column header has been let go '

				if (data.ElementType == TreeListElementType.ColumnHeader 
					|| data.ElementType == TreeListElementType.GroupHeader)
				{
					// Sorting is skipped in design mode, while a width is being set, or while a
					// filter is open.
					if (!DesignMode && AllowSort && !widthSetting && !inFilterMode)
					{
						TreeListColumn column = data.Element as TreeListColumn;
						// The extra checks keep drags, resizes and releases over a resize zone
						// from counting as sort clicks.
						if (column != null && !columnMoving && resizeHandler.CurrentResizeColumn == null
							&& Cursor == Cursors.Default)
						{
							// Clicking the current sort column toggles its direction; any column
							// still at None afterwards is set to Descending before it becomes the
							// sort column.
							if (column == SortColumn)
							{
								column.ToggleSortDirection();
							}

							if (column.SortDirection == SortOrder.None)
							{
								column.SortDirection = SortOrder.Descending;
							}

							this.SortColumn = column;
						}
					}
				}

				#endregion

				#region ' Row selection / expansion '

				else if (data.ElementType == TreeListElementType.Row)
				{
					TreeListRow row = data.Element as TreeListRow;
					if (row != null)
					{
						bool expansionToggled = false;

						// Hitting the node toggle button
						if (row.HasChildren || row.ChildrenLazy)
						{
							// Only rows with children or lazily loaded children respond to the
							// glyph, which expands or collapses the row.
							if (row.ExpansionBounds.Contains(e.X, e.Y))
							{
								if (!row.IsExpanded)
								{
									ExpandRow(row);
								}
								else
								{
									CollapseRow(row);
								}

								expansionToggled = true;
							}
						}

						// A glyph click toggles expansion without touching the selection.
						if (!expansionToggled)
						{
							TreeListCell cell = row.GetCell(data.ColIndex);

							if (selectionType == SelectionType.Row
								&& Cursor != Cursors.HSplit)		// Row based select
							{
								mouseInput.ApplyMouseRowUpSelect(e, row);
							}
							else if (selectionType == SelectionType.Cell
									 && data.ElementType == TreeListElementType.Row)					// Cell based select
							{
								mouseInput.ApplyMouseCellUpSelect(e, cell);
							}
						}
					}
				}

				#endregion

				#region ' Column move '

				// A column released over the group box is grouped if it is not already; otherwise
				// it is reordered only when the target differs and the pointer is below the top of
				// the header area.
				if (currentDragColumn != null)
				{
					// dropped on group by area, to group by
					// Only where grouping is possible (no tree mode, no row headers).
					if (ShowGroupBox && renderContext.GroupBox.Contains(e.Location)
						&& !currentDragColumn.Grouped && !TreeMode && !ShowRowHeaders)
					{
						AddGroupingColumn(currentDragColumn);
					}
					else if (currentDragColumn != columnMovingTo && e.Y > renderContext.ColumnHeaders.Top)
					{
						#region ' Column move '

						int moveIdx = columnMovingTo.VisibleIndex;
						// MoveColumn shifts the other columns and returns the adjusted index,
						// which is assigned only afterwards so MoveColumn still sees the dragged
						// column's old index.
						moveIdx = MoveColumn(moveIdx);

						// Every reorder also calls RemoveGroupingColumn for the dragged column and
						// then rebuilds the column cache.
						currentDragColumn.VisibleIndex = moveIdx;

						// Remove grouping 
						RemoveGroupingColumn(currentDragColumn);

						// update column cache
						Columns.UpdateColumnCache();

						#endregion

						if (data.ElementType == TreeListElementType.ColumnHeader)
						{
							HoveredColumn = columnMovingTo;
						}
					}
				}

				#endregion

				// set new column width
				if (!widthSetting)
				{
					// The resize handler applies any pending column width or row height from the
					// release position unless a width is already being set.
					resizeHandler.CheckForNextColumnWidths(e.X, rightToLeft);

					// set new row height
					resizeHandler.CheckForNewRowHeight(e.Y);
				}

				// Drag, resize and cursor state is reset after every left release so the next
				// press starts clean.
				Cursor = Cursors.Default;
				mousePressPoint = Point.Empty;
				resizeHandler.Clear();
				currentDragColumn = null;
				columnMovingTo = null;
				columnMoving = false;

				Invalidate();
			}
		}

		/// <summary>
		/// This method expands the specified row.
		/// </summary>
		/// <param name="row">Row to expand.</param>
		public void ExpandRow(TreeListRow row)
		{
			// A null row is ignored.
			if (row == null) return;

			RowExpandEventArgs e = new RowExpandEventArgs(this, row);

			// Handlers can set Cancel to keep the row collapsed.
			OnBeforeRowExpand(e);

			if (!e.Cancel)
			{
				row.IsExpanded = true;
			}

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// This method collapses the specified row.
		/// </summary>
		/// <param name="row">Row to collapse.</param>
		public void CollapseRow(TreeListRow row)
		{
			if (row == null) return;

			// Collapsing raises no before-event and cannot be cancelled.
			row.IsExpanded = false;
		}

		/// <summary>
		/// This method moves the column that currently being dragged.
		/// </summary>
		/// <param name="moveIdx">Target column visible index.</param>
		/// <returns></returns>
		private int MoveColumn(int moveIdx)
		{
			bool direction;

			// direction is true when the column moves toward a higher or equal visible index.
			direction = currentDragColumn.VisibleIndex <= moveIdx;

			// Example left to right with A0 B1 C2 D3: dragging A before C gives moveIdx 2, lowered
			// to 1 and B shifts to 0, giving B A C D; after C keeps 2, giving B C A D; dragging D
			// before B keeps 1 and shifts B and C up, giving A D B C. Right to left mirrors the
			// before/after meaning.
			if (!rightToLeft)
			{
				if (!direction)
				{
					if (!columnMoveBefore)
					{
						moveIdx++;
					}
				}
				else if (columnMoveBefore)
				{
					moveIdx--;
				}
			}
			else
			{
				if (!direction)
				{
					if (columnMoveBefore)
					{
						moveIdx++;
					}
				}
				else if (!columnMoveBefore)
				{
					moveIdx--;
				}
			}

			// Columns between the old and new slot shift by one to close the gap the dragged
			// column leaves.
			foreach (TreeListColumn column in Columns)
			{
				if (direction)
				{
					// compensate non moved columns for old position
					if (column.VisibleIndex >= currentDragColumn.VisibleIndex + 1
						&& column.VisibleIndex <= moveIdx)
					{
						column.VisibleIndex = column.VisibleIndex - 1;
					}
				}
				else
				{
					// compensate non moved columns for old position
					if (column.VisibleIndex >= moveIdx
						&& column.VisibleIndex < currentDragColumn.VisibleIndex)
					{
						column.VisibleIndex = column.VisibleIndex + 1;
					}
				}
			}

			return moveIdx;
		}

		/// <summary>
		/// This method handles the mouse leave event.
		/// </summary>
		/// <param name="e">An instance of EventArgs.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Leaving the control drops row, cell, column and row-header hover and resets the
			// cursor.
			HoveredRow = null;
			HoveredCell = null;
			HoveredColumn = null;
			HoveredRowHeader = null;

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// This method handles the mouse wheel event.
		/// </summary>
		/// <param name="e">An instance of MouseEventArgs.</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			// The wheel closes an editor with HideEditor, whereas a press calls ApplyEdit, and
			// also closes any open filter before scrolling.
			if (inEditMode)
			{
				HideEditor();
			}

			if (inFilterMode)
			{
				HideColumnFilter();
			}

			mouseInput.ApplyMouseWheel(e);
		}

		#endregion

		#region ' Keyboard bindings '

		/// <summary>
		/// This method handles the key press event.
		/// </summary>
		/// <param name="e">An instance of KeyPressEventArgs.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// The keyboard handler sees the key before the base KeyPress handlers.
			keyboardInput.OnKeyPress(e);
			base.OnKeyPress(e);
		}

		/// <summary>
		/// This method handles the process cmd key event.
		/// </summary>
		/// <param name="msg">An instance of Message.</param>
		/// <param name="keyData">An instance of Keys.</param>
		/// <returns>True or false depending on key press.</returns>
		internal bool HandleProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Lets other code send command keys through the same keyboard handler as the control.
			return keyboardInput.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// This method handles the process cmd key event.
		/// </summary>
		/// <param name="msg">An instance of Message.</param>
		/// <param name="keyData">An instance of Keys.</param>
		/// <returns>True or false depending on key press.</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// When the keyboard handler consumes the key, the base processing is skipped.
			if (keyboardInput.ProcessCmdKey(ref msg, keyData))
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region ' Painting things '

		private void PaintSummaryRow(Graphics gc)
		{
			if (showSummaryRow)
			{
				// paint this separately, so it paints on top of rows (row change
				// moves data over summary row)...
				Renderer.PaintSummaryRow(gc, renderContext.SummaryRow);

				Rectangle rectangle;
				List<SummarizerBase> appliedSummarizers;

				// Columns are walked in SortedColumns order, skipping grouped, hidden or
				// zero-bounds columns.
				foreach (TreeListColumn col in columns.SortedColumns)
				{
					rectangle = col.Bounds;
					if ((!rectangle.IsEmpty) && (!col.Grouped) && (col.Visible))
					{
						appliedSummarizers = summarizers.GetSummarizers(col);

						// Each cell takes the column's horizontal span and the summary row's
						// vertical span; a column at X 120, Width 80 with the summary row at Y
						// 300, Height 22 gives (120, 300, 80, 22).
						Rectangle clipArea = new Rectangle();
						clipArea.Y = renderContext.SummaryRow.Y;
						clipArea.Height = renderContext.SummaryRow.Height;
						clipArea.X = rectangle.X;
						clipArea.Width = rectangle.Width;

						Renderer.PaintSummaryRowColumn(gc, col, appliedSummarizers, clipArea);
					}
				}
			}
		}

		private void PaintResizeColumnIndicator(Graphics g)
		{
			if (resizeHandler.CurrentResizeColumn != null)
			{
				int compensationPosition = mousePosition.X; // RTL contribution
				
				// Left to right the line is clamped so it never shows narrower than MinWidth: Left
				// 100 and MinWidth 30 give 129, so a pointer at 110 draws at 129; right to left
				// uses the raw pointer X.
				if (!rightToLeft)
					compensationPosition = mousePosition.X > resizeHandler.CurrentResizeColumn.Bounds.Left - 1 + resizeHandler.CurrentResizeColumn.MinWidth ? mousePosition.X : resizeHandler.CurrentResizeColumn.Bounds.Left - 1 + resizeHandler.CurrentResizeColumn.MinWidth;

				Renderer.PaintColumnResizeIndicator(g, compensationPosition, renderContext.Data.Top, renderContext.Data.Bottom);
			}
		}

		private void PaintResizeRowIndicator(Graphics g)
		{
			if (resizeHandler.CurrentResizeRow != null)
			{
				// The line is clamped to one pixel above the row's top, so a row at Top 200 never
				// shows the line above 199.
				int y = mousePosition.Y > resizeHandler.CurrentResizeRow.Bounds.Top - 1 ? mousePosition.Y : resizeHandler.CurrentResizeRow.Bounds.Top - 1;
				Renderer.PaintRowResizeIndicator(g, y, renderContext.Data.Left, renderContext.Data.Right);
			}
		}

		#endregion

		#endregion
	}
}
