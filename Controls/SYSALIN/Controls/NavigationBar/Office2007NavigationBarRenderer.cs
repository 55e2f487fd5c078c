/*
 * Paints a navigation bar's header, expansion button, panel rows, splitter, collapsed strip and
 * footer using fixed blue and orange gradients. Fonts and the header text colour are created once
 * in the constructor and shared by every draw call. Panel rows pick one of four backgrounds from
 * their hovered and selected state through DrawHoverStates. That method and DrawFooter both paint
 * through DrawPanelBackground, which fills a rectangle with two stacked gradients.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SYSALIN.Controls.NavigationBar
{
    public class Office2007NavigationBarRenderer : NavigationBarRendererBase
    {
        protected Font _fontHeader;
        protected Font _fontPanel;
        protected Color _headerTextColor;

        public Office2007NavigationBarRenderer()
        {
            _fontHeader = new Font("Tahoma", 11, FontStyle.Bold, GraphicsUnit.Point);
            _fontPanel = new Font("Tahoma", 8.5f, FontStyle.Bold, GraphicsUnit.Point);
            _headerTextColor = Color.FromArgb(54, 66, 139);
            BorderColor = Color.FromArgb(101, 147, 207);
        }

        public override void DrawHeader(Graphics g, Rectangle r, string text, bool expanded)
        {
            // An empty rectangle is skipped because LinearGradientBrush throws for a zero width or
            // height.
            if (r.Width <= 0 || r.Height <= 0)
                return;

            base.DrawHeader(g, r, text, expanded);
            using (LinearGradientBrush brushBg = new LinearGradientBrush(r,
                Color.FromArgb(224, 237, 255), Color.FromArgb(175, 210, 255), LinearGradientMode.Vertical))
            {
                using (SolidBrush brush = new SolidBrush(_headerTextColor))
                {
                    g.FillRectangle(brushBg, r);
                    if (expanded)
                        g.DrawString(text, _fontHeader, brush, 3, 3);
                }
            }
            using (Pen borderPen = new Pen(BorderColor))
            using (Pen whitePen = new Pen(Color.White))
            {
                // Bottom and right edges use the border colour, top and left use white, and each
                // line is shortened by a pixel where the edges meet.
                g.DrawLine(borderPen, r.X, r.Bottom - 1, r.Right, r.Bottom - 1); //dole
                g.DrawLine(borderPen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1); //jobbra
                g.DrawLine(whitePen, r.Left + 1, r.Top, r.Right - 2, r.Top); //fenn
                g.DrawLine(whitePen, r.Left, r.Top, r.Left, r.Bottom - 2); //bal
            }
        }

        public override void DrawExpansionIndicator(Graphics g, Rectangle headerBounds, bool expanded, Rectangle expansionBounds, bool mousehover)
        {
            base.DrawExpansionIndicator(g, headerBounds, expanded, expansionBounds, mousehover);

            // Chooses one of four images from the hover and expanded flags and stretches it to
            // expansionBounds.
            if (mousehover)
            {
                if (expanded)
                    g.DrawImage(SYSALIN.Controls.Grid.Properties.Resources.NavBar_Collapse_Hover, expansionBounds);
                else
                    g.DrawImage(SYSALIN.Controls.Grid.Properties.Resources.NavBar_Expand_Hover, expansionBounds);
            }
            else
            {
                if (expanded)
                    g.DrawImage(SYSALIN.Controls.Grid.Properties.Resources.NavBar_Collapse, expansionBounds);
                else
                    g.DrawImage(SYSALIN.Controls.Grid.Properties.Resources.NavBar_Expand, expansionBounds);
            }
        }

        public override void DrawPanel(Graphics g, ExNavigationPanel panel, ExNavigationPanel hoveredPanel, ExNavigationPanel selectedPanel, bool expanded)
        {
            // Footer panels show only a 16x16 icon while the bar is expanded; otherwise they fall
            // through to the full-row style.
            if (expanded && panel.InFooter)
            {
                DrawHoverStates(g, panel, hoveredPanel, selectedPanel);
                Image img = panel.FooterImage;
                Rectangle rect = new Rectangle(panel.RectItem.X + 3, panel.RectItem.Y + 6, 16, 16);
                if (img != null)
                    g.DrawImage(img, rect, 0, 0, 16, 16, GraphicsUnit.Pixel);
            }
            else
            {
                DrawHoverStates(g, panel, hoveredPanel, selectedPanel);
                using (Pen borderPen = new Pen(BorderColor))
                    g.DrawLine(borderPen, 1, panel.RectItem.Y, panel.RectItem.Width + 1, panel.RectItem.Y);
                Image img = panel.PanelImage;
                int x = 12;
                if (img != null)
                {
                    // With a 24x24 icon at x = 5, the text moves to x = 35; without one it starts
                    // at x = 12.
                    x = 35; //img sized to 24x24px
                    Rectangle rect = new Rectangle(5, panel.RectItem.Y + 4, 24, 24);
                    g.DrawImage(img, rect, 0, 0, 24, 24, GraphicsUnit.Pixel);
                }
                using (SolidBrush textBrush = new SolidBrush(_headerTextColor))
                    g.DrawString(panel.Text, _fontPanel, textBrush, x, panel.RectItem.Y + 9);
            }
        }

        private void DrawHoverStates(Graphics g, ExNavigationPanel panel, ExNavigationPanel hoveredPanel, ExNavigationPanel selectedPanel)
        {
            // Hovered and selected uses the deepest orange, hovered alone a pale yellow, selected
            // alone a light orange, and any other row the plain blue.
            if (panel == hoveredPanel)
            {
                if (panel == selectedPanel)
                {
                    DrawPanelBackground(g, panel.RectItem,
                    Color.FromArgb(250, 177, 102), Color.FromArgb(253, 171, 106),
                    Color.FromArgb(251, 142, 61), Color.FromArgb(253, 201, 130));
                }
                else
                {
                    DrawPanelBackground(g, panel.RectItem,
                    Color.FromArgb(255, 248, 204), Color.FromArgb(255, 232, 147),
                    Color.FromArgb(255, 216, 76), Color.FromArgb(255, 233, 155));
                }
                return;
            }
            if (panel != hoveredPanel && panel == selectedPanel)
            {
                DrawPanelBackground(g, panel.RectItem,
                Color.FromArgb(252, 214, 167), Color.FromArgb(254, 200, 125),
                Color.FromArgb(254, 185, 93), Color.FromArgb(254, 227, 128));
                return;
            }
            DrawPanelBackground(g, panel.RectItem,
            Color.FromArgb(224, 237, 255), Color.FromArgb(196, 221, 255),
            Color.FromArgb(175, 210, 255), Color.FromArgb(192, 219, 255));
        }

        public override void DrawSplitter(
            Graphics g, 
            Rectangle r,
            bool expanded)
        {
            // A 35-pixel grip is centred horizontally: for r.X = 0 and a width of 200, it starts
            // at (200 - 35) / 2 = 82.
            Rectangle grip = new Rectangle(r.X + (r.Width - 35)/2, r.Y + 1, 35, r.Height);
            //bg
            using (LinearGradientBrush brush = new LinearGradientBrush(r,
                Color.FromArgb(235, 234, 255), Color.FromArgb(182, 214, 255), LinearGradientMode.Vertical))
                g.FillRectangle(brush, r);
            //border
            using (Pen borderPen = new Pen(BorderColor))
                g.DrawLine(borderPen, r.X, r.Y, r.Right, r.Y);
            //grip
            int gx = grip.X;
            int gy = grip.Y;
            // Grip dots are drawn only while expanded: six dots 5 pixels apart, each with a white
            // copy one pixel right and down from the coloured one.
            if (expanded)
                using (Pen whitePen = new Pen(Color.White))
                using (Pen gripPen = new Pen(Color.FromArgb(102, 148, 208)))
                for (int i = 0; i < 6; i++)
                {
                    g.DrawRectangle(whitePen, gx + 1 + i * 5, gy + 2, 1, 1);
                    g.DrawRectangle(gripPen, gx + i * 5, gy + 1, 1, 1);
                }
        }

        public override void DrawCollapsedArea(Graphics g, Rectangle r, ExNavigationPanel selectedPanel, bool mouseHover, bool mouseDown)
        {
            base.DrawCollapsedArea(g, r, selectedPanel, mouseHover, mouseDown);

            // Width and height are reduced by 5 while the origin moves in by 2, because
            // DrawRectangle draws one pixel past the given size; the outline then stays inside r.
            Rectangle bg = new Rectangle(r.X + 2, r.Y + 2, r.Width - 5, r.Height - 5);
            Color border = mouseHover ? Color.FromArgb(255, 189, 105) : Color.FromArgb(101, 147, 201);
            Color textColor = mouseHover ? Color.Black : _headerTextColor;
            if (mouseHover)
            {
                if (mouseDown)
                    textColor = Color.FromArgb(99, 33, 33);
                using (LinearGradientBrush brush = new LinearGradientBrush(bg,
                    Color.FromArgb(255, 244, 203), Color.FromArgb(255, 220, 119), LinearGradientMode.Vertical))
                    g.FillRectangle(brush, bg);
            }
            else using (SolidBrush brush = new SolidBrush(Color.FromArgb(244, 244, 255))) g.FillRectangle(brush, bg);

            using (Pen p = new Pen(border)) g.DrawRectangle(p, bg);

            using (SolidBrush brush = new SolidBrush(textColor))
            using (Font font = new Font(selectedPanel.Font.FontFamily, 13, FontStyle.Bold))
            using (StringFormat sf = new StringFormat())
            {
                sf.FormatFlags |= StringFormatFlags.DirectionVertical;
                SizeF sizeFont = g.MeasureString(selectedPanel.Text, font, r.Height, sf);

                float left = sizeFont.Width;
                // r.Height / 2 is integer division; with a height of 300 and a measured text
                // height of 100, top is 150 + 50 + 24 = 224.
                float top = (r.Height) / 2 + sizeFont.Height/2 + 24;
                g.TranslateTransform(left, top);
                // After the 180-degree turn the vertical text runs upward from the translated
                // point.
                g.RotateTransform(180);
                if ((r.Height - 24) > sizeFont.Height) // make sure its not draw under expanded_button
                {
                    g.DrawString(selectedPanel.Text, font, brush, -7, 0, sf);
                }
               
                // ResetTransform restores the identity transform, which also discards any
                // transform the Graphics had before this call.
                g.ResetTransform();
            }
        }

        public override void DrawFooter(Graphics g, Rectangle bounds)
        {
                // Uses the same blue gradient as an unselected, unhovered panel row, with a border
                // line across the top.
                DrawPanelBackground(g, bounds,
                Color.FromArgb(224, 237, 255), Color.FromArgb(196, 221, 255),
                Color.FromArgb(175, 210, 255), Color.FromArgb(192, 219, 255));
                using (Pen borderPen = new Pen(BorderColor))
                    g.DrawLine(borderPen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
        }

        private void DrawPanelBackground(Graphics g, Rectangle bounds,
            Color col1, Color col2, Color col3, Color col4)
        {
            Rectangle drawRect = new Rectangle();
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, col1, col2, LinearGradientMode.Vertical))
            {
                drawRect.X = bounds.X;
                drawRect.Width = bounds.Width;
                // The top band takes 40 percent of the height and the lower band starts directly
                // beneath it: a height of 33 gives bands of 13 and 20.
                drawRect.Height = (int)Math.Round(bounds.Height * 0.4);
                drawRect.Y = bounds.Y;
                g.FillRectangle(brush, drawRect);
            }

            // Both brushes span the whole bounds, so each band shows its own slice of a
            // full-height gradient.
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, col3, col4, LinearGradientMode.Vertical))
            {
                Rectangle drawRect2 = new Rectangle();
                drawRect2.X = drawRect.X;
                drawRect2.Width = drawRect.Width;
                drawRect2.Y = drawRect.Y + drawRect.Height;
                drawRect2.Height = (int)Math.Round(bounds.Height * 0.6);
                g.FillRectangle(brush, drawRect2);
            }
        }
    }
}
