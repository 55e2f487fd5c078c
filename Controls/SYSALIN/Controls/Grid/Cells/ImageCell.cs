/*
 * A grid cell that draws an image, either scaled to the row height or at its own size, placed by
 * its column's horizontal alignment. Setting Value to a byte array decodes the bytes into
 * CellImage and stores the image's string form as the value; any other value passes straight to
 * the base cell.
 */
using System.Drawing;

using SYSALIN.Controls.Grid.Data;
using System.Drawing.Drawing2D;
using System.IO;


namespace SYSALIN.Controls.Grid.Cells
{
    public class ImageCell : TreeListCell
    {
        /// <summary>
        /// Read by Paint to choose between scaling to the row height and drawing at the image's own
        /// size; every constructor starts it at true.
        /// </summary>
        private bool scaleToRowHeight;

        public ImageCell()
            : base()
        {
            scaleToRowHeight = true;
        }

        public ImageCell(object value)
            : base(value)
        {
            scaleToRowHeight = true;
        }

        public ImageCell(object value, Image image)
            : base(value, image)
        {
            scaleToRowHeight = true;
        }

        public bool ScaleToRowHeight
        {
            get { return scaleToRowHeight; }
            set { scaleToRowHeight = value; }
        }

        public override object Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                // Only byte arrays are decoded. Image.FromStream throws on bytes it cannot read,
                // and then neither CellImage nor the base value is changed.
                if (value is byte[])
                {
                    byte[] bytes = (byte[])value;
                    // The stream must stay open for the lifetime of the image.
                    MemoryStream mem = new MemoryStream(bytes);
                    Image img = Image.FromStream(mem);
                    if (img != null)
                        value = img.ToString();

                    base.CellImage = img;
                }
                base.Value = value;
            }
        }

        public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
        {
            if (CellImage != null)
            {
                int left = bounds.Left + ImageOffSetHorizontal;
                
                if (scaleToRowHeight)
                {
                    int origWidth = CellImage.Width;
                    int origHeigth = CellImage.Height;

                    // Example: a 32x16 image in a row 20 high gives ratio 1.25 and width 40; in a
                    // cell 30 wide the width is clamped to 30 while the height stays 20, so the
                    // image is squeezed rather than cropped.
                    double ratio = ((double)bounds.Height) / (double)origHeigth;

                    int newWidth = (int)(origWidth * ratio);
                    int newHeight = bounds.Height;                    

                    if (newWidth > bounds.Width)
                    {
                        newWidth = bounds.Width;
                    }

                    if (ParentColumn.AlignCellHorizontal == StringAlignment.Center)
                    {
                        // Half the spare width is added to left, which already includes
                        // ImageOffSetHorizontal.
                        left = left + (int)((((double)bounds.Width) / 2.0d) - (((double)newWidth) / 2.0d));
                    }
                    else if(ParentColumn.AlignCellHorizontal == StringAlignment.Far)
                    {
                        // In this branch the right edge lands on bounds.Right with no offset.
                        left = bounds.Right - newWidth;
                    }

                    g.DrawImage(CellImage, left, bounds.Top, newWidth, newHeight);
                }
                else
                {
                    // At its own size the image is drawn only when the cell is wider than it;
                    // otherwise nothing is painted.
                    if (bounds.Width > CellImage.Width)
                    {
                        // Centres vertically; an image taller than the row gets a top above
                        // bounds.Y.
                        int top = bounds.Y + ((bounds.Height / 2) - (CellImage.Height / 2));

                        int origWidth = CellImage.Width;

                        if (ParentColumn.AlignCellHorizontal == StringAlignment.Center)
                        {
                            left = left + (int)((((double)bounds.Width) / 2.0d) - (((double)origWidth) / 2.0d));
                        }
                        else if (ParentColumn.AlignCellHorizontal == StringAlignment.Far)
                        {
                            // Unlike the scaled branch, the offset is kept here as a right margin.
                            left = bounds.Right - origWidth - ImageOffSetHorizontal;
                        }

                        g.DrawImageUnscaled(CellImage, left, top);                        
                    }
                }
            }
        }
    }
}
