/*
 * Turns a grid cell into a clickable link whose text is the cell value and whose target is the
 * stored Url. Underline style and colors come from the parent column when it is a
 * TreeListHyperlinkColumn, with fixed fallbacks otherwise, and clicks are handed to that column.
 * Hover and leave events toggle a hover flag and repaint just this cell. Paint passes the flag to
 * HyperLinkPainter together with both colors. This Paint does not use the base class's image,
 * filter highlights or text offsets.
 */
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Cells
{
    /// <summary>
    /// Represents a Cell-Element of a Row.
    /// </summary>
    public class HyperlinkCell : TreeListCell
    {
        #region Contructor

        public HyperlinkCell()
        {
        }

        public HyperlinkCell(string text, string url)
            : this()
        {
            // Goes through the Value setter, so a null text reads back as an empty string.
            this.Value = text;
            this.url = url;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets / Sets the target url for this cell.
        /// </summary>
        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }

        /// <summary>
        /// Returns how to visualize link underline.
        /// </summary>
        public EnLinkUnderline LinkUnderline
        {
            get
            {
                if (this.ParentColumn is TreeListHyperlinkColumn)
                {
                    return ((TreeListHyperlinkColumn)this.ParentColumn).LinkUnderline;
                }

                // Cells in any other column type underline on hover and fall back to blue for both
                // the normal and the hover color.
                return EnLinkUnderline.OnHover;
            }
        }

        /// <summary>
        /// Returns the color of link.
        /// </summary>
        public Color LinkColor
        {
            get
            {
                if (this.ParentColumn is TreeListHyperlinkColumn)
                {
                    return ((TreeListHyperlinkColumn)this.ParentColumn).LinkColor;
                }

                return Color.Blue;
            }
        }

        /// <summary>
        /// Gets the color of a link when hovered over, via the TreeListColumn as container.
        /// </summary>
        internal Color LinkColorHover
        {
            get
            {
                if (this.ParentColumn is TreeListHyperlinkColumn)
                {
                    return ((TreeListHyperlinkColumn)this.ParentColumn).LinkColorHover;
                }

                return Color.Blue;
            }
        }

        #endregion

        /// <summary>
        /// Mouse Click.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // The cell opens nothing by itself; only a hyperlink column receives the click, so in
            // other columns a click has no effect here.
            if (this.ParentColumn is TreeListHyperlinkColumn)
            {
                ((TreeListHyperlinkColumn)this.ParentColumn).OnCellClick(this);
            }
        }

        /// <summary>
        /// This cell has been hovered over.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public override void OnMouseHover(MouseEventArgs e)
        {
            base.OnMouseHover(e);
            // Paint reads the flag, and invalidating only this cell's bounds keeps the repaint
            // small.
            hover = true;
            this.TreeListView.Invalidate(this.Bounds);

            Cursor.Current = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Mouse Leave.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Clearing the flag and repainting the cell returns the link to its normal look.
            hover = false;
            this.TreeListView.Invalidate(this.Bounds);
        }

        /// <summary>
        /// Paints the cell.
        /// </summary>
        /// <param name="g">graphics object to use.</param>
        /// <param name="font">font object to use.</param>
        /// <param name="textBrush">textBrush object to use.</param>
        /// <param name="bounds">Area to paint in.</param>
        /// <param name="indention">indention before this cell. (zero if cell is not child of a parent-cell)</param>
        /// <param name="expansionWidth">width required to paint the line towards its parent. (zero if cell is not child of a parent cell)</param>
        public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
        {
            // Text starts 3 pixels past the indentation and expansion line; for example
            // bounds.Left 100, indention 20 and expansionWidth 16 give 139.
            this.xPosText = bounds.Left + 3 + indention + expansionWidth;

            Rectangle r = Rectangle.FromLTRB(this.xPosText, bounds.Top + 1, bounds.Right, bounds.Bottom);

            StringAlignment alignment = this.ParentColumn.AlignCellHorizontal;

            // Text applies the column format string, and the hover flag goes to the painter along
            // with both LinkColor and LinkColorHover.
            HyperLinkPainter.Paint(g, r, font, this.LinkUnderline, this.hover, false, this.LinkColor, this.LinkColorHover, this.LinkColor, alignment, this.Text, false);
        } // Paint


        #region Members

        private string url;
        /// <summary>
        /// This field is separate from the base class's private field of the same name, and this
        /// Paint does not update that one.
        /// </summary>
        private int xPosText;  // store horizontal origin point for text label

        // true if the mouse is hovering over the HyperLink
        private bool hover;

        #endregion

    }
}
