/*
 * Base user control that paints a one-pixel solid border whose four sides can each have their own
 * colour. Every colour setter invalidates the control, so a change shows up on the next paint. The
 * border is drawn along the client rectangle, so the lines fall on the control's outer edges
 * whatever part of the control is being repainted.
 * Because the border is drawn before base.OnPaint, Paint event handlers and derived painting end
 * up on top of it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// Base class for filter controls that
    /// provides the ability to modify the borders
    /// drawn around.
    /// </summary>
    [ToolboxItem(false)]
    public class BorderControlBase : UserControl
    {
        /// <summary>
        /// Shared default grey used for all four sides until a colour is set.
        /// </summary>
        private static readonly Color DEFAULT_COLOR = Color.FromArgb(161, 172, 181);

        //Private members
        private Color borderColorLeft = DEFAULT_COLOR;
        private Color borderColorTop = DEFAULT_COLOR;
        private Color borderColorRight = DEFAULT_COLOR;
        private Color borderColorBottom = DEFAULT_COLOR;
        private System.ComponentModel.IContainer components;

        //default constructor
        public BorderControlBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets color of left border of this
        /// filter control.
        /// </summary>
        public Color BorderColorLeft
        {
            get { return this.borderColorLeft; }
            set
            {
                this.borderColorLeft = value;
                // Queues a repaint of the whole control so the new colour appears without waiting
                // for some other redraw.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets color of top border of this
        /// filter control.
        /// </summary>
        public Color BorderColorTop
        {
            get { return this.borderColorTop; }
            set
            {
                this.borderColorTop = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets color of right border of this
        /// filter control.
        /// </summary>
        public Color BorderColorRight
        {
            get { return this.borderColorRight; }
            set
            {
                this.borderColorRight = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets color of bottom border of this
        /// filter control.
        /// </summary>
        public Color BorderColorBottom
        {
            get { return this.borderColorBottom; }
            set
            {
                this.borderColorBottom = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Handles painting event of bordered
        /// rectangle filter-control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Draws one-pixel solid lines on the edges of the client rectangle, with each
            // side in its own colour.
            ControlPaint.DrawBorder(
                pe.Graphics,
                this.ClientRectangle,
                this.borderColorLeft, 1, ButtonBorderStyle.Solid,//left            
                this.borderColorTop, 1, ButtonBorderStyle.Solid,//top
                this.borderColorRight, 1, ButtonBorderStyle.Solid,//right
                this.borderColorBottom, 1, ButtonBorderStyle.Solid);//bottom

            // Called after the border so anything drawn by Paint subscribers lies over the border
            // lines.
            base.OnPaint(pe);
        }

        //forces invalidation when the control is resized
        protected override void OnResize(EventArgs e)
        {
            // The base call runs first so the new size is in place before the full repaint is
            // queued; this keeps the border on the control's current edges.
            base.OnResize(e);
            this.Invalidate();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only when it exists and the call comes from
            // Dispose rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: scales with the font and starts at 312 by 110 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BorderControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BorderControlBase";
            this.Size = new System.Drawing.Size(312, 110);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
