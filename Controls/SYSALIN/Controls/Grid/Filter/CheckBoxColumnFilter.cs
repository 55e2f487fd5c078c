namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// Filter evaluator for checkbox filter columns.
    /// </summary>
    public class CheckBoxColumnFilter : ColumnFilter
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="treeList"></param>
        public CheckBoxColumnFilter(TreeListView treeList)
            : base(treeList)
        {
        }


        /// <summary>
        /// Overrides the default evalution to evaluate bool filtering.
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public override bool Evaluate(Data.TreeListCell cell)
        {
            Data.TreeListCell c = cell as Cells.CheckBoxCell;
            System.Windows.Forms.CheckState b = (System.Windows.Forms.CheckState)c.Value;
            System.Windows.Forms.CheckState v = (System.Windows.Forms.CheckState)Value;

            if (v == System.Windows.Forms.CheckState.Indeterminate) return true;

            return (b == v);
           
        }       
    }
}
