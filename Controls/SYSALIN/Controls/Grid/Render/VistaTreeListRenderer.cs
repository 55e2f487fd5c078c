/*
 * Paints the parts of a TreeListView grid: column and row headers, selection and hover highlights,
 * expansion glyphs, group rows, the group box, and the resize, move, sort and filter indicators.
 * Initialize must run first. It stores the view, pushes some colors and the group height onto it,
 * records whether the view lays out right-to-left, and builds the pens and solid brushes that
 * header painting reuses. Color properties that back a cached pen or brush rebuild it when
 * assigned. The others are read at paint time to build gradients or pens for that call only.
 * Several methods hand fixed colors and images to the shared RenderingMethods helpers instead of
 * drawing themselves.
 */
namespace SYSALIN.Controls.Grid.Render
{
    public class VistaTreeListRenderer : ITreeListRenderer
    {
        #region Fields
        /// <summary>
        /// Cached pens and brushes reused across paint calls. They stay null until Initialize or
        /// the matching color setter creates them, so header painting before Initialize has no pen
        /// to draw with.
        /// </summary>
        System.Drawing.Pen borderPenHover;
        System.Drawing.Pen borderPen;
        System.Drawing.Pen borderPenDrag;
        System.Drawing.SolidBrush backgroundBrushSorted1;
        System.Drawing.SolidBrush backgroundBrushSorted2;
        System.Drawing.SolidBrush backgroundBrushHover1;
        System.Drawing.SolidBrush backgroundBrushHover2;
        System.Drawing.SolidBrush backgroundBrushDrag1;
        System.Drawing.SolidBrush backgroundBrushDrag2;
        /// <summary>
        /// Default colors. Only some are reachable through properties that also refresh a cached
        /// pen or brush; the rest are read directly when a gradient or pen is built.
        /// </summary>
        System.Drawing.Color borderColor = System.Drawing.Color.FromArgb(213, 213, 213);
        System.Drawing.Color borderColorHover = System.Drawing.Color.FromArgb(150, 217, 249);
        System.Drawing.Color borderColorDragColumn = System.Drawing.Color.FromArgb(102, 153, 153);
        System.Drawing.Color backColorElementSelectedFrom = System.Drawing.Color.FromArgb(241, 248, 253);
        System.Drawing.Color backColorElementSelectedTo = System.Drawing.Color.FromArgb(213, 239, 252);
        System.Drawing.Color backColorColumnHeaderFrom = System.Drawing.Color.White;
        System.Drawing.Color backColorColumnHeaderTo = System.Drawing.Color.FromArgb(241, 242, 244);
        System.Drawing.Color colorMoveIndicator = System.Drawing.Color.FromArgb(0, 0, 128);
        System.Drawing.Color colorResizeIndicator = System.Drawing.Color.Black;
        System.Drawing.Color backColorColumnSortedFrom = System.Drawing.Color.FromArgb(242, 249, 252);
        System.Drawing.Color backColorColumnSortedTo = System.Drawing.Color.FromArgb(220, 238, 247);
        System.Drawing.Color backColorColumnHoverFrom = System.Drawing.Color.FromArgb(227, 247, 255);
        System.Drawing.Color backColorColumnHoverTo = System.Drawing.Color.FromArgb(186, 230, 253);
        System.Drawing.Color backColorColumnDragFrom = System.Drawing.Color.FromArgb(188, 228, 249);
        System.Drawing.Color backColorColumnDragTo = System.Drawing.Color.FromArgb(153, 204, 255);
        System.Drawing.Color backColorGroupBox = System.Drawing.Color.LightGray;
        /// <summary>
        /// Captured once in Initialize; a later change to the view's RightToLeft is not seen here
        /// until Initialize runs again.
        /// </summary>
        bool rightToLeft;
        /// <summary>
        /// The view passed to Initialize. The busy-wait and summary methods read its client area,
        /// busy-wait settings and font from it.
        /// </summary>
        TreeListView treeListView;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning any of the three border colors replaces the cached pen, so the next paint uses
        /// the new color. The getter only returns the stored color.
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                borderPen = new System.Drawing.Pen(value);
            }
        }

        public System.Drawing.Color BorderColorHover
        {
            get { return borderColorHover; }
            set
            {
                borderColorHover = value;
                borderPenHover = new System.Drawing.Pen(value);
            }
        }

        public System.Drawing.Color BorderColorDragColumn
        {
            get { return borderColorDragColumn; }
            set
            {
                borderColorDragColumn = value;
                borderPenDrag = new System.Drawing.Pen(value);
            }
        }

        /// <summary>
        /// The selected-element gradient colors have no cached brush; PaintElementShaded builds a
        /// gradient from them on every selection paint.
        /// </summary>
        public System.Drawing.Color BackColorElementSelectedFrom
        {
            get { return backColorElementSelectedFrom; }
            set { backColorElementSelectedFrom = value; }
        }

        public System.Drawing.Color BackColorElementSelectedTo
        {
            get { return backColorElementSelectedTo; }
            set { backColorElementSelectedTo = value; }
        }

        public System.Drawing.Color BackColorColumnHeaderFrom
        {
            get { return backColorColumnHeaderFrom; }
            set { backColorColumnHeaderFrom = value; }
        }

        public System.Drawing.Color BackColorColumnHeaderTo
        {
            get { return backColorColumnHeaderTo; }
            set { backColorColumnHeaderTo = value; }
        }

        /// <summary>
        /// Read each time a move indicator is painted, where a one-pixel pen is created and
        /// disposed per call.
        /// </summary>
        public System.Drawing.Color ColorMoveIndicator
        {
            get { return colorMoveIndicator; }
            set { colorMoveIndicator = value; }
        }

        /// <summary>
        /// Shared by the column resize indicator (vertical line) and the row resize indicator
        /// (horizontal line).
        /// </summary>
        public System.Drawing.Color ColorResizeIndicator
        {
            get { return colorResizeIndicator; }
            set { colorResizeIndicator = value; }
        }

        /// <summary>
        /// The sorted, hover and drag header colors each pair with a cached SolidBrush: the "From"
        /// brush fills the upper band of a header and the "To" brush the lower band in
        /// DrawOverBackground, and each setter rebuilds its brush.
        /// </summary>
        public System.Drawing.Color BackColorColumnSortedFrom
        {
            get { return backColorColumnSortedFrom; }
            set
            {
                backColorColumnSortedFrom = value;
                backgroundBrushSorted1 = new System.Drawing.SolidBrush(value);
            }
        }

        public System.Drawing.Color BackColorColumnSortedTo
        {
            get { return backColorColumnSortedTo; }
            set
            {
                backColorColumnSortedTo = value;
                backgroundBrushSorted2 = new System.Drawing.SolidBrush(value);
            }
        }

        public System.Drawing.Color BackColorColumnHoverFrom
        {
            get { return backColorColumnHoverFrom; }
            set
            {
                backColorColumnHoverFrom = value;
                backgroundBrushHover1 = new System.Drawing.SolidBrush(value);
            }
        }

        public System.Drawing.Color BackColorColumnHoverTo
        {
            get { return backColorColumnHoverTo; }
            set
            {
                backColorColumnHoverTo = value;
                backgroundBrushHover2 = new System.Drawing.SolidBrush(value);
            }
        }

        public System.Drawing.Color BackColorColumnDragFrom
        {
            get { return backColorColumnDragFrom; }
            set
            {
                backColorColumnDragFrom = value;
                backgroundBrushDrag1 = new System.Drawing.SolidBrush(value);
            }
        }

        public System.Drawing.Color BackColorColumnDragTo
        {
            get { return backColorColumnDragTo; }
            set
            {
                backColorColumnDragTo = value;
                backgroundBrushDrag2 = new System.Drawing.SolidBrush(value);
            }
        }

        /// <summary>
        /// Fills the whole group box area in PaintGroupBox, whether or not the prompt text is
        /// drawn.
        /// </summary>
        public System.Drawing.Color BackColorGroupBox
        {
            get { return backColorGroupBox; }
            set { backColorGroupBox = value; }
        }
        #endregion

        #region Initializer
        /// <summary>
        /// Must be called before any painting: it creates every cached pen and brush from the
        /// current color properties and fixes the right-to-left flag used by the separator,
        /// expansion-glyph and group-box code.
        /// </summary>
        public virtual void Initialize(TreeListView treeListView)
        {
            this.treeListView = treeListView;
            // Overwrites the view's selection fore color, content back color and fore color with
            // fixed values, so a caller that wants other colors has to set them after Initialize.
            treeListView.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            treeListView.BackColorContent = System.Drawing.Color.White;
            treeListView.ForeColor = System.Drawing.Color.Black;
            borderPen = new System.Drawing.Pen(BorderColor);
            borderPenHover = new System.Drawing.Pen(BorderColorHover);
            borderPenDrag = new System.Drawing.Pen(BorderColorDragColumn);
            backgroundBrushSorted1 = new System.Drawing.SolidBrush(BackColorColumnSortedFrom);
            backgroundBrushSorted2 = new System.Drawing.SolidBrush(BackColorColumnSortedTo);
            backgroundBrushHover1 = new System.Drawing.SolidBrush(BackColorColumnHoverFrom);
            backgroundBrushHover2 = new System.Drawing.SolidBrush(BackColorColumnHoverTo);
            backgroundBrushDrag1 = new System.Drawing.SolidBrush(BackColorColumnDragFrom);
            backgroundBrushDrag2 = new System.Drawing.SolidBrush(BackColorColumnDragTo);
            rightToLeft = treeListView.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
            // Sets the height of group rows on the view; the group painting below places text at
            // Top + 5 within such a row.
            this.treeListView.GroupHeight = 23;
        }
        #endregion

        #region General Painting
        public virtual void PaintBorder(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Outlines bounds with the cached border pen.
            g.DrawRectangle(borderPen, bounds);
        }

        /// <summary>
        /// Shared gradient fill for header strips, also used as the background for row headers and
        /// the row-column header corner.
        /// </summary>
        public void PaintColumnHeaderBackGround(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            using (System.Drawing.Drawing2D.LinearGradientBrush backgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds,
                BackColorColumnHeaderFrom, BackColorColumnHeaderTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                System.Drawing.Rectangle r = bounds;
                // Trims one pixel off the top and bottom before filling, so the fill leaves those
                // edges unpainted.
                r.Inflate(0, -1);
                g.FillRectangle(backgroundBrush, r);
                // Draws the divider at Y + Height, which is the first pixel row just below bounds,
                // not its last row.
                g.DrawLine(borderPen,
                    bounds.X,
                    bounds.Y + bounds.Height,
                    bounds.Width + bounds.X,
                    bounds.Y + bounds.Height);
            }
        }
        #endregion

        #region Header
        /// <summary>
        /// Picks one style per header in priority order: the dragged column, then a hovered one,
        /// then the sort column, then a grouped one, else a plain separator. The column's own
        /// content is always painted on top afterwards, so the background must come first. A null
        /// column paints nothing.
        /// </summary>
        public virtual void PaintColumnHeader(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column,
            System.Drawing.Rectangle bounds, bool isDragColumn)
        {

            if (column != null)
            {
                if (isDragColumn)
                {
                    DrawOverBackground(g, bounds, backgroundBrushDrag1, backgroundBrushDrag2);
                    DrawDragLines(g, bounds);
                }
                else if (column.IsHovered)
                {
                    DrawOverBackground(g, bounds, backgroundBrushHover1, backgroundBrushHover2);
                    DrawHoverOrSortedLines(g, bounds);
                }
                else if (column.TreeListView.SortColumn == column)
                {
                    DrawOverBackground(g, bounds, backgroundBrushSorted1, backgroundBrushSorted2);
                    DrawHoverOrSortedLines(g, bounds);
                }
                else if (column.Grouped)
                {
                    // Grouped columns get the full header gradient over the whole bounds, unlike
                    // PaintColumnHeaderBackGround, which trims one pixel at top and bottom.
                    using (System.Drawing.Drawing2D.LinearGradientBrush backgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds,
                       BackColorColumnHeaderFrom, BackColorColumnHeaderTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                    {
                        System.Drawing.Rectangle r = bounds;
                        g.FillRectangle(backgroundBrush, r);
                        g.DrawLine(borderPen,
                            bounds.X,
                            bounds.Y + bounds.Height,
                            bounds.Width + bounds.X - 1,
                            bounds.Y + bounds.Height);
                    }
                }
                else
                {
                    // Plain headers draw only a one-pixel separator on the trailing edge: Right -
                    // 1 left-to-right, Left right-to-left.
                    int x = rightToLeft ? bounds.Left : bounds.Right - 1;
                    g.DrawLine(borderPen, x, bounds.Top, x, bounds.Bottom - 1);
                }
                //draw the column
                column.Paint(g, bounds, System.Drawing.SystemBrushes.ControlText);
            }
        }

        /// <summary>
        /// Splits the header into two stacked solid bands, 40% and 60% of its height, which stands
        /// in for a gradient. For a 23-pixel header the top band is Round(9.2) = 9 and the bottom
        /// Round(13.8) = 14, covering all 23 rows. The fill starts one pixel in from the left edge.
        /// </summary>
        void DrawOverBackground(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Brush brush1, System.Drawing.Brush brush2)
        {
            System.Drawing.Rectangle topRect = new System.Drawing.Rectangle();
            topRect.X = bounds.X + 1;
            topRect.Width = bounds.Width - 1;
            topRect.Height = (int)System.Math.Round(bounds.Height * 0.40);
            topRect.Y = bounds.Y;
            g.FillRectangle(brush1, topRect);

            System.Drawing.Rectangle bottomRect = new System.Drawing.Rectangle();
            bottomRect.X = topRect.X;
            bottomRect.Width = topRect.Width;
            // The bottom band starts exactly where the top band ends, so the two never overlap.
            bottomRect.Y = topRect.Y + topRect.Height;
            bottomRect.Height = (int)System.Math.Round(bounds.Height * 0.60);
            g.FillRectangle(brush2, bottomRect);
        }

        /// <summary>
        /// Draws the highlight frame on three sides: a bottom line at bounds.Bottom, one pixel
        /// below the last row, plus the left and right edges. There is no top line.
        /// </summary>
        void DrawHoverOrSortedLines(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            g.DrawLine(borderPenHover, bounds.X, bounds.Bottom, bounds.Right - 1, bounds.Bottom);
            g.DrawLine(borderPenHover, bounds.X, bounds.Top, bounds.X, bounds.Bottom - 1);
            g.DrawLine(borderPenHover, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
        }

        /// <summary>
        /// Draws a two-pixel frame on the top, left and right edges: the outer pixel in the drag
        /// color and an inner pixel, one pixel further in, in the hover color. No bottom edge is
        /// drawn.
        /// </summary>
        void DrawDragLines(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            g.DrawLine(borderPenDrag, bounds.X, bounds.Top, bounds.Width + bounds.X - 1, bounds.Top);
            g.DrawLine(borderPenHover, bounds.X + 1, bounds.Top + 1, bounds.Width + bounds.X - 2, bounds.Top + 1);
            g.DrawLine(borderPenDrag, bounds.X, bounds.Top + 1, bounds.X, bounds.Bottom - 2);
            g.DrawLine(borderPenDrag, bounds.Right - 1, bounds.Top + 1, bounds.Right - 1, bounds.Bottom - 2);
            g.DrawLine(borderPenHover, bounds.X + 1, bounds.Top + 1, bounds.X + 1, bounds.Bottom - 2);
            g.DrawLine(borderPenHover, bounds.Right - 2, bounds.Top + 1, bounds.Right - 2, bounds.Bottom - 2);
        }

        /// <summary>
        /// A fresh one-pixel pen is created per call and disposed right after the vertical line is
        /// drawn.
        /// </summary>
        public virtual void PaintColumnResizeIndicator(System.Drawing.Graphics g, int positionX, int positionTop, int positionBottom)
        {
            using (System.Drawing.Pen pen = new System.Drawing.Pen(ColorResizeIndicator, 1))
            {
                g.DrawLine(pen, positionX, positionTop, positionX, positionBottom);
            }
        }

        public virtual void PaintFocusRectangle(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            System.Drawing.Rectangle r = bounds;
            // Shrinks the rectangle by one pixel on every side so the dotted focus frame sits just
            // inside the cell.
            r.Inflate(-1, -1);

            System.Windows.Forms.ControlPaint.DrawFocusRectangle(g, r);
        }

        /// <summary>
        /// Does nothing when the column is unsorted or narrower than 25 pixels, so the arrow never
        /// crowds a narrow header.
        /// </summary>
        public virtual void PaintColumnSortIndicator(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column, System.Drawing.Rectangle bounds)
        {
            if (column.SortDirection == System.Windows.Forms.SortOrder.None || bounds.Width < 25)
                return;

            System.Drawing.Image sortIndicator = column.SortDirection == System.Windows.Forms.SortOrder.Ascending ?
                SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Up :
                SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Down;

            // Drawn unscaled, two pixels left of center and two below the top. For a header at
            // Left 100 and Width 80 the image starts at x = 100 + 40 - 2 = 138.
            g.DrawImageUnscaled(sortIndicator, bounds.Left + (bounds.Width / 2) - 2, bounds.Top + 2);
        }

        public virtual void PaintRowColumnHeaderBackGround(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Skips the corner header when it lies wholly left of the origin, for example when it
            // has been scrolled out of view.
            if (bounds.Right <= 0)
                return;

            // The separator sits just outside the corner: at Right when left-to-right, at Left - 1
            // when right-to-left.
            int x = !rightToLeft ? bounds.Right : bounds.Left - 1;

            PaintColumnHeaderBackGround(g, bounds);
            g.DrawLine(borderPen, x, bounds.Top, x, bounds.Bottom - 1);
        }

        public virtual void PaintRowColumnHeader(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
        }
        #endregion

        #region Row Headers
        public virtual void PaintRowHeadersBackground(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row, System.Drawing.Rectangle bounds)
        {
            PaintColumnHeaderBackGround(g, bounds);
        }

        public virtual void PaintRowHeader(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row, System.Drawing.Rectangle bounds)
        {
            // Same outer-edge rule as the corner header: the vertical separator goes at Right, or
            // at Left - 1 in right-to-left layout.
            int x = !rightToLeft ? bounds.Right : bounds.Left - 1;

            g.DrawLine(borderPen, x, bounds.Top, x, bounds.Bottom - 1);
            // The bottom divider is at bounds.Bottom, the pixel row just below the header, and
            // spans from Left to Right inclusive.
            g.DrawLine(borderPen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
        }
        #endregion

        #region Selecte Element / Hover
        /// <summary>
        /// With UseSelectionBackColor set, fills bounds flat with the caller's color. Otherwise it
        /// ignores that color and paints the shaded rounded highlight from the selection gradient
        /// properties.
        /// </summary>
        public virtual void PaintSelectedElement(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListElement element, System.Drawing.Rectangle bounds, System.Drawing.Color selectionBackColor)
        {
            if (UseSelectionBackColor)
            {
                using (System.Drawing.SolidBrush sBrush = new System.Drawing.SolidBrush(selectionBackColor))
                {
                    g.FillRectangle(sBrush, bounds);
                }
            }
            else
            {
                PaintElementShaded(g, bounds, colorBorderSelection, BackColorElementSelectedFrom, BackColorElementSelectedTo);
            }
        }

        /// <summary>
        /// Builds the highlight shape from an adjusted rectangle via GraphicUtil, fills it with a
        /// vertical gradient and then outlines it. The fill must come before the outline, or it
        /// would cover the border.
        /// </summary>
        void PaintElementShaded(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Color colorBorder, System.Drawing.Color colorFrom, System.Drawing.Color colorTo)
        {
            System.Drawing.Rectangle r = SYSALIN.Controls.Grid.Util.GraphicUtil.GetRectangle(bounds, 1, 0, 2);
             
            System.Drawing.Drawing2D.GraphicsPath path = SYSALIN.Controls.Grid.Util.GraphicUtil.RoundRect(r, 2);
            // The gradient spans the full bounds rather than the adjusted rectangle, so the color
            // range is laid out over the whole cell height.
            using (System.Drawing.Drawing2D.LinearGradientBrush selectionBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, colorFrom, colorTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                g.FillPath(selectionBrush, path);
            }
            using (System.Drawing.Pen selectionBorder = new System.Drawing.Pen(colorBorder))
            {
                g.DrawPath(selectionBorder, path);
            }
            // The path is not in a using block, so it is disposed explicitly once both the fill
            // and the outline are done.
            path.Dispose();
        }

        public virtual void PaintHoveredRow(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row,
            System.Drawing.Rectangle bounds, System.Drawing.Color hoverBackColor)
        {
            // In flat mode the hover is painted exactly like a selection, only with the hover
            // color. Because the flag is true, PaintSelectedElement then takes its flat-fill
            // branch.
            if (UseSelectionBackColor)
            {
                PaintSelectedElement(g, row, bounds, hoverBackColor);
                return;
            }
            // Shaded hover uses the fixed hover colors from the Colors region, which have no
            // public setters.
            PaintElementShaded(g, bounds, colorBorderHover, colorHoverFrom, colorHoverTo);
        }
        #endregion

        #region Colors
        /// <summary>
        /// Fixed colors for the shaded highlights: the selection border and the hover border and
        /// gradient used by PaintElementShaded.
        /// </summary>
        System.Drawing.Color colorBorderSelection = System.Drawing.Color.FromArgb(150, 217, 249);
        System.Drawing.Color colorSelectionFrom = System.Drawing.Color.FromArgb(241, 248, 253);
        System.Drawing.Color colorSelectionTo = System.Drawing.Color.FromArgb(213, 239, 252);
        System.Drawing.Color colorBorderHover = System.Drawing.Color.FromArgb(216, 240, 250);
        System.Drawing.Color colorHoverFrom = System.Drawing.Color.FromArgb(245, 250, 255);
        System.Drawing.Color colorHoverTo = System.Drawing.Color.FromArgb(235, 245, 253);
        bool useSelectionBackColor;

        /// <summary>
        /// Chooses flat fills with caller-supplied colors (true) or the shaded rounded highlights
        /// (false) for both selection and hover.
        /// </summary>
        public bool UseSelectionBackColor
        {
            get { return useSelectionBackColor; }
            set { useSelectionBackColor = value; }
        }
        #endregion

        public virtual void PaintColumnMoveInidcator(System.Drawing.Graphics g, bool insertBefore, SYSALIN.Controls.Grid.Data.TreeListColumn columnMovingTo)
        {
            // Marks the drop point: one pixel before the target column's left edge when inserting
            // before it, or its last pixel column (Right - 1) when inserting after.
            int x = !insertBefore ? columnMovingTo.Bounds.Right - 1 : columnMovingTo.Bounds.Left - 1;

            using (System.Drawing.Pen pen = new System.Drawing.Pen(ColorMoveIndicator, 1))
            {
                g.DrawLine(pen, x, columnMovingTo.Bounds.Top, x, columnMovingTo.Bounds.Bottom - 1);
            }
        }

        /// <summary>
        /// The glyph is drawn only if the column extends beyond the expansion box on its far side:
        /// past its right edge left-to-right, or past its left edge right-to-left. A column too
        /// narrow for the glyph shows none instead of spilling over.
        /// </summary>
        public virtual void PaintExpansionIndicator(System.Drawing.Graphics g, System.Drawing.Rectangle expansionBounds, System.Drawing.Rectangle columnBounds, bool isExpanded, bool hasChildren)
        {
            int x = expansionBounds.X;
            // The image is drawn unscaled, one pixel below the top of the expansion box.
            int y = expansionBounds.Y + 1;

            System.Drawing.Image expansion = isExpanded ?
               SYSALIN.Controls.Grid.Properties.Resources.Expanded_Vista :
               SYSALIN.Controls.Grid.Properties.Resources.Collapsed_Vista;

            if (!rightToLeft)
            {
                if (columnBounds.Right > expansionBounds.Right)
                    g.DrawImageUnscaled(expansion, x, y);
            }
            else
            {
                if (columnBounds.Left < expansionBounds.Left)
                    g.DrawImageUnscaled(expansion, x, y);
            }
        }

        /// <summary>
        /// Paints the dragged column as a translucent gray overlay, then paints the column's own
        /// content with a translucent black brush, so the ghost shows what lies beneath it.
        /// </summary>
        public virtual void PaintMovingColumn(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column, System.Drawing.Rectangle bounds)
        {
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(80, System.Drawing.Color.Gray)))
            {
                g.FillRectangle(brush, bounds);
            }
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(90, System.Drawing.Color.Black)))
            {
                column.Paint(g, bounds, brush);
            }
        }

        /// <summary>
        /// Horizontal counterpart of the column resize indicator: a one-pixel line at y from
        /// leftBounds to rightBounds, drawn with a pen made per call.
        /// </summary>
        public virtual void PaintRowResizeIndicator(System.Drawing.Graphics g, int y, int leftBounds, int rightBounds)
        {
            using (System.Drawing.Pen pen = new System.Drawing.Pen(ColorResizeIndicator, 1))
            {
                g.DrawLine(pen, leftBounds, y, rightBounds, y);
            }
        }

        public virtual void PaintGroupExpansionIndicator(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListGroup group, System.Drawing.Rectangle expansionBounds, bool isExpanded)
        {

            // The group glyph is shifted 6 pixels right and 1 down inside its box and drawn
            // unscaled.
            int x = expansionBounds.X + 6;
            int y = expansionBounds.Y + 1;

            System.Drawing.Image expansion = isExpanded ?
               SYSALIN.Controls.Grid.Properties.Resources.Group_Expanded_Vista :
               SYSALIN.Controls.Grid.Properties.Resources.Group_Collapsed_Vista;
            g.DrawImageUnscaled(expansion, x, y);
        }

        public virtual void PaintGroup(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListGroup group, System.Drawing.Rectangle bounds)
        {
            // A group with a null value is painted with empty text, so only the rule line appears.
            string grpText = group.Value != null ? group.Value.ToString() : "";
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 51, 153)))
            {
                var textSize = g.MeasureString(grpText, group.TreeListView.Font);
                // y is the vertical middle of the text, which is drawn at Top + 5. For text
                // measuring 15 pixels high in a row at Top 100, y = (int)7.5 + 100 + 5 = 112.
                int y = (int)(textSize.Height / 2.0) + bounds.Top + 5;
                //Paint Group Name 
                g.DrawString(grpText, group.TreeListView.Font, brush, bounds.Left, bounds.Top + 5);
                //Draw Horizontal Lines
                using (System.Drawing.Pen linePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(176,191,222),1))
                    g.DrawLine(linePen
                    , bounds.Left + textSize.Width + 4, y, bounds.Right - 4, y);
            }
        }

        public virtual void PaintGroupBox(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Font font, string groupBoxText, bool groupsAvailable)
        {
            using (System.Drawing.SolidBrush groupBoxBrush = new System.Drawing.SolidBrush(backColorGroupBox))
                g.FillRectangle(groupBoxBrush, bounds);

            // Text area with 4 pixels of padding on the left and right, spanning the full height.
            System.Drawing.RectangleF textBounds = System.Drawing.RectangleF.FromLTRB(bounds.Left + 4, bounds.Top, bounds.Right - 4, bounds.Bottom);

            // The prompt text is drawn only when no groups are available; otherwise only the
            // background fill is shown.
            if (!groupsAvailable)
            {
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                // Centers the text vertically, and in right-to-left layout adds the right-to-left
                // direction flag.
                format.LineAlignment = System.Drawing.StringAlignment.Center;
                if (rightToLeft)
                    format.FormatFlags |= System.Drawing.StringFormatFlags.DirectionRightToLeft;
                using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(22, 22, 22)))
                    g.DrawString(groupBoxText, font, textBrush, textBounds, format);
                format.Dispose();
            }
        }

        public virtual void PaintBusyWaitIndicator(System.Drawing.Graphics g)
        {
            // Delegates to the shared busy-wait painter over the whole client area of the view
            // stored by Initialize, passing fixed colors and a numeric setting defined by that
            // helper.
            SYSALIN.Controls.Grid.Render.RenderingMethods.PaintBusyWaitDefault(g, treeListView.ClientRectangle, treeListView.BusyWaitImage, treeListView.BusyWaitText, treeListView.Font,
                System.Drawing.Color.White, System.Drawing.Color.FromArgb(200, 200, 200), System.Drawing.Color.White, System.Drawing.Color.FromArgb(222, 222, 222), 160);
        }

        public virtual void PaintColumnFilterIndicator(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column, System.Drawing.Rectangle bounds)
        {
            // Like the sort indicator, skipped for headers narrower than 25 pixels. column.Filter
            // must be non-null, since its IsApplied flag picks the image.
            if (bounds.Width < 25)
                return;
            System.Drawing.Image filterIndicator = column.Filter.IsApplied ? SYSALIN.Controls.Grid.Properties.Resources.Filter_Office_Applied :
                SYSALIN.Controls.Grid.Properties.Resources.Filter_Office;
            // Anchored 20 pixels in from the right edge and 4 below the top, so it stays near the
            // trailing corner however wide the header is.
            g.DrawImage(filterIndicator, bounds.Right - 20, bounds.Top + 4);
        }

        public virtual void PaintSummaryRow(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Delegates to the shared summary-row painter with fixed colors.
            SYSALIN.Controls.Grid.Render.RenderingMethods.PaintSummaryRow(g, bounds, System.Drawing.Color.FromArgb(22, 22, 22), System.Drawing.Color.FromArgb(244,244,244));
        }

        public virtual void PaintSummaryRowColumn(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column, System.Collections.Generic.List<SYSALIN.Controls.Grid.Summary.SummarizerBase> summarizers, System.Drawing.Rectangle bounds)
        {
            // Uses the font of the view stored by Initialize for the summarizer text.
            SYSALIN.Controls.Grid.Render.RenderingMethods.PaintSummaryRowColumn(g, column, summarizers, bounds, System.Drawing.Color.FromArgb(22, 22, 22), treeListView.Font);
        }

        public virtual void PaintScrollBarGap(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Fills the corner area given in bounds with the system ControlLight brush.
            g.FillRectangle(System.Drawing.SystemBrushes.ControlLight, bounds);
        }

        /// <summary>
        /// One scroll bar renderer per tree list renderer, created with the object;
        /// GetScrollBarRenderer always returns this same instance.
        /// </summary>
        SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer scrollBarRenderer = new SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer();

        public virtual SYSALIN.Controls.Grid.ScrollBar.ScrollBarExRenderer GetScrollBarRenderer()
        {
            return scrollBarRenderer;
        }

        public virtual void PaintRowDetailsExpansionIndicator(System.Drawing.Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row, bool hoverred)
        {
            // Reuses the sort arrow images, normal and grey variants, as the row-details expansion
            // glyphs. The shared helper receives them together with fixed colors.
            SYSALIN.Controls.Grid.Render.RenderingMethods.PaintRowDetailsExpansionIndicator(g, row, hoverred,
                SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Down, SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Up,
                SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Down_Grey, SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Up_Grey,
                System.Drawing.Color.FromArgb(240, 240, 240), System.Drawing.Color.FromArgb(188, 188, 188), System.Drawing.Color.FromArgb(227, 247, 255), System.Drawing.Color.FromArgb(190, 210, 255));
        }

        public virtual void PaintFilterRowLine(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Fills the filter row line with a vertical gradient between two fixed greys across
            // the whole bounds.
            using (System.Drawing.Drawing2D.LinearGradientBrush backgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds,
                System.Drawing.Color.FromArgb(222, 222, 222), System.Drawing.Color.FromArgb(144, 144, 144), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                g.FillRectangle(backgroundBrush, bounds);
            }
        }
    }
}
