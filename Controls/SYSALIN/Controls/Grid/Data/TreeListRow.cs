/*
 * Models one row of the tree-list grid: its cells, its place in the tree (parent row or group,
 * lazily created children, previous and next links, indent) and its layout and display state.
 * Paint walks the view's sorted columns and paints the cell of each visible, ungrouped column. It
 * places the first painted cell at its group's offset and draws the expansion indicator in the
 * tree column. PaintBackground, PaintGridLines and PaintFocusRectangle draw the row's fill, bottom
 * line and focus frame, partly through the view's Renderer. Most state changes only store values;
 * IsExpanded and IsHeaderHovered also ask the view to repaint.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Properties;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListRow : TreeListElement, IDataElement, IHeaderElement
    {

        private Rectangle resizeBounds = Rectangle.Empty;
        private TreeListRowDetails rowDetails;
        private Color backColor;
        internal bool inserted;

        private string rowHeaderText;
        /// <summary>
        /// Counter rather than a flag: each true assignment to IsHeaderSelected adds one and each
        /// false subtracts one, and the header reads as selected while the count is above zero; for
        /// example true, true, false leaves 1, so it is still selected.
        /// </summary>
        private int isHeaderSelected;
        private TreeListGroup parentGroup;

        private bool childrenLazy;
        private Rectangle detailsExpansionBounds = Rectangle.Empty;

        /// <summary>
        /// Defaults to 22, but the constructor's TreeListView assignment replaces it with the
        /// view's RowHeight; only when the constructor receives null does the argument equal the
        /// current field, so 22 stays.
        /// </summary>
        protected int height = 22;
        private TreeListRow parentRow;
        private object tag;
        private TreeListRow previousRow;
        private TreeListRow nextRow;
        /// <summary>
        /// Left null until Children is first read; HasChildren and HasVisibleChildren test for null
        /// so they never allocate it.
        /// </summary>
        private TreeListRowCollection children = null;
        private TreeListCellCollection cells;
        private TreeListView treeListView;
        private bool isExpanded = false;
        private bool isHeaderHovered;
        /// <summary>
        /// Starts at -1 from the constructor and changes only through the public setter; nothing in
        /// this class computes it.
        /// </summary>
        private int visibleIndex;
        private int? boundIndex;
        private int indent;
        private bool visible = true;
        private Color foreColor = Color.Empty;

        public TreeListRow(TreeListView treeListView)
        {
            // Assigned through the property before anything else so the setter copies the view's
            // RowHeight into height; a null view skips that step.
            this.TreeListView = treeListView;
            this.cells = new TreeListCellCollection(this);
            this.children = null;
            this.parentRow = null;
            this.indent = 0;
            this.visibleIndex = -1;
            // expansionBounds and selectionIndex are not declared here, so they come from the
            // TreeListElement base; the remaining assignments restate the field defaults.
            expansionBounds = System.Drawing.Rectangle.Empty;
            selectionIndex = 0;
            previousRow = null;
            resizeBounds = Rectangle.Empty;
            nextRow = null;
            tag = null;
            backColor = Color.Empty;
            childrenLazy = false;
        }

        public Color BackColor
        {
            get
            {
                 return this.backColor;
            }
            set
            {
                this.backColor = value;
            }
        }

        public bool HasChildren
        {
            get
            {
                // Checks the field directly instead of Children, so asking never creates an empty
                // collection; a collection that exists but is empty still counts as no children.
                if ((children == null || children.Count == 0))
                {
                    return false;
                }
                return true;
            }
        }

        public bool HasVisibleChildren
        {
            get
            {
                if (children == null || children.Count == 0)
                {
                    return false;
                }
                // Stops at the first visible child; a row whose children are all hidden reports
                // false even though HasChildren is true.
                foreach (TreeListRow row in children)
                {
                    if (row.Visible)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string RowHeaderText
        {
            get
            {
                return this.rowHeaderText;
            }
            set
            {
                this.rowHeaderText = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsHeaderSelected
        {
            get
            {
                return this.isHeaderSelected > 0;
            }
            set
            {
                // The counter moves down as well as up: two false assignments on a fresh row leave
                // -2, and it then takes three true assignments before the header reads as
                // selected.
                if(value)
                    this.isHeaderSelected++;
                else
                    this.isHeaderSelected--;

            }
        }

        public TreeListGroup ParentGroup
        {
            get
            {
                return this.parentGroup;
            }
            internal set
            {
                this.parentGroup = value;
            }
        }

        /// <summary>
        /// Lets Paint draw an expansion indicator for a row that has no children yet; IsExpanded
        /// still ignores changes until at least one child exists.
        /// </summary>
        public bool ChildrenLazy
        {
            get
            {
                return this.childrenLazy;
            }
            set
            {
                this.childrenLazy = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Rectangle ResizeBounds
        {
            get { return resizeBounds; }
            internal set { resizeBounds = value; }
        }

        public TreeListRowDetails RowDetails
        {
            get
            {
                return rowDetails;
            }
            set
            {
                rowDetails = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Rectangle DetailsExpansionBounds
        {
            get { return detailsExpansionBounds; }
            internal set { detailsExpansionBounds = value; }
        }
   
        public int Height
        {
            get { return height; }
            set
            {
                // Ignores zero and negative values as well as repeats, so setting 0 or -5 keeps
                // the previous height; the TreeListView setter writes the field directly and
                // bypasses this check.
                if (height != value && value > 0)
                {
                    height = value;
                }
            }
        }

        public TreeListRow Copy()
        {
            // Copies only visibility and a Copy of each cell into a new row on the same view;
            // children, tag, colors, indent, links and any custom Height are not carried over, so
            // the copy takes the view's RowHeight.
            TreeListRow newRow = new TreeListRow(treeListView);
            newRow.Visible = visible;
            foreach (TreeListCell cell in Cells)
            {
                newRow.Cells.Add(cell.Copy());
            }
            return newRow;
        }

        public TreeListRow ParentRow
        {
            get
            {
                return this.parentRow;
            }
            internal set
            {
                this.parentRow = value;
            }
        }

        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        public TreeListRow PreviousRow
        {
            get
            {
                return this.previousRow;
            }
            internal set
            {
                this.previousRow = value;
            }
        }

        public TreeListRow NextRow
        {
            get
            {
                return this.nextRow;
            }
            internal set
            {
                this.nextRow = value;
            }
        }

        public TreeListRowCollection Children
        {
            get
            {
                // Creates the collection on first read, owned by this row and bound to the current
                // view, so reading Children never returns null.
                if (this.children == null)
                {
                    this.children = new TreeListRowCollection(this, this.TreeListView);
                }
                return this.children;
            }
            set
            {
                // Accepts null, which makes the next read create a fresh empty collection.
                this.children = value;
            }
        }

        /// <summary>
        /// Gets the cells of this row.
        /// </summary>
        public TreeListCellCollection Cells
        {
            get
            {
                return this.cells;
            }
            set
            {
                this.cells = value;
            }
        }


        /// <summary>
        /// Gets or sets the TreeListView control that this row is associated with.
        /// </summary>
        public override TreeListView TreeListView
        {
            get
            {
                return this.treeListView;
            }
            set
            {
                // Only a different view triggers the update, and it overwrites height with that
                // view's RowHeight, discarding any custom Height set earlier.
                if ((this.treeListView != value))
                {
                    this.treeListView = value;
                    this.height = this.treeListView.RowHeight;
                }
            }
        }

        /// <summary>
        /// Determines the row's expanded/collapsed (tree) state
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                // Rows without children ignore the change, including ChildrenLazy rows whose
                // children are not loaded yet, so children must be added before such a row can be
                // expanded.
                if (!HasChildren) return;
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    // Invalidate only schedules a repaint, so the expansion change shows on the
                    // control's next paint.
                    TreeListView.Invalidate(); 
                }
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsHeaderHovered
        {
            get
            {
                return this.isHeaderHovered;
            }
            internal set
            {
                if (this.isHeaderHovered != value)
                {
                    this.isHeaderHovered = value;
                    // Refresh, unlike the Invalidate used by IsExpanded, redraws the control at
                    // once on every hover change.
                    this.TreeListView.Refresh();
                }
            }
        }

        public int VisibleIndex
        {
            get
            {
                return this.visibleIndex;
            }
            set
            {
                this.visibleIndex = value;
            }
        }

        public int? BoundIndex
        {
            get
            {
                return this.boundIndex;
            }
            set
            {
                this.boundIndex = value;
            }
        }

        public int Indent
        {
            get
            {
                return this.indent;
            }
            internal set
            {
                this.indent = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this row is visible or hidden.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            // Only stores the flag; unlike IsExpanded, no repaint is requested here.
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                }
            }
        }

        /// <summary>
        /// Paints the background of this row.
        /// </summary>
        /// <param name="g">The Graphics surface.</param>
        /// <param name="bounds">The Bounds of this row.</param>
        /// <param name="alternate">True if this row is alternate.</param>
        /// <param name="alternatingColorBrush">The alternating color brush to paint</param>
        public virtual void PaintBackground(Graphics g, Rectangle bounds, bool alternate,Brush alternatingColorBrush)
        {
            // Skips all drawing when the row lies wholly outside the clip region. A row BackColor
            // wins over the alternating brush, and the passed brush is used only when the view's
            // AlternatingRowColor is set.
            if (!g.IsVisible(bounds))
            {
                return;
            }
            if(this.BackColor != Color.Empty)
            {
                using (SolidBrush backgroundBrush =new SolidBrush(this.BackColor))
                {
                    // The fill starts one pixel below the top because PaintGridLines draws at
                    // bounds.Bottom, which for rows stacked edge to edge is the next row's top;
                    // for bounds Y=44 and Height=22 the fill covers 45 through 65.
                    Rectangle myBounds = Rectangle.FromLTRB(bounds.Left,bounds.Top + 1,bounds.Right, bounds.Bottom);
                    g.FillRectangle(backgroundBrush, myBounds);
                }
            }
            else if (alternate && this.TreeListView.AlternatingRowColor != Color.Empty)
            {
                Rectangle myBounds = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
                g.FillRectangle(alternatingColorBrush, myBounds);
            }

            // The row-level highlight applies only in row selection mode; a hot-tracked hovered
            // row gets the hover color instead of the selection color, even when it is selected.
            if (this.TreeListView.SelectionType == SelectionType.Row)
            {
                if (this.TreeListView.HotTracking && this.TreeListView.HoveredRow == this)
                {
                    Rectangle myBounds = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
                    this.TreeListView.Renderer.PaintHoveredRow(g, this, myBounds, this.TreeListView.HoverBackColor);
                }
                else if (this.IsSelected && this.TreeListView.ShowSelection)
                {
                    Rectangle myBounds = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
                    this.TreeListView.Renderer.PaintSelectedElement(g, this, myBounds, this.TreeListView.SelectionBackColor);
                }
            }
        }

        /// <summary>
        /// Draws the focus interface without paint the background.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        /// <param name="bounds">The bounds of the focus rectangle.</param>
        public virtual void PaintFocusRectangle(Graphics g, Rectangle bounds)
        {
            // Only the view's ActiveElement draws a focus frame, so at most one element shows it
            // at a time.
            if (this.TreeListView.ActiveElement == this)
            {
                this.TreeListView.Renderer.PaintFocusRectangle(g, bounds);
            }
        }

        /// <summary>
        /// Draw the row grid lines.
        /// </summary>
        /// <param name="g">The Graphics surface.</param>
        /// <param name="bounds">The Bounds of this row.</param>
        public virtual void PaintGridLines(Graphics g, Rectangle bounds)
        {
            using (Pen horizontalPen = new Pen(this.TreeListView.GridLineColorHorizontal, 1f))
            {
                // One-pixel line along the bottom edge across the full row width; vertical lines
                // are drawn per cell inside Paint.
                g.DrawLine(horizontalPen, bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
            }
        }

        /// <summary>
        /// Paints this row.
        /// </summary>
        /// <param name="g">The Graphics surface.</param>
        /// <param name="font">The font.</param>
        /// <param name="textbrush">The text brush.</param>
        /// <param name="bounds">The Bounds of this row.</param>
        /// <param name="rowHeaderWidth ">The the Row header width.</param>
        public virtual void Paint(Graphics g, Font font, SolidBrush textbrush, Rectangle bounds,int rowHeaderWidth)
        {

            // Rows outside the clip region return before bounds is stored, so the inherited bounds
            // field keeps the last painted position.
            if (!g.IsVisible(bounds))
            {
                return;
            }

            bool treeMode = this.TreeListView.TreeMode;
            bool rightToLeft = this.TreeListView.RightToLeft == RightToLeft.Yes;
            this.bounds = bounds;
            // Counts only visible, ungrouped columns, including those whose cell is null, so the
            // first such column gets the group offset even when hidden columns come earlier in the
            // sorted order.
            int travelingColumn = 0;
            int parentIndent = 0;

            if (ParentGroup != null)
            {
                parentIndent = ParentGroup.Bounds.X;
            }

            // Columns are walked in SortedColumns order but cells are fetched by column.Index, so
            // a cell's position in Cells matches its column's Index rather than its display
            // position.
            foreach (TreeListColumn column in this.TreeListView.Columns.SortedColumns)
            {

                TreeListCell cell = this.Cells[column.Index];

                if (column.Visible && !column.Grouped)
                {
                    // In left-to-right layout, painting stops at the first column that starts past
                    // the row width plus the row header; with width 500 and header 40, a column at
                    // X=560 ends the method and every later column is skipped with it.
                    if(column.Bounds.X > bounds.Width + rowHeaderWidth && !rightToLeft)
                    {
                        return;
                    }

                    if (null != cell)
                    {
                        //logic for negative indent.
                        int colLocation = column.Bounds.X;
                        // Only the first painted column moves to the group's left edge; in
                        // right-to-left layout cellBounds.X below still uses the column's own X.
                        if (travelingColumn == 0 )
                        {
                            if (ParentGroup == null)
                            {
                                if (parentIndent != 0)
                                {
                                    colLocation = parentIndent;
                                }
                            }
                            else
                            {
                                colLocation = parentIndent;
                            }
                        }
                        int paintIndent = 0;
                        int expansionBounds = 0;


                       Rectangle cellBounds = new Rectangle();
                        cellBounds.Height = bounds.Height;
                        cellBounds.X = !rightToLeft? colLocation : column.Bounds.X;
                        cellBounds.Y = bounds.Y;
                        cellBounds.Width = column.Bounds.Width;

                        // The first cell is narrowed by the group's Indent; for a column at X=0
                        // and width 150, in a group with Bounds.X=20 and Indent=20, the cell
                        // paints at X=20 with width 130.
                        if (travelingColumn == 0 && ParentGroup != null)
                        {
                            cellBounds.Width -= ParentGroup.Indent;
                        }
                        
                        if (this.TreeListView.GridLines ==  GridLines.Both ||
                            this.TreeListView.GridLines ==  GridLines.Vertical)
                        {
                            cell.PaintGridLines(g, cellBounds);
                        }
                        cell.PaintBackground(g, cellBounds);

                        // In the tree column, the local expansionBounds (16) and the row's Indent
                        // are passed to the cell as extra offsets; the local int shadows the
                        // inherited expansionBounds rectangle, which is reached through this.
                        if (treeMode && column == this.treeListView.TreeColumn)
                        {
                            expansionBounds = 16;
                            paintIndent = this.Indent;

                            if (this.HasChildren || this.ChildrenLazy)
                            {
                                // paint expansion indicator
                                this.expansionBounds = new Rectangle();
                                this.expansionBounds.Height = 9;
                                this.expansionBounds.Width = 16;
                                // The indicator is a 16 by 9 box centred vertically: for Y=44 and
                                // Height=22 it starts at Y=50 and spans to 58. Its X comes from
                                // column.Bounds, not cellBounds, so the group offset is not
                                // applied; left-to-right with X=0 and Indent=20 gives X=26.
                                this.expansionBounds.Y = bounds.Y + bounds.Height / 2 - 5;
                                this.expansionBounds.X = !rightToLeft? column.Bounds.X + this.Indent + 6 :column.Bounds.Right - this.Indent - 6 - this.expansionBounds.Width;

                                // The rectangle stays stored on the row after painting;
                                // ChildrenLazy rows that have no children pass false for
                                // hasChildren.
                                this.TreeListView.Renderer.PaintExpansionIndicator(g, this.expansionBounds, column.Bounds, this.IsExpanded, this.HasChildren);
                            }

                        }
                        // Cell ForeColor beats row ForeColor, but only for rows that are neither
                        // selected nor hovered, so for those states the brush keeps the color the
                        // caller set.
                        if (!this.IsSelected && !this.IsHovered)
                        {
                            if (!cell.ForeColor.IsEmpty)
                            {
                                textbrush.Color = cell.ForeColor;
                            }
                            else if (!this.ForeColor.IsEmpty)
                            {
                                textbrush.Color = this.ForeColor;
                            }
                        }
                        // In cell selection mode, a selected cell always gets SelectionForeColor,
                        // overriding the colors chosen above.
                        if (this.TreeListView.SelectionType == SelectionType.Cell &&
                            cell.IsSelected)
                        {
                            
                            textbrush.Color = this.TreeListView.SelectionForeColor;
                        }
                        cell.Paint(g, font, textbrush, cellBounds, paintIndent, expansionBounds);
                     
                        // The shared brush is reset after each cell so one cell's ForeColor does
                        // not carry into the next; selected or hovered rows skip the reset.
                        if (!this.IsSelected && !this.IsHovered)
                        {
                            textbrush.Color = this.ForeColor.IsEmpty ? this.TreeListView.ForeColor : this.ForeColor;
                        }
                    }
                    travelingColumn++;
                }
            }
        }

        public Color ForeColor
        {
            get
            {
                return foreColor;

            }
            set
            {
                this.foreColor = value;
            }
        }

        private void PaintTreeLines(Graphics g, Rectangle rectExpansion)
        {
            Pen penDot = new Pen(SystemColors.GrayText);
            penDot.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            int midX = rectExpansion.X + rectExpansion.Width / 2;
            g.DrawLine(penDot, midX, rectExpansion.Y + 1, midX, rectExpansion.Y + rectExpansion.Height - 1);
        }

        private void PaintExpansionIndicator(Graphics g, Rectangle rectExpansion, Rectangle columnBounds, bool IsExpanded, bool hasChildren)
        {

            int xIndicator = rectExpansion.X + 6;
            int iyIndicator = rectExpansion.Y + 1;

            Image image = isExpanded ? Resources.Expanded : Resources.Collapsed;
            
            if (columnBounds.Right > rectExpansion.Right)
            {
                g.DrawImageUnscaled(image, xIndicator, iyIndicator);
            }
            else
            {
                Rectangle rectSource = Rectangle.FromLTRB(xIndicator, iyIndicator, columnBounds.Right - 2, image.Height + iyIndicator);
                
                g.DrawImageUnscaledAndClipped(image, rectSource);
            }
        }

        /// <summary>
        /// Gets the cell for the specified column.
        /// </summary>
        public TreeListCell GetCell(TreeListColumn column)
        {
            // Resolves through column.Index, so it follows the column's data position rather than
            // its display order.
            return this.GetCell(column.Index);
        }

        public override string ToString()
        {
            // Uses only the first cell's Value; a row with no cells gives an empty string, and
            // Convert.ToString also turns a null value into an empty string.
            string strReturn = "";
            if (this.Cells.Count >0)
            {
                strReturn += Convert.ToString(this.Cells[0].Value);
                
            }
            return strReturn;
        }

        /// <summary>
        /// Gets the cell at the specified zero-based index.
        /// </summary>
        public TreeListCell GetCell(int index)
        {
            // Only the upper bound is checked here; an index equal to or above Cells.Count throws
            // ArgumentException.
            if (this.Cells.Count <= index)
            {
                throw new System.ArgumentException("No cell defined for that column");
            }
            return this.Cells[index];
        }

        public TreeListCell GetCellbyVisibleIndex(int visibleIndex)
        {
            // Returns null instead of throwing when the view has no columns.
            if (this.TreeListView.Columns == null || this.TreeListView.Columns.Count == 0)
            {
                return null;
            }
            // Maps a display position to a data cell: if SortedColumns holds the columns with
            // Index 2 then 0, visibleIndex 0 returns cell 2. Hidden columns may occupy positions
            // here, since Paint still filters SortedColumns by Visible.
            return GetCell(this.TreeListView.Columns.SortedColumns[visibleIndex].Index);
        }

        public TreeListRow GetRow()
        {
            return this;
        }
    }
}
