/*
 * Base renderer for a collapsible navigation bar. It keeps the list of controls it has drawn, two
 * shared colours, and a helper that draws a header image, while every Draw method is an empty
 * virtual that a derived renderer overrides to paint its part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using System.Drawing.Design;
using System.Security.Permissions;

namespace SYSALIN.Controls.NavigationBar
{
    public class NavigationBarRendererBase
    {



        private List<Control> _renderedControls;
        internal List<Control> RenderedControls
        {
            get { return _renderedControls; }
            set { _renderedControls = value; }
        }
        /// <summary>
        /// Adds the control only if it is not already listed, so the list holds no duplicates.
        /// </summary>
        internal void AddRenderedControl(Control control)
        {
            if (!_renderedControls.Contains(control))
            {
                _renderedControls.Add(control);
            }
        }

        public NavigationBarRendererBase()
        : base()
        {
            _renderedControls = new List<Control>();

            // The defaults are a white panel background and a dark blue border.
            this._panelBackColor = Color.White;
            this._borderColor = Color.DarkBlue;
        }

        protected Color _panelBackColor;
        public Color PanelBackColor
        {
            get { return _panelBackColor; }
            set { _panelBackColor = value; }
        }

        protected Color _borderColor;
        public Color BorderColor
        {
            get { return _borderColor; }
            set  { _borderColor = value; }
        }

        /// <summary>
        /// Centers the image vertically in r, uses the same gap as its left offset, then narrows r
        /// past the image through ref so the caller can draw into the rest. With r = (0, 10, 200,
        /// 30) and a 16x16 image, Y = 10 + 15 - 8 = 17, X = 17 - 10 = 7 and Right = 23, so r
        /// becomes (23, 10, 177, 30).
        /// </summary>
        protected virtual void DrawHeaderImage(ref Rectangle r, Graphics g, Image headerImage)
        { 
            Rectangle imageRect = r;
            imageRect.Y = r.Top + r.Height/2 - headerImage.Height/2;
            imageRect.X = r.X + imageRect.Y - r.Y;
            imageRect.Size = new System.Drawing.Size(headerImage.Width, headerImage.Height);
            g.DrawImage(headerImage, imageRect);
            
            r.Width -= imageRect.Right - r.X;
            r.X = imageRect.Right;

        }

        public virtual void DrawHeader(Graphics g, Rectangle r, string text, bool expanded)
        {

        }

        public virtual void DrawPanelHeader(Graphics g, Rectangle r, string text, Image image, bool expanded, bool mouseover)
        {

        }

        public virtual void DrawSplitter(Graphics g, Rectangle r, bool epxanded)
        {

        }

        public virtual void DrawPanel(Graphics g, ExNavigationPanel panel, ExNavigationPanel hoveredPanel, ExNavigationPanel selectedPanel, bool expanded)
        {

        }

        public virtual void DrawFooter(Graphics g, Rectangle r)
        {

        }

        public virtual void DrawCollapsedArea(Graphics g, Rectangle r, ExNavigationPanel selectedPanel,
                                            bool mouseHover, bool mouseDown)
        {

        }

        public virtual void DrawExpansionIndicator(Graphics g, Rectangle headerBounds, bool expanded, Rectangle expansionBounds, bool mousehover)
        {

        }
    }
}
