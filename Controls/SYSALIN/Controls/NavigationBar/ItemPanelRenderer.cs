/*
 * Paints an item panel. The background is a gradient built from the panel's own colors and angle.
 * Each item is drawn as an image centered horizontally, with its caption near the bottom, and up
 * and down scroll buttons are drawn when present. Colors and font live in this renderer and can be
 * replaced through its properties. PaintItem writes each item's image and text rectangles back
 * onto the item, and the hover rectangle of a later paint reads that stored image rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Properties;

namespace SYSALIN.Controls.NavigationBar
{
    /// <summary>
    /// Item panel renderer. Colors scheme: blue office style
    /// </summary>
    public class ItemPanelRenderer
    {
        private ItemPanel itemPanel;
        private Color colorBorderItem;
        private Color colorHoverFrom;
        private Color colorHoverTo;
        private Color colorHoverPressedFrom;
        private Color colorHoverPressedTo;
        private Color colorText;
        /// <summary>
        /// Read from the panel once in the constructor; a later change to the panel's font is not
        /// seen here unless FontItem is set.
        /// </summary>
        private Font fontItem;

        public ItemPanelRenderer(ItemPanel itemPanel)
        {
            // Defaults: blue item border and black text. Hover fades from pale yellow to light
            // orange, and pressed goes from a stronger orange back to light orange.
            this.itemPanel = itemPanel;
            colorBorderItem = Color.FromArgb(66, 99, 166);
            colorHoverFrom = Color.FromArgb(255, 245, 205);
            colorHoverTo = Color.FromArgb(255, 209, 147);
            colorHoverPressedFrom = Color.FromArgb(255, 143, 76);
            colorHoverPressedTo = Color.FromArgb(255, 208, 140);
            fontItem = this.itemPanel.Font;
            colorText = Color.Black;
        }

        /// <summary>
        /// Color for the item rectangle boder color
        /// </summary>
        public Color ColorBorderItem
        {
            get { return colorBorderItem; }
            set { colorBorderItem = value; }
        }

        /// <summary>
        /// Blend color for item hover state. From
        /// </summary>
        public Color ColorHoverFrom
        {
            get { return colorHoverFrom; }
            set { colorHoverFrom = value; }
        }

        /// <summary>
        /// Blend color for item hover state. To
        /// </summary>
        public Color ColorHoverTo
        {
            get { return colorHoverTo; }
            set { colorHoverTo = value; }
        }

        /// <summary>
        /// Blend color for item pressed-hover state. From
        /// </summary>
        public Color ColorHoverPressedFrom
        {
            get { return colorHoverPressedFrom; }
            set { colorHoverPressedFrom = value; }
        }

        /// <summary>
        /// Blend color for item pressed-hover state. To
        /// </summary>
        public Color ColorHoverPressedTo
        {
            get { return colorHoverPressedTo; }
            set { colorHoverPressedTo = value; }
        }

        /// <summary>
        /// Item text color
        /// </summary>
        public Color ColorText
        {
            get { return colorText; }
            set { colorText = value; }
        }

        /// <summary>
        /// Font for the items text
        /// </summary>
        public Font FontItem
        {
            get { return fontItem; }
            set { fontItem = value; }
        }

        /// <summary>
        /// Painting method for the background color
        /// </summary>
        /// <param name="g">Graphics reference</param>
        /// <param name="bounds">Bounds for paint</param>
        public virtual void PaintBackground(Graphics g, Rectangle bounds)
        {
            using (LinearGradientBrush br = new LinearGradientBrush(bounds,
               itemPanel.GradientColorFrom, itemPanel.GradientColorTo,
               itemPanel.GradientAngle))
            {
                // With factors 0, 0.3, 1 at positions 0, 0.7, 1, the color moves only 30% of the
                // way toward GradientColorTo across the first 70% of the rectangle. It covers the
                // remaining 70% of the change in the last 30%.
                float[] factors = { 0, 0.3F, 1 };
                float[] positions = { 0, 0.7F, 1 };

                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = positions;

                br.Blend = blend;

                g.FillRectangle(br, bounds);
            }
        }

        /// <summary>
        /// Painting method for the item
        /// </summary>
        public virtual void PaintItem(Graphics g, Rectangle bounds, Item item)
        {
            Font font = fontItem;
            // X is computed from the bounds width alone, not bounds.X: a 100-pixel-wide item with
            // a 32-pixel image gives 50 - 16 = 34. The image sits 8 pixels below the item top.
            int imagePosX = bounds.Width / 2 - item.Image.Width / 2;
            int imagePosY = bounds.Top + 8;

            // hover rectangle

            if (item.HoverText || item.HoverImage)
            {
                Rectangle rect = new Rectangle();
                // simple
                if (!itemPanel.FullSelect)
                {
                    rect.X = imagePosX- 3;
                    rect.Y = item.ImageBounds.Top - 2;
                    rect.Width = item.ImageBounds.Width + 5;
                    rect.Height = item.ImageBounds.Height;
                }
                else // full
                {
                    // With FullSelect the rectangle is inset by one pixel and shrunk by three.
                    // DrawRectangle reaches one pixel past width and height, so bounds of 100 by
                    // 60 at (0,0) give (1,1) 97 by 57, whose outline ends at 98 and 58, inside the
                    // item.
                    rect.X = bounds.X + 1;
                    rect.Y = bounds.Y + 1;
                    rect.Width = bounds.Width - 3;
                    rect.Height = bounds.Height - 3;
                }

                Color from, to;
                // While the mouse is held down, the pressed pair is used; otherwise the hover
                // pair. Both pairs fill as a vertical gradient with the border pen drawn on top.
                if (item.MousePressed)
                {
                    from = this.ColorHoverPressedFrom;
                    to = this.ColorHoverPressedTo;
                }
                else
                {
                    from = this.ColorHoverFrom;
                    to = this.ColorHoverTo;
                }
                using (LinearGradientBrush br = new LinearGradientBrush(rect, 
                    from, 
                    to,
                    LinearGradientMode.Vertical))
                {
                    g.FillRectangle(br, rect);
                }

                using (Pen p = new Pen(colorBorderItem))
                {
                    g.DrawRectangle(p, rect);
                }
            }

            // draw from res
            g.DrawImage(item.Image, imagePosX, imagePosY);
            // ref rect
            item.ImageBounds = new Rectangle(imagePosX, imagePosY,
                                            item.Image.Width,
                                            item.Image.Height + 4);

            // The caption is centered the same way as the image, from the width alone, and ends 6
            // pixels above the item bottom: a 60-pixel item at Y 0 with text 15 pixels tall puts
            // it at 60 - 15 - 6 = 39.
            SizeF textSize = g.MeasureString(item.Text, font);
            int textPosX = bounds.Width / 2 - (int)textSize.Width / 2;
            int textPosY = bounds.Y + bounds.Height - (int)textSize.Height - 6;

            using (SolidBrush br = new SolidBrush(colorText))
            {
                g.DrawString(item.Text, font, br, textPosX, textPosY);
            }
            // ref rect
            item.TextBounds = new Rectangle(textPosX,
                                                textPosY - 2,
                                                (int)textSize.Width,
                                                (int)textSize.Height + 2);
        }

        /// <summary>
        /// Painting method for buttons "navigate up", "navigate down"
        /// </summary>
        /// <param name="g">Graphics reference</param>
        public virtual void PaintScollButtons(Graphics g, Rectangle boundsScrollUp,
                    Rectangle boundsScrollDown)
        {
            // An empty rectangle means that button is not shown, so nothing is drawn for it.
            if (!boundsScrollUp.IsEmpty)
                g.DrawImage(Resources.ItemPanel_Up, boundsScrollUp);
            if (!boundsScrollDown.IsEmpty)
                g.DrawImage(Resources.ItemPanel_Down, boundsScrollDown);
        }
    }
}
