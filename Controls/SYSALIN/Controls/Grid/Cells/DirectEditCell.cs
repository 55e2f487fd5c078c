/*
 * The filter-row cell of TreeListDirectEditColumn: typed characters go straight into the cell's
 * value, without opening an editor. Backspace removes the last character and Delete clears it.
 */
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Cells
{
    public class DirectEditCell : Data.TreeListCell
    {
        public DirectEditCell()
        {
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            string text = Value.ToString();
            if (e.KeyChar == '\b')
            {
                if (text.Length > 0)
                    Value = text.Substring(0, text.Length - 1);
            }
            else if (!char.IsControl(e.KeyChar))
            {
                Value = text + e.KeyChar;
            }
            else
            {
                return;
            }
            e.Handled = true;
        }

        public override void OnKeyDown(Keys keys)
        {
            if (keys == Keys.Delete)
                Value = "";
        }
    }
}
