/*
 * Draws the splitter bar as a flat fill in its own BackColor instead of the system colour, and
 * leaves the arrow and dots to the base grip drawing. The grip is grey, and ApplyColorScheme sets
 * the colour the grip takes on hover.
 */
using System.ComponentModel;
using System.Drawing;
using SYSALIN.Controls.Grid.Render;

namespace SYSALIN.Controls.Misc
{
    /// <summary>
    /// Renders the splitter in Metro style: a flat bar with the grip in the scheme's colour.
    /// </summary>
    [ToolboxItem(false)]
    public class MetroSplitterRenderer : SplitterRendererBase
    {
        private Color _backColor = Color.White;

        public MetroSplitterRenderer()
        {
            // This grey replaces the base class's default grip colour for the normal, non-hover
            // state.
            GripColor = Color.FromArgb(140, 140, 140);
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        public void ApplyColorScheme(MetroScheme colorScheme)
        {
            // Only the hover colour changes, except for Black, which also sets the background.
            // Schemes not listed leave both colours as they were.
            switch (colorScheme)
            {
                case MetroScheme.Orange:
                    GripColorHover = Color.FromArgb(255, 163, 26);
                    break;
                case MetroScheme.Red:
                    GripColorHover = Color.FromArgb(200, 100, 70);
                    break;
                case MetroScheme.Blue:
                    GripColorHover = Color.FromArgb(70, 100, 200);
                    break;
                case MetroScheme.Black:
                    _backColor = Color.Black;
                    GripColorHover = Color.White;
                    break;
            }
        }

        public override void DrawBackgroundVertical(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            // mouseState is not read here, so the bar keeps the same fill while the mouse is over
            // it.
            using (SolidBrush brush = new SolidBrush(_backColor))
            {
                g.FillRectangle(brush, rectSplitter);
            }
        }

        public override void DrawBackgroundHorizontal(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            // The fill does not depend on orientation, so the horizontal bar reuses the vertical
            // drawing.
            DrawBackgroundVertical(g, rectSplitter, mouseState);
        }
    }
}
