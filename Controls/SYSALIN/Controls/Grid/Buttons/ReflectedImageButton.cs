/*
 * Draws an image button with a mirrored reflection below it. The image is grown outward on mouse
 * hover and shrunk back on leave. Setting Image, ImageSize or MaxReflectionHeight re-initialises a
 * ReflectedImageBuilder and marks it Dirty, so the next paint asks it for a resized bitmap and a
 * reflected bitmap, which this control caches and disposes. Two 15 ms timers step offSetHover
 * between 0 and 5 in steps of 0.5, and each step repaints with the image enlarged by that many
 * pixels. OnClick sets the parent form's DialogResult for left-button clicks when one is assigned.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using SYSALIN.Controls.Grid.Images;

namespace SYSALIN.Controls.Grid.Buttons {
	/// <summary>
	/// A simple image-button which shows an reflected image underneath
	/// </summary>
	[ToolboxItem(true)]
	public class ReflectedImageButton : System.Windows.Forms.Control, IButtonControl {
		#region Fields (15) 

		private System.ComponentModel.IContainer components = null;
		private State state = State.None;
		private Timer tmEnter = new Timer();
		private Timer tmLeave = new Timer();

		private Bitmap image;
		private int maxReflectionHeight = 60;
		private Size imageSize = new Size(128, 128);
		private bool showHover = true;

		private ReflectedImageBuilder imageBuilder = new ReflectedImageBuilder();

		private Bitmap sizedBitmap;
		private Bitmap reflectedBitmap;
		/// <summary>
		/// Margin in pixels around the image, used both for painting and for the hover hit test.
		/// </summary>
		private int offsetPx = 5;

		/// <summary>
		/// Holds the state to return to when the mouse is released after a press.
		/// </summary>
		private State oldState;
		private double offSetHover;
		/// <summary>
		/// With the 15 ms timers, going from 0 to the limit of 5 takes 10 ticks, about 150 ms.
		/// </summary>
		private double incHover = 0.5;
		#endregion Fields 


		#region Enums (1) 

		public enum State {
			None,
			Hover,
			Pressed
		}

		#endregion Enums 




		#region Constructors (1) 

		/// <summary>
		/// Create a new instance of a ReflectedImageButton
		/// </summary>
		public ReflectedImageButton() {
			InitializeComponent();

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, true);
			// This style must be set before BackColor is set to Color.Transparent; WinForms
			// rejects a transparent back colour on a control without it.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);

			BackColor = Color.Transparent;

			tmEnter.Tick += new EventHandler(MousEnter_Tick);
			tmEnter.Interval = 15;

			tmLeave.Tick += new EventHandler(MouseLeave_Tick);
			tmLeave.Interval = 15;
		}

		#endregion Constructors 




		private void InitializeComponent() {
			SuspendLayout();
			Name = "rfImgButton";
			Size = new Size(128, 128);
			ResumeLayout(false);

		}

		#region Properties (6) 

		/// <summary>
		/// Gets or sets whether to show the hover-effect on mouse over
		/// </summary>
		[Description("Gets or sets whether to show the hover-effect on mouse over"),
		 DefaultValue(true)]
		public bool ShowHover {
			get { return showHover; }
			set { showHover = value; }
		}



		/// <summary>
		/// Gets or sets the maximum height of the reflection-image
		/// </summary>
		[Description("Gets or sets the maximum height of the reflection-image"),
		 DefaultValue(60)]
		public int MaxReflectionHeight {
			get {
				return maxReflectionHeight;
			}
			set {
				maxReflectionHeight = value;
				UpdateReflectionBuilder();
				Invalidate();
			}
		}

		/// <summary>
		/// Called by every setter that changes the image or its geometry, so the cached bitmaps are
		/// rebuilt on the next paint rather than at once.
		/// </summary>
		void UpdateReflectionBuilder() {
			imageBuilder.Init(imageSize, maxReflectionHeight);
			imageBuilder.Dirty = true;
		}





		/// <summary>
		/// The displayed image
		/// </summary>
		[Description("The displayed image"),
		 DefaultValue(null)]
		public Bitmap Image {
			get {
				return image;
			}
			set {
				image = value;
				UpdateReflectionBuilder();
				Invalidate();
			}
		}


		#endregion Properties 

		#region Methods (18) 

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			
			base.OnPaintBackground(pevent);
		}


		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
		}


		/// <summary>
		/// Disposes only the bitmaps produced by the builder; the Bitmap given through Image is
		/// left to its owner.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (sizedBitmap != null) {
				sizedBitmap.Dispose();
			}
			if (reflectedBitmap != null) {
				reflectedBitmap.Dispose();
			}
		}

		
		protected override void OnPaint(PaintEventArgs e) {
			if (Image != null) {
				if (imageBuilder.Dirty) {
					// Runs only with an Image set and the builder Dirty, and replaces the cached
					// sizedBitmap and reflectedBitmap.
					imageBuilder.Create(Image, out sizedBitmap, out reflectedBitmap);
				}
				Rectangle txtRect = new Rectangle(offsetPx, offsetPx, sizedBitmap.Width, sizedBitmap.Height);
				// Grows the destination by the hover offset on every side. For example, with a 128
				// by 128 bitmap and offSetHover at 0 it spans 5 to 138, and at 5 it spans 0 to
				// 143, scaling the image up.
				Rectangle destOffs = Rectangle.FromLTRB(offsetPx - (int) offSetHover, offsetPx - (int) offSetHover, txtRect.Right + (int) offSetHover + offsetPx, txtRect.Bottom + (int) offSetHover + offsetPx);
				e.Graphics.DrawImage(sizedBitmap, destOffs, new Rectangle(Point.Empty, sizedBitmap.Size), GraphicsUnit.Pixel);
				// The clip starts just above the enlarged image's bottom, while the reflection is
				// always drawn at y = height + 5. For a 128-pixel image the clip top is 132 at
				// rest and 137 at full hover, so the top rows of the reflection are hidden as the
				// image grows.
				Rectangle destReflRect = new Rectangle(offsetPx, destOffs.Bottom - offsetPx - 1, this.Width, reflectedBitmap.Height);
				e.Graphics.SetClip(destReflRect);
				e.Graphics.DrawImage(reflectedBitmap, new Point(offsetPx, sizedBitmap.Height + offsetPx));
				e.Graphics.ResetClip();
			}
		}


		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			this.Invalidate();
		}


		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			this.Invalidate();
		}


		/// <summary>
		/// Gets or sets the size of the image parts
		/// </summary>
		public Size ImageSize {
			get {
				return imageSize;
			}
			set {
				imageSize = value;
				UpdateReflectionBuilder();
				Invalidate();
			}
		}


		/// <summary>
		/// Set the state of the button
		/// </summary>
		private void SetButtonState(State state) {
			this.state = state;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			Focus();

			// Remembers the current state so OnMouseUp can restore it.
			oldState = state;
			SetButtonState(State.Pressed);
		}


		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			SetButtonState(oldState);
		}

		
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
		}


		/// <summary>
		/// Sets both state and oldState, so a mouse-up afterwards restores Hover. ShowHover only
		/// decides whether the grow animation runs.
		/// </summary>
		private void EnterButton() {
			state = State.Hover;
			oldState = State.Hover;
			if (showHover) {
				// Stops the shrink timer first so the two timers never fight over offSetHover.
				tmLeave.Stop();
				tmEnter.Start();
			}
		}

		private void LeaveButton() {
			state = State.None;
			oldState = State.None;
			if (ShowHover) {
				tmEnter.Stop();
				tmLeave.Start();
			}
		}

		private DialogResult dialogResult = DialogResult.None;

		public DialogResult DialogResult {
			get {
				return dialogResult;
			}
			set {
				dialogResult = value;
			}
		}

		protected override void OnClick(EventArgs e) {
			if (Enabled == false) {
				return;
			}

			MouseEventArgs ma = e as MouseEventArgs;

			// Mouse clicks and PerformClick (EventArgs.Empty) go on; the hover offset is reset and
			// the image drawn at rest size on the next repaint.
			if (ma != null || e == System.EventArgs.Empty) {
				offSetHover = 0;

				if (DialogResult != DialogResult.None) {
					// Assigns the form's DialogResult only for left-button clicks and only when a
					// form contains the control.
					if (e == System.EventArgs.Empty || (ma != null && ma.Button == System.Windows.Forms.MouseButtons.Left)) {
						Form form = FindForm();

						if (form != null) {
							form.DialogResult = DialogResult;
						}
					}
				}

				base.OnClick(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// The hit area is the builder's image bounds moved by the margin and widened by it.
			// Moving in or out of it starts the grow or shrink animation.
			Rectangle rect = imageBuilder.ImageBounds;
			rect.X += offsetPx;
			rect.Y += offsetPx;
			rect.Width += offsetPx;
			rect.Height += offsetPx;

			if (rect.Contains(e.Location)) {
				EnterButton();
			}
			else {
				LeaveButton();
			}
		}


		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			LeaveButton();
		}


		void MousEnter_Tick(object sender, EventArgs e) {
			// Clamps at 5 and stops the timer; otherwise steps up by 0.5.
			if (offSetHover + incHover >= 5) {
				offSetHover = 5;
				tmEnter.Stop();
			}
			else {
				offSetHover += incHover;
			}
			Invalidate();
		}


		void MouseLeave_Tick(object sender, EventArgs e) {
			// Clamps at 0 and stops the timer; otherwise steps down by 0.5.
			if (offSetHover - incHover <= 0) {
				offSetHover = 0;
				tmLeave.Stop();
			}
			else {
				offSetHover -= incHover;
			}
			Invalidate();
		}
		#endregion Methods 

		#region IButtonControl Members

		public void NotifyDefault(bool value) {
			
		}

		/// <summary>
		/// Makes the button perform a click
		/// </summary>
		public void PerformClick() {
			OnClick(EventArgs.Empty);
		}

		#endregion
	}
}
