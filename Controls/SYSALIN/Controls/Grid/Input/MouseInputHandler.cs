/*
 * Turns mouse input on the tree grid into vertical wheel scrolling and into row or cell selection.
 * The result depends on MultiSelect, RangeSelect, AllowDrag and the Shift and Control keys.
 * Selection state lives in the grid (SelectedElements, ActiveElement) and in SelectionUtil, whose
 * LastSelectWithShift flag and CurrentSelectionBlock carry over from one click to the next. The
 * selection handlers take a moving flag: false for a click, true for range selection while the
 * mouse moves. The mouse-up handlers then narrow a kept selection back to the clicked element when
 * no modifier is held.
 */
using System;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
    internal class MouseInputHandler : InputHandlerBase
    {
        /// <summary>
        /// A fixed step added to or taken from the vertical scroll bar value on each wheel event,
        /// however many notches Delta reports.
        /// </summary>
        private const int WHEEL_SCROLL = 56;

        public MouseInputHandler(TreeListView treeListView) : base(treeListView)
        {
        }

        public virtual void ApplyMouseWheel(MouseEventArgs e)
        {
            try
            {
                // Only the sign of i is used, or of Delta when i is zero: negative scrolls down,
                // otherwise scrolls up.
                // Any exception, such as a zero WheelDelta dividing by zero, is swallowed by the
                // empty catch and leaves the view as it was.
                var i = e.Delta/treeListView.WheelDelta;

                // Both directions clamp: with Value 980 and Maximum 1000, 980 + 56 exceeds 1000,
                // so Value becomes 1000 rather than 1036.
                if (i < 0 || (i == 0 && e.Delta < 0))
                {
                    // Scrolling Down
                    if (treeListView.VerticalScrollBar.Value + WHEEL_SCROLL > treeListView.VerticalScrollBar.Maximum)
                        treeListView.VerticalScrollBar.Value = treeListView.VerticalScrollBar.Maximum;
                    else
                        treeListView.VerticalScrollBar.Value += WHEEL_SCROLL;
                }
                else
                {
                    // Scrolling Up
                    if (treeListView.VerticalScrollBar.Value - WHEEL_SCROLL < treeListView.VerticalScrollBar.Minimum)
                        treeListView.VerticalScrollBar.Value = treeListView.VerticalScrollBar.Minimum;
                    else
                        treeListView.VerticalScrollBar.Value -= WHEEL_SCROLL;
                }
                treeListView.Invalidate();
            }
            catch
            {
            }
        }

        #region 'Single selection on mouse up' logic

        /// <summary>
        /// Does nothing in single-select mode, when RangeSelect is on without AllowDrag, or while
        /// Shift or Control is held. Otherwise an already selected cell becomes the only selected
        /// one. This undoes the selection that ApplyMouseCellSelection keeps when AllowDrag is on
        /// and the pressed cell was already selected.
        /// </summary>
        public virtual void ApplyMouseCellUpSelect(MouseEventArgs e, TreeListCell cell)
        {
            if (!treeListView.MultiSelect)
                return;

            if (treeListView.MultiSelect && treeListView.RangeSelect && !treeListView.AllowDrag)
                return;

            bool shiftDown = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            bool controlDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            if ((shiftDown || controlDown))
                return;

            if (cell.IsSelected)
            {
                // Select the cell itself
                SelectionUtil.ApplySingleCellSelect(treeListView, cell);
            }
        }

        /// <summary>
        /// Row counterpart of ApplyMouseCellUpSelect with the same guards; an already selected row
        /// becomes the single selection.
        /// </summary>
        public virtual void ApplyMouseRowUpSelect(MouseEventArgs e, TreeListRow row)
        {
            if (!treeListView.MultiSelect)
                return;

            if (treeListView.MultiSelect && treeListView.RangeSelect && !treeListView.AllowDrag)
                return;

            bool shiftDown = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            bool controlDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            if ((shiftDown || controlDown))
                return;

            if (row.IsSelected)
            {
                SelectionUtil.ApplySingleRowSelect(treeListView, row);
            }
        }

        #endregion 'Single selection on mouse up' logic

        /// <summary>
        /// Single-select mode always replaces the selection with the row. In multi-select mode the
        /// checks below are not exclusive and can combine. For example, Shift and Control together
        /// first select the range including the row, then the Control step toggles that row off
        /// again.
        /// </summary>
        public virtual void ApplyMouseRowSelection(MouseEventArgs e, TreeListRow row, bool moving)
        {
            // Check the multiselect mode
            if (!treeListView.MultiSelect)
            {
                SelectionUtil.ApplySingleRowSelect(treeListView, row);
                return;
            }

            // Check if there is a key pressed
            bool shiftDown = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            bool controlDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            // If there is no key
            if (!shiftDown && !controlDown && !moving)
            {
                // Without AllowDrag a plain click always resets the selection to this row. With
                // it, clicking an already selected row keeps the whole selection intact until
                // ApplyMouseRowUpSelect narrows it.
                if (!treeListView.AllowDrag)
                {
                    SelectionUtil.ApplySingleRowSelect(treeListView, row);
                }
                else
                {
                    if (!row.IsSelected)
                    {
                        // Clear any existing selection and select the current row
                        SelectionUtil.ApplySingleRowSelect(treeListView, row);
                    }
                }
            }

            // While moving the mouse, support range selection
            if (moving && treeListView.MultiSelect && treeListView.RangeSelect)
            {
                // The last selected row
                int firstSelectedRowIndex = GetActiveSelectedRowIndex();
                // The drag range runs from the active selected row to the row under the mouse,
                // both given as SelectionIndex values.
                SelectRows(firstSelectedRowIndex, row.SelectionIndex, treeListView.IsGrouped, true);
            }

            // Shift key selects the range
            if (shiftDown)
            {
                // After an earlier Shift selection of more than one element, the anchor is the end
                // of the block opposite the active row. For example, rows 3 to 7 with the active
                // row at 3 give anchor 7, so Shift-clicking row 10 selects 7 to 10. With nothing
                // selected and no earlier Shift click the anchor stays 0, so the range starts at
                // the first row. Otherwise the anchor is the active selected row.
                int firstSelectedRowIndex = 0;
                int lastSelectedRowIndex = row.SelectionIndex;
                int lastActiveSelectedRowIndex = GetActiveSelectedRowIndex();
                int minIndexOfSelectedRows = GetMinIndexOfSelectedRows();
                int maxIndexOfSelectedRows = GetMaxIndexOfSelectedRows();

                // If the previous and this selection was done
                // with the shift key, start from the opposite end of the selected block.

                if ((SelectionUtil.LastSelectWithShift && treeListView.SelectedElements.Count != 1) ||
                    treeListView.SelectedElements.Count <= 0)
                {
                    firstSelectedRowIndex = 0;

                    if (SelectionUtil.LastSelectWithShift)
                    {
                        if (lastActiveSelectedRowIndex == minIndexOfSelectedRows)
                            firstSelectedRowIndex = maxIndexOfSelectedRows;
                        else
                            firstSelectedRowIndex = minIndexOfSelectedRows;
                    }
                }
                else
                {
                    firstSelectedRowIndex = lastActiveSelectedRowIndex;
                }

                // Select the range
                SelectRows(firstSelectedRowIndex, lastSelectedRowIndex, treeListView.IsGrouped, true);
                // The clicked row goes to SelectElement after the range is applied; the flag set
                // next is what the following Shift click reads to choose its anchor.
                SelectionUtil.SelectElement(row, true, true);
                SelectionUtil.LastSelectWithShift = true;
            }
            else
            {
                // Any click without Shift resets the flag, so the next Shift click anchors on the
                // active row again.
                SelectionUtil.LastSelectWithShift = false;
            }

            // Control key toggle selection on the last clicked item
            if (controlDown)
            {
                // Toggles by the row's current IsSelected state, which already reflects any Shift
                // range applied above.
                if (row.IsSelected)
                    SelectionUtil.SelectElement(row, false, false);
                else
                    SelectionUtil.SelectElement(row, true, true);
            }

            treeListView.Invalidate();
        }

        /// <summary>
        /// Cell counterpart of ApplyMouseRowSelection. Drag and Shift ranges here are rectangles:
        /// rows are bounded by SelectionIndex and columns by ParentColumn.VisibleIndex.
        /// </summary>
        public virtual void ApplyMouseCellSelection(MouseEventArgs e, TreeListCell cell, bool moving)
        {
            // Check the multiselect mode
            if (!treeListView.MultiSelect)
            {
                SelectionUtil.ApplySingleCellSelect(treeListView, cell);
                return;
            }

            // Check if there is a key pressed
            bool shiftDown = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            bool controlDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            // If there is no key
            if (!shiftDown && !controlDown && !moving)
            {
                if (!treeListView.AllowDrag)
                {
                    SelectionUtil.ApplySingleCellSelect(treeListView, cell);
                }
                else
                {
                    if (!cell.IsSelected)
                    {
                        // Clear any existing selection and select the current cell
                        SelectionUtil.ApplySingleCellSelect(treeListView, cell);
                    }
                }
            }

            // While moving the mouse, support range selection
            if (moving && treeListView.MultiSelect && treeListView.RangeSelect)
            {
                // Failures in the drag block are swallowed. If ActiveElement is not a
                // TreeListCell, activeCell is null and reading its column throws before the
                // selection is cleared, so only the auto-scroll takes effect.
                try
                {
                    TreeListCell activeCell = treeListView.ActiveElement as TreeListCell;

                    // Scroll when the mouse leaves the data area
                    int diffX;
                    // Scrolls by the distance the pointer has passed the right or bottom edge of
                    // the data area, clamped at Maximum: with Data.Height 400 and e.Y 430 the
                    // vertical value grows by 30.
                    if (e.X > treeListView.GetRenderContext().Data.Width)
                    {
                        diffX = e.X - treeListView.GetRenderContext().Data.Width;
                        if (treeListView.HorizontalScrollBar.Value + diffX >
                                treeListView.HorizontalScrollBar.Maximum)
                            treeListView.HorizontalScrollBar.Value = treeListView.HorizontalScrollBar.Maximum;
                        else
                            treeListView.HorizontalScrollBar.Value += diffX;
                    }
                    int diffY;
                    if (e.Y > treeListView.GetRenderContext().Data.Height)
                    {
                        diffY = e.Y - treeListView.GetRenderContext().Data.Height;
                        if (treeListView.VerticalScrollBar.Value + diffY > treeListView.VerticalScrollBar.Maximum)
                            treeListView.VerticalScrollBar.Value = treeListView.VerticalScrollBar.Maximum;
                        else
                            treeListView.VerticalScrollBar.Value += diffY;
                    }

                    // The top limit is Data.Top plus the column header height. Above it
                    // diffRelativeY is negative, so the value shrinks by that distance, clamped at
                    // 0. The left edge works the same way using the row header width.
                    int relativeMouseY = treeListView.GetRenderContext().Data.Top +
                                         treeListView.GetRenderContext().ColumnHeaders.Height;
                    int diffRelativeY;
                    if (e.Y < relativeMouseY)
                    {
                        diffRelativeY = e.Y - relativeMouseY;
                        if (treeListView.VerticalScrollBar.Value + diffRelativeY < 0)
                            treeListView.VerticalScrollBar.Value = 0;
                        else
                            treeListView.VerticalScrollBar.Value += diffRelativeY;
                    }

                    int relativeMouseX = treeListView.GetRenderContext().Data.Left +
                                         treeListView.GetRenderContext().RowHeaders.Width;
                    int diffRelativeX;
                    if (e.X < relativeMouseX)
                    {
                        diffRelativeX = e.X - relativeMouseX;
                        if (treeListView.HorizontalScrollBar.Value + diffRelativeX < 0)
                            treeListView.HorizontalScrollBar.Value = 0;
                        else
                            treeListView.HorizontalScrollBar.Value += diffRelativeX;
                    }

                    // Rebuilds the rectangle on every move: the selection is cleared, then every
                    // cell between the anchor's and the current cell's row and column indices is
                    // selected. Min/max ordering lets dragging up or left work too.
                    int primarySelectionArea = 0;
                    int activeVisibleIndex = cell.ParentColumn.VisibleIndex;
                    int compareVisibleIndex = activeCell.ParentColumn.VisibleIndex;
                    treeListView.SelectedElements.ClearAndRemoveSelection();
                    SelectionUtil.SelectAllCellsInRange(
                        treeListView.Rows,
                        ref primarySelectionArea,
                        Math.Min(cell.SelectionIndex, activeCell.SelectionIndex),
                        Math.Max(cell.SelectionIndex, activeCell.SelectionIndex),
                        Math.Min(activeVisibleIndex, compareVisibleIndex),
                        Math.Max(activeVisibleIndex, compareVisibleIndex));
                }
                catch (Exception)
                {
                }
            }

            // Shift key selects the range
            if (shiftDown)
            {
                // First time the shift key is pressed
                if (treeListView.SelectedElements.Count == 0)
                {
                    // With nothing selected, a Shift-click acts as a plain single select.
                    SelectionUtil.ApplySingleCellSelect(treeListView, cell);
                }
                else
                {
                    // The anchor here is the last entry in SelectedElements, whereas the drag
                    // range above anchors on ActiveElement.
                    TreeListCell lastActiveSelectedCell =
                        treeListView.SelectedElements[treeListView.SelectedElements.Count - 1] as TreeListCell;

                    int primarySelectionArea = 0;
                    int activeVisibleIndex = cell.ParentColumn.VisibleIndex;
                    int compareVisibleIndex = lastActiveSelectedCell.ParentColumn.VisibleIndex;
                    treeListView.SelectedElements.ClearAndRemoveSelection();
                    SelectionUtil.SelectAllCellsInRange(
                        treeListView.Rows,
                        ref primarySelectionArea,
                        Math.Min(cell.SelectionIndex, lastActiveSelectedCell.SelectionIndex),
                        Math.Max(cell.SelectionIndex, lastActiveSelectedCell.SelectionIndex),
                        Math.Min(activeVisibleIndex, compareVisibleIndex),
                        Math.Max(activeVisibleIndex, compareVisibleIndex));
                    // The anchor's row is compared with the clicked cell's: an anchor in row 8 and
                    // a click in row 3 give offset 0, while a click in row 12 gives Count - 1.
                    int offset = cell.SelectionIndex < lastActiveSelectedCell.SelectionIndex
                                         ? 0
                                         : treeListView.SelectedElements.Count - 1;
                    treeListView.ActiveElement = treeListView.SelectedElements[offset];
                }
            }
            else
            {
                // A non-Shift click drops the stored selection block; the row handler resets
                // LastSelectWithShift at the same point instead.
                SelectionUtil.CurrentSelectionBlock.Clear();
            }

            // Control key toggle selection on the last clicked item
            if (controlDown)
            {
                // Toggles the clicked cell by its current state, as the row handler does, after
                // any Shift rectangle was applied.
                if (cell.IsSelected)
                    SelectionUtil.SelectElement(cell, false, false);
                else
                    SelectionUtil.SelectElement(cell, true, true);
            }

            treeListView.Invalidate();           
        }
    }
}
