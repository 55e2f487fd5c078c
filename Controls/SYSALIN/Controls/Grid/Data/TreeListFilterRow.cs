/*
 * Row whose cells are produced by each column's CreateFilterRowCell and appended in the order
 * AddCellForColumn is called.
 */
namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListFilterRow : TreeListRow
    {
        public TreeListFilterRow(TreeListView treeList)
            : base(treeList)
        {
      
        }

        public void AddCellForColumn(TreeListColumn column)
        {
            TreeListCell cell = column.CreateFilterRowCell();
            this.Cells.Add(cell);
        }
    }
}
