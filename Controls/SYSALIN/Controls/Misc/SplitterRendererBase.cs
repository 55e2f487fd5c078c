using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Misc
{
    /// <summary>
    /// Base class of the splitter renderers. The background methods fill the bar in the system
    /// control colour; the grip methods draw an arrow that points the way the splitter moves on
    /// a grip click (towards the docked side while expanded, away from it while collapsed), with a
    /// row of dots either side, in GripColor, or GripColorHover while the mouse is over the grip.
    /// </summary>
    [ToolboxItem(false)]
    public class SplitterRendererBase
    {
        #region Fields

        private Color _gripColor = SystemColors.ControlDark;
        private Color _gripColorHover = Color.FromArgb(255, 163, 26);

        #endregion

        #region Properties

        /// <summary>
        /// Length of the grip along the splitter in pixels
        /// </summary>
        public virtual int GripSize
        {
            get { return 50; }
        }

        public Color GripColor
        {
            get { return _gripColor; }
            set { _gripColor = value; }
        }

        public Color GripColorHover
        {
            get { return _gripColorHover; }
            set { _gripColorHover = value; }
        }

        #endregion

        #region Drawing

        public virtual void DrawBackgroundVertical(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            g.FillRectangle(SystemBrushes.Control, rectSplitter);
        }

        public virtual void DrawBackgroundHorizontal(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            g.FillRectangle(SystemBrushes.Control, rectSplitter);
        }

        public virtual void DrawGripVertical(Graphics g, Rectangle rectGrip, MouseState mouseState, SplitterState splitterState, DockStyle dock)
        {
            // Left-docked: expanded moves left (the panel shrinks), collapsed moves right.
            bool pointLeft = (dock == DockStyle.Left) == (splitterState == SplitterState.Expanded);
            int cx = rectGrip.X + rectGrip.Width / 2;
            int cy = rectGrip.Y + rectGrip.Height / 2;
            Point[] arrow = pointLeft
                ? new Point[] { new Point(cx + 2, cy - 4), new Point(cx + 2, cy + 4), new Point(cx - 2, cy) }
                : new Point[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 2, cy) };
            DrawGrip(g, mouseState, arrow, rectGrip, true);
        }

        public virtual void DrawGripHorizontal(Graphics g, Rectangle rectGrip, MouseState mouseState, SplitterState splitterState, DockStyle dock)
        {
            bool pointUp = (dock == DockStyle.Top) == (splitterState == SplitterState.Expanded);
            int cx = rectGrip.X + rectGrip.Width / 2;
            int cy = rectGrip.Y + rectGrip.Height / 2;
            Point[] arrow = pointUp
                ? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
                : new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
            DrawGrip(g, mouseState, arrow, rectGrip, false);
        }

        /// <summary>
        /// Draws the arrow and a line of dots along the grip, leaving the arrow's place free.
        /// </summary>
        private void DrawGrip(Graphics g, MouseState mouseState, Point[] arrow, Rectangle rectGrip, bool vertical)
        {
            Color color = mouseState == MouseState.OverGrip ? _gripColorHover : _gripColor;
            int cx = rectGrip.X + rectGrip.Width / 2;
            int cy = rectGrip.Y + rectGrip.Height / 2;
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillPolygon(brush, arrow);
                int length = vertical ? rectGrip.Height : rectGrip.Width;
                for (int i = 2; i < length - 2; i += 4)
                {
                    Point dot = vertical ? new Point(cx - 1, rectGrip.Y + i) : new Point(rectGrip.X + i, cy - 1);
                    if (System.Math.Abs(vertical ? dot.Y - cy : dot.X - cx) > 6)
                        g.FillRectangle(brush, dot.X, dot.Y, 2, 2);
                }
            }
        }

        #endregion
    }
}
