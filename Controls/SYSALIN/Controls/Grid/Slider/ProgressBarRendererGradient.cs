/*
 * Draws a slider's progress bar as a rounded, gradient-filled track. A solid fill covers a share
 * of the track in proportion to the value, a fading highlight lies over half of that fill, and an
 * outline is drawn on top. DrawBar reads its colors from five properties, and the ColorType setter
 * overwrites all five with a preset. The padding field sets how far the track sits inside the
 * given bounds, while paddingBar only shortens the bar's length.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Slider
{
    public class ProgressBarRendererGradient : ProgressBarRendererBase
    {
        private Color borderColor;
        private Color backColorFrom;
        private Color backColorTo;
        private Color colorBar;
        private Color colorBarMiddle;
        private SliderColorType colorType;
        /// <summary>
        /// Inset of the rounded track from the bounds: 2 px left and right, 3 px top and bottom.
        /// </summary>
        private Padding padding;
        /// <summary>
        /// Only the sum along the bar's axis is used, so a full bar falls short of the track's end:
        /// with bounds 100 wide, the track is 96 px and a full bar is 91 px.
        /// </summary>
        private Padding paddingBar;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgressBarRendererGradient()
        {
            padding = new Padding(2, 3, 2, 3);
            paddingBar = new Padding(5, 5, 4, 4);

            // Going through the ColorType setter fills all five colors with the Blue preset;
            // otherwise they would keep their default values.
            ColorType = SliderColorType.Blue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawBar(Graphics g, Rectangle bounds, Orientation orientation, int min, int max, int value)
        {
            // The smoothing mode stays set on the caller's Graphics after drawing.
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Pen pen = new Pen(BorderColor);
            Rectangle rect = new Rectangle(bounds.Left + padding.Left, 
                bounds.Top + padding.Top, 
                bounds.Width - padding.Left - padding.Right, 
                bounds.Height - padding.Top - padding.Bottom);

            // One path serves as fill shape, clip region and outline.
            GraphicsPath path = GraphicUtil.RoundRect(rect, 2);

            // The background gradient runs across the bar, not along it: top to bottom for a
            // horizontal bar, left to right for a vertical one.
            LinearGradientMode gradientMode = (orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, BackColorFrom, BackColorTo, gradientMode))
            {
                g.FillPath(brush, path);
            }

            // A value of zero or less draws only the track and the border.
            if (value > 0)
            {
                // Clipping to the rounded path trims the square corners of the fill rectangles.
                g.SetClip(path);
                // Fraction of the range; for example min 0, max 200 and value 50 give 0.25.
                double x = (double) (value - min)/(max - min);
                int barw = 0;

                if (orientation == Orientation.Horizontal)
                {
                    // Continuing the example with bounds 100 wide: (100 - 5 - 4) * 0.25 = 22.75,
                    // truncated to 22 px.
                    barw = (int)((bounds.Width - paddingBar.Left - paddingBar.Right) * x);
                    Rectangle rectangle = new Rectangle(rect.Left, rect.Top, barw, rect.Height);

                    using (SolidBrush brush = new SolidBrush(ColorBar))
                    {
                        g.FillRectangle(brush, rectangle);
                    }
                    
                    // The same color with alpha 0, so the highlight fades out to transparent.
                    Color color = Color.FromArgb(0, ColorBarMiddle.R, colorBarMiddle.G, ColorBarMiddle.B);
                    // The highlight covers the lower half of the fill. Because the brush spans the
                    // whole rect, this half starts about halfway through the fade.
                    var rectangle1 = new Rectangle(rect.Left, rect.Top + (rect.Height / 2), barw, rect.Height / 2);
                    using (var brush = new LinearGradientBrush(rect, ColorBarMiddle, color, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rectangle1);
                    }

                }
                else
                {
                    barw = (int)((bounds.Height - paddingBar.Top - paddingBar.Bottom) * x);
                    // A vertical bar grows upward from the bottom edge of the track.
                    var rectangle = new Rectangle(rect.Left, rect.Bottom - barw, rect.Width, barw);
                    using (SolidBrush brush = new SolidBrush(ColorBar))
                    {
                        g.FillRectangle(brush, rectangle);
                    }

                    Color color = Color.FromArgb(0, ColorBarMiddle.R, colorBarMiddle.G, ColorBarMiddle.B);
                    // The highlight covers the right half of the fill, fading left to right across
                    // the full rect width.
                    var rectangle1 = new Rectangle(rect.Left + rect.Width / 2, rect.Bottom - barw, rect.Width / 2, barw);
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, ColorBarMiddle, color, LinearGradientMode.Horizontal))
                    {
                        g.FillRectangle(brush, rectangle1);
                    }
                }
                
                // This clears any clip region, including one the caller set before DrawBar.
                g.ResetClip();
            }
            // The border is drawn last so that it lies over both fills.
            g.DrawPath(pen, path);
            path.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// A color set directly here lasts until ColorType is set again.
        /// </summary>
        public Color BorderColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return borderColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { borderColor = value; }
        }

        public Color ColorBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return colorBar; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { colorBar = value; }
        }

        public Color BackColorFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return backColorFrom; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { backColorFrom = value; }
        }

        public Color BackColorTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return backColorTo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { backColorTo = value; }
        }

        public Color ColorBarMiddle
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return colorBarMiddle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { colorBarMiddle = value; }
        }

        public SliderColorType ColorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return colorType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                colorType = value;
                // Each preset overwrites all five colors; any other value changes ColorType but
                // keeps the previous colors.
                switch (colorType)
                {
                    case SliderColorType.Blue:
                        BorderColor = Color.FromArgb(166, 199, 255);
                        ColorBar = Color.FromArgb(222, 235, 255);
                        ColorBarMiddle = Color.FromArgb(188, 213, 255);
                        BackColorFrom = Color.White;
                        BackColorTo = Color.LightGray;                        

                        break;
                    case SliderColorType.Black:
                        BorderColor = Color.FromArgb(33, 33, 33);
                        ColorBar = Color.FromArgb(111, 111, 111);
                        ColorBarMiddle = Color.FromArgb(66, 66, 66);
                        BackColorFrom = Color.White;
                        BackColorTo = Color.LightGray;
                        break;

                    case SliderColorType.Red:
                        BorderColor = Color.FromArgb(113, 0, 0);
                        ColorBar = Color.FromArgb(188, 0, 0);
                        ColorBarMiddle = Color.FromArgb(123, 0, 0);
                        BackColorFrom = Color.White;
                        BackColorTo = Color.LightGray;
                        break;
                }
            }
        }
    }
}
