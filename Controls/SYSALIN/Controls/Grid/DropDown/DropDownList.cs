/*
 * Drop-down list made of a TreeListView that fills the control. A row is picked by click,
 * double-click or Enter, and the text, image and value of its first cell are passed to the host
 * through DoSelection; Escape asks the host to hide the list. SetHost must be called before any
 * selection or Escape, because the host reference is used without a null check. MouseSelectionType
 * decides which mouse event counts as a selection; Enter always does.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.DropDown
{
    /// <summary>
    /// Represents standard dropdown list UI shown
    /// within dropdown host window.
    /// </summary>
    public class DropDownList : UserControl, IDropDownList
    {
        //Private members
        private System.ComponentModel.IContainer components;
        private TreeListView treeListView;
        /// <summary>
        /// Until it is set, this holds the enum's default value, which then decides which mouse
        /// event selects.
        /// </summary>
        private EnMouseSelectionType mouseSelectionType;
        private IDropDownHost dropDownHost;

        #region Component designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DropDownList));
            SYSALIN.Controls.Grid.Render.Office2007TreeListRenderer office2007TreeListRenderer1 = new SYSALIN.Controls.Grid.Render.Office2007TreeListRenderer();
            this.treeListView = new SYSALIN.Controls.Grid.TreeListView();
            this.SuspendLayout();
            // 
            // treeListView
            // 
            this.treeListView.AllowDrag = false;
            this.treeListView.AllowReorderColumns = true;
            this.treeListView.AllowResizeColumns = true;
            this.treeListView.AllowResizeRows = false;
            this.treeListView.AllowSort = true;
            this.treeListView.AlphaBackColor = ((byte)(255));
            this.treeListView.AlternatingRowColor = System.Drawing.Color.Empty;
            this.treeListView.AutoGenerateBoundColumns = false;
            this.treeListView.BackColor = System.Drawing.Color.Transparent;
            this.treeListView.BusyWaitImage = ((System.Drawing.Image)(resources.GetObject("treeListView.BusyWaitImage")));
            this.treeListView.BusyWaitText = "Loading data...";
            this.treeListView.ChildRowIndent = 18;
            this.treeListView.ColumnAdjustMode = SYSALIN.Controls.Grid.Data.ColumnAdjustMode.Proportional;
            this.treeListView.ColumnHeadersHeight = 23;
            this.treeListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView.FixedColumnCount = 0;
            this.treeListView.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.treeListView.FontColumnHeader = new System.Drawing.Font("Segoe UI", 8.25F);
            this.treeListView.ForeColor = System.Drawing.Color.Black;
            this.treeListView.GridLineColorHorizontal = System.Drawing.SystemColors.InactiveBorder;
            this.treeListView.GridLineColorVertical = System.Drawing.SystemColors.InactiveBorder;
            this.treeListView.GridLines = SYSALIN.Controls.Grid.Render.GridLines.None;
            this.treeListView.GroupBoxHeight = 35;
            this.treeListView.GroupBoxText = "Drag a column header here to group by that column";
            this.treeListView.GroupHeight = 23;
            this.treeListView.HotTracking = true;
            this.treeListView.HoverBackColor = System.Drawing.SystemColors.HotTrack;
            this.treeListView.Location = new System.Drawing.Point(0, 0);
            this.treeListView.MultiSelect = false;
            this.treeListView.Name = "treeListView";
            this.treeListView.RangeSelect = true;
            office2007TreeListRenderer1.BackColorGroupBox = System.Drawing.Color.LightGray;
            office2007TreeListRenderer1.ColorMoveIndicator = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(128)))));
            office2007TreeListRenderer1.ColorResizeIndicator = System.Drawing.Color.Black;
            office2007TreeListRenderer1.UseSelectionBackColor = false;
            this.treeListView.Renderer = office2007TreeListRenderer1;
            this.treeListView.RenderType = SYSALIN.Controls.Common.EnRenderType.Office2007;
            this.treeListView.RowHeadersWidth = 22;
            this.treeListView.RowHeight = 22;
            this.treeListView.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.treeListView.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.treeListView.SelectionType = SYSALIN.Controls.Grid.Data.SelectionType.Row;
            this.treeListView.ShowColumnHeaders = true;
            this.treeListView.ShowGroupBox = false;
            this.treeListView.ShowRowHeaders = false;
            this.treeListView.ShowSummaryRow = false;
            this.treeListView.Size = new System.Drawing.Size(254, 237);
            this.treeListView.SummaryRowHeight = 45;
            this.treeListView.TabIndex = 0;
            this.treeListView.Text = "treeListView1";
            this.treeListView.TreeColumn = null;
            this.treeListView.TreeMode = true;
            this.treeListView.DoubleClickElement += new SYSALIN.Controls.Grid.Events.DoubleClickEventHandler(this.treeListView_DoubleClickElement);
            this.treeListView.ClickElement += new SYSALIN.Controls.Grid.Events.ClickEventHandler(this.treeListView_ClickElement);
            this.treeListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeListView_KeyPress);
            // 
            // DropDownList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListView);
            this.Name = "DropDownList";
            this.Size = new System.Drawing.Size(254, 237);
            this.ResumeLayout(false);

        }
        #endregion

        public DropDownList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets mouse selection type in dropdown list objects.
        /// </summary>
        public EnMouseSelectionType MouseSelectionType
        {
            set
            {
                // The property is write-only; the comparison only skips assigning a value equal to
                // the current one.
                if (this.mouseSelectionType != value)
                    this.mouseSelectionType = value;
            }
        }

        /// <summary>
        /// Gets reference to the encapsulated treelist view object.
        /// </summary>
        public TreeListView GetTreeListView()
        {
            return this.treeListView;
        }

        /// <summary>
        /// Allows for derived classes to customize treelist columns
        /// of encapsulated treelistview object.
        /// </summary>
        public void AddColumn(SYSALIN.Controls.Grid.Data.TreeListColumn column)
        {
            // Columns are appended in call order; OnSelection reads cell 0, so the first column
            // added supplies the selected text, image and value.
            this.treeListView.Columns.Add(column);
        }

        /// <summary>
        /// Sets reference to the dropdown host window
        /// </summary>
        public void SetHost(IDropDownHost host)
        {
            this.dropDownHost = host;
        }

        /// <summary>
        /// Is called when user requests selection within
        /// dropdown lis control
        /// </summary>
        protected virtual void OnSelection(SYSALIN.Controls.Grid.Data.TreeListElement selectedElement)
        {
            SYSALIN.Controls.Grid.Data.TreeListRow row = selectedElement as SYSALIN.Controls.Grid.Data.TreeListRow;
            // Elements other than rows are ignored, so clicking them does not select anything.
            if (row != null)
            {
                SYSALIN.Controls.Grid.Data.TreeListCell cell = row.Cells[0];
                // Builds the selection only from the row's first cell and hands it to the host.
                this.dropDownHost.DoSelection(new DropDownSelection(cell.Text, cell.CellImage, cell.Value));
            }
        }

        #region Encapsulated treelist event handling methods
        private void treeListView_DoubleClickElement(object sender, SYSALIN.Controls.Grid.Events.TreeListElementEventArgs e)
        {
            // Double-click selects only in DoubleClick mode; in any other mode it does nothing
            // here.
            if (this.mouseSelectionType == EnMouseSelectionType.DoubleClick)
                OnSelection(e.RelatedElement);
        }

        private void treeListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter selects the first selected element, and only when at least one element is
            // selected.
            if (e.KeyChar == '\r' && this.treeListView.SelectedElements.Count > 0)
                OnSelection(this.treeListView.SelectedElements[0]);

            // This check runs apart from the Enter check, so Escape hides the list whether or not
            // anything is selected.
            if (e.KeyChar == 27)    // escape
                this.dropDownHost.HideDropDown();
        }

        private void treeListView_ClickElement(object sender, SYSALIN.Controls.Grid.Events.TreeListElementEventArgs e)
        {
            // A single click selects only in Click mode.
            if (this.mouseSelectionType == EnMouseSelectionType.Click)
                OnSelection(e.RelatedElement);
        }
        #endregion
    }
}
