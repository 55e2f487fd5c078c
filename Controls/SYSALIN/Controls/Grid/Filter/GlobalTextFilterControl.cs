/*
 * Wraps a FilterTextBox, docked to fill a padded border control, as a search box that drives the
 * global text filter of the TreeListView assigned to TreeList. Each search-state change of the
 * text box copies its trimmed text into the grid's GlobalFilter and then reapplies the filters on
 * the grid's rows, so TreeList must be set before the user types. The back color shows the state:
 * the focus color while the box has focus or while a filter is active, and the saved color
 * otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// A self contained global filter.
    /// </summary>
    [ToolboxBitmap(typeof(GlobalTextFilterControl), "SYSALIN.Controls.Grid.Filter.GlobalTextFilterControl.ico")]
    [ToolboxItem(true)]
    public class GlobalTextFilterControl : BorderControlBase
    {
        /// <summary>
        /// Highlight used while the box has focus, and kept while a filter is applied.
        /// </summary>
        private Color focusBackColor = Color.FromArgb(245, 190, 90);
        private TreeListView treeList = null;
        /// <summary>
        /// Back color saved on focus, so it can be restored when the search returns to its idle
        /// state.
        /// </summary>
        private Color backColorOld = System.Drawing.SystemColors.Control;
        private System.ComponentModel.IContainer components = null;
        private FilterTextBox filterTextBox;


        /// <summary>
        /// Returns or sets the back color of the control when the textbox 
        /// has the focus.
        /// </summary>
        public Color FocusBackColor 
        { 
            get 
            { 
                return focusBackColor; 
            }
            set 
            {
                if (focusBackColor != value) focusBackColor = value;
            }
        }

        /// <summary>
        /// Returns or sets the grid to which the filter applys.
        /// </summary>
        public TreeListView TreeList
        {
            get
            {
                return treeList;
            }
            set
            {
                treeList = value;
            }
        }


        /// <summary>
        /// Returns the TextBox inside the control.
        /// Is used for further setting of properties.
        /// </summary>
        /// <returns></returns>
        public FilterTextBox GetTextBox()
        {
            return filterTextBox;
        }



        /// <summary>
        /// The constructor.
        /// </summary>
        public GlobalTextFilterControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Override the paint event.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// SearchGotFocus handler of the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterTextBox_SearchGotFocus(object sender, EventArgs e)
        {
            // The color is saved only in the Search state. Once a filter is active, the back color
            // already is the focus color, and saving it then would make the focus color the one
            // restored later.
            if (filterTextBox.State == SearchState.Search)
                backColorOld = BackColor;
            
            BackColor = FocusBackColor;
        }

        /// <summary>
        /// SearchLostFocus handler of the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterTextBox_SearchLostFocus(object sender, EventArgs e)
        {
            // In any other state the focus color stays after focus leaves, so an applied filter
            // stays marked.
            if (filterTextBox.State == SearchState.Search)
                BackColor = backColorOld;
        }


        /// <summary>
        /// SearchStateChanged handler of the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterTextBox_SearchStateChanged(object sender, SearchFilterEventArgs e)
        {
            // Filtering needs a grid, so an unassigned TreeList throws here on the first state
            // change.
            if (treeList == null) throw new ArgumentException("Property TreeList not assigned");

            if (e.State == SearchState.Search)
            {
                BackColor = backColorOld;
                // Back in the Search state, the text is reset before its trimmed text becomes the
                // filter value, and the global filter is switched off. All row filters are then
                // reset and only the column filters are reapplied.
                filterTextBox.ResetText();
                treeList.GlobalFilter.Value = filterTextBox.Text.Trim();
                treeList.GlobalFilter.IsApplied = false;
                treeList.ResetFilters(treeList.Rows);   
                treeList.ApplyColumnFilters(treeList.Rows);
            }
            else
            {
                BackColor = FocusBackColor;
                treeList.GlobalFilter.Value = filterTextBox.Text.Trim();
                treeList.GlobalFilter.IsApplied = true;
                // The global filter is applied first and the column filters after it, so both
                // narrow the rows together.
                treeList.ApplyGlobalFilter();
                treeList.ApplyColumnFilters(treeList.Rows);    
            }
            // Repaint the grid so the changed row set shows.
            treeList.Invalidate();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalTextFilterControl));
            this.filterTextBox = new FilterTextBox();
            this.SuspendLayout();
            // 
            // filterTextBox
            // 
            this.filterTextBox.ApplyOnTextChange = true;
            this.filterTextBox.BackColor = System.Drawing.Color.White;
            this.filterTextBox.BorderColor = System.Drawing.Color.FromArgb(165, 172, 181);
            this.filterTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTextBox.EmptyText = "";
            this.filterTextBox.EmptyTextForeColor = System.Drawing.Color.Gray;
            this.filterTextBox.ImageSearch = ((System.Drawing.Image)(resources.GetObject("filterTextBox.ImageSearch")));
            this.filterTextBox.ImageSearching = ((System.Drawing.Image)(resources.GetObject("filterTextBox.ImageSearching")));
            this.filterTextBox.Location = new System.Drawing.Point(10, 10);
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.OffsetIcon = new System.Drawing.Point(1, 1);
            this.filterTextBox.OffsetText = new System.Drawing.Point(3, 4);
            this.filterTextBox.Size = new System.Drawing.Size(347, 21);
            this.filterTextBox.State = SearchState.Search;
            this.filterTextBox.TabIndex = 0;
            this.filterTextBox.SearchGotFocus += new System.EventHandler(this.filterTextBox_SearchGotFocus);
            this.filterTextBox.SearchLostFocus += new System.EventHandler(this.filterTextBox_SearchLostFocus);
            this.filterTextBox.SearchStateChanged += new System.EventHandler<SearchFilterEventArgs>(this.filterTextBox_SearchStateChanged);
            // 
            // GlobalTextFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterTextBox);
            this.DoubleBuffered = true;
            this.Name = "GlobalTextFilterControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(367, 39);
            this.ResumeLayout(false);
        }
    }
}
