/*
 * Draws a volume-style slider thumb as a narrow track strip beside a triangular wedge, and moves
 * tick marks outward to clear it. DrawTicks only shifts the tick rectangles it receives and leaves
 * the drawing to the base renderer. DrawSlider picks one layout from the orientation and tick
 * style and draws it into the given bounds with anti-aliasing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Slider {
    public class SliderRendererVolume : SliderRendererBase {
        public override void DrawTicks(Graphics g, Rectangle bounds, ExSlider slider, Rectangle tickBoundsTopLeft, Rectangle tickBoundsBottomRight) {
            if (slider.Orientation == Orientation.Vertical) {
                // Rectangle is a value type, so these shifts change only the copies passed to
                // base.DrawTicks; vertical ticks move 10 pixels right or left, while in the
                // horizontal case the bottom-right rectangle moves 10 down for BottomRight and
                // the top-left one 8 up for TopLeft.
                if (slider.TickStyle == TickStyle.BottomRight) tickBoundsBottomRight.X += 10;
                else if (slider.TickStyle == TickStyle.TopLeft) tickBoundsTopLeft.X -= 10;
            } else {
                if (slider.TickStyle == TickStyle.BottomRight) tickBoundsBottomRight.Y += 10;
                else if (slider.TickStyle == TickStyle.TopLeft) tickBoundsTopLeft.Y -= 8;
            }

            base.DrawTicks(g, bounds, slider, tickBoundsTopLeft, tickBoundsBottomRight);
        }

        public override void DrawSlider(Graphics g, Rectangle bounds, Orientation orientation, TickStyle tickStyle) {
            // Drawing starts 3 pixels in from the left edge of bounds, and y is the top edge.
            int x = bounds.X + 3;
            int y = bounds.Y;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Color cbg = Color.FromArgb(175, 175, 175);
            Color colorSRB = Color.FromArgb(230, 235, 235);
            Color cfr = Color.FromArgb(234, 239, 243);
            Color fillArrow = Color.FromArgb(214, 223, 230);
            Pen pBg = new Pen(cbg);
            Pen pFr = new Pen(cfr);
            Pen pIn = new Pen(fillArrow);
            SolidBrush bSRB = new SolidBrush(colorSRB);
            SolidBrush bArrow = new SolidBrush(fillArrow);

            if (orientation == Orientation.Vertical) {
                // None uses the BottomRight layout: grey lines on the top and left of a 5-pixel
                // track strip, then a wedge that is 13 pixels wide at the top and narrows to a
                // point at its left edge at the bottom.
                if (tickStyle == TickStyle.BottomRight || tickStyle == TickStyle.None) {
                    g.DrawLine(pBg, x, y, x + 5, y);
                    g.DrawLine(pBg, x, y, x, y + bounds.Height);
                    g.FillRectangle(bSRB, x + 1, y + 1, 5, bounds.Height - 1);

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(x + 7, y, x + 20, y);
                    gp.AddLine(x + 20, y, x + 7, y + bounds.Height - 1);
                    gp.AddLine(x + 7, y + bounds.Height - 1, x + 7, y);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();
                } else if (tickStyle == TickStyle.TopLeft) {
                    g.DrawLine(pBg, x + 1, y, x + 6, y);
                    g.DrawLine(pBg, x + 6, y, x + 6, y + bounds.Height);
                    g.FillRectangle(bSRB, x + 1, y + 1, 5, bounds.Height - 1);

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(x - 1, y, x - 14, y);
                    gp.AddLine(x - 14, y, x - 1, y + bounds.Height - 1);
                    gp.AddLine(x - 1, y + bounds.Height - 1, x - 1, y);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();
                } else if (tickStyle == TickStyle.Both) {
                    // Two wedges sit 2 pixels either side of the horizontal centre, each wide at
                    // the top and pointed at the bottom, with a grey centre line between them.
                    int xMid = bounds.X + bounds.Width / 2;

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(xMid - 10, y, xMid - 2, y);
                    gp.AddLine(xMid - 2, y, xMid - 2, y + bounds.Height - 1);
                    gp.AddLine(xMid - 2, y + bounds.Height - 1, xMid - 10, y);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();

                    GraphicsPath gp1 = new GraphicsPath();
                    gp1.AddLine(xMid + 2, y, xMid + 10, y);
                    gp1.AddLine(xMid + 10, y, xMid + 2, y + bounds.Height - 1);
                    gp1.AddLine(xMid + 2, y + bounds.Height - 1, xMid + 2, y);
                    gp1.CloseFigure();
                    g.FillPath(bArrow, gp1);
                    g.DrawPath(pFr, gp1);
                    gp1.Dispose();

                    g.DrawLine(pBg, xMid, bounds.Top, xMid, bounds.Bottom - 1);
                }
            } else {
                if (tickStyle == TickStyle.TopLeft) {
                    // w is the absolute x coordinate bounds.X + bounds.Width - 2; the wedge widens
                    // from a point at x on y + 2 to a right edge running from y - 8 to y + 2, and
                    // the repeated point in the second AddLine only adds a vertex.
                    int w = bounds.X + bounds.Width - 2;
                    g.DrawLine(pBg, x, y + 8, w, y + 8);
                    g.DrawLine(pBg, w, y + 8, w, y + 3);
                    g.FillRectangle(bSRB, x, y + 3, bounds.Width - 7, 4);

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(x, y + 2, w, y + 2);
                    gp.AddLine(w, y - 8, w, y - 8);
                    gp.AddLine(w, y - 8, x, y + 2);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();
                }

                // This is a separate if rather than an else-if, but TopLeft cannot match here, so
                // only one layout is drawn; the wedge below the strip widens rightward to span 6
                // to 16 pixels below yy.
                if (tickStyle == TickStyle.BottomRight || tickStyle == TickStyle.None) {
                    int w = bounds.X + bounds.Width - 2;
                    int yy = y + 2;
                    g.DrawLine(pBg, x, yy, w, yy);
                    g.DrawLine(pBg, w, yy + 5, w, yy);
                    g.FillRectangle(bSRB, x, yy + 1, bounds.Width - 7, 4);

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(x, yy + 6, w, yy + 6);
                    gp.AddLine(w, yy + 16, w, yy + 16);
                    gp.AddLine(w, yy + 16, x, yy + 6);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();
                } else if (tickStyle == TickStyle.Both) {
                    // Two wedges mirror around yMid with a 2-pixel gap, one rising 10 pixels and
                    // the other dropping 10 at the right end, with a grey line across the middle.
                    int yMid = bounds.Y + bounds.Height / 2;
                    int w = bounds.Right;
                    int yy = yMid - 2;

                    GraphicsPath gp0 = new GraphicsPath();
                    gp0.AddLine(x, yy, w, yy);
                    gp0.AddLine(w, yy, w, yy - 10);
                    gp0.AddLine(w, yy - 10, x, yy);
                    gp0.CloseFigure();
                    g.FillPath(bArrow, gp0);
                    g.DrawPath(pFr, gp0);
                    gp0.Dispose();

                    yy = yMid + 2;
                    GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(x, yy, w, yy);
                    gp.AddLine(w, yy, w, yy + 10);
                    gp.AddLine(w, yy + 10, x, yy);
                    gp.CloseFigure();
                    g.FillPath(bArrow, gp);
                    g.DrawPath(pFr, gp);
                    gp.Dispose();

                    g.DrawLine(pBg, bounds.Left, yMid, bounds.Right - 1, yMid);
                }
            }

            // Pens and brushes are created on every call and released here.
            bSRB.Dispose();
            bArrow.Dispose();
            pBg.Dispose();
            pFr.Dispose();
            pIn.Dispose();
        }
    }
}
