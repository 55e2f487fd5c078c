/*
 * Edits one tree list cell as text in a button text box placed inside an editor host. Initialize
 * must run first: it keeps the controller, takes the view's font, matches colors, turns on
 * multi-line for wrapped cells and fits the host and this control to the cell. Data brings the
 * cell value in as text, and ApplyEdit writes that text back to the cell and repaints the view.
 */
using SYSALIN.Controls.Grid.Data;
using System.Windows.Forms;
using System.Drawing;
using SYSALIN.Controls.Grid.Text;

namespace SYSALIN.Controls.Grid.Editor
{
    /// <summary>
    /// Specialized editor
    /// </summary>
    public class TreeListButtonTextEditor : ButtonTextBox, ITreeListEditor
    {
        private EditorController controller = null;

        /// <summary>
        /// Gets/Sets the editable data
        /// </summary>
        public object Data
        {
            // Always returns a string, so ApplyEdit stores the cell value as text whatever its
            // original type.
            get { return this.Text; }
            set
            {
                // set the text
                if (value != null)
                {
                    this.Text = value.ToString();
                    this.GetTextBox().SelectionStart = this.Text.Length;
                }
            }
        }

        /// <summary>
        /// Gets the cell editor is on
        /// </summary>
        public TreeListCell Cell
        {
            get { return this.controller.Cell; }
        }

        /// <summary>
        /// Initializes the editor
        /// </summary>
        /// <param name="controller"></param>
        public void Initialize(EditorController controller)
        {
            this.controller = controller;

            // set font
            this.Font = this.controller.TreeListView.Font;

            // Initialize controls
            TreeListCell Cell = controller.Cell;
            TreeListColumn column = Cell.ParentColumn;

            // setup defaults
            EditorHost host = controller.Host;
            host.BorderStyle = BorderStyle.FixedSingle;
            host.BackColor = this.GetTextBox().BackColor;

            // set border color
            this.BorderColor = host.BackColor;
            
            // bounds
            bool wrap = Cell.WordWrap || column.WordWrap;
            // Wrapping is on when either the cell or its column asks for it; the editor then takes
            // the host's full height to show several lines.
            if (wrap == true)
            {
                this.MultiLine = true;
                Height = host.Bounds.Height;
            }

            // this calculates the bounds and alignment for the current cell
            this.CalculateBounds(controller, Cell, column, host, wrap);
        }

        /// <summary>
        /// Calculates the boundaries
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="host"></param>
        protected virtual void CalculateBounds(EditorController controller, TreeListCell cell, TreeListColumn column, EditorHost host, bool wordWrap)
        {
            // create bounds
            this.controller.Host.Left += 3;
            // The host moves 3 pixels right and narrows by the same 3, keeping its right edge;
            // e.g. left 100, width 120 becomes left 103, width 117.
            this.controller.Host.Width -= 3;

            // handle horizontal alignment
            switch (column.AlignCellHorizontal)
            {
                case StringAlignment.Near:
                    this.GetTextBox().TextAlign = HorizontalAlignment.Left;

                    // grid relative
                    int nLeft = 0;

                    // tree
                    if ((object)column == (object)controller.TreeListView.TreeColumn && this.controller.TreeListView.TreeMode == true)
                    {
                        // For the tree column in tree mode, the text starts after the row indent
                        // plus 18 pixels, measured from the column's left edge.
                        nLeft += cell.ParentRow.Indent + 18;
                        this.controller.Host.Left = nLeft + cell.ParentColumn.Bounds.Left;
                    }

                    // group specific
                    if (cell.ParentRow.ParentGroup != null && cell.ParentColumn.VisibleIndex == 0)
                    {
                        nLeft += cell.ParentRow.ParentGroup.Bounds.Left;
                        // In a grouped row's first visible column, the host is aligned to the
                        // group's left edge plus any tree indent.
                        this.controller.Host.Left = nLeft;
                    }

                    // image
                    if (cell.CellImage != null)
                    {
                        nLeft += this.controller.Cell.CellImage.Width + 2;
                        this.controller.Host.Left += this.controller.Cell.CellImage.Width + 2;
                    }

                    // adjust editor
                    this.controller.Host.Width -= nLeft;
                    break;

                case StringAlignment.Center:
                    this.GetTextBox().TextAlign = HorizontalAlignment.Center;
                    break;

                case StringAlignment.Far:
                    this.GetTextBox().TextAlign = HorizontalAlignment.Right;
                    break;
            }

            // bounds
            this.Bounds = Rectangle.FromLTRB(-1, -1, host.Bounds.Width, host.Bounds.Height);            
        }

        /// <summary>
        /// Handles the actions required when editing has been completed
        /// </summary>
        public void ApplyEdit()
        {
            // set the control value back
            this.controller.Cell.Value = this.Data;
            this.controller.TreeListView.Refresh();
        }

        /// <summary>
        /// Handles the initialization of editing
        /// </summary>
        public void BeginEdit()
        {
        }

        /// <summary>
        /// Handles the cancellation of editing
        /// </summary>
        public void CancelEdit()
        {
        }

        /// <summary>
        /// Designer layout
        /// </summary>
        private void InitializeComponent()
        {
            this.panText.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreeListButtonTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "TreeListButtonTextEditor";
            this.Size = new System.Drawing.Size(213, 24);
            this.panText.ResumeLayout(false);
            this.panText.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
