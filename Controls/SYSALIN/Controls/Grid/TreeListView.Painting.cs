/*
 * Lays out and paints a grouped tree-and-grid control. ComputeLayout splits the client area into
 * group box, column header, filter row, row header, summary and data rectangles and swaps them
 * into renderContext, which every later paint step reads. OnPaint clips to the union of those
 * areas and paints the background and group box, then the column headers (which also recompute
 * column widths and bounds), then the filter row, then the rows. Rows are reached by walking
 * groups and nested child rows recursively, keeping a running Y offset and rebuilding the
 * visible-row list and the previous/next row links on each pass. The border, resize indicators,
 * summary row and busy indicator are painted afterwards, outside the grid clip, and all horizontal
 * positions mirror under right-to-left layout.
 */
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Design;
using SYSALIN.Controls.Grid.Properties;
using SYSALIN.Controls.Grid.Render;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid
{
    public partial class TreeListView : Control, SYSALIN.Controls.Grid.Render.IRenderSupport
    {
        protected override void OnResize(EventArgs e)
        {
            // Dirty is cleared again only by PaintColumnHeaders. The editor and column filter are
            // hidden because they were placed from the bounds that existed before the resize.
            renderContext.Dirty = true; //force repaint
            HideEditor();
            HideColumnFilter();
            base.OnResize(e);
            this.Invalidate();
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
            // Layout is recomputed before anything is drawn on every paint, so every rectangle
            // read below comes from the fresh context.
            ComputeLayout();
            Graphics g = e.Graphics;
            Rectangle clipBounds = e.ClipRectangle;

            // dataGridBounds grows to cover row headers, column headers and the group box.
            // defaultBounds covers only the data area plus row headers and is later used to clip
            // the rows so they cannot draw over the header strips.
            Rectangle dataGridBounds = renderContext.Data;
            Rectangle defaultBounds = renderContext.Data;

            if (renderContext.RowHeadersVisible)
            {
                dataGridBounds = Rectangle.Union(dataGridBounds, renderContext.RowHeaders);
                // dataGridBounds already holds data plus row headers at this point, so
                // defaultBounds ends up the same rectangle.
                defaultBounds = Rectangle.Union(dataGridBounds, renderContext.RowHeaders);
            }

            if (renderContext.ColumnHeadersVisible)
            {
                dataGridBounds = Rectangle.Union(dataGridBounds, renderContext.ColumnHeaders);

            }

            if (ShowGroupBox)
                dataGridBounds = Rectangle.Union(dataGridBounds, renderContext.GroupBox);

            // The whole grid block is skipped when the invalidated area lies outside the grid, for
            // example only the scrollbar corner. The border, indicators, summary row and busy
            // indicator after it still run.
            if (clipBounds.IntersectsWith(dataGridBounds))
            {

                // The incoming clip is kept so it can be restored before the scrollbar corner,
                // which lies outside the grid clip, is painted.
                using (Region savedClip = g.Clip)
                {


                    g.SetClip(dataGridBounds);

                    PaintBackground(g, clipBounds, dataGridBounds);


                    PaintGroupBox(g, renderContext.GroupBox);

                    // Column bounds are needed even without visible headers, because rows lay out
                    // their cells from them. The else branch does the same width and bounds
                    // computation that PaintColumnHeaders does.
                    if (renderContext.ColumnHeadersVisible)
                    {
                        PaintColumnHeaders(g, dataGridBounds);
                    }
                    else
                    {
                        CalculateColumnWidthsProportional();
                        CalculateColumnBounds(g); //we have to calc the col rectangles
                    }
                    // This must run after the column bounds are known and before the rows are
                    // painted. It can shrink the data height for the horizontal scrollbar and move
                    // the summary row to the new data bottom.
                    AdjustScrollBarsHoriz();

                    PaintFilterRow(g);
                    // Clipping rows one pixel below the data top keeps the first row from painting
                    // over the line that separates the headers or filter row from the data.
                    defaultBounds.Y += 1;
                    g.SetClip(defaultBounds);
                    PaintRows(g);

                    // The clip is widened again so the corner header and the dragged column ghost
                    // can draw over the header strip.
                    g.SetClip(dataGridBounds);
                    if (renderContext.ColumnHeadersVisible && renderContext.RowHeadersVisible)
                    {
                        Renderer.PaintRowColumnHeaderBackGround(g, renderContext.RowColumnHeader);
                        Renderer.PaintRowColumnHeader(g, renderContext.RowColumnHeader);
                    }
                    //Draw the cursor to indicate Mouse Down
                    if (columnMoving)
                    {
                        // The ghost keeps the mouse's offset from the press point. For example,
                        // pressed at x=120 and now at x=150 with the column's left edge at 100,
                        // the ghost is drawn at x=130.
                        Rectangle br = new Rectangle(
                            mousePosition.X - this.mousePressPoint.X + currentDragColumn.Bounds.Left,        // X
                            mousePosition.Y - this.mousePressPoint.Y + currentDragColumn.Bounds.Top,        // Y
                            currentDragColumn.Width,                          // width
                            currentDragColumn.Bounds.Height                   // height
                            );

                        Renderer.PaintMovingColumn(g, currentDragColumn, br);
                    }

                    g.Clip = savedClip;

                    // The small square where both scrollbars meet in the bottom-right corner is
                    // painted only when both bars show.
                    if (vertScrollBar.Visible && horizScrollBar.Visible)
                    {
                        Rectangle bounds = this.ClientRectangle;
                        Rectangle r = new Rectangle(
                        bounds.Width - SCROLLBAR_SIZE - 1,              //x
                        this.ClientRectangle.Bottom - SCROLLBAR_SIZE - 1, //y
                        SCROLLBAR_SIZE,            //witdh 
                        SCROLLBAR_SIZE);           //height   
                        Renderer.PaintScrollBarGap(g, r);
                    }
                }
            }
            {
            // Width and height are reduced by one because GDI+ DrawRectangle draws one pixel past
            // the given width and height, so the border stays inside the client area.
            Rectangle clientRect = this.ClientRectangle;
            clientRect.Width -= 1;
            clientRect.Height -= 1;

            if (ShowBorder)
            {
                Renderer.PaintBorder(g, clientRect);
            }

            PaintResizeColumnIndicator(g);
            PaintResizeRowIndicator(g);
            //measure the text height using the font
            SizeF mySize = g.MeasureString("A", this.Font);
           
            // The line height of the current font is measured again on every paint, so it follows
            // font changes.
            textHeight = (int)mySize.Height;
            // The summary row's Y was set to the data bottom in AdjustScrollBarsHoriz, so it sits
            // below any room taken for the horizontal scrollbar.
            PaintSummaryRow(g);

            // Painted last so the busy indicator lies above all other content.
            PaintBusyWait(g);

            base.OnPaint(e);
            }
            }
            catch (Exception ex)
            {
                // A failed paint leaves the grid blank, so the cause is reported.
                System.Diagnostics.Trace.TraceError("TreeListView.OnPaint: " + ex);
            }
        }

        /// <summary>
        /// Reserves room for the horizontal scrollbar by reducing only renderContext.Data.Height;
        /// the scrollbar's own visibility is not changed here. In proportional mode the vertical
        /// scrollbar width is not subtracted, because proportional widths are already computed from
        /// the width without the scrollbar.
        /// </summary>
        private void AdjustScrollBarsHoriz()
        {
            //
            // when the vertical scrollbar is visible, we need to make sure all the width of the columns will add up to the data bounds - otherwise
            // add the horiz scrollbard

            int scrollBarWidth = (vertScrollBar.Visible && this.ColumnAdjustMode != ColumnAdjustMode.Proportional) ? vertScrollBar.Width : 0;
            // For example, with data width 500, a visible 17-pixel vertical scrollbar, a
            // non-proportional mode and visible columns totalling 490: 490 > 483, so the data
            // height loses the scrollbar height.
            bool visible = this.Columns.GetVisibleColumnsWidth() > (renderContext.Data.Width - scrollBarWidth);
            if (visible)
                renderContext.Data.Height -= horizScrollBar.Height;

            if (this.showSummaryRow)
                renderContext.SummaryRow.Y = renderContext.Data.Bottom;

        }

        private void PaintDemoBox(Graphics graphics)
        {
            Font font = new Font(this.Font.FontFamily, 12, FontStyle.Bold);
            int x = (Width / 2) - 65;
            int y = (Height / 2) - 30;
            int width = 130;int height = 50;
            using (Pen pen = new Pen(Color.Red, 3))
            {
                graphics.FillRectangle(Brushes.White,x,y,width,height);
                graphics.DrawRectangle(pen, x, y, width, height);
                graphics.DrawString("DEMO-Version", font, Brushes.Red, x + 5, y + 15);
            }
        }

        /// <summary>
        /// ImageAnimator calls this on every frame change, and the repaint lets PaintBusyWait draw
        /// the next frame of the animated image.
        /// </summary>
        void OnFrameChanged(object o, EventArgs e)
        {
            this.Invalidate();
        }

        #region BusyWait
        /// <summary>
        /// The getter falls back to the built-in resource image. Setting a new image while the
        /// indicator runs restarts the animation so the animator follows the new image instead of
        /// the old one.
        /// </summary>
        public Image BusyWaitImage
        {
            get
            {
                if (busyWaitImage == null)
                    busyWaitImage = Resources.BusyWait;
                return busyWaitImage;
            }
            set
            {
                if (busyWaitImage != value)
                {
                    if (paintingBusyWait)
                    {
                        StopBusyWait();
                        busyWaitImage = value;
                        StartBusyWait();
                    }
                    else
                    {
                        busyWaitImage = value;
                    }
                }
            }
        }

        public string BusyWaitText
        {
            get { return busyWaitText; }
            set
            {
                if (busyWaitText != value)
                {
                    busyWaitText = value;
                    this.Invalidate();
                }
            }

        }
        /// <summary>
        /// Disabling the control blocks user input while the indicator shows. StopBusyWait undoes
        /// this and restores focus, so the two calls are meant to be paired. StopAnimate can take a
        /// new delegate instance because delegates compare equal by target and method.
        /// </summary>
        public void StartBusyWait()
        {
            paintingBusyWait = true;
            ImageAnimator.Animate(busyWaitImage, new EventHandler(this.OnFrameChanged));
            Enabled = false;

            this.Invalidate();
        }

        public void StopBusyWait()
        {
            paintingBusyWait = false;
            ImageAnimator.StopAnimate(busyWaitImage, new EventHandler(this.OnFrameChanged));
            Enabled = true;
            this.Invalidate();
            this.Focus();
        }

        private void PaintBusyWait(Graphics g)
        {
            if (paintingBusyWait)
                Renderer.PaintBusyWaitIndicator(g);
        }

        #endregion

        #region Painting

        /// <summary>
        /// Existing columns are always cleared when auto-generation is on, even when no binding
        /// manager is set, and OnBoundColumnsGenerated is raised in both cases.
        /// </summary>
        internal void CreateDataBoundColumns()
        {
            if (this.AutoGenerateBoundColumns)
            {
                Columns.Clear();
                if (dataBindingMgr != null)
                {
                    TreeListColumn[] columns = dataBindingMgr.CreateBoundColumns();
                    if (columns != null)
                    {
                        foreach (TreeListColumn column in columns)
                        {
                            this.Columns.Add(column);
                        }
                    }
                }

                OnBoundColumnsGenerated();
            }
        }


        internal void RemoveDataBoundColumns()
        {
            if (this.AutoGenerateBoundColumns)
            {

                Columns.Clear();
            }
        }


        /// <summary>
        /// The last argument tells the renderer whether any grouping columns are set.
        /// </summary>
        private void PaintGroupBox(Graphics g, Rectangle bounds)
        {
            if (ShowGroupBox)
                Renderer.PaintGroupBox(g, bounds, Font, GroupBoxText, (groupingColumns != null));

        }


        /// <summary>
        /// Only the row and its direct parent are checked. Deeper ancestors need no check here,
        /// because PaintRowsRecursive never descends into the children of a row it does not
        /// display.
        /// </summary>
        private bool DisplayRow(TreeListRow row)
        {
            if (!row.Visible)
                return false;

            if (row.ParentRow != null && !row.ParentRow.Visible)
                return false;
            return true;
        }

        /// <summary>
        /// The filter row is painted at DEFAULT_ROW_HEIGHT inside its own strip, with PositionY 0
        /// because it does not scroll. When it is hidden its bounds are emptied, so it has no area.
        /// </summary>
        private void PaintFilterRow(Graphics g)
        {
            // show the place holder, when the user can enter the filter conditions
            if (ShowFilterRow)
            {
                Rectangle newBounds = renderContext.FilterRow;

                g.SetClip(newBounds);

                Rectangle newBoundsFilterRow =
                    new Rectangle(newBounds.X, newBounds.Y, newBounds.Width, DEFAULT_ROW_HEIGHT);

                filterRow.PositionY = 0;
                filterRow.Bounds = newBoundsFilterRow;

                filterRow.Paint(g, Font, textBrush, newBoundsFilterRow, rowHeadersWidth);

                if (ShowRowHeaders)
                {
                    Rectangle rowHeaderBounds = new Rectangle();
                    rowHeaderBounds.X = renderContext.RowHeaders.X;
                    rowHeaderBounds.Width = RowHeadersWidth;
                    rowHeaderBounds.Height = newBoundsFilterRow.Height;
                    rowHeaderBounds.Y = newBoundsFilterRow.Y;

                    // Clearing ResizeBounds means the filter row has no row-height grip, unlike
                    // data rows, which get one further down.
                    filterRow.ResizeBounds = Rectangle.Empty;

                    Renderer.PaintRowHeadersBackground(g, filterRow, rowHeaderBounds);
                    Renderer.PaintRowHeader(g, filterRow, rowHeaderBounds);
                }

                PaintFilterRowLine(g);
            }
            else
            {
                filterRow.Bounds = Rectangle.Empty;
            }

        }

        private void PaintFilterRowLine(Graphics g)
        {
            // A five-pixel strip along the bottom edge of the filter row, starting one pixel to
            // its left.
            Rectangle myBounds = new Rectangle(renderContext.FilterRow.X - 1,
                renderContext.FilterRow.Bottom - 5,
                renderContext.FilterRow.Width - 0, 5);

            renderer.PaintFilterRowLine(g, myBounds);
        }


        /// <summary>
        /// Resets the per-pass state. index numbers every visited row, lastY sums content height
        /// from the data top before the vertical offset is applied, altIndex drives alternate
        /// shading, and firstRowIndex records the first displayed row. visibleRows and rowsHeight
        /// are rebuilt on every paint, and rowsHeight is read by AdjustScrollBars at the end.
        /// </summary>
        private void PaintRows(Graphics graphics)
        {

            //reset the row "selection index"
            index = 0;
            lastY = 0;
            altIndex = 0;
            firstRowIndex = -1;

            visibleRows = new List<TreeListRow>();

            textBrush.Color = ForeColor;
            rowsHeight = 0;
            //if a grouping exists,  use groups and rows
            if (groups.Count > 0 && groupingColumns == null)
            {
                visibleGroups = new List<TreeListGroup>();
                PaintRowsAndGroups(graphics, groups);
            }
            else
            {
                //if no grouping exists, only use rows
                if (rows != null)
                {
                    if (groupingColumns == null)
                    {
                        PaintRowsRecursive(graphics, rows);
                    }
                    else //if grouping columns exists, create groups based out from rows.
                    {

                        // im prinzip muss man zunächst ar alle grouping cols durch,
                        // dann muss man die groups zusammenbauen
                        // danach die rows den groups zuweisen
                        // wenn die group collapsed ist, darf eine group nicht gepainted werden

                        visibleGroups = new List<TreeListGroup>();
                        PaintRowsAndGroups(graphics, groups);
                    }
                }
            }

            AdjustScrollBars();
        }


        /// <summary>
        /// Requires groupingColumns to be non-null. For each row it walks the grouping columns in
        /// order and descends one level per column, adding a group keyed by the row's cell value to
        /// the current collection. The instance returned by Add is the one used, not the one just
        /// created. Only the innermost group receives the row: grouping by folder and then sender,
        /// a row (Inbox, Ann) lands in group Ann at level 1 under group Inbox at level 0.
        /// </summary>
        internal void AssignRowsToGroups()
        {
            foreach (TreeListRow row in Rows)
            {
                TreeListGroupCollection parentCollection = groups;

                for (int i = 0; i < groupingColumns.Count; i++)
                {
                    TreeListColumn column = groupingColumns[i];
                    object value = row.Cells[column.Index].Value;

                    TreeListGroup g = new TreeListGroup(this);
                    g.Value = value;
                    g.Column = column;
                    g = parentCollection.Add(g);
                    g.Level = i;

                    //set the children 
                    parentCollection = g.Children;
                    if (i == groupingColumns.Count - 1)
                    {
                        row.ParentGroup = g;
                        g.Rows.Add(row);
                    }
                }
            }
        }

        public int GroupHeight
        {
            get { return groupHeight; }
            set { groupHeight = value; }
        }

        //paint the groups and their rows
        private void PaintRowsAndGroups(Graphics g, TreeListGroupCollection groups)
        {
            // Every group header advances lastY and rowsHeight by groupHeight even when it is
            // off-screen, so the scroll extent covers all expanded content. The indent grows one
            // SCROLLBAR_SIZE per level: level 0 gets one, level 1 gets two. Left-to-right, X is
            // the data left plus the indent minus the horizontal offset, and the width runs to the
            // data's right edge.
            int maxY = renderContext.Data.Height + renderContext.Data.Y;
            foreach (TreeListGroup group in groups)
            {
                rowsHeight += groupHeight;
                group.Indent = (SCROLLBAR_SIZE * (group.Level + 1));

                Rectangle rectGroup = new Rectangle();
                if (rightToLeft == false)
                {
                    rectGroup.X = renderContext.Data.X + group.Indent - this.horizontalOffset;
                    rectGroup.Width = renderContext.Data.Right - rectGroup.X;

                }
                else
                {

                    rectGroup.X = 0;
                    rectGroup.Width = renderContext.Data.Width - group.Indent - this.horizontalOffset; ;
                }
                rectGroup.Height = groupHeight; //das lässt sich einstellbar hinzufügen
                rectGroup.Y += renderContext.Data.Y + lastY - verticalOffset + 1;

                group.Bounds = rectGroup;

                Rectangle rectExpansionIndicator = new Rectangle();
                rectExpansionIndicator.Width = 16;
                if (rightToLeft == false)
                {
                    // The 16x9 expansion box sits one SCROLLBAR_SIZE left of the group text and is
                    // roughly centred vertically. For example, a group at Y=40 with height 20 puts
                    // the box at Y=45.
                    rectExpansionIndicator.X = rectGroup.X - SCROLLBAR_SIZE;
                }
                else
                {
                    rectExpansionIndicator.X = renderContext.Data.Width - group.Indent;
                }
                rectExpansionIndicator.Height = 9;
                rectExpansionIndicator.Y += rectGroup.Y + rectGroup.Height / 2 - 5;

                group.ExpansionBounds = rectExpansionIndicator;

                // A group is drawn and listed only when it overlaps the data area vertically. Its
                // position is still computed either way.
                if (rectGroup.Y + rectGroup.Height > 0 && rectGroup.Y < maxY)
                {
                    Renderer.PaintGroup(g, group, group.Bounds);
                    Renderer.PaintGroupExpansionIndicator(g, group, rectExpansionIndicator, group.IsExpanded);
                    visibleGroups.Add(group);
                }
                lastY += groupHeight;

                // A group's own rows come before its subgroups, and a collapsed group hides both.
                if (group.Rows != null && group.IsExpanded)
                {
                    PaintRowsRecursive(g, group.Rows);
                }

                if (group.IsExpanded)
                    PaintRowsAndGroups(g, group.Children);
            }
        }

        /// <summary>
        /// Collapsed details still take the height of their expansion bar minus one pixel, and
        /// expanded details take their full height. This same value is used for the running Y, the
        /// scroll height, the visibility test and the row-header height, so all four stay in step.
        /// </summary>
        private int GetRowDetailsHeight(TreeListRow row)
        {
            if (row.RowDetails == null)
                return 0;

            if (!row.RowDetails.IsExpanded)
            {
                return row.DetailsExpansionBounds.Height - 1;
            }

            return row.RowDetails.Height;

        }

        private int GetRowDetailsExpansionHeight(TreeListRow row)
        {
            return row.DetailsExpansionBounds.Height;

        }

        /// <summary>
        /// Every visited row takes the next SelectionIndex, hidden rows included, so indices follow
        /// tree order across groups. Displayed rows are chained through PreviousRow and NextRow
        /// using lastRow, which carries over between calls. The chain is then cut at the first
        /// displayed row: its PreviousRow is cleared, and a NextRow pointing back to it is dropped.
        /// </summary>
        private void PaintRowsRecursive(Graphics g, TreeListRowCollection rows)
        {
            int maxY = renderContext.Data.Height + renderContext.Data.Y;

            foreach (TreeListRow row in rows)
            {
                OnBeforeRowDisplay(row);

                bool show = DisplayRow(row);
                row.SelectionIndex = index;
                index++;
                if (show)
                {
                    if (firstRowIndex == -1)
                        firstRowIndex = row.SelectionIndex;


                    if (lastRow != null)
                    {
                        row.PreviousRow = lastRow;
                        lastRow.NextRow = row;
                    }


                    lastRow = row;
                    row.NextRow = null;
                    //there is cyclic double linked list
                    if (row.SelectionIndex == firstRowIndex)
                    {
                        row.PreviousRow = null;
                    }
                    if (row.NextRow != null)
                        if (row.NextRow.SelectionIndex == firstRowIndex)
                        {
                            row.NextRow = null;
                        }

                    if (show)
                    {
                        rowsHeight += row.Height + GetRowDetailsHeight(row);
                        // altIndex toggles once per displayed row and is reset each paint. The
                        // first displayed row gets 1 (not alternating), the second gets 0
                        // (alternating), and so on.
                        altIndex = ((altIndex + 1) % 2);

                        Color rowForeColor = row.ForeColor.IsEmpty ? ForeColor : row.ForeColor;
                        textBrush.Color = rowForeColor;
                        if (SelectionType == SelectionType.Row)
                        {
                            // In row-selection mode, selected rows and the hot-tracked hovered row
                            // use the selection fore colour instead of the row's own colour.
                            textBrush.Color = (row.IsSelected || (HotTracking && row == HoveredRow)) ? SelectionForeColor : rowForeColor;

                        }

                        Rectangle newBounds = new Rectangle();

                        // Left-to-right, grouped rows start at their group's X and so inherit the
                        // group indent and the horizontal scroll. The width always loses
                        // ScrollbarOffsetX and, when grouped, the group indent. Right-to-left, the
                        // row is shifted right by ScrollbarOffsetX instead.
                        newBounds.X = renderContext.Data.X;
                        if (row.ParentGroup != null)
                            if (!rightToLeft)
                                newBounds.X = row.ParentGroup.Bounds.X;

                        newBounds.Width = renderContext.Data.Width - renderContext.ScrollbarOffsetX;

                        if (rightToLeft)
                            newBounds.X += renderContext.ScrollbarOffsetX;
                        if (row.ParentGroup != null)
                            newBounds.Width -= row.ParentGroup.Indent;

                        newBounds.Height = row.Height;

                        // Screen Y is the data top plus the accumulated content minus the scroll
                        // offset. For example, data Y 60, lastY 200 and offset 150 give 110, while
                        // PositionY keeps the unscrolled 260.
                        newBounds.Y += renderContext.Data.Y + lastY - verticalOffset;

                        row.PositionY = renderContext.Data.Y + lastY;

                        lastY += row.Height + GetRowDetailsHeight(row);

                        bool alternatingRow = altIndex == 0;

                        // The details height is included so a row whose details still reach into
                        // view gets painted. Bounds, VisibleIndex and the row header are set only
                        // for rows that pass this test.
                        if ((newBounds.Y + newBounds.Height + GetRowDetailsHeight(row) > renderContext.Data.Top) && (newBounds.Y < maxY))
                        {
                            row.PaintBackground(g, newBounds, alternatingRow, alternatingRowColorBrush);


                            if (GridLines == GridLines.Both || GridLines == GridLines.Horizontal)
                            {
                                row.PaintGridLines(g, newBounds);
                            }
                            row.Bounds = newBounds;

                            row.Paint(g, Font, textBrush, newBounds, rowHeadersWidth);
                            if (ShowFocusRectangle)
                                row.PaintFocusRectangle(g, newBounds);

                            visibleRows.Add(row);
                            // VisibleIndex is the row's position in this paint's visibleRows list.
                            row.VisibleIndex = visibleRows.Count - 1;

                            // paint the row detail (unterzeile)
                            if (row.RowDetails != null)
                            {
                                OnRowDetailsPaint(row,g);

                            }
                            if (ShowRowHeaders)
                            {


                                Rectangle rowHeaderBounds = new Rectangle();
                                rowHeaderBounds.X = renderContext.RowHeaders.X;
                                rowHeaderBounds.Width = RowHeadersWidth;
                                rowHeaderBounds.Height = newBounds.Height + GetRowDetailsHeight(row);
                                rowHeaderBounds.Y = newBounds.Y;

                                // ResizeBounds is a strip from three pixels above to six pixels
                                // below the header's bottom edge, so the grab zone straddles the
                                // line between rows.
                                Rectangle resizeBounds = Rectangle.FromLTRB(rowHeaderBounds.Left, rowHeaderBounds.Bottom - 3, rowHeaderBounds.Right, rowHeaderBounds.Bottom + 6);
                                row.ResizeBounds = resizeBounds;

                                Renderer.PaintRowHeadersBackground(g, row, rowHeaderBounds);
                                Renderer.PaintRowHeader(g, row, rowHeaderBounds);
                                PaintRowHeaderText(g, row, rowHeaderBounds);
                            }

                            OnAfterRowDisplay(row);
                        }

                    }
                    // Children are visited only for a displayed, expanded row, so the whole
                    // subtree of a hidden or collapsed row is skipped, including its selection
                    // indices.
                    if (row.HasChildren && row.IsExpanded)
                    {
                        PaintRowsRecursive(g, row.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the header text on one line, centred both ways and trimmed at a character when too
        /// long. It uses textBrush, whose colour was last set for this row.
        /// </summary>
        protected virtual void PaintRowHeaderText(Graphics g, TreeListRow row, Rectangle bounds)
        {
            if (!String.IsNullOrEmpty(row.RowHeaderText))
            {
                RectangleF rect2 = RectangleF.FromLTRB(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );
                using (StringFormat format = new StringFormat())
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.Character;
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    g.DrawString(row.RowHeaderText, this.Font, textBrush, rect2, format);
                }
            }
        }

        private void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds)
        {

            System.Drawing.Pen blackPen = new System.Drawing.Pen(Color.FromArgb(203, 199, 183));
            g.DrawLine(blackPen, bounds.X, bounds.Bottom, bounds.Width - 2, bounds.Bottom);
        }

        /// <summary>
        /// Computing the columns here also paints each header, because CalculateColumnBounds paints
        /// as it places them. Dirty is then cleared.
        /// </summary>
        private void PaintColumnHeaders(Graphics g, Rectangle data)
        {
            Renderer.PaintColumnHeaderBackGround(g, renderContext.ColumnHeaders);
            CalculateColumnWidthsProportional();
            CalculateColumnBounds(g);

            renderContext.Dirty = false;
        }
    

        //Liefert die Bounds von dem Cell. Dabei wird sowieso schon die Scrollbar-Size subtrahiert.
        private void CalculateColumnBounds(Graphics g)
        {

            // Left-to-right columns start at the data's left edge and move right. Right-to-left
            // columns start at the data width and move left. With no fixed columns the whole
            // header row shifts by horizontalOffset.
            int xPos = !rightToLeft ? renderContext.Data.X : (renderContext.Data.Width);

            if (FixedColumnCount == 0)
            {
                if (!rightToLeft)
                {
                    xPos -= horizontalOffset;
                }
                else
                {
                    xPos += horizontalOffset;
                }
            }

            //local members
            int startGroupingColumnX = 5; //the offset before starting to paint column headers
            int columnIndex = 0;
            int deltaSum = 0;

            if (groupingColumns != null && this.ShowGroupBox)
            {
                foreach (TreeListColumn column in this.groupingColumns)
                {
                    Rectangle rectColumn = new Rectangle();
                    rectColumn.Width = 100;
                    rectColumn.X = startGroupingColumnX;
                    rectColumn.Y = renderContext.GroupBox.Y + 5;
                    rectColumn.Height = renderContext.ColumnHeaders.Height;
                    column.Bounds = rectColumn;
                    startGroupingColumnX += 105;

                    if (renderContext.ColumnHeadersVisible)
                    {
                        rectColumn = PaintColumnHeader(g, column, rectColumn);
                    }
                }
            }

            // Columns are placed in SortedColumns order, and hidden or grouped ones do not count
            // toward columnIndex. With fixed columns, the first fixedColumnCount are never offset.
            // Later columns are placed only while horizontalOffset is below their running width
            // total, so whole columns drop off instead of sliding. For example, with offset 150
            // and widths 100, 80 and 120 after the fixed ones, the totals are 100 (emptied), 180
            // (placed) and 300 (placed).
            foreach (TreeListColumn childColumn in this.Columns.SortedColumns)
            {
                if (childColumn.Visible && !childColumn.Grouped)
                {
                    if (columnIndex < fixedColumnCount)
                    {
                        //Paint columns that are fixed (e.g. the try-mark)
                        xPos = CalculateBoundsAndPaintColumn(g, xPos, childColumn);

                    }
                    else if (fixedColumnCount > 0)
                    {
                        deltaSum += childColumn.Width;

                        if (horizontalOffset < deltaSum)
                        {
                            //Do not paint all columns after fixed ones (e.g the one behind the try-mark
                            xPos = CalculateBoundsAndPaintColumn(g, xPos, childColumn);
                        }
                        else
                        {
                            //No Bounds and not painted
                            childColumn.Bounds = Rectangle.Empty;
                        }
                    }
                    else
                    {
                        //Paint bounds for a column the normal way, the column doesn't appear naturally located (not a fixed column)
                        xPos = CalculateBoundsAndPaintColumn(g, xPos, childColumn);
                    }

                    columnIndex++;
                }
            }
        }

        /// <summary>
        /// Returns the X for the next column. Left-to-right adds the width after placing, so xPos
        /// 20 with width 80 gives bounds 20..100 and returns 100. Right-to-left subtracts first, so
        /// xPos 500 gives 420..500 and returns 420.
        /// </summary>
        private int CalculateBoundsAndPaintColumn(Graphics g, int xPos, TreeListColumn column)
        {
            Rectangle rectColumn;
            rectColumn = new Rectangle();

            if (rightToLeft)
            {
                xPos -= column.Width;
            }

            //Get position and size of column
            rectColumn.Width = column.Width;
            rectColumn.X = xPos;
            rectColumn.Y = renderContext.ColumnHeaders.Y;
            rectColumn.Height = renderContext.ColumnHeaders.Height;
            column.Bounds = rectColumn;

            //Get position of next column
            if (!rightToLeft)
            {
                xPos += column.Width;
            }

            //Paint column
            if (renderContext.ColumnHeadersVisible)
            {
                PaintColumnHeader(g, column, rectColumn);
            }

            return xPos;
        }

        /// <summary>
        /// The column being dragged is drawn pressed, the drop target gets the move indicator and
        /// the sort column gets its arrow. A filter button takes a 16x16 box 19 pixels in from the
        /// right edge; otherwise FilterBounds is emptied so there is no filter area. The rectangle
        /// is returned unchanged.
        /// </summary>
        private Rectangle PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle rectColumn)
        {
            bool p = (column == currentDragColumn);
            Renderer.PaintColumnHeader(g, column, rectColumn, p);

            if (column == columnMovingTo)
            {
                Renderer.PaintColumnMoveInidcator(g, columnMoveBefore, columnMovingTo);
            }

            if (column == this.SortColumn)
            {
                Renderer.PaintColumnSortIndicator(g, column, rectColumn);
            }

            if (column.HasColumnFilter && column.Filter.HasUI)
            {
                column.FilterBounds = new Rectangle(rectColumn.Right - 19, rectColumn.Top + 3, 16, 16);
                Renderer.PaintColumnFilterIndicator(g, column, rectColumn);
            }
            else
            {
                column.FilterBounds = Rectangle.Empty;
            }

            return rectColumn;
        }

        /// <summary>
        /// Acts only in proportional mode with no fixed columns. Visible non-resizable columns are
        /// first subtracted from the available width. The remainder is compared with the resizable
        /// columns' total, and the difference is split evenly and floored. For example, 600
        /// available with a fixed column of 100 leaves 500; resizable columns of 150 and 250 get a
        /// delta of floor(100/2)=50 and become 200 and 300. Once widths fill the space the delta is
        /// 0, so repeated calls on every paint keep them stable.
        /// </summary>
        internal void CalculateColumnWidthsProportional()
        {
            if (columnAdjustMode == ColumnAdjustMode.Proportional && this.FixedColumnCount == 0)
            {
                //the inifinite measure is only valid, when no frozen columns are used 
                //

                int availableWidth = renderContext.GetWidthWithoutScrollbar();


                int columnsWidth = 0;

                int proportionalColumnCount = 0;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    TreeListColumn column = this.Columns[i];
                    if (column.Visible && column.AllowResize && !column.Grouped)
                    {
                        proportionalColumnCount++;
                        columnsWidth += column.Width;
                    }
                    //extract all columns, that won't be proportional
                    else if (column.Visible && !column.AllowResize)
                    {
                        availableWidth -= column.Width;
                    }
                }


                int delta = 0;
                if (proportionalColumnCount > 0)
                {
                    // Flooring can leave up to one pixel per proportional column unfilled. A
                    // negative difference shrinks every column.
                    delta = (int)System.Math.Floor(((double)(availableWidth - columnsWidth) / proportionalColumnCount));
                }

                foreach (TreeListColumn column in this.Columns)
                {
                    if (column.Visible && column.AllowResize && !column.Grouped)
                    {
                        column.SetWidth(column.Width + delta);
                    }
                }
            }
        }
        #endregion


        protected virtual void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            //we need to pass the clipBounds because some cell might have a different background color

            {
                // The whole grid area is filled with backColor at the alpha in alphaBackColor.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alphaBackColor, backColor)))
                {
                    Rectangle bounds = gridBounds;
                    graphics.FillRectangle(brush, bounds);

                }
            }
        }

        internal void ComputeLayout()
        {
            bool rightAligned = (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes);

            // A copy of the current context is built and assigned only at the end, so the other
            // methods see either the old layout or the complete new one.
            RenderContext newContext = new RenderContext(renderContext);

            /*
             * 1.) eine outside Area wird subtrahiert (z.B. wegen dem Border oder etwas peripherem)
             * 2.) innerhalb der Outside Area muss es die Data Area geben
             * 3.) innerhalb der Inside Area liegen alle weiteren Teilbereiche
             *    - der Status bereich
             *   - row/column Header
             *   - summary row
             *   - filter row
             */

            //Outside Area, Bezugsgröße.
            newContext.Inside = this.ClientRectangle;
            // The inner area is the client area inset by a one-pixel border and clamped at zero,
            // so a tiny control yields empty rather than negative rectangles.
            Rectangle insideBounds = newContext.Inside;
            int border = 1;
            insideBounds.Inflate(-border, -border);

            if (insideBounds.Height < 0)
                insideBounds.Height = 0;
            if (insideBounds.Width < 0)
                insideBounds.Width = 0;
            
            Rectangle clientBounds = insideBounds;

            //first the groupbox
            //

            if (ShowGroupBox)
            {
                Rectangle newBounds = clientBounds;
                newBounds.Height =  GroupBoxHeight; // GroupBox ist flexibel

                clientBounds.Y += newBounds.Height;
                clientBounds.Height -= newBounds.Height;
                newContext.GroupBox = newBounds;
            }
            else
            {
                newContext.GroupBox = Rectangle.Empty;
            }





            if (renderContext.ColumnHeadersVisible)
            {
                //Column Header Height
                Rectangle newBounds = clientBounds;
                // The header height is capped at what is left, so a short control never gets a
                // header taller than its space.
                newBounds.Height = Math.Min(columnHeadersHeight, newBounds.Height);

                clientBounds.Y += newBounds.Height;
                clientBounds.Height -= newBounds.Height;
                newContext.ColumnHeaders = newBounds;
            }
            else
            {
                newContext.ColumnHeaders = Rectangle.Empty;
            }


            if (ShowFilterRow)
            {
                // The filter row starts at x=0 and extends one pixel past the client bounds'
                // width, directly below the column headers.
                newContext.FilterRow = new Rectangle(0, newContext.ColumnHeaders.Bottom, clientBounds.Width + 1, DEFAULT_FILTERROW_HEIGHT);

                // The data area moves down by the filter height minus one, so its top overlaps
                // the filter row's last pixel line.
                clientBounds.Y += newContext.FilterRow.Height - 1;
                clientBounds.Height -= newContext.FilterRow.Height;
            }
            else
            {
                newContext.FilterRow = Rectangle.Empty;
            }



            if (renderContext.RowHeadersVisible)
            {
                Rectangle newBounds = clientBounds;
                // Left-to-right row headers take the left side and push the data right.
                // Right-to-left they sit at the right edge and the data keeps its X.
                newBounds.Width = Math.Min(rowHeadersWidth, newBounds.Width);

                if (!rightAligned)
                {
                    clientBounds.X += newBounds.Width;
                }
                else
                {
                    newBounds.X = clientBounds.Right - newBounds.Width;
                }
                clientBounds.Width -= newBounds.Width;
                newContext.RowHeaders = newBounds;

                if (renderContext.ColumnHeadersVisible)
                {
                    // The corner cell is cut from the header strip on the row-header side.
                    // Left-to-right, with row headers 40 wide and headers at x=1 width 500, the
                    // corner is 1..41 and the headers become 41..501.
                    Rectangle rowColumn = newContext.ColumnHeaders;
                    Rectangle cornerHeader = rowColumn;
                    cornerHeader.Width = Math.Min(rowHeadersWidth, cornerHeader.Width);
                    rowColumn.Width -= cornerHeader.Width;

                    if (!rightAligned)
                    {
                        rowColumn.X += cornerHeader.Width;
                    }
                    else
                    {
                        cornerHeader.X = newBounds.X;
                    }

                    newContext.ColumnHeaders = rowColumn;
                    newContext.RowColumnHeader = cornerHeader;
                }
                else
                {
                    newContext.RowColumnHeader = Rectangle.Empty;
                }
            }
            else
            {
                newContext.RowHeaders = Rectangle.Empty;
                newContext.RowColumnHeader = Rectangle.Empty;
            }


            // Only the summary row's size is set here. Its Y is set to the data bottom in
            // AdjustScrollBarsHoriz, and the data area loses its height.
            if (showSummaryRow)
            {
                newContext.SummaryRow.Width = this.ClientRectangle.Width;
                newContext.SummaryRow.Height = summaryRowHeight;
                clientBounds.Height -= (summaryRowHeight);
            }


            newContext.Data = clientBounds;
            newContext.Inside = insideBounds;


            renderContext = newContext;
        }
    }
}
