/*
 * Paints a SwitchControl in a flat style. Each Paint override builds a rectangle from the given
 * bounds with GraphicUtil.GetRectangle and its own four offsets, then outlines or fills it. Border
 * and state colors come from the control, while the knob color comes from this renderer's
 * ColorSwitch. Both text hooks are empty, so neither state shows a label.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Slider
{
    public class MetroSwitchRenderer : SwitchRenderer
    {
        /// <summary>
        /// The knob is black unless ColorSwitch is set, whatever colors the control has.
        /// </summary>
        private Color colorSwitch = Color.Black;

        public Color ColorSwitch
        {
            get
            {
                return colorSwitch;
            }
            set
            {
                colorSwitch = value;
            }
        }

        public override void PaintBorder(Graphics g, Rectangle bounds, SwitchControl control)
        {
            Rectangle rect = GraphicUtil.GetRectangle(bounds, 1, 0, 1, 0);
            // A 2-pixel pen is centred on the rectangle's edges, so half of the stroke falls
            // outside rect. The using block disposes the pen after each paint.
            using (Pen pen = new Pen(control.BorderColor, 2f))
            {
                g.DrawRectangle(pen, rect);
            }
        }

        public override void PaintState1(Graphics g, Rectangle bounds, SwitchControl control)
        {
            Rectangle rect = GraphicUtil.GetRectangle(bounds, 3, 0, 3, 2);
            // Fills the first state's area with the control's BackColorState1, using its own
            // offset rectangle.
            using (SolidBrush state1 = new SolidBrush(control.BackColorState1))
            {
                g.FillRectangle(state1, rect);
            }
        }

        public override void PaintState2(Graphics g, Rectangle bounds, SwitchControl control)
        {
            Rectangle rect = GraphicUtil.GetRectangle(bounds, 0, 1, 3, 2);
            // The second state uses different offsets from PaintState1, so the two fills cover
            // different areas within bounds.
            using (SolidBrush state2 = new SolidBrush(control.BackColorState2))
            {
                g.FillRectangle(state2, rect);
            }
        }

        public override void PaintTextState1(Graphics g, Rectangle bounds, SwitchControl control)
        {
        }

        public override void PaintTextState2(Graphics g, Rectangle bounds, SwitchControl control)
        {
        }

        public override void PaintSwitch(Graphics g, Rectangle bounds, SwitchControl control)
        {
            // The knob fill uses the renderer's own ColorSwitch rather than a color read from the
            // control.
            Rectangle rect = GraphicUtil.GetRectangle(bounds, 0, -1, 0, -1);
            using (SolidBrush fill = new SolidBrush(ColorSwitch))
            {
                g.FillRectangle(fill, rect);
            }
        }
    }
}
