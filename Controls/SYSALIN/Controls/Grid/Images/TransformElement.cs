/*
 * Holds an image with a position, a scale and a rotation angle, and turns them into a GDI+ matrix
 * that scales and rotates the image about its own centre. Callers set Image and Location, call
 * Transform to build the matrix and put it on a Graphics, then call Paint to draw the
 * untransformed image through it. Bounds keeps the untransformed rectangle, while HitTest and
 * BoundingBox apply the same matrix to it.
 */
namespace SYSALIN.Controls.Grid.Images
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class TransformElement
    {
        private Rectangle bounds;
        private Rectangle boundingBox;
        private Point location;
        private Matrix transformMatrix;
        private Image image;
        private float angle;
        private float scaleX;
        private float scaleY;
        private GraphicsUnit gu;

        /// <summary>
        /// Scales start at 1 and the matrix at identity, so until Transform runs, the element is
        /// hit-tested unscaled and unrotated.
        /// </summary>
        public TransformElement()
        {
            this.bounds = Rectangle.Empty;
            this.boundingBox = Rectangle.Empty;
            this.transformMatrix = new Matrix();
            this.scaleX = 1.0F;
            this.scaleY = 1.0F;
        }

        public Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        public Rectangle BoundingBox
        {
            get { return boundingBox; }
            set { boundingBox = value; }
        }

        public Point Location
        {
            get { return location; }
            set { location = value; }
        }

        public Matrix TransformMatrix
        {
            get { return transformMatrix; }
            set { transformMatrix = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public float Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public float ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }

        public float ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }

        /// <summary>
        /// Needs Image to be set; Bounds becomes the image rectangle at Location, with no scaling
        /// or rotation.
        /// </summary>
        public virtual void Initialize()
        {
            this.Bounds = new Rectangle(this.Location, this.image.Size);
        }

        /// <summary>
        /// Matrix calls prepend by default, so a point is first moved by minus the centre, then
        /// scaled, moved back, and finally rotated about the centre by the appended RotateAt; the
        /// centre stays fixed. For a 100 by 50 image at (10, 20) the centre is (60, 45), and at 90
        /// degrees the BoundingBox runs from (35, -5) to (85, 95).
        /// </summary>
        public virtual void Transform(Graphics g)
        {
            this.transformMatrix.Reset();

            // Uses integer halves, so a 101-pixel-wide image puts the centre 50 pixels in.
            Point center = new Point(this.Location.X + this.image.Width / 2, this.Location.Y + this.image.Height / 2);
            this.transformMatrix.Translate(center.X, center.Y);
            this.transformMatrix.Scale(this.scaleX, this.scaleY);
            this.transformMatrix.RotateAt(this.angle, center, MatrixOrder.Append);
            this.transformMatrix.Translate(-center.X, -center.Y);

            // Replaces any transform already on the Graphics, so Paint must follow on the same
            // Graphics to draw the image transformed.
            g.Transform = this.transformMatrix;
            this.Bounds = new Rectangle(this.Location.X, this.Location.Y, this.image.Width, this.image.Height);
            this.BoundingBox = Rectangle.Round(this.GetBoundingRect(this.transformMatrix));
        }

        public void Output()
        {
        }

        /// <summary>
        /// Tests against the scaled and rotated outline of Bounds, not the axis-aligned
        /// BoundingBox, so the corners of the box that lie outside the image do not hit.
        /// </summary>
        public bool HitTest(Point p)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(this.Bounds);
                path.Transform(this.transformMatrix);
                return path.IsVisible(p);
            }
        }

        public virtual void Paint(Graphics g)
        {
            g.DrawImage(this.image, this.Location.X, this.Location.Y, this.image.Width, this.image.Height);
        }

        /// <summary>
        /// Applies an affine transform in place, with the elements in Matrix.Elements order m11,
        /// m12, m21, m22, dx, dy; with {0, 1, -1, 0, 0, 0}, the point (1, 0) becomes (0, 1).
        /// </summary>
        public static void TransformPoints(PointF[] points, float[] elements)
        {
            for (int i = 0; i < points.Length; i++)
            {
                float xCoord = points[i].X;
                float yCoord = points[i].Y;
                points[i].X = xCoord * elements[0] + yCoord * elements[2] + elements[4];
                points[i].Y = xCoord * elements[1] + yCoord * elements[3] + elements[5];
            }
        }

        /// <summary>
        /// Maps the four corners of Bounds through the element's current matrix and returns the
        /// smallest axis-aligned rectangle that holds them; AddRectangle adds exactly four path
        /// points.
        /// </summary>
        public RectangleF GetBoundingRect(Matrix matrix)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(this.Bounds);
                path.Transform(this.transformMatrix);

                float minX = Math.Min(Math.Min(path.PathPoints[0].X, path.PathPoints[1].X), Math.Min(path.PathPoints[2].X, path.PathPoints[3].X));
                float maxX = Math.Max(Math.Max(path.PathPoints[0].X, path.PathPoints[1].X), Math.Max(path.PathPoints[2].X, path.PathPoints[3].X));

                float minY = Math.Min(Math.Min(path.PathPoints[0].Y, path.PathPoints[1].Y), Math.Min(path.PathPoints[2].Y, path.PathPoints[3].Y));
                float maxY = Math.Max(Math.Max(path.PathPoints[0].Y, path.PathPoints[1].Y), Math.Max(path.PathPoints[2].Y, path.PathPoints[3].Y));

                return RectangleF.FromLTRB(minX, minY, maxX, maxY);
            }
        }
    }
}
