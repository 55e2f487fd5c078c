/*
 * Carries a filter control paired with a TreeListColumn for column filter events.
 */
namespace SYSALIN.Controls.Grid.Events {
	using System;
	using System.Windows.Forms;
	using SYSALIN.Controls.Grid.Filter;
	using SYSALIN.Controls.Grid.Data;

	/// <summary>
	/// The EventArgs-class of Column-related filter events.
	/// </summary>
	public class ColumnFilterEventArgs:EventArgs {

		/// <summary>
		/// Both fields are assigned only in the constructor, which throws ArgumentException if
		/// either argument is null. As a result, FilterControl and Column never return null.
		/// </summary>
		private IFilterControl filterControl;
		private TreeListColumn column;

		public ColumnFilterEventArgs(IFilterControl filterControl, TreeListColumn column){
			if(filterControl == null){
				throw new ArgumentException("FilterControl param is not allowed to be null");
			}
			if(column == null) {
				throw new ArgumentException("Column param is not allowed to be null");
			}
			this.filterControl = filterControl;
			this.column = column;
		}
		
		public IFilterControl FilterControl{
			get{return filterControl;}
		}
		
		public TreeListColumn Column {
			get { return column; }
		}
	}
}
