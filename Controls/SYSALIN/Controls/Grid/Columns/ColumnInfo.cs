using System;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// This class represents a column
    /// </summary>
    public class ColumnInfo
    {
        private TreeListColumn column;
        private bool visible;

        /// <summary>
        /// Gets/Sets Column Object
        /// </summary>
        public TreeListColumn Column
        {
            get
            {
                return this.column;
            }
            set
            {
                this.column = value;
            }
        }

        /// <summary>
        /// Returns or sets wether this column is visible or not
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

    }
}
