/*
 * Paints every part of a tree-list grid: the border, column and row headers, selection and hover
 * fills, resize and move indicators, sort and filter icons, expansion arrows, group rows, the
 * group box, summary rows and the busy overlay. Initialize must run before the hooks that read the
 * view; it stores the view and its right-to-left setting. The paint hooks then use that view and
 * mirror edge positions when right-to-left is set. Colors, sort images and the border pen are
 * protected fields or public properties, so a subclass can replace them in its own Initialize.
 * Every hook is virtual.
 */
namespace SYSALIN.Controls.Grid.Render
{
    using Data;
    using Properties;
    using ScrollBar;
    using Summary;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Util;

    public class OfficTreeListRendererBase : ITreeListRenderer
    {
        /// <summary>
        /// Not assigned in this class; the Office2007 and Office2010 renderers create it in
        /// Initialize. PaintBorder, grouped column headers and PaintRowHeader draw with it.
        /// </summary>
        protected Pen borderPen;
        /// <summary>
        /// Color of the divider line at the trailing edge of each non-grouped column header.
        /// </summary>
        protected Color dividerColor = Color.Empty;
        /// <summary>
        /// Color of the line under the header background, the divider beside the row-column header,
        /// the line above the summary row and the dividers between summary columns.
        /// </summary>
        protected Color dividerColor2 = Color.Empty;
        /// <summary>
        /// Top and bottom colors of the vertical gradient shared by the column header background,
        /// grouped column headers and the summary row.
        /// </summary>
        private Color backColorColumnHeaderFrom = Color.Empty;
        private Color backColorColumnHeaderTo = Color.Empty;
        /// <summary>
        /// Sort arrows start as resource images and can be replaced through SortImageUp and
        /// SortImageDown; the up image is drawn for ascending sorts.
        /// </summary>
        protected Image img_sort_up = Resources.Xp_Sort_Asc;
        protected Image img_sort_down = Resources.Xp_Sort_Desc;
        /// <summary>
        /// Used by PaintColumnMoveInidcator; the resize color below is used by both the column and
        /// the row resize indicators.
        /// </summary>
        private Color colorMoveIndicator = Color.FromArgb(0, 0, 0x80);
        private Color colorResizeIndicator = Color.Black;
        protected Color groupboxBackColor = Color.Empty;
        /// <summary>
        /// When true, PaintSelectedElement fills with the caller's color instead of the fixed one.
        /// </summary>
        private bool useSelectionBackColor;
        /// <summary>
        /// Set from the view in Initialize; when true, dividers, sort icons, expansion arrows and
        /// group box text are placed for right-to-left layout.
        /// </summary>
        protected bool rightToLeft;
        protected TreeListView treeListView;
        /// <summary>
        /// One instance per renderer; GetScrollBarRenderer returns this same object on every call.
        /// </summary>
        private SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer scrollBarRenderer = new SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize(TreeListView treeListView)
        {
            // Later hooks read ShowHeaderSelection, Font, ClientRectangle and the busy-wait image
            // and text from this view.
            this.treeListView = treeListView;
            this.rightToLeft = treeListView.RightToLeft == RightToLeft.Yes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintBorder(Graphics g, Rectangle bounds)
        {
            g.DrawRectangle(this.borderPen, bounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, this.backColorColumnHeaderFrom, this.backColorColumnHeaderTo, LinearGradientMode.Vertical))
            {
                using (Pen pen = new Pen(this.dividerColor2))
                {
                    Rectangle rect = bounds;
                    g.FillRectangle(brush, rect);
                    // The line runs along bounds.Y + Height, just below the filled area. For
                    // example, bounds (0, 0, 100, 22) fill rows 0 to 21, and the line is drawn at
                    // y 22 from x 0 to 100.
                    g.DrawLine(pen, bounds.X, bounds.Y + bounds.Height, bounds.Width + bounds.X, bounds.Y + bounds.Height);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PaintColumnHeaderSelection(Graphics g, IHeaderElement element, Rectangle bounds)
        {
            // Draws only when a view is set, header selection is turned on, and this header is
            // selected; otherwise nothing is painted.
            if ((((this.treeListView != null) && this.treeListView.ShowHeaderSelection) && (element != null)) && element.IsHeaderSelected)
            {
                Rectangle rect = GraphicUtil.GetRectangle(bounds, -1, 0, 0, 0);
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(0xff, 0xd4, 90), Color.FromArgb(0xff, 0xef, 0x70), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
                using (Pen pen = new Pen(Color.FromArgb(0xc2, 0x8a, 0x30)))
                {
                    // The left, bottom and right edges are outlined, and the top edge is left
                    // open.
                    g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
                    g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    g.DrawLine(pen, rect.Right, rect.Bottom, rect.Right, rect.Top);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PaintRowHeaderSelection(Graphics g, IHeaderElement element, Rectangle bounds)
        {
            // Same test as the column version. Here the left edge is left open, and the top, right
            // and bottom edges are outlined.
            if ((((this.treeListView != null) && this.treeListView.ShowHeaderSelection) && (element != null)) && element.IsHeaderSelected)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.FromArgb(0xff, 0xd4, 90), Color.FromArgb(0xff, 0xef, 0x70), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, bounds);
                }
                using (Pen pen = new Pen(Color.FromArgb(0xc2, 0x8a, 0x30)))
                {
                    g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
                    g.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
                    g.DrawLine(pen, bounds.Right, bounds.Bottom, bounds.Left, bounds.Bottom);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnHeader(Graphics g, Data.TreeListColumn column, Rectangle bounds, bool isDragColumn)
        {
            // A null column paints nothing, not even the selection.
            if (column != null)
            {
                using (Pen pen = new Pen(this.dividerColor))
                {
                    int x;
                    // A grouped column gets a full gradient box with the border pen. A plain
                    // column gets only a divider line at its trailing edge.
                    if (column.Grouped)
                    {
                        using (LinearGradientBrush brush = new LinearGradientBrush(bounds, this.backColorColumnHeaderFrom, this.backColorColumnHeaderTo, LinearGradientMode.Vertical))
                        {
                            Rectangle rect = bounds;
                            g.FillRectangle(brush, rect);
                            g.DrawRectangle(this.borderPen, rect);
                        }
                    }
                    else
                    {
                        // The divider is at bounds.Right - 1 in left-to-right layout and at
                        // bounds.Left in right-to-left. It spans from 2 pixels below the top to 4
                        // above the bottom, so Top 0 and Bottom 24 give y 2 to 20.
                        x = this.rightToLeft ? bounds.Left : (bounds.Right - 1);
                        g.DrawLine(pen, x, bounds.Top + 2, x, bounds.Bottom - 4);
                    }
                }
                // The selection is painted over the background but before the column's own
                // content, so the caption stays visible on a selected header.
                this.PaintColumnHeaderSelection(g, column, bounds);
                column.Paint(g, bounds, SystemBrushes.ControlText);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnResizeIndicator(Graphics g, int positionX, int positionTop, int positionBottom)
        {
            using (Pen pen = new Pen(this.ColorResizeIndicator, 1f))
            {
                g.DrawLine(pen, positionX, positionTop, positionX, positionBottom);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintFocusRectangle(Graphics g, Rectangle bounds)
        {
            Rectangle bounds2 = bounds;
            // The focus rectangle is drawn one pixel inside the bounds on every side, so (10, 10,
            // 100, 20) becomes (11, 11, 98, 18).
            bounds2.Inflate(-1, -1);
            ControlPaint.DrawFocusRectangle(g, bounds2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnSortIndicator(Graphics g, Data.TreeListColumn column, Rectangle bounds)
        {
            // Nothing is drawn for unsorted columns or for headers narrower than 25 pixels.
            if ((column.SortDirection != SortOrder.None) && (bounds.Width >= 25))
            {
                int left = 15;
                int x = 0;
                // When the column has a filter, the arrow moves 16 pixels further from the edge,
                // clear of the filter icon. In left-to-right layout with Right 200, x is 200 - 15
                // - 16 = 169; the filter icon sits at Right - 20 = 180.
                int filterOffset = column.HasColumnFilter ? 0x10 : 0;
                if (!this.rightToLeft)
                {
                    x = bounds.Right - left;
                    x -= filterOffset;
                }
                else
                {
                    x = bounds.Left + left;
                    x += filterOffset;
                }
                Image image = (column.SortDirection == SortOrder.Ascending) ? this.img_sort_up : this.img_sort_down;
                // Centers the image vertically: a 24-pixel header and a 16-pixel image give
                // yOffset 4.
                int yOffset = (bounds.Height / 2) - (image.Height / 2);
                g.DrawImageUnscaled(image, x, bounds.Top + yOffset);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            // Paints nothing when the right edge is at or left of x = 0.
            if (bounds.Right > 0)
            {
                // The divider is on the outer side: at bounds.Right in left-to-right layout, and
                // one pixel left of bounds.Left in right-to-left.
                int lineX = this.rightToLeft ? (bounds.Left - 1) : bounds.Right;
                this.PaintColumnHeaderBackGround(g, bounds);
                using (Pen pen = new Pen(this.dividerColor2))
                {
                    g.DrawLine(pen, lineX, bounds.Top, lineX, bounds.Bottom - 1);
                }
            }
        }

        /// <summary>
        /// Draws nothing in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowColumnHeader(Graphics g, Rectangle bounds)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowHeadersBackground(Graphics g, Data.TreeListRow row, Rectangle bounds)
        {
            // Row headers reuse the column header gradient and its bottom line.
            this.PaintColumnHeaderBackGround(g, bounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowHeader(Graphics g, Data.TreeListRow row, Rectangle bounds)
        {
            // The vertical border goes on the side facing the cells. The horizontal line along
            // bounds.Bottom separates this row header from the next.
            int x = this.rightToLeft ? (bounds.Left - 1) : bounds.Right;
            g.DrawLine(this.borderPen, x, bounds.Top, x, bounds.Bottom - 1);
            g.DrawLine(this.borderPen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
            // A filter row also gets the filter icon. It is offset from the header center by half
            // the icon's width on both axes.
            if (row is TreeListFilterRow)
            {
                int halfWidth = Resources.FilterRow.Width / 2;
                g.DrawImage(Resources.FilterRow, (bounds.X + (bounds.Width / 2)) - halfWidth, (bounds.Y + (bounds.Height / 2)) - halfWidth);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintSelectedElement(Graphics g, Data.TreeListElement element, Rectangle bounds, Color selectionBackColor)
        {
            // The caller's selectionBackColor is used only when UseSelectionBackColor is set;
            // otherwise a fixed color fills the bounds.
            if (this.UseSelectionBackColor)
            {
                using (SolidBrush brush = new SolidBrush(selectionBackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            else
            {
                using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(0xa7, 0xcd, 240)))
                {
                    g.FillRectangle(brush2, bounds);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnMoveInidcator(Graphics g, bool insertBefore, Data.TreeListColumn columnMovingTo)
        {
            // The line sits one pixel left of the target column's left edge when inserting before
            // it, and on its last pixel column otherwise. For Left 100 and Right 180, that gives x
            // 99 or 179.
            int x = insertBefore ? (columnMovingTo.Bounds.Left - 1) : (columnMovingTo.Bounds.Right - 1);
            using (Pen pen = new Pen(this.ColorMoveIndicator, 1f))
            {
                g.DrawLine(pen, x, columnMovingTo.Bounds.Top + 1, x, columnMovingTo.Bounds.Bottom - 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintExpansionIndicator(Graphics g, Rectangle expansionBounds, Rectangle columnBounds, bool isExpanded, bool hasChildren)
        {
            int x = expansionBounds.X;
            int y = expansionBounds.Y + 1;
            Image image = isExpanded ? Resources.Expanded_Vista : Resources.Collapsed_Vista;
            // The arrow is drawn only if the column reaches past the indicator on its far side:
            // the right in left-to-right layout, the left in right-to-left.
            if (!this.rightToLeft)
            {
                if (columnBounds.Right > expansionBounds.Right)
                {
                    g.DrawImageUnscaled(image, x, y);
                }
            }
            else if (columnBounds.Left < expansionBounds.Left)
            {
                g.DrawImageUnscaled(image, x, y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintMovingColumn(Graphics g, Data.TreeListColumn column, Rectangle bounds)
        {
            // The dragged column is shown as a translucent gray block (alpha 80) with its content
            // drawn through a translucent black brush (alpha 90).
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, Color.Gray)))
            {
                g.FillRectangle(brush, bounds);
            }
            using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(90, Color.Black)))
            {
                column.Paint(g, bounds, brush2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowResizeIndicator(Graphics g, int y, int leftBounds, int rightBounds)
        {
            using (Pen pen = new Pen(this.ColorResizeIndicator, 1f))
            {
                g.DrawLine(pen, leftBounds, y, rightBounds, y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintGroupExpansionIndicator(Graphics g, Data.TreeListGroup group, Rectangle expansionBounds, bool isExpanded)
        {
            int x = expansionBounds.X + 6;
            int y = expansionBounds.Y;
            Image image = isExpanded ? Resources.GroupCollapsed_Outlook2007 : Resources.GroupExpanded_Outlook2007;
            g.DrawImageUnscaled(image, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintGroup(Graphics g, Data.TreeListGroup group, Rectangle bounds)
        {
            // A null group value is drawn as an empty caption.
            string s = (group.Value != null) ? group.Value.ToString() : "";
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(0x49, 0x60, 0x7f)))
            {
                g.DrawString(s, group.TreeListView.Font, brush, bounds.Left + 3, bounds.Top + 5);
                using (Pen linePen = new Pen(Color.FromArgb(130, 0x99, 180), 2f))
                {
                    // A 2-pixel line along the bottom pixel row, starting 16 pixels left of the
                    // bounds and ending at their right edge.
                    g.DrawLine(linePen, bounds.Left - 16, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string groupBoxText, bool groupsAvailable)
        {
            using (SolidBrush backBrush = new SolidBrush(this.groupboxBackColor))
            {
                g.FillRectangle(backBrush, bounds);
            }
            // The text area is inset 4 pixels horizontally and keeps the full height, so centered
            // text sits mid-box.
            RectangleF layoutRectangle = RectangleF.FromLTRB(bounds.Left + 4, bounds.Top, bounds.Right - 4, bounds.Bottom);
            // The box is always filled, but the text is drawn only when no groups are present.
            if (!groupsAvailable)
            {
                using (StringFormat format = new StringFormat {
                    LineAlignment = StringAlignment.Center
                })
                {
                    if (this.rightToLeft)
                    {
                        format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                    }
                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0x16, 0x16, 0x16)))
                    {
                        g.DrawString(groupBoxText, font, textBrush, layoutRectangle, format);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintBusyWaitIndicator(Graphics g)
        {
            // Reads the view stored by Initialize for the area, image, text and font; the colors
            // and the last value are fixed here.
            RenderingMethods.PaintBusyWaitDefault(g, this.treeListView.ClientRectangle, this.treeListView.BusyWaitImage, this.treeListView.BusyWaitText, this.treeListView.Font, Color.White, Color.FromArgb(200, 200, 200), Color.White, Color.FromArgb(0xde, 0xde, 0xde), 160);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintColumnFilterIndicator(Graphics g, Data.TreeListColumn column, Rectangle bounds)
        {
            // Headers narrower than 25 pixels get no filter icon. Otherwise the icon is drawn 20
            // pixels in from the right and 4 pixels below the top, and it shows whether the filter
            // is applied.
            if (bounds.Width >= 25)
            {
                Image filter_Office_Applied = column.Filter.IsApplied ? Resources.Filter_Office_Applied : Resources.Filter_Office;
                g.DrawImage(filter_Office_Applied, bounds.Right - 20, bounds.Top + 4);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintSummaryRow(Graphics g, Rectangle bounds)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, this.backColorColumnHeaderFrom, this.backColorColumnHeaderTo, LinearGradientMode.Vertical))
            {
                using (Pen pen = new Pen(this.dividerColor2))
                {
                    Rectangle rect = bounds;
                    g.FillRectangle(brush, rect);
                    // The top line ends one pixel short of the right edge, at bounds.X + Width -
                    // 1.
                    g.DrawLine(pen, bounds.X, bounds.Y, (bounds.Width + bounds.X) - 1, bounds.Y);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintSummaryRowColumn(Graphics g, Data.TreeListColumn column, List<SummarizerBase> summarizers, Rectangle bounds)
        {
            Font font;
            using (Pen pen = new Pen(this.dividerColor2))
            {
                // A divider on the right edge of the column cell, inset 4 pixels from the top and
                // bottom.
                g.DrawLine(pen, bounds.X + bounds.Width, bounds.Y + 4, bounds.X + bounds.Width, (bounds.Y + bounds.Height) - 4);
            }
            RectangleF layoutRectangle = RectangleF.FromLTRB(bounds.Left + 4, bounds.Top + 6, bounds.Right - 4, bounds.Bottom);
            using (StringFormat format = new StringFormat())
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                // Each summarizer gets its own line, 20 pixels below the previous one, starting 6
                // pixels below the top. Three summarizers land at Top + 6, Top + 26 and Top + 46.
                // An empty list draws only the divider, and NoWrap keeps each text on one line.
                foreach (SummarizerBase summarizer in summarizers)
                {
                    font = this.treeListView.Font;
                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0x16, 0x16, 0x16)))
                    {
                        g.DrawString(summarizer.GetText(), font, textBrush, layoutRectangle, format);
                    }
                    layoutRectangle.Y += 20f;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintScrollBarGap(Graphics g, Rectangle bounds)
        {
            // Fills the corner where the horizontal and vertical scroll bars meet.
            g.FillRectangle(SystemBrushes.ControlLight, bounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer GetScrollBarRenderer()
        {
            return this.scrollBarRenderer;
        }

        /// <summary>
        /// Draws nothing here; both Office renderers override it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintHoveredRow(Graphics g, Data.TreeListRow row, Rectangle Bounds, Color hoverBackColor)
        {
        }

        /// <summary>
        /// Draws nothing here; both Office renderers override it and pass their images to
        /// RenderingMethods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintRowDetailsExpansionIndicator(Graphics g, Data.TreeListRow row, bool hoverred)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PaintFilterRowLine(Graphics g, Rectangle bounds)
        {
            // Fills the separator under the filter row with a vertical gradient between two fixed
            // grays.
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.FromArgb(0xde, 0xde, 0xde), Color.FromArgb(0x90, 0x90, 0x90), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, bounds);
            }
        }

        public System.Drawing.Color BackColorColumnHeaderFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.backColorColumnHeaderFrom;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.backColorColumnHeaderFrom = value;
            }
        }

        public System.Drawing.Color BackColorColumnHeaderTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.backColorColumnHeaderTo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.backColorColumnHeaderTo = value;
            }
        }

        public System.Drawing.Image SortImageUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.img_sort_up;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.img_sort_up = value;
            }
        }

        public System.Drawing.Image SortImageDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.img_sort_down;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.img_sort_down = value;
            }
        }

        public System.Drawing.Color ColorMoveIndicator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.colorMoveIndicator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.colorMoveIndicator = value;
            }
        }

        public System.Drawing.Color ColorResizeIndicator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.colorResizeIndicator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.colorResizeIndicator = value;
            }
        }

        /// <summary>
        /// Exposes the fill color that PaintGroupBox uses for the whole box.
        /// </summary>
        public System.Drawing.Color BackColorGroupBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.groupboxBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.groupboxBackColor = value;
            }
        }

        /// <summary>
        /// Read by PaintSelectedElement here and by the subclasses' selection and hover hooks to
        /// choose the caller's flat color over their own styling.
        /// </summary>
        public bool UseSelectionBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.useSelectionBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.useSelectionBackColor = value;
            }
        }
    }
}
