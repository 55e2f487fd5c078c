/*
 * Paints a slider track as a two-colour linear gradient clipped to a rounded path, then outlines
 * that path in SliderLineColor. ColorType picks a preset of tick, line and gradient colours plus
 * thumb images held by the base renderer. It then calls CreateFlippedImages, so the colour type
 * should be set before the renderer draws.
 */
using SYSALIN.Controls.Grid.Util;
using System.Drawing;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Properties;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Slider
{
    public class SliderRendererGradient : SliderRendererBase
    {
        private SliderColorType colorType;
        private Color colorSliderFrom;
        private Color colorSliderTo;

        public SliderRendererGradient()
            : base()
        {
            ColorType = colorType;
        }

        public override void Init(ExSlider slider)
        {
            base.Init(slider);
        }

        public Color ColorSliderFrom
        {
            get
            {
                return colorSliderFrom;
            }
            set
            {
                colorSliderFrom = value;
            }
        }

        public Color ColorSliderTo
        {
            get
            {
                return colorSliderTo;
            }
            set
            {
                colorSliderTo = value;
            }
        }

        public SliderColorType ColorType
        {
            get
            {
                return colorType;
            }
            set
            {
                // Assigning ColorType overwrites both gradient colours, so set ColorSliderFrom or
                // ColorSliderTo afterwards to customise them. A value other than Blue, Black or
                // Red keeps the previous colours and images.
                colorType = value;

                switch (colorType)
                {
                    case SliderColorType.Blue:
                        TickLineColor = Color.FromArgb(122, 166, 255);
                        SliderLineColor = Color.FromArgb(122, 166, 255);
                        colorSliderFrom = Color.FromArgb(255, 255, 255);
                        colorSliderTo = Color.FromArgb(144, 188, 255);
                        thumbImageBoth = Resources.ThumbOffice2007Both;
                        thumbImageTopLeft = Resources.ThumbOffice2007Top;
                        break;
                    case SliderColorType.Black:
                        TickLineColor = Color.FromArgb(99, 99, 99);
                        SliderLineColor = Color.FromArgb(99, 99, 99);
                        colorSliderFrom = Color.FromArgb(255, 255, 255);
                        colorSliderTo = Color.FromArgb(99, 99, 99);
                        thumbImageBoth = Resources.ThumbOfficeBlackBoth;
                        thumbImageTopLeft = Resources.ThumbOfficeBlackTop;
                        break;
                    case SliderColorType.Red:
                        TickLineColor = Color.FromArgb(113, 0, 0);
                        SliderLineColor = Color.FromArgb(133, 0, 0);
                        colorSliderFrom = Color.FromArgb(255, 99, 99);
                        colorSliderTo = Color.FromArgb(113, 0, 0);
                        thumbImageBoth = Resources.ThumbOfficeRedBoth;
                        thumbImageTopLeft = Resources.ThumbOfficeRedTop;
                        break;
                }

                // Runs after the switch on every assignment, so it sees the thumb images just
                // chosen.
                CreateFlippedImages();
            }
        }

        public override void DrawSlider(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.Orientation orientation, System.Windows.Forms.TickStyle tickStyle)
        {
            Rectangle rectOffice = Rectangle.Empty;

            // For horizontal bounds (0, 0, 200, 30), the track is (0, 10, 198, 6): 6 pixels tall,
            // with its top 5 pixels above the middle.
            if (orientation == Orientation.Horizontal)
                rectOffice = new Rectangle(bounds.Left, bounds.Y + bounds.Height / 2 - 5, bounds.Width - 2, 6);
            else
                rectOffice = new Rectangle(bounds.Left + bounds.Width / 2 - 5, bounds.Y, 6, bounds.Height - 2);

            System.Drawing.Drawing2D.GraphicsPath gp = GraphicUtil.RoundRect(rectOffice, 2);
            g.SetClip(gp);

            // The gradient runs across the track's short side: top to bottom for a horizontal
            // slider, left to right for a vertical one.
            System.Drawing.Drawing2D.LinearGradientMode lgm = orientation == Orientation.Horizontal ? System.Drawing.Drawing2D.LinearGradientMode.Vertical : System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            // The brush spans the full bounds, not the track, so the track shows only the middle
            // band of the colour run; in the example, that is rows 10 to 16 of 30.
            using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, colorSliderFrom, colorSliderTo, lgm))
                g.FillRectangle(b, rectOffice);

            // The clip is removed before the outline is drawn so the path border is not trimmed by
            // it.
            g.ResetClip();

            using (System.Drawing.Pen p = new Pen(SliderLineColor))
                g.DrawPath(p, gp);

            gp.Dispose();
        }
    }
}
