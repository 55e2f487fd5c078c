/*
 * Defines a grid column that holds header appearance, cell alignment, width limits, sort order,
 * visibility, grouping, editor types and an optional filter, and serves as a designer component
 * through a site. Most appearance setters store a value only when it changes and then, if the
 * column is attached to a view, invalidate that view so the next paint shows it. Setting Bounds
 * derives the resize hit zones, and Paint, PaintImage and CreateStringFormat together lay out the
 * header text and image for left-to-right and right-to-left reading. Cell creation methods are
 * virtual, so subclasses choose the cell type for both data rows and the filter row.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Editor;
using System.ComponentModel.Design;
using System.Drawing.Design;
using SYSALIN.Controls.Grid.Filter;
using System.Collections.Generic;

namespace SYSALIN.Controls.Grid.Data
{
    /// <summary>
    /// Represents a column in the <see cref="TreeListView"/> control.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false), DefaultProperty("Text")]
    public class TreeListColumn : TreeListElement, IComponent, IHeaderElement
    {
        #region Fields

        /// <summary>
        /// Null means the column has no filter, which is exactly what HasColumnFilter reports.
        /// </summary>
        private ColumnFilter filter;
        private string formatString;
        private bool showCellSelection;
        private string name;
        private Image columnImage;
        private string dataPropertyName;
        private bool wordWrap;
        private string text;
        /// <summary>
        /// A counter rather than a flag: each true assignment to IsHeaderSelected adds one, each
        /// false subtracts one, and the header reads as selected while the count is above zero.
        /// </summary>
        private int isHeaderSelected = 0;
        private string textNonDisplay;
        private StringAlignment alignHeaderHorizontal;
        private StringAlignment alignHeaderVertical;
        private bool allowResize;
        private bool allowEdit;
        private StringAlignment alignCellHorizontal;
        private StringAlignment alignCellVertical;
        private int index;
        private int visibleIndex;

        private TreeListView treeListView;
        private int minWidth;
        private int width;
        private SortOrder sortDirection;
        /// <summary>
        /// Holds an editor type, not an editor instance; Editor and FilterRowEditor are stored and
        /// returned as given.
        /// </summary>
        private Type editor;
        private Type filterRowEditor;
        private bool visible;
        private bool grouped;
        private StringFormatFlags headerFormatFlags;

        private bool isHovered;

        /// <summary>
        /// Hit zones for dragging the column edges, recomputed every time Bounds is set;
        /// resizeBounds covers the trailing edge and resizeBounds2 the leading edge.
        /// </summary>
        private Rectangle resizeBounds;
        private Rectangle resizeBounds2;
        private Rectangle filterBounds;

        /// <summary>
        /// When a designer container assigns a site, its name takes precedence in Name, and Dispose
        /// removes the column from that container.
        /// </summary>
        private ISite site;

        #endregion 

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumn"/> class.
        /// </summary>
        [DebuggerNonUserCode]
        public TreeListColumn()
        {
            // The defaults give a visible, ungrouped, unsorted, resizable column 100 pixels wide
            // that uses the text editor for both cells and the filter row; minWidth stays 0, which
            // the width rules read as no minimum.
            formatString = "";
            allowResize = true;
            alignCellVertical = StringAlignment.Center;
            alignHeaderVertical = StringAlignment.Center;
            headerFormatFlags = StringFormatFlags.NoWrap;
            this.visible = true;
            this.grouped = false;
            this.width = 100;

            this.isHovered = false;

            // Assigns the inherited field directly, because the Bounds setter reads TreeListView,
            // which is still null at this point.
            this.bounds = Rectangle.Empty;
            this.resizeBounds = Rectangle.Empty;
            this.filterBounds = Rectangle.Empty;

            this.sortDirection = SortOrder.None;
            this.allowResize = true;

            filter = null;

            this.editor = typeof(TreeListTextEditor);
            this.filterRowEditor = typeof(TreeListTextEditor);
            showCellSelection = true;
        }

        #endregion

        #region PROPERTIES PUBLIC

        /// <summary>
        /// Gets or sets the filter associated with this column.
        /// </summary>
        public ColumnFilter Filter
        {
            [DebuggerNonUserCode]
            get
            {
                return filter;
            }
            [DebuggerNonUserCode]
            set
            {
                filter = value;
            }
        }

        /// <summary>
        /// Gets or sets format string of the cell.
        /// </summary>
        public string FormatString
        {
            [DebuggerNonUserCode]
            get
            {
                return formatString;
            }
            [DebuggerNonUserCode]
            set
            {
                formatString = value;
            }
        }

        /// <summary>
        /// Gets or sets if cell would be highlited when selected
        /// </summary>
        public bool ShowCellSelection
        {
            [DebuggerNonUserCode]
            get
            {
                return showCellSelection;
            }
            [DebuggerNonUserCode]
            set
            {
                showCellSelection = value;
            }
        }

        /// <summary>
        /// The name of the TreeListColumn instance of the TreeListView
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                // A non-empty site name overrides the stored name and is written back into the
                // field, so the last site name is kept after the site goes away.
                if (Site != null && !string.IsNullOrEmpty(Site.Name))
                {
                    name = Site.Name;
                }
                // Returns null when no name was ever assigned and no site supplied one.
                return name;
            }
            [DebuggerNonUserCode]
            set
            {
                // can not use Site here for design time. "Site" Does not work with cloning the component 
                if (string.IsNullOrEmpty(value))
                {
                    // An assigned null is stored as an empty string.
                    name = string.Empty;
                }
                else
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// An image representing the column. This image will be displayed in the
        /// column header.
        /// </summary>
        public Image ColumnImage
        {
            [DebuggerNonUserCode]
            get
            {
                return columnImage;
            }
            [DebuggerNonUserCode]
            set
            {
                // Like the other appearance setters, only a real change is stored, and the view is
                // invalidated only if the column is attached; a detached column keeps the value
                // for its next paint.
                if (columnImage != value)
                {
                    columnImage = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The property name in the databound object that corresponds to
        /// this column.
        /// </summary>
        public string DataPropertyName
        {
            [DebuggerNonUserCode]
            get
            {
                return dataPropertyName;
            }
            [DebuggerNonUserCode]
            set
            {
                dataPropertyName = value;
            }
        }

        /// <summary>
        /// Indicates whether this column has a <see cref="ColumnFilter"/>.
        /// </summary>
        public bool HasColumnFilter
        {
            [DebuggerNonUserCode]
            get
            {
                return (filter != null);
            }
        }

        /// <summary>
        /// Gets or sets whether text should be wrapped to more then one
        /// line if there's not enough space to display the cell on
        /// one line.
        /// </summary>
        public bool WordWrap
        {
            [DebuggerNonUserCode]
            get
            {
                return wordWrap;
            }
            [DebuggerNonUserCode]
            set
            {
                if (wordWrap != value)
                {
                    wordWrap = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the data type of the logical column. This does not
        /// have to be the same datatype that are actually in the logical
        /// column. Instead it is the datatype that the logical column
        /// tries to convert the values to.
        /// </summary>
        [Browsable(false)]
        public virtual Type DataType
        {
            [DebuggerNonUserCode]
            get
            {
                // The base column converts values to string; TreeListImageColumn overrides this to
                // return Image.
                return typeof(string);
            }
        }

        /// <summary>
        /// Gets or sets the text associated with this column heading.
        /// </summary>
        public string Text
        {
            [DebuggerNonUserCode]
            get
            {
                return text;
            }
            [DebuggerNonUserCode]
            set
            {
                if (text != value)
                {
                    text = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether header of the this column would be selected or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsHeaderSelected
        {
            [DebuggerNonUserCode]
            get { return isHeaderSelected > 0; }
            [DebuggerNonUserCode]
            set
            {
                // Setting true twice and false once leaves the count at 1, so the header still
                // reads as selected; each true needs a matching false to clear it.
                if (value) isHeaderSelected++;
                else isHeaderSelected--;
            }
        }

        /// <summary>
        /// Gets or sets a text that would be displayed on header part of the column
        /// while dragging.
        /// </summary>
        public string TextNonDisplay
        {
            // Stored and returned only; nothing in this class reads or draws it.
            [DebuggerNonUserCode]
            get { return textNonDisplay; }
            [DebuggerNonUserCode]
            set { textNonDisplay = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the column heading.
        /// </summary>
        public StringAlignment AlignHeaderHorizontal
        {
            [DebuggerNonUserCode]
            get
            {
                return alignHeaderHorizontal;
            }
            [DebuggerNonUserCode]
            set
            {
                if (alignHeaderHorizontal != value)
                {
                    alignHeaderHorizontal = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the column heading.
        /// </summary>
        public StringAlignment AlignHeaderVertical
        {
            [DebuggerNonUserCode]
            get
            {
                return alignHeaderVertical;
            }
            [DebuggerNonUserCode]
            set
            {
                if (alignHeaderVertical != value)
                {
                    alignHeaderVertical = value;

                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Fetch is resizing of the column is allowed, Or sets it.
        /// </summary>
        public bool AllowResize
        {
            [DebuggerNonUserCode]
            get
            {
                return allowResize;
            }
            [DebuggerNonUserCode]
            set
            {
                if (allowResize != value)
                {
                    allowResize = value;
                }
            }
        }

        /// <summary>
        /// Fetch is editing is allowed, Or sets it.
        /// </summary>
        public bool AllowEdit
        {
            [DebuggerNonUserCode]
            get { return allowEdit; }
            [DebuggerNonUserCode]
            set
            {
                if (allowEdit != value)
                {
                    allowEdit = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the column cells.
        /// </summary>
        public StringAlignment AlignCellHorizontal
        {
            [DebuggerNonUserCode]
            get
            {
                return alignCellHorizontal;
            }
            [DebuggerNonUserCode]
            set
            {
                if (alignCellHorizontal != value)
                {
                    alignCellHorizontal = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the column cells.
        /// </summary>
        public StringAlignment AlignCellVertical
        {
            [DebuggerNonUserCode]
            get
            {
                return alignCellVertical;
            }
            [DebuggerNonUserCode]
            set
            {
                if (alignCellVertical != value)
                {
                    alignCellVertical = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the position of the column in the <see cref="TreeListColumnCollection"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                return index;
            }
            [DebuggerNonUserCode]
            set
            {
                index = value;
            }
        }

        /// <summary>
        /// Gets the position of the column in view of the TreeListView.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VisibleIndex
        {
            [DebuggerNonUserCode]
            get
            {
                return visibleIndex;
            }
            [DebuggerNonUserCode]
            set
            {
                // A plain assignment with no check for duplicates; SetNewVisibleIndex is the
                // member that shifts the other columns to make room.
                visibleIndex = value;
            }
        }

        /// <summary>
        /// Moves this column to the given visible position and shifts the columns
        /// at or after that position one place further.
        /// </summary>
        internal void SetNewVisibleIndex(int index)
        {
            // Takes a snapshot of every column's visible position, indexed by position in the
            // collection, before changing any of them.
            int[] allIndexes = new int[this.TreeListView.Columns.Count];
            for (int i = 0; i < this.TreeListView.Columns.Count; i++)
            {
                allIndexes[i] = this.TreeListView.Columns[i].VisibleIndex;
            }

            // Pushes every column at or beyond the target one place further to free that slot.
            // Example: positions [0,1,2,3], with this column at Index 3 moved to 1, become
            // [0,2,3,4], and setting its own entry to 1 then gives [0,2,3,1].
            for (int i = 0; i < allIndexes.Length; i++)
            {
                if (allIndexes[i] >= index)
                {
                    allIndexes[i]++;
                }
            }
            // Index must equal this column's slot in Columns, or another column's entry gets
            // overwritten.
            allIndexes[Index] = index;
            // Writes all positions back in a single pass; the column must be attached to a view,
            // because TreeListView is dereferenced without a null check.
            for (int i = 0; i < allIndexes.Length; i++)
            {
                TreeListView.Columns[i].VisibleIndex = allIndexes[i];
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="TreeListView"/> this column elemnt belongs to.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override TreeListView TreeListView
        {
            [DebuggerNonUserCode]
            get
            {
                return treeListView;
            }
            [DebuggerNonUserCode]
            set
            {
                if (treeListView != value)
                {
                    treeListView = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum width in pixels of this column
        /// </summary>
        public int MinWidth
        {
            [DebuggerNonUserCode]
            get
            {
                return minWidth;
            }
            [DebuggerNonUserCode]
            set
            {
                if (minWidth != value)
                {
                    minWidth = value;
                    // Raising the minimum above the current width grows the column through the
                    // Width setter, which accepts the value because it equals minWidth; a minimum
                    // of zero never triggers this.
                    if (width < minWidth && minWidth != 0)
                        Width = minWidth;
                }
            }
        }

        /// <summary>
        /// This is called from the TreeListHeaderRow when resizing columns
        /// </summary>
        internal void SetWidth(int width)
        {
            // Zero and negative widths are ignored, and unlike the Width setter a width is
            // accepted only when it is strictly greater than minWidth or no minimum is set.
            // Example: with minWidth 50, SetWidth(50) is ignored while Width = 50 is accepted.
            // Nothing is invalidated here.
            if (width > 0)
            {
                if (width > minWidth || minWidth == 0)
                    this.width = width;
            }
        }

        /// <summary>
        /// Gets or sets the width in pixels of this column
        /// </summary>
        public int Width
        {
            [DebuggerNonUserCode]
            get
            {
                return width;
            }
            [DebuggerNonUserCode]
            set
            {
                // Zero, negative and below-minimum values are silently dropped, so this setter
                // never takes the width under MinWidth; no repaint is requested.
                if (width != value && value > 0)
                {
                    if (value >= minWidth || minWidth == 0)
                    {
                        width = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the sorting order of this column.
        /// </summary>
        public SortOrder SortDirection
        {
            [DebuggerNonUserCode]
            get
            {
                return sortDirection;
            }
            [DebuggerNonUserCode]
            set
            {
                if (sortDirection != value)
                {
                    sortDirection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ITreeListEditor"/> to use when editing cells in this column. 
        /// </summary>
        [TypeConverter(typeof(EditorTypeConverter))]
        [DefaultValue(typeof(TreeListTextEditor))]
        [Description("Gets or sets the type of editor")]
        public Type Editor
        {
            [DebuggerNonUserCode]
            get
            {
                return editor;
            }
            [DebuggerNonUserCode]
            set
            {
                // Accepts any Type, null included; EditorTypeConverter controls how the value is
                // shown and entered in the property grid.
                editor = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ITreeListEditor"/> to use when editing cell of the filterrow in this column.
        /// </summary>
        [TypeConverter(typeof(EditorTypeConverter))]
        [DefaultValue(typeof(TreeListTextEditor))]
        [Description("Gets or sets the type of editor for the filterrow")]
        public Type FilterRowEditor
        {
            [DebuggerNonUserCode]
            get
            {
                return filterRowEditor;
            }
            [DebuggerNonUserCode]
            set
            {
                filterRowEditor = value;
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// If the column is sorted this will toggle the sorting direction. If not sorted
        /// the sorting direction stays unchanged.
        /// </summary>
        public void ToggleSortDirection()
        {
            // None has no direction to flip, so an unsorted column stays unsorted.
            if (this.SortDirection == SortOrder.Ascending)
            {
                this.SortDirection = SortOrder.Descending;
            }
            else if (this.SortDirection == SortOrder.Descending)
            {
                this.SortDirection = SortOrder.Ascending;
            }
        }


        /// <summary>
        /// Gets or sets whether column is visible or not.
        /// </summary>
        public bool Visible
        {
            [DebuggerNonUserCode]
            get
            {
                return visible;
            }
            [DebuggerNonUserCode]
            set
            {
                if (visible != value)
                {
                    // Hiding a column here only repaints; GetPrevVisibleColumn and
                    // GetNextVisibleColumn skip hidden columns.
                    visible = value;

                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the visible state without invalidating the view.
        /// </summary>
        internal void SetVisible(bool value)
        {
            // Skips the invalidate that the Visible setter performs, so the caller handles any
            // repaint.
            visible = value;
        }

        /// <summary>
        /// defines if the column is allow for the cells to be grouped or not.
        /// </summary>
        public bool Grouped
        {
            [DebuggerNonUserCode]
            get
            {
                return grouped;
            }
            [DebuggerNonUserCode]
            set
            {
                // Grouped columns are skipped by the previous and next visible column lookups,
                // just like hidden ones; setting this does not repaint.
                if (grouped != value)
                {
                    grouped = value;
                }
            }
        }


        /// <summary>
        /// Flags copied into the StringFormat for left-to-right header text; the default NoWrap
        /// keeps the heading on one line, and right-to-left drawing does not use them.
        /// </summary>
        public StringFormatFlags HeaderFormatFlags
        {
            [DebuggerNonUserCode]
            get
            {
                return headerFormatFlags;
            }
            [DebuggerNonUserCode]
            set
            {
                if (headerFormatFlags != value)
                {
                    headerFormatFlags = value;
                    if (TreeListView != null)
                    {
                        TreeListView.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Fetch is the column is currently beeing hovered or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsHovered
        {
            [DebuggerNonUserCode]
            get
            {
                return isHovered;
            }
            [DebuggerNonUserCode]
            internal set
            {
                // Only a real change repaints, and it calls Refresh for an immediate redraw rather
                // than Invalidate; the column must be attached, because TreeListView is not
                // checked for null.
                if (isHovered != value)
                {
                    isHovered = value;
                    TreeListView.Refresh();
                }
            }
        }

        /// <summary>
        /// This is called from the TreeListHeaderRow
        /// </summary>
        [DebuggerNonUserCode]
        internal void ResetHover()
        {
            // Clears the flag without the repaint that the IsHovered setter would cause.
            isHovered = false;
        }

        /// <summary>
        /// Represents the area of the column that allows resizing of the column when dragging the divider with the mouse.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Rectangle ResizeBounds
        {
            [DebuggerNonUserCode]
            get
            {
                return resizeBounds;
            }
        }

        /// <summary>
        /// Represents the area of the column that allows resizing of the column when dragging the divider with the mouse.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Rectangle ResizeBounds2
        {
            [DebuggerNonUserCode]
            get
            {
                return resizeBounds2;
            }
        }

        /// <summary>
        /// Represents the area of the filterrow which belong to this column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal Rectangle FilterBounds
        {
            [DebuggerNonUserCode]
            get
            {
                return filterBounds;
            }
            [DebuggerNonUserCode]
            set
            {
                // Starts as Rectangle.Empty from the constructor and holds whatever was assigned
                // last.
                filterBounds = value;
            }
        }

        /// <summary>
        /// Gets or sets the bounds of this column
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Rectangle Bounds
        {
            [DebuggerNonUserCode]
            get
            {
                return this.bounds;
            }
            [DebuggerNonUserCode]
            set
            {
                // Resize zones are 12 pixels wide and centred on an edge; in right-to-left layout
                // the trailing edge is bounds.Left, so the two edges swap. Example: left-to-right
                // bounds from x 100 to 200 give resizeBounds from 194 to 206 and resizeBounds2
                // from 94 to 106. The view must be set first, because RightToLeft is read from it.
                this.bounds = value;

                bool rightToLeft = (this.TreeListView.RightToLeft == RightToLeft.Yes);
                int right = (!rightToLeft ? bounds.Right : bounds.Left);
                int left = (!rightToLeft ? bounds.Left : bounds.Right);
                resizeBounds = Rectangle.FromLTRB(right - 6, bounds.Top, right + 6, bounds.Bottom);
                resizeBounds2 = Rectangle.FromLTRB(left - 6, bounds.Top, left + 6, bounds.Bottom);
            }
        }

        /// <summary>
        /// Gets the visible column left of this column
        /// </summary>
        [DebuggerNonUserCode]
        public TreeListColumn GetPrevVisibleColumn()
        {
            // Walks SortedColumns from the position just before VisibleIndex down to 0, skipping
            // grouped and hidden columns; returns null when none qualifies, as for the first
            // visible column.
            for (int i = this.VisibleIndex - 1; i >= 0; i--)
            {
                TreeListColumn column = this.TreeListView.Columns.SortedColumns[i];
                if (!column.Grouped && column.Visible)
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the visible column right of this column
        /// </summary>
        [DebuggerNonUserCode]
        public TreeListColumn GetNextVisibleColumn()
        {
            // The same walk run forward up to the column count; returns null past the last
            // qualifying column.
            for (int i = this.VisibleIndex + 1; i < this.TreeListView.Columns.Count; i++)
            {
                TreeListColumn column = this.TreeListView.Columns.SortedColumns[i];
                if (!column.Grouped && column.Visible) return column;
            }
            return null;
        }

        /// <summary>
        /// This paints the text+image in the column header. If you want to create a new type of column
        /// that relies on alittle bit different rendering of the header you should override this method
        /// so you don't have to re-write the whole rendering in <see cref="TreeListHeaderRow.Draw(Graphics)"/> method
        /// when you are creating a new type of header row.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual void Paint(Graphics g, Rectangle bounds, Brush textBrush)
        {
            // Insets the text 3 pixels on the aligned side only: Far pulls the right edge in, Near
            // pushes the left edge out, and Center uses the full bounds.
            int right = this.AlignHeaderHorizontal == StringAlignment.Far ? bounds.Right - 3 : bounds.Right;
            int left = this.AlignHeaderHorizontal == StringAlignment.Near ? bounds.Left + 3 : bounds.Left;

            if (ColumnImage != null)
            {
                // Only Near alignment reserves room for the image. Example: bounds 0 to 100 with a
                // 16-pixel image give text from 19 to 100. For Center and Far, text and image are
                // laid out independently.
                if (this.AlignHeaderHorizontal == StringAlignment.Near)
                    left += ColumnImage.Width;

                PaintImage(g, bounds);
            }

            bool rightToLeft = (this.TreeListView.RightToLeft == RightToLeft.Yes);
            if (!rightToLeft)
            {
                RectangleF textBounds = Rectangle.FromLTRB(
                    left,
                    bounds.Top,
                    right,
                    bounds.Bottom);

                using (StringFormat format = CreateStringFormat())
                {
                    // The text is skipped when its area has shrunk to one pixel or less, for example
                    // when the image takes up the column's width.
                    if (textBounds.Width > 1)
                    {
                        g.DrawString(this.Text, TreeListView.FontColumnHeader, textBrush, textBounds, format);
                    }
                }
            }
            else
            {
                // Right-to-left headers use GDI text rendering with right alignment, ellipsis and
                // vertical centring, drawn in the view's Font and the system control-text color
                // instead of textBrush and FontColumnHeader. The right edge is inset 3 pixels and
                // then by the image width, because PaintImage places a Near image at the right in
                // this layout.
                TextFormatFlags flags = TextFormatFlags.Right;
                flags |= TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
                    TextFormatFlags.RightToLeft | TextFormatFlags.PreserveGraphicsClipping |
                    TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding;
                flags |= TextFormatFlags.VerticalCenter;
                right = bounds.Right - 3;
                if (ColumnImage != null)
                    right -= ColumnImage.Width;

                Rectangle textBounds = Rectangle.FromLTRB(
                    left,
                    bounds.Top,
                    right,
                    bounds.Bottom);

                TextRenderer.DrawText(g, this.Text, this.TreeListView.Font,
                    textBounds, SystemColors.ControlText, flags);
            }
        }
        [DebuggerNonUserCode]
        protected virtual StringFormat CreateStringFormat()
        {
            // Character trimming cuts off text that does not fit the bounds while NoWrap is in
            // effect.
            StringFormat format = new StringFormat();
            format.FormatFlags = this.HeaderFormatFlags;
            format.Trimming = StringTrimming.Character;
            format.Alignment = this.AlignHeaderHorizontal;
            format.LineAlignment = this.AlignHeaderVertical;

            return format;
        }
        /// <summary>
        /// This paints the image part of the column header. This will only paint the image
        /// and not the text. It's called from the <see cref="Paint"/> method.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual void PaintImage(Graphics g, Rectangle bounds)
        {
            // ColumnImage must be non-null, which Paint checks before calling; a column narrower
            // than the image shows no image.
            if (bounds.Width < ColumnImage.Width)
                return;

            // A Near image sits 3 pixels from the left in left-to-right layout and 1 pixel from
            // the right edge in right-to-left layout, matching the space Paint reserves.
            if (AlignHeaderHorizontal == StringAlignment.Near)
            {
                if (TreeListView.RightToLeft != RightToLeft.Yes)
                {
                    g.DrawImage(ColumnImage, bounds.Left + 3, bounds.Top + 3, ColumnImage.Width, ColumnImage.Height);
                }
                else
                {
                    g.DrawImage(ColumnImage, bounds.Right - 1 - ColumnImage.Width, bounds.Top + 3, ColumnImage.Width, ColumnImage.Height);
                }
            }
            else
            {
                // Other alignments draw the image only when it is centred and the text is empty,
                // so Far, or Center with text, draws no image. Example: bounds Left 0, width 100
                // and a 16-pixel image give x = 0 + (50 - 8) = 42, drawn at 43.
                if (AlignHeaderHorizontal == StringAlignment.Center && String.IsNullOrEmpty(Text))
                {
                    int x = bounds.Left + (int)(bounds.Width / 2d - ColumnImage.Width / 2d);
                    g.DrawImage(ColumnImage, x + 1, bounds.Top + 3, ColumnImage.Width, ColumnImage.Height);
                }
            }
        }

        /// <summary>
        /// This is called when the TreeListView wants to create a new cell that should appear in the filter row.
        /// You can override this to design your own cell for the filter row.
        /// The default implementationen of this method is to create a new TreeListCell.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual TreeListCell CreateFilterRowCell()
        {
            // Delegates, so a subclass that overrides CreateTreeListCell gets the same cell type
            // in the filter row unless it also overrides this method.
            return CreateTreeListCell();
        }

        public virtual TreeListCell CreateTreeListCell()
        {
            return new TreeListCell();
        }

        /// <summary>
        /// Part of IComponent; raised by Dispose(true).
        /// </summary>
        public event EventHandler Disposed;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        [DebuggerNonUserCode]
        public ISite Site
        {
            get
            {
                return site;
            }
            [DebuggerNonUserCode]
            set
            {
                site = value;
            }
        }

        [DebuggerNonUserCode]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [DebuggerNonUserCode]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The column is removed from the site's container before Disposed is raised.
                if (Site != null && Site.Container != null)
                {
                    Site.Container.Remove(this);
                }
                // Copying the delegate to a local prevents a handler removed on another thread
                // from leaving null between the check and the call.
                var eventHandler = Disposed;
                if (eventHandler != null)
                {
                    eventHandler(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
