/*
 * Column filter panel with a caption label and a FilterTextBox, shown by the grid for one column.
 * Initialize must be called first: it stores the grid and the column and loads the column's
 * current filter value into the text box. When the text box reports a change of search state,
 * ApplyFilter writes IsApplied and Value into the column's filter. It then has the grid hide the
 * filter panel, reset and reapply the global and column filters over its rows, and repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Data;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// Standard filter control that serves text filter needs for 
    /// columns.
    /// </summary>
    [ToolboxItem(false)]
    public class TextFilterControl : BorderControlBase,
        IFilterControl
    {
        //Private members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblFilterText;
        private FilterTextBox filterTextBox;
        /// <summary>
        /// Set by Initialize; it stays null until then, and ApplyFilter dereferences it.
        /// </summary>
        private TreeListColumn column;
        /// <summary>
        /// Set by Initialize; ApplyFilter calls this grid to hide the panel and rerun the filters.
        /// </summary>
        private TreeListView treeList;
        
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.lblFilterText = new System.Windows.Forms.Label();
            this.filterTextBox = new SYSALIN.Controls.Grid.Filter.FilterTextBox();
            this.SuspendLayout();
            // 
            // lblFilterText
            // 
            this.lblFilterText.AutoSize = true;
            this.lblFilterText.Location = new System.Drawing.Point(13, 9);
            this.lblFilterText.Name = "lblFilterText";
            this.lblFilterText.Size = new System.Drawing.Size(149, 13);
            this.lblFilterText.TabIndex = 0;
            this.lblFilterText.Text = "Filter-condition for this column:";
            // 
            // filterTextBox
            // 
            this.filterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterTextBox.ApplyOnTextChange = false;
            this.filterTextBox.BackColor = System.Drawing.Color.White;
            this.filterTextBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.filterTextBox.Location = new System.Drawing.Point(16, 25);
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Size = new System.Drawing.Size(253, 20);
            this.filterTextBox.State = SYSALIN.Controls.Grid.Filter.SearchState.Search;
            this.filterTextBox.TabIndex = 4;
            this.filterTextBox.SearchStateChanged += new System.EventHandler<SYSALIN.Controls.Grid.Filter.SearchFilterEventArgs>(this.filterTextBox_SearchStateChanged);
            // 
            // TextFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.filterTextBox);
            this.Controls.Add(this.lblFilterText);
            this.Name = "TextFilterControl";
            this.Size = new System.Drawing.Size(283, 66);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
        /// <summary>
        /// Default contructor
        /// </summary>
        public TextFilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when host grid control initializes its filters.
        /// </summary>
        /// <param name="treeList">Host grid control</param>
        /// <param name="column">Column related this filter</param>
        public virtual void Initialize(TreeListView treeList, TreeListColumn column)
        {
            this.treeList = treeList;
            this.column = column;

            // A null filter value shows as an empty box; any other value is shown through
            // ToString.
            string valueText = column.Filter.Value == null ? "" : column.Filter.Value.ToString();
            this.filterTextBox.Text = valueText;
            // The box state follows whether a value exists: empty text gives Search, anything else
            // gives Searching.
            this.filterTextBox.SetStateInternal(string.IsNullOrEmpty(valueText) ? SearchState.Search : SearchState.Searching);
        }

        /// <summary>
        /// Gets or sets caption of this filter control.
        /// </summary>
        public string Caption
        {
            get { return this.lblFilterText.Text; }
            set { this.lblFilterText.Text = value; }
        }

        /// <summary>
        /// Gets reference to the embedded textbox
        /// </summary>
        /// <returns>reference to the embedded textbox</returns>
        public FilterTextBox GetFilterTextBox()
        {
            return this.filterTextBox;
        }

        /// <summary>
        /// Called when this filter applied
        /// </summary>
        /// <param name="applied">a flag indicating whether this filter is
        /// applied or released</param>
        protected virtual void ApplyFilter(bool applied)
        {
            //Update column filter properties
            this.column.Filter.IsApplied = applied;
            // An applied filter takes the typed text as its value; a released filter has its value
            // set back to null.
            if (applied)
                this.column.Filter.Value = this.filterTextBox.Text;
            else
                this.column.Filter.Value = null;

            //Update grid to reflect filter result
            this.treeList.HideColumnFilter();
            // Resets filtering on the grid rows, then applies the global filter, then the column
            // filters, in that order.
            this.treeList.ResetFilters(this.treeList.Rows);
            this.treeList.ApplyGlobalFilter();
            this.treeList.ApplyColumnFilters(this.treeList.Rows);

            //Repaint
            this.treeList.Invalidate();
        }

        private void filterTextBox_SearchStateChanged(object sender, SearchFilterEventArgs e)
        {
            // Only the Searching state applies the filter; every other state releases it.
            this.ApplyFilter(e.State == SearchState.Searching);
        }

        /// <summary>
        /// Moves focus into the inner text box when the panel loads, so the user can type right
        /// away.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //Focus on textbox.
            this.filterTextBox.GetTextBox().Focus();

            base.OnLoad(e);
        }
    }
}
