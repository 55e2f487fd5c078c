using System;
using System.Collections.Generic;
using System.Collections;

namespace SYSALIN.Controls.Grid.Data
{
	/// <summary>
	/// A rows collection.
	/// </summary>
	public class TreeListRowCollection : System.Collections.CollectionBase, System.Collections.IComparer
	{
		private TreeListRow parentRow;
		private TreeListView treeListView;


        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="treeListView"></param>
		public TreeListRowCollection(TreeListView treeListView)
		{
			this.treeListView = treeListView;
		}

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentRow"></param>
        /// <param name="treeListView"></param>
		public TreeListRowCollection(TreeListRow parentRow, TreeListView treeListView) : this(treeListView)
		{
			this.parentRow = parentRow;
			this.parentRow.TreeListView = this.treeListView;
		}


        /// <summary>
        /// Adds a new Row to the collection.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
		public int Add(TreeListRow row)
		{
			Events.RowCancelEventArgs e = new Events.RowCancelEventArgs(row);
			row.TreeListView.OnBeforeRowAdd(e);

			if (e.Cancel)
				return -1;

			int position = Count;    
			Insert(position, row);
			return position;
		}


		/// <summary>
		/// Adds a array of TreeListRows to the collection.
		/// </summary>
		/// <param name="rows"></param>
		public void AddRange(TreeListRow[] rows)
		{
			foreach (TreeListRow r in rows)
				Add(r);

			if (treeListView != null)
				treeListView.Refresh();

		}


        /// <summary>
        /// Insert a new row at index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="row"></param>
		public void Insert(int index, TreeListRow row)
		{
			InsertInternal(index, row);
		}


		internal void InsertInternal(int index, TreeListRow row)
		{
			row.TreeListView = treeListView;
			if (index >= 0 && index <= List.Count)
				List.Insert(index, row);
		}


        /// <summary>
        /// Returns true when the collection has any visible rows.
        /// </summary>
		public bool HasVisibleRows
		{
			get
			{
				foreach (TreeListRow row in InnerList)
					if (row.Visible)
						return true;

				return false;
			}
		}


        /// <summary>
        /// On insert event of the list.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
		protected override void OnInsert(int index,object value)
		{
			base.OnInsert(index, value);

			TreeListRow newRow = (TreeListRow)value;

			if (newRow.Visible)
			{
				// increase accumulated height of all rows 
				if (parentRow != null)
				{
					newRow.Indent = parentRow.Indent + treeListView.ChildRowIndent;

					if (parentRow.IsExpanded)
						if (parentRow.Visible)
							treeListView.rowsHeight += newRow.Height;
				}
				else
				{
					treeListView.rowsHeight += newRow.Height;
				}
			}

			newRow.inserted = true;
			newRow.ParentRow = parentRow;
		}


        /// <summary>
        /// On clear event of the list,
        /// </summary>
		protected override void OnClear()
		{
			// decrease accumulated height of all rows
			foreach (TreeListRow row in InnerList)
			{
				if (row.Visible)
				{
					if (parentRow == null || (parentRow.IsExpanded && parentRow.Visible))
						treeListView.rowsHeight -= row.Height;
					row.IsSelected = false;
				}
			}

			base.OnClear();

			if (treeListView != null)
				treeListView.Invalidate();

		}


        /// <summary>
        /// Indexer.
        /// </summary>
		public TreeListRow this[int index]
		{
			get
			{
				if (index < 0 || index >= List.Count)
					return null;

				return (TreeListRow)(List[index]);
			}
		}


        /// <summary>
        /// Applys sorting.
        /// </summary>
		public void ApplySort()
		{
			base.InnerList.Sort(this);
			// Child rows are sorted under their parents by the same column.
			foreach (TreeListRow row in InnerList)
				if (row.HasChildren)
					row.Children.ApplySort();
		}


        /// <summary>
        /// Removes a row from the list.
        /// </summary>
        /// <param name="row"></param>
		public void Remove(TreeListRow row)
		{
			if (row == null)
				throw new ArgumentException("The row shall not be null");

			if (treeListView.DataSource != null)
				throw new InvalidOperationException("Unable to remove the row in bound mode. Remove the row from datasource instead.");

			Events.RowCancelEventArgs e = new SYSALIN.Controls.Grid.Events.RowCancelEventArgs(row);
			treeListView.OnBeforeRowRemove(e);

			if (e.Cancel)
				return;

			try
			{
				List.Remove(row);
			}
			catch(Exception)
			{
				//does not exist
			}
		}


        /// <summary>
        /// Removes a row from the list at index.
        /// </summary>
        /// <param name="index"></param>
		public void RemoveAt(int index)
		{
			if (treeListView.DataSource != null)
				throw new InvalidOperationException("Unable to remove the row in bound mode. Remove the row from datasource instead.");

			TreeListRow row = List[index] as TreeListRow;

			if (row == null)
				throw new ArgumentException("No row available at this index");

			Events.RowCancelEventArgs e = new Events.RowCancelEventArgs(row);
			treeListView.OnBeforeRowRemove(e);

			if (e.Cancel)
				return;

			try
			{
				List.RemoveAt(index);
			}
			catch(Exception)
			{
				//does not exist
			}
		}


		/// <summary>
		/// Perform additional custom processes after removing a 
		/// row from the collection instance.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			TreeListRow row = (TreeListRow)value;
			row.IsSelected = false;

			if (row.IsExpanded && row.HasChildren)
				row.Children.Clear();

			if (row.Visible && (parentRow == null || (parentRow.IsExpanded && parentRow.Visible)))
			{
				// decrease accumulated height of all rows
				treeListView.rowsHeight -= row.Height;
			}

			row.IsSelected = false;
		}


        /// <summary>
        /// Returns true when the cells value is null or dbnull.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		private bool IsCellValueNull(object value)
		{
			return value == null || value is System.DBNull;
		}


        /// <summary>
        /// Compare method for sorting. Should a cell value is null or dbnull
        /// sorting compare is realized.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public int Compare(object x, object y)
		{
			TreeListRow left = x as TreeListRow;
			TreeListRow right = y as TreeListRow;

			TreeListColumn sortColumn = treeListView.SortColumn;
			if (sortColumn == null || sortColumn.SortDirection == System.Windows.Forms.SortOrder.None)
				return 0;

			TreeListCell leftCell = left.GetCell(sortColumn);
			TreeListCell rightCell = right.GetCell(sortColumn);

			bool leftCellValueNull = IsCellValueNull(leftCell.Value);
			bool rightCellValueNull = IsCellValueNull(rightCell.Value);
			int retVal = 0;


			if (leftCellValueNull && rightCellValueNull)
			{
				retVal = 0;
			}
			else if (leftCellValueNull)
			{
				retVal = -1;

			}
			else if (rightCellValueNull)
			{
				retVal = 1;

			}
			else
			{
				IComparable comparableCell = leftCell.Value as IComparable;

				retVal = comparableCell.CompareTo(rightCell.Value);
			}

			if (sortColumn.SortDirection == System.Windows.Forms.SortOrder.Ascending)
			{
				return retVal;
			}

			return -retVal;
		}
	}
}
