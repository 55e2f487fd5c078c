using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Slider
{
    /// <summary>
    /// This class represents a ProgressBarRendererBase
    /// </summary>
    public abstract class ProgressBarRendererBase
    {
        /// <summary>
        /// This function draws the progressbar
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="bounds">Bounds</param>
        /// <param name="orientation">Orientation</param>
        /// <param name="min">Min Value</param>
        /// <param name="max">Max Value</param>
        /// <param name="value">Selected Value</param>
        public abstract void DrawBar(Graphics g, Rectangle bounds, Orientation orientation, int min, int max, int value);

    
        private void DrawLine(Graphics gc, Rectangle backRect, int px, int r, int g, int b, Orientation orientation)
        {
            using (Pen pen = new Pen(Color.FromArgb(r, g, b)))
            {
                if (orientation == Orientation.Horizontal)
                    gc.DrawLine(pen, backRect.X, backRect.Y + px, backRect.Width + backRect.X - 1, backRect.Y + px);
                else
                    gc.DrawLine(pen, backRect.X + px, backRect.Top, backRect.X + px, backRect.Bottom - 1);
            }
        }
    }
}
