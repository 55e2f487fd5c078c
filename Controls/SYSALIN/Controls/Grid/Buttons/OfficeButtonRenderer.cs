/*
 * Supplies the Office-style look for ExButton by choosing a fixed colour palette per render type
 * and then drawing the border, split area, text and background from that palette. SetColors fills
 * every colour field for Office2007 and for the two Office2010 types, and leaves the fields
 * untouched for any other render type. Initialize has to run before drawing so the palette matches
 * the render type passed in; the constructor fills the palette once with whatever render type the
 * base class holds at that point. Each draw method uses the pressed colours outright, and
 * otherwise hands alphaHover to InterpolateColor to move between the normal and hover colours.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using SYSALIN.Controls.Grid.Container;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Buttons
{
    /// <summary>
    /// Renderer Office
    /// </summary>
    public class OfficeButtonRenderer : ButtonRendererBase
    {
        /// <summary>
        /// Border colours for the normal, hover and pressed states. DrawBorder blends the first two
        /// by hover progress and uses the pressed one without blending.
        /// </summary>
        Color borderColor;
        Color borderColorHover;
        Color borderColorPressed;

        /// <summary>
        /// Line colours for the split area. In each pair the first is the normal colour and the
        /// second is the colour reached at full hover.
        /// </summary>
        Color splitColor1;
        Color splitColor1End;
        Color splitColor2;
        Color splitColor2End;

        /// <summary>
        /// Palette text colour pair, used only when the button is enabled and its foreColor is
        /// empty.
        /// </summary>
        Color textColorStart;
        Color textColorEnd;

        /// <summary>
        /// Background colours. The From/To pairs with suffix 1 feed the first FillPart call and
        /// those with suffix 2 feed the second, each with hover and pressed variants.
        /// </summary>
        Color backColorFrom1;
        Color backColorFrom1Hover;
        Color backColorFrom1Pressed;
        Color backColorFrom2;
        Color backColorFrom2Hover;
        Color backColorFrom2Pressed;

        Color backColorTo1;
        Color backColorTo1Hover;
        Color backColorTo1Pressed;
        Color backColorTo2;
        Color backColorTo2Hover;
        Color backColorTo2Pressed;

        public OfficeButtonRenderer() : base() { SetColors(); }

        public override void Initialize(ExButton button, EnRenderType renderType)
        {
            // The base call comes first so that renderType holds the new value before SetColors
            // reads it.
            base.Initialize(button, renderType);
            SetColors();
        }
        
        protected override void SetColors()
        {
            // Office2010 and Office2010Light share one palette. Any render type outside these
            // branches keeps the colours set earlier, or the default empty colours if none were
            // ever set.
            if (renderType == EnRenderType.Office2007)
            {
                borderColor = Color.FromArgb(120, 148, 186);
                borderColorHover = Color.FromArgb(251, 192, 092);
                borderColorPressed = Color.FromArgb(251, 148, 065);

                splitColor1 = Color.FromArgb(120, 148, 186);
                splitColor1End = Color.Black;
                splitColor2 = Color.FromArgb(232, 241, 252);
                splitColor2End = Color.White;

                textColorStart = Color.FromArgb(021, 066, 139);
                textColorEnd = Color.Black;

                backColorFrom1 = Color.FromArgb(232, 241, 252);
                backColorFrom1Hover = Color.FromArgb(255, 245, 199);
                backColorFrom1Pressed = Color.FromArgb(255, 184, 093);
                backColorFrom2 = Color.FromArgb(211, 226, 244);
                backColorFrom2Hover = Color.FromArgb(255, 216, 106);
                backColorFrom2Pressed = Color.FromArgb(251, 148, 065);

                backColorTo1 = Color.FromArgb(232, 241, 252);
                backColorTo1Hover = Color.FromArgb(255, 230, 158);
                backColorTo1Pressed = Color.FromArgb(255, 184, 093);
                backColorTo2 = Color.FromArgb(000, 211, 226, 244);
                backColorTo2Hover = Color.FromArgb(255, 216, 106);
                backColorTo2Pressed = Color.FromArgb(255, 192, 093);
            }
            else if (renderType == EnRenderType.Office2010 || renderType == EnRenderType.Office2010Light)
            {
                borderColor = Color.FromArgb(99, 99, 99);
                borderColorHover = Color.FromArgb(251, 192, 092);
                borderColorPressed = Color.FromArgb(251, 148, 065);

                splitColor1 = Color.FromArgb(33, 33, 33);
                splitColor1End = Color.Black;
                splitColor2 = Color.FromArgb(000, 99, 99, 99);
                splitColor2End = Color.FromArgb(000, 99, 99, 99);

                textColorStart = Color.FromArgb(33, 33, 33);
                textColorEnd = Color.Black;

                backColorFrom1 = Color.FromArgb(252, 252, 252);
                backColorFrom1Hover = Color.FromArgb(255, 245, 199);
                backColorFrom1Pressed = Color.FromArgb(255, 184, 093);
                backColorFrom2 = Color.FromArgb(201, 201, 201);
                backColorFrom2Hover = Color.FromArgb(255, 216, 106);
                backColorFrom2Pressed = Color.FromArgb(251, 148, 065);

                backColorTo1 = Color.FromArgb(235, 235, 235);
                backColorTo1Hover = Color.FromArgb(255, 230, 158);
                backColorTo1Pressed = Color.FromArgb(255, 184, 093);
                backColorTo2 = Color.FromArgb(252, 252, 252);
                backColorTo2Hover = Color.FromArgb(255, 216, 106);
                backColorTo2Pressed = Color.FromArgb(255, 192, 093);  
            }
        }

        public override void DrawBorder(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius)
        {
            // GDI+ draws a one-pixel pen on the path itself. Without shrinking by one, the right
            // and bottom edges would fall one pixel outside rect.
            rect.Width -= 1;
            rect.Height -= 1;
            Color color;
            // A pressed button ignores alphaHover and gets the pressed border at once.
            if (state == ExButton.State.Pressed)
                color = borderColorPressed;
            else
                color = InterpolateColor(borderColor, borderColorHover, alphaHover);
            // The same radius is used for all four corners. Both the path and the pen are disposed
            // after drawing.
            using (GraphicsPath gp = GraphicUtil.RoundRect(rect, cornerRadius, cornerRadius, cornerRadius, cornerRadius))
            using (Pen p = new Pen(color))
                g.DrawPath(p, gp);
        }

        public override void DrawSplitArea(Graphics g, Rectangle rectSplit, double alphaHover, ExButton.State state)
        {
            base.DrawSplitArea(g, rectSplit, alphaHover, state);
            Color color1 = InterpolateColor(splitColor1, splitColor1End, alphaHover);
            Color color2 = InterpolateColor(splitColor2, splitColor2End, alphaHover);
            // With the Office2010 palettes the second line colour is replaced by Transparent, so
            // only color1 shows.
            if (renderType == SYSALIN.Controls.Common.EnRenderType.Office2010 || renderType == SYSALIN.Controls.Common.EnRenderType.Office2010Light)
                color2 = Color.Transparent;

            DrawLineAndTriangle(g, rectSplit, alphaHover, state, color1, color2);
        }

        public override void DrawText(Graphics g, string text, Font font, Color foreColor, ContentAlignment textAlign, 
                                                    Rectangle rect, double alphaHover, bool enabled, ExButton.State state)
        {
            // The base call runs first. This method then draws the text itself, using its own
            // colour and the StringFormat from GetStringFormat.
            base.DrawText(g, text, font, foreColor, textAlign, rect, alphaHover, enabled, state);

            StringFormat sf = GetStringFormat(textAlign);
            RectangleF rectText = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            // A disabled button gets GrayText whatever foreColor is. An enabled one uses foreColor
            // unless it is Color.Empty, in which case the palette text colour, blended by hover,
            // is used.
            Color colorText = SystemColors.GrayText;
            if (enabled == true)
            {
                if (foreColor.IsEmpty == true)
                    colorText = InterpolateColor(textColorStart, textColorEnd, alphaHover);
                else
                    colorText = foreColor;
            }
            using (SolidBrush b = new SolidBrush(colorText))
                g.DrawString(text, font, b, rectText, sf);
        }
        public override void DrawBackground(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius)
        {
            #region select colors
            Color rectPartFrom1 = backColorFrom1;
            Color rectPartTo1 = backColorTo1;
            Color rectPartFrom2 = backColorFrom2;
            Color rectPartTo2 = backColorTo2;
            // Pressed swaps in all four pressed colours without blending. Any other state starts
            // from the normal colours and blends each one toward its hover colour.
            if (state == ExButton.State.Pressed)
            {
                rectPartFrom1 = backColorFrom1Pressed;
                rectPartTo1 = backColorTo1Pressed;
                rectPartFrom2 = backColorFrom2Pressed;
                rectPartTo2 = backColorTo2Pressed;
            }
            else
            {
                rectPartFrom1 = InterpolateColor(rectPartFrom1, backColorFrom1Hover, alphaHover);
                rectPartTo1 = InterpolateColor(rectPartTo1, backColorTo1Hover, alphaHover);
                rectPartFrom2 = InterpolateColor(rectPartFrom2, backColorFrom2Hover, alphaHover);
                rectPartTo2 = InterpolateColor(rectPartTo2, backColorTo2Hover, alphaHover);
            }

            #endregion
            // The two parts are painted in this order with the same rect and radius. The boolean
            // is true for the first colour pair and false for the second.
            FillPart(g, rectPartFrom1, rectPartTo1, rect, true, cornerRadius);
            FillPart(g, rectPartFrom2, rectPartTo2, rect, false, cornerRadius);
        }
    }
}
