/*
 * Paints a splitter's background as a two-color linear gradient, picking a normal or a hover color
 * pair from the mouse state. Each public override first runs the base drawing, then hands the
 * rectangle to one private helper that does the fill. The vertical override asks for a horizontal
 * gradient and the horizontal override for a vertical one. The colors are settable, with defaults
 * set in the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYSALIN.Controls.Misc
{
    [ToolboxItem(false)]
    public class Office2003SplitterRenderer : SplitterRendererBase
    {
        #region Fields

        /// <summary>
        /// Normal-state gradient colors, used unless the pointer is over the bar or its grip.
        /// </summary>
        private Color _gradientFrom;
        private Color _gradientTo;
        private Color _gradientFromHover;
        private Color _gradientToHover;

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults give a whitesmoke-to-gray bar normally and a pale yellow-to-goldenrod bar on
        /// hover.
        /// </summary>
        public Office2003SplitterRenderer()
        {
            _gradientFrom = Color.WhiteSmoke;
            _gradientTo = Color.Gray;
            _gradientFromHover = Color.FromArgb(255, 238, 194);
            _gradientToHover = Color.Goldenrod;
        }

        #endregion

        #region Properties

        public Color GradientFrom
        {
            get { return _gradientFrom; }
            set { _gradientFrom = value; }
        }

        public Color GradientTo
        {
            get { return _gradientTo; }
            set { _gradientTo = value; }
        }

        public Color GradientFromHover
        {
            get { return _gradientFromHover; }
            set { _gradientFromHover = value; }
        }

        public Color GradientToHover
        {
            get { return _gradientToHover; }
            set { _gradientToHover = value; }
        }

        #endregion

        #region SplitterRenderBase implementation

        /// <summary>
        /// Uses LinearGradientMode.Horizontal, so the colors change from left to right.
        /// </summary>
        public override void DrawBackgroundVertical(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            base.DrawBackgroundVertical(g, rectSplitter, mouseState);
            rectSplitter = DrawBackground(g, rectSplitter, mouseState, LinearGradientMode.Horizontal);
        }

        /// <summary>
        /// Fills the whole rectangle with one gradient and returns it unchanged. For example,
        /// MouseState.OverGrip picks the hover pair, RGB 255,238,194 to Goldenrod; any other state
        /// picks GradientFrom to GradientTo.
        /// </summary>
        private Rectangle DrawBackground(Graphics g, Rectangle rectSplitter, MouseState mouseState, LinearGradientMode gradMode)
        {
            var hover = mouseState == MouseState.Over || mouseState == MouseState.OverGrip;
            Color from = hover ? _gradientFromHover : _gradientFrom;
            Color to = hover ? _gradientToHover : _gradientTo;
            // Draw background
            using (var br = new LinearGradientBrush(rectSplitter, from, to, gradMode))
            {
                // The using block disposes the brush right after this fill, so every call builds a
                // new one.
                g.FillRectangle(br, rectSplitter);
            }
            return rectSplitter;
        }

        /// <summary>
        /// Uses LinearGradientMode.Vertical, so the colors change from top to bottom.
        /// </summary>
        public override void DrawBackgroundHorizontal(Graphics g, Rectangle rectSplitter, MouseState mouseState)
        {
            base.DrawBackgroundHorizontal(g, rectSplitter, mouseState);
            DrawBackground(g, rectSplitter, mouseState, LinearGradientMode.Vertical);
        }

        #endregion
    }
}
