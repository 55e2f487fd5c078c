/*
 * Draws and drives a clickable button whose look comes from a swappable renderer object, and whose
 * hover highlight fades in and out as two 15 ms timers step a shared alpha value. Mouse and
 * keyboard handlers move the button between the State values. They save the earlier state in
 * oldState so it can be restored when a press ends. OnPaint hands the current state and alpha to
 * the renderer for background, border, image, split area and text. As a split button, a strip at
 * the right edge opens the attached ContextMenuStrip instead of clicking, and a closing handler
 * sets a flag so the click that closes the menu does not reopen it. A click also copies
 * DialogResult to the owning form when one is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Common;
using System;

namespace SYSALIN.Controls.Grid.Buttons
{
    /// <summary>
    /// Custom Button Control
    /// </summary>
    [ToolboxItem(true)]
    [DefaultProperty("Text")]
    [ToolboxBitmap(typeof(ExButton), "SYSALIN.Controls.Grid.Buttons.ExButton.ico")]
    public class ExButton : Control, IButtonControl, SYSALIN.Controls.Grid.Render.IRenderSupport
    {
        /// <summary>
        /// Visual states passed to the renderer. Normal is an alias of None, so the two compare
        /// equal, and None is what a fresh field holds.
        /// </summary>
        public enum State
        {
            None,
            Normal = None,
            Hover,
            HoverSplit,
            Pressed,
        }

        #region Declaration
        IContainer components;

        /// <summary>
        /// Current visual state drawn by OnPaint; oldState holds the state to go back to when a
        /// press ends.
        /// </summary>
        State state;
        Timer tmEnter;
        Timer tmLeave;
        ContentAlignment textAllign;
        ContentAlignment imageAlign;
        Image image;
        Size imageSize;
        /// <summary>
        /// Object that does all the drawing; it is replaced through Renderer or RenderType, and the
        /// Renderer setter initializes each new instance with this control.
        /// </summary>
        ButtonRendererBase renderer;
        /// <summary>
        /// Hit area of the split strip. Its width is set here, while X and Height are recomputed in
        /// OnResize so it hugs the right edge.
        /// </summary>
        Rectangle splitRect;
        ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Set when the menu closes because of a left click on the split strip, so that the
        /// mouse-down of the same click does not open the menu again.
        /// </summary>
        bool skipNextOpen;
        int cornerRadius;
        bool drawFocusRect;
        MetroScheme metroColorScheme;
        Padding paddingText;
        Point imageOffset;
        bool useForeColor;
        bool isSplitButton;
        /// <summary>
        /// Greyed copy of image, returned by Image while the control is disabled; it is rebuilt
        /// whenever a new non-null image is assigned.
        /// </summary>
        Bitmap greyImage;
        bool useMnemonic;
        EnRenderType renderType;
        State oldState;
        /// <summary>
        /// Hover highlight strength from 0 to 1, moved by offsetAlpha on each timer tick. With
        /// offsetAlpha 0.1, a full fade takes ten ticks, about 150 ms at the 15 ms interval.
        /// </summary>
        double alphaHover;
        double offsetAlpha;
        DialogResult dialogResult;
        #endregion

        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExButton()
        {
            tmEnter = new Timer();
            tmLeave = new Timer();

            textAllign = ContentAlignment.MiddleCenter;
            imageAlign = ContentAlignment.MiddleLeft;

            imageSize = new Size(16, 16);

            renderer = new OfficeButtonRenderer();
            // The split strip starts 20 pixels wide with zero height until OnResize places it.
            splitRect = new Rectangle(0, 0, 20, 0);

            cornerRadius = 3;
            drawFocusRect = true;

            paddingText = new Padding(4, 4, 4, 4);
            imageOffset = new Point(4, 0);

            useMnemonic = true;

            offsetAlpha = 0.1;

            // Sets the default name and size and assigns a new renderer through the Renderer
            // setter, which replaces the instance created above.
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            // A transparent back color is allowed only because SupportsTransparentBackColor was
            // enabled just above; setting it before that style would throw.
            BackColor = Color.Transparent;
            renderer.Initialize(this, RenderType);
            LicenseCheck.Check();

            // Both timers run only between the Start and Stop calls in EnterButton and
            // LeaveButton; each tick changes alphaHover and repaints.
            tmEnter.Tick += MousEnter_Tick;
            tmEnter.Interval = 15;
            tmLeave.Tick += MouseLeave_Tick;
            tmLeave.Interval = 15;
        }

        /// <summary>
        /// Layout is resumed without forcing a layout pass, since only the name, size and renderer
        /// change here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            SuspendLayout();

            Name = "ButtonEx";
            Size = new Size(100, 23);
            Renderer = new OfficeButtonRenderer();

            ResumeLayout(false);
        }

        /// <summary>
        /// Claims Space and Return as input keys so OnKeyDown receives them instead of dialog key
        /// handling. A split button also claims Down so it can open its menu from the keyboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData.Equals(Keys.Space) || keyData.Equals(Keys.Return))
            {
                return true;
            }
            else if (!IsSplitButton)
            {
                return base.IsInputKey(keyData);
            }
            else
            {
                return keyData.Equals(Keys.Down) || base.IsInputKey(keyData);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Down opens the split menu first; base handling still runs at the end for every key.
            if (IsSplitButton && kevent.KeyCode.Equals(Keys.Down))
            {
                this.ShowContextMenuStrip();
            }

            // Space or Return shows the button as pressed. oldState is saved only on the first
            // key-down, so auto-repeat does not overwrite it with Pressed.
            if (kevent.KeyCode.Equals(Keys.Space) || kevent.KeyCode.Equals(Keys.Return))
            {
                if (GetButtonState() != State.Pressed)
                {
                    oldState = GetButtonState();
                    SetButtonState(State.Pressed);
                }
                kevent.Handled = true;
            }
            base.OnKeyDown(kevent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Releasing Space or Return while pressed fires the click. Releasing any other key
            // while pressed only restores the saved state, with no click.
            if (GetButtonState() == State.Pressed)
            {
                if (e.KeyCode.Equals(Keys.Space) || e.KeyCode.Equals(Keys.Return))
                {
                    PerformClick();
                }
                SetButtonState(oldState);
            }
            base.OnKeyUp(e);
        }

        #endregion

        #region Properties

        public Padding PaddingText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return paddingText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Repaints only when the value actually changes.
                if (paddingText != value)
                {
                    paddingText = value;
                    Invalidate();
                }
            }
        }

        public Point ImageOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageOffset; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (imageOffset != value)
                {
                    imageOffset = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(false)]
        public bool UseForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return useForeColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (useForeColor != value)
                {
                    useForeColor = value;
                    Invalidate();
                }
            }
        }

        [Description("Gets or sets whether the button is a split-button")]
        public bool IsSplitButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSplitButton; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isSplitButton = value;
                Invalidate();
            }
        }

        [Description("Gets or sets whether the focus rect is drawn")]
        public bool DrawFocusRect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return drawFocusRect; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { drawFocusRect = value; }
        }

        [Description("Gets or sets the corner-radius of the edges")]
        public int CornerRadius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cornerRadius; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cornerRadius = value;
                Invalidate();
            }
        }

        [Description("Gets or sets the ContextMenuStrip for the split-button")]
        [DefaultValue(null)]
        public ContextMenuStrip ContextMenuStrip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return contextMenuStrip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Moves the Closing and Opening handlers from the old menu to the new one, so only
                // the attached menu can set skipNextOpen.
                if (contextMenuStrip != null)
                {
                    contextMenuStrip.Closing -= ContextMenuStrip_Closing;
                    contextMenuStrip.Opening -= ContextMenuStrip_Opening;
                }
                if (value != null)
                {
                    value.Closing += ContextMenuStrip_Closing;
                    value.Opening += ContextMenuStrip_Opening;
                }
                contextMenuStrip = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowContextMenuStrip()
        {
            if (skipNextOpen)
            {
                // we were called because we're closing the context menu strip
                // when clicking the dropdown button.
                skipNextOpen = false;
                return;
            }
            if (contextMenuStrip != null)
            {
                // Opens the menu at the bottom-left corner of the button, dropping down and to the
                // right.
                contextMenuStrip.Show(this, new Point(0, Height), ToolStripDropDownDirection.BelowRight);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContextMenuStrip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Only a close caused by a click elsewhere in the application is examined. If that
            // click is a left press inside the split strip, the OnMouseDown that follows would
            // otherwise reopen the menu that just closed.
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
            {
                skipNextOpen = splitRect.Contains(PointToClient(Cursor.Position)) && MouseButtons == MouseButtons.Left;
            }
        }

        public int SplitButtonWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return splitRect.Width; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only the width changes here; the strip's X is recomputed from the new width on
                // the next OnResize.
                splitRect.Width = value;
                Invalidate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClick(EventArgs e)
        {
            if (!Enabled) return;

            // Keyboard and mnemonic clicks arrive through PerformClick with EventArgs.Empty, while
            // mouse clicks may carry MouseEventArgs, which is used here to drop clicks on the
            // split strip.
            var mouseArgs = e as MouseEventArgs;
            if (mouseArgs != null && IsSplitButton && splitRect.Contains(mouseArgs.Location))
            {
                // clicking the split button doesn't really click the button.
                return;
            }

            if (DialogResult != DialogResult.None)
            {
                // The form's DialogResult is set for a keyboard or programmatic click
                // (EventArgs.Empty) or for a left mouse click. Other mouse buttons still raise
                // Click below but leave the form alone.
                if (e == EventArgs.Empty || (mouseArgs != null && mouseArgs.Button == MouseButtons.Left))
                {
                    var f = FindForm();
                    if (f != null)
                    {
                        f.DialogResult = DialogResult;
                    }
                }
            }
            base.OnClick(e);
        }

        public override string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Description("The alignment of the text")]
        public ContentAlignment TextAlign
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return textAllign; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                textAllign = value;
                Invalidate();
            }
        }

        [Description("The alignment of the image")]
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment ImageAlign
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageAlign; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageAlign = value; Invalidate(); }
        }

        [Description("The displayed image")]
        [DefaultValue(null)]
        public Image Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A disabled control shows the greyed copy, which is null when no image is set.
                if (Enabled)
                {
                    return image;
                }
                return greyImage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (image != value)
                {
                    image = value;
                    if (image != null)
                    {
                        CreateDisabledImage();
                    }
                    else
                    {
                        greyImage = null;
                    }
                    Invalidate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDisabledImage()
        {
            // The old grey bitmap is disposed before it is replaced, unless it is the same object
            // as image.
            if (greyImage != null && greyImage != image)
                greyImage.Dispose();
            greyImage = new Bitmap(image.Width, image.Height);

            Graphics g = Graphics.FromImage(greyImage);

            System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();

            // Each output red, green and blue is half the sum of the input red, green and blue,
            // and alpha is kept. For example, pure red (255,0,0) becomes mid grey of about 128 in
            // each channel, while white sums to 382 and clamps to 255.
            float[][] matrix = {
                    new float[] {0.5f, 0.5f, 0.5f, 0, 0},
                    new float[] {0.5f, 0.5f, 0.5f, 0, 0},
                    new float[] {0.5f, 0.5f, 0.5f, 0, 0},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {0, 0, 0, 0, 1}
                };

            var colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrix);

            attr.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);

            g.Dispose();
            attr.Dispose();
        }

        /// <summary>
        /// Exposes the protected ShowKeyboardCues value to other types in the assembly.
        /// </summary>
        protected internal bool ShowKeyboardCuesCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ShowKeyboardCues; }
        }

        [Description("Gets or sets whether mnemonic characters are used for this button")]
        [DefaultValue(true)]
        public bool UseMnemonic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return useMnemonic; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                useMnemonic = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessMnemonic(char charCode)
        {
            // Alt plus the character marked as a mnemonic in Text clicks the button. Returning
            // false lets other controls try characters that do not match.
            if (UseMnemonic &&
                (ModifierKeys & Keys.Alt) == Keys.Alt &&
                IsMnemonic(charCode, Text))
            {
                PerformClick();
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the split strip flush with the right edge at full height. For example, a
            // 100×23 button with a 20 wide strip gives X 80 and Height 23.
            splitRect.X = Width - splitRect.Width;
            splitRect.Height = Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing order matters: background and border first, then image and split area, then
            // text over them, with the focus rectangle last on top.
            renderer.DrawBackground(e.Graphics, ClientRectangle, state, alphaHover, CornerRadius);
            renderer.DrawBorder(e.Graphics, ClientRectangle, state, alphaHover, CornerRadius);

            if (Image != null)
            {
                renderer.DrawImage(e.Graphics, Image, ImageSize, Width, Height, ImageAlign, ImageOffset, alphaHover);
            }
            if (IsSplitButton)
            {
                renderer.DrawSplitArea(e.Graphics, splitRect, alphaHover, state);
            }

            // The text area is the client rectangle shrunk by PaddingText. For example, 100×23
            // with padding 4 gives (4,4,92,15), and a 20 wide split strip cuts the width to 72.
            Rectangle textRectangle = ClientRectangle;
            textRectangle.X += this.PaddingText.Left;
            textRectangle.Y += this.PaddingText.Top;
            textRectangle.Width -= this.PaddingText.Left + this.PaddingText.Right;
            textRectangle.Height -= this.PaddingText.Top + this.PaddingText.Bottom;

            if (IsSplitButton)
            {
                textRectangle.Width -= this.splitRect.Width;
            }

            // Left-aligned text beside an image is pushed past the image plus another left
            // padding. With a 16 pixel image and padding 4, the area above moves to X 24 with
            // width 52.
            if (image != null)
            {
                if (TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.TopLeft)
                {
                    textRectangle.X = textRectangle.X + ImageSize.Width;
                    textRectangle.X += this.PaddingText.Left;
                    textRectangle.Width = textRectangle.Width - ImageSize.Width;
                    textRectangle.Width -= this.PaddingText.Left;
                }
            }

            Color textColor = this.UseForeColor ? this.ForeColor : Color.Empty;
            renderer.DrawText(e.Graphics, this.Text, this.Font, textColor, TextAlign, textRectangle, alphaHover, Enabled, state);

            if (DrawFocusRect && Focused)
            {
                Rectangle focusRect = ClientRectangle;
                // The focus rectangle sits 2 pixels inside each edge; OnGotFocus and OnLostFocus
                // repaint so it appears and disappears.
                focusRect.Inflate(-2, -2);

                ControlPaint.DrawFocusRectangle(e.Graphics, focusRect);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public State GetButtonState()
        {
            return state;
        }

        /// <summary>
        /// Every change through this method repaints. EnterButton and LeaveButton write the field
        /// directly and rely on the timer ticks to repaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetButtonState(State state)
        {
            this.state = state;
            Invalidate();
        }

        public MetroScheme MetroColorScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return metroColorScheme; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                metroColorScheme = value;
                // Only a Metro renderer receives the scheme at once; otherwise it is stored and
                // applied when RenderType switches to Metro.
                if (this.renderer is MetroButtonRenderer)
                {
                    (this.renderer as MetroButtonRenderer).ApplyColorScheme(metroColorScheme);
                }
            }
        }

        public EnRenderType RenderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return renderType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderType = value;

                // All three Office types get the same renderer class, and the Renderer setter
                // passes the new RenderType to Initialize. Any unlisted value keeps the current
                // renderer.
                switch (renderType)
                {
                    case EnRenderType.Office2007:
                    case EnRenderType.Office2010:
                    case EnRenderType.Office2010Light:
                        this.Renderer = new OfficeButtonRenderer();
                        break;
                    case EnRenderType.Metro:
                        this.Renderer = new MetroButtonRenderer();
                        (this.renderer as MetroButtonRenderer).ApplyColorScheme(MetroColorScheme);
                        break;
                }

                Invalidate();
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        [DefaultValue(typeof(OfficeButtonRenderer))]
        [Description("Gets or sets the type of button-renderer")]
        public ButtonRendererBase Renderer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return renderer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Initialize runs only when a different renderer instance is assigned.
                if (renderer != value)
                {
                    renderer = value;
                    renderer.Initialize(this, RenderType);
                }
            }
        }

        public Size ImageSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                imageSize = value;
                Invalidate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Taking focus on a press lets the focus rectangle and key handling follow mouse use.
            Focus();

            // A left press on the split strip opens the menu and never enters Pressed. Any other
            // press, including a right press, saves the state and shows Pressed.
            if (this.IsSplitButton && this.splitRect.Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                ShowContextMenuStrip();
            }
            else
            {
                oldState = state;
                SetButtonState(State.Pressed);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing outside the control drops the highlight at once instead of fading; the
            // saved state is restored either way.
            if (!this.ClientRectangle.Contains(e.Location))
            {
                alphaHover = 0;
            }

            SetButtonState(oldState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnterButton()
        {
            // Setting both state and oldState makes a press in progress restore to Hover. The
            // leave timer is stopped first so the two fades never run together.
            state = State.Hover;
            oldState = State.Hover;
            tmLeave.Stop();
            tmEnter.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LeaveButton()
        {
            state = State.None;
            oldState = State.None;
            tmEnter.Stop();
            tmLeave.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            EnterButton();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            LeaveButton();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.IsSplitButton)
            {
                if (this.splitRect.Contains(e.Location))
                {
                    //splitter area
                    if (this.state == State.Hover)
                    {
                        LeaveButton();
                        state = State.HoverSplit;
                    }
                }
                else
                {
                    if (state == State.HoverSplit)
                    {
                        EnterButton();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MousEnter_Tick(Object sender, EventArgs e)
        {
            // Clamps at 1 and stops the timer; for example, from 0.95 the next step would pass 1,
            // so alpha becomes exactly 1.
            if (alphaHover + offsetAlpha >= 1)
            {
                alphaHover = 1;
                tmEnter.Stop();
            }
            else
            {
                alphaHover = alphaHover + offsetAlpha;
            }
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseLeave_Tick(Object sender, EventArgs e)
        {
            // Clamps at 0 and stops the timer; for example, from 0.05 the next step would go below
            // 0, so alpha becomes exactly 0.
            if ((alphaHover - offsetAlpha) <= 0)
            {
                alphaHover = 0;
                tmLeave.Stop();
            }
            else
            {
                alphaHover = alphaHover - offsetAlpha;
            }
            Invalidate();
        }

        /// <summary>
        /// OnClick copies this value to the parent form's DialogResult; None leaves the form
        /// untouched.
        /// </summary>
        public DialogResult DialogResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dialogResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dialogResult = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyDefault(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        #endregion
    }
}
