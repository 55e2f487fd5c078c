/*
 * Holds the layout rectangles and flags that the grid's renderer uses to place each region of the
 * control, along with horizontal and vertical scrollbar offsets. A new context starts with every
 * rectangle empty, both header kinds visible, and Dirty set; the copy constructor takes every
 * field from another context.
 */
using System.Drawing;

namespace SYSALIN.Controls.Grid.Render {
    internal class RenderContext {
        /// <summary>
        /// Starts true, so a newly made context is treated as needing layout.
        /// </summary>
        public bool Dirty;

        public Rectangle ClientRectangle;
        public Rectangle ColumnHeaders;
        public Rectangle GroupBox;
        public bool ColumnHeadersVisible;
        public Rectangle Inside;
        public Rectangle Data;
        public Rectangle RowHeaders;
        public bool RowHeadersVisible;
        public Rectangle RowColumnHeader;
        public int ScrollbarOffsetX;
        public int ScrollbarOffsetY;
        public Rectangle SummaryRow;
        public Rectangle FilterRow;

        public RenderContext() {
            this.Dirty = true;

            this.ClientRectangle = Rectangle.Empty;
            this.SummaryRow = Rectangle.Empty;
            this.Inside = Rectangle.Empty;
            this.Data = Rectangle.Empty;
            this.RowHeaders = Rectangle.Empty;
            this.ColumnHeaders = Rectangle.Empty;
            this.GroupBox = Rectangle.Empty;
            this.ColumnHeadersVisible = true;
            this.RowHeadersVisible = true;
            this.RowColumnHeader = Rectangle.Empty;
            this.FilterRow = Rectangle.Empty;
            this.ScrollbarOffsetX = 0;
            this.ScrollbarOffsetY = 0;
        }

        /// <summary>
        /// Builds a field-by-field copy; because Rectangle is a struct, later changes to either
        /// context's rectangles do not affect the other.
        /// </summary>
        public RenderContext(RenderContext ctx) {
            this.Dirty = ctx.Dirty;

            this.ClientRectangle = Rectangle.Empty;
            this.Inside = Rectangle.Empty;
            this.Data = Rectangle.Empty;
            this.RowHeaders = Rectangle.Empty;
            this.ColumnHeaders = Rectangle.Empty;
            this.RowColumnHeader = Rectangle.Empty;

            this.ClientRectangle = ctx.ClientRectangle;
            this.ColumnHeaders = ctx.ColumnHeaders;
            this.GroupBox = ctx.GroupBox;
            this.RowHeaders = ctx.RowHeaders;
            this.FilterRow = ctx.FilterRow;
            this.Data = ctx.Data;
            this.Inside = ctx.Inside;

            this.ColumnHeadersVisible = ctx.ColumnHeadersVisible;
            this.RowHeadersVisible = ctx.RowHeadersVisible;
            this.RowColumnHeader = ctx.RowColumnHeader;
            this.SummaryRow = ctx.SummaryRow;

            this.ScrollbarOffsetX = ctx.ScrollbarOffsetX;
            this.ScrollbarOffsetY = ctx.ScrollbarOffsetY;
        }

        /// <summary>
        /// Data width minus the horizontal scrollbar offset, for example 500 - 17 = 483; no lower
        /// bound is applied.
        /// </summary>
        public int GetWidthWithoutScrollbar() {
            return this.Data.Width - this.ScrollbarOffsetX;
        }
    }
}
