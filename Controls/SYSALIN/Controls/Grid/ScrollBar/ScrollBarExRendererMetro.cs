/*
 * Draws a flat scroll bar from five plain colours: a solid background, a solid thumb that switches
 * to its hover colour when hot or pressed, and a small filled down-arrow bitmap. Track and grip
 * drawing do nothing, so only the background fill shows between the arrows and the thumb. The
 * constructor sets default colours, and ApplyColorScheme can overwrite them for a MetroScheme. The
 * draw methods read the current field values on every call, so colour changes take effect at the
 * next paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Util;
using SYSALIN.Controls.Grid.Render;

namespace SYSALIN.Controls.Grid.ScrollBar
{
    public class ScrollBarExRendererMetro : ScrollBarExRenderer
    {
        /// <summary>
        /// The colour fields are read at paint time by DrawBackground, DrawThumb and
        /// GetArrowDownButtonImage.
        /// </summary>
        private Color backColor;
        private Color arrowColor;
        private Color thumbColor;
        private Color arrowColorHover;
        private Color thumbColorHover;


        public System.Drawing.Color BackColor
        {
            get
            {
                return backColor;
            }

            set
            {
                backColor = value;
            }
        }

        public System.Drawing.Color ArrowColor
        {
            get
            {
                return arrowColor;
            }

            set
            {
                arrowColor = value;
            }
        }

        public System.Drawing.Color ThumbColor
        {
            get
            {
                return thumbColor;
            }

            set
            {
                thumbColor = value;
            }
        }

        public System.Drawing.Color ArrowColorHover
        {
            get
            {
                return arrowColorHover;
            }

            set
            {
                arrowColorHover = value;
            }
        }

        public System.Drawing.Color ThumbColorHover
        {
            get
            {
                return thumbColorHover;
            }

            set
            {
                thumbColorHover = value;
            }
        }

        public override void DrawBackground(Graphics g, Rectangle rect, ScrollOrientation orientation)
        {
            using (SolidBrush sb = new SolidBrush(this.backColor))
            {
                g.FillRectangle(sb, rect);
            }
        }

        public override void DrawThumbGrip(Graphics g, Rectangle rect, ScrollOrientation orientation)
        {
            // Leaving this empty keeps the thumb a plain filled rectangle with no grip marks.
            return;
        }

        public override void DrawTrack(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            // No track is drawn, so the background fill from DrawBackground is what shows under
            // the thumb.
            return;
        }

        public override void DrawThumb(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            // Hot and Pressed both use the hover colour. Every other state uses the normal thumb
            // colour.
            Color thumbColor = state == ScrollBarState.Hot || state == ScrollBarState.Pressed ? this.thumbColorHover : 
                                                                                                this.thumbColor;

            Rectangle rectThumb = rect;

            if (orientation == ScrollOrientation.HorizontalScroll)
            {
                rectThumb = GraphicUtil.GetRectangle(rect, 0, 1);
                // The extra offsets narrow the thumb across the bar's thickness: the top edge
                // moves down 2 px and the height shrinks by 3, so the bottom edge moves up 1 px.
                rectThumb.Y += 2;
                rectThumb.Height -= 3;
            }
            else
            {
                rectThumb = GraphicUtil.GetRectangle(rect, 1, 0);
                // This is the same inset as the horizontal case, applied to width. The left edge
                // moves in 2 px and the right edge moves in 1 px.
                rectThumb.X += 2;
                rectThumb.Width -= 3;
            }

            using (SolidBrush sb = new SolidBrush(thumbColor))
            {
                g.FillRectangle(sb, rectThumb);
            }
        }

        protected override Image GetArrowDownButtonImage(ScrollBarArrowButtonState state)
        {
            // The image is a fixed 18×18 size, and the caller receives the bitmap without it being
            // disposed here.
            Rectangle rect = new Rectangle(0, 0, 18, 18);

            Bitmap bmp = new Bitmap(18, 18, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            bmp.SetResolution(72, 72);

            // DownNormal and None use the normal arrow colour. Any other button state uses the
            // hover colour.
            Color color = state == ScrollBarArrowButtonState.DownNormal || state == ScrollBarArrowButtonState.None ? this.arrowColor : this.arrowColorHover;

            SolidBrush brush = new SolidBrush(color);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Turning smoothing off keeps the small triangle's edges hard rather than
                // anti-aliased.
                g.SmoothingMode = SmoothingMode.None;
                g.InterpolationMode = InterpolationMode.Low;

                GraphicsPath path = new GraphicsPath();

                // A worked trace: with rect.Y = 6 and x = 4, the triangle's vertices are (4,6),
                // (14,6) and (8,11). That gives a 10 px wide base pointing down to a tip 5 px
                // below it.
                rect.Y += 6;


                int x = 4;
                path.AddLine(rect.X + x, rect.Y, rect.X + 10 + x, rect.Y);
                path.AddLine(rect.X + 10 + x, rect.Y, rect.X + 4 + x, rect.Y + 5);
                path.AddLine(rect.X + 4 + x, rect.Y + 5, rect.X + x, rect.Y);
                path.CloseFigure();

                g.FillPath(brush, path);
                path.Dispose();
            }
            brush.Dispose();

            return bmp;
        }

        public override void DrawArrowButton(Graphics g, Rectangle rect, ScrollBarArrowButtonState state, Boolean arrowUp, ScrollOrientation orientation)
        {
            base.DrawArrowButton(g, rect, state, arrowUp, orientation);
        }

        internal void ApplyColorScheme(MetroScheme colorScheme)
        {
          // Orange, Red and Blue get identical colours, and any scheme not listed leaves the
          // current colours unchanged. arrowColor is never set here, so it keeps whatever value it
          // already had.
          switch (colorScheme)
          {
            case MetroScheme.Orange:
            case MetroScheme.Red:
            case MetroScheme.Blue:
              backColor = Color.White;
              thumbColor = Color.FromArgb(140, 140, 140);
              arrowColorHover = Color.Black;
              thumbColorHover = Color.Black;
              break;
            case MetroScheme.Black:
              backColor = Color.Black;
              thumbColor = Color.FromArgb(140, 140, 140);
              arrowColorHover = Color.White;
              thumbColorHover = Color.White;
              break;
          }
        }

        public ScrollBarExRendererMetro()
            : base()
        {
            // These defaults equal the Orange, Red and Blue scheme colours, plus a grey arrow
            // colour that ApplyColorScheme does not touch.
            this.backColor = Color.White;
            this.arrowColor = Color.FromArgb(140, 140, 140);
            this.thumbColor = Color.FromArgb(140, 140, 140);
            this.arrowColorHover = Color.Black;
            this.thumbColorHover = Color.Black;
        }
    }
}
