/*
 * Holds the image, text, tag and pressed state of one button and paints it inside its Bounds
 * rectangle. Bounds and Pressed are internal, so only code in this assembly can place the button
 * or mark it pressed, and Draw reads both. Draw paints in layers. A pressed button gets a gray
 * fill; otherwise, a Tile in Tag gets a gradient background. The image goes into a 32x32 square
 * near the top, and the text goes in a centered row below it.
 */
namespace SYSALIN.Controls.Grid.Container
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class SlideButton
    {
        private Image image;
        private string text;
        private bool pressed;
        private Rectangle bounds;
        private object tag;
        private Color backColor;

        /// <summary>
        /// Bounds starts as Rectangle.Empty and stays so until it is assigned.
        /// </summary>
        public SlideButton()
        {
            this.bounds = Rectangle.Empty;
            this.backColor = Color.Empty;
        }

        public SlideButton(Image image, string text) : this()
        {
            this.image = image;
            this.text = text;
        }

        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        internal bool Pressed
        {
            get
            {
                return this.pressed;
            }
            set
            {
                this.pressed = value;
            }
        }

        internal Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }

        /// <summary>
        /// Paints the button, using color for the text and font both to measure and to draw it. The
        /// whole layout is computed from Bounds on every call.
        /// </summary>
        public virtual void Draw(Graphics g, Font font, Color color)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            Size size = TextRenderer.MeasureText(text, font);
            // This local bounds hides the field. It is the 32x32 icon square, while this.bounds
            // and this.Bounds are the whole button area.
            Rectangle bounds = new Rectangle();
            bounds.Width = 32;
            bounds.Height = 32;
          
            // Centers the icon horizontally. For Bounds X=10 and Width=80, X = 10 + 40 - 16 = 34,
            // so the square spans 34 to 66.
            bounds.X = this.Bounds.X + (this.Bounds.Width / 2) - (bounds.Width / 2);
            bounds.Y = this.Bounds.Y + 5;
            
            // Pressed takes precedence: the whole button area is filled gray and any Tile gradient
            // is skipped.
            if (this.pressed)
            {
                using (SolidBrush brush = new SolidBrush(Color.Gray))
                {
                    g.FillRectangle(brush, this.bounds);
                }
            }
            else if (Tag is Tile)
            {
                Tile tile = Tag as Tile;
                TileColorPair pair = TileColorProvider.GetColorPair(tile.TileColor);
                Color color1 = pair.Color1; 
                Color color2 = pair.Color2;

                int angle = tile.GradientAngle;
                // The gradient rectangle is derived from the icon square, not from the whole
                // button area.
                Rectangle newBounds = Util.GraphicUtil.GetRectangle(bounds, -4);

                using (LinearGradientBrush brush = new LinearGradientBrush(newBounds,
                    color1, color2, angle, true))
                {
                    g.FillRectangle(brush, newBounds);
                }
            }

            // The image is scaled into the 32x32 square whatever its own size.
            if (this.image != null)
            {
                g.DrawImage(this.image, bounds);
            }
           
            Rectangle rect = Rectangle.Empty;
            rect.X = this.bounds.X;
            // The text row starts 7 pixels below the icon. For Bounds.Y=0, the icon spans Y 5 to
            // 37 and the text starts at 44. The row spans the full button width and is as tall as
            // the measured text, and text too wide for it is trimmed with an ellipsis.
            rect.Y = bounds.Bottom + 7;
            rect.Width = this.bounds.Width;
            rect.Height = size.Height;
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.DrawString(this.Text, font, brush, rect, format);
            }
            format.Dispose();
        }

        /// <summary>
        /// The hash depends on Text alone, so buttons with equal text hash alike, and a null Text
        /// hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Text == null ? 0 : Text.GetHashCode();
        }
    }
}
