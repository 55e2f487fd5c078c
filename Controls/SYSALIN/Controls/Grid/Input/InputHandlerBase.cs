/*
 * Provides shared helpers for the grid's input handlers, all reading or changing state on one
 * TreeListView held in a protected field set by the constructor. The helpers report the active
 * element's row and column positions, the ends of the contiguous run of selected rows, layout
 * heights that are zero when the matching part is hidden, and the selection mode flags. SelectRows
 * replaces or extends the row selection over an inclusive index range, once a derived handler has
 * worked out the two ends.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
	internal class InputHandlerBase
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InputHandlerBase(TreeListView treeListView)
		{
			this.treeListView = treeListView;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetActiveSelectedRowIndex() 
		{
			// With no active element the result is 0, the same as for the first row, so callers
			// get a usable index either way.
			if(treeListView.ActiveElement == null) return 0;
			return treeListView.ActiveElement.SelectionIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetActiveSelectedColIndex() 
		{
			if (treeListView.ActiveElement == null) return 0;
			// The cast requires the active element to be a cell. The result is the column's
			// position among visible columns, not its Index.
			return ((TreeListCell)treeListView.ActiveElement).ParentColumn.VisibleIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetMaxIndexOfSelectedRows()
		{
			if(treeListView.SelectedElements.Count == 0) return 0;
			TreeListElement firstElement = treeListView.SelectedElements[0];
			TreeListElement lastElement = treeListView.SelectedElements[treeListView.SelectedElements.Count - 1];

			#region Retrieving row with max index
			// Starts from whichever of the first or last selected element has the larger
			// SelectionIndex, then walks forward while the following rows stay selected, so the
			// result is the end of that contiguous run. Example: rows 2 to 5 selected, with rows 2
			// and 3 at the ends of the list, starts at 3 and walks on to 5. The cast requires the
			// selected elements to be rows.
			TreeListRow baseRow = firstElement.SelectionIndex > lastElement.SelectionIndex ? 
				(TreeListRow)firstElement : (TreeListRow)lastElement;
			// Search for last selected row
			int index = baseRow.SelectionIndex;
			while (baseRow.NextRow != null)
			{
				baseRow = baseRow.NextRow;
				if (!baseRow.IsSelected) break;
				index = baseRow.SelectionIndex;
			}
			#endregion
			return index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetMinIndexOfSelectedRows()
		{
			if(treeListView.SelectedElements.Count == 0) return 0;
			TreeListElement firstElement = treeListView.SelectedElements[0];
			TreeListElement lastElement = treeListView.SelectedElements[treeListView.SelectedElements.Count - 1];

			#region Retrieving row with min index
			// Mirrors the maximum search: it starts from the end with the smaller SelectionIndex
			// and walks back while the previous rows are selected.
			TreeListRow baseRow = firstElement.SelectionIndex < lastElement.SelectionIndex ?
				(TreeListRow)firstElement : (TreeListRow)lastElement;
			// Search for first selected row
			int index = baseRow.SelectionIndex;
			while (baseRow.PreviousRow != null)
			{
				baseRow = baseRow.PreviousRow;
				if (!baseRow.IsSelected) break;
				index = baseRow.SelectionIndex;
			}
			#endregion
			return index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool IsRowSelectionType()
		{
			return treeListView.SelectionType == SelectionType.Row;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetGroupBoxHeight()
		{
			if (!treeListView.ShowGroupBox) return 0;
			return treeListView.GroupBoxHeight;
		}

		protected bool IsMultiSelect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return treeListView.MultiSelect; }
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected int GetHScrollHeight()
		{
			if(!treeListView.HorizontalScrollBar.Visible) return 0;
			return treeListView.HorizontalScrollBar.Height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SelectRows(int selectFromIdx, int selectToIdx, bool isGrouped, bool clearSelection)
		{
			if (clearSelection)
			{
				treeListView.SelectedElements.ClearAndRemoveSelection();
			}
			if (isGrouped)
			{
				// The two ends may arrive in either order. Min and Max make the range ascending
				// and inclusive, so 7 and 3 select 3 through 7.
				SelectionUtil.SelectGroupedRowsInRange(treeListView.Rows, Math.Min(selectFromIdx, selectToIdx), Math.Max(selectFromIdx, selectToIdx));
			}
			else
			{
				// The counter starts at 0 and is passed by reference into the range selection.
				int index = 0;
				SelectionUtil.SelectAllRowsInRange(treeListView.Rows, ref index, Math.Min(selectFromIdx, selectToIdx), Math.Max(selectFromIdx, selectToIdx));
			}
		}
		
		#region Member variables
		protected TreeListView treeListView;
		#endregion
	}
}
