/*
 * Restyles the grid by overriding the base renderer's paint hooks for selection, hover, row
 * headers, the row-column header corner, the filter row line and the row details indicator. The
 * constructor fixes the selection and hover colors. Initialize runs the base first, then replaces
 * the border pen, divider and header colors, sort images, group height, group box color and the
 * view's content colors. Selection and hover share PaintElementShaded, a gradient-filled path with
 * a border, unless UseSelectionBackColor is set. In that case both use the base's flat fill with
 * the caller's color.
 */
using System.Drawing;
namespace SYSALIN.Controls.Grid.Render
{
	public class Office2007TreeListRenderer : OfficTreeListRendererBase
	{
		// Fields
		private Color colorBorderSelection;
		/// <summary>
		/// Top and bottom colors of the selection gradient; the hover pair below plays the same
		/// role for hovered rows.
		/// </summary>
		private Color colorSelectionFrom;
		private Color colorSelectionTo;
		private Color colorBorderHover;
		private Color colorHoverFrom;
		private Color colorHoverTo;

		// Methods
		public Office2007TreeListRenderer()
		{
			this.colorBorderSelection = Color.FromArgb(150, 0xd9, 0xf9);
			this.colorSelectionFrom = Color.FromArgb(0xf1, 0xf8, 0xfd);
			this.colorSelectionTo = Color.FromArgb(0xd5, 0xef, 0xfc);
			this.colorBorderHover = Color.FromArgb(0xd8, 240, 250);
			this.colorHoverFrom = Color.FromArgb(0xf5, 250, 0xff);
			this.colorHoverTo = Color.FromArgb(0xeb, 0xf5, 0xfd);
		}

		public override void Initialize(TreeListView treeListView)
		{
			// The base runs first, so every value assigned below replaces what it set.
			base.Initialize(treeListView);
			base.borderPen = new Pen(Color.FromArgb(0xd5, 0xd5, 0xd5));
			base.dividerColor = Color.FromArgb(0x9a, 0xc6, 0xff);
			base.dividerColor2 = Color.FromArgb(0x9a, 0xc6, 0xff);
			base.BackColorColumnHeaderFrom = Color.White;
			base.BackColorColumnHeaderTo = Color.FromArgb(200, 0xe1, 0xff);
			base.SortImageDown = Controls.Grid.Properties.Resources.Outlook2007_Sort_Down;
			base.SortImageUp = Controls.Grid.Properties.Resources.Outlook2007_Sort_Up;
			// Sets the group row height to 23 pixels.
			this.treeListView.GroupHeight = 0x17;
			treeListView.BackColorContent = Color.White;
			treeListView.ForeColor = Color.Black;
			treeListView.SelectionForeColor = SystemColors.ControlText;
			base.groupboxBackColor = Color.LightGray;
		}

		public override void PaintFilterRowLine(Graphics g, Rectangle bounds)
		{
			using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color.FromArgb(0xE3, 0xF7, 0xFF), Color.FromArgb(0xBE, 210, 0xFF), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, bounds);
			}
		}

		public override void PaintHoveredRow(Graphics g, Data.TreeListRow row, Rectangle bounds, Color hoverBackColor)
		{
			if (UseSelectionBackColor)
			{
				// Goes through this class's PaintSelectedElement, which passes hoverBackColor to
				// the base flat fill.
				this.PaintSelectedElement(g, row, bounds, hoverBackColor);
			}
			else
			{
				this.PaintElementShaded(g, bounds, this.colorBorderHover, this.colorHoverFrom, this.colorHoverTo);
			}
		}

		public override void PaintRowColumnHeaderBackGround(Graphics g, Rectangle bounds)
		{
			// The fill and lines are skipped when the right edge is at or left of x = 0. The
			// corner image below is drawn in either case.
			if (bounds.Right > 0)
			{
				using (Brush brush = new SolidBrush(Color.FromArgb(0xA9, 0xC4, 0xE9)))
				{
					g.FillRectangle(brush, bounds);
				}
				using (Pen pen = new Pen(base.dividerColor2))
				{
					// In right-to-left layout the divider is drawn one pixel outside the left
					// edge; otherwise it is drawn on bounds.Right.
					int x = base.rightToLeft ? (bounds.Left - 1) : (bounds.Right - 0);
					g.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
					g.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
				}
			}
			Image image = Controls.Grid.Properties.Resources.XL_RowColHeader_Blue;
			g.DrawImage(image, bounds.Right - image.Width - 4, bounds.Bottom - image.Height - 4);
		}

		public override void PaintRowDetailsExpansionIndicator(Graphics g, Data.TreeListRow row, bool hoverred)
		{
			RenderingMethods.PaintRowDetailsExpansionIndicator(g, row, hoverred, Controls.Grid.Properties.Resources.Vista_Sort_Down, Controls.Grid.Properties.Resources.Vista_Sort_Up, Controls.Grid.Properties.Resources.Vista_Sort_Down_Grey, Controls.Grid.Properties.Resources.Vista_Sort_Up_Grey, Color.FromArgb(240, 240, 240), Color.FromArgb(0xbc, 0xbc, 0xbc), Color.FromArgb(0xe3, 0xf7, 0xff), Color.FromArgb(190, 210, 0xff));
		}

		public override void PaintRowHeader(Graphics g, Data.TreeListRow row, Rectangle bounds)
		{
			// The bottom and side lines are skipped only when header selection is shown and this
			// row is selected. PaintRowHeaderSelection then runs in every case.
			if (!this.treeListView.ShowHeaderSelection || !row.IsHeaderSelected)
			{
				using (Pen pen = new Pen(base.dividerColor2))
				{
					g.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
					int x = base.rightToLeft ? (bounds.Left - 1) : (bounds.Right - 0);
					g.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
				}
			}
			base.PaintRowHeaderSelection(g, row, bounds);
			if (row is Data.TreeListFilterRow)
			{
				int halfWidth = Controls.Grid.Properties.Resources.FilterRow.Width / 2;
				g.DrawImage(Controls.Grid.Properties.Resources.FilterRow, (bounds.X + (bounds.Width / 2)) - halfWidth, (bounds.Y + (bounds.Height / 2)) - halfWidth);
			}
		}

		public override void PaintRowHeadersBackground(Graphics g, Data.TreeListRow row, Rectangle bounds)
		{
			using (Brush brush = new SolidBrush(Color.FromArgb(0xe4, 0xed, 0xf8)))
			{
				// The fill starts one pixel below the top, so the top pixel row is left unpainted.
				Rectangle rect = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
				g.FillRectangle(brush, rect);
			}
		}

		public override void PaintSelectedElement(Graphics g, Data.TreeListElement element, Rectangle bounds, Color selectionBackColor)
		{
			if (UseSelectionBackColor)
			{
				base.PaintSelectedElement(g, element, bounds, selectionBackColor);
			}
			else
			{
				this.PaintElementShaded(g, bounds, this.colorBorderSelection, this.colorSelectionFrom, this.colorSelectionTo);
			}
		}

		private void PaintElementShaded(Graphics g, Rectangle bounds, Color colorBorder, Color colorFrom, Color colorTo)
		{
			// The path is built from an adjusted rectangle, while the gradient below spans the
			// full bounds. The fill colors therefore follow the row's height, not the path's.
			Rectangle rect = Util.GraphicUtil.GetRectangle(bounds, 1, 0, 2);
			System.Drawing.Drawing2D.GraphicsPath path = Util.GraphicUtil.RoundRect(rect, 2f);
			using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, colorFrom, colorTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				g.FillPath(brush, path);
			}
			using (Pen pen = new Pen(colorBorder))
			{
				g.DrawPath(pen, path);
			}
			// The path is not in a using block, so it is disposed here after both the fill and the
			// outline have used it.
			path.Dispose();
		}
	}
}
