/*
 * Declares a tree grid column whose values are dates: its cells are DateTimeCell instances and
 * it edits them with TreeListDateTimeEditor.
 */
using System;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Editor;

namespace SYSALIN.Controls.Grid.Columns
{
    public class TreeListDateTimeColumn : TreeListColumn
    {
        public TreeListDateTimeColumn()
            : base()
        {
            Editor = typeof(TreeListDateTimeEditor);
        }

        /// <summary>
        /// Reports DateTime as the value type regardless of any other setting.
        /// </summary>
        public override Type DataType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        public override TreeListCell CreateTreeListCell()
        {
            return new DateTimeCell();
        }
    }
}
