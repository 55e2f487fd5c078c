/*
 * Gives the tree-list view an Office 2010 look by overriding the base renderer's paint hooks:
 * selection and hover fills, the focus rectangle, row and column headers, tree and group expansion
 * arrows, group rows and the group box. The constructor fixes the selection and hover colors and
 * creates one scroll-bar renderer. Initialize must then be called with the view: it runs the base
 * first, then overwrites header colors, sort images, the group height and the view's content
 * colors. When UseSelectionBackColor is set, the selection and hover hooks fall back to the base
 * fill with the caller's color.
 */
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.ScrollBar;
using SYSALIN.Controls.Grid.Summary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Render
{
    public class Office2010TreeListRenderer : OfficTreeListRendererBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(TreeListView treeListView)
        {
            // The base initializer runs first, so the colors and images assigned below replace
            // whatever it set.
            base.Initialize(treeListView);

            this.borderPen = new Pen(Color.FromArgb(167, 172, 176));
            this.dividerColor = Color.FromArgb(167, 172, 176);
            this.dividerColor2 = Color.FromArgb(167, 172, 176);

            this.BackColorColumnHeaderFrom = Color.FromArgb(246, 248, 252);
            this.BackColorColumnHeaderTo = Color.FromArgb(239, 242, 247);

            this.SortImageDown = global::SYSALIN.Controls.Grid.Properties.Resources.Xp_Sort_Desc;
            this.SortImageUp = global::SYSALIN.Controls.Grid.Properties.Resources.Xp_Sort_Asc;

            // 48 pixels leaves room for the group caption, drawn 25 pixels down in PaintGroup, and
            // for the arrow that PaintGroupExpansionIndicator moves 10 pixels down.
            this.treeListView.GroupHeight = 48;

            treeListView.BackColorContent = Color.White;
            treeListView.ForeColor = Color.Black;
            treeListView.SelectionForeColor = SystemColors.ControlText;
            
            this.groupboxBackColor = Color.FromArgb(233, 237, 241);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintSelectedElement(Graphics g, TreeListElement element, Rectangle bounds, Color selectionBackColor)
        {
            // With UseSelectionBackColor set, the caller's color goes to the base method.
            // Otherwise selectionBackColor is ignored and the fixed colorSelection fill applies.
            if (this.UseSelectionBackColor)
            {
                base.PaintSelectedElement(g, element, bounds, selectionBackColor);
                return;
            }


            using (SolidBrush brush = new SolidBrush(this.colorSelection))
            {
                g.FillRectangle(brush, bounds);
            }

            // The border depends on the view's ShowSelectionBorder. The null check avoids a
            // dereference when no view has been set by Initialize.
            if (this.treeListView != null && this.treeListView.ShowSelectionBorder)
            {
                using (Pen pen = new Pen(this.colorBorderSelection))
                {
                    g.DrawRectangle(pen, bounds);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintFocusRectangle(Graphics g, Rectangle bounds)
        {
            Rectangle cbounds = GraphicUtil.GetRectangle(bounds, 1, 1, 1, 0);
            ControlPaint.DrawFocusRectangle(g, cbounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintHoveredRow(Graphics g, TreeListRow row, Rectangle bounds, Color hoverBackColor)
        {
            // Hover reuses this class's PaintSelectedElement, which in turn passes hoverBackColor
            // to the base fill.
            if (this.UseSelectionBackColor)
            {
                this.PaintSelectedElement(g, row, bounds, hoverBackColor);
                return;
            }

            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, this.colorHoverFrom, this.colorHoverTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, bounds);
            }

            // Unlike the selection border, the hover border is always drawn, whatever
            // ShowSelectionBorder says.
            using (Pen pen = new Pen(this.colorBorderSelection))
            {
                g.DrawRectangle(pen, bounds);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintRowHeadersBackground(Graphics g, TreeListRow row, Rectangle bounds)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo, LinearGradientMode.Vertical))
            {
                // The fill starts one pixel below the top, so the header's top pixel row is left
                // unpainted.
                Rectangle b = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
                g.FillRectangle(brush, b);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds)
        {
            // The bottom and side lines are skipped only when header selection is shown and this
            // row's header is selected. In every case PaintRowHeaderSelection runs afterwards.
            if (!this.treeListView.ShowHeaderSelection || !row.IsHeaderSelected)
            {
                g.DrawLine(borderPen, bounds.X + 2, bounds.Bottom, bounds.Right - 4, bounds.Bottom);
                // In right-to-left layout the divider moves to the left edge, one pixel outside
                // the bounds.
                int x = !this.rightToLeft ? bounds.Right : bounds.Left - 1;
                g.DrawLine(borderPen, x, bounds.Top, x, bounds.Bottom);
            }


            PaintRowHeaderSelection(g, row, bounds);

            // A filter row also gets the filter icon, offset from the header centre by half the
            // icon's width.
            if (row is TreeListFilterRow)
            {
                int x = Properties.Resources.FilterRow.Width / 2;
                g.DrawImage(Properties.Resources.FilterRow, bounds.X + bounds.Width / 2 - x, bounds.Y + bounds.Height / 2 - x);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintRowColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            base.PaintRowColumnHeaderBackGround(g, bounds);
            Image img = Properties.Resources.XL_RowColHeader_Gray;
            // The corner glyph sits at the bottom right of the base background, with a 4-pixel
            // margin.
            g.DrawImage(img, bounds.Right - img.Width - 4, bounds.Bottom - img.Height - 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintExpansionIndicator(Graphics g, Rectangle expansionBounds, Rectangle columnBounds, bool isExpanded, bool hasChildren)
        {
            int x = expansionBounds.X;
            int y = expansionBounds.Y + 1;
            Image image = isExpanded ? global::SYSALIN.Controls.Grid.Properties.Resources.Expanded_Office2010 : global::SYSALIN.Controls.Grid.Properties.Resources.Collapse_Office2010;
            // The arrow is drawn only when the column reaches past the indicator on its far side:
            // the right in left-to-right layout, the left in right-to-left. A column narrower than
            // that shows no arrow.
            if (!this.rightToLeft)
            {
                if (columnBounds.Right > expansionBounds.Right)
                {
                    g.DrawImageUnscaled(image, x, y);
                }
                return;
            }

            if (columnBounds.Left < expansionBounds.Left)
            {
                g.DrawImageUnscaled(image, x, y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintGroupExpansionIndicator(Graphics g, TreeListGroup group, Rectangle expansionBounds, bool isExpanded)
        {
            int x = expansionBounds.X + 6;
            // Rectangle is a value type, so the offset changes only this copy, and the caller's
            // rectangle is unchanged. Storing it on the group means later reads of ExpansionBounds
            // see the rectangle 10 pixels lower. The 6-pixel horizontal shift applies only to the
            // drawn image.
            expansionBounds.Offset(0, 10);
            group.ExpansionBounds = expansionBounds;
            int y = expansionBounds.Y;
            Image image = isExpanded ? global::SYSALIN.Controls.Grid.Properties.Resources.Expanded_Office2010 : global::SYSALIN.Controls.Grid.Properties.Resources.Collapse_Office2010;
            g.DrawImageUnscaled(image, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintGroup(Graphics g, TreeListGroup group, Rectangle bounds)
        {
            // A null group value paints as an empty caption. The bold font is built from the
            // view's font and disposed at the end of each call.
            string str = group.Value != null ? group.Value.ToString() : "";
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                using (Font fontDefault = new Font(group.TreeListView.Font, FontStyle.Bold))
                {
                    g.DrawString(str, fontDefault, brush, bounds.Left + 3, bounds.Top + 25);
                }

                using (Pen gp = new Pen(Color.FromArgb(181, 185, 190)))
                {
                    gp.DashStyle = DashStyle.Dash;
                    // The dashed separator runs along the bottom pixel row, from 16 pixels left of
                    // the bounds to their right edge.
                    g.DrawLine(gp, bounds.Left - 16, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string groupBoxText, bool groupsAvailable)
        {
            base.PaintGroupBox(g, bounds, font, groupBoxText, groupsAvailable);
            // Adds a bottom border line under the group box painted by the base.
            g.DrawLine(borderPen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        private Color colorBorderSelection;
        private Color colorSelection;
        private Color colorHoverFrom;
        private Color colorHoverTo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Office2010TreeListRenderer()
        {

            this.colorBorderSelection = Color.FromArgb(229, 195, 101);
            this.colorSelection = Color.FromArgb(255, 233, 166);

            this.colorHoverFrom = Color.FromArgb(255, 248, 239);
            this.colorHoverTo = Color.FromArgb(255, 236, 181);

            // One scroll-bar renderer is created per instance, and GetScrollBarRenderer returns
            // that same object on every call.
            scrollBarRenderer = new ScrollBarExRendererOffice2010();
        }

        private ScrollBarExRenderer scrollBarRenderer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScrollBarExRenderer GetScrollBarRenderer()
        {
            return this.scrollBarRenderer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hoverred)
        {
            // RenderingMethods draws the Office2010 sort images when hoverred is true and the grey
            // pair otherwise. The hover gradient runs from the selection fill to the selection
            // border color.
            RenderingMethods.PaintRowDetailsExpansionIndicator(g, row, hoverred, global::SYSALIN.Controls.Grid.Properties.Resources.Office2010_Sort_Down, global::SYSALIN.Controls.Grid.Properties.Resources.Office2010_Sort_Up,
                global::SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Down_Grey, global::SYSALIN.Controls.Grid.Properties.Resources.Vista_Sort_Up_Grey, Color.FromArgb(240, 240, 240),
                Color.FromArgb(188, 188, 188), this.colorSelection, this.colorBorderSelection);
        }
    }
}
