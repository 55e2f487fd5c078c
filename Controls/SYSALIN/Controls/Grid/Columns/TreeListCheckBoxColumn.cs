/*
 * Defines a grid column whose values are CheckState. Data cells are plain check boxes, while the
 * filter-row cell is a tri-state check box.
 */
namespace SYSALIN.Controls.Grid.Columns
{
    using SYSALIN.Controls.Grid.Data;
    using System;
    using SYSALIN.Controls.Grid.Cells;
    using System.Windows.Forms;

    public class TreeListCheckBoxColumn : TreeListColumn
    {
        public override Type DataType
        {
            get
            {
                return typeof(CheckState);
            }
        }

        public override TreeListCell CreateTreeListCell()
        {
            return new CheckBoxCell();
        }

        public override TreeListCell CreateFilterRowCell()
        {
            // The filter cell is created with TriState enabled and starts at Indeterminate, so it
            // has a third state besides Checked and Unchecked.
            return new CheckBoxCell() { TriState = true, Value = CheckState.Indeterminate };
        }
    }
}
