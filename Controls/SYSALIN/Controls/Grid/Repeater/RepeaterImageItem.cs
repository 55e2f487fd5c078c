/*
 * Extends a repeater item so that, after the base content is drawn, an image is drawn at its
 * natural size at the item's top-left corner plus an offset, optionally centred vertically. While
 * the item is selected, a second image is used if one is set. The rectangle that was drawn is
 * stored in ImageBounds, which stays Rectangle.Empty until the first draw with an image.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace SYSALIN.Controls.Grid.Repeater
{
    /// <summary>
    /// item that displays text + image
    /// </summary>
    public class RepeaterImageItem : RepeaterItem
    {        
        #region fields

        /// <summary>
        /// When null, nothing is drawn, even if selectedImage is set.
        /// </summary>
        private Image image;
        private Image selectedImage;
        private ContentAlignment imageAlignment;
        /// <summary>
        /// Measured in pixels from Bounds' top-left corner; X always applies, and Y applies only
        /// while CenterVertical is false.
        /// </summary>
        private Point imageOffset;
        private bool centerVertical;
        /// <summary>
        /// Holds the rectangle from the last draw and is not cleared when Image later becomes null.
        /// </summary>
        private Rectangle imageBounds;

        #endregion fields

        #region ctor

        /// <summary>
        /// Initialize
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepeaterImageItem()
        {            
            this.imageAlignment = ContentAlignment.MiddleLeft;
            // The default places the image 5 px right of and 5 px below the item's top-left
            // corner.
            this.imageOffset = new Point(5, 5);
            this.imageBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepeaterImageItem(Image image) : this()
        {            
            this.Image = image;            
        }

        /// <summary>
        /// Initialize
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepeaterImageItem(Image image, Image selectedImage)
            : this(image)
        {            
            this.SelectedImage = selectedImage;
        }

        #endregion ctor

        #region properties

        public Image Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return image; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { image = value; }
        }

        public Image SelectedImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedImage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { selectedImage = value; }
        }

        public ContentAlignment ImageAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageAlignment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (imageAlignment != value)
                {
                    imageAlignment = value;
                }
            }
        }

        public Point ImageOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageOffset; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageOffset = value; }
        }

        public bool CenterVertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return centerVertical; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { centerVertical = value; }
        }

        public Rectangle ImageBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageBounds; }
            // Only code in this assembly can set it; DrawImage updates it on every draw.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { imageBounds = value; }
        }

        #endregion properties

        #region methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DrawContent(Graphics g)
        {
            // The base content is drawn first, so the image is painted over it.
            base.DrawContent(g);
            DrawImage(g);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DrawImage(Graphics g)
        {
            Image drawImage = null;
            if (this.Image != null)
            {
                // Falls back to Image when the item is not selected, or when it is selected but
                // has no SelectedImage.
                if (!this.Selected)
                {
                    drawImage = this.Image;
                }
                else if (this.SelectedImage == null)
                {
                    drawImage = this.Image;
                }
                else
                {
                    drawImage = this.SelectedImage;
                }
                int drawX, drawY;
                drawY = Bounds.Top + this.ImageOffset.Y;
                drawX = Bounds.Left + this.imageOffset.X;
                if (this.CenterVertical)
                {
                    // Example: Top 10, Height 40 and an image 16 high give 10 + 20 - 8 = 22;
                    // integer division rounds odd halves down.
                    drawY = Bounds.Top + Bounds.Height / 2 - drawImage.Height / 2;
                }
                // The image is drawn at its own size and is not clipped to Bounds by this code.
                g.DrawImageUnscaled(drawImage, drawX, drawY);
                // Example: drawX 5 and width 16 give Left 5 and Right 21, so Width is 16.
                ImageBounds = Rectangle.FromLTRB(drawX, drawY, drawX + drawImage.Width, drawY + drawImage.Height);
            }
        }

        #endregion methods
    }
}
