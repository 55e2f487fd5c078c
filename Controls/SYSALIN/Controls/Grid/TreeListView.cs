#pragma warning disable 0612

#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.Design;
using SYSALIN.Controls.Grid.ScrollBar;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Input;
using SYSALIN.Controls.Grid.Filter;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using SYSALIN.Controls.Grid.Summary;
using System.Security.Permissions;
using SYSALIN.Controls.Grid.Editor;
using System.Threading;
using SYSALIN.Controls.Grid.Design;

#endregion Using directives


namespace SYSALIN.Controls.Grid
{
    [DefaultProperty("Columns")]
    [ToolboxBitmap(typeof(TreeListView), "SYSALIN.Controls.Grid.TreeListView.bmp")]
    [Designer(typeof(TreeListViewControlDesigner))]
    public partial class TreeListView : System.Windows.Forms.Control, IRenderSupport
    {        
        
	/// <summary>
	/// Set as the WheelSize of both scroll bars in the constructor.
	/// </summary>
	private const int WHEEL_SCROLL = 36;
        private const string GROUPBOX_TEXT = "Drag a column header here to group by that column";
        private const int GROUPBOX_HEIGHT = 35;
        /// <summary>
        /// Used for both the default row height and the default row-header width, so a row header
        /// starts as a square of 22 by 22 pixels.
        /// </summary>
        private const int DEFAULT_ROW_HEIGHT = 22;
        private const int DEFAULT_FILTERROW_LINEHEIGHT = 5;
        private const int DEFAULT_FILTERROW_HEIGHT = 27;
        /// <summary>
        /// AdjustScrollBars forces this value as the horizontal bar's height and the vertical bar's
        /// width. It is also the default child-row indent.
        /// </summary>
        public const int SCROLLBAR_SIZE = 18;
        /// <summary>
        /// Starting value of wheelDelta. 120 is the standard Windows mouse-wheel notch.
        /// </summary>
        private const int WHEEL_DELTA = 120;
        private const int DETAILS_EXPANSIONHEIGHT = 8;

                


        private System.ComponentModel.IContainer components;


        #region Fields

        #region Real data members

        private HScrollBarEx horizScrollBar;
        private VScrollBarEx vertScrollBar;
        private SolidBrush alternatingRowColorBrush;
        private SolidBrush textBrush = new SolidBrush(Color.Black);
        private ScrollBars scrollBars;

        private RenderContext renderContext;
        private TreeListColumnCollection columns;
        /// <summary>
        /// Copied from the vertical bar's Value in AdjustScrollBars, and reset to 0 whenever that
        /// bar is hidden.
        /// </summary>
        private int verticalOffset = 0;
        /// <summary>
        /// Updated by both horizontal scroll-bar handlers, and reset to 0 when AdjustScrollBars
        /// hides the horizontal bar.
        /// </summary>
        private int horizontalOffset = 0;
        private ITreeListRenderer renderer;           //!!! runtime value
        private TreeListRowCollection rows;           //!!! runtime value
        private TreeListColumn currentDragColumn;

        private TreeListColumn columnMovingTo;
        private bool columnMoveBefore;
        private bool columnMoving;

        private MouseInputHandler mouseInput;
        private KeyboardInputHandler keyboardInput;
        private ElementResizeHandler resizeHandler;

        /// <summary>
        /// Created once in the constructor and reused for every edit session; only its child editor
        /// is replaced.
        /// </summary>
        private EditorHost editorHost;                //!!! runtime value
        /// <summary>
        /// The editor of the current edit session. It is non-null only from BeginEdit until
        /// HideEditor disposes it.
        /// </summary>
        private Control editor;                       //!!! runtime value
        private FilterHost filterHost;                //!!! runtime value

        /// <summary>
        /// Set just before the editor's BeginEdit call and cleared by ApplyEdit and HideEditor. The
        /// scroll handlers read it to close an open editor.
        /// </summary>
        private bool inEditMode = false;           //!!! runtime value
        private bool inFilterMode = false;           //!!! runtime value

        private int fixedColumnCount;
        private bool rightToLeft;

        private bool autoGenerateBoundColumns = true;

        /// <summary>
        /// Shows the validation error beside the editor control. ApplyEdit clears it on every call.
        /// </summary>
        private ErrorProvider errorProviderCells;

        private TreeListGroupCollection groups;

        /// <summary>
        /// See if the grid is painting.
        /// DataBind might be called during painting if TreeListView has "Virtual Load when needed" enabled.
        /// In that case flase means: the TreeListView is busy paiting itself and does not want new data.
        /// </summary>
        private bool paintingBusyWait;

        private FilterBase globalFilter;

        private ColumnSummarizerCollection summarizers = new ColumnSummarizerCollection();
        private int summaryRowHeight = 45;
        private bool showSummaryRow;

        private MetroScheme colorScheme;
        private int childRowIndent = SCROLLBAR_SIZE;
        private bool hotTracking = true;
        private bool showBorder = true;
        private bool showSelection = true;
        private bool showHeaderSelection = true;
        private bool showSelectionBorder = true;

        private TreeListFilterRow filterRow;
        private bool showFilterRow;

        private int textHeight;
        /// <summary>
        /// Non-null only while a column filter is shown, from ShowColumnFilter until
        /// HideColumnFilter.
        /// </summary>
        private IFilterControl columnFilterControl;

        [Description("Event is raised when a column-filter is initialized")]
        public event ColumnFilterInitializedEventHandler ColumnFilterInitialized;
        private TreeListDataBindingManager dataBindingMgr;
        private int wheelDelta = WHEEL_DELTA;
        private bool showFocusRectangle = true;
        private int alphaBackColor = 255;
        private Color backColor = Color.White;

        private TreeListElement activeElement;

        private bool allowDrag;
        private bool widthSetting = false;

        private System.Windows.Forms.Timer dblClickTimer = new System.Windows.Forms.Timer();
        private IList<TreeListColumn> groupingColumns;
        private bool showGroupByBox = false;
        private int groupBoxHeight = GROUPBOX_HEIGHT;
        private string groupBoxText = GROUPBOX_TEXT;

        #endregion Real data members

        #region Virtual properties

        private Font _fontColomHeader;
        #endregion Virtual properties

        #region Virtual data members

        private Color alternatingRowColor = Color.Empty;
        private Color selectionBackColor;
        private Color hoverBackColor = SystemColors.HotTrack;
        private Color selectionForeColor;
        private bool multiSelect = true;
        private bool rangeSelect = true;
        private SelectionType selectionType;
        private ColumnAdjustMode columnAdjustMode;
        private bool allowReorderColumns = true;
        private bool allowResizeColumns = true;
        private bool allowResizeRows = false;
        private bool allowSort = true;
        private TreeListColumn treeColumn;
        private TreeListColumn sortColumn;

        /// <summary>
        /// Total height of all rows. AdjustScrollBars compares it with the data area's height to
        /// decide whether a vertical bar is needed and to derive that bar's Maximum.
        /// </summary>
        internal int rowsHeight = 0;

        private List<TreeListRow> visibleRows;
        private List<TreeListGroup> visibleGroups;
        private TreeListElementCollection selectedElements;
        private EnRenderType renderType;

        private bool treeMode;
        private int columnHeadersHeight;
        private int rowHeadersWidth;
        private int rowHeight;
        private bool showColumnHeaders = true;
        private bool showRowHeaders = true;
        private GridLines gridLines;
        private Color gridLineColorVertical;
        private Color gridLineColorHorizontal;
        
        #endregion Virtual data members

        #region Trackers

        private TreeListColumn hoveredColumn;
        private TreeListRow hoveredRow;
        private TreeListCell hoveredCell;
        private TreeListRow hoveredRowDetailsExpansionIndicator;
        private TreeListRow hoveredRowHeader;
        private Point mousePressPoint = Point.Empty;
        private Point mousePosition = Point.Empty;
        /// <summary>
        /// Hit-test result of the last mouse press; BeginEdit(true) takes the row and column index
        /// from it.
        /// </summary>
        private HitTestData mouseDownHitTestData;
        private TreeListRow rowDragging;
        private TreeListCell pressedCell;

        #endregion Trackers

        #region Painting state

        private Image busyWaitImage = Properties.Resources.BusyWait;
        private string busyWaitText = "Loading data...";
        private int index;
        private int lastY;
        private TreeListRow lastRow;
        private int groupHeight = 23;
        private int altIndex;
        private int firstRowIndex = -1;
        private Rectangle normalClientRectangle = Rectangle.Empty;

        #endregion Painting state

        #endregion Fields

        #region Properties

        #region Real properties

        public int TextHeight
        {
            get { return textHeight; }
        }

        public int FixedColumnCount
        {
            get { return fixedColumnCount; }
            // Negative values are silently ignored, so the count never drops below 0. At 0,
            // GetColumnWidthAfterFixedColumns returns 0.
            set { if (value >= 0) fixedColumnCount = value; }
        }

        public bool InEditMode
        {
            get { return inEditMode; }
        }

        #endregion Real properties

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Configures painting styles, fonts, colors and selection defaults. It then creates the
        /// collections, scroll bars, input handlers and hidden host controls, all before any layout
        /// pass has run.
        /// </summary>
        public TreeListView()
        {
            #region Layout setup

            // Double buffering, together with painting only in WM_PAINT, lets the control draw its
            // whole surface itself without a separate background erase. UserMouse makes it handle
            // mouse input on its own.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            inEditMode = false;
            inFilterMode = false;

            rowHeadersWidth = DEFAULT_ROW_HEIGHT;
            columnHeadersHeight = 23;
            rowHeight = DEFAULT_ROW_HEIGHT;

            // The base font takes the message-box font family at 8.25 points, and the
            // column-header font starts as that same font.
            Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 8.25F);

            FontColumnHeader = Font;
            BackColor = Color.White;

            alternatingRowColorBrush = null;

            // Objects
            selectedElements = new TreeListElementCollection(this);
            columns = new TreeListColumnCollection(this);
            

            // Scrollbars
            horizScrollBar = new HScrollBarEx();
            vertScrollBar = new VScrollBarEx();
            scrollBars = ScrollBars.Both;

            // Lines (hay que ponerlo para que pinte)
            gridLines = GridLines.None;
            GridLineColorHorizontal = SystemColors.InactiveBorder;
            gridLineColorVertical = SystemColors.InactiveBorder;

            // Tree
            treeMode = true;

            // Options
            columnAdjustMode = ColumnAdjustMode.Absolute;
            SelectionType = SelectionType.Row;
            SelectionBackColor = SystemColors.Highlight;
            SelectionForeColor = SystemColors.HighlightText;

            // Render context

            renderContext = new RenderContext();

            // This is only the client rectangle at construction time.
            renderContext.ClientRectangle = ClientRectangle;

            // Horiz bar
            horizScrollBar.RightToLeft = RightToLeft.Inherit;
            // The horizontal bar is anchored along the bottom edge. Both bars start hidden, and
            // AdjustScrollBars decides whether each one is shown.
            horizScrollBar.Top = ClientRectangle.Height - horizScrollBar.Height - 1;
            horizScrollBar.WheelSize = WHEEL_SCROLL;
            horizScrollBar.Left = 0;
            horizScrollBar.Visible = false;
            horizScrollBar.Scroll += new ScrollEventHandler(horizScrollBar_Scroll);
            horizScrollBar.ValueChanged += new EventHandler(horizScrollBar_ValueChanged);
            Controls.Add(horizScrollBar);
            this.Controls.Add(horizScrollBar);

            // Vert bar
            vertScrollBar.Top = 0;
            vertScrollBar.WheelSize = WHEEL_SCROLL;
            vertScrollBar.Visible = false;
            vertScrollBar.Scroll += new ScrollEventHandler(vertScrollBar_Scroll);
            vertScrollBar.ValueChanged += new EventHandler(vertScrollBar_ValueChanged);
            // Repaints whenever the vertical bar appears or disappears, because the data area
            // changes width with it.
            VerticalScrollBar.VisibleChanged +=new EventHandler(VerticalScrollBar_VisibleChanged);
            Controls.Add(vertScrollBar);

            #endregion Layout setup

            // Each handler receives this control and works on its state.
            mouseInput = new MouseInputHandler(this);
            keyboardInput = new KeyboardInputHandler(this);
            resizeHandler = new ElementResizeHandler(this);

            // Keeps the cached rightToLeft flag and the renderer in step with the RightToLeft
            // property.
            RightToLeftChanged +=new EventHandler(TreeListView_RightToLeftChanged);

            // The editor and filter hosts start hidden and are added as child controls. The edit
            // and filter methods only swap their contents and toggle their visibility.
            editorHost = new EditorHost();
            editorHost.Visible = false;
            Controls.Add(editorHost);

            filterHost = new FilterHost();
            filterHost.Visible = false;
            Controls.Add(filterHost);

            errorProviderCells = new ErrorProvider();

            groups = new TreeListGroupCollection(this);

            globalFilter = new FilterBase(this);

            filterRow = new TreeListFilterRow(this);

            LicenseCheck.Check();
        }

        
        /// <summary>
        /// Caches whether layout is right-to-left, then re-initializes the renderer, if one is set,
        /// so it picks up the new direction.
        /// </summary>
        void TreeListView_RightToLeftChanged(object sender, EventArgs e)
        {
            rightToLeft = RightToLeft == RightToLeft.Yes;

            if (Renderer != null)
            {
                Renderer.Initialize(this);
            }
        }


        void VerticalScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        #endregion Constructor

        #region Edition

        /// <summary>
        /// Cancels editing of the selected cells.
        /// </summary>
        public void CancelEdit()
        {
            // Passes the cancel to the active editor's own CancelEdit. This method neither hides
            // the host nor clears inEditMode; that is left to HideEditor.
            ITreeListEditor te = editor as ITreeListEditor;

            if (editor != null)
            {
                te.CancelEdit();
            }
        }

        /// <summary>
        /// With mouse set to true, the target cell comes from the last mouse-down hit test;
        /// otherwise it is the active element, which must be a cell. The method returns silently
        /// when no row, column or cell can be found.
        /// </summary>
        public void BeginEdit(bool mouse)
        {
            // Disposes any previous editor without applying its value, so only one editor exists
            // at a time.
            HideEditor();

            TreeListRow row = null;
            TreeListColumn column = null;
            TreeListCell cell = null;

            if (mouse)
            {
                row = mouseDownHitTestData.Element as TreeListRow;
                if (row == null) return;
                // A column index of -1 means the press did not land on a column, so there is no
                // cell to edit.
                if (mouseDownHitTestData.ColIndex == -1) return;

                column = Columns[mouseDownHitTestData.ColIndex];
                cell = row.Cells[column.Index];
            }
            else
            {
                cell = ActiveElement as TreeListCell;
                if (cell == null) return;

                row = cell.ParentRow;
                column = cell.ParentColumn;
            }

            // Both calls always run, so the cell is scrolled into view on both axes.
            bool xchg = keyboardInput.ScrollAlignLeft(cell);
            bool ychg = keyboardInput.ScrollAlignTop(cell);

            // Update forces a synchronous repaint, so column.Bounds and row.Bounds reflect the new
            // scroll position before the editor is placed from them.
            if (xchg || ychg) Update();

            // The cell's OnEdit runs even when the column does not allow editing.
            cell.OnEdit();

            if (column != null && column.AllowEdit)
            {
                // Filter rows use the column's FilterRowEditor type, and other rows use Editor.
                // The type needs a parameterless constructor. An instance that is not both
                // ITreeListEditor and Control is never shown.
                ITreeListEditor te = Activator.CreateInstance(row is TreeListFilterRow ? column.FilterRowEditor : column.Editor) as ITreeListEditor;
                editor = te as Control;

                if (editor != null)
                {
                    editor.RightToLeft = RightToLeft; 
                    // The host is inset one pixel at the top and the right so grid lines stay
                    // visible. For example, a column spanning 100 to 200 and a row spanning 44 to
                    // 66 give a host from (100,45) to (199,66).
                    editorHost.Bounds = Rectangle.FromLTRB(column.Bounds.Left, row.Bounds.Top + 1, column.Bounds.Right - 1, row.Bounds.Bottom);
                    editorHost.Font = Font;
                    editorHost.Editor = te;

                    EditorController controller = new EditorController(this, cell, editorHost);

                    // The order matters: the editor is initialized with its controller, then
                    // handlers of the initialized event can adjust it, and only then is the cell
                    // value loaded, the host shown and focused, and BeginEdit called.
                    te.Initialize(controller);
                    OnEditorInitialized(new EditorEventArgs(controller));
                    te.Data = controller.Cell.Value;

                    editorHost.Visible = true;
                    editor.Focus();

                    inEditMode = true;

                    te.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Applies editing to the selected cells.
        /// </summary>
        public void ApplyEdit()
        {
            // Clears any error left from an earlier attempt.
            errorProviderCells.Clear();

            if (editor != null)
            {
                ITreeListEditor te = editor as ITreeListEditor;
                // Negative padding draws the error icon 20 pixels inside the editor's edge instead
                // of beyond it.
                errorProviderCells.SetIconPadding(editor, -20);

                // The event arguments carry the proposed value from the editor, so before-change
                // handlers can reject it.
                CellCancelEventArgs e = new CellCancelEventArgs(te.Cell, te.Data);
                OnBeforeCellValueChange(e);

                // A non-empty Error leaves the editor open and inEditMode unchanged, because the
                // return skips HideEditor, so the user can correct the value.
                if (!String.IsNullOrEmpty(e.Error))
                {
                    errorProviderCells.SetError(editor, e.Error);
                    return;
                }
                else
                {
                    // Cancel only skips writing the value; the after-change event is still raised
                    // and the editor is still closed.
                    if (!e.Cancel)
                    {
                            (editor as ITreeListEditor).ApplyEdit();
                    }
                    OnAfterCellValueChange(e);
                }
            }

            // Also reached when no editor is open, so ApplyEdit always ends edit mode.
            inEditMode = false;
            HideEditor();
        }



        public ITreeListEditor GetCurrentEditor()
        {
            return editor as ITreeListEditor;
        }

        /// <summary>
        /// Clears the host's children before disposing the editor, then hides the host.
        /// </summary>
        public void HideEditor()
        {
            inEditMode = false;

            if (editor != null)
            {
                editorHost.BorderStyle = BorderStyle.None;
                editorHost.Controls.Clear();
                editor.Dispose();
                editor = null;
                editorHost.Visible = false;
            }

            // Makes the grid selectable again and takes focus back, so keyboard input returns to
            // the grid after the editor is gone.
            SetStyle(ControlStyles.Selectable, true);
            Focus();
        }

        #endregion Edition

        #region Filtering

        public bool InFilterMode
        {
            get { return inFilterMode; }
        }

        public IFilterControl GetCurrentColumnFilter()
        {
            return columnFilterControl;
        }

        /// <summary>
        /// Closes any open filter, then creates a control from the column filter's ControlType. It
        /// drops the control just below the column header, shifted left when it would run past the
        /// data area.
        /// </summary>
        public void ShowColumnFilter(TreeListColumn column)
        {
            HideColumnFilter();

            columnFilterControl = Activator.CreateInstance(column.Filter.ControlType) as IFilterControl;
            Control control = columnFilterControl as Control;

            if (columnFilterControl != null)
            {
                columnFilterControl.Initialize(this, column);

                Rectangle c = column.Bounds;

                int x = c.Left - 1;

                // The event is raised before the control's size is read, so handlers may resize it
                // and placement uses the final size.
                OnColumnFilterInitialized(new ColumnFilterEventArgs(columnFilterControl, column));

                // The filter is right-aligned to the column when it would overflow. For example,
                // with a data width of 400 and a column from 301 to 380, x is 300. A 150-pixel
                // control exceeds the 100 pixels left, so x becomes 380 - 150 = 230.
                if (control.Width > renderContext.Data.Width - x)
                {
                    x = c.Right - control.Width;
                }

                filterHost.Bounds = Rectangle.FromLTRB(x, c.Bottom, x + control.Width, c.Bottom + control.Height);
                filterHost.Font = Font;
                filterHost.Filter = columnFilterControl;

                filterHost.Visible = true;
                control.Focus();

                inFilterMode = true;
            }
        }

        /// <summary>
        /// Raises ColumnFilterInitialized when at least one handler is attached.
        /// </summary>
        public virtual void OnColumnFilterInitialized(ColumnFilterEventArgs columnFilterEventArgs)
        {

            if (ColumnFilterInitialized != null)
            {
                ColumnFilterInitialized(this, columnFilterEventArgs);
            }
        }

        /// <summary>
        /// Clears filter mode, disposes the filter control if there is one and hides the host. Like
        /// HideEditor, it gives focus back to the grid.
        /// </summary>
        public void HideColumnFilter()
        {
            inFilterMode = false;

            if (columnFilterControl != null)
            {
                filterHost.BorderStyle = BorderStyle.None;
                filterHost.Controls.Clear();

                Control control = columnFilterControl as Control;

                if (control != null)
                    control.Dispose();

                columnFilterControl = null;
                filterHost.Visible = false;
            }

            SetStyle(ControlStyles.Selectable, true);
            Focus();
        }

        #endregion Filtering

        #region Scrolling
        public HScrollBarEx HorizontalScrollBar
        {
            get { return horizScrollBar; }
            set { horizScrollBar = value; }
        }

        public VScrollBarEx VerticalScrollBar
        {
            get { return vertScrollBar; }
            set { vertScrollBar = value; }
        }


        /// <summary>
        /// Decides whether each bar is shown and sets its range and bounds from the column widths,
        /// rowsHeight and the render context's areas. It records the space each bar takes in
        /// ScrollbarOffsetX and ScrollbarOffsetY. The horizontal bar is handled first because the
        /// vertical Maximum uses ScrollbarOffsetY.
        /// </summary>
        private void AdjustScrollBars()
        {
            SuspendLayout();
            try
            {
                // The ScrollBars setting decides whether a horizontal bar may be used at all.
                bool shouldUseHorizBar = (scrollBars == ScrollBars.Both || scrollBars == ScrollBars.Horizontal);
                bool isAdjustedForHBar = false;

                // Get the number of columns
                int numCols = Columns.GetColumnCount();

                // Sacamos los tamaños totales del tree
                int totalWidth = Columns.GetVisibleColumnsWidth();

                //Sacamos tambien las medidas de los controles
                int hfScrollbarheight = horizScrollBar.Height = SCROLLBAR_SIZE;
                // Both bar sizes are reset to SCROLLBAR_SIZE on every pass, whatever was set on
                // the bars before.
                int vtScrollbarWidth = vertScrollBar.Width = SCROLLBAR_SIZE;

                // Check for horiz scrollbar
                if (vertScrollBar.Visible)
                {
                    // A visible vertical bar counts toward the needed width, since it covers part
                    // of the data area.
                    totalWidth += vertScrollBar.Width;
                }

                // The horizontal bar is needed when the visible columns overflow the data width
                // and the control is at least as tall as the bar. The row headers are then
                // shortened by the bar's height.
                if (shouldUseHorizBar && totalWidth > renderContext.Data.Width)
                {
                    if (hfScrollbarheight <= ClientRectangle.Height)
                    {
                        isAdjustedForHBar = true;

                        if (renderContext.RowHeadersVisible)
                        {
                            renderContext.RowHeaders.Height = renderContext.RowHeaders.Height - hfScrollbarheight;
                        }
                    }
                }

                // Calculo de el vertival
                if (shouldUseHorizBar && !isAdjustedForHBar && totalWidth > renderContext.Data.Width && hfScrollbarheight <= renderContext.Data.Height)
                {
                    // Reached only when the bar is wanted and the columns overflow but the first
                    // check failed. The column headers and data area then widen by the vertical
                    // bar width, and the data area loses the bar height plus one pixel.
                    if (this.renderContext.ColumnHeadersVisible)
                    {
                        this.renderContext.ColumnHeaders.Width += vtScrollbarWidth;
                    }

                    renderContext.Data.Width += vtScrollbarWidth;
                    renderContext.Data.Height -= hfScrollbarheight + 1;

                }


                // This is the width given to the horizontal bar. It drops SCROLLBAR_SIZE when rows
                // overflow vertically, so the two bars do not overlap. For example, row headers of
                // 22 and data of 500 give 504 when rows overflow and 522 otherwise.
                int totalWith = ((this.rowsHeight > this.renderContext.Data.Height) ? (this.renderContext.RowHeaders.Width + this.renderContext.Data.Width - SCROLLBAR_SIZE) : (this.renderContext.RowHeaders.Width + this.renderContext.Data.Width));
                // Proportional column mode, or having no columns, always hides the horizontal bar.
                if ((isAdjustedForHBar && (numCols > 0)) && (this.ColumnAdjustMode != ColumnAdjustMode.Proportional))
                {
                    // Maximum is the overflow plus the width of the first scrollable column after
                    // the fixed ones. For example, a total of 900 against a data width of 600 with
                    // an 80-pixel column gives 300 + 80 = 380.
                    int overflow = totalWidth - renderContext.Data.Width;
                    this.horizScrollBar.Minimum = 0;
                    this.horizScrollBar.Maximum = overflow + this.GetColumnWidthAfterFixedColumns();
                    this.horizScrollBar.SmallChange = 1;
                    this.horizScrollBar.LargeChange = 10;
                    this.horizScrollBar.Enabled = base.Enabled;
                    this.horizScrollBar.Bounds = new Rectangle(this.renderContext.Inside.X, this.ClientRectangle.Bottom -  this.horizScrollBar.Height - 1, totalWith, this.horizScrollBar.Height);
                    this.horizScrollBar.Visible = true;
                    this.horizScrollBar.Invalidate();
                    this.renderContext.ScrollbarOffsetY = this.horizScrollBar.Height;
                }
                else
                {
                    // Hiding the bar also resets its range to 0..1, its value and the offset to 0,
                    // so the columns snap back to the left edge.
                    this.horizScrollBar.Visible = false;
                    this.horizontalOffset = 0;
                    this.horizScrollBar.Enabled = false;
                    this.horizScrollBar.Minimum = 0;
                    this.horizScrollBar.Maximum = 1;
                    this.horizScrollBar.SmallChange = 1;
                    this.horizScrollBar.LargeChange = 1;
                    this.horizScrollBar.Value = 0;

                    this.renderContext.ScrollbarOffsetY = 0;
                }


                // A vertical bar is shown only when the rows are taller than the data area.
                if (rowsHeight > renderContext.Data.Height)
                {
                    int y = this.renderContext.Data.Y;
                    int height = this.renderContext.Data.Height;
                    // The bar's left edge sits at the right of the data area. For example, data
                    // 500 + headers 22 - 18 + 1 = 505. When row headers are hidden, their width is
                    // removed again, which gives 483.
                    int x = this.renderContext.Data.Width + this.rowHeadersWidth - vtScrollbarWidth + 1;
                    if (!ShowRowHeaders)
                    {
                        x -= RowHeadersWidth;
                    }
                    // The bar grows to span the column headers, filter row and summary row. It is
                    // then moved down one pixel and shortened by one.
                    if (this.renderContext.ColumnHeadersVisible)
                    {
                        y = this.renderContext.ColumnHeaders.Y;
                        height += this.renderContext.ColumnHeaders.Height;
                    }
                    height += this.renderContext.FilterRow.Height;
                    y++;
                    height += this.renderContext.SummaryRow.Height;
                    height--;

                    vertScrollBar.Minimum = 0;
                    // Maximum is the row overflow plus the horizontal bar's offset. For example,
                    // rows of 1000, an offset of 18 and data of 400 give 618.
                    vertScrollBar.Maximum = this.rowsHeight + renderContext.ScrollbarOffsetY  - renderContext.Data.Height ;
                    vertScrollBar.SmallChange = 1;
                    vertScrollBar.LargeChange = 10;
                    // With right-to-left layout the bar sits at the far left, at x = 1.
                    int rightScrollbarLoc = (this.RightToLeft == RightToLeft.Yes) ? 1 : x;
                    this.vertScrollBar.Bounds = new Rectangle(rightScrollbarLoc, y, vertScrollBar.Width, height);
                    this.vertScrollBar.Enabled = base.Enabled;
                    this.vertScrollBar.Visible = true;
                    this.vertScrollBar.Invalidate();
                    // Keeps the drawing offset in step with the bar's current value after the
                    // range changes.
                    this.verticalOffset = this.vertScrollBar.Value;
                    this.renderContext.ScrollbarOffsetX = this.vertScrollBar.Width;
                }
                else
                {
                    this.vertScrollBar.Visible = false;
                    this.verticalOffset = 0;
                    vertScrollBar.SmallChange = 1;
                    vertScrollBar.Enabled = false;
                    vertScrollBar.Minimum = 0;
                    vertScrollBar.Maximum = 1;
                    vertScrollBar.LargeChange = 1;
                    vertScrollBar.Value = 0;
                    renderContext.ScrollbarOffsetX = 0;
                }


            }
            finally
            {
                // Passing false resumes layout without forcing an immediate layout pass.
                ResumeLayout(false);
            }
        }



        /// <summary>
        /// Queries the (visisble) columns and returns the width of the
        /// first visible column after the fixed columns.
        /// Used in calculating the max scrolling value of the column scrollbar.
        /// </summary>
        /// <returns></returns>
        private int GetColumnWidthAfterFixedColumns()
        {
            // With no fixed columns, nothing is added to the horizontal Maximum.
            if (FixedColumnCount <= 0)
                return 0;

            // sorted columns 
            for (int i = FixedColumnCount; i < Columns.SortedColumns.Length; i++)
            {
                // The scan starts at index FixedColumnCount in SortedColumns and skips hidden
                // columns and columns with empty bounds. If none qualifies, it falls through to 0.
                TreeListColumn column = Columns.SortedColumns[i];

                if (column.Visible)
                {
                    if (!column.Bounds.IsEmpty)
                        return column.Bounds.Width;
                }
            }

            // in case the user has attemped to scroll before rendering has been initialized. rare.
            return 0;
        }

        /// <summary>
        /// Uses the event's NewValue. Any open editor or filter is closed because its bounds were
        /// fixed when it opened and would no longer line up with the scrolled cells.
        /// </summary>
        private void horizScrollBar_Scroll(object sender, ScrollEventArgs e)
        {                        
            horizontalOffset = e.NewValue;            
            if (inEditMode) HideEditor();
            if (inFilterMode) HideColumnFilter();
            Invalidate();
        }

        /// <summary>
        /// Covers value changes made in code as well as user scrolls, reading the bar's Value
        /// directly and closing open editors and filters in the same way.
        /// </summary>
        private void horizScrollBar_ValueChanged(object sender, EventArgs e)
        {
            horizontalOffset = horizScrollBar.Value;            
            if (inEditMode) HideEditor();
            if (inFilterMode) HideColumnFilter();
            Invalidate();
        }

        #endregion Scrolling
    }
}
