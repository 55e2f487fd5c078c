/*
 * Supplies a tree-list column whose value type is reported as an image and whose cells are created
 * as BoolImageCell instances.
 */
using System;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Columns
{
    public class BoolImageColumn : TreeListColumn
    {
        public BoolImageColumn()
        {
        }

        public override Type DataType
        {
            get
            {
                return typeof(System.Drawing.Image);
            }
        }

        public override TreeListCell CreateTreeListCell()
        {
            return new Cells.BoolImageCell();
        }


    }
}
