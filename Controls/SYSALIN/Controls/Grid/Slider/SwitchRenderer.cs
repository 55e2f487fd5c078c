using System.Drawing;

namespace SYSALIN.Controls.Grid.Slider
{
    /// <summary>
    /// Paints a SwitchControl. The control calls the methods in this order: the border on the
    /// whole client area, the State1 and State2 areas left and right of the switch, their texts,
    /// and last the switch (knob) itself.
    /// </summary>
    public abstract class SwitchRenderer
    {
        public abstract void PaintBorder(Graphics g, Rectangle bounds, SwitchControl control);

        public abstract void PaintState1(Graphics g, Rectangle bounds, SwitchControl control);

        public abstract void PaintState2(Graphics g, Rectangle bounds, SwitchControl control);

        public abstract void PaintTextState1(Graphics g, Rectangle bounds, SwitchControl control);

        public abstract void PaintTextState2(Graphics g, Rectangle bounds, SwitchControl control);

        public abstract void PaintSwitch(Graphics g, Rectangle bounds, SwitchControl control);
    }
}
