/*
 * Keeps an integer value inside a minimum and maximum range, redraws on every change and hands all
 * drawing to a replaceable renderer. Lowering Maximum or raising Minimum pulls the current value
 * back inside the range. Value clamps any assigned number and raises ValueChanged. Changing
 * Orientation swaps the control's width and height.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Slider
{
	/// <summary>
	/// Summary description for ExProgressBar.
	/// </summary>
	public class ExProgressBar : System.Windows.Forms.Control
	{    
        /// <summary>
        /// Raised only from the Value setter, so Minimum moving the value up does not fire it.
        /// </summary>
        public event EventHandler ValueChanged;

        #region Construction        
        public ExProgressBar()
        {
			LicenseCheck.Check();

			// User painting with double buffering and redraw on resize lets the renderer draw the
			// whole control on each paint without flicker.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.Width = 200;
            this.Height = 30;            
            // Minimum and value start at 0 from the field defaults, giving a range of 0 to 100.
            maximum = 100;
            barBounds = Rectangle.Empty;
            renderer = new ProgressBarRendererXP();			           
		}
		#endregion

        #region Methods

        protected void FireValueChanged() 
		{
			if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
		}

        protected override void OnPaint(PaintEventArgs e) 
        {
            Renderer.DrawBar(e.Graphics, ClientRectangle, Orientation, Minimum, Maximum, Value);            
        }

        
        #endregion

        #region Properties
        
        [DefaultValue(0)]
        [Description("Gets or sets the minimum value.")]
        [Category("Behavior")]
        public int Minimum 
        {
            get 
            {
                return minimum;
            }
            set 
            {
                // Values below 0, at or above Maximum, or equal to the current minimum are ignored
                // silently. With a range of 0 to 100 and a value of 10, setting 30 moves the value
                // to 30 directly, without ValueChanged.
                if (minimum != value && value >= 0 && value < maximum)
                {
                    minimum = value;
                    if (this.value < value)
                    {
                        this.value = value;
                    }
                    Invalidate();
                }
            }
        }

        [DefaultValue(100)]
        [Description("Gets or sets the maximum value.")]
        [Category("Behavior")]
        public int Maximum 
        {
            get 
            {
                return maximum;
            }
            set 
            {
                // The new maximum must be at least 1 and above Minimum, otherwise it is ignored.
                // Lowering it below the value goes through Value, which clamps and fires
                // ValueChanged: a value of 80 with Maximum set to 50 ends at 50.
                if (value != maximum && value >= 1 && value > minimum) 
                {
                    maximum = value;
                    if (this.value > value) 
                    {
                        Value = maximum;
                    } 
                    else 
                    {
                        Invalidate();
                    }
                }
            }
        }
		
        [DefaultValue(0)]
        [Description("Gets or sets the current value.")]
        [Category("Behavior")]
        public int Value 
        {
            get 
            {
                return this.value;
            }
            set 
            {
                // The comparison uses the clamped input. With a range of 0 to 100, setting 50
                // stores 50, setting -5 stores 0 and setting 150 stores 100.
                if (this.value != Math.Min(Math.Max(value, Minimum), Maximum)) 
                {
                    if (value >= Maximum) 
                    {
                        this.value = Maximum;
                    } 
                    else if (value <= Minimum) 
                    {
                        this.value = Minimum;
                    } 
                    else 
                    {
                        this.value = value;
                    }
                    Invalidate();
                    FireValueChanged();
                }
            }
        }
		
        [DefaultValue(Orientation.Horizontal)]
        [Description("Gets or sets the controls orientation")]
        [Category("Behavior")]
        public Orientation Orientation 
        {
            get 
            {
                return orientation;
            }
            set 
            {
                if (orientation != value) 
                {
                    orientation = value;
                    // Swapping width and height turns the default 200 by 30 bar into 30 by 200.
                    Bounds = new Rectangle(Bounds.X, Bounds.Y, Bounds.Height, Bounds.Width);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Assigning repaints at once. OnPaint calls the renderer without a check, so it must not
        /// be null.
        /// </summary>
        public ProgressBarRendererBase Renderer
        {
            set 
            { 
                renderer = value;
                Invalidate();
            }
            get { return renderer; }
        }
        
        #endregion

        #region Member fields

		private int minimum;

		private int maximum;

		private int value;

		private Rectangle barBounds;

		private ProgressBarRendererBase renderer;

        private Orientation orientation;
 
        #endregion

    }
}
