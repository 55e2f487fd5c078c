/*
 * Declares a tree grid column whose values are integers and whose cells are ProgressBarCell
 * instances created through CreateTreeListCell.
 */
using System;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Cells;

namespace SYSALIN.Controls.Grid.Columns
{
    public class TreeListProgressBarColumn : TreeListColumn
    {
        public TreeListProgressBarColumn()
            : base()
        {
        }

        /// <summary>
        /// Reports int as the value type regardless of any other setting.
        /// </summary>
        public override Type DataType
        {
            get
            {
                return typeof(int);
            }
        }

        public override TreeListCell CreateTreeListCell()
        {
            return new ProgressBarCell();
        }
    }
}
