/*
 * Paints a slider control's parts: background, track line, tick marks and thumb image. The
 * constructor loads six thumb images from resources, and Init stores the slider and calls
 * CreateFlippedImages, which fills six lists with those images and their rotated copies.
 * GetThumbImage, GetThumbImageHover and GetThumbImagePressed then pick one list entry by the
 * slider's TickStyle and Orientation. The getters must not run before CreateFlippedImages, because
 * until then the lists are empty and indexing them throws. The drawing methods are virtual, so a
 * subclass can change the colors or the geometry.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Runtime.CompilerServices;

namespace SYSALIN.Controls.Grid.Slider
{
    public class SliderRendererBase
    {
        /// <summary>
        /// Only loads the source images and creates empty lists; the rotated variants do not exist
        /// until CreateFlippedImages runs. Both line colors start as the same mid gray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SliderRendererBase()            
        {
            thumbImageBoth = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007Both;
            thumbImageBothHover = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007BothHover;
            thumbImageBothPressed = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007BothPressed;
            thumbImageTopLeft = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007Top;
            thumbImageTopLeftHover = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007TopHover;
            thumbImageTopLeftPressed = SYSALIN.Controls.Grid.Properties.Resources.ThumbOffice2007TopPressed;
            this.pressedImages = new List<Image>();
            this.hoverImages = new List<Image>();
            this.defaultImages = new List<Image>();
            this.pressedImagesBoth = new List<Image>();
            this.hoverImagesBoth = new List<Image>();
            this.defaultImagesBoth = new List<Image>();
            tickLineColor = Color.FromArgb(122, 122, 122);
            sliderLineColor = Color.FromArgb(122, 122, 122);
        }                        

        /// <summary>
        /// Protected, so a derived constructor can assign other images after this one runs;
        /// CreateFlippedImages rotates whatever these hold at the time it is called.
        /// </summary>
        protected Image thumbImageBoth;
        protected Image thumbImageBothHover;
        protected Image thumbImageBothPressed;
        protected Image thumbImageTopLeft;
        protected Image thumbImageTopLeftHover;
        protected Image thumbImageTopLeftPressed;

        /// <summary>
        /// Order of Add calls fixes the index layout: in the four-entry lists, index 0 is the
        /// source, 1 is turned 90°, 2 is turned 180° and 3 is turned 270°. The "Both" lists hold
        /// only index 0 (source) and index 1 (turned 90°).
        /// </summary>
        List<Image> pressedImages;
        List<Image> hoverImages;
        List<Image> defaultImages;
        List<Image> pressedImagesBoth;
        List<Image> hoverImagesBoth;
        List<Image> defaultImagesBoth;
        ExSlider slider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init(ExSlider slider)
        {
            this.slider = slider;
            CreateFlippedImages();
        }

        /// <summary>
        /// Clones before rotating, because RotateFlip changes the image in place and would
        /// otherwise alter the shared source that index 0 of each list still holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Image GetRotatedImage(Image sourceImg, RotateFlipType rotType)
        {
            Image ret = sourceImg.Clone() as Image;
            ret.RotateFlip(rotType);
            return ret;
        }

        /// <summary>
        /// Both uses index 0 when horizontal and index 1 when vertical. TopLeft uses the source (0)
        /// when horizontal and the 270° copy (3) when vertical. Every other style, BottomRight or
        /// None, uses the 180° copy (2) when horizontal and the 90° copy (1) when vertical.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image GetThumbImage(ExSlider slider)
        {
            if (slider.TickStyle == TickStyle.Both)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.defaultImagesBoth[0];
                else
                    return this.defaultImagesBoth[1];
            }
            else if (slider.TickStyle == TickStyle.TopLeft)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.defaultImages[0];
                else
                    return this.defaultImages[3];
            }
            else if (slider.Orientation == Orientation.Horizontal)
                return this.defaultImages[2];
            else
                return this.defaultImages[1];
        }

        /// <summary>
        /// Same index choice as GetThumbImage, applied to the hover lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image GetThumbImageHover(ExSlider slider)
        {
            if (slider.TickStyle == TickStyle.Both)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.hoverImagesBoth[0];
                else
                    return this.hoverImagesBoth[1];
            }
            else if (slider.TickStyle == TickStyle.TopLeft)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.hoverImages[0];
                else
                    return this.hoverImages[3];
            }
            else if (slider.Orientation == Orientation.Horizontal)
                return this.hoverImages[2];
            else
                return this.hoverImages[1];            
        }

        /// <summary>
        /// Same index choice as GetThumbImage, applied to the pressed lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image GetThumbImagePressed(ExSlider slider)
        {
            if (slider.TickStyle == TickStyle.Both)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.pressedImagesBoth[0];
                else
                    return this.pressedImagesBoth[1];
            }
            else if (slider.TickStyle == TickStyle.TopLeft)
            {
                if (slider.Orientation == Orientation.Horizontal)
                    return this.pressedImages[0];
                else
                    return this.pressedImages[3];
            }
            else if (slider.Orientation == Orientation.Horizontal)
                return this.pressedImages[2];
            else
                return this.pressedImages[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateFlippedImages()
        {
            // Clearing first keeps each list at exactly two or four entries when this runs again,
            // so the fixed indexes used by the getters stay valid.
            this.defaultImages.Clear();
            this.pressedImages.Clear();
            this.hoverImages.Clear();
            this.defaultImagesBoth.Clear();
            this.pressedImagesBoth.Clear();
            this.hoverImagesBoth.Clear();
            defaultImagesBoth.Add(this.thumbImageBoth);
            defaultImagesBoth.Add(GetRotatedImage(this.thumbImageBoth, RotateFlipType.Rotate90FlipNone));
            pressedImagesBoth.Add(this.thumbImageBothPressed);
            pressedImagesBoth.Add(GetRotatedImage(this.thumbImageBothPressed, RotateFlipType.Rotate90FlipNone));
            hoverImagesBoth.Add(this.thumbImageBothHover);
            hoverImagesBoth.Add(GetRotatedImage(this.thumbImageBothHover, RotateFlipType.Rotate90FlipNone));
            defaultImages.Add(this.thumbImageTopLeft);
            defaultImages.Add(GetRotatedImage(this.thumbImageTopLeft, RotateFlipType.Rotate90FlipNone));
            defaultImages.Add(GetRotatedImage(this.thumbImageTopLeft, RotateFlipType.Rotate180FlipNone));
            defaultImages.Add(GetRotatedImage(this.thumbImageTopLeft, RotateFlipType.Rotate270FlipNone));
            pressedImages.Add(this.thumbImageTopLeftPressed);
            pressedImages.Add(GetRotatedImage(this.thumbImageTopLeftPressed, RotateFlipType.Rotate90FlipNone));
            pressedImages.Add(GetRotatedImage(this.thumbImageTopLeftPressed, RotateFlipType.Rotate180FlipNone));
            pressedImages.Add(GetRotatedImage(this.thumbImageTopLeftPressed, RotateFlipType.Rotate270FlipNone));
            hoverImages.Add(this.thumbImageTopLeftHover);
            hoverImages.Add(GetRotatedImage(this.thumbImageTopLeftHover, RotateFlipType.Rotate90FlipNone));
            hoverImages.Add(GetRotatedImage(this.thumbImageTopLeftHover, RotateFlipType.Rotate180FlipNone));
            hoverImages.Add(GetRotatedImage(this.thumbImageTopLeftHover, RotateFlipType.Rotate270FlipNone));
        }

        Color tickLineColor;

        /// <summary>
        /// Read once at the start of DrawTicks, so a change takes effect on the next paint.
        /// </summary>
        public virtual Color TickLineColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.tickLineColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.tickLineColor = value; }
        }

        Color sliderLineColor;

        /// <summary>
        /// Read once at the start of DrawSlider.
        /// </summary>
        public virtual Color SliderLineColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.sliderLineColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.sliderLineColor = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawThumb(Graphics g, Rectangle bounds, Image thumbImage)
        {
            // Uses only the bounds' position; the image is drawn at its own width and height,
            // whatever size bounds has.
            g.DrawImage(thumbImage, bounds.X, bounds.Y, thumbImage.Width, thumbImage.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawSlider(Graphics g, Rectangle bounds, Orientation orientation, TickStyle tickStyle)
        {
            Color sliderColor = this.SliderLineColor;
            Color sliderColorLight = Color.White;
            Pen pen = new Pen(sliderColor);
            Pen penLight = new Pen(sliderColorLight);
            // The horizontal track is a dark line one pixel above the vertical center, with a
            // white line directly below it. Example: Y=10 and Height=20 give y=20, so the dark
            // line is at 19 and the white line at 20.
            if (orientation == Orientation.Horizontal)
            {
                int x = bounds.X;
                int y = bounds.Y + bounds.Height / 2;
                g.DrawLine(pen, x, y - 1, bounds.Right - 1, y - 1);
                g.DrawLine(penLight, x, y, bounds.Right - 1, y);
            }
            else
            {
                // The variable holds a horizontal coordinate. Example: X=0 and Width=20 give 9, so
                // the dark line is at x=8 and the white line at x=9.
                int y = bounds.X + bounds.Width / 2 - 1;
                g.DrawLine(pen, y - 1, bounds.Top, y - 1, bounds.Bottom);
                g.DrawLine(penLight, y, bounds.Top, y, bounds.Bottom);
            }
            pen.Dispose();
            penLight.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DrawTickHorizontal(Graphics g, int x, Rectangle bounds, Pen pen)
        {            
            // Each tick is a short vertical stroke between 11 and 7 pixels above the bottom edge
            // of the given bounds, shifted x pixels from its left edge.
            g.DrawLine(pen, bounds.Left + x, bounds.Bottom - 11, bounds.Left + x, bounds.Bottom - 7);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DrawTickVertical(Graphics g, int y, Rectangle bounds, Pen pen)
        {
            // Each tick is a short horizontal stroke from 3 to 7 pixels right of the left edge,
            // shifted y pixels down from the top.
            g.DrawLine(pen, bounds.Left + 3, bounds.Top + y, bounds.Left + 7, bounds.Top + y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawTicks(Graphics g, Rectangle bounds, ExSlider slider, Rectangle tickBoundsTopLeft, Rectangle tickBoundsBottomRight)
        {
            // Number of intervals between ticks. TickFrequency must be nonzero, otherwise the
            // integer division throws. Math.Max keeps cnt at least 1 when the range is smaller
            // than TickFrequency, so the later divisions by cnt cannot fail. Example: Minimum 0,
            // Maximum 100, TickFrequency 10 give cnt 10.
            int cnt = Math.Max(1, (slider.Maximum - slider.Minimum) / slider.TickFrequency);
            int tickSpacing = 0;
            Color tickColor = this.TickLineColor;
            Pen pen = new Pen(tickColor);
            if (slider.Orientation == Orientation.Horizontal)
            {
                int i = 0;

                if (slider.TickStyle == TickStyle.Both || slider.TickStyle == TickStyle.TopLeft)
                {
                    // Integer division truncates the spacing, and Math.Max keeps the loop moving
                    // when the width is less than cnt. Example: width 200 with cnt 10 gives
                    // spacing 20 and ticks at 0, 20 … 200, which is 11 ticks. Width 205 also gives
                    // spacing 20, so the last tick at 200 stops short of the right edge.
                    tickSpacing = Math.Max(1, tickBoundsTopLeft.Width / cnt);
                    while (i <= tickBoundsTopLeft.Width)
                    {
                        DrawTickHorizontal(g, i, tickBoundsTopLeft, pen);
                        i += tickSpacing;
                    }
                }
                if (slider.TickStyle == TickStyle.Both || slider.TickStyle == TickStyle.BottomRight)
                {
                    // Same spacing rule, computed separately, so the bottom row fits the width of
                    // its own rectangle.
                    tickSpacing = Math.Max(1, tickBoundsBottomRight.Width / cnt);
                    i = 0;
                    while (i <= tickBoundsBottomRight.Width)
                    {
                        DrawTickHorizontal(g, i, tickBoundsBottomRight, pen);
                        i += tickSpacing;
                    }
                }
            }
            else
            {
                int i = 0;

                if (slider.TickStyle == TickStyle.Both || slider.TickStyle == TickStyle.BottomRight)
                {
                    // Vertical sliders apply the same rule along the height of each tick
                    // rectangle, drawing the bottom-right side first.
                    tickSpacing = Math.Max(1, tickBoundsBottomRight.Height / cnt);
                    while (i <= tickBoundsBottomRight.Height)
                    {
                        DrawTickVertical(g, i, tickBoundsBottomRight, pen);
                        i += tickSpacing;
                    }
                }
                if (slider.TickStyle == TickStyle.Both || slider.TickStyle == TickStyle.TopLeft)
                {
                    i = 0;
                    tickSpacing = Math.Max(1, tickBoundsTopLeft.Height / cnt);
                    while (i <= tickBoundsTopLeft.Height)
                    {
                        DrawTickVertical(g, i, tickBoundsTopLeft, pen);
                        i += tickSpacing;
                    }
                }
            }
            pen.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawBackground(Color backColor, Graphics g, Rectangle bounds)
        {
            // The using block releases the brush even if FillRectangle throws.
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }                        
}
