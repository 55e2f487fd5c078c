/*
 * Defines a grid column whose values are treated as images: it reports Image as the type values
 * are converted to and creates image cells, inheriting all header drawing, sizing and editor
 * settings from the base column.
 */
using System;




using System.Drawing;

using System.Drawing.Design;

using SYSALIN.Controls.Grid.Cells;

using SYSALIN.Controls.Grid.Editor;

using SYSALIN.Controls.Grid.Data;



namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// Represents a column containing <see cref="T:System.Drawing.Image"/> data.
    /// </summary>
    public class TreeListImageColumn : TreeListColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListImageColumn"/> class.
        /// </summary>
		public TreeListImageColumn()
		{
		}


        /// <summary>
        /// Returns the data type of the logical column. This does not
        /// have to be the same datatype that are actually in the logical
        /// column. Instead it is the datatype that the logical column
        /// tries to convert the values to.
        /// </summary>
        public override Type DataType
        {
            get
            {
                return typeof(Image);
            }
        }

		/// <summary>
		/// The base CreateFilterRowCell calls this, so the filter row of this column also gets an
		/// ImageCell.
		/// </summary>
		public override TreeListCell CreateTreeListCell()
		{
			return new ImageCell();
		}	
    }
}
