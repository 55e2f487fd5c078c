/*
 * Lets the user pick which columns of a TreeListView are shown. Create fills an inner two-column
 * tree list with one row per source column, in SortedColumns order. Each row holds a visibility
 * toggle and the column's caption, and keeps a ColumnInfo in its Tag. GetColumnInfos later reads
 * each toggle back into that ColumnInfo, so Create must run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Data;
using System.ComponentModel;
using System.Collections;
using SYSALIN.Controls.Common;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// The UserControl used in the ColumnChooserDlg.
    /// </summary>
    [ToolboxBitmap(typeof(ColumnChooserControl), "SYSALIN.Controls.Grid.Columns.ColumnChooserControl.ico")]
    public class ColumnChooserControl : System.Windows.Forms.UserControl, IColumnChooser
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TreeListView treeListColumns;
        private TreeListColumn colVisible;
        private TreeListColumn colColumn;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            XPTreeListRenderer xTreeListRenderer = new XPTreeListRenderer();
            this.treeListColumns = new TreeListView();
            this.colVisible = new TreeListColumn();
            this.colColumn = new TreeListColumn();
            this.SuspendLayout();
            // 
            // treeListColumns
            // 
            this.treeListColumns.AllowDrag = false;
            this.treeListColumns.AllowReorderColumns = true;
            this.treeListColumns.AllowResizeColumns = true;
            this.treeListColumns.AllowResizeRows = false;
            this.treeListColumns.AllowSort = false;
            this.treeListColumns.AlternatingRowColor = System.Drawing.Color.Empty;
            this.treeListColumns.BackColor = System.Drawing.Color.White;
            this.treeListColumns.ColumnAdjustMode = ColumnAdjustMode.Proportional;
            this.treeListColumns.ColumnHeadersHeight = 23;
            this.treeListColumns.Columns.Add(this.colVisible);
            this.treeListColumns.Columns.Add(this.colColumn);
            this.treeListColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListColumns.FontColumnHeader = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.treeListColumns.GridLineColorHorizontal = System.Drawing.SystemColors.InactiveBorder;
            this.treeListColumns.GridLineColorVertical = System.Drawing.SystemColors.InactiveBorder;
            this.treeListColumns.GridLines = GridLines.None;
            this.treeListColumns.GroupBoxHeight = 35;
            this.treeListColumns.GroupBoxText = "Drag a column header here to group by that column";
            this.treeListColumns.Location = new System.Drawing.Point(0, 0);
            this.treeListColumns.MultiSelect = true;
            this.treeListColumns.Name = "treeListColumns";
            this.treeListColumns.RangeSelect = false;
            xTreeListRenderer.ColorResizeIndicator = System.Drawing.Color.Black;
            this.treeListColumns.Renderer = xTreeListRenderer;
            this.treeListColumns.RowHeadersWidth = 22;
            this.treeListColumns.RowHeight = 22;
            this.treeListColumns.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.treeListColumns.SelectionForeColor = System.Drawing.Color.White;
            this.treeListColumns.SelectionType = SelectionType.Row;
            this.treeListColumns.ShowColumnHeaders = true;
            this.treeListColumns.ShowGroupBox = false;
            this.treeListColumns.ShowRowHeaders = false;
            this.treeListColumns.Size = new System.Drawing.Size(410, 280);
            this.treeListColumns.SortColumn = null;
            this.treeListColumns.TabIndex = 0;
            this.treeListColumns.Text = "treeListView1";
            this.treeListColumns.TreeColumn = this.colVisible;
            this.treeListColumns.TreeMode = true;
            // 
            // colVisible
            // 
            this.colVisible.AlignCellVertical = StringAlignment.Center;
            this.colVisible.AlignCellHorizontal = StringAlignment.Center;
            this.colVisible.AlignHeaderVertical = StringAlignment.Center;
            this.colVisible.AlignHeaderHorizontal = StringAlignment.Center;
            this.colVisible.AllowEdit = false;
            this.colVisible.AllowResize = false;
            this.colVisible.ColumnImage = null;
            this.colVisible.ExpansionBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.colVisible.Grouped = false;
            this.colVisible.MinWidth = 25;
            this.colVisible.ShowCellSelection = false;
            this.colVisible.SortDirection = SortOrder.None;
            this.colVisible.Text = "";
            this.colVisible.Visible = true;
            this.colVisible.Width = 25;
            // 
            // colColumn
            // 
            this.colColumn.AlignCellHorizontal = StringAlignment.Near;
            this.colColumn.AlignCellVertical = StringAlignment.Near;
            this.colColumn.AlignHeaderVertical = StringAlignment.Near;
            this.colColumn.AlignHeaderHorizontal = StringAlignment.Near;
            this.colColumn.AllowEdit = false;
            this.colColumn.AllowResize = true;
            this.colColumn.ColumnImage = null;
            this.colColumn.ExpansionBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.colColumn.Grouped = false;
            this.colColumn.MinWidth = 0;
            this.colColumn.ShowCellSelection = false;
            this.colColumn.SortDirection = SortOrder.None;
            this.colColumn.Text = "Column";
            this.colColumn.Visible = true;
            this.colColumn.Width = 383;
            // 
            // ColumnChooserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListColumns);
            this.Name = "ColumnChooserControl";
            this.Size = new System.Drawing.Size(410, 280);
            this.ResumeLayout(false);

        }
        #endregion
        public ColumnChooserControl()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        public void Create(TreeListView treeListView)
        {
            // Copies direction and renderer type from the source view so that the chooser matches
            // its look; a renderer belongs to one view, so the chooser gets its own.
            treeListColumns.RightToLeft = treeListView.RightToLeft;
            treeListColumns.Renderer = (ITreeListRenderer)Activator.CreateInstance(treeListView.Renderer.GetType());
            foreach (TreeListColumn column in treeListView.Columns.SortedColumns)
            {
                TreeListRow row = new TreeListRow(treeListColumns);
                row.Cells.Add(new BoolImageCell(column.Visible));
                // Columns with no header text fall back to TextNonDisplay, so they still get a
                // label.
                string text = (string.IsNullOrEmpty(column.Text) ? column.TextNonDisplay : column.Text);
                row.Cells.Add(new TreeListCell(text));

                treeListColumns.Rows.Add(row);
                ColumnInfo info = new ColumnInfo();
                info.Column = column;
                info.Visible = column.Visible;

                // Create does not clear existing rows, so a second call lists every column again.
                row.Tag = info;
            }
        }

        /// <inheritdoc />
        public IList<ColumnInfo> GetColumnInfos()
        {
            IList<ColumnInfo> list = new List<ColumnInfo>();
            // Returns the same ColumnInfo objects that Create stored, updated in place, in the
            // current row order.
            foreach (TreeListRow row in treeListColumns.Rows)
            {
                ColumnInfo info = row.Tag as ColumnInfo;
                // Cell 0 is the BoolImageCell added first in Create, and its value becomes the
                // column's chosen visibility.
                info.Visible = Convert.ToBoolean((row.Cells[0] as BoolImageCell).Value);
                list.Add(info);
            }
            return list;
        }
    }
}
