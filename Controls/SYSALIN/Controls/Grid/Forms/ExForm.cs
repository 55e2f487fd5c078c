/*
 * Gives a form a self-drawn window frame: a caption band, a border, an icon, title text and close,
 * minimize and maximize buttons, all painted into the non-client area in place of the system
 * frame. WndProc intercepts the Win32 frame messages. On size or show messages it reshapes the
 * window with a rounded Region and recomputes the button rectangles with CalculateButtonsBounds.
 * PaintNonClientArea then draws every frame element into an off-screen buffer and copies it to a
 * window DC that is clipped to the frame strips. Mouse messages update the shared pressedButton
 * and hoveredButton fields, and the draw methods read those fields to pick each button's image.
 * The RenderType and MetroColorScheme setters fill the colour, image and corner-radius fields that
 * all drawing reads, so they must run before painting to take effect.
 */
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Properties;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Forms
{
    /// <summary>
    /// Implements IRenderSupport through the RenderType property. Derived forms can replace any of
    /// the virtual Draw methods or CalculateButtonsBounds to restyle a single frame element.
    /// </summary>
    public class ExForm : Form, SYSALIN.Controls.Grid.Render.IRenderSupport
    {
        /// <summary>
        /// Added to the caption layout only when maximized with a non-Metro render type. Because it
        /// is 0, only Metro shifts the caption content, and that shift is 1 pixel (see
        /// MaxTopOffSet).
        /// </summary>
        private const int MAXIMIZE_TOP_OFFSET = 0;

        private IContainer components = null;
        /// <summary>
        /// The three caption buttons hold their hit and draw rectangles in window-relative
        /// coordinates plus Pressed and Hovered flags. maxButton also serves as the restore button
        /// when the window is not in the Normal state.
        /// </summary>
        protected WindowButton closeButton = new WindowButton();
        protected WindowButton minButton = new WindowButton();
        protected WindowButton maxButton = new WindowButton();
        /// <summary>
        /// Corner radius shared by the window Region (SetRegion) and the drawn border (DrawBorder).
        /// It is 2 for the Office styles and 0 for Metro.
        /// </summary>
        private int CORNERRADIUS = 2;
        /// <summary>
        /// These three values are overwritten on every CalculateButtonsBounds call. The starting
        /// values match the layout for a sizable, non-tool window.
        /// </summary>
        private int BUTTON_WIDTH = 35;
        private int BUTTON_HEIGHT = 21;
        private int buttonsTop = 4;
        /// <summary>
        /// Set from the message's WParam, where nonzero means the window is being activated.
        /// </summary>
        private bool active = false;
        /// <summary>
        /// The buffer context comes from BufferedGraphicsManager.Current. bufferedGraphics is
        /// reallocated whenever the window size differs from currentSize.
        /// </summary>
        private readonly BufferedGraphicsContext bufferedGC;
        private BufferedGraphics bufferedGraphics;
        private Size currentSize;
        /// <summary>
        /// The button that took the last left press in the caption. It stays set while the mouse is
        /// held down, so that releasing over it can trigger its action.
        /// </summary>
        private WindowButton pressedButton;
        /// <summary>
        /// The button currently showing its hover image. It is cleared by RestoreButtons and on
        /// mouse-leave messages.
        /// </summary>
        private WindowButton hoveredButton;
        private Color borderColor;
        private Color textColor;
        private Color captionColor;
        private Color captionGradientColor;
        private Color captionLineColor;
        private MetroScheme metroColor;
        private SYSALIN.Controls.Common.EnRenderType renderType;
        /// <summary>
        /// Twelve images, three states for each of four buttons. They are filled by the RenderType
        /// setter or by ApplyMetroScheme; if one is null, the matching public property falls back
        /// to the Office2007 resource.
        /// </summary>
        private Image closeButtonImg;
        private Image closeButtonHover;
        private Image closeButtonPressed;
        private Image minButtonImg;
        private Image minButtonHover;
        private Image minButtonPressed;
        private Image maxButtonImg;
        private Image maxButtonHover;
        private Image maxButtonPressed;
        private Image resButtonImg;
        private Image resButtonHover;
        private Image resButtonPressed;

        /// <summary>
        /// Besides the designer container, this releases the off-screen frame buffer. The field is
        /// set to null afterwards so it is not disposed twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && bufferedGraphics != null)
            {
                bufferedGraphics.Dispose();
                bufferedGraphics = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off so the system's own caption buttons and menu box are not shown. The
        /// BackColor set here is replaced by the RenderType setter in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ExForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.FromArgb(194, 217, 247);
            ClientSize = new System.Drawing.Size(403, 254);
            ControlBox = false;
            Name = "ExForm";
            ResumeLayout(false);
        }

        public ExForm()
        {
            InitializeComponent();
            // The setter gives the default render type its colours and caption-button images.
            RenderType = renderType;

            // Set up the control styles
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Keeps the window at least 200x200, so the right-aligned caption buttons and the icon
            // have room.
            this.MinimumSize = new Size(200, 200);

            bufferedGC = BufferedGraphicsManager.Current;

            // The frame buffer is created on the first PaintNonClientArea call. Size.Empty ensures
            // that the first size comparison there always triggers an allocation.
            bufferedGraphics = null;

            currentSize = Size.Empty;
        }

        /// <summary>
        /// The startup position is applied again after the base load, using the form's own centring
        /// calls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyStartupPosition();
        }

        /// <summary>
        /// Only a Normal window is repositioned, and only for CenterScreen and CenterParent; every
        /// other StartPosition leaves the location as it is.
        /// </summary>
        private void ApplyStartupPosition()
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (StartPosition == FormStartPosition.CenterScreen)
                {
                    CenterToScreen();
                }
                else if (StartPosition == FormStartPosition.CenterParent)
                {
                    CenterToParent();
                }
            }
        }


        #region Effects

        /// <summary>
        /// Each colour property in this region stores its value, repaints the frame at once through
        /// PaintNonClientArea, and invalidates the client area. A later RenderType or Metro scheme
        /// change overwrites all of these colours.
        /// </summary>
        [Category("Color")]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                PaintNonClientArea();
                Invalidate();
            }
        }

        [Category("Color")]
        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
                PaintNonClientArea();
                Invalidate();
            }
        }

        [Category("Color")]
        public Color CaptionColor
        {
            get
            {
                return captionColor;
            }
            set
            {
                captionColor = value;
                PaintNonClientArea();
                Invalidate();
            }
        }

        [Category("Color")]
        public Color CaptionGradientColor
        {
            get
            {
                return captionGradientColor;
            }
            set
            {
                captionGradientColor = value;
                PaintNonClientArea();
                Invalidate();
            }
        }

        [Category("Color")]
        public Color CaptionLineColor
        {
            get
            {
                return captionLineColor;
            }
            set
            {
                captionLineColor = value;
                PaintNonClientArea();
                Invalidate();
            }
        }

        /// <summary>
        /// A new scheme is applied immediately only while RenderType is Metro. Otherwise it is just
        /// stored, and ApplyMetroScheme uses it when RenderType is later set to Metro.
        /// </summary>
        [Category("Rendering")]
        public MetroScheme MetroColorScheme
        {
            get { return metroColor; }
            set
            {
                metroColor = value;
                if (renderType == SYSALIN.Controls.Common.EnRenderType.Metro)
                {
                    ApplyMetroScheme();
                    PaintNonClientArea();
                    Invalidate();
                }
            }
        }

        #endregion Effects

        #region Render Support

        /// <summary>
        /// The setter first resets CORNERRADIUS to 2, so switching away from Metro (radius 0)
        /// brings back rounded corners. Each Office branch then writes the back colour, all five
        /// frame colours and all twelve button images. A value that matches none of the four
        /// branches leaves colours and images unchanged. The new radius reaches the window shape
        /// only when SetRegion next runs on a show, size or position message.
        /// </summary>
        [Category("Rendering"), DefaultValue(EnRenderType.Office2007)]
        public SYSALIN.Controls.Common.EnRenderType RenderType
        {
            get { return renderType; }
            set
            {
                renderType = value;
                CORNERRADIUS = 2;
                if (value == SYSALIN.Controls.Common.EnRenderType.Office2007)
                {
                    this.BackColor = Color.FromArgb(195, 215, 245);
                    borderColor = Color.FromArgb(65, 89, 117);
                    textColor = Color.MidnightBlue;
                    captionColor = Color.FromArgb(222, 235, 252);
                    captionGradientColor = Color.FromArgb(205, 223, 247);
                    captionLineColor = Color.FromArgb(180, 205, 234);
                    closeButtonImg = Resources.CloseBtn2007;
                    closeButtonHover = Resources.CloseBtn2007_Hover;
                    closeButtonPressed = Resources.CloseBtn2007_Pressed;
                    minButtonImg = Resources.MinBtn2007;
                    minButtonHover = Resources.MinBtn2007_Hover;
                    minButtonPressed = Resources.MinBtn2007_Pressed;
                    maxButtonImg = Resources.MaxBtn2007;
                    maxButtonHover = Resources.MaxBtn2007_Hover;
                    maxButtonPressed = Resources.MaxBtn2007_Pressed;
                    resButtonImg = Resources.ResBtn2007;
                    resButtonHover = Resources.ResBtn2007_Hover;
                    resButtonPressed = Resources.ResBtn2007_Pressed;
                }
                else if (value == SYSALIN.Controls.Common.EnRenderType.Office2010)
                {
                    this.BackColor = Color.FromArgb(125, 125, 125);
                    borderColor = Color.FromArgb(45, 45, 45);
                    textColor = Color.White;
                    captionColor = Color.FromArgb(64, 68, 78);
                    captionGradientColor = Color.FromArgb(45, 45, 45);
                    captionLineColor = Color.FromArgb(33, 33, 33);
                    closeButtonImg = Resources.CloseBtn2010;
                    closeButtonHover = Resources.CloseBtn2010_Hover;
                    closeButtonPressed = Resources.CloseBtn2010_Pressed;
                    minButtonImg = Resources.MinBtn2010;
                    minButtonHover = Resources.MinBtn2010_Hover;
                    minButtonPressed = Resources.MinBtn2010_Pressed;
                    maxButtonImg = Resources.MaxBtn2010;
                    maxButtonHover = Resources.MaxBtn2010_Hover;
                    maxButtonPressed = Resources.MaxBtn2010_Pressed;
                    resButtonImg = Resources.ResBtn2010;
                    resButtonHover = Resources.ResBtn2010_Hover;
                    resButtonPressed = Resources.ResBtn2010_Pressed;
                }
                else if (value == SYSALIN.Controls.Common.EnRenderType.Office2010Light)
                {
                    this.BackColor = Color.FromArgb(222, 222, 222);
                    borderColor = Color.FromArgb(45, 45, 45);
                    textColor = Color.FromArgb(33, 33, 33);
                    captionColor = Color.FromArgb(222, 222, 222);
                    captionGradientColor = Color.FromArgb(222, 222, 222);
                    captionLineColor = Color.FromArgb(222, 222, 222);
                    closeButtonImg = Resources.CloseBtn2010Light;
                    closeButtonHover = Resources.CloseBtn2010Light_Hover;
                    closeButtonPressed = Resources.CloseBtn2010Light_Pressed;
                    minButtonImg = Resources.MinBtn2010Light;
                    minButtonHover = Resources.MinBtn2010Light_Hover;
                    minButtonPressed = Resources.MinBtn2010Light_Pressed;
                    maxButtonImg = Resources.MaxBtn2010Light;
                    maxButtonHover = Resources.MaxBtn2010Light_Hover;
                    maxButtonPressed = Resources.MaxBtn2010Light_Pressed;
                    resButtonImg = Resources.ResBtn2010Light;
                    resButtonHover = Resources.ResBtn2010Light_Hover;
                    resButtonPressed = Resources.ResBtn2010Light_Pressed;
                }
                else if (value == SYSALIN.Controls.Common.EnRenderType.Metro)
                {
                    ApplyMetroScheme();
                }
                // The button size depends on the render type, so the layout is recomputed before
                // the frame is repainted.
                CalculateButtonsBounds();
                Invalidate();
                PaintNonClientArea();
            }
        }

        /// <summary>
        /// Metro always uses square corners. Orange, Blue and Red share grey text and dark-on-light
        /// button images and differ in border and back colour. Black uses light grey on black, with
        /// images that brighten on hover. A scheme not listed in the switch keeps the previous
        /// colours but still gets radius 0.
        /// </summary>
        private void ApplyMetroScheme()
        {
            CORNERRADIUS = 0;
            switch (metroColor)
            {
                case MetroScheme.Orange:
                    borderColor = Color.FromArgb(250, 145, 75);
                    SetMetroDefaultValues(Color.White);
                    SetMetroDefaulButtons();
                    break;

                case MetroScheme.Blue:
                    borderColor = Color.RoyalBlue;
                    SetMetroDefaultValues(Color.WhiteSmoke);
                    SetMetroDefaulButtons();
                    break;

                case MetroScheme.Red:
                    borderColor = Color.DarkRed;
                    SetMetroDefaultValues(Color.WhiteSmoke);
                    SetMetroDefaulButtons();
                    break;

                case MetroScheme.Black:
                    this.BackColor = Color.Black;
                    borderColor = Color.FromArgb(188, 188, 188);
                    captionColor = Color.Black;
                    captionGradientColor = Color.Black;
                    captionLineColor = Color.Black;
                    textColor = Color.FromArgb(188, 188, 188);

                    minButtonImg = Resources.MinButtonLightGrey;
                    minButtonHover = Resources.MinButtonWhite;
                    minButtonPressed = Resources.MinButtonGrey;
                    maxButtonImg = Resources.MaxButtonLightGray;
                    maxButtonHover = Resources.MaxButtonWhite;
                    maxButtonPressed = Resources.MaxButtonGrey;
                    closeButtonImg = Resources.CloseButtonLightGrey;
                    closeButtonHover = Resources.CloseButtonWhite;
                    closeButtonPressed = Resources.CloseButtonGrey;
                    resButtonImg = Resources.ResButtonLightGrey;
                    resButtonHover = Resources.ResButtonWhite;
                    resButtonPressed = Resources.ResButtonGrey;
                    break;
            }
        }

        /// <summary>
        /// One colour is used for the form back and for all three caption colours. The caption
        /// gradient therefore runs between equal colours, and the caption draws flat.
        /// </summary>
        private void SetMetroDefaultValues(Color backColor)
        {
            textColor = Color.FromArgb(99, 99, 99);
            this.BackColor = backColor;
            captionColor = backColor;
            captionGradientColor = backColor;
            captionLineColor = backColor;
        }

        /// <summary>
        /// Grey normal images, black on hover, light grey while pressed.
        /// </summary>
        private void SetMetroDefaulButtons()
        {
            minButtonImg = Resources.MinButtonGrey;
            minButtonHover = Resources.MinButtonBlack;
            minButtonPressed = Resources.MinButtonLightGrey;
            maxButtonImg = Resources.MaxButtonGrey;
            maxButtonHover = Resources.MaxButtonBlack;
            maxButtonPressed = Resources.MaxButtonLightGray;
            closeButtonImg = Resources.CloseButtonGrey;
            closeButtonHover = Resources.CloseButtonBlack;
            closeButtonPressed = Resources.CloseButtonLightGrey;
            resButtonImg = Resources.ResButtonGrey;
            resButtonHover = Resources.ResButtonBlack;
            resButtonPressed = Resources.ResButtonLightGrey;
        }

        #endregion Render Support

        #region Painting Logic

        /// <summary>
        /// Draws a one-pixel line on the caption's last row, from x=1 to Width-2, so the outer
        /// border columns stay untouched.
        /// </summary>
        protected virtual void DrawCaptionLine(Graphics g)
        {
            using (Pen p = new Pen(captionLineColor))
            {
                g.DrawLine(p, 1, CaptionHeight - 1, Width - 2, CaptionHeight - 1);
            }
        }

        /// <summary>
        /// 0 unless the window is maximized. When maximized it is MAXIMIZE_TOP_OFFSET (0) for the
        /// Office styles and 1 for Metro. The caption text, the button top and the icon top all add
        /// this value.
        /// </summary>
        private int MaxTopOffSet
        {
            get
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (this.RenderType != SYSALIN.Controls.Common.EnRenderType.Metro)
                        return MAXIMIZE_TOP_OFFSET;
                    else
                        return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// The text top is 5 pixels for tool windows and fixed dialogs and 8 otherwise, plus
        /// MaxTopOffSet. The text starts 5 pixels right of the icon rectangle. When no icon is
        /// drawn, that rectangle has zero width at x=8, so the text starts at x=13.
        /// </summary>
        protected virtual void DrawCaptionText(Graphics g, Rectangle iconRect)
        {
            int topOffSet = 5 + MaxTopOffSet;
            if (this.FormBorderStyle != FormBorderStyle.SizableToolWindow &&
                this.FormBorderStyle != FormBorderStyle.FixedToolWindow &&
            this.FormBorderStyle != FormBorderStyle.FixedDialog)
            {
                topOffSet = 8 + MaxTopOffSet;
            }
            using (SolidBrush b = new SolidBrush(textColor))
            {
                g.DrawString(
                    Text,
                    Font,
                    b,
                    iconRect.Right + 5,
                    topOffSet);
            }
        }

        protected virtual void DrawIcon(Graphics g, Rectangle iconRect)
        {
            g.DrawIcon(Icon, iconRect);
        }

        /// <summary>
        /// Height of the caption band: the system caption height plus the border height for the
        /// current style. For example, a 23-pixel caption with a 4-pixel sizable frame border gives
        /// 27.
        /// </summary>
        private int CaptionHeight
        {
            get
            {
                if (this.FormBorderStyle == FormBorderStyle.SizableToolWindow ||
                   this.FormBorderStyle == FormBorderStyle.FixedToolWindow ||
                    this.FormBorderStyle == FormBorderStyle.FixedDialog)
                {
                    return SystemInformation.CaptionHeight + SystemInformation.FixedFrameBorderSize.Height;
                }
                else
                    return SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
            }
        }

        /// <summary>
        /// First the caption band minus its last row is filled with captionColor. The lower half is
        /// then repainted with a vertical gradient whose brush spans the whole band but is applied
        /// only from the middle down. That half therefore fades from the halfway blend to
        /// captionColor. With CaptionHeight 27, the brush covers rows 0–25 and the gradient fill
        /// starts at row 13 with height 14.
        /// </summary>
        protected virtual void DrawCaption(Graphics g)
        {
            Rectangle topHalfCapRect = new Rectangle(0, 0, Width, CaptionHeight - 1);
            using (SolidBrush sb = new SolidBrush(captionColor))
            {
                g.FillRectangle(sb, topHalfCapRect);
            }
            int captionTopHalfHeight = CaptionHeight / 2;
            Rectangle bottomHalfCapRect = new Rectangle(0, captionTopHalfHeight, Width, CaptionHeight - captionTopHalfHeight);
            using (LinearGradientBrush lb = new LinearGradientBrush(topHalfCapRect, captionGradientColor, captionColor, LinearGradientMode.Vertical))
            {
                g.FillRectangle(lb, bottomHalfCapRect);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Despite its name, true means the message is still passed to base.WndProc afterwards.
            // It is cleared only when this method fully answers the message.
            bool skipBasWndProc = true;
            switch (m.Msg)
            {
                // WM_SIZE reshapes and repaints the frame before base processing.
                case WinAPI.WM_SIZE: // Handle resizing manually
                    DoResize(m);
                    break;

                case WinAPI.WM_ACTIVATEAPP: // Handle form activation/deactivation
                    active = (m.WParam != IntPtr.Zero);
                    PaintNonClientArea();
                    break;

                case WinAPI.WM_ACTIVATE:
                    active = (m.WParam != IntPtr.Zero);
                    PaintNonClientArea();
                    break;

                // The rounded Region and the button layout are set up before the window first
                // appears.
                case WinAPI.WM_SHOWWINDOW:
                    SetRegion(Size);
                    CalculateButtonsBounds();
                    break;

                // The Region is resized for the size the window is about to take. Moves and
                // z-order changes that carry SWP_NOSIZE leave it alone.
                case WinAPI.WM_WINDOWPOSCHANGING: // correct size location
                    WINDOWPOS wp = (WINDOWPOS)m.GetLParam(typeof(WINDOWPOS));
                    if ((wp.flags & (int)WinAPI.SetWindowPosFlags.SWP_NOSIZE) == 0)
                    {
                        SetRegion(new Size(wp.cx, wp.cy));
                    }
                    break;

                // A maximized window drops its Region so it fills the work area as a plain
                // rectangle. Stale hover and press states are then reset before the frame is
                // repainted.
                case WinAPI.WM_WINDOWPOSCHANGED:
                    if (WindowState == FormWindowState.Maximized)
                    {
                        Region = null;
                        RestoreButtons();
                        CalculateButtonsBounds();
                        PaintNonClientArea();
                    }
                    break;

                // The whole frame is painted here. Base processing is skipped so the system frame
                // does not draw over it.
                case WinAPI.WM_NCPAINT:
                    CalculateButtonsBounds();
                    PaintNonClientArea();
                    m.Result = new IntPtr(1);
                    skipBasWndProc = false;
                    break;

                // HitTestNonClientArea returns false only after it has put HTSYSMENU into the
                // result. Base is then skipped so that value stands; otherwise base computes the
                // usual caption, border and resize hit codes.
                case WinAPI.WM_NCHITTEST:
                    if (!HitTestNonClientArea(ref m))
                    {
                        skipBasWndProc = false;
                    }
                    break;

                case WinAPI.WM_NCMOUSEMOVE:
                    MouseMoveNonClientArea();
                    break;

                // When the press lands on a caption button, base is skipped. This stops Windows
                // from starting a caption drag or its own button handling.
                case WinAPI.WM_NCLBUTTONDOWN:
                    skipBasWndProc = !MouseDownNonClientArea(m);
                    PaintNonClientArea();
                    break;

                case WinAPI.WM_NCLBUTTONUP:
                    MouseUpNonClientArea(m);
                    break;

                // Any mouse-leave or hover message clears the button states, so no button stays
                // highlighted after the pointer leaves the frame.
                case WinAPI.WM_MOUSEHOVER:
                case WinAPI.WM_NCMOUSELEAVE:
                case WinAPI.WM_MOUSELEAVE:
                    RestoreButtons();
                    PaintNonClientArea();
                    break;
            }
            if (skipBasWndProc)
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The message's LParam packs screen x in the low 16 bits and y in the high 16 bits.
        /// Subtracting the window's Bounds position turns the point into the window-relative space
        /// of the button rectangles. The action runs only if the release is over a button that is
        /// still Pressed; MouseMoveNonClientArea clears Pressed when the pointer drags off the
        /// pressed button. If the release lands on no button, the method returns early and
        /// pressedButton stays set until a later move or leave message clears it.
        /// </summary>
        private void MouseUpNonClientArea(Message m)
        {
            if (pressedButton != null)
            {
                Point location = new Point(unchecked((int)m.LParam.ToInt64()));
                Rectangle rect = Bounds;
                Rectangle nonClientRect = rect;
                nonClientRect.Height = CaptionHeight;
                Point mousePoint = new Point(location.X - nonClientRect.X, location.Y - nonClientRect.Y);
                WindowButton btn = GetButtonByPosition(mousePoint);
                if (btn == null)
                {
                    return;
                }
                if (btn.Pressed)
                {
                    if (btn == closeButton)
                    {
                        Close();
                    }
                    else if (btn == minButton)
                    {
                        WindowState = FormWindowState.Minimized;
                    }
                    else if (btn == maxButton)
                    {
                        // The maximize slot toggles between Maximized and Normal, so the same
                        // button acts as both maximize and restore.
                        if (WindowState == FormWindowState.Maximized)
                        {
                            WindowState = FormWindowState.Normal;
                        }
                        else
                        {
                            WindowState = FormWindowState.Maximized;
                        }
                    }
                }
                pressedButton.Pressed = false;
                pressedButton.Hovered = false;
                pressedButton = null;

                // Invalidate repaints only the client area. The caption buttons redraw with their
                // cleared states on the next non-client paint.
                Invalidate();
            }
        }

        /// <summary>
        /// This uses the same screen-to-window conversion as MouseUpNonClientArea. A hit marks the
        /// button Pressed and releases any other button pressed earlier. It sets the result to
        /// HTCLIENT and returns true so WndProc skips base processing. A miss returns false and the
        /// press goes to the system.
        /// </summary>
        private bool MouseDownNonClientArea(Message m)
        {
            Point location = new Point(unchecked((int)m.LParam.ToInt64()));
            Rectangle rect = Bounds;
            Rectangle nonClientRect = rect;
            nonClientRect.Height = CaptionHeight;

            Point mousePoint = new Point(location.X - nonClientRect.X, location.Y - nonClientRect.Y);

            WindowButton btn = GetButtonByPosition(mousePoint);
            if (btn != null)
            {
                if (pressedButton != btn && pressedButton != null)
                {
                    pressedButton.Pressed = false;
                }
                if (btn != null)
                {
                    btn.Pressed = true;
                }
                pressedButton = btn;
                if (pressedButton != null)
                {
                    m.Result = new IntPtr((int)WinAPI.HitTest.HTCLIENT);
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With no Icon, base always decides the hit code. Otherwise a point in the 17x17 block
        /// from (0,0) to (16,16) inclusive of the window is reported as HTSYSMENU, the system-menu
        /// box. For example, a window at (100,200) and a cursor at (105,210) give (5,10), which
        /// falls in that block.
        /// </summary>
        private bool HitTestNonClientArea(ref Message m)
        {
            if (Icon == null)
            {
                return true;
            }
            Point location = new Point(unchecked((int)m.LParam.ToInt64()));
            Rectangle rect = Bounds;
            Rectangle nonClientRect = rect;
            nonClientRect.Height = CaptionHeight;

            Point mousePoint = new Point(location.X - nonClientRect.X, location.Y - nonClientRect.Y);

            if (mousePoint.X <= 16 && mousePoint.Y <= 16)
            {
                m.Result = new IntPtr((int)WinAPI.HitTest.HTSYSMENU);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pressed is cleared but the pressedButton reference is kept. The hover state and
        /// reference are cleared, and the frame repaints only if a button was hovered.
        /// </summary>
        private void RestoreButtons()
        {
            if (pressedButton != null)
            {
                pressedButton.Pressed = false;
            }
            if (hoveredButton != null)
            {
                hoveredButton.Hovered = false;
                hoveredButton = null;
                PaintNonClientArea();
            }
        }

        /// <summary>
        /// The current cursor position is read instead of the message's LParam. It is made
        /// client-relative, then moved by CaptionHeight and a fixed 8 pixels into the
        /// window-relative space of the button rectangles. For example, a client point of (-8,-20)
        /// with CaptionHeight 27 becomes (0,7).
        /// </summary>
        private void MouseMoveNonClientArea()
        {
            Point mousePoint = PointToClient(Cursor.Position);
            mousePoint.Y += CaptionHeight;
            mousePoint.X += 8;
            // A press whose left button is no longer held is dropped, so moving over other buttons
            // hovers them again.
            if (Control.MouseButtons != MouseButtons.Left && pressedButton != null)
            {
                pressedButton.Pressed = false;
                pressedButton = null;
            }
            WindowButton selectedButton = GetButtonByPosition(mousePoint);

            if (hoveredButton != selectedButton && hoveredButton != null)
            {
                hoveredButton.Hovered = false;
            }
            // While no press is active, the hover follows the pointer. During a press, hover does
            // not move, and the pressed image shows only while the pointer is over the pressed
            // button.
            if (pressedButton == null)
            {
                if (selectedButton != null)
                {
                    selectedButton.Hovered = true;
                }
                hoveredButton = selectedButton;
            }
            else
            {
                pressedButton.Pressed = selectedButton == pressedButton;
            }
            PaintNonClientArea();
        }

        /// <summary>
        /// Buttons are checked in the order close, minimize, maximize. A hidden button has empty
        /// bounds, which contain no point, so it can never be hit.
        /// </summary>
        private WindowButton GetButtonByPosition(Point mousePoint)
        {
            Rectangle closeBr = closeButton.Bounds;
            if (closeBr.Contains(mousePoint))
            {
                return closeButton;
            }
            Rectangle minBr = minButton.Bounds;
            if (minBr.Contains(mousePoint))
            {
                return minButton;
            }
            Rectangle maxBr = maxButton.Bounds;
            if (maxBr.Contains(mousePoint))
            {
                return maxButton;
            }
            return null;
        }

        /// <summary>
        /// Buttons are laid out from the right edge leftward with a 1-pixel gap. With the 403-pixel
        /// design width and 35-pixel buttons, close starts at 403-35-1-7 = 360, maximize at 324 and
        /// minimize at 288. The close button is always placed. A hidden maximize button gives its
        /// slot to minimize, and a hidden button gets empty bounds. buttonsTop is reset on every
        /// call before MaxTopOffSet is added, so the offset never piles up across calls.
        /// </summary>
        protected virtual void CalculateButtonsBounds()
        {
            int buttonMargin = 1;
            if (RenderType != EnRenderType.Metro)
            {
                if (this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    BUTTON_WIDTH = 30;
                    BUTTON_HEIGHT = 17;
                    buttonsTop = 3;
                }
                else if (this.FormBorderStyle == FormBorderStyle.FixedToolWindow ||
                    this.FormBorderStyle == FormBorderStyle.FixedDialog)
                {
                    BUTTON_WIDTH = 30;
                    BUTTON_HEIGHT = 17;
                    buttonsTop = 3;
                }
                else
                {
                    BUTTON_WIDTH = 35;
                    BUTTON_HEIGHT = 21;
                    buttonsTop = 4;
                }
            }
            else
            {
                BUTTON_WIDTH = 30;
                BUTTON_HEIGHT = 21;
                buttonsTop = 1;
            }
            buttonsTop += MaxTopOffSet;
            // Bounds.Width is the outer window width, which matches the window-relative
            // coordinates the hit tests use.
            int left = Bounds.Width - BUTTON_WIDTH - buttonMargin - 7;

            closeButton.Bounds = new Rectangle(left, buttonsTop, BUTTON_WIDTH, BUTTON_HEIGHT);

            if (MaximizeBox)
                maxButton.Bounds = new Rectangle(left - buttonMargin - BUTTON_WIDTH, buttonsTop, BUTTON_WIDTH, BUTTON_HEIGHT);
            else
                maxButton.Bounds = Rectangle.Empty;

            if (MinimizeBox && MaximizeBox)
                minButton.Bounds = new Rectangle(maxButton.Bounds.Left - buttonMargin - BUTTON_WIDTH, buttonsTop, BUTTON_WIDTH, BUTTON_HEIGHT);
            else if (MinimizeBox && !MaximizeBox)
                minButton.Bounds = new Rectangle(left - buttonMargin - BUTTON_WIDTH, buttonsTop, BUTTON_WIDTH, BUTTON_HEIGHT);
            else if (!MinimizeBox)
                minButton.Bounds = Rectangle.Empty;
        }

        /// <summary>
        /// Paints the whole frame into the off-screen buffer, then copies it to a window DC clipped
        /// to the frame strips.
        /// </summary>
        private void PaintNonClientArea()
        {
            IntPtr hDC = IntPtr.Zero;
            Graphics g = null;
            Region region1 = null;
            IntPtr hrgn = IntPtr.Zero;
            try
            {
                // Tool windows and fixed dialogs use the fixed-frame border size and a 4-pixel
                // icon top. Every other style uses the sizable frame border and a 6-pixel icon
                // top.
                Size borderSize = SystemInformation.FixedFrameBorderSize;
                Rectangle borderRect;
                int buttonTopPixels = 4;
                if (this.FormBorderStyle == FormBorderStyle.SizableToolWindow ||
                    this.FormBorderStyle == FormBorderStyle.FixedToolWindow ||
                    this.FormBorderStyle == FormBorderStyle.FixedDialog)
                {
                    buttonTopPixels = 4;
                    borderSize = SystemInformation.FixedFrameBorderSize;
                }
                else
                {
                    buttonTopPixels = 6;
                    borderSize = SystemInformation.FrameBorderSize;
                }

                RECT windowRect = new RECT();
                WinAPI.GetWindowRect(Handle, out windowRect);
                Rectangle rectSource = windowRect.ToRectangle();
                // The window rectangle is moved to the origin, so all drawing uses window-relative
                // coordinates starting at (0,0).
                rectSource.Offset(-rectSource.X, -rectSource.Y);

                borderRect = rectSource;

                // The clip region is the whole window minus an inner block, leaving the caption
                // band, the side strips and the bottom strip. The block is inset by the border
                // width on each side, starts below the caption and stops above the bottom border.
                // For a 403x254 window with a 4-pixel border and CaptionHeight 27, the excluded
                // block is x=4, y=27, 395 wide and 223 high.
                region1 = new Region(borderRect);
                borderRect.Inflate(-borderSize.Width, 0);
                borderRect.Y += CaptionHeight;
                borderRect.Height -= (CaptionHeight + borderSize.Height);
                // A window DC is used, which covers the non-client area, because the frame lies
                // outside the client rectangle.
                hDC = WinAPI.GetDCEx(this.Handle,
                                IntPtr.Zero, (WinAPI.DeviceContextValues.Window |
                                            WinAPI.DeviceContextValues.Cache |
                                            WinAPI.DeviceContextValues.ClipSiblings));
                g = Graphics.FromHdc(hDC);

                region1.Exclude(borderRect);
                hrgn = region1.GetHrgn(g);
                WinAPI.SelectClipRgn(hDC, hrgn);

                // Create the Double buffer graphics

                if (bufferedGraphics == null ||
                    currentSize != rectSource.Size)
                {
                    if (bufferedGraphics != null)
                    {
                        bufferedGraphics.Dispose();
                    }
                    bufferedGraphics = bufferedGC.Allocate(g, new Rectangle(0, 0, rectSource.Width, rectSource.Height));
                    bufferedGraphics.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    bufferedGraphics.Graphics.InterpolationMode = InterpolationMode.Low;
                    currentSize = rectSource.Size;
                }
                Rectangle bgRect = new Rectangle(0, 0, rectSource.Width, rectSource.Height);
                DrawBackground(bufferedGraphics.Graphics, bgRect);
                // The border rectangle is shrunk by one pixel so its right and bottom edges fall
                // on the last pixel row and column rather than outside the buffer.
                rectSource.Width -= 1;
                rectSource.Height -= 1;
                DrawCaption(bufferedGraphics.Graphics);
                DrawCloseButton(bufferedGraphics.Graphics);
                DrawMinButton(bufferedGraphics.Graphics);
                // Any state other than Normal, including Minimized, shows the restore images in
                // the maximize slot.
                if (WindowState == FormWindowState.Normal)
                {
                    DrawMaxButton(bufferedGraphics.Graphics);
                }
                else
                {
                    DrawRestoreButton(bufferedGraphics.Graphics);
                }
                buttonTopPixels += MaxTopOffSet;
                // The icon rectangle has zero size unless an icon is shown, so DrawCaptionText
                // still gets a valid left anchor. When maximized, the icon moves to x=16.
                Rectangle iconRect = new Rectangle(8, buttonTopPixels, 0, 0);

                if (Icon != null && ShowIcon)
                {
                    iconRect.Width = 16;
                    iconRect.Height = 16;
                    if (WindowState == FormWindowState.Maximized)
                    {
                        iconRect.X = 16;
                    }
                    DrawIcon(bufferedGraphics.Graphics, iconRect);
                }
                DrawCaptionText(bufferedGraphics.Graphics, iconRect);
                DrawCaptionLine(bufferedGraphics.Graphics);
                DrawBorder(bufferedGraphics.Graphics, rectSource);

                // Render double buffer
                if (bufferedGraphics != null)
                {
                    bufferedGraphics.Render(g);
                }
            }
            catch (Exception)
            {
            }

            if (hDC != IntPtr.Zero)
            {
                // The clip region is deselected before the DC is released. Only then is the region
                // handle freed and the Graphics disposed.
                WinAPI.SelectClipRgn(hDC, IntPtr.Zero);
                WinAPI.ReleaseDC(this.Handle, hDC);
            }
            if ((region1 != null) && (hrgn != IntPtr.Zero))
            {
                region1.ReleaseHrgn(hrgn);
            }
            if (region1 != null)
            {
                region1.Dispose();
            }
            if (g != null)
            {
                g.Dispose();
            }
        }

        #region Effects

        /// <summary>
        /// Each button image property returns the Office2007 resource when its field is null and
        /// keeps that resource in the field. The setters only store the value, so a new image
        /// appears on the next non-client paint.
        /// </summary>
        [Category("Buttons")]
        public Image CloseButtonImage
        {
            get
            {
                if (closeButtonImg == null)
                {
                    closeButtonImg = Resources.CloseBtn2007;
                }
                return closeButtonImg;
            }
            set
            {
                closeButtonImg = value;
            }
        }

        [Category("Buttons")]
        public Image CloseButtonHoverImage
        {
            get
            {
                if (closeButtonHover == null)
                {
                    closeButtonHover = Resources.CloseBtn2007_Hover;
                }
                return closeButtonHover;
            }
            set
            {
                closeButtonHover = value;
            }
        }

        [Category("Buttons")]
        public Image CloseButtonPressedImage
        {
            get
            {
                if (closeButtonPressed == null)
                {
                    closeButtonPressed = Resources.CloseBtn2007_Pressed;
                }
                return closeButtonPressed;
            }
            set
            {
                closeButtonPressed = value;
            }
        }

        [Category("Buttons")]
        public Image MinButtonImage
        {
            get
            {
                if (minButtonImg == null)
                {
                    minButtonImg = Resources.MinBtn2007;
                }
                return minButtonImg;
            }
            set
            {
                minButtonImg = value;
            }
        }

        [Category("Buttons")]
        public Image MinButtonHoverImage
        {
            get
            {
                if (minButtonHover == null)
                {
                    minButtonHover = Resources.MinBtn2007_Hover;
                }
                return minButtonHover;
            }
            set
            {
                minButtonHover = value;
            }
        }

        [Category("Buttons")]
        public Image MinButtonPressedImage
        {
            get
            {
                if (minButtonPressed == null)
                {
                    minButtonPressed = Resources.MinBtn2007_Pressed;
                }
                return minButtonPressed;
            }
            set
            {
                minButtonPressed = value;
            }
        }

        [Category("Buttons")]
        public Image MaxButtonImage
        {
            get
            {
                if (maxButtonImg == null)
                {
                    maxButtonImg = Resources.MaxBtn2007;
                }
                return maxButtonImg;
            }
            set
            {
                maxButtonImg = value;
            }
        }

        [Category("Buttons")]
        public Image MaxButtonHoverImage
        {
            get
            {
                if (maxButtonHover == null)
                {
                    maxButtonHover = Resources.MaxBtn2007_Hover;
                }
                return maxButtonHover;
            }
            set
            {
                maxButtonHover = value;
            }
        }

        [Category("Buttons")]
        public Image MaxButtonPressedImage
        {
            get
            {
                if (maxButtonPressed == null)
                {
                    maxButtonPressed = Resources.MaxBtn2007_Pressed;
                }
                return maxButtonPressed;
            }
            set
            {
                maxButtonPressed = value;
            }
        }

        /// <summary>
        /// The restore images belong to the maximize slot when the window is not Normal. Like the
        /// other image properties, they fall back to the Office2007 resources.
        /// </summary>
        [Category("Buttons")]
        public Image ResstoreButtonImage
        {
            get
            {
                if (resButtonImg == null)
                {
                    resButtonImg = Resources.ResBtn2007;
                }
                return resButtonImg;
            }
            set
            {
                resButtonImg = value;
            }
        }

        [Category("Buttons")]
        public Image RestoreButtonHoverImage
        {
            get
            {
                if (resButtonHover == null)
                {
                    resButtonHover = Resources.ResBtn2007_Hover;
                }
                return resButtonHover;
            }
            set
            {
                resButtonHover = value;
            }
        }

        [Category("Buttons")]
        public Image RestoreButtonPressedImage
        {
            get
            {
                if (resButtonPressed == null)
                {
                    resButtonPressed = Resources.ResBtn2007_Pressed;
                }
                return resButtonPressed;
            }
            set
            {
                resButtonPressed = value;
            }
        }

        #endregion Effects

        protected virtual void DrawCloseButton(Graphics g)
        {
            DrawButton(g, closeButton, CloseButtonImage, CloseButtonHoverImage, CloseButtonPressedImage);
        }

        protected virtual void DrawMinButton(Graphics g)
        {
            DrawButton(g, minButton, MinButtonImage, MinButtonHoverImage, MinButtonPressedImage);
        }

        protected virtual void DrawMaxButton(Graphics g)
        {
            DrawButton(g, maxButton, MaxButtonImage, MaxButtonHoverImage, MaxButtonPressedImage);
        }

        /// <summary>
        /// The restore glyph is drawn in the maximize button's rectangle and uses that button's
        /// press and hover states.
        /// </summary>
        protected virtual void DrawRestoreButton(Graphics g)
        {
            DrawButton(g, maxButton, ResstoreButtonImage, RestoreButtonHoverImage, RestoreButtonPressedImage);
        }

        /// <summary>
        /// Pressed takes priority over Hovered. The chosen image is stretched to the button's
        /// bounds, so an empty rectangle draws nothing.
        /// </summary>
        private void DrawButton(Graphics g, WindowButton button, Image img, Image imgHover, Image imgPressed)
        {
            if (button.Pressed)
            {
                g.DrawImage(imgPressed, button.Bounds.X, button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
            }
            else if (button.Hovered)
            {
                g.DrawImage(imgHover, button.Bounds.X, button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
            }
            else
            {
                g.DrawImage(img, button.Bounds.X, button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
            }
        }

        /// <summary>
        /// The border follows the path GraphicUtil.RoundRect builds from CORNERRADIUS. SetRegion
        /// uses the same call for the window shape, so the drawn edge follows the clipped outline.
        /// </summary>
        protected virtual void DrawBorder(Graphics g, Rectangle bounds)
        {
            using (GraphicsPath roundRectPath = GraphicUtil.RoundRect(bounds, CORNERRADIUS, CORNERRADIUS, 0.0f, 0.0f))
            using (Pen boarderPen = new Pen(borderColor, 1))
            {
                g.DrawPath(boarderPen, roundRectPath);
            }
        }

        /// <summary>
        /// The fill covers the whole buffer, but only the frame strips reach the screen because of
        /// the clip region PaintNonClientArea selects.
        /// </summary>
        protected virtual void DrawBackground(Graphics g, Rectangle rectBounds)
        {
            using (SolidBrush formBackgroundBr = new SolidBrush(BackColor))
            {
                g.FillRectangle(formBackgroundBr, rectBounds);
            }
        }

        /// <summary>
        /// The window is clipped to a rounded outline of the given outer size; with Metro's radius
        /// 0 the outline is a plain rectangle.
        /// </summary>
        private void SetRegion(Size size)
        {
            Rectangle rect1 = new Rectangle(0, 0, size.Width, size.Height);
            GraphicsPath roundRectPath = GraphicUtil.RoundRect(rect1, CORNERRADIUS, CORNERRADIUS, 0.0f, 0.0f);

            Region wdRegion = new Region(roundRectPath);
            Region = wdRegion;
        }

        /// <summary>
        /// The Region is sized from GetWindowRect, which gives the outer window size, rather than
        /// from the message parameters. The buttons are then laid out and the frame repainted for
        /// the new width.
        /// </summary>
        private void DoResize(Message m)
        {
            RECT windowRect = new RECT();
            WinAPI.GetWindowRect(Handle, out windowRect);
            Rectangle rect1 = new Rectangle(windowRect.Left, windowRect.Top,
                windowRect.Right - windowRect.Left, windowRect.Bottom - windowRect.Top - 1);
            SetRegion(new Size(windowRect.Right - windowRect.Left, windowRect.Bottom - windowRect.Top));
            CalculateButtonsBounds();
            PaintNonClientArea();
        }

        #endregion Painting Logic
    }
}
