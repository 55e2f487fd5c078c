using System;
using System.Drawing;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Cells;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// Models a column that contains hyperlink cells
    /// </summary>
    public class TreeListHyperlinkColumn : TreeListColumn
    {
        public event EventHandler<CellEventArgs> CellClick;

        /// <summary>
        /// Constructor
        /// </summary>
        public TreeListHyperlinkColumn()
        {
            linkUnderline = EnLinkUnderline.OnHover;
            colorLink = Color.Blue;
            colorLinkHover = Color.Blue;
        }

        /// <summary>
        /// Returns the data type that the cells in this column hold.
        /// This is used for filtering purposes.
        /// </summary>
        public override Type DataType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Called when the cell was clicked. 
        /// Raises the CellClick event
        /// </summary>
        /// <param name="cell">The hyperlink cell</param>
        public void OnCellClick(TreeListCell cell)
        {
            if (CellClick != null)
            {
                CellEventArgs e = new CellEventArgs(cell);
                CellClick(this, e);
            }
        }

        EnLinkUnderline linkUnderline;
        Color colorLink;
        Color colorLinkHover;

        /// <summary>
        /// The link underline property
        /// </summary>
        public EnLinkUnderline LinkUnderline
        {
            get { return linkUnderline; }
            set { linkUnderline = value; }
        }

        /// <summary>
        /// The link color property
        /// </summary>
        public Color LinkColor
        {
            get { return colorLink; }
            set { colorLink = value; }
        }

        /// <summary>
        /// The link color hover property
        /// </summary>
        public Color LinkColorHover
        {
            get { return colorLinkHover; }
            set { colorLinkHover = value; }
        }

        /// <summary>
        /// Creates a hyperlink cell
        /// </summary>
        /// <returns>A hyperlink cell</returns>
        public override TreeListCell CreateTreeListCell()
        {
            return new HyperlinkCell();
        }
    }
}
