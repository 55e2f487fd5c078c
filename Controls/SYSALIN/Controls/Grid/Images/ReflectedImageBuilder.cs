/*
 * Scales a bitmap to fit a maximum size and derives a faded, mirrored, color-muted reflection of
 * it. Init stores the limits; Create fits the source with AdjustSize, draws it at that size,
 * builds the reflection from the sized copy through unsafe pixel access, records the sized image's
 * bounds and clears the Dirty flag. Both output bitmaps are new objects owned by the caller, and
 * the source bitmap is not changed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SYSALIN.Controls.Grid.Images
{
    /// <summary>
    /// This class generates a reflection image from the source image specified.
    /// </summary>
    public class ReflectedImageBuilder
    {
        private Size maxSize;
        private Rectangle imageBounds = Rectangle.Empty;
        private int reflectionHeight = 60;
        /// <summary>
        /// Starts true so a new builder reports that Create is still needed; only Create clears it.
        /// </summary>
        private bool dirty = true;
        
        // Define a pixel for native handling
        struct Pixel
        {
            /// <summary>
            /// Field order B, G, R, A matches the byte order of Format32bppArgb pixels in memory,
            /// so a Pixel pointer reads one pixel in place.
            /// </summary>
            public byte B;
            public byte G;
            public byte R;
            public byte A;
        }

        /// <summary>
        /// Constructor for a builder whose limits are set later through Init
        /// </summary>
        public ReflectedImageBuilder()
        {
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="maxSize"></param>
        /// <param name="reflectionHeight"></param>
        public ReflectedImageBuilder(Size maxSize, int reflectionHeight)
        {
            // init
            this.Init(maxSize, reflectionHeight);
        }

        /// <summary>
        /// Inits the Reflection Builder
        /// </summary>
        /// <param name="maxSize"></param>
        public void Init(Size maxSize, int reflectionHeight)
        {
            this.maxSize = maxSize;
            this.reflectionHeight = reflectionHeight;
        }

        /// <summary>
        /// Gets the image dirty flag, indiciating that a re-layout is required
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            set { dirty = value; }
        }

        /// <summary>
        /// Create the reflection image
        /// </summary>
        /// <param name="image"></param>
        public void Create(Bitmap image, out Bitmap sizedImage, out Bitmap reflectionImage)
        {
            // determine accurate size
            Size szSize = this.AdjustSize(new Size(this.maxSize.Width, this.maxSize.Height), image.Size);
            // The reflection never covers more rows than the sized image has, which keeps both
            // pixel loops inside the bitmaps; e.g. a 200x50 fit with reflectionHeight 60 gives 50
            // rows.
            int height = Math.Min(szSize.Height, this.reflectionHeight);

            // Create the sized image
            sizedImage = this.CreateSizedImage(image, szSize);

            // create the reflection image
            reflectionImage = this.CreateReflection(sizedImage, height);

            // transform all offsets to client space
            GraphicsUnit units = GraphicsUnit.Pixel;
            // For a bitmap in pixel units the bounds start at 0,0, so ImageBounds spans the sized
            // width and height.
            RectangleF bmClient = sizedImage.GetBounds(ref units);
            this.imageBounds = Rectangle.FromLTRB((int)bmClient.Left,(int) bmClient.Top, (int)bmClient.Right, (int)bmClient.Bottom);

            // clear dirty flag
            this.dirty = false;
        }
        
        /// <summary>
        /// Creates the image scaled
        /// </summary>
        /// <param name="bmpSource"></param>
        /// <param name="szFull"></param>
        /// <returns></returns>
        protected virtual Bitmap CreateSizedImage(Bitmap bmpSource, Size szFull)
        {
            // setup components
            Bitmap bmp = new Bitmap(szFull.Width, szFull.Height);
            using (Graphics resized = Graphics.FromImage(bmp))
            {
                // draw on the reflection image
                resized.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                resized.DrawImage(bmpSource,
                            new Rectangle(0, 0, szFull.Width, szFull.Height),
                            new Rectangle(Point.Empty, bmpSource.Size), GraphicsUnit.Pixel);
            }
            return bmp;
        }

        /// <summary>
        /// Performs non safe native based transformation
        /// </summary>
        /// <param name="bmpSized"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        protected virtual unsafe Bitmap CreateReflection(Bitmap bmpSized, int height)
        {
            // setup components
            Bitmap bmpReal = new Bitmap(bmpSized.Width, bmpSized.Height, PixelFormat.Format32bppArgb);
            // Redrawing into a new 32bpp ARGB bitmap gives LockBits a known four-byte pixel layout
            // whatever the sized image's format.
            using (Graphics realGraphics = Graphics.FromImage(bmpReal))
            {
                // draw on the real image
                realGraphics.DrawImage(bmpSized, 0, 0, bmpSized.Width, bmpSized.Height);
            }

            //Create the reflected image from the real image just calculated above.
            Bitmap bmpSource = bmpReal;
            Bitmap bmpReflection = new Bitmap(bmpSource.Width, bmpSource.Height, PixelFormat.Format32bppArgb);
            Rectangle rectOriginal = new Rectangle(Point.Empty, bmpSource.Size);
            Rectangle rectReflected = new Rectangle(Point.Empty, bmpReflection.Size);

            BitmapData bmpDataOriginal = bmpSource.LockBits(rectOriginal, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            BitmapData bmpDataReflected = bmpReflection.LockBits(rectReflected, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

            byte* pPixelsOriginal = (byte*)(void*)bmpDataOriginal.Scan0;
            byte* pPixelsReflected = (byte*)(void*)bmpDataReflected.Scan0;

            // This is the padding at the end of each source row, skipped by both pointers after
            // each row; for 32bpp data every row is exactly four bytes per pixel, so it is zero.
            int stride = bmpDataOriginal.Stride - bmpDataOriginal.Width * 4;
            int stride2 = bmpDataReflected.Width;


            for (int y = 0; y < height; y++)
            {
                // Calculate the alpha
                int alpha = Math.Max(100, (int)(255.0 * ((y + bmpDataOriginal.Height * 0.5) / (float)bmpDataOriginal.Height)));
                // Reflected row y takes its alpha from source row Height - y - 1, matching the
                // mirrored colors below.
                pPixelsOriginal = (byte*)(void*)bmpDataOriginal.Scan0 + bmpDataOriginal.Stride * (bmpDataOriginal.Height - y - 1);

                for (int x = 0; x < stride2; x++)
                {
                    pPixelsReflected[0] = pPixelsOriginal[0];
                    pPixelsReflected[1] = pPixelsOriginal[1];
                    pPixelsReflected[2] = pPixelsOriginal[2];
                    // Color bytes are copied as they are, and alpha drops by the fade value,
                    // clamped at zero so the byte cannot wrap.
                    pPixelsReflected[3] = (byte)Math.Max((int)0, pPixelsOriginal[3] - alpha);

                    pPixelsOriginal += 4;
                    pPixelsReflected += 4;
                }

                pPixelsOriginal += stride;
                pPixelsReflected += stride;
            }

            //Apply the slight blur on the reflected image after all the calculations are over.
            for (int y = (height - 1); y >= 0; y--)
            {
                // Reflected row y reads source row Height - y - 1, which mirrors the image
                // vertically; the pointers step in whole Pixels, so the row offset is a width, not
                // a byte stride.
                Pixel* srcPix = (Pixel*)(((byte*)bmpDataOriginal.Scan0)) + (bmpDataOriginal.Width * (bmpDataOriginal.Height - y - 1));
                Pixel* pPix = (Pixel*)bmpDataReflected.Scan0 + (bmpDataReflected.Width * y);

                //do some other calculations.
                int z = bmpDataReflected.Width;
                while (z-- > 0)
                {
                    int r = srcPix->R;
                    int g = srcPix->G;
                    int b = srcPix->B;

                    // Each channel keeps 3/7 of itself and takes 2/7 of each other channel,
                    // pulling colors toward gray; e.g. pure red 255,0,0 becomes 109,72,72. Alpha
                    // set in the first pass is left as it is.
                    pPix->R = (byte)((r * 3 + g * 2 + b * 2) / 7);
                    pPix->G = (byte)((r * 2 + g * 3 + b * 2) / 7);
                    pPix->B = (byte)((r * 2 + g * 2 + b * 3) / 7);

                    ++pPix;
                    ++srcPix;
                }
            }

            // perform transformation
            bmpSource.UnlockBits(bmpDataOriginal);
            bmpReflection.UnlockBits(bmpDataReflected);

            // cleanup
            bmpSource.Dispose();

            // Only the intermediate ARGB copy is disposed; bmpSized, the sized image handed back
            // to the caller, stays valid.
            return bmpReflection;
        }

        /// <summary>
        /// Gets the image bounds for accurate clicking
        /// </summary>
        public Rectangle ImageBounds
        {
            get { return imageBounds; }
        }
 
        /// <summary>
        /// Calculate accurate size
        /// </summary>
        /// <param name="szMax"></param>
        /// <param name="szReal"></param>
        /// <returns></returns>
        private Size AdjustSize(Size szMax, Size szReal)
        {
            // Any non-positive dimension returns Size.Empty, and Create then passes that zero size
            // on to the Bitmap constructor.
            if (szMax.Width < 1 || szMax.Height < 1 || szReal.Width < 1 || szReal.Height < 1)
            {
                return Size.Empty;
            }
            int nWidth, nHeight;
            double dMaxAspect = (double)szMax.Width / (double)szMax.Height;
            double dRealAspect = (double)szReal.Width / (double)szReal.Height;

            // A source wider in proportion than the limit is fitted by width, otherwise by height;
            // e.g. limit 200x100 with source 400x100 gives width 200 and height 200 / 4 = 50,
            // while source 100x200 gives height 100 and width 50. Taking the minimum with the real
            // size means images are never enlarged.
            if (dMaxAspect < dRealAspect)
            {
                nWidth = Math.Min(szMax.Width, szReal.Width);
                nHeight = (int)Math.Round((double)nWidth / dRealAspect);
            }
            else
            {
                nHeight = Math.Min(szMax.Height, szReal.Height);
                nWidth = (int)Math.Round((double)nHeight * dRealAspect);
            }
            return new Size(nWidth, nHeight);
        }        
    }
}
