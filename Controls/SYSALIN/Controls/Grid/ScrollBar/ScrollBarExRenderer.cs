/*
 * Paints the parts of a scroll bar from colour tables filled in the constructor, with one virtual
 * method per part so a subclass can change the colours or redraw a whole part. Thumb and arrow
 * colours are picked by state through a row index (0 normal, 1 pressed, 2 hot), while the
 * background and track use fixed colours. Every gradient goes through FillGradient, which skips
 * empty rectangles and shades across the bar's thickness. DrawArrowButton takes a freshly built
 * down-arrow bitmap from GetArrowDownButtonImage, turns it to the button's direction and disposes
 * it after drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.ScrollBar
{
    /// <summary>
    /// Default scroll bar renderer: draws background, track, thumb and arrow buttons from its colour
    /// tables. The first index of the [3, 8] tables is the state: 0 normal, 1 pressed, 2 hot.
    /// Subclasses (Office2010, Metro) fill the tables with their own colours or override the methods.
    /// </summary>
    public class ScrollBarExRenderer
    {
        #region fields
        /// <summary>
        /// Indexed [state, shade]; the drawing methods read shades 2 and 6 as the gradient ends and
        /// shade 7 as the thumb border and grip colour.
        /// </summary>
        protected Color[,] thumbColors = new Color[3, 8];
        protected Color[,] arrowColors = new Color[3, 8];
        /// <summary>
        /// Index 0 is the background border and indexes 1 and 3 are its gradient ends; the pressed
        /// track uses index 1 of trackColors.
        /// </summary>
        protected Color[] backgroundColors = new Color[5];
        protected Color[] trackColors = new Color[2];
        protected Color[] arrowBorderColors = new Color[4];
        #endregion

        #region constructor
        /// <summary>
        /// Creates the renderer with a light blue-grey default scheme
        /// </summary>
        public ScrollBarExRenderer()
        {
            Color[] thumb = { Color.FromArgb(21, 66, 139), Color.FromArgb(250, 252, 255), Color.FromArgb(226, 236, 250), Color.FromArgb(213, 226, 245), Color.FromArgb(200, 216, 240), Color.FromArgb(188, 207, 235), Color.FromArgb(174, 196, 230), Color.FromArgb(120, 148, 186) };
            Color[] arrow = { Color.FromArgb(180, 198, 222), Color.FromArgb(196, 212, 234), Color.FromArgb(240, 245, 252), Color.FromArgb(226, 236, 250), Color.FromArgb(213, 226, 245), Color.FromArgb(226, 236, 250), Color.FromArgb(236, 242, 250), Color.FromArgb(244, 248, 252) };
            // Row 0 takes the base colours unchanged, row 1 (pressed) darkens them with factor
            // 0.05 and row 2 (hot) with 0.10.
            for (int state = 0; state < 3; state++)
            {
                for (int i = 0; i < 8; i++)
                {
                    // pressed and hot are a shade darker than normal
                    thumbColors[state, i] = state == 0 ? thumb[i] : ControlPaint.Dark(thumb[i], 0.05f * state);
                    arrowColors[state, i] = state == 0 ? arrow[i] : ControlPaint.Dark(arrow[i], 0.05f * state);
                }
            }
            backgroundColors[0] = Color.FromArgb(205, 218, 236);
            backgroundColors[1] = Color.FromArgb(219, 229, 243);
            backgroundColors[2] = Color.FromArgb(226, 235, 246);
            backgroundColors[3] = Color.FromArgb(234, 241, 250);
            backgroundColors[4] = Color.FromArgb(243, 247, 252);
            trackColors[0] = Color.FromArgb(200, 213, 232);
            trackColors[1] = Color.FromArgb(180, 198, 222);
            arrowBorderColors[0] = Color.FromArgb(135, 146, 160);
            arrowBorderColors[1] = Color.FromArgb(140, 151, 165);
            arrowBorderColors[2] = Color.FromArgb(128, 139, 153);
            arrowBorderColors[3] = Color.FromArgb(112, 133, 144);
        }
        #endregion

        #region drawing
        /// <summary>
        /// Draws the scroll bar background
        /// </summary>
        public virtual void DrawBackground(Graphics g, Rectangle rect, ScrollOrientation orientation)
        {
            FillGradient(g, rect, backgroundColors[1], backgroundColors[3], orientation);
            using (Pen pen = new Pen(backgroundColors[0]))
            {
                // GDI+ outlines cover one pixel more than the given width and height, so the -1
                // keeps the border inside rect.
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        /// <summary>
        /// Draws the three grip lines in the middle of the thumb
        /// </summary>
        public virtual void DrawThumbGrip(Graphics g, Rectangle rect, ScrollOrientation orientation)
        {
            // Integer halves: for a 17 by 40 thumb at the origin the centre is (8, 20).
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            using (Pen pen = new Pen(thumbColors[0, 7]))
            {
                // Three strokes at offsets -2, 0 and +2 from the centre, each 7 pixels long
                // (centre ±3), drawn across the bar: vertical strokes on a horizontal bar and
                // horizontal strokes on a vertical one. The normal-state shade is used whatever
                // the thumb state.
                for (int i = -2; i <= 2; i += 2)
                {
                    if (orientation == ScrollOrientation.HorizontalScroll)
                        g.DrawLine(pen, center.X + i, center.Y - 3, center.X + i, center.Y + 3);
                    else
                        g.DrawLine(pen, center.X - 3, center.Y + i, center.X + 3, center.Y + i);
                }
            }
        }

        /// <summary>
        /// Draws the track (the area between thumb and arrow) in its pressed or normal colour
        /// </summary>
        public virtual void DrawTrack(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            // Only a pressed track is painted; normal and hot leave the background showing, and an
            // empty rectangle is skipped.
            if (state != ScrollBarState.Pressed || rect.Width <= 0 || rect.Height <= 0)
                return;
            using (SolidBrush brush = new SolidBrush(trackColors[1]))
            {
                g.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Draws the thumb with its gradient and border
        /// </summary>
        public virtual void DrawThumb(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            int index = StateIndex(state);
            FillGradient(g, rect, thumbColors[index, 2], thumbColors[index, 6], orientation);
            using (Pen pen = new Pen(thumbColors[index, 7]))
            {
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        /// <summary>
        /// Draws an arrow button: gradient, border and the down-arrow image turned to its direction
        /// </summary>
        public virtual void DrawArrowButton(Graphics g, Rectangle rect, ScrollBarArrowButtonState state, Boolean arrowUp, ScrollOrientation orientation)
        {
            // Up and down variants of a state share one colour row, so only pressed, hot, or
            // anything else (normal, disabled) matters here.
            int index = state == ScrollBarArrowButtonState.UpPressed || state == ScrollBarArrowButtonState.DownPressed ? 1 :
                        state == ScrollBarArrowButtonState.UpHot || state == ScrollBarArrowButtonState.DownHot ? 2 : 0;
            FillGradient(g, rect, arrowColors[index, 2], arrowColors[index, 6], orientation);
            using (Image image = GetArrowDownButtonImage(state))
            {
                // The bitmap points down. Vertical bars turn it 180 degrees for the up button;
                // horizontal bars turn it 90 degrees clockwise (pointing left) when arrowUp and
                // 270 degrees (pointing right) otherwise.
                RotateFlipType rotate = orientation == ScrollOrientation.VerticalScroll ? (arrowUp ? RotateFlipType.Rotate180FlipNone : RotateFlipType.RotateNoneFlipNone)
                                                                                        : (arrowUp ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate270FlipNone);
                image.RotateFlip(rotate);
                // Centring uses the size after rotation: a 9 by 5 arrow turned 90 degrees is 5 by
                // 9, so in a 17 by 17 button it sits 6 pixels from the left and 4 from the top.
                g.DrawImage(image, rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
            }
        }

        /// <summary>
        /// Creates the image of a down arrow for the given state
        /// </summary>
        protected virtual Image GetArrowDownButtonImage(ScrollBarArrowButtonState state)
        {
            // A new bitmap is made on each call and the caller owns it, as DrawArrowButton does
            // with its using block.
            Bitmap bmp = new Bitmap(9, 5, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Color color = state == ScrollBarArrowButtonState.UpDisabled || state == ScrollBarArrowButtonState.DownDisabled ? SystemColors.GrayText : arrowBorderColors[3];
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // The top edge spans the full 9-pixel width and the point is at (4, 5), the bottom
                // middle, so the arrow points down.
                g.FillPolygon(brush, new Point[] { new Point(0, 0), new Point(9, 0), new Point(4, 5) });
            }
            return bmp;
        }
        #endregion

        #region helpers
        /// <summary>
        /// Maps a thumb state to the first index of thumbColors; any state other than pressed or
        /// hot uses row 0.
        /// </summary>
        private static int StateIndex(ScrollBarState state)
        {
            return state == ScrollBarState.Pressed ? 1 : (state == ScrollBarState.Hot ? 2 : 0);
        }

        private static void FillGradient(Graphics g, Rectangle rect, Color from, Color to, ScrollOrientation orientation)
        {
            // LinearGradientBrush rejects a rectangle with zero width or height, so empty parts
            // are skipped instead of throwing.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            // An angle of 90 runs the gradient from top to bottom, across a horizontal bar; 0 runs
            // it left to right, across a vertical bar.
            float angle = orientation == ScrollOrientation.HorizontalScroll ? 90f : 0f;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, from, to, angle))
            {
                g.FillRectangle(brush, rect);
            }
        }
        #endregion
    }
}
