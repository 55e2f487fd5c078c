using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Cells;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// A direct edit column type
    /// </summary>
    public class TreeListDirectEditColumn : TreeListColumn
    {
        /// <summary>
        /// Creates a direct edit cell for the filter row.
        /// </summary>
        /// <returns></returns>
        public override TreeListCell CreateFilterRowCell()
        {
            return new DirectEditCell();
        }
    
    }
}
