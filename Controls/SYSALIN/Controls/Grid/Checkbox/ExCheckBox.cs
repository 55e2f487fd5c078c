/*
 * A self-painted check box control that draws one of twelve images, chosen by check state, enabled
 * state, and whether the mouse is pressed or hovering, then draws its text beside the image.
 * CalculateBounds lays out the image and text from the unchecked image size, the measured text and
 * the padding, and with AutoSize on it also resizes the control. It runs on resize, on padding
 * change and at the start of every paint. Both the Checked and CheckState setters raise
 * CheckedChanged through OnCheckedChanged. Clicking steps through the states, and setting Style
 * replaces all twelve images at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Checkbox;

namespace SYSALIN.Controls.Grid.Checkbox
{
    [DefaultProperty("Text")]
    [ToolboxItem(true)]
    [Designer(typeof(ExCheckBoxControlDesigner))]
    public class ExCheckBox : Control
    {		
		#region Protected Fields

		// The container for components of this control.
		private System.ComponentModel.IContainer components = null;
		#endregion

		// The bounds of the check box image
		private Rectangle boxBounds = new Rectangle(3, 3, 13, 13);
		// The offset between the bounds of the user control and the box
		private int offSetBox = 3;
		// The size of the text
		private Size textSize = Size.Empty;
		// The position of the text
		private Point textPositon = Point.Empty;
		// The style of the CheckBox
		private CheckBoxStyle style = CheckBoxStyle.Vista;
		// The status of the checkbox (checked, unchecked, indeterminate)
		private CheckState checkState = CheckState.Unchecked;
		// Flag indicate whether the checkbox is allowed to have indeterminate state
		private bool threeState = false;
		// Member indicate whether the mouse is hover the checkbox
		private bool hovered = false;
		// Member indicate whether the mouse is pressed on the checkbox
		private bool pressed = false;
		// The position of checkbox in relation to the text
		private CheckBoxPosition checkBoxPosition = CheckBoxPosition.Left;

		// This event triggered when the value of Checked property is changed
		private EventHandler checkedChanged;

		// The image for Unchecked state
		private Image uncheckedImage = Grid.Properties.Resources.False_Vista;
		// The image for Unchecked state when hover
		private Image uncheckedImageHover = Grid.Properties.Resources.False_Vista_Hover;
		// The image for Unchecked state when disabled
		private Image uncheckedImageDisabled = Grid.Properties.Resources.False_Vista_Disabled;
		// The image for Unchecked state when pressed
		private Image uncheckedImagePressed = Grid.Properties.Resources.False_Vista_Pressed;
		// The image for Checked state
		private Image checkedImage = Grid.Properties.Resources.True_Vista;
		// The image for checked state when hover
		private Image checkedImageHover = Grid.Properties.Resources.True_Vista_Hover;
		// The image for checked state when disabled
		private Image checkedImageDisabled = Grid.Properties.Resources.True_Vista_Disabled;
		// The image for checked state when pressed
		private Image checkedImagePressed = Grid.Properties.Resources.True_Vista_Pressed;
		// The image for Intermediate state
		private Image intermediateImage = Grid.Properties.Resources.Intermediate_Vista;
		// The image for Intermediate state when hover
		private Image intermediateImageHover = Grid.Properties.Resources.Intermediate_Vista_Hover;
		// The image for Intermediate state when disabled
		private Image intermediateImageDisabled = Grid.Properties.Resources.Intermediate_Vista_Disabled;
		// The image for Intermediate state when pressed
		private Image intermediateImagePressed = Grid.Properties.Resources.Intermediate_Vista_Pressed;

        // Whether the control sizes itself to its content
        private bool autoSize = true;
  
        /// <summary>
        /// InitializeComponent sets a default size of 90x25. With AutoSize on, the first
        /// CalculateBounds call replaces that size.
        /// </summary>
        public ExCheckBox() : base()
        {            
            InitializeComponent();

            // Set styles for drawing		
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // SupportsTransparentBackColor must be set before BackColor is set to Transparent,
            // because Windows Forms rejects a transparent back colour without it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // UserPaint together with AllPaintingInWmPaint makes OnPaint draw the whole control.
            // OptimizedDoubleBuffer keeps state repaints on hover and press from flickering.
            this.SetStyle(ControlStyles.UserPaint, true);            

            BackColor = Color.Transparent;

            LicenseCheck.Check();
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ExCheckBox
			// 
			this.Name = "ExCheckBox";
            this.Size = new System.Drawing.Size(90, 25);
			this.ResumeLayout(false);
        }
		#endregion
        			
		#region Public Properties

		/// <summary>
		/// Add event handler
		/// </summary>
		public event EventHandler CheckedChanged
		{
			add{checkedChanged += value;}
			remove{checkedChanged -= value;}
		}

		/// <summary>
		/// Change the position of checkbox in relation to the text
		/// </summary>
		public CheckBoxPosition CheckBoxPosition
		{
			get {return checkBoxPosition;}
			set 
			{
				if(checkBoxPosition != value)
				{
					checkBoxPosition = value;
					// Draw the control again
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Get or set if the checkbox is checked or not
        /// </summary>
        public bool Checked
        {
            get { return (checkState == CheckState.Checked); }
            set
            {
                // Returns early only when the state already matches. From Indeterminate, either
                // true or false changes the state and raises CheckedChanged.
                if (checkState == CheckState.Checked)
                {
                    if (value == true)
                    {
                        return;
                    }
                }

                if (checkState == CheckState.Unchecked)
                {
                    if (value == false)
                    {
                        return;
                    }
                }

                checkState = (value ? CheckState.Checked : CheckState.Unchecked);
                OnCheckedChanged(EventArgs.Empty);                
                Invalidate();
            }
        }

		/// <summary>
		/// Get or set the state of this checkbox
		/// </summary>
		[Bindable(true)]
		[Category("Appearance")]
		[DefaultValue(CheckState.Unchecked)]
		public CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				// Any real change raises CheckedChanged, including a change to or from
				// Indeterminate, and this does not depend on ThreeState.
				if(this.checkState != value)
				{
					this.checkState = value;
					OnCheckedChanged(EventArgs.Empty);
					// Repaint the checkbox
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Raise CheckedChanged event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if(checkedChanged != null)
				checkedChanged(this, e);
		}

		#region Unchecked Image property
		/// <summary>
		/// CalculateBounds takes the box size from this image alone, so it sets the drawn size of
		/// the box for every state. The new size takes effect at the next paint.
		/// </summary>
		public Image UncheckedImage 
		{ 
			get { return uncheckedImage; } 
			set { uncheckedImage = value; Invalidate(); } 
		}
		#endregion

		#region Unchecked Image Hover property
		public Image UncheckedImageHover 
		{ 
			get { return uncheckedImageHover; } 
			set { uncheckedImageHover = value; Invalidate(); } 
		}
		#endregion

		#region Unchecked Image Disabled property
		public Image UncheckedImageDisabled 
		{ 
			get { return uncheckedImageDisabled; } 
			set { uncheckedImageDisabled = value; Invalidate(); } 
		}
		#endregion

		#region Unchecked Image Pressed property
		public Image UncheckedImagePressed 
		{ 
			get { return uncheckedImagePressed; } 
			set { uncheckedImagePressed = value; Invalidate(); } 
		}
		#endregion

		#region Checked Image property
		public Image CheckedImage 
		{ 
			get { return checkedImage; } 
			set { checkedImage = value; Invalidate(); } 
		}
		#endregion

		#region Check Image Hover property
		public Image CheckedImageHover 
		{ 
			get { return checkedImageHover; } 
			set { checkedImageHover = value; Invalidate(); } 
		}
		#endregion

		#region Checked Image Disabled property
		public Image CheckedImageDisabled 
		{ 
			get { return checkedImageDisabled; } 
			set { checkedImageDisabled = value; Invalidate(); } 
		}
		#endregion

		#region Checked Image Pressed property
		public Image CheckedImagePressed 
		{ 
			get { return checkedImagePressed; } 
			set { checkedImagePressed = value; Invalidate(); } 
		}
		#endregion

		#region Intermediate Image property
		public Image IntermediateImage 
		{ 
			get { return intermediateImage; } 
			set { intermediateImage = value; Invalidate(); } 
		}
		#endregion

		#region Intermediate Image Hover property
		public Image IntermediateImageHover 
		{ 
			get { return intermediateImageHover; } 
			set { intermediateImageHover = value; Invalidate(); } 
		}
		#endregion

		#region Intermediate Image Disabled property
		public Image IntermediateImageDisabled 
		{ 
			get { return intermediateImageDisabled; } 
			set { intermediateImageDisabled = value; Invalidate(); } 
		}
		#endregion

		#region Intermediate Image Pressed property
		public Image IntermediateImagePressed 
		{ 
			get { return intermediateImagePressed; } 
			set { intermediateImagePressed = value; Invalidate(); } 
		}
		#endregion

		#region CheckBoxStyle property
		[DefaultValue(CheckBoxStyle.Vista)]
		public CheckBoxStyle Style
		{
			get {return style;}
			set
			{
				// Nothing happens when the style is unchanged. A new style overwrites all twelve
				// image fields, including any custom images set through the image properties.
				if(style != value)
				{
					style = value;
					switch(style)
					{
						case CheckBoxStyle.XP:
							// Load Windows XP check box image
							uncheckedImage = Grid.Properties.Resources.Unchecked_XP;							
							uncheckedImageHover = Grid.Properties.Resources.Unchecked_XP_Hover;							
							uncheckedImageDisabled = Grid.Properties.Resources.Unchecked_XP_Disabled;							
							uncheckedImagePressed = Grid.Properties.Resources.Unchecked_XP_Pressed;							

							checkedImage = Grid.Properties.Resources.Checked_XP;				
							checkedImageHover = Grid.Properties.Resources.Checked_XP_Hover;															
							checkedImageDisabled = Grid.Properties.Resources.Checked_XP_Disabled;							
							checkedImagePressed = Grid.Properties.Resources.Checked_XP_Pressed;							

							intermediateImage = Grid.Properties.Resources.Intermediate_XP;	
							intermediateImageHover = Grid.Properties.Resources.Intermediate_XP_Hover;																				
							intermediateImageDisabled = Grid.Properties.Resources.Intermediate_XP_Disabled;							
							intermediateImagePressed = Grid.Properties.Resources.Intermediate_XP_Pressed;							
							break;

						case CheckBoxStyle.Vista:
							// Load Vista check box image
							uncheckedImage = Grid.Properties.Resources.False_Vista;							
							uncheckedImageHover = Grid.Properties.Resources.False_Vista_Hover;							
							uncheckedImageDisabled = Grid.Properties.Resources.False_Vista_Disabled;							
							uncheckedImagePressed = Grid.Properties.Resources.False_Vista_Pressed;							

							checkedImage = Grid.Properties.Resources.True_Vista;							
							checkedImageHover = Grid.Properties.Resources.True_Vista_Hover;														
							checkedImageDisabled = Grid.Properties.Resources.True_Vista_Disabled;							
							checkedImagePressed = Grid.Properties.Resources.True_Vista_Pressed;							

							intermediateImage = Grid.Properties.Resources.Intermediate_Vista;							
							intermediateImageHover = Grid.Properties.Resources.Intermediate_Vista_Hover;																				
							intermediateImageDisabled = Grid.Properties.Resources.Intermediate_Vista_Disabled;							
							intermediateImagePressed = Grid.Properties.Resources.Intermediate_Vista_Pressed;							
							break;

						// Office reuses the Vista images for the unchecked and checked normal and
						// disabled states. Only the hover and pressed images, and the whole
						// indeterminate set, are its own.
						case CheckBoxStyle.Office:
							// Load Office check box image
							uncheckedImage = Grid.Properties.Resources.False_Vista;							
							uncheckedImageHover = Grid.Properties.Resources.False_Office_Hover;							
							uncheckedImageDisabled = Grid.Properties.Resources.False_Vista_Disabled;							
							uncheckedImagePressed = Grid.Properties.Resources.False_Office_Pressed;							

							checkedImage = Grid.Properties.Resources.True_Vista;							
							checkedImageHover = Grid.Properties.Resources.True_Office_Hover;														
							checkedImageDisabled = Grid.Properties.Resources.True_Vista_Disabled;							
							checkedImagePressed = Grid.Properties.Resources.True_Office_Pressed;							

							intermediateImage = Grid.Properties.Resources.Intermediate_Office;							
							intermediateImageHover = Grid.Properties.Resources.Intermediate_Office_Hover;																				
							intermediateImageDisabled = Grid.Properties.Resources.Intermediate_Office_Disabled;							
							intermediateImagePressed = Grid.Properties.Resources.Intermediate_Office_Pressed;							
							break;

						case CheckBoxStyle.Metro:
							// Load Metro check box image
							uncheckedImage = Grid.Properties.Resources.Unchecked_Metro;							
							uncheckedImageHover = Grid.Properties.Resources.Unchecked_Metro_Hover;							
							uncheckedImageDisabled = Grid.Properties.Resources.Unchecked_Metro_Disabled;							
							uncheckedImagePressed = Grid.Properties.Resources.Unchecked_Metro_Pressed;							

							checkedImage = Grid.Properties.Resources.Checked_Metro;							
							checkedImageHover = Grid.Properties.Resources.Checked_Metro_Hover;														
							checkedImageDisabled = Grid.Properties.Resources.Checked_Metro_Disabled;							
							checkedImagePressed = Grid.Properties.Resources.Checked_Metro_Pressed;							

							intermediateImage = Grid.Properties.Resources.Intermediate_Metro;							
							intermediateImageHover = Grid.Properties.Resources.Intermediate_Metro_Hover;																				
							intermediateImageDisabled = Grid.Properties.Resources.Intermediate_Metro_Disabled;							
							intermediateImagePressed = Grid.Properties.Resources.Intermediate_Metro_Pressed;							
							break;
					}
					Invalidate();
				}
			}
		}
		#endregion

		#region AutoSize property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue(true)]
		public override bool AutoSize
		{
			get {return autoSize;}
			set
			{
				if(autoSize != value)
				{
					autoSize = value;
					// Redraw the control
					Invalidate();
				}
			}
		}
		#endregion

		#region ThreeState property
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool ThreeState
		{
			get { return threeState; }
			set
			{
				if(threeState != value)
				{
					threeState = value;
					// Redraw the control
					Invalidate();
				}
			}
		}
		#endregion

		#endregion

		#region Protected Event Handler

		protected override void OnMouseEnter(EventArgs e)
		{
			hovered = true;
			base.OnMouseEnter (e);
			// Repaint the control
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hovered = false;
			base.OnMouseLeave (e);
			// Repaint the control
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The pressed and hovered flags are only read by OnPaint, where pressed wins over
			// hovered and both are ignored while the control is disabled.
			pressed = true;
			base.OnMouseDown (e);
			// Repaint the control
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			base.OnMouseUp (e);
			// Repaint the control
			this.Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			// Unchecked goes to Checked. Checked goes to Indeterminate when ThreeState is on,
			// otherwise to Unchecked. Indeterminate goes back to Unchecked. The state changes
			// before base.OnClick, so CheckedChanged fires before Click and Click handlers already
			// see the new state.
			switch (CheckState)
				{
					case CheckState.Unchecked:
						CheckState = CheckState.Checked;
					break;

					case CheckState.Checked:
						CheckState = ThreeState == true ? CheckState.Indeterminate: CheckState.Unchecked;
					break;

					case CheckState.Indeterminate:
						CheckState = CheckState.Unchecked;
					break;
				}

			base.OnClick (e);
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged (e);
			// Calculate last bounds
			CalculateBounds();
		}

		protected override void OnResize(EventArgs e)
		{			
			base.OnResize(e);
			// Calculate last bounds
			CalculateBounds();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// Repaint the control
			this.Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			// Repaint the control
			this.Invalidate();
		}

		/// <summary>
		/// Layout has two parts: an optional AutoSize pass that sets the control size, then
		/// placement of the box and text for the current CheckBoxPosition relative to Bounds.
		/// </summary>
		private void CalculateBounds()
		{			
			// Calculate the bounds of the checkbox
			boxBounds.Width = uncheckedImage.Width;
			boxBounds.Height = uncheckedImage.Height;
			// A text change only invalidates the control; the new text is measured here when
			// OnPaint calls this method.
			textSize = TextRenderer.MeasureText(this.Text, this.Font);
            
            int width = this.Width;
            int height = this.Height;

			if(AutoSize)
			{
                // Example: a 13x13 box with text measuring 50x15 and no padding gives a width of
                // 13+3+50+3 = 69. A Left or Right layout gives a height of 3+max(15,13)+3 = 21,
                // and a Top or Bottom layout gives 3+13+3+15+3 = 37. The width adds up box and
                // text side by side even when they are stacked.
                width = boxBounds.Width + offSetBox + textSize.Width + offSetBox;
                width += Padding.Left + Padding.Right;

				if(CheckBoxPosition == CheckBoxPosition.Left || CheckBoxPosition == CheckBoxPosition.Right)
				{
                    height = offSetBox + Math.Max(textSize.Height, boxBounds.Height) + offSetBox;
				}
				else
				{
					height = offSetBox + boxBounds.Height + offSetBox + textSize.Height + offSetBox;
				}
                height += Padding.Top + Padding.Bottom;

                // Setting Bounds can raise Resize, which runs this method again. With the same
                // inputs the second pass works out the same size.
                this.Bounds = new Rectangle(this.Bounds.X, this.Bounds.Y, width, height);
			}

			if(CheckBoxPosition == CheckBoxPosition.Left)
			{
                boxBounds.X = offSetBox + Padding.Left;
				// Centres with integer division. For example, height 21 and box 13 give y = 10 - 6
				// = 4.
				boxBounds.Y = (Bounds.Height / 2) - (boxBounds.Height / 2);
				textPositon.X = boxBounds.Right + offSetBox;
				textPositon.Y = (Bounds.Height / 2) - (textSize.Height / 2);
			}
			else if(CheckBoxPosition == CheckBoxPosition.Right)
			{
                // Box sits at the right edge inside the offset and right padding. The text ends
                // one offset to its left, so long text can start at a negative x.
                boxBounds.X = Bounds.Width - boxBounds.Width - offSetBox - Padding.Right;
				boxBounds.Y = (Bounds.Height / 2) - (boxBounds.Height / 2);
				textPositon.X = boxBounds.Left - offSetBox - textSize.Width;
				textPositon.Y = (Bounds.Height / 2) - (textSize.Height / 2);
			}
			else if(CheckBoxPosition == CheckBoxPosition.Top)
			{
				// Top and Bottom layouts centre both parts horizontally and ignore Padding when
				// placing them.
				boxBounds.X = (Bounds.Width / 2) - (boxBounds.Width / 2);
				boxBounds.Y = offSetBox;
				textPositon.X = (Bounds.Width / 2) - (textSize.Width / 2);
				textPositon.Y = boxBounds.Bottom + offSetBox;
			}
			else if(CheckBoxPosition == CheckBoxPosition.Bottom)
			{
				textPositon.X = (Bounds.Width / 2) - (textSize.Width / 2);
				textPositon.Y = offSetBox;
				boxBounds.X = (Bounds.Width / 2) - (boxBounds.Width / 2);
				// Text comes first at the top and the box sits one offset below it. For example,
				// text 15 high gives a box y of 3+3+15 = 21.
				boxBounds.Y = offSetBox + textPositon.Y + textSize.Height;
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

			// Recalculate the bounds
			CalculateBounds();

			// Draw check box image
			if (CheckState == CheckState.Unchecked)
			{
				// Image choice order is disabled first, then pressed, then hovered, then the
				// normal image for the state.
				if (Enabled == true)
				{
					if (pressed == true)
					{
						DrawImage(e.Graphics, uncheckedImagePressed);
					}
					else if(hovered == true)
					{
						DrawImage(e.Graphics, uncheckedImageHover);
					}
					else
					{
						DrawImage(e.Graphics, uncheckedImage);
					}
				}
				else
				{
					DrawImage(e.Graphics, uncheckedImageDisabled);
				}
			}
			else if(CheckState == CheckState.Checked)
			{
				if (Enabled == true)
				{
					if (pressed == true)
					{
						DrawImage(e.Graphics, checkedImagePressed);
					}
					else if(hovered == true)
					{
						DrawImage(e.Graphics, checkedImageHover);
					}
					else										
					{
						DrawImage(e.Graphics, checkedImage);
					}
				}
				else
				{
					DrawImage(e.Graphics, checkedImageDisabled);
				}
			}
			else if(CheckState == CheckState.Indeterminate)
			{
				if (Enabled == true)
				{
					if (pressed == true)
					{
						DrawImage(e.Graphics, intermediateImagePressed);
					}
					else if(hovered == true)
					{
						DrawImage(e.Graphics, intermediateImageHover);
					}
					else										
					{
						DrawImage(e.Graphics, intermediateImage);
					}
				}
				else
				{
					DrawImage(e.Graphics, intermediateImageDisabled);
				}
			}						

			// Draw text for check box
			DrawText(e.Graphics);
		}
		#endregion

		#region Draw Methods

		protected virtual void DrawImage(Graphics g, Image img)
		{
			// The image is stretched to boxBounds; since the box takes the unchecked image's size,
			// other state images of a different size are scaled to it.
			g.DrawImage (img, boxBounds);	
		}

		protected virtual void DrawText(Graphics g)
		{
			// Disabled text is drawn in the system gray text colour regardless of ForeColor. The
			// brush is disposed when drawing finishes.
			Color color = Enabled ? ForeColor : SystemColors.GrayText;

			using (SolidBrush brush = new SolidBrush(color))
			{
				g.DrawString(this.Text, this.Font, brush, textPositon.X, textPositon.Y);			
			}
		}

		#endregion
	}
}
