/*
 * Draws a segmented progress bar. It paints a white rounded frame with a dark outline and a light
 * inner outline, then a green fill sized by where value lies between min and max. The fill is
 * shaded with one-pixel lines and cut into segments by white separators. A horizontal bar fills
 * from the left and a vertical one from the bottom up. All sizes come from the two padding fields
 * and PartsWidth, and the pens created for a call are disposed at its end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Slider
{
    public class ProgressBarRendererXP : ProgressBarRendererBase
    {
        #region Members.

        /// <summary>
        /// Inset of the frame from bounds (left, top, right, bottom): a 100 by 20 bounds gives a
        /// frame at offset (2, 3) sized 96 by 14.
        /// </summary>
        private Padding padding = new Padding(2, 3, 2, 3);
        /// <summary>
        /// Inset of the green fill, measured from bounds directly and not from the frame.
        /// </summary>
        private Padding paddingBar = new Padding(5, 5, 4, 4);
        /// <summary>
        /// Length in pixels of one segment between white separators.
        /// </summary>
        private int partsWidth = 10;

        #endregion

        #region Constructors.

        public ProgressBarRendererXP()
        {

        }
        #endregion

        #region Properties.

        public int PartsWidth
        {
            get
            {
                return partsWidth;
            }
            set
            {
                // Negative values are stored as 0, and 0 makes DrawBar draw no separators because
                // its segment count stays 0.
                if (value <= 0)
                {
                    partsWidth = 0;
                    return;
                }
                partsWidth = value;
            }
        }
        #endregion

        #region Methods.

        public override void DrawBar(Graphics g, Rectangle bounds, Orientation orientation, int min, int max, int value)
        {
            Pen penBlack = new Pen(Color.Black);
            Pen penWhite = new Pen(Color.White);
            Pen penBlackTwo = new Pen(Color.FromArgb(199, 199, 199));

            // Calc the real size of the control.
            Rectangle backRect = new Rectangle(bounds.Left + padding.Left, bounds.Top + padding.Top,
                                               bounds.Width - padding.Left - padding.Right,
                                               bounds.Height - padding.Top - padding.Bottom);
            
            // Each path is disposed after use and rebuilt for the inner outline one pixel further
            // in.
            GraphicsPath path = GraphicUtil.RoundRect(backRect, 2);
            using (SolidBrush br = new SolidBrush(Color.White))
            {
                g.FillPath(br, path);
            }
            g.DrawPath(penBlack, path);
            path.Dispose();
            Rectangle outsideRect = new Rectangle(backRect.Left + 1, backRect.Top + 1, backRect.Width - 2, backRect.Height - 2);
            path = GraphicUtil.RoundRect(outsideRect, 2);
            g.DrawPath(penBlackTwo, path);
            path.Dispose();

            int width = 0;

            // Nothing is filled when value is zero or negative, even if min is below zero; only
            // the frame is drawn.
            if (value > 0)
            {
                double total = max - min;
                double position = 0;
                // When max does not exceed min, position stays 0 and the fill gets zero length
                // instead of dividing by zero.
                if (total > 0)
                {
                    position = (value - min) / total;
                }
                width = 0;
                using (SolidBrush verticalGradientBrush = new SolidBrush(Color.FromArgb(131, 174, 118)))
                {
                    Rectangle rect = Rectangle.Empty;

                    if (orientation == Orientation.Horizontal)
                    {
                        // Example: bounds 100 by 20, min 0, max 100, value 50 gives position 0.5
                        // and width (100 - 5 - 4) * 0.5 = 45 after truncation, so the fill is 45
                        // by 11 at (X + 5, Y + 5).
                        width = (int)((bounds.Width - paddingBar.Left - paddingBar.Right) * position);
                        rect = new Rectangle(bounds.X + paddingBar.Left, bounds.Y + paddingBar.Top,
                                                    width, bounds.Height - paddingBar.Top - paddingBar.Bottom);
                    }
                    else
                    {
                        width = (int)((bounds.Height - paddingBar.Top - paddingBar.Bottom) * position);
                        // The fill's bottom edge stays at bounds.Bottom - 5 and its top rises with
                        // width: with Bottom 100 and width 45 the fill spans y 50 to 95.
                        rect = new Rectangle(bounds.X + paddingBar.Left, bounds.Bottom - paddingBar.Bottom - 1 - width,
                                            bounds.Width - paddingBar.Right - paddingBar.Left, width);
                    }

                    g.FillRectangle(verticalGradientBrush, rect);
                    // Rows 0 to 5 from the top of a horizontal fill (columns from the left of a
                    // vertical one) get lighter lines as a highlight; the lines at pos - 1, pos -
                    // 2 and pos - 5 shade the opposite edge.
                    DrawLine(g, rect, 0, 179, 149, 142, orientation);
                    DrawLine(g, rect, 1, 153, 200, 142, orientation);
                    DrawLine(g, rect, 2, 164, 212, 152, orientation);
                    DrawLine(g, rect, 3, 195, 227, 186, orientation);
                    DrawLine(g, rect, 4, 164, 212, 152, orientation);
                    DrawLine(g, rect, 5, 141, 188, 130, orientation);

                    int pos = (orientation == Orientation.Horizontal) ? rect.Height : rect.Width;
                    DrawLine(g, rect, pos - 1, 152, 200, 140, orientation);
                    DrawLine(g, rect, pos - 2, 143, 188, 130, orientation);
                    DrawLine(g, rect, pos - 5, 118, 166, 106, orientation);
                    if (orientation == Orientation.Horizontal)
                    {
                        // Separators go at each whole multiple of the segment length from the
                        // fill's start, 2 pixels wide and across the full inner height: with the
                        // 45-pixel fill above and PartsWidth 10 there are four, at X + 14, 24, 34
                        // and 44. A segment longer than the fill is cut to the fill length, which
                        // gives a single separator near its end.
                        int partWidth = (PartsWidth >= rect.Width) ? rect.Width : PartsWidth;
                        int count = 0;

                        if (partWidth > 0)
                        {
                            count = rect.Width / partWidth;
                        }
                        penWhite.Width = 2f;
                        for (int i = 1; i <= count; i++)
                        {
                            g.DrawLine(penWhite, 
                                bounds.X + (i * partWidth) + paddingBar.Left - 1, 
                                bounds.Y + paddingBar.Top,
                                bounds.X + (i * partWidth) + paddingBar.Left - 1, 
                                bounds.Y + bounds.Height - paddingBar.Bottom);
                        }
                    }
                    else
                    {
                        // Vertical separators are counted upward from the fill's bottom: with
                        // Bottom 100 and segments of 10 they lie at y 87, 77 and so on.
                        int partHeight = (PartsWidth >= rect.Height) ? rect.Height : PartsWidth;
                        int count = 0;

                        if (partHeight > 0)
                        {
                            count = rect.Height / partHeight;
                        }
                        penWhite.Width = 2f;
                        for (int i = 1; i <= count; i++)
                        {
                            g.DrawLine(penWhite, 
                                bounds.X + paddingBar.Left, 
                                bounds.Bottom - paddingBar.Bottom + 1 - (i * partHeight),
                                bounds.Right - paddingBar.Right, 
                                bounds.Bottom - paddingBar.Bottom + 1 - (i * partHeight));
                        }
                    }
                }
            }
            penBlack.Dispose();
            penBlackTwo.Dispose();
            penWhite.Dispose();
        }

        /// <summary>
        /// px is an offset from the rectangle's top for horizontal bars and from its left for
        /// vertical ones; the line spans the whole length of the fill.
        /// </summary>
        private void DrawLine(Graphics gc, Rectangle backRect, int px, int r, int g, int b, Orientation orientation)
        {
            using (Pen pen = new Pen(Color.FromArgb(r, g, b)))
            {
                if (orientation == Orientation.Horizontal)
                {
                    gc.DrawLine(pen, backRect.X, backRect.Y + px, backRect.Width + backRect.X - 1, backRect.Y + px);
                }
                else
                {
                    gc.DrawLine(pen, backRect.X + px, backRect.Top, backRect.X + px, backRect.Bottom - 1);
                }
            }
        }
        #endregion
    }
}
