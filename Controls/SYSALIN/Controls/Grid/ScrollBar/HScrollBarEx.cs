using System.ComponentModel;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.ScrollBar
{
    /// <summary>
    /// Horizontal scroll bar of the grid, the stack panel and the repeater. It is a WinForms
    /// HScrollBar (the stack panel accepts only WinForms scroll bars) that carries the renderer
    /// chosen by its host and the step used for the mouse wheel.
    /// </summary>
    [ToolboxItem(false)]
    public class HScrollBarEx : HScrollBar
    {
        private ScrollBarExRenderer renderer = new ScrollBarExRenderer();
        private int wheelSize = 1;

        /// <summary>
        /// Gets/Sets the renderer of the scroll bar
        /// </summary>
        [Browsable(false)]
        public ScrollBarExRenderer Renderer
        {
            get { return renderer; }
            set { renderer = value; Invalidate(); }
        }

        /// <summary>
        /// Gets/Sets the number of positions one mouse wheel step scrolls
        /// </summary>
        [DefaultValue(1)]
        public int WheelSize
        {
            get { return wheelSize; }
            set { wheelSize = value; }
        }
    }
}
