/*
 * Paints a splitter's background as one flat light-blue fill. The constructor sets the grip
 * colour, and both orientation overrides pass through DrawBackground, so vertical and horizontal
 * splitters look the same whatever the mouse state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYSALIN.Controls.Misc
{
    /// <summary>
    /// Renders the splitter in Office 2007 style.
    /// </summary>
    [ToolboxItem(false)]
    public class Office2007SplitterRenderer : SplitterRendererBase
    {
        public Office2007SplitterRenderer()
        {
            GripColor = Color.FromArgb(102, 148, 208);
        }

        public override void DrawBackgroundVertical(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {

            DrawBackground(g, rectSplitter, mouseState, LinearGradientMode.Horizontal);

        }

        /// <summary>
        /// Fills the whole splitter rectangle with a solid brush and returns that same rectangle;
        /// the gradient mode is passed in but does not affect the fill.
        /// </summary>
        private Rectangle DrawBackground(Graphics g, Rectangle rectSplitter, MouseState mouseState, LinearGradientMode gradMode)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(202, 227, 255)))
            {
                g.FillRectangle(brush, rectSplitter);
            }
            return rectSplitter;
        }

        public override void DrawBackgroundHorizontal(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {

            DrawBackground(g, rectSplitter, mouseState, LinearGradientMode.Vertical);


        }
    }
}
