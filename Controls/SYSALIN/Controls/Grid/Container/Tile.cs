namespace SYSALIN.Controls.Grid.Container
{
    #region using directives
    using SYSALIN.Controls.Grid.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Represents a Tile control
    /// </summary>
    [ToolboxItem(false)]
    public class Tile : Control
    {
        #region Constants
        /// <summary>
        /// Button width in pixels
        /// </summary>
        private const int BUTTON_WIDTH = 16;
        /// <summary>
        /// Button height in pixels
        /// </summary>
        private const int BUTTON_HEIGHT = 16;
        #endregion

        #region Fields
        /// <summary>
        /// Current part index. -1 means the main part is shown
        /// </summary>
        protected int currentPart = -1;
        /// <summary>
        /// Gets the last shown part
        /// </summary>
        protected TilePart lastPart;
        /// <summary>
        /// Start color for the gradient color of this tile
        /// </summary>
        private Color backColorFrom = Color.Empty;
        /// <summary>
        /// End color for the gradient color of this tile
        /// </summary>
        private Color backColorTo = Color.Empty;
        /// <summary>
        /// Defines the tile color
        /// </summary>
        private EnTileColor tileColor = EnTileColor.Custom;
        /// <summary>
        /// Angle for the gradient color
        /// </summary>
        private int angle = 10;
        /// <summary>
        /// The scrolling animation offset
        /// </summary>
        protected int offSet = 1;
        /// <summary>
        /// The vertical offset of the scrolling animation
        /// </summary>
        protected int yOffSet;
        /// <summary>
        /// close btn bounds
        /// </summary>
        protected Rectangle closeBtnBounds = Rectangle.Empty;
        /// <summary>
        /// help btn bounds
        /// </summary>
        protected Rectangle helpBtnBounds = Rectangle.Empty;
        /// <summary>
        /// settings btn bounds
        /// </summary>
        protected Rectangle settingsBtnBounds = Rectangle.Empty;
        /// <summary>
        /// Signs that the tile is in dragging mode.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// Signs that we have mouse hove
        /// </summary>
        private bool hoverred;
        /// <summary>
        /// Signs that the close btn has mouse hove
        /// </summary>
        private bool closeBtnHoverred;
        /// <summary>
        /// Signs that the close btn is pressed
        /// </summary>
        private bool closeBtnPressed;
        /// <summary>
        /// Signs that the help btn has mouse hove
        /// </summary>
        private bool helpBtnHoverred;
        /// <summary>
        /// Signs that the help btn is pressed
        /// </summary>
        private bool helpBtnPressed;
        /// <summary>
        /// Signs that the settings btn has mouse hove
        /// </summary>
        private bool settingsBtnHoverred;
        /// <summary>
        /// Signs that the settings btn is pressed
        /// </summary>
        private bool settingsBtnPressed;
        /// <summary>
        /// Signs that the tile can display the close button
        /// </summary>
        private bool showCloseButton = true;
        /// <summary>
        /// Signs that the tile can display the settings button
        /// </summary>
        private bool showSettingsButton = false;
        /// <summary>
        /// Signs that the tile can display the help button
        /// </summary>
        private bool showHelpButton = false;
        /// <summary>
        /// The list of parts
        /// </summary>
        private List<TilePart> parts;
        /// <summary>
        /// Timer, that controls the animation of the parts
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Controls the scrolling animation
        /// </summary>
        private System.Windows.Forms.Timer timerScroll = new System.Windows.Forms.Timer();
        /// <summary>
        /// The interval for showing a new tile part
        /// </summary>
        private int animationSpeed = 3000;
        /// <summary>
        /// Defines that the title will be fixed
        /// </summary>
        private bool fixedTitle = false;
        /// <summary>
        /// The main part of the tile
        /// </summary>
        private TilePart mainPart = new TilePart();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Tile"/> class
        /// </summary>
        public Tile()
            : base()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            this.BackColor = Color.Transparent;
            this.ForeColor = Color.White;
            TileColor = EnTileColor.Blue;

            this.timerScroll.Tick += timerScroll_Tick;
            this.timerScroll.Enabled = false;
            this.timerScroll.Interval = 15;

            this.timer.Tick += timer_Tick;
            this.timer.Interval = 3000;
            this.timer.Enabled = false;

            this.parts = new List<TilePart>();
        }
        #endregion

        #region Private methods
        void timerScroll_Tick(object sender, EventArgs e)
        {
            if (yOffSet < this.Height - this.offSet)
            {
                yOffSet += 10;
                if (yOffSet > this.Height - this.offSet)
                    yOffSet = this.Height - this.offSet;
            }
            else
            {
                yOffSet = this.Height - this.offSet;
                timerScroll.Stop();
            }
            this.Refresh();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (Parts.Count > 0)
            {
                yOffSet = 0;
                lastPart = (currentPart == -1) ? this.MainPart : this.Parts[currentPart];
                currentPart++;
                if (currentPart == Parts.Count) currentPart = -1;
                timerScroll.Start();
            }
        }

        /// <summary>
        /// Occures when the handle of the control has been created
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CalculateButtonBounds();
        }
        /// <summary>
        /// Keeps the buttons at the right edge when the tile is resized
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalculateButtonBounds();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the main part of the tile
        /// </summary>
        internal TilePart MainPart
        {
            get
            {
                return mainPart;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// MouseAction
        /// </summary>
        public event EventHandler MouseAction;
        /// <summary>
        /// CloseClick
        /// </summary>
        public event EventHandler<TileEventArgs> CloseClick;
        /// <summary>
        /// HelpClick
        /// </summary>
        public event EventHandler<TileEventArgs> HelpClick;
        /// <summary>
        /// SettingsClick
        /// </summary>
        public event EventHandler<TileEventArgs> SettingsClick;

        /// <summary>
        /// Determines whetether the Close button is clicked.
        /// </summary>
        protected virtual void OnCloseClick()
        {
            if (CloseClick != null)
                CloseClick(this, new TileEventArgs(this));
        }
        /// <summary>
        /// Determines weather the settings button is pressed
        /// </summary>
        protected virtual void OnSettingsClick()
        {
            if (SettingsClick != null)
                SettingsClick(this, new TileEventArgs(this));
        }
        /// <summary>
        /// Determines weather the help button is pressed
        /// </summary>
        protected virtual void OnHelpClick()
        {
            if (HelpClick != null)
                HelpClick(this, new TileEventArgs(this));
        }
        /// <summary>
        /// Raises the <see cref="MouseAction"/> event.
        /// </summary>
        protected virtual void OnMouseAction()
        {
            if (MouseAction != null)
                MouseAction(this, EventArgs.Empty);
        }
        /// <summary>
        /// Raises the event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnClick(EventArgs e)
        {
            if (Dragging)
                return;
            Point p = e is MouseEventArgs ? ((MouseEventArgs)e).Location : new Point(-1, -1);
            if (closeBtnBounds.Contains(p))
            {
                OnCloseClick();
                return;
            }
            if (settingsBtnBounds.Contains(p))
            {
                OnSettingsClick();
                return;
            }

            if (helpBtnBounds.Contains(p))
            {
                OnHelpClick();
                return;
            }
            base.OnClick(e);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets whether the title will be visible for all the parts.
        /// </summary>
        public bool FixedTitle
        {
            get
            {
                return fixedTitle;
            }
            set
            {
                if (fixedTitle != value)
                {
                    fixedTitle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets the animation interval befor the tile will show a new part
        /// </summary>
        public int AnimationInterval
        {
            get
            {
                return timer.Interval;
            }
            set
            {
                if (value < 0) return;
                if (timer.Interval != value)
                {
                    timer.Interval = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the tile will animate its parts
        /// </summary>
        public bool AnimateParts
        {
            get
            {
                return animateParts;
            }
            set
            {
                if (animateParts != value)
                {
                    animateParts = value;
                    if (!animateParts)
                    {
                        timer.Stop();
                        timerScroll.Stop();
                        yOffSet = 0;
                        currentPart = -1;
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets the animation scrolling speed
        /// </summary>
        public int AnimationSpeed
        {
            get
            {
                return timerScroll.Interval;
            }
            set
            {
                if (value < 0) return;
                if (timerScroll.Interval != value)
                {
                    timerScroll.Interval = value;
                }
            }
        }
        /// <summary>
        /// Gets the list of parts for this tile
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<TilePart> Parts
        {
            get
            {
                if (this.parts == null)
                    this.parts = new List<TilePart>();
                return this.parts;
            }
            set
            {
                this.parts = value;
            }
        }
        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the start color for the gradient for this tile
        /// </summary>
        public Color BackColorFrom
        {
            get
            {
                return this.backColorFrom;
            }
            set
            {
                if (this.backColorFrom != value)
                {
                    this.backColorFrom = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets the end color for the gradient for this tile
        /// </summary>
        public Color BackColorTo
        {
            get
            {
                return this.backColorTo;
            }
            set
            {
                if (this.backColorTo != value)
                {
                    this.backColorTo = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets the Gradient Angle
        /// </summary>
        public int GradientAngle
        {
            get
            {
                return this.angle;
            }
            set
            {
                if (this.angle != value)
                {
                    this.angle = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets whether to visualize the setting button.
        /// </summary>
        public bool ShowSettingsButton
        {
            get
            {
                return showSettingsButton;
            }
            set
            {
                if (showSettingsButton != value)
                {
                    showSettingsButton = value;
                    CalculateButtonBounds();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets whether to visualize the close button.
        /// </summary>
        public bool ShowCloseButton
        {
            get
            {
                return showCloseButton;
            }
            set
            {
                if (showCloseButton != value)
                {
                    showCloseButton = value;
                    CalculateButtonBounds();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets whether to visualize the help button.
        /// </summary>
        public bool ShowHelpButton
        {
            get
            {
                return showHelpButton;
            }
            set
            {
                if (showHelpButton != value)
                {
                    showHelpButton = value;
                    CalculateButtonBounds();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets or sets the tile color
        /// </summary>
        public EnTileColor TileColor
        {
            get
            {
                return tileColor;
            }
            set
            {
                if (tileColor != value)
                {
                    tileColor = value;
                    if (tileColor != EnTileColor.Custom)
                    {
                        TileColorPair p = TileColorProvider.GetColorPair(tileColor);
                        this.BackColorFrom = p.Color1;
                        this.BackColorTo = p.Color2;
                        Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the offset value.
        /// </summary>
        public int OffSet
        {
            get
            {
                return offSet;
            }
            set
            {
                if (offSet != value)
                {
                    offSet = value;
                    CalculateButtonBounds();
                }
            }
        }
        /// <summary>
        /// Defines if the Tile has hove effect on hover
        /// This shows the borders of the tile
        /// </summary>
        private bool showHover = true;
        /// <summary>
        /// Gets or sets if the Tile has hove effect on hover
        /// This shows the borders of the tile
        /// </summary>
        public bool ShowHover
        {
            get
            {
                return showHover;
            }
            set
            {
                if (showHover != value)
                {
                    showHover = value;
                    if (!showHover)
                    {
                        this.OffSet = 0;
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets the default size of this tile
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(180, 90);
            }
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// Raises the mouse event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            OffSet = 0;
            hoverred = true;
            base.OnMouseEnter(e);
            OnMouseAction();
            this.Refresh();
        }
        /// <summary>
        /// Raises the mouse event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            hoverred = false;
            closeBtnHoverred = false;
            helpBtnHoverred = false;
            settingsBtnHoverred = false;
            OffSet = ShowHover ? 1 : 0;
            base.OnMouseLeave(e);
            OnMouseAction();
            this.Refresh();
        }
        /// <summary>
        /// Raises the mouse event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (closeBtnBounds.Contains(e.Location))
                closeBtnPressed = true;
            else
                if (helpBtnBounds.Contains(e.Location))
                    helpBtnPressed = true;
                else
                    if (settingsBtnBounds.Contains(e.Location))
                        settingsBtnPressed = true;
                    else
                        this.OffSet = 1;
            base.OnMouseDown(e);
            OnMouseAction();
            this.Refresh();
        }
        /// <summary>
        /// Raises the mouse event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            closeBtnPressed = false;
            helpBtnPressed = false;
            settingsBtnPressed = false;
            OffSet = 0;
            base.OnMouseUp(e);
            OnMouseAction();
            this.Refresh();
        }
        /// <summary>
        /// Raises the mouse event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Boolean invalidate = closeBtnHoverred;
            closeBtnHoverred = closeBtnBounds.Contains(e.Location);
            if (invalidate != closeBtnHoverred)
            {
                Refresh();
                return;
            }
            invalidate = helpBtnHoverred;
            helpBtnHoverred = helpBtnBounds.Contains(e.Location);
            if (invalidate != helpBtnHoverred)
            {
                Refresh();
                return;
            }
            invalidate = settingsBtnHoverred;
            settingsBtnHoverred = settingsBtnBounds.Contains(e.Location);
            if (invalidate != settingsBtnHoverred)
            {
                Refresh();
            }
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// Raises the paint event
        /// </summary>
        /// <param name="e">The event arguments passed when the invocation list is called.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawBackGround(e.Graphics);
            DrawButtons(e.Graphics);
            DrawSelection(e.Graphics);
        }
        /// <summary>
        /// Defines the selection color
        /// </summary>
        private Color selectionColor = Color.Blue;
        /// <summary>
        /// Gets or sets the selection color
        /// </summary>
        public Color SelectionColor
        {
            get
            {
                return selectionColor;
            }
            set
            {
                if (selectionColor != value)
                {
                    selectionColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Draw selection
        /// </summary>
        /// <param name="g">A <see cref="Graphics"/></param>
        protected virtual void DrawSelection(Graphics g)
        {
            if (Selected)
            {
                using (Pen p = new Pen(SelectionColor, 4))
                {
                    Rectangle r = new Rectangle(2, 2, Bounds.Width - 4, Bounds.Height - 4);
                    g.DrawRectangle(p, r);
                    int size = 30;
                    Point[] arr = new Point[]
                    {
                        new Point(Bounds.Width - size, 2), new Point(Bounds.Width - 2, size),
                        new Point(Bounds.Width - 2, 2)
                    };
                    using (SolidBrush b = new SolidBrush(SelectionColor))
                        g.FillPolygon(b, arr);
                }
                g.DrawImage(Resources.tick, Bounds.Width - 15, 3);
            }
        }
        /// <summary>
        /// Draws the button backgrounds
        /// </summary>
        /// <param name="g">A <see cref="Graphics"/></param>
        /// <param name="bounds">The bounds to draw</param>
        protected virtual void DrawButtonBackground(Graphics g, Rectangle bounds)
        {
            using (SolidBrush b = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
            {
                g.FillRectangle(b, bounds);
            }
        }
        /// <summary>
        /// Draws the buttons;
        /// </summary>
        /// <param name="g">The <see cref="Graphics"/></param>
        protected virtual void DrawButtons(Graphics g)
        {
            if (hoverred)
            {

                if (ShowCloseButton)
                {
                    if (closeBtnHoverred)
                    {
                        //draw background
                        DrawButtonBackground(g, closeBtnBounds);
                    }
                    g.DrawImage(Resources.Tile_CloseBtn, closeBtnBounds);
                }
                if (ShowSettingsButton)
                {
                    if (settingsBtnHoverred)
                    {
                        DrawButtonBackground(g, settingsBtnBounds);
                    }
                    g.DrawImage(Resources.Tile_SettingsBtn, settingsBtnBounds);
                }

                if (ShowHelpButton)
                {
                    if (helpBtnHoverred)
                    {
                        DrawButtonBackground(g, helpBtnBounds);
                    }
                    g.DrawImage(Resources.Tile_HelpBtn, helpBtnBounds);
                }
            }
        }
        /// <summary>
        /// Gets whether the tile has parts
        /// </summary>
        protected bool HasParts
        {
            get
            {
                return Parts.Count > 0;
            }
        }
        /// <summary>
        /// Gets the part that will be drawn
        /// </summary>
        /// <returns></returns>
        protected TilePart GetFirstPart()
        {
            if (currentPart == -1) return MainPart;
            return Parts[currentPart];
        }

        /// <summary>
        /// Returns the index of the current visible tile part.
        /// 0 means the default part
        /// </summary>
        /// <returns></returns>
        public int GetCurrentTilePart()
        {
            return currentPart + 1; //currentPart is based on 0 (-1 means no parts should be shown)
        }

        /// <summary>
        /// Sets the current visible tile part.
        /// </summary>
        /// <param name="index">The index of the tile part. 0 means that the default tile part is shown</param>
        public void SetCurrentTilePart(int index)
        {
            if (!AnimateParts)
            {
                if (index - 1 < -1 || index - 1 >= parts.Count) return;
                {
                    currentPart = index - 1;
                    lastPart = (currentPart == -1) ? this.MainPart : this.Parts[currentPart];
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Draws the background
        /// </summary>
        /// <param name="g">The <see cref="Graphics"/></param>
        protected virtual void DrawBackGround(Graphics g)
        {
            timer.Enabled = HasParts && AnimateParts; //stop/start timer when tile parts change
            Rectangle r = this.ClientRectangle;
            Rectangle r1 = new Rectangle(r.X + offSet, r.Y + offSet, r.Width - (2 * offSet), r.Height - (2 * offSet));

            using (LinearGradientBrush b = new LinearGradientBrush(r1, BackColorFrom, BackColorTo, this.GradientAngle, true))
            {
                g.FillRectangle(b, r1);
            }
        }
        /// <summary>
        /// Calculates the button bounds
        /// </summary>
        protected virtual void CalculateButtonBounds()
        {
            int w = Width;
            int nextButtonPosition = OffSet + 1;
            if (ShowCloseButton)
            {
                closeBtnBounds.X = w - OffSet - 1 - BUTTON_WIDTH;
                closeBtnBounds.Y = nextButtonPosition;
                closeBtnBounds.Width = BUTTON_WIDTH;
                closeBtnBounds.Height = BUTTON_HEIGHT;
                nextButtonPosition = closeBtnBounds.Bottom + OffSet + 1;
            }
            else closeBtnBounds = Rectangle.Empty;
            if (ShowSettingsButton)
            {
                settingsBtnBounds.X = w - OffSet - 1 - BUTTON_WIDTH;
                settingsBtnBounds.Y = nextButtonPosition;
                settingsBtnBounds.Width = BUTTON_WIDTH;
                settingsBtnBounds.Height = BUTTON_HEIGHT;
                nextButtonPosition = settingsBtnBounds.Bottom + OffSet + 1;
            }
            else settingsBtnBounds = Rectangle.Empty;
            if (ShowHelpButton)
            {
                helpBtnBounds.X = w - OffSet - 1 - BUTTON_WIDTH;
                helpBtnBounds.Y = nextButtonPosition;
                helpBtnBounds.Width = BUTTON_WIDTH;
                helpBtnBounds.Height = BUTTON_HEIGHT;
            }
            else helpBtnBounds = Rectangle.Empty;
        }


        internal bool ButtonPressed
        {
            get
            {
                return closeBtnPressed | helpBtnPressed | settingsBtnPressed;
            }
        }

        /// <summary>
        /// Sign that the tile is in dragging mode
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool Dragging
        {
            get { return dragging; }
            set { dragging = value; }
        }
        /// <summary>
        /// Gets /sets the tile title
        /// </summary>
        public string Title
        {
            get
            {
                if (MainPart.Title == null && Site != null)
                    MainPart.Title = Site.Name;
                return MainPart.Title;
            }
            set
            {
                if (MainPart.Title != value)
                {
                    MainPart.Title = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Defines the iconic text
        /// </summary>
        private string iconicText = "";
        /// <summary>
        /// Gets or sets the iconic text
        /// </summary>
        public string IconicText
        {
            get
            {
                if (string.IsNullOrEmpty(this.iconicText)) return this.Title;
                else return this.iconicText;
            }
            set
            {
                this.iconicText = value;
            }
        }

        /// <summary>
        /// Holds the the tile icon
        /// </summary>
        private Image icon;
        /// <summary>
        /// Gets /sets the tile icon
        /// </summary>
        public Image Icon
        {
            get
            {
                if (icon == null)
                    icon = Resources.Tile;
                return icon;
            }
            set
            {
                icon = value;
            }
        }
        /// <summary>
        /// Defines whether the tile will animate its parts
        /// </summary>
        private bool animateParts = true;
        #endregion

        /// <summary>
        /// Gets or sets whether the tile is selected
        /// </summary>
        bool selected;
        /// <summary>
        /// Gets or sets whether the tile is selected
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    Invalidate();
                }
            }
        }
    }
}
