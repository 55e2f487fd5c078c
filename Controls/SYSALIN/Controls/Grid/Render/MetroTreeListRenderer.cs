/*
 * Paints the tree list in a flat Metro style. Initialize sets a border pen and the group height,
 * then ApplyColorScheme reads the view's scheme. Orange, Red and Blue get one light palette and
 * Black gets a dark one, and the scheme pushes content, text and selection colors onto the tree
 * list view. The overrides fill the header, the scroll-bar gap and the filter-row line with plain
 * solid colors, and draw hovered rows the same way as selected ones.
 */
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Properties;
using SYSALIN.Controls.Grid.ScrollBar;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Render
{
    public class MetroTreeListRenderer : OfficTreeListRendererBase
    {
        /// <summary>
        /// Gray used for header captions; PaintColumnHeader builds a new brush from it on every
        /// call, so a change shows at the next paint.
        /// </summary>
        private Color foreColorColumn = Color.FromArgb(140, 140, 140);
        private Color scrollBarGapColor = Color.FromArgb(167, 172, 176);
        private ScrollBarExRendererMetro scrollBarRenderer = new ScrollBarExRendererMetro();

        public Color ForeColorColumn
        {
            get { return foreColorColumn; }
            set { foreColorColumn = value; }
        }

        public Color ScrollBarGapColor
        {
            get { return scrollBarGapColor; }
            set { scrollBarGapColor = value; }
        }

        public override void Initialize(TreeListView treeListView)
        {
            base.Initialize(treeListView);
            // Replaces the border pen with a light gray one; the scheme comes from the view
            // itself, so a scheme chosen before Initialize is applied here.
            borderPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(213, 213, 213));
            ApplyColorScheme(treeListView.MetroColorScheme);
            this.treeListView.GroupHeight = 48;
            this.UseSelectionBackColor = true;
        }

        public void ApplyColorScheme(MetroScheme color)
        {

            // Orange, Red and Blue share one light palette. Black gets a dark one and leaves both
            // divider colors as they were. Any other scheme value changes no colors, only the
            // focus rectangle below.
            switch (color)
            {
                case MetroScheme.Orange:
                case MetroScheme.Red:
                case MetroScheme.Blue:
                    dividerColor = Color.FromArgb(167, 172, 176);
                    dividerColor2 = Color.FromArgb(167, 172, 176);
                    this.BackColorColumnHeaderFrom = Color.FromArgb(216, 216, 216);
                    this.ColorResizeIndicator = ColorResizeIndicator = Color.FromArgb(216, 216, 216);
                    this.ColorMoveIndicator = Color.FromArgb(167, 172, 176);
                    groupboxBackColor = Color.FromArgb(252, 252, 252);
                    scrollBarGapColor = Color.WhiteSmoke;
                    this.treeListView.BackColorContent = System.Drawing.Color.White;
                    this.treeListView.ForeColor = System.Drawing.Color.Black;
                    this.treeListView.SelectionForeColor = System.Drawing.Color.Black;
                    // Selection takes the header background assigned a few lines above, so it must
                    // come after that assignment; selected and hovered rows then match the header
                    // strip.
                    this.treeListView.SelectionBackColor = BackColorColumnHeaderFrom;
                    break;
                case MetroScheme.Black:
                    this.BackColorColumnHeaderFrom = Color.FromArgb(40, 40, 40);
                    scrollBarGapColor = Color.FromArgb(40, 40, 40);
                    groupboxBackColor = Color.Black;
                    ColorResizeIndicator = Color.FromArgb(167, 172, 176);
                    this.ColorMoveIndicator = Color.FromArgb(167, 172, 176);
                    this.treeListView.BackColorContent = System.Drawing.Color.Black;
                    this.treeListView.ForeColor = System.Drawing.Color.White;
                    this.treeListView.SelectionForeColor = System.Drawing.Color.White;
                    // Same ordering as in the light palette: the dark header color is assigned
                    // first, then copied into the selection back color.
                    this.treeListView.SelectionBackColor = BackColorColumnHeaderFrom;
                    break;
            }
            // The focus rectangle is switched off whatever scheme was passed.
            this.treeListView.ShowFocusRectangle = false;
        }

        public override void PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle bounds, bool isDragColumn)
        {
            // A null column paints nothing; otherwise the column draws its own caption with a
            // brush that is disposed right after.
            if (column != null)
                using (SolidBrush fore = new SolidBrush(foreColorColumn))
                column.Paint(g, bounds, fore);
        }

        public override void PaintColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            using (SolidBrush bk = new SolidBrush(this.BackColorColumnHeaderFrom))
                g.FillRectangle(bk, bounds);
        }

        public override void PaintBorder(Graphics g, Rectangle bounds)
        { }

        public override ScrollBarExRenderer GetScrollBarRenderer()
        {
            // The scheme is reapplied on every request, so the single shared scroll-bar renderer
            // follows a scheme changed after Initialize.
            this.scrollBarRenderer.ApplyColorScheme(treeListView.MetroColorScheme);
            return scrollBarRenderer;
        }

        public override void PaintScrollBarGap(Graphics g, Rectangle bounds)
        {
            using (SolidBrush bk = new SolidBrush(scrollBarGapColor))
                g.FillRectangle(bk, bounds);
        }

        public override void PaintHoveredRow(Graphics g, TreeListRow row, Rectangle Bounds, Color hoverBackColor)
        {
            // Hovered rows reuse the selected-element painting with the view's selection back
            // color; the hoverBackColor argument is not used, so hover and selection look the
            // same.
            base.PaintSelectedElement(g, row, Bounds, this.treeListView.SelectionBackColor);
        }


        public override void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hoverred)
        {
            RenderingMethods.PaintRowDetailsExpansionIndicator(g, row, hoverred,
                Resources.Vista_Sort_Down_Grey, Resources.Vista_Sort_Up_Grey, Resources.Vista_Sort_Down_Grey, Resources.Vista_Sort_Up_Grey,
                Color.FromArgb(240, 240, 240), Color.FromArgb(240, 240, 240), Color.FromArgb(211, 211, 211), Color.FromArgb(211, 211, 211));
        }

        public override void PaintFilterRowLine(Graphics g, Rectangle bounds)
        {
            using (SolidBrush bk = new SolidBrush(Color.FromArgb(211, 211, 211)))
                g.FillRectangle(bk, bounds);
        }
    }
}
