/*
 * Draws a value between min and max as a battery-style gauge, either horizontal or vertical. It
 * has a light grey outline with a small terminal nub, a fill whose length is the value's share of
 * the range, and a fading light highlight over half the bar. The fill is red below RedOffset,
 * orange below OrangeOffset, yellow below YellowOffset and green otherwise. These are tested in
 * that order, so with offsets that do not ascend, the earlier test wins.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYSALIN.Controls.Grid.Slider
{
    /// <summary>
    /// This class represents the ProgressBarRendererBattery
    /// </summary>
    public class ProgressBarRendererBattery : ProgressBarRendererBase
    {
        /// <summary>
        /// Offsets are fractions of the full bar and are compared against the filled share.
        /// </summary>
        private double redOffset = 0.15;
        private double orangeOffset = 0.3;
        private double yellowOffset = 0.7;

        /// <summary>
        /// Returns or sets the red offset value
        /// </summary>
        public double RedOffset
        {
            get
            {
                return redOffset;
            }
            set
            {
                redOffset = value;
            }
        }


        /// <summary>
        /// Returns or sets the orange offset value
        /// </summary>
        public double OrangeOffset
        {
            get
            {
                return orangeOffset;
            }
            set
            {
                orangeOffset = value;
            }
        }

        /// <summary>
        /// Returns or sets the yellow offset value
        /// </summary>
        public double YellowOffset
        {
            get
            {
                return yellowOffset;
            }
            set
            {
                yellowOffset = value;
            }
        }


        /// <summary>
        /// Draws the bar
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="bounds">Bounds</param>
        /// <param name="orientation">Orientation</param>
        /// <param name="min">Min Value</param>
        /// <param name="max">Max Value</param>
        /// <param name="value">Selected Value</param>
        public override void DrawBar(Graphics g, Rectangle bounds, Orientation orientation, int min, int max, int value)
        {
            int _center = bounds.Height / 2;
            int x = bounds.Left + 1;
            int y = bounds.Top + 1;

            // Pixels kept at the end of the bar for the terminal nub.
            const int arrowWidth = 5;

            // Horizontally the nub takes arrowWidth from the width. Vertically it takes it from
            // the height, and the width loses only the 1-pixel margins on each side.
            int barWidth = bounds.Width - arrowWidth;
            int barHeight = bounds.Height - 2;

            if (orientation == Orientation.Vertical)
            {
                barWidth = bounds.Width - 2;
                barHeight = bounds.Height - arrowWidth;
                _center = bounds.Width / 2;
            }


            int range = max - min;
            double percent = 0.0;

            // When min equals max the share stays 0, so the bar draws empty, and red at the
            // default offsets, instead of dividing by a zero range.
            if (range != 0)
                percent = ((float)value - min) / (range);


            // Example: bounds of 105 by 20 with min 0, max 100 and value 50 give barWidth 100,
            // percent 0.5 and a rootValue of 50 filled pixels.
            int rootValue = (int)((float)barWidth * percent);

            if (orientation == Orientation.Vertical)
                rootValue = (int)((float)barHeight * percent);


            Pen borderPen = new Pen(Color.FromArgb(211, 211, 211), 1);
            SolidBrush mainPen = new SolidBrush(Color.FromArgb(211, 211, 211));
         

            Rectangle bgBorder = new Rectangle(x, y, barWidth, barHeight);
            // A 4 by 8 nub sits right of the outline, centered on the bar's middle. Vertical bars
            // get an 8 by 4 nub at the top instead, with the outline moved down by arrowWidth - 1
            // to make room.
            Rectangle bgRootBorder = new Rectangle(x + barWidth, bounds.Top + _center - 4, 4, 8);

            if (orientation == Orientation.Vertical)
            {
                bgRootBorder.X = bounds.Left + _center - 4;
                bgRootBorder.Y = y;
                bgRootBorder.Width = 8;
                bgRootBorder.Height = 4;
                bgBorder.Y += arrowWidth - 1;
                bgBorder.Height = barHeight -1;
            }

            g.DrawRectangle(borderPen, bgBorder);
            g.FillRectangle(mainPen, bgRootBorder);
            borderPen.Dispose();
            mainPen.Dispose();
          

            // Second, how many percent are taken?
            Color topColor = Color.FromArgb(44, 200, 44);
            Color lowerColor = Color.FromArgb(160, 255, 160);
            Color border = Color.FromArgb(10, 99, 10);

            // The share is taken again from the truncated pixel count, so the color matches what
            // is drawn. In the example, 50 / 100 = 0.5 is below YellowOffset 0.7 but not below
            // OrangeOffset 0.3, which gives yellow.
            double currPercent = (double)(rootValue) / (double)(barWidth);

            if (orientation == Orientation.Vertical)
                currPercent = (double)(rootValue) / (double)(barHeight);


            if (currPercent < redOffset)
            {
                topColor = Color.FromArgb(133, 0, 0);
                lowerColor = Color.FromArgb(188,0,0);
                border = Color.FromArgb(99,0,0);
            }
            else if (currPercent < orangeOffset)
            {
                topColor = Color.FromArgb(225, 158, 12);
                lowerColor = Color.FromArgb(225, 188, 12);
                border = Color.FromArgb(200,122,0);
            }
            else if (currPercent < yellowOffset)
            {
                topColor = Color.FromArgb(225, 201, 5);
                lowerColor = Color.FromArgb(230, 230, 166);
                border = Color.FromArgb(170, 170, 80);
            }


            // The gradient runs across the bar's thickness: top to bottom on horizontal bars, left
            // to right on vertical ones.
            LinearGradientMode mode = orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;

            Pen innerBorder = new Pen(border);
            Rectangle bar = new Rectangle(x + 1, y + 1, rootValue-1, barHeight - 2);
            Rectangle rect = new Rectangle(bar.Left + 1, bar.Top + 1, bar.Width - 1, bar.Height - 1);


            if (orientation == Orientation.Vertical)
            {
                 // A vertical fill grows upward from the outline's bottom edge.
                 bar = new Rectangle(x + 1, bgBorder.Bottom - rootValue,
                     barWidth-2, rootValue-1);
                rect = new Rectangle(bar.Left + 1, bar.Top + 1, bar.Width - 1, bar.Height - 1);
            }

            g.DrawRectangle(innerBorder, bar);
            innerBorder.Dispose();
            // Skipped for an empty fill, because a LinearGradientBrush cannot be built over a
            // rectangle of zero width or height.
            if (rect.Width > 0 && rect.Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, topColor, lowerColor, mode))
                {
                    g.FillRectangle(brush, rect);
                }
            }

            // Alpha values: the highlight fades from opaque light grey (t) to almost transparent
            // (ITER).
            int ITER = 10;
            int t = 255;

            // The highlight covers the upper half of a horizontal bar or the left half of a
            // vertical one, since _center is half the thickness.
            Rectangle top = new Rectangle(x + 2, y + 1, barWidth - 3, _center);

            if (orientation == Orientation.Vertical)
            {
                top = new Rectangle(x + 1, y + arrowWidth + 1, _center, barHeight-4);
            }

            Color t1 = Color.FromArgb(t, 222, 222, 222);
            Color t2 = Color.FromArgb(ITER, 222, 222, 222);
            using (LinearGradientBrush brush = new LinearGradientBrush(top, t1, t2, mode))
            {
                g.FillRectangle(brush, top);
            }
        }
    }
}
