/*
 * Stores a rectangle as four independent floats and builds the other views from them. Right and
 * Bottom are not stored: they are read through Bounds and written by changing Width or Height, so
 * Left and Top never move when an edge is set. Bounds, Location and Size return new struct values
 * on each read and copy fields out on each write, so changing a returned value leaves this
 * rectangle as it was until it is assigned back.
 */
using System.Drawing.Html;

namespace System.Drawing.Html
{
    /// <summary>
    /// A float based rectangle object
    /// </summary>
    public class CssRectangle
    {
        private float _left;
        private float _top;
        private float _width;
        private float _height;

        /// <summary>
        /// Left of rectangle
        /// </summary>
        public float Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Top of rectangle
        /// </summary>
        public float Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Width of rectangle
        /// </summary>
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Height of rectangle
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Right of rectangle
        /// </summary>
        public float Right
        {
            // Computed as Left + Width through RectangleF.Right, e.g. Left 10 and Width 20 give
            // 30.
            get { return Bounds.Right; }
            // Keeps Left fixed and derives Width, e.g. Left 10 and Right set to 30 give Width 20;
            // a value below Left yields a negative Width because nothing is checked.
            set { Width = value - Left; }
        }

        /// <summary>
        /// Bottom of rectangle
        /// </summary>
        public float Bottom
        {
            // Computed as Top + Height through RectangleF.Bottom.
            get { return Bounds.Bottom; }
            // Keeps Top fixed and derives Height, e.g. Top 5 and Bottom set to 25 give Height 20.
            set { Height = value - Top; }
        }

        public RectangleF Bounds
        {
            get { return new RectangleF(Left, Top, Width, Height); }
            set
            {
                // The four sides are stored independently, so the order of these assignments has
                // no effect on the result.
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        public PointF Location
        {
            get { return new PointF(Left, Top); }
            set
            {
                // Only the corner moves; Width and Height keep their values, so the rectangle is
                // shifted, not resized.
                Left = value.X;
                Top = value.Y;
            }
        }

        /// <summary>
        /// Gets or sets the size for this CssRectangle.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public SizeF Size
        {
            get { return new SizeF(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }
    }
}
