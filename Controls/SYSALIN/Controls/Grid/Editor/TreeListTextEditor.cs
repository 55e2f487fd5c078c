/*
 * A borderless TextBox that edits one grid cell inside an EditorHost. Initialize has to run first,
 * because the key handlers, ApplyEdit and Cell all go through the stored controller. Initialize
 * copies the grid font, centres the text vertically in the host and turns on multiline for
 * word-wrapped cells. It then places the box and narrows or shifts the host according to
 * right-to-left mode and the column's alignment. Key events reach the TreeListView before the
 * TextBox handles them, and ApplyEdit writes Text back to the cell.
 */
namespace SYSALIN.Controls.Grid.Editor
{
    using SYSALIN.Controls.Grid.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public class TreeListTextEditor : TextBox, ITreeListEditor
    {
        private EditorController controller;

        public TreeListTextEditor()
        {
            this.BorderStyle = BorderStyle.None;
            this.AutoSize = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            controller.TreeListView.OnEditorKeyDown(this, e);
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            controller.TreeListView.OnEditorKeyUp(this, e);
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Left and Right skip the base call, so no parent control can consume them as command
        /// keys. They reach the text box as ordinary keys and move the caret.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys keyCode = (Keys)(int)msg.WParam;
            if (keyCode == Keys.Left || keyCode == Keys.Right)
            {
                return false;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public object Data
        {
            get
            {
                return this.Text;
            }
            // A null value is ignored and the previous text stays. Any other value is shown as its
            // ToString, with the caret after its last character.
            set
            {
                if (value != null)
                {
                    this.Text = value.ToString();
                    this.SelectionStart = this.Text.Length;
                }
            }
        }

        public void ApplyEdit()
        {
            // The cell receives the edited string, whatever the column's data type is.
            controller.Cell.Value = this.Data;
            controller.TreeListView.Refresh();
        }

        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void Initialize(EditorController controller)
        {
            this.controller = controller;
            this.Font = this.controller.TreeListView.Font;
            bool rightToLeft = this.controller.TreeListView.RightToLeft == RightToLeft.Yes;
            TreeListCell cell = controller.Cell;
            TreeListColumn column = cell.ParentColumn;
            EditorHost host = controller.Host;
            host.BorderStyle = BorderStyle.FixedSingle;
            host.BackColor = this.BackColor;
            // The text is centred vertically. For example, a host 20 high with TextHeight 14 gives
            // 10 - 7 = 3, and the box then spans y 3 to 17.
            int yPos = (int)(((double)host.Bounds.Height / 2.0) - ((double)controller.TreeListView.TextHeight / 2.0));
            bool wordWrap = cell.WordWrap || column.WordWrap;
            // Wrapped text starts at the top and may use the host's full height.
            if (wordWrap)
            {
                this.WordWrap = true;
                this.Multiline = true;
                yPos = 0;
                this.Height = host.Bounds.Height;
            }
            if (!rightToLeft)
            {
                CalculateBoundsLeftAlign(controller, cell, column, host, yPos, wordWrap);
            }
            else
            {
                CalculateBoundsRightAlign(controller, cell, column, host, yPos, wordWrap);
            }
        }
        
        private void CalculateBoundsRightAlign(EditorController controller,
                                                              TreeListCell cell,
                                                              TreeListColumn column,
                                                              EditorHost host,
                                                              int yPos,
                                                              bool wordWrap)
        {
            // Every alignment keeps x at 0; only the Near case changes the host's width.
            int x = 0;
            switch (column.AlignCellHorizontal)
            {
                case StringAlignment.Near:
                    TextAlign = HorizontalAlignment.Left;
                    x = 0;
                    int padding = 4;
                    if (column == controller.TreeListView.TreeColumn &&
                       controller.TreeListView.TreeMode)
                    {
                        // In the tree column, the host is narrowed by the row's indent plus 18,
                        // plus the base padding of 4.
                        padding += cell.ParentRow.Indent + 18;
                        this.controller.Host.Width = cell.ParentColumn.Bounds.Width - padding;
                    }
                    if (cell.CellImage != null)
                    {
                        // The cell image takes its width plus 4 off the host on top of any tree
                        // padding.
                        this.controller.Host.Width -= controller.Cell.CellImage.Width + 4;
                    }
                    break;
                case StringAlignment.Center:
                    TextAlign = HorizontalAlignment.Center;
                    break;
                case StringAlignment.Far:
                    TextAlign = HorizontalAlignment.Right;
                    break;
            }
            // The right edge stays 3 pixels inside the host.
            this.Bounds = Rectangle.FromLTRB(x, yPos, host.Bounds.Width - 3, host.Bounds.Height - yPos);
        }

        private void CalculateBoundsLeftAlign(EditorController controller,
                                                              TreeListCell cell,
                                                              TreeListColumn column,
                                                              EditorHost host,
                                                              int yPos,
                                                              bool wordWrap)
        {
            int x = 0;
            switch (column.AlignCellHorizontal)
            {
                case StringAlignment.Near:
                    TextAlign = HorizontalAlignment.Left;
                    // Wrapped text gets a left inset of 1 and single-line text an inset of 4.
                    x = wordWrap ? 1 : 4;
                    int padding = 0;
                    if (column == controller.TreeListView.TreeColumn &&
                       controller.TreeListView.TreeMode)
                    {
                        padding += cell.ParentRow.Indent + 18;
                        // Example: indent 16 and column left 100 give a padding of 34, so the host
                        // starts at 134.
                        this.controller.Host.Left = padding + cell.ParentColumn.Bounds.Left;
                    }
                    if (cell.ParentRow.ParentGroup != null &&
                        cell.ParentColumn.VisibleIndex == 0)
                    {
                        padding += cell.ParentRow.ParentGroup.Bounds.Left;
                        // This overwrites the tree-column position, putting the host at the
                        // accumulated padding rather than relative to the column.
                        this.controller.Host.Left = padding;
                    }
                    if (cell.CellImage != null)
                    {
                        padding += controller.Cell.CellImage.Width + 2;
                        // The host moves right past the image plus a 2-pixel gap.
                        this.controller.Host.Left += controller.Cell.CellImage.Width + 2;
                    }
                    // The width shrinks by everything the left edge moved, so the host's right
                    // edge stays where it was.
                    this.controller.Host.Width -= padding;
                    break;
                case StringAlignment.Center:
                    TextAlign = HorizontalAlignment.Center;
                    break;
                case StringAlignment.Far:
                    TextAlign = HorizontalAlignment.Right;
                    break;
            }
            this.Bounds = Rectangle.FromLTRB(x, yPos, host.Bounds.Width, host.Bounds.Height - yPos);
        }

        public TreeListCell Cell
        {
            get
            {
                return controller.Cell;
            }
        }
    }
}
