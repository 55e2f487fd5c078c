/*
 * Draws a focusable link label that paints text and an optional image through HyperLinkPainter. It
 * uses a HyperlinkDescription that every property setter keeps in step, and OnPaint fills it with
 * fresh text and image bounds on each paint. A mouse press, or a Space or Return key, moves the
 * control into the Pressed state, and the earlier state comes back on release. A released key then
 * raises Click through PerformClick, and OnClick starts Url as a process when NavigateToUrl is
 * set. A greyed copy of the image is built whenever the image is set and is returned in place of
 * it while the control is disabled.
 */
using SYSALIN.Controls.Grid.Images;
using SYSALIN.Controls.Grid.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Buttons
{
    /// <summary>
    /// Provides a Win32-style hyperlink
    /// </summary>
    [ToolboxItem(true)]
    [DefaultProperty("Text")]
    public class ExHyperlink : Control
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Current press state; it is changed only through SetButtonState, so each change repaints.
        /// </summary>
        private LinkState state;

        private bool drawFocusRect;
        /// <summary>
        /// Holds everything the painter reads: text, font, colours, image and layout bounds, so the
        /// control's own Text and Font are mirrored into it.
        /// </summary>
        private HyperlinkDescription linkDescription;
        private string url;
        /// <summary>
        /// Greyed copy of the image, rebuilt by the Image setter and null when no image is set; the
        /// Image getter hands it out while the control is disabled.
        /// </summary>
        private Bitmap greyImage;
        /// <summary>
        /// State to return to when a press ends, saved when the mouse button or the Space or Return
        /// key goes down.
        /// </summary>
        private LinkState oldState;

        /// <summary>
        /// The link is either hovered by the mouse, has the focus
        /// or is the standard hyperlink
        /// </summary>
        private bool hover;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ExHyperlink()
        {
            drawFocusRect = true;
            linkDescription = new HyperlinkDescription();
            url = "";
            InitializeComponent();
            // Stuff to support rescaling & drawing
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Selectable lets the control take focus, so it can receive keys and draw its focus
            // rectangle.
            SetStyle(ControlStyles.Selectable, true);
            // SupportsTransparentBackColor must be on before BackColor is set to Transparent
            // below, because Windows Forms rejects a transparent back colour otherwise.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            BackColor = Color.Transparent;
            LicenseCheck.Check(); // resolve it both at design time and run-time
        }

        #region Initialization
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExHyperlink
            // 
            this.Name = "ExHyperlink";
            this.Size = new System.Drawing.Size(100, 23);
            this.ResumeLayout(false);
        }
        #endregion


        #region Event handling
        /// <summary>
        /// Determines whether the key is handled as an input key.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Space, Return and Down are claimed as input keys so the form does not use them for
            // dialog navigation and they reach OnKeyDown instead.
            if (keyData.Equals(Keys.Space) || keyData.Equals(Keys.Return))
                return true;
            if (keyData.Equals(Keys.Down))
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (kevent.KeyCode.Equals(Keys.Space) || kevent.KeyCode.Equals(Keys.Return))
            {
                // The check keeps key auto-repeat from overwriting oldState with Pressed, which
                // would leave the link pressed after the key is released.
                if (GetButtonState() != LinkState.Pressed)
                {
                    oldState = GetButtonState();
                    SetButtonState(LinkState.Pressed);
                }
                kevent.Handled = true;
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Any key released while pressed restores the old state, but only Space or Return
            // raise the click, so releasing some other key ends the press without a click.
            if (GetButtonState() == LinkState.Pressed)
            {
                if (e.KeyCode.Equals(Keys.Space) || e.KeyCode.Equals(Keys.Return))
                    PerformClick();
                SetButtonState(oldState);
            }
            base.OnKeyUp(e);
        }

        public enum LinkState
        {
            None,
            Hover,
            Pressed
        }
        #endregion

        #region Properties
        /// <summary>
        /// The URL opened in a new window
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public bool WordWrap
        {
            get { return linkDescription.WordWrap; }
            set { if (linkDescription.WordWrap != value) { linkDescription.WordWrap = value; Invalidate(); } }
        }

        public EnLinkUnderline LinkUnderline
        {
            set { if (linkDescription.LinkUnderline != value) { linkDescription.LinkUnderline = value; Invalidate(); } }
            get { return linkDescription.LinkUnderline; }
        }

        public Color LinkColor
        {
            get { return linkDescription.LinkColor; }
            set { if (linkDescription.LinkColor != value) { linkDescription.LinkColor = value; Invalidate(); } }
        }

        /// <summary>
        /// Unlike most setters here, this one and NavigateToUrl do not invalidate, so the new value
        /// shows only on a later repaint.
        /// </summary>
        public Color LinkColorHover
        {
            get { return linkDescription.LinkColorHover; }
            set { linkDescription.LinkColorHover = value; }
        }

        public Color LinkColorVisited
        {
            get { return linkDescription.LinkColorVisited; }
            set { if (linkDescription.LinkColorVisited != value) { linkDescription.LinkColorVisited = value; Invalidate(); } }
        }

        public bool LinkVisited
        {
            get { return linkDescription.LinkVisited; }
            set { if (linkDescription.LinkVisited != value) { linkDescription.LinkVisited = value; Invalidate(); } }
        }

        public bool NavigateToUrl
        {
            get { return linkDescription.NavigateToUrl; }
            set { linkDescription.NavigateToUrl = value; }
        }

        public System.Windows.Forms.Padding PaddingText
        {
            get { return linkDescription.PaddingText; }
            set { if (linkDescription.PaddingText != value) { linkDescription.PaddingText = value; Invalidate(); } }
        } 

        public Point ImageOffset
        {
            get { return linkDescription.ImageOffset; }
            set { if (linkDescription.ImageOffset != value) { linkDescription.ImageOffset = value; Invalidate(); } }
        }
        /// <summary>
        /// Enables or disable the focus rectangle
        /// </summary>
        [Description("Gets or sets whether the focus rect is drawn")]
        public bool DrawFocusRect
        {
            get { return drawFocusRect; }
            set { if (drawFocusRect != value) { drawFocusRect = value; Invalidate(); } }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Navigates to the URL if enabled
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // A disabled control neither raises Click nor navigates, and this holds for calls
            // through PerformClick too.
            if (!base.Enabled) return;
            base.OnClick(e);

            // Navigation comes after the Click handlers have run, and only when NavigateToUrl is
            // set; Url is passed to Process.Start as given and the link shows as visited.
            if (NavigateToUrl)
            {
                System.Diagnostics.Process.Start(Url);
                LinkVisited = true;
            }
        }
        #endregion


        #region Paint inherited members
        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The painter reads the text from the description, not from the control, so both
                // must be set together.
                linkDescription.Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The displayed image
        /// </summary>
        [DefaultValue(null)]
        [Description("The displayed image")]
        public Image Image
        {
            get
            {
                // While disabled, the getter returns the greyed copy, and that is the value
                // OnPaint checks and lays out.
                if (base.Enabled)
                    return linkDescription.Image;

                return greyImage;
            }
            set
            {
                if (linkDescription.Image != value)
                {
                    linkDescription.Image = value;

                    // The greyed copy is made once here rather than on each paint, and clearing
                    // the image clears it as well.
                    if (linkDescription.Image != null)
                        CreateDisabledImage();
                    else
                        greyImage = null;

                    Invalidate();
                }
            }
        }

        private void CreateDisabledImage()
        {
            if (greyImage != null && greyImage != linkDescription.Image)
                greyImage.Dispose();
            greyImage = new Bitmap(linkDescription.Image.Width, linkDescription.Image.Height);

            Graphics g = Graphics.FromImage(greyImage);
            ImageAttributes imageAttributes = new ImageAttributes();
            // Each output red, green and blue is half the sum of the input channels, with alpha
            // kept. For a pixel (100, 50, 30), every channel becomes 0.5 × 180 = 90, a grey, and
            // sums above 510 clip to white.
            float[][] colorMatrixElements =   {   new float[] {0.5f,  0.5f,  0.5f,  0, 0},
												  new float[] {0.5f,  0.5f,  0.5f,  0, 0},
												  new float[] {0.5f,  0.5f,  0.5f,  0, 0},
												  new float[] {0f,  0,  0,  1, 0},
												  new float[] {0f,  0,  0,  0, 1}           };

            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            g.DrawImage(linkDescription.Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, imageAttributes);
            g.Dispose();
            imageAttributes.Dispose();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // client rectangle reduced by the padding
            Rectangle rectangle = ClientRectangle;
            // Example: a 100×23 client area with PaddingText of 2 on every side gives X=2, Y=2,
            // Width=96 and Height=19.
            rectangle.X += PaddingText.Left;
            rectangle.Y += PaddingText.Top;
            rectangle.Width -= PaddingText.Left + PaddingText.Right;
            rectangle.Height -= PaddingText.Top + PaddingText.Bottom;

            if (this.Image != null)
            {
                // Start text after the image
                rectangle.X += ImageSize.Width;
                // Left padding is applied a second time as the gap between image and text, so with
                // a 16×16 image the example becomes X=20 and Width=78.
                rectangle.X += PaddingText.Left;

                // Adjust width according to image width and padding
                rectangle.Width -= ImageSize.Width;
                rectangle.Width -= PaddingText.Left;

                // The image sits at ImageOffset.X, ignoring padding, and is centred vertically
                // with integer division: Height 23 and image height 16 give Y = ImageOffset.Y + 11
                // - 8 = ImageOffset.Y + 3.
                linkDescription.BoundsImage = new System.Drawing.Rectangle(ImageOffset.X, ImageOffset.Y + Height / 2 - ImageSize.Height / 2, ImageSize.Width, ImageSize.Height);
            }
            else
                linkDescription.BoundsImage = Rectangle.Empty;


            linkDescription.Bounds = rectangle;
            // The painter draws a disabled link in LinkColorDisabled.
            linkDescription.Enabled = Enabled;

            // The painter receives the hover flag but not the press state, and the text is aligned
            // Near.
            HyperLinkPainter.Paint(e.Graphics, linkDescription, hover, StringAlignment.Near);

            if (DrawFocusRect)
            {
                if (Focused)
                {
                    Rectangle bounds = ClientRectangle;
                    // The focus rectangle is drawn 2 pixels inside the client edge; OnGotFocus and
                    // OnLostFocus invalidate so that it appears and disappears with focus.
                    bounds.Inflate(-2, -2);
                    ControlPaint.DrawFocusRectangle(e.Graphics, bounds);
                }
            }
        }


        #endregion

        /// <summary>
        /// Raises the MouseEnter event of a System.Windows.Forms.Label control.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover is tracked only by mouse enter and leave, and each change repaints so the
            // painter can use the new flag.
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            hover = true;
            Invalidate();
        }

        /// <summary>
        /// Raises the MouseLeave event of a System.Windows.Forms.Label control.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            hover = false;
            Invalidate();
        }

        /// <summary>
        /// Font
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Mirrors the font into the description the painter uses; unlike the Text setter,
                // this one makes no explicit Invalidate call.
                linkDescription.LinkFont = value;
            }
        }

        /// <summary>
        /// Invalidates on focus
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }


        public LinkState GetButtonState()
        {
            return state;
        }

        /// <summary>
        /// This is the only path that changes the state, and it always invalidates, even when the
        /// state is unchanged.
        /// </summary>
        private void SetButtonState(LinkState state)
        {
            this.state = state;
            this.Invalidate();
        }

        /// <summary>
        /// Image
        /// </summary>
        public Size ImageSize
        {
            // Changing ImageSize moves both the text start and the image bounds on the next paint.
            set
            {
                linkDescription.ImageSize = value;
                Invalidate();
            }
            get
            {
                return linkDescription.ImageSize;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus on press makes the focus rectangle show and sends later Space and
            // Return presses to this control.
            this.Focus();
            oldState = state;
            SetButtonState(LinkState.Pressed);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Mouse up only restores the saved state; for mouse input, Click is raised by the base
            // Control, not here.
            SetButtonState(oldState);
        }

        /// <summary>
        /// Performs the click action
        /// </summary>
        public void PerformClick()
        {
            // Goes through OnClick, so the enabled check and navigation apply just as for a mouse
            // click.
            this.OnClick(new EventArgs());
        }
    }
}
