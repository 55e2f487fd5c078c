/*
 * Provides the base class for button renderers and a designer converter that turns a renderer name
 * into a renderer instance. ButtonRendererTypeConverter maps each name it lists as a standard
 * value to a new OfficeButtonRenderer or MetroButtonRenderer, so a property grid offers only those
 * choices. ButtonRendererBase keeps the ExButton and render type passed to Initialize. Until
 * Initialize runs, GetStringFormat cannot read the button's keyboard-cue setting. Its public Draw
 * methods are virtual hooks, mostly empty here. The protected helpers blend colors, build text
 * formats, draw the split-button arrow and fill gradient halves for subclasses to reuse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Util;
using System.ComponentModel;
using SYSALIN.Controls.Common;

namespace SYSALIN.Controls.Grid.Buttons
{


    /// <summary>
    /// ButtonRender Type Converter
    /// </summary>
    public class ButtonRendererTypeConverter : TypeConverter
    {
        #region Designer

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepting strings lets the designer hand back the name picked from
            // GetStandardValues; every other source type is left to the base converter.
            return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Names are matched exactly and case-sensitively, so any other string, like any
                // non-string value, falls through to base.ConvertFrom.
                switch ((string)value)
                {
                    case "OfficeButtonRenderer":
                        // Every conversion creates a fresh renderer without calling Initialize, so
                        // it has no button until its owner initializes it.
                        return new OfficeButtonRenderer();
                    case "MetroButtonRenderer":
                        return new MetroButtonRenderer();
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These names must stay identical to the case labels in ConvertFrom, or a choice shown
            // in the drop-down would not convert.
            return new StandardValuesCollection(new string[] { "OfficeButtonRenderer", "MetroButtonRenderer" });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning true limits the property grid to the listed names and allows no free-typed
            // value.
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

    }
    /// <summary>
    /// とくに問題を起こす類ではないのでこのファイル内に配置
    /// </summary>
    [TypeConverter(typeof(ButtonRendererObjectConverter))]
    public class ButtonRendererBase
    {
        /// <summary>
        /// Set only by Initialize and null before that; GetButton returns it as is.
        /// </summary>
        ExButton button;

        //随時変更点は追加してください
        protected EnRenderType renderType;

        /// <summary>
        /// Subclasses that override this should call the base so the button and render type are
        /// still stored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Initialize(ExButton button, EnRenderType renderType)
        {
            this.button = button;
            this.renderType = renderType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected ExButton GetButton()
        {
            return button;
        }

        /// <summary>
        /// Empty hook that subclasses override to set up their own colors.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void SetColors()
        {
        }

        /// <summary>
        /// Blends the two colors channel by channel: alpha 0 gives endPoint1 and alpha 1 gives
        /// endPoint2. For example, red 200 and 100 at alpha 0.5 gives 200 - 100 + 50 = 150. Each
        /// product is truncated separately, so a result can be one off an exact blend. The result
        /// is always opaque. An alpha outside 0..1 can push a channel outside 0..255, which
        /// Color.FromArgb rejects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Color InterpolateColor(Color endPoint1, Color endPoint2, double alpha)
        {
            int red = endPoint1.R - (int)(endPoint1.R * alpha) + (int)(endPoint2.R * alpha);
            int green = endPoint1.G - (int)(endPoint1.G * alpha) + (int)(endPoint2.G * alpha);
            int blue = endPoint1.B - (int)(endPoint1.B * alpha) + (int)(endPoint2.B * alpha);
            return Color.FromArgb(red, green, blue);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected StringFormat GetStringFormat(ContentAlignment textalign)
        {
            StringFormat sf = new StringFormat();

            // The row of the alignment (Top, Middle, Bottom) sets the vertical placement; an
            // undefined value keeps the StringFormat default of Near.
            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    sf.LineAlignment = StringAlignment.Far;
                    break;

            }


            // The column of the alignment (Left, Center, Right) sets the horizontal placement in
            // the same way.
            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    sf.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    sf.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    sf.Alignment = StringAlignment.Far;
                    break;
            }
            // Keyboard cues decide whether the '&' prefix is underlined or hidden; with no button
            // set, the default HotkeyPrefix stays. A new StringFormat is built on each call, and
            // the caller must dispose it.
            ExButton button = this.GetButton();
            if (button != null)
            {
                sf.HotkeyPrefix = (button.ShowKeyboardCuesCore) ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.Hide;
            }
            return sf;
        }

        /// <summary>
        /// Empty hook; subclasses draw the border here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DrawBorder(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius)
        {
        }

        /// <summary>
        /// Draws a two-pixel divider on the left edge of the split area, inset 4 pixels at the top
        /// and 6 at the bottom, then a small downward triangle near its centre in colorLine1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void DrawLineAndTriangle(Graphics g, Rectangle rectSplit, double alphaHover,
                                           ExButton.State state, Color colorLine1, Color colorLine2)
        {
            using (Pen p = new Pen(colorLine1))
            {
                g.DrawLine(p, rectSplit.Left, rectSplit.Top + 4, rectSplit.Left, rectSplit.Bottom - 6);
            }
            using (Pen p = new Pen(colorLine2))
            {
                g.DrawLine(p, rectSplit.Left + 1, rectSplit.Top + 4, rectSplit.Left + 1, rectSplit.Bottom - 6);
            }

            // Integer division puts the anchor at or left of centre, and an odd width shifts it
            // one pixel right. For a 15x20 area at (100,0) the anchor is (107,10), then (108,10).
            // That gives the triangle points (106,9), (111,9) and (108,12).
            Point anchor = new Point(Convert.ToInt32(rectSplit.Left + (rectSplit.Width / 2)), Convert.ToInt32(rectSplit.Top + (rectSplit.Height / 2)));
            anchor.X += (rectSplit.Width % 2);
            Point[] points = new Point[] {
            new Point(anchor.X - 2, anchor.Y - 1),
            new Point(anchor.X + 3, anchor.Y - 1),
            new Point(anchor.X, anchor.Y + 2) };

            using (SolidBrush b = new SolidBrush(colorLine1))
            {
                g.FillPolygon(b, points);
            }

        }



        /// <summary>
        /// Empty hook; subclasses draw the split area here, for example with DrawLineAndTriangle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DrawSplitArea(Graphics g, Rectangle rectSplit, double alphaHover, ExButton.State state)
        {
        }

        /// <summary>
        /// Empty hook; subclasses draw the text here, for example with GetStringFormat.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DrawText(Graphics g, string text, Font font, Color foreColor, ContentAlignment textAlign, Rectangle rect, double alphaHover, bool enabled, ExButton.State state)
        {
        }

        /// <summary>
        /// Places the image in a width-by-height area with its origin at (0,0). imageOffset acts as
        /// a margin from the edges the alignment anchors to, and the image is scaled to imageSize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DrawImage(Graphics g, Image image, Size imageSize, int width, int height, ContentAlignment align, Point imageOffset, double alphaHover)
        {
            // A null image draws nothing.
            if (image == null)
            {
                return;
            }

            int offsetX = imageOffset.X;
            int offsetY = imageOffset.Y;
            // This TopLeft rectangle is also what an undefined alignment value gets, since no case
            // replaces it.
            Rectangle r = new Rectangle(offsetX, offsetY, imageSize.Width, imageSize.Height);
            switch (align)
            {
                case ContentAlignment.TopLeft:
                    break;

                case ContentAlignment.TopCenter:
                    // Centres by halving both sizes: width 100, image 16 and offset 4 give x = 4 +
                    // 50 - 8 = 46.
                    r = new Rectangle(offsetX + (width / 2 - imageSize.Width / 2), offsetY, imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.TopRight:
                    // Right alignment measures the offset from the right edge: width 100, offset 4
                    // and image 16 give x = 80.
                    r = new Rectangle(width - offsetX - imageSize.Width, offsetY, imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.MiddleLeft:
                    r = new Rectangle(offsetX, offsetY + (height / 2 - imageSize.Height / 2), imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.MiddleCenter:
                    r = new Rectangle(offsetX + (width / 2 - imageSize.Width / 2), offsetY + (height / 2 - imageSize.Height / 2), imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.MiddleRight:
                    r = new Rectangle(width - offsetX - imageSize.Width, offsetY + (height / 2 - imageSize.Height / 2), imageSize.Width, imageSize.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    r = new Rectangle(offsetX, height - offsetY - imageSize.Height, imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.BottomCenter:
                    r = new Rectangle(offsetX + (width / 2 - imageSize.Width / 2), height - offsetY - imageSize.Height, imageSize.Width, imageSize.Height);
                    break;

                case ContentAlignment.BottomRight:
                    r = new Rectangle(width - offsetX - imageSize.Width, height - offsetY - imageSize.Height, imageSize.Width, imageSize.Height);
                    break;
            }

            g.DrawImage(image, r);
        }

        /// <summary>
        /// Fills the upper or lower half of clientRect with a vertical gradient inside a rounded
        /// path. The upper half passes cornerRadius as the first two radii of RoundRect, and the
        /// lower half passes it as the last two; the other pair is 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void FillPart(Graphics g, Color backColor1, Color backColor2, Rectangle clientRect, bool upper, int cornerRadius)
        {
            int cr1 = cornerRadius;
            int cr2 = 0;
            if (!upper)
            {
                cr1 = 0;
                cr2 = cornerRadius;
            }

            //上4半
            int rh_half = clientRect.Height / 2;
            // The upper rectangle is one row taller, so the halves overlap. With a height of 20,
            // the upper half covers rows Y..Y+10 and the lower half starts at Y+10. Both are one
            // pixel narrower than clientRect.
            Rectangle r1 = upper ? new Rectangle(clientRect.X, clientRect.Y, clientRect.Width - 1, rh_half + 1) :
                                   new Rectangle(clientRect.X, clientRect.Y + rh_half, clientRect.Width - 1, rh_half);

            using (Pen p = new Pen(backColor1))
            {
                // Drawn before the fill, so the gradient paints over this seam line wherever the
                // path covers that row.
                g.DrawLine(p, clientRect.X + 1, clientRect.Y + rh_half, clientRect.X + clientRect.Width - 1, clientRect.Y + rh_half);
            }

            using (GraphicsPath path = GraphicUtil.RoundRect(r1, cr1, cr1, cr2, cr2))
            {
                // The brush spans the path's own bounds, so backColor1 sits at the top and
                // backColor2 at the bottom of this half, not of the whole button.
                using (LinearGradientBrush brush = new LinearGradientBrush(path.GetBounds(), backColor1, backColor2, LinearGradientMode.Vertical))
                {
                    g.FillPath(brush, path);
                }
            }
        }

        /// <summary>
        /// Empty hook; subclasses paint the background here, for example with FillPart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DrawBackground(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius)
        {
        }
    }



}
