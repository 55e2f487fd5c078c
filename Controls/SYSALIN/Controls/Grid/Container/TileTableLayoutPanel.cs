/*
 * A TableLayoutPanel subclass that adds no behavior of its own.
 */
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Container
{
    public class TileTableLayoutPanel : TableLayoutPanel
    {
        public TileTableLayoutPanel()
        {
        }
    }
}
