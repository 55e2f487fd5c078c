/*
 * Static GDI+ helpers. RoundRect builds a closed path for a rectangle with its own rounding at
 * each corner, the GetRectangle overloads shrink a rectangle by margins, and RotateImage draws an
 * image turned about its centre onto a new bitmap of the same size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYSALIN.Controls.Grid.Util {
    #region MINIUTIL
    public class GraphicUtil {
        public static GraphicsPath RoundRect(Rectangle r, float radius) {
            return RoundRect(r, radius, radius, radius, radius);
        }

        public static GraphicsPath RoundRect(Rectangle rect, float nwRadius, float neRadius, float seRadius, float swRadius) {
            GraphicsPath gp = new GraphicsPath();
            // AddArc takes the arc's bounding box, whose side is the diameter, so each radius is
            // doubled; a radius of 5 gives a 10 by 10 corner box.
            nwRadius *= 2;
            neRadius *= 2;
            seRadius *= 2;
            swRadius *= 2;

            // Edges and corners are added clockwise from the top edge; a corner with radius 0 gets
            // no arc, and the neighbouring edge lines meet at a square corner.
            gp.AddLine(rect.X + nwRadius, rect.Y, rect.Right - neRadius, rect.Y);//TOP .........

            if (neRadius > 0) gp.AddArc(RectangleF.FromLTRB(rect.Right - neRadius, rect.Top, rect.Right, rect.Top + neRadius), -90F, 90F);//RIGHT/TOP.............

            gp.AddLine(rect.Right, rect.Top + neRadius, rect.Right, rect.Bottom - seRadius);//RIGHT .............

            if (seRadius > 0) gp.AddArc(RectangleF.FromLTRB(rect.Right - seRadius, rect.Bottom - seRadius, rect.Right, rect.Bottom), 0, 90F);//RIGHT/BOTTOM-.............

            gp.AddLine(rect.Right - seRadius, rect.Bottom, rect.Left + swRadius, rect.Bottom);//BOTTOM...........

            if (swRadius > 0) gp.AddArc(RectangleF.FromLTRB(rect.Left, rect.Bottom - swRadius, rect.Left + swRadius, rect.Bottom), 90F, 90F);//LEFT/BOTTOM.............

            gp.AddLine(rect.Left, rect.Bottom - swRadius, rect.Left, rect.Top + nwRadius);//LEFT..............

            if (nwRadius > 0) gp.AddArc(RectangleF.FromLTRB(rect.Left, rect.Top, rect.Left + nwRadius, rect.Top + nwRadius), 180F, 90F);//LEFT/TOP................

            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Shrinks each side by inflation, so bounds (10, 10, 100, 50) with 5 gives (15, 15, 90,
        /// 40); negative values grow the rectangle.
        /// </summary>
        public static Rectangle GetRectangle(Rectangle bounds, int inflation) {
            return new Rectangle(bounds.X + inflation, bounds.Y + inflation, bounds.Width - (2 * inflation), bounds.Height - (2 * inflation));
        }

        public static Rectangle GetRectangle(Rectangle bounds, int inflateLeftRight, int inflateTopBottom) {
            return new Rectangle(bounds.X + inflateLeftRight, bounds.Y + inflateTopBottom, bounds.Width - (2 * inflateLeftRight), bounds.Height - (2 * inflateTopBottom));
        }

        public static Rectangle GetRectangle(Rectangle bounds, int inflateLeftRight, int inflateTop, int inflateBottom) {
            // The width loses inflateLeftRight on both sides, while the height loses the top and
            // bottom amounts separately.
            return new Rectangle(bounds.X + inflateLeftRight, bounds.Y + inflateTop, bounds.Width - (2 * inflateLeftRight), (bounds.Height - inflateBottom) - inflateTop);
        }

        /// <summary>
        /// X moves by inflateLeft while the width loses twice inflateRight; with left 2 and right
        /// 3, the rectangle starts 2 pixels in and is 6 pixels narrower.
        /// </summary>
        public static Rectangle GetRectangle(Rectangle bounds, int inflateLeft, int inflateRight, int inflateTop, int inflateBottom) {
            return new Rectangle(bounds.X + inflateLeft, bounds.Y + inflateTop, bounds.Width - (2 * inflateRight), (bounds.Height - inflateBottom) - inflateTop);
        }

        public static Image RotateImage(Image image, float angle) {
            // The bitmap keeps the source size, so anything rotated outside the original width and
            // height, such as the corners at 45 degrees, is clipped.
            Bitmap bitmap = new Bitmap(image.Width, image.Height);
            Graphics g = Graphics.FromImage(bitmap);

            // Set the rotation point to the center in the matrix 
            g.TranslateTransform((float)image.Width / 2, (float)image.Height / 2);
            // Rotate 
            g.RotateTransform(angle);
            // Restore rotation point in the matrix 
            g.TranslateTransform(-(float)image.Width / 2, -(float)image.Height / 2);

            // Draw the image on the bitmap 
            g.DrawImage(image, new Point(0, 0));
            g.Dispose();

            return bitmap;
        }
    }
    #endregion
}
