/*
 * A container control that paints its caption string at CaptionLocation using the control's own
 * font and fore color, with double-buffered user painting and transparent back color allowed.
 * Setting Caption to a new value re-measures the text height into offSetTop and repaints; a font
 * change re-measures as well. CaptionLocation repaints only when the point actually changes.
 * FitParentSize only stores a flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Container
{
    [DesignerAttribute(typeof(StackPanelItemDesigner))]
    [Serializable]
    public class StackPanelItem : ContainerControl
    {
        public StackPanelItem() : base()
        {
            // The caption starts 8 pixels below the top-left corner until CaptionLocation is
            // changed.
            this.captionLocation = new Point(0, 8);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        }

        /// <summary>
        /// Height in pixels of the caption in the current font, written by MeasureCaption.
        /// </summary>
        int offSetTop;

        string caption;
        public string Caption
        {
            get { return caption; }
            set
            {
                if (caption != value)
                {
                    caption = value;
                    this.MeasureCaption();
                    this.Invalidate();
                }
            }
        }


        void MeasureCaption()
        {
            // Only the height of the measured size is kept; the width is discarded.
            Size s = TextRenderer.MeasureText(this.Caption, this.Font);
            this.offSetTop = s.Height;
        }

        Point captionLocation;
        public Point CaptionLocation
        {
            get { return captionLocation; }
            set
            {
                if (captionLocation != value)
                {
                    captionLocation = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Re-measures after the base handler so the stored caption height follows the new font.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.MeasureCaption();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A new brush is built from ForeColor on each paint and disposed right after drawing.
            using (SolidBrush dk = new SolidBrush(this.ForeColor))
            {
                g.DrawString(this.Caption, this.Font, dk, this.CaptionLocation);
            }
        }


        bool fitParentSize;
        public bool FitParentSize
        {
            get { return fitParentSize; }
            set
            {
                // Only stores the value.
                if (fitParentSize != value) fitParentSize = value;
            }
        }
    }

}
