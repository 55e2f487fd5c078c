/*
 * Static helpers that change row and cell selection in a TreeListView; the shift flag and the
 * current cell block are static, so they are shared across all views. Single selects clear the
 * view's selection and then go through SelectElement, which raises the before-change event and
 * stops if it is canceled. The recursive range helpers walk rows depth-first and enter only
 * expanded rows, so their running index follows visible order.
 */
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Events;

namespace SYSALIN.Controls.Grid.Input
{
	internal class SelectionUtil
	{
		public static bool LastSelectWithShift = false;
		public static SelectionBlock CurrentSelectionBlock = new SelectionBlock();

		public static void ApplySingleRowSelect(TreeListView treeListView, TreeListRow row)
		{
			treeListView.SelectedElements.ClearAndRemoveSelection();
			LastSelectWithShift = false;
			SelectElement(row, true, true);
		}

		/// <summary>
		/// Unlike the recursive range helpers, this relies on each row's stored SelectionIndex and
		/// does not descend into children.
		/// </summary>
		public static void SelectGroupedRowsInRange(TreeListRowCollection rows, int idx1, int idx2)
		{
			foreach (TreeListRow row in rows)
			{
				if (row.SelectionIndex >= idx1 && row.SelectionIndex <= idx2)
					row.IsSelected = true;
			}
		}
		
		/// <summary>
		/// currentIdx must hold the visible position of the first row in rows and is advanced past
		/// every visited row, including expanded descendants. Example: currentIdx=0, idx1=1,
		/// idx2=2, rows A (expanded, child A1) and B selects A1 and B.
		/// </summary>
		public static void SelectAllRowsInRange(TreeListRowCollection rows, ref int currentIdx, int idx1, int idx2)
		{
			foreach (TreeListRow row in rows)
			{
				if (currentIdx >= idx1 && currentIdx <= idx2)
					row.IsSelected = true;
				currentIdx++;
				if (row.HasChildren && row.IsExpanded)
					SelectAllRowsInRange(row.Children, ref currentIdx, idx1, idx2);
			}
		}

		public static void SelectRows(TreeListRowCollection rows, bool select)
		{
			foreach (TreeListRow row in rows)
			{
				row.IsSelected = select;
				if (row.HasChildren && row.IsExpanded)
					SelectRows(row.Children, select);
			}
		}

		public static void ApplySingleCellSelect(TreeListView treeListView, TreeListCell cell)
		{
			treeListView.SelectedElements.ClearAndRemoveSelection();
			CurrentSelectionBlock.Clear();
			SelectElement(cell, true, true);
		}

		public static void SelectAllCellsInRange(TreeListRowCollection rows, ref int currentIdx, int idx1, int idx2, int columnIdx1, int columnIdx2)
		{
			// This is re-set on every recursive call with the same bounds, so the block holds the
			// requested column and row range.
			CurrentSelectionBlock.SetBlockSize(columnIdx1, idx1, columnIdx2, idx2);
			foreach (TreeListRow row in rows)
			{
				if (currentIdx >= idx1 && currentIdx <= idx2)
				{
					for (int i = columnIdx1; i <= columnIdx2; i++)
					{
						TreeListCell cell = row.GetCellbyVisibleIndex(i);
						cell.IsSelected = true;
					}
				}
				currentIdx++;
				if (row.HasChildren && row.IsExpanded)
					SelectAllCellsInRange(row.Children, ref currentIdx, idx1, idx2, columnIdx1, columnIdx2);
			}
		}

		internal static void SelectCells(TreeListRowCollection rows, bool select)
		{
			foreach (TreeListRow row in rows)
			{
				foreach (TreeListCell cell in row.Cells)
					cell.IsSelected = select;
				if (row.HasChildren && row.IsExpanded)
					SelectCells(row.Children, select);
			}
		}

		#region tools

		internal static void ActivateElement(TreeListElement element)
		{
			if (element == null)
				return;
			element.TreeListView.ActiveElement = element;
		}

		internal static void SelectElement(TreeListElement element, bool select, bool activate)
		{
			TreeListElementCancelEventArgs ea = new TreeListElementCancelEventArgs(
				element.TreeListView);
			element.TreeListView.OnBeforeSelectionChange(ea);

			// A canceled event leaves the selection and active element unchanged and raises no
			// after-change event.
			if (ea.Cancel == true)
				return;

			element.IsSelected = select;

			if (activate)
				element.TreeListView.ActiveElement = element;
			TreeListElementEventArgs eb = new TreeListElementEventArgs(
				element.TreeListView);
			element.TreeListView.OnAfterSelectionChanged(eb);
		}

		#endregion
	}
}
