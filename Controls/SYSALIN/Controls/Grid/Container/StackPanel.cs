/*
 * Lays out child StackPanelItem controls one after another, in a column or a row, separated by
 * ControlDistance, and scrolls them with a docked custom scrollbar. PaintItems is the hub: it
 * shows the scrollbar for the current orientation only when the items need more room than the
 * panel, places each item from the shared scrollPos offset while summing fullSize, and then sets
 * that scrollbar's Maximum from fullSize. Resizes, scrollbar events and every paint run this
 * layout again. ScrollItemIntoView sets a target value and a direction and starts timerScroll,
 * whose ticks step the scrollbar toward the target by ScrollSpeed until it is reached. In design
 * mode the items and the caption are shifted 20 pixels to leave room for scroll-arrow images drawn
 * at fixed rectangles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;

using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.ScrollBar;
using SYSALIN.Controls.Grid.Properties;

namespace SYSALIN.Controls.Grid.Container
{
    /// <summary>
    /// Children are held in a StackPanelItemCollection (see CreateControlsInstance). The two
    /// scrollbars live in the same collection, and every layout loop skips them because they are
    /// not StackPanelItem.
    /// </summary>
    [Designer(typeof(StackPanelDesigner))]
    [DefaultEvent(null)]
    public class StackPanel : Control
    {
	private System.ComponentModel.IContainer components;

        #region fields

        /// <summary>
        /// Gap in pixels added after each item, the last one included, both when placing items and
        /// when measuring their total size.
        /// </summary>
        int controlDistance = 30;
        /// <summary>
        /// Total extent of the items along the current orientation. Each PaintItems call rebuilds
        /// it from zero, and it then sets the scrollbar Maximum.
        /// </summary>
        int fullSize;
        /// <summary>
        /// Offset the items are moved back by. It is shared by both scrollbars, and only the bar
        /// for the current orientation is made visible.
        /// </summary>
        int scrollPos;

        Orientation controlOrientation;

        HScrollBarEx hScroll = new HScrollBarEx();
        VScrollBarEx vScroll = new VScrollBarEx();

        /// <summary>
        /// Fixed design-time areas where OnPaint draws the scroll arrow images. The IsScroll…Hit
        /// methods test points against these same rectangles.
        /// </summary>
        Rectangle rectScrollLeft = new Rectangle(1, 1, 85, 20);
        Rectangle rectScrollRight = new Rectangle(87, 1, 85, 20);
        Rectangle rectScrollUp = new Rectangle(1, 1, 20, 85);
        Rectangle rectScrollDown = new Rectangle(1, 87, 20, 85);

        Timer timerScroll = new Timer();
        /// <summary>
        /// Used as the step added to the scrollbar value on each tick of timerScroll.
        /// </summary>
        int scrollSpeed = 250;

        string caption;
        Point captionLocation = new Point(8, 8);

        ScrollBarExRenderer sbRenderer;

        Color backColorFrom = Color.Empty;
        Color backColorTo = Color.Empty;
        bool paintGradient;

        /// <summary>
        /// Target scrollbar value and step sign (1 or -1) for the animated scroll started by
        /// ScrollItemIntoView.
        /// </summary>
        int newScrollValue;
        int scrollDir = 1;
        #endregion

        #region Constructor

        public StackPanel() : base()
        {
            InitializeComponent();

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The scrollbars are added to Controls so they dock inside the panel. PaintItems later
            // decides which one is visible.
            hScroll.Value = 0;
            hScroll.ValueChanged += new EventHandler(hScroll_ValueChanged);
            hScroll.Scroll += new ScrollEventHandler(hScroll_Scroll);
            Controls.Add(hScroll);
            hScroll.Dock = DockStyle.Bottom;
            
            vScroll.Value = 0;
            vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);
            vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
            Controls.Add(vScroll);
            vScroll.Dock = DockStyle.Right;

            // Reading ScrollBarRenderer here creates the default Metro renderer if none is set
            // yet, so both bars start with a renderer.
            ApplyRenderer();

            // The timer stays off until ScrollItemIntoView starts it.
            timerScroll.Enabled = false;
            timerScroll.Tick += new EventHandler(timerScroll_Tick);
        }

        #endregion

        #region Properties

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        void ApplyRenderer()
        {
            hScroll.Renderer = ScrollBarRenderer;
            vScroll.Renderer = ScrollBarRenderer;
        }
        #endregion

        #region Methods

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // PaintItems updates visibility and Maximum for the current orientation. The two
            // Adjust calls then refresh Maximum against the new size, but only for a visible bar.
            // Invalidate(true) repaints the children as well.
            PaintItems();
            AdjustHorizontalScrollbar();
            AdjustVerticalScrollbar();

            Invalidate(true);
        }
        
        /// <summary>
        /// Scroll and ValueChanged both copy the value into scrollPos and re-lay out the items, so
        /// the items follow whichever event the bar raises. Invalidate(false) repaints the panel
        /// itself without invalidating its children.
        /// </summary>
        void hScroll_Scroll(object sender, ScrollEventArgs e)
        {
            scrollPos = hScroll.Value;
            PaintItems();
            Invalidate(false);
        }


        void hScroll_ValueChanged(object sender, EventArgs e)
        {
            scrollPos = hScroll.Value;
            PaintItems();
            Invalidate(false);
        }

        /// <summary>
        /// The vertical handlers do the same with vScroll, and they write the same shared
        /// scrollPos.
        /// </summary>
        void vScroll_Scroll(object sender, ScrollEventArgs e)
        {
            scrollPos = vScroll.Value;
            PaintItems();
            Invalidate(false);
        }

        void vScroll_ValueChanged(object sender, EventArgs e)
        {
            scrollPos = vScroll.Value;
            PaintItems();
            Invalidate(false);
        }
        /// <summary>
        /// Maximum is the overflow: fullSize 500 with Width 300 gives a range of 0..200. A hidden
        /// bar keeps its previous range.
        /// </summary>
        void AdjustHorizontalScrollbar()
        {
            if(hScroll.Visible)
            {
                hScroll.Minimum = 0;
                hScroll.Maximum = fullSize - Width;
            }
        }
        /// <summary>
        /// Same as the horizontal case, but measured against Height.
        /// </summary>
        void AdjustVerticalScrollbar()
        {
            if(vScroll.Visible)
            {
                vScroll.Minimum = 0;
                vScroll.Maximum = fullSize - Height;
            }
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops any running animated scroll before the timer is released.
                timerScroll.Stop();
                timerScroll.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Overrides

        protected override ControlCollection CreateControlsInstance()
        {
            // Replaces the child collection so that items are held in a StackPanelItemCollection.
            // Layout, GetItems and the size measures all read from it.
            return new StackPanelItemCollection(this);
        }

        /// <summary>
        /// Title of stackpanel
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                // This setter and the ones below invalidate only when the value actually changes.
                if (caption != value)
                {
                    caption = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Position of title
        /// </summary>
        public Point CaptionLocation
        {
            get { return captionLocation; }
            set
            {
                if (captionLocation != value)
                {
                    captionLocation = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// ScrollbarRenderer of all Scrollbars uised for scrolling the StackPanel
        /// </summary>
        [TypeConverter(typeof(Grid.ScrollBar.ScrollBarTypeConverter))]
        public ScrollBarExRenderer ScrollBarRenderer
        {
            get
            {
                // Created on first read, so the getter never returns null. Setting null leaves the
                // next read to create a fresh Metro renderer.
                if (sbRenderer == null)
                    sbRenderer = new ScrollBarExRendererMetro();
                return sbRenderer;
            }
            set
            {
                if (sbRenderer != value)
                {
                    sbRenderer = value;
                    // Pushes the new renderer to both scrollbars.
                    ApplyRenderer();
                }
            }
        }

        /// <summary>
        /// Speed of autoscrolling (miliseconds)
        /// </summary>
        public int ScrollSpeed
        {
            get { return scrollSpeed; }
            set { scrollSpeed = value; }
        }

        /// <summary>
        /// Orientation of StackPanel
        /// </summary>
        public Orientation ControlOrientation
        {
            get { return controlOrientation; }
            set 
            {
                // Invalidating is enough to re-lay out the items, because OnPaint calls
                // PaintItems.
                if (controlOrientation != value)
                {
                    controlOrientation = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Distance between items
        /// </summary>
        public int ControlDistance
        {
            get { return controlDistance; }
            set 
            {
                if (controlDistance != value)
                {
                    controlDistance = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns the list of all item controls
        /// </summary>
        public List<StackPanelItem> GetItems()
        {
            // Filters out the scrollbars and any other child that is not an item. The order
            // follows Controls, which is also the layout order.
            List<StackPanelItem> lst = new List<StackPanelItem>();
            foreach (Control c in Controls)
            {
                if (c is StackPanelItem)
                    lst.Add(c as StackPanelItem);
            }
            return lst;
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// GradientFrom
        /// </summary>
        public Color BackColorFrom { get { return backColorFrom; } set { if (backColorFrom != value) { backColorFrom = value; Invalidate(); } } }

        /// <summary>
        /// GradientTo
        /// </summary>
        public Color BackColorTo { get { return backColorTo; } set { if (backColorTo != value) { backColorTo = value; Invalidate(); } } }

        /// <summary>
        /// Gradient enabled
        /// </summary>
        public bool PaintGradient { get { return paintGradient; } set { if (paintGradient != value) { paintGradient = value; Invalidate(); } } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The gradient is opt-in; with PaintGradient false only the base background is
            // painted.
            if (paintGradient == true)
                PaintGradientBackground(g);

            PaintCaption(g);
            // Layout runs on every paint, so a property change that only invalidates still
            // repositions the items.
            PaintItems();
            // Arrow images go at the fixed rectangles: left/right for horizontal, up/down for
            // vertical.
            if (DesignMode == true)
            {
                // paint scroll areas
                if (ControlOrientation == Orientation.Horizontal)
                {
                    e.Graphics.DrawImage(Resources.ScrollLeft, rectScrollLeft);
                    e.Graphics.DrawImage(Resources.ScrollRight, rectScrollRight);
                }
                else
                {
                    e.Graphics.DrawImage(Resources.ScrollUp, rectScrollUp);
                    e.Graphics.DrawImage(Resources.ScrollDown, rectScrollDown);
                }
            }
        }

        protected virtual void PaintGradientBackground(Graphics g)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BackColorFrom, BackColorTo, LinearGradientMode.Vertical))
                g.FillRectangle(brush, ClientRectangle);
        }

        protected virtual void PaintCaption(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                // Design mode moves the caption down 20 pixels, below the arrow images.
                Point p = DesignMode ? new Point(CaptionLocation.X, CaptionLocation.Y + 20) : CaptionLocation;
                g.DrawString(Caption, Font, brush, p);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
        }
       
        void PaintItems()
        {
            // Reset here because PaintVertical and PaintHorizontal only add to fullSize.
            fullSize = 0;

            if (ControlOrientation == Orientation.Vertical)
            {
                // Visibility is decided before placing the items, because placement reads it both
                // for the scroll offset and for the space the bar takes. Maximum is set afterwards
                // because it needs the new fullSize.
                vScroll.Visible = Height < FullHeight;
                hScroll.Visible = false;

                PaintVertical();
                AdjustVerticalScrollbar();
            }
            else
            {
                hScroll.Visible = Width < FullWidth;
                vScroll.Visible = false;

                PaintHorizontal();
                AdjustHorizontalScrollbar();
            }
        }

        internal bool IsScrollLeftHit(Point p)
        {
            return rectScrollLeft.Contains(p);
        }
        internal bool IsScrollRightHit(Point p)
        {
            return rectScrollRight.Contains(p);
        }
        internal bool IsScrollUpHit(Point p)
        {
            return rectScrollUp.Contains(p);
        }
        internal bool IsScrollDownHit(Point p)
        {
            return rectScrollDown.Contains(p);
        }
        internal HScrollBarEx GetHScrollBar()
        {
            return hScroll;
        }
        internal VScrollBarEx GetVScrollBar()
        {
            return vScroll;
        }

        /// <summary>
        /// Total height the items need, measured before layout. Each item adds its height plus
        /// ControlDistance, or the whole panel Height when FitParentSize is set. Example: with no
        /// padding, items 100 and 50 high and a distance of 30 give 100+30+50+30 = 210. A panel 150
        /// high then shows vScroll, and the bar gets Maximum 60.
        /// </summary>
        int FullHeight
        {
            get
            {
                int h = Padding.Top + Padding.Bottom;

                int heightDistance;
                StackPanelItem item;
                foreach (Control c in Controls)
                {
                    item = c as StackPanelItem;

                    if (item != null)
                    {
                        heightDistance = item.FitParentSize ? Height : c.Height + ControlDistance;
                        h += heightDistance;
                    }
                }

                return h;
            }
        }
        /// <summary>
        /// Horizontal counterpart, summing widths and Width.
        /// </summary>
        int FullWidth
        {
            get
            {
                int w = Padding.Left + Padding.Right;

                int widthDistance;
                StackPanelItem item;
                foreach (Control c in Controls)
                {
                    item = c as StackPanelItem;

                    if (item != null)
                    {
                        widthDistance = item.FitParentSize ? Width : c.Width + ControlDistance;
                        w += widthDistance;
                    }
                }

                return w;
            }
        }

        void PaintHorizontal()
        {
            // With the bar visible, the items start at -scrollPos, and a negative scrollPos counts
            // as 0. With the bar hidden, they start at the left padding with no offset.
            int x = hScroll.Visible ? ((scrollPos < 0) ? 0 : -scrollPos) : 0;
            x += Padding.Left;

            // Design mode leaves a 20-pixel band at the top for the arrow images.
            int y = DesignMode ? 20 : 0;
            y += Padding.Top; // padding

            // Item height fills the panel minus the bar, the top offset and the bottom padding.
            // For example, Height 200, a bar 17 high, y 0 and no padding give 183.
            int hScrollBarheightDistance = hScroll.Visible ? hScroll.Height : 0;

            StackPanelItem item;
            int widthDistance;

            Rectangle r;
            foreach (Control c in Controls)
            {
                item = c as StackPanelItem;

                if (item != null)
                {
                    // A FitParentSize item gets Width - ControlDistance, so together with its gap
                    // it takes exactly one panel width, which matches what FullWidth counts.
                    widthDistance = item.FitParentSize ? Width - ControlDistance : c.Width;

                    r = new Rectangle(x, y, widthDistance, Height - hScrollBarheightDistance-y-Padding.Bottom);
                    c.Bounds = r;

                    x += (r.Width + ControlDistance);

                    // fullSize counts the same width plus gap that advances x. Padding is added
                    // once, after the loop.
                    fullSize += (r.Width + ControlDistance);
                }
            }
            fullSize += Padding.Left + Padding.Right;
        }

        void PaintVertical()
        {
            // Same scroll offset rule as PaintHorizontal, applied to y.
            int y = vScroll.Visible ? ((scrollPos < 0) ? 0 : -scrollPos) : 0;
            y += Padding.Top; //padding 

            int x = DesignMode ? 20 : 0;
            x += Padding.Left; // padding

            int vScrollBarWidthDistance = vScroll.Visible ? vScroll.Width : 0;

            StackPanelItem item;
            int heightDistance;

            Rectangle r;
            foreach (Control c in Controls)
            {
                item = c as StackPanelItem;

                if (item != null)
                {
                    // A FitParentSize item is Height - ControlDistance high, so the item plus its
                    // gap equals the panel Height counted by FullHeight.
                    heightDistance = item.FitParentSize ? Height - ControlDistance : c.Height;

                    // The width fills the panel up to the vertical bar, starting from x, so the
                    // design-mode offset and the left padding narrow the item.
                    r = new Rectangle(x, y, Width - vScrollBarWidthDistance - x, heightDistance);
                    c.Bounds = r;

                    y += (r.Height + ControlDistance);

                    fullSize += (r.Height + ControlDistance);
                }
            }
            fullSize += Padding.Top + Padding.Bottom;
        }

        public void ScrollItemIntoView(StackPanelItem item)
        {
            if (controlOrientation == Orientation.Horizontal)
            {
                // item.Bounds is already shifted by -scrollPos, so the current value plus the
                // item's left edge is the value that brings that edge to 0. Example: Value 100 and
                // Left 250 give target 350 with direction 1; Left -50 gives target 50 with
                // direction -1. The target is capped at Maximum.
                scrollDir = item.Bounds.Left >= 0 ? 1 : -1;

                newScrollValue = Math.Min(hScroll.Value + item.Bounds.Left, hScroll.Maximum);
            }
            else
            {
                scrollDir = item.Bounds.Top >= 0 ? 1 : -1;

                newScrollValue = Math.Min(vScroll.Value + item.Bounds.Top, vScroll.Maximum);
            }
            // The animation then runs on the timer's ticks, each moving the bar by ScrollSpeed.
            timerScroll.Start();
        }

        void timerScroll_Tick(object sender, EventArgs e)
        {
            if (controlOrientation == Orientation.Horizontal)
            {
                // Steps by ScrollSpeed toward the target. A step that reaches or passes the target
                // snaps to it and stops the timer. Example: Value 100, target 350 and speed 250
                // give 350 >= 350, so the first tick sets 350 and stops.
                int actScrollValue = hScroll.Value + ScrollSpeed * scrollDir;

                if ((scrollDir == 1 && actScrollValue >= newScrollValue) ||
                     (scrollDir == -1 && actScrollValue <= newScrollValue))
                {
                    // finish scrolling
                    hScroll.Value = newScrollValue;
                    timerScroll.Stop();
                    return;
                }

                hScroll.Value = actScrollValue;
            }
            else
            {
                // Vertical case, with the same stepping and snapping applied to vScroll.
                int actScrollValue = vScroll.Value + ScrollSpeed * scrollDir;

                if ((scrollDir == 1 && actScrollValue >= newScrollValue) ||
                     (scrollDir == -1 && actScrollValue <= newScrollValue))
                {
                    // finish scrolling
                    vScroll.Value = newScrollValue;
                    timerScroll.Stop();
                    return;
                }
                
                vScroll.Value = actScrollValue;
            }
        }
        #endregion
    }
}
