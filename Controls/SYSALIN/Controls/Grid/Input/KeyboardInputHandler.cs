/*
 * Turns keyboard input on the grid into editing, navigation, scrolling and selection changes.
 * ProcessCmdKey takes the key from the message and the modifiers from the current keyboard state.
 * It first handles Escape, Return and Tab for the filter and the editor, then dispatches arrows,
 * page keys, Tab and Ctrl+A. Arrow moves pick a target row or cell, adjust the scroll bars to
 * bring it into view, and hand it to DoUpDownSelection or DoLeftRightSelection. Those choose a
 * single selection, an anchored row range or a rectangular cell block from the Shift state,
 * MultiSelect and the shared SelectionUtil block and LastSelectWithShift flag.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
    internal class KeyboardInputHandler : InputHandlerBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyboardInputHandler(TreeListView treeListView)
            : base(treeListView)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        #region get selected row
        private TreeListRow GetActiveRow()
        {
            // Works for both rows and cells, since any element implementing IDataElement can
            // report its row. Returns null when nothing is active.
            IDataElement dataElement = treeListView.ActiveElement as IDataElement;
            if (dataElement == null) return null;
            return dataElement.GetRow();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        #region get selected cell
        private TreeListCell GetActiveCell()
        {
            // Null when nothing is active or when the active element is a row.
            TreeListCell cell = treeListView.ActiveElement as TreeListCell;
            return cell;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
            // Typed characters go to the active cell only outside edit mode and only in cell
            // selection, so an open editor receives them itself.
            if(!treeListView.InEditMode && treeListView.SelectionType == SelectionType.Cell && 
                treeListView.ActiveElement is TreeListCell)
            {
                (treeListView.ActiveElement as TreeListCell).OnKeyPress(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
			// The key code comes from the message's WParam rather than keyData, so it carries no
			// modifier bits. Control and Shift are read separately from the live keyboard state.
			Keys kd = (Keys)(int)msg.WParam;
        
            bool controlPressed = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
            bool shiftPressed = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);

			if (treeListView.InFilterMode)
			{
				if(kd == Keys.Escape)
				{
					treeListView.HideColumnFilter();
					// Returning false after closing the filter lets the key continue through
					// normal processing.
					return false;
				}
			}
			if (treeListView.InEditMode)
            {
				if(kd == Keys.Escape)
				{
					// Escape discards the edit and closes the editor. As with the filter, the key
					// is reported as not handled.
					treeListView.CancelEdit();
					treeListView.HideEditor();
					return false;
				}
				
				// Return and Tab commit the edit but do not return. Tab therefore continues below
				// and also moves to the next or previous cell.
				if (kd == Keys.Return || kd == Keys.Tab)
                {
                    treeListView.ApplyEdit();
                }
            }
            else
            {
                // Outside edit mode in cell selection, every key is first forwarded to the active
                // cell, and F2 then opens the editor.
                if (treeListView.SelectionType == SelectionType.Cell && treeListView.ActiveElement is TreeListCell)
                {
                    (treeListView.ActiveElement as TreeListCell).OnKeyDown(kd);

                    if (kd == Keys.F2) treeListView.BeginEdit(false);
                }
            }

            // Ctrl+A selects everything and stops further handling.
            if (kd == Keys.A && controlPressed)
            {
                treeListView.SelectAll();
                return true;
            }

            #region Up
            if (kd == Keys.Up)
            {
                // Any pending edit is committed before moving, so the value is kept on the row
                // being left.
                treeListView.ApplyEdit();
                TreeListRow activeRow = GetActiveRow();
                if (activeRow != null)
                {
                    // From the first data row, Up moves into the filter row when it is shown.
                    // Otherwise nothing moves, yet the key still counts as handled.
                    if (activeRow.PreviousRow == null)
                    {
                        if (treeListView.ShowFilterRow)
                        {
                            TreeListRow filterRow = treeListView.FilterRow;
                            DoUpDownSelection(filterRow, true);
                            treeListView.Invalidate();
                        }
                    }
                    else
                    {
                        TreeListRow rowToSelect = activeRow.PreviousRow;
                        // Converts the row's position to a scroll offset by removing the header,
                        // group box and filter row heights. Example: PositionY 300, headers 20, no
                        // group box and filter row 20 give 260. With the scroll value at 280 the
                        // row sits above the view, so the value becomes 260 and the row aligns to
                        // the top. Negative results, and rows already inside the view, leave the
                        // scroll bar alone.
                        int y = rowToSelect.PositionY - treeListView.GetRenderContext().ColumnHeaders.Height - GetGroupBoxHeight() - treeListView.GetRenderContext().FilterRow.Height;
                        if (y <= treeListView.VerticalScrollBar.Value && y >= 0)
                        {
                            treeListView.VerticalScrollBar.Value = y;
                        }
                        DoUpDownSelection(rowToSelect, true);
                        treeListView.Invalidate();
                    }
                    return true;
                }
            }
            #endregion
            #region Down
            else if (kd == Keys.Down)
            {
                treeListView.ApplyEdit();
                TreeListRow activeRow = GetActiveRow();
                if (activeRow != null)
                {
                    // At the last row Down does nothing unless the active row is the filter row.
                    // In that case selection moves to the first visible data row.
                    if (activeRow.NextRow == null)
                    {
                        if (activeRow is TreeListFilterRow && treeListView.ShowFilterRow)
                        {
                            TreeListRow rowToSelect = treeListView.GetFirstVisibleRow();
                            DoUpDownSelection(rowToSelect, false);
                            treeListView.Invalidate();
                        }
                        return true;
                    }
                    TreeListRow visibleRow = activeRow.NextRow;
                    // Computes the scroll value at which the next row's bottom edge meets the
                    // bottom of the data area, adding back the horizontal scroll bar height that
                    // covers part of that area. Example: PositionY 500, height 20, data height
                    // 300, headers 20, filter row 20, no group box and a 17 pixel bar give 197. A
                    // scroll value of 150 is then raised to 196.
                    int y = (visibleRow.PositionY + visibleRow.Height) - treeListView.GetRenderContext().Data.Height -
                        treeListView.GetRenderContext().ColumnHeaders.Height - treeListView.GetRenderContext().FilterRow.Height - GetGroupBoxHeight() +
                        GetHScrollHeight();
                    if (y > treeListView.VerticalScrollBar.Value)
                    {
                        treeListView.VerticalScrollBar.Value = y - 1; //Next line
                    }
                    DoUpDownSelection(visibleRow, false);
                    treeListView.Invalidate();
                    return true;
                }
            }
            #endregion
            #region Page down
            else if (kd == Keys.Next)
            {
                // Page keys only scroll; they do not change the selection here.
                treeListView.ScrollPageDown();
                return true;
            }
            #endregion
            #region Page up
            else if (kd == Keys.Prior)
            {
                treeListView.ScrollPageUp();
                return true;
            }
            #endregion
            #region Left
            else if (kd == Keys.Left || kd == Keys.Tab && shiftPressed)
            {
                // In row selection Left collapses the active row instead of moving.
                if (treeListView.SelectionType == SelectionType.Row)
                {
                    TreeListRow row = GetActiveRow();
                    treeListView.CollapseRow(row);
                    return true;
                }
                else if (treeListView.SelectionType == SelectionType.Cell)
                {
                    treeListView.ApplyEdit();
                    TreeListCell activeCell = GetActiveCell();
                    if (activeCell == null) return true;
                    #region Select Cell
                    TreeListCell cell2Go = null;
                    // From the first visible column the move wraps to the last cell of the
                    // previous row.
                    if (activeCell.ParentColumn.VisibleIndex == 0)
                    {
                        cell2Go = ScrollToLastCellInPrevRow(activeCell);
                    }
					else
					{
						cell2Go = ScrollLeft(activeCell);
					}
                    // Shift+Tab is passed with Shift cleared, so it moves a single cell instead of
                    // extending a block.
                    DoLeftRightSelection(cell2Go, false, controlPressed, shiftPressed && kd != Keys.Tab);
                    #endregion
                    treeListView.Invalidate();
                }
                return true;
            }
            #endregion
            #region Right
            else if (kd == Keys.Right || kd == Keys.Tab && !shiftPressed)
            {
                // In row selection Right expands the active row instead of moving.
                if (treeListView.SelectionType == SelectionType.Row)
                {
                    TreeListRow row = GetActiveRow();
                    treeListView.ExpandRow(row);
                    return true;
                }
                else if (treeListView.SelectionType == SelectionType.Cell)
                {
                    treeListView.ApplyEdit();
                    TreeListCell activeCell = GetActiveCell();
                    if (activeCell == null) return true;
                    #region Select Cell
                    TreeListCell cell2Go = null;
                    // The active column is the last visible one when its visible index equals the
                    // column count minus one. The move then wraps to the first cell of the next
                    // row.
                    if (activeCell.ParentColumn.VisibleIndex == treeListView.Columns.SortedColumns.Length - 1)
                    {
                        cell2Go = ScrollToFirstCellInNextRow(activeCell);
                    }
					else
					{
						cell2Go = ScrollRight(activeCell);
					}
                    DoLeftRightSelection(cell2Go, true, controlPressed, shiftPressed);
                    #endregion
                    treeListView.Invalidate();
                }
                return true;
            }
            #endregion
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        #region Scroll To Last
        private TreeListCell ScrollToLastCellInPrevRow(TreeListCell cell)
        {
            // With no previous row the same cell is returned, so the selection stays put.
            if (cell.ParentRow == null || cell.ParentRow.PreviousRow == null)
            {
                return cell;
            }
            // Reset HScroll
            if (treeListView.HorizontalScrollBar.Visible)
            {
                // The horizontal bar is pushed to its maximum so the last column comes into view.
                treeListView.HorizontalScrollBar.Value = treeListView.HorizontalScrollBar.Maximum;
            }
            // Scroll to previous row
            TreeListRow prevRow = cell.ParentRow.PreviousRow;
            if (treeListView.VerticalScrollBar.Visible)
            {
                // The view only needs to move up, by the previous row's height, when the current
                // row is the first visible one.
                if (treeListView.IsFirstVisibleRow(cell.ParentRow))
                {
                    treeListView.VerticalScrollBar.Value -= prevRow.Height;
                }
            }
            // Get last cell
            TreeListColumn colLast = treeListView.GetLastVisibleColumn();
            TreeListCell cellFirst = prevRow.GetCell(colLast);
            return cellFirst;
        }
        #endregion

        #region Scroll To First
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeListCell ScrollToFirstCellInNextRow(TreeListCell cell)
        {
            // With no next row the same cell is returned unchanged.
            if (cell.ParentRow == null || cell.ParentRow.NextRow == null)
            {
                return cell;
            }
            // Reset HScroll
            if (treeListView.HorizontalScrollBar.Visible)
            {
                treeListView.HorizontalScrollBar.Value = treeListView.HorizontalScrollBar.Minimum;
            }
            // Scroll to next row
            TreeListRow nextRow = cell.ParentRow.NextRow;
            if (treeListView.VerticalScrollBar.Visible)
            {
                // The view only scrolls down, by the next row's height, when the current row is
                // the last visible one.
                if (treeListView.IsLastVisibleRow(cell.ParentRow))
                {
                    treeListView.VerticalScrollBar.Value += nextRow.Height;
                }
            }
            // Get first cell
            TreeListColumn colFirst = treeListView.GetFirstVisibleColumn();
            TreeListCell cellFirst = nextRow.GetCell(colFirst);
            return cellFirst;
        }
        #endregion
        #region DoLeftRightSelection
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoLeftRightSelection(TreeListCell cell2Go, bool right, bool controlPressed, bool shiftPressed)
        {
            // Without Shift, or when multiple selection is off, the target cell becomes the only
            // selection and any stored block is cleared.
            if (!shiftPressed || !IsMultiSelect)
            {
                treeListView.SelectedElements.ClearAndRemoveSelection();
                SelectionUtil.SelectElement(cell2Go, true, true);
                SelectionUtil.CurrentSelectionBlock.Clear();
            }
            else
            {
                int activeColIndex = GetActiveSelectedColIndex();
                int activeIndex = GetActiveSelectedRowIndex();
                int newSelectionColIndex = cell2Go.ParentColumn.VisibleIndex;
                int selectMinCol = 0;
                int selectMaxCol = 0;
                int selectMinIndex = activeIndex;
                int selectMaxIndex = activeIndex;
                // With no stored block, the new block spans from the active column to the target
                // column on the active row only.
                if (SelectionUtil.CurrentSelectionBlock.IsEmpty)
                {
                    selectMinCol = Math.Min(activeColIndex, newSelectionColIndex);
                    selectMaxCol = Math.Max(activeColIndex, newSelectionColIndex);
                }
                else
                {
                    // The block edge that holds the active cell is the one that moves. Example:
                    // with block columns 2 to 4 and the active cell at 4, moving right to 5 gives
                    // 2 to 5; with the active cell at 2, moving right to 3 gives 3 to 4. If the
                    // active column is on neither edge, both ends stay 0.
                    if (right)
                    {
                        if (activeColIndex == SelectionUtil.CurrentSelectionBlock.RightBottom.X)
                        {
                            selectMaxCol = newSelectionColIndex;
                            selectMinCol = SelectionUtil.CurrentSelectionBlock.LeftTop.X;
                        }
                        else if (activeColIndex == SelectionUtil.CurrentSelectionBlock.LeftTop.X)
                        {
                            selectMinCol = newSelectionColIndex;
                            selectMaxCol = SelectionUtil.CurrentSelectionBlock.RightBottom.X;
                        }

                    }
                    else
                    {
                        if (activeColIndex == SelectionUtil.CurrentSelectionBlock.LeftTop.X)
                        {
                            selectMinCol = newSelectionColIndex;
                            selectMaxCol = SelectionUtil.CurrentSelectionBlock.RightBottom.X;
                        }
                        else if (activeColIndex == SelectionUtil.CurrentSelectionBlock.RightBottom.X)
                        {
                            selectMaxCol = newSelectionColIndex;
                            selectMinCol = SelectionUtil.CurrentSelectionBlock.LeftTop.X;
                        }
                    }
                    // The row span of the existing block is kept; horizontal moves change only its
                    // columns.
                    selectMinIndex = SelectionUtil.CurrentSelectionBlock.LeftTop.Y;
                    selectMaxIndex = SelectionUtil.CurrentSelectionBlock.RightBottom.Y;
                }
                // The whole block is rebuilt from an empty selection, and the target cell is then
                // made the active element.
                treeListView.SelectedElements.ClearAndRemoveSelection();
                int index = 0;
                SelectionUtil.SelectAllCellsInRange(treeListView.Rows, ref index, selectMinIndex, selectMaxIndex, selectMinCol, selectMaxCol);
                SelectionUtil.ActivateElement(cell2Go);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ScrollAlignLeft(TreeListCell cell)
        {
            // A missing column or one with empty bounds has no on-screen position to align to, so
            // nothing scrolls and false is returned.
            if (cell.ParentColumn == null || cell.ParentColumn.Bounds.IsEmpty) return false;
            // This is the distance by which the column's left edge lies left of the data area.
            // Example: data area X 50 and column X 20 give 30, and the bar moves back by 30. A
            // column starting at 70 gives -20, so there is no scroll.
            int scrollChange = treeListView.GetRenderContext().Data.X - cell.ParentColumn.Bounds.X;
            if (scrollChange < 0) return false; //Current data position is greater than would require
            try
            {
                treeListView.HorizontalScrollBar.Value -= scrollChange;
            }
            catch //Ignore out of range error
            {
                treeListView.HorizontalScrollBar.Value = 0;
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ScrollAlignTop(TreeListCell cell)
        {
            if (cell.ParentRow == null || cell.ParentRow.Bounds.IsEmpty) return false;
            // Works like ScrollAlignLeft on the vertical axis. A row above the top of the data
            // area moves the bar up by the gap, falling back to 0 if that value is out of range.
            int scrollChange = treeListView.GetRenderContext().Data.Y - cell.ParentRow.Bounds.Y;
            if (scrollChange < 0) return false; //Current data position is greater than would require
            try
            {
                treeListView.VerticalScrollBar.Value -= scrollChange;
            }
            catch //Ignore out of range error
            {
                treeListView.VerticalScrollBar.Value = 0;
            }
            return true;
        }

        #region ScrollLeft
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeListCell ScrollLeft(TreeListCell activeCell)
        {
            TreeListColumn colll = activeCell.ParentColumn.GetPrevVisibleColumn();
            // When there is no previous visible column, null is returned as the target.
            if (colll == null)
            {
                return null;
            }
            TreeListCell sCell = activeCell.ParentRow.GetCell(colll.Index);
            // A previous column with empty bounds is brought into view by scrolling back its full
            // width.
            if (colll.Bounds.IsEmpty)
            {
                treeListView.HorizontalScrollBar.Value -= colll.Width;
            }
            else if (colll.Bounds.X < treeListView.GetRenderContext().Data.X)
            {
                try
                {
                    // When the column is wider than the current offset, moving back by its width
                    // would drop below zero, so the bar goes straight to 0. Example: offset 40 and
                    // width 60 give 0, while offset 100 and width 60 give 40.
                    if (colll.Bounds.Width > treeListView.HorizontalScrollBar.Value)
                    {
                        treeListView.HorizontalScrollBar.Value = 0;
                    }
                    else
                    {
                        treeListView.HorizontalScrollBar.Value -= colll.Bounds.Width;
                    }
                }
                catch
                {
                    treeListView.HorizontalScrollBar.Value = 0;
                }
            }
            return sCell;
        }

        #endregion

        #region ScrollRight
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeListCell ScrollRight(TreeListCell activeCell)
        {
            // The caller only comes here when the active column is not the last visible one, so a
            // next column is expected to exist.
            TreeListColumn coll = activeCell.ParentColumn.GetNextVisibleColumn();
            TreeListCell sCell = activeCell.ParentRow.GetCell(coll.Index);
            // A next column with empty bounds resets the bar to 0. A column whose right edge
            // passes the control's width scrolls the bar right by its width, or to the maximum if
            // that value is out of range.
            if (coll.Bounds.IsEmpty)
            {
                treeListView.HorizontalScrollBar.Value = 0;
            }
            else if (coll.Bounds.Right > treeListView.Width)
            {
                try
                {
                    treeListView.HorizontalScrollBar.Value += coll.Bounds.Width;
                }
                catch
                {
                    treeListView.HorizontalScrollBar.Value = treeListView.HorizontalScrollBar.Maximum;
                }
            }
            return sCell;

        }

        #endregion

        #region DoRowSelection

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoRowSelection(TreeListRow row2GoTo, bool controlPressed, bool shiftPressed)
        {
            // Without Shift, or with single selection, the move replaces the selection through
            // SelectNewElementForRow.
            if (!shiftPressed || !IsMultiSelect)
            {
                SelectNewElementForRow(row2GoTo, controlPressed);
            }
            else
            {
                if (shiftPressed && treeListView.SelectionType == SelectionType.Row)
                {
                    #region Range selection
                    // Shift in row mode selects from an anchor to the target row. After an earlier
                    // Shift move, the anchor is the end of the contiguous selected run opposite
                    // the active row; otherwise it is the active row itself. Example: rows 3 to 6
                    // selected by a Shift move with row 3 active, then Shift+Down to row 4,
                    // anchors at 6 and selects 4 to 6.
                    int indexNew = row2GoTo.SelectionIndex;
                    int indexActive = GetActiveSelectedRowIndex();
                    int selOld = indexActive;

                    int minIndex = GetMinIndexOfSelectedRows();
                    int maxIndex = GetMaxIndexOfSelectedRows();

                    if (SelectionUtil.LastSelectWithShift)
                    {
                        if (indexActive == minIndex)
                        {
                            selOld = maxIndex;
                        }
                        else
                        {
                            selOld = minIndex;
                        }
                    }
                    // The selection is cleared and rebuilt for the range, and the target row is
                    // then selected through SelectElement as well.
                    SelectRows(selOld, indexNew, treeListView.IsGrouped, true);
                    SelectionUtil.SelectElement(row2GoTo, true, true);
					
					// Recording the Shift move makes the next Shift move anchor at the opposite
					// end of the run.
					SelectionUtil.LastSelectWithShift = true;
                    #endregion
                }
            }
        }
        #endregion

        #region dp up down selection
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoUpDownSelection(TreeListRow row2GoTo, bool up)
        {
            // The modifiers are read here instead of being passed in, so the Up and Down paths
            // both take them from the live keyboard state.
            bool controlPressed = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
            bool shiftPressed = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
            // Ctrl moves without extending. In row mode only the active row changes and the
            // selection is kept; in cell mode the target cell replaces the selection.
            if (controlPressed)
            {
                SelectNewElementForRow(row2GoTo, controlPressed);
                return;
            }
            if (IsRowSelectionType())
            {
                DoRowSelection(row2GoTo, controlPressed, shiftPressed);
            }
            else
            {
                if (!shiftPressed || !IsMultiSelect)
                {
                    SelectNewElementForRow(row2GoTo, controlPressed);
                }
                else
                {
                    int activeColIndex = GetActiveSelectedColIndex();
                    int activeIndex = GetActiveSelectedRowIndex();
                    int newSelectionIndex = row2GoTo.SelectionIndex;
                    int selectMin = 0;
                    int selectMax = 0;
                    int colIndexMin = activeColIndex;
					int colIndexMax = activeColIndex;
                    // With no stored block, the new block covers the active column between the
                    // active row and the target row.
                    if (SelectionUtil.CurrentSelectionBlock.IsEmpty)
                    {
                        selectMin = Math.Min(activeIndex, row2GoTo.SelectionIndex);
                        selectMax = Math.Max(activeIndex, row2GoTo.SelectionIndex);
                    }
                    else
                    {
                        // As with horizontal moves, the row edge that holds the active cell moves
                        // to the target row and the other edge stays. An active row on neither
                        // edge leaves both ends at 0. Example: block rows 5 to 8 with the active
                        // cell on 5, then Up to 4, gives 4 to 8.
                        if (up)
                        {
                            if (activeIndex == SelectionUtil.CurrentSelectionBlock.LeftTop.Y)
                            {
                                selectMin = newSelectionIndex;
                                selectMax = SelectionUtil.CurrentSelectionBlock.RightBottom.Y;
                            }
                            else if (activeIndex == SelectionUtil.CurrentSelectionBlock.RightBottom.Y)
                            {
                                selectMax = newSelectionIndex;
                                selectMin = SelectionUtil.CurrentSelectionBlock.LeftTop.Y;
                            }
                        }
                        else
                        {
                            if (activeIndex == SelectionUtil.CurrentSelectionBlock.RightBottom.Y)
                            {
                                selectMax = newSelectionIndex;
                                selectMin = SelectionUtil.CurrentSelectionBlock.LeftTop.Y;
                            }
                            else if (activeIndex == SelectionUtil.CurrentSelectionBlock.LeftTop.Y)
                            {
                                selectMin = newSelectionIndex;
                                selectMax = SelectionUtil.CurrentSelectionBlock.RightBottom.Y;
                            }
                        }
						// The block's column span is kept; vertical moves change only its rows.
						colIndexMin = SelectionUtil.CurrentSelectionBlock.LeftTop.X;
						colIndexMax = SelectionUtil.CurrentSelectionBlock.RightBottom.X;
                    }
                    treeListView.SelectedElements.ClearAndRemoveSelection();
                    int index = 0;
					SelectionUtil.SelectAllCellsInRange(treeListView.Rows, ref index, selectMin, selectMax, colIndexMin, colIndexMax);
                    // The new active cell is taken from the target row at the active visible
                    // column index.
                    SelectionUtil.ActivateElement(row2GoTo.GetCell(activeColIndex));
				}
            }
        }
        #endregion

        #region selection New Element For Row
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectNewElementForRow(TreeListRow row2GoTo, bool controlPressed)
        {
            #region selection new element For Row
            TreeListElement elem2Sel = null;
            // In row mode without Ctrl, the target row becomes the only selection. With Ctrl it is
            // only made active, and the current selection is kept.
            if (treeListView.SelectionType == SelectionType.Row)
            {
                elem2Sel = (TreeListElement)row2GoTo;
                if (!controlPressed)
                {
                    treeListView.SelectedElements.ClearAndRemoveSelection();
                    SelectionUtil.SelectElement(elem2Sel, true, true);
                }
                else
                {
                    SelectionUtil.ActivateElement(elem2Sel);
                }
            }
            else if (treeListView.SelectionType == SelectionType.Cell)
            {
                // In cell mode the target is the cell in the same column as the current active
                // cell, found by column Index. The cast requires the active element to be a cell.
                treeListView.SelectedElements.ClearAndRemoveSelection();
                TreeListCell currentCell = (TreeListCell)treeListView.ActiveElement;
                int column = currentCell.ParentColumn.Index;
                elem2Sel = row2GoTo.GetCell(column);
                SelectionUtil.CurrentSelectionBlock.Clear();
                SelectionUtil.SelectElement(elem2Sel, true, true);
            }
            
			// The flag ends true after a Ctrl move and false after a plain one, and it decides how
			// the next Shift move in row mode picks its anchor.
			SelectionUtil.LastSelectWithShift = controlPressed;
            #endregion
        }
        #endregion
    }
}
