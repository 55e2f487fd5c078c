/*
 * Paints every part of a tree-list grid in a beige theme with orange hover accents: column and row
 * headers, sort and filter glyphs, expansion indicators, group rows, the group box, resize and
 * move indicators, and the summary and filter rows. The constructor builds the pens, brush and
 * images that the paint methods reuse. Initialize must run before PaintBusyWaitIndicator and
 * PaintSummaryRowColumn, which read the stored TreeListView. Initialize also sets rightToLeft,
 * which many methods check to mirror their geometry. Several methods pass theme colours to
 * RenderingMethods instead of drawing themselves.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Properties;
using SYSALIN.Controls.Grid.Summary;
using SYSALIN.Controls.Grid.ScrollBar;

namespace SYSALIN.Controls.Grid.Render
{
	public class XPTreeListRenderer : ITreeListRenderer
	{
		/// <summary>
		/// Pens and brush are created once in the constructor and shared by the column-header and
		/// row-header methods; the three border pens go from darker to lighter to give an edge
		/// shading.
		/// </summary>
		Pen whitePen;
		Pen borderPen;
		Pen borderPen2;
		Pen borderPen3;
		Pen backgroundPen;
		SolidBrush backgroundBrush;
		Pen lightOrangePen;
		Pen darkOrangePen;
		/// <summary>
		/// Corner images drawn at the bottom ends of a hovered column header, each 8 pixels in from
		/// its side.
		/// </summary>
		readonly Image imgLeftOver;
		readonly Image imgRightOver;

		/// <summary>
		/// Navy colour for the 2-pixel line that PaintColumnMoveInidcator draws.
		/// </summary>
		Color colorColumnMoveIndicator = Color.FromArgb(0, 0, 128);

		Color backColorGroupBox = Color.DarkGray;

		public Color BackColorGroupBox
		{
			get { return backColorGroupBox; }
			set { backColorGroupBox = value; }
		}
		/// <summary>
		/// Copied from the view's RightToLeft only in Initialize; until then it is false and
		/// everything is drawn left-to-right.
		/// </summary>
		bool rightToLeft = false;


		/// <summary>
		/// Set by Initialize; the busy-wait and summary-column methods dereference it, so they need
		/// Initialize to have run.
		/// </summary>
		TreeListView treeListView;
		Color colorResizeIndicator = Color.Black;

		/// <summary>
		/// Icons are converted to bitmaps once; filterImage is shown while the column's filter is
		/// not applied, filterImageApplied once it is.
		/// </summary>
		Image filterImage;
		Image filterImageApplied;
		/// <summary>
		/// The single scroll bar renderer that GetScrollBarRenderer returns on every call.
		/// </summary>
		ScrollBarExRenderer scrollBarRenderer;

		public XPTreeListRenderer()
		{
			whitePen = new Pen(Color.White);
			borderPen = new Pen(Color.FromArgb(203, 199, 183));
			borderPen2 = new Pen(Color.FromArgb(214, 210, 195));
			borderPen3 = new Pen(Color.FromArgb(221, 221, 205));
			backgroundPen = new Pen(Color.FromArgb(235, 234, 219));
			backgroundBrush = new SolidBrush(Color.FromArgb(235, 234, 219));
			lightOrangePen = new Pen(Color.FromArgb(246, 196, 86));
			darkOrangePen = new Pen(Color.FromArgb(249, 177, 25));

			imgLeftOver = Resources.XPColumnLeftBottom;
			imgRightOver = Resources.XPColumnRightBottom;

			filterImage = Resources.ColumnFilter_XP.ToBitmap();
			filterImageApplied = Resources.ColumnFilter_Applied_XP.ToBitmap();
			scrollBarRenderer = new ScrollBarExRenderer();
		}

		/// <summary>
		/// Fills the strip, draws a white highlight on its top row, then three border lines on rows
		/// Bottom, Bottom-1 and Bottom-2 that get lighter going upward.
		/// </summary>
		public virtual void PaintColumnHeaderBackGround(
			Graphics g,System.Drawing.Rectangle bounds)
		{
			g.FillRectangle(backgroundBrush, bounds);
			g.DrawLine(whitePen, bounds.X, bounds.Y, bounds.Width + bounds.X, bounds.Y);
			g.DrawLine(borderPen, bounds.X, bounds.Bottom, bounds.Width + bounds.X, bounds.Bottom);
			g.DrawLine(borderPen2, bounds.X, bounds.Bottom - 1, bounds.Width + bounds.X, bounds.Bottom - 1);
			g.DrawLine(borderPen3, bounds.X, bounds.Bottom - 2, bounds.Width + bounds.X, bounds.Bottom - 2);
		}

		public virtual void PaintColumnSortIndicator(
			Graphics g, 
			TreeListColumn column,
			Rectangle bounds)
		{
			// Nothing is drawn for unsorted columns or for headers narrower than 25 pixels, where
			// the glyph would crowd the caption.
			if (column.SortDirection == SortOrder.None || bounds.Width < 25)
				return;

			int yOffSet = 8;
			int xOffSet = 15;
			int positionX = 0;
			// A column with a filter pushes the glyph 16 more pixels inward, clear of the filter
			// icon drawn at Right-20. Example: Right=200 with a filter gives positionX = 200-15-16
			// = 169; in RTL with Left=0 it gives 0+15+16 = 31.
			int extraOffset = (column.HasColumnFilter) ? 16 : 0;
			if (!rightToLeft)
			{
				positionX = bounds.Right - xOffSet;
				positionX -= extraOffset;
			}
			else
			{
				positionX = bounds.Left + xOffSet;
				positionX += extraOffset;
			}

			Image img = (column.SortDirection == SortOrder.Ascending) ? Resources.Xp_Sort_Asc : Resources.Xp_Sort_Desc;
			g.DrawImageUnscaled(img, positionX, bounds.Top + yOffSet);
		}

		public virtual void PaintColumnHeader(
			Graphics g,
			TreeListColumn column,
			Rectangle bounds,
			bool isDragColumn)
		{
			// The column's rightmost pixel, where the separator goes when not in RTL.
			int positionX = bounds.X + bounds.Width - 1;

			if (column != null)
			{
				if (column.IsHovered)
				{
					// The white hover fill stops one pixel above the bottom, so the orange
					// underline below lands on the header's last rows.
					Rectangle rect = new Rectangle();
					rect.X = bounds.X;
					rect.Width = bounds.Width;
					rect.Height = bounds.Height - 1;
					rect.Y = bounds.Y;

					g.FillRectangle(Brushes.White, rect);

					// The corners and underline are drawn only for columns wider than 10 pixels.
					// The underline is three lines, dark, light and dark, on Bottom, Bottom-1 and
					// Bottom-2, running from X+6 to Right-9 between the corner images.
					if (column.Width > 10)
					{
						g.DrawImage(imgLeftOver, rect.X, rect.Bottom - 1);
						g.DrawImage(imgRightOver, rect.X + rect.Width - 8, rect.Bottom - 1);

						g.DrawLine(
							darkOrangePen,
							bounds.X + 6,
							bounds.Bottom,
							bounds.Width + bounds.X - 9,
							bounds.Bottom);

						g.DrawLine(
							lightOrangePen,
							bounds.X + 6,
							bounds.Bottom - 1,
							bounds.Width + bounds.X - 9,
							bounds.Bottom - 1);

						g.DrawLine(
							darkOrangePen,
							bounds.X + 6,
							bounds.Bottom - 2,
							bounds.Width + bounds.X - 9,
							bounds.Bottom - 2);
					}
				}
				else
				{
					// A grouped column fills its own column.Bounds rather than bounds and gets no
					// separator.
					if (column.Grouped)
					{
						g.FillRectangle(backgroundBrush, column.Bounds);
					}
					else
					{
						// The separator is a border-coloured line with a white line one pixel
						// right of it, inset 4 pixels from the top and 6 from the bottom; in RTL
						// it moves to Left+2.
						int positionX2 = (rightToLeft) ? bounds.Left + 2 : positionX;
						g.DrawLine(borderPen, positionX2 - 1, bounds.Y + 4, positionX2 - 1, bounds.Bottom - 6);
						g.DrawLine(whitePen, positionX2, bounds.Y + 4, positionX2, bounds.Bottom - 6);
					}
				}

				// The caption is painted last, over the background, in the control text colour.
				column.Paint(g, bounds, SystemBrushes.ControlText);
			}
			else
			{
				// This is the header after the last
				// visible column, and looks a little 
				// different...
				//
				PaintColumnHeaderBackGround(g, bounds);
				// The area past the last column uses the same separator as a normal header, on top
				// of the plain strip background.
				int positionX2 = (rightToLeft) ? bounds.Left + 2 : positionX;
				g.DrawLine(borderPen, positionX2 - 1, bounds.Y + 4, positionX2 - 1, bounds.Bottom - 6);
				g.DrawLine(whitePen, positionX2, bounds.Y + 4, positionX2, bounds.Bottom - 6);
			}
		}

		public virtual void PaintBorder(
			Graphics g, 
			Rectangle bounds)
		{
			g.DrawRectangle(borderPen, bounds);
		}

		public virtual void PaintRowColumnHeaderBackGround(
			Graphics g, 
			Rectangle rectangle)
		{
			PaintColumnHeaderBackGround(g, rectangle);
		}

		/// <summary>
		/// The corner cell has no column, so null selects the after-last-column look.
		/// </summary>
		public virtual void PaintRowColumnHeader(
			Graphics g, 
			Rectangle rectangle)
		{
			PaintColumnHeader(g, null, rectangle, false);
		}

		public virtual void PaintRowHeadersBackground(
			Graphics g, 
			TreeListRow row, 
			Rectangle bounds)
		{
			// In LTR the fill stops 2 pixels short of the right edge, where the three border lines
			// go. In RTL it spans the full width and the lines are drawn over the left edge. The
			// lines start at Y-1 so they join the cell above.
			int positionX = rightToLeft ? 0 : 2;
			Rectangle rect = Rectangle.FromLTRB(
				bounds.Left,
				bounds.Top + 1,
				bounds.Right - positionX,
				bounds.Bottom);

			g.FillRectangle(backgroundBrush, rect);

			if (!rightToLeft)
			{
				g.DrawLine(borderPen, bounds.Right, bounds.Y - 1, bounds.Right, bounds.Height + bounds.Y);
				g.DrawLine(borderPen2, bounds.Right - 1, bounds.Y - 1, bounds.Right - 1, bounds.Height + bounds.Y);
				g.DrawLine(borderPen3, bounds.Right - 2, bounds.Y - 1, bounds.Right - 2, bounds.Height + bounds.Y);
			}
			else
			{
				g.DrawLine(borderPen, bounds.Left, bounds.Y - 1, bounds.Left, bounds.Height + bounds.Y);
				g.DrawLine(borderPen2, bounds.Left + 1, bounds.Y - 1, bounds.Left + 1, bounds.Height + bounds.Y);
				g.DrawLine(borderPen3, bounds.Left + 2, bounds.Y - 1, bounds.Left + 2, bounds.Height + bounds.Y);
			}
		}

		public virtual void PaintRowHeader(
			Graphics g, 
			TreeListRow row, 
			Rectangle bounds)
		{
			// The bottom divider is a background-coloured line, then a border line inset 4 pixels
			// on the left and 6 on the right, so only a short dividing stroke shows.
			g.DrawLine(backgroundPen, bounds.X, bounds.Bottom, bounds.Right - 2, bounds.Bottom);
			g.DrawLine(borderPen, bounds.X + 4, bounds.Bottom, bounds.Right - 6, bounds.Bottom);

			// Hover fills white one pixel short of the right and bottom edges. It then draws dark,
			// light and dark orange vertical lines on the three outer columns of the right edge,
			// or of the left edge in RTL.
			if (row.IsHeaderHovered)
			{
				Rectangle rect;
				rect = new Rectangle();
				rect.X = bounds.X;
				rect.Width = bounds.Width - 1;
				rect.Height = bounds.Height - 1;
				rect.Y = bounds.Y;

				g.FillRectangle(Brushes.White, rect);

				if (!rightToLeft)
				{
					g.DrawLine(darkOrangePen, bounds.Right - 2, bounds.Top, bounds.Right - 2, bounds.Bottom - 1);
					g.DrawLine(lightOrangePen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom);
					g.DrawLine(darkOrangePen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom - 1);
				}
				else
				{
					g.DrawLine(darkOrangePen, bounds.Left + 2, bounds.Top, bounds.Left + 2, bounds.Bottom - 1);
					g.DrawLine(lightOrangePen, bounds.Left + 1, bounds.Top, bounds.Left + 1, bounds.Bottom);
					g.DrawLine(darkOrangePen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
				}
			}

			// Filter rows get the filter icon centred in the header, and half the icon's width
			// serves as the vertical offset too. Example: bounds 40x20 at the origin with a
			// 16-wide icon draws at (12, 2).
			if (row is TreeListFilterRow)
			{
				int halfWidth = Resources.FilterRow.Width / 2;
				g.DrawImage(Resources.FilterRow,
					bounds.X + bounds.Width / 2 - halfWidth,
					bounds.Y + bounds.Height / 2 - halfWidth
					);
			}
		}

		public virtual void PaintColumnResizeIndicator(
			Graphics g,
			int positionX,
			int positionTop,
			int positionBottom)
		{
			// The pen is made on each call from ColorResizeIndicator, so a changed colour shows on
			// the next paint; the line is one pixel short of each end.
			using (Pen pen = new Pen(this.ColorResizeIndicator, 1))
			{
				g.DrawLine(pen, positionX, positionTop + 1, positionX, positionBottom - 1);
			}
		}

		public virtual void PaintFocusRectangle(
			Graphics g,
			Rectangle bounds)
		{
			Rectangle rect = bounds;
			// Shrunk by one pixel on each side so the focus rectangle sits inside the cell.
			rect.Inflate(-1, -1);
			ControlPaint.DrawFocusRectangle(g, rect);
		}

		/// <summary>
		/// Sets the view's colours and a group height of 23, and records its RightToLeft.
		/// rightToLeft is written only here, so it reflects the view's setting at the time of this
		/// call.
		/// </summary>
		public virtual void Initialize(
			TreeListView treeListView)
		{
			this.treeListView = treeListView;
			treeListView.SelectionForeColor = SystemColors.HighlightText;
			treeListView.BackColorContent = Color.White;
			treeListView.ForeColor = Color.Black;
			treeListView.SelectionBackColor = SystemColors.Highlight;
			rightToLeft = (treeListView.RightToLeft == RightToLeft.Yes);
			treeListView.GroupHeight = 23;
		}

		public virtual void PaintSelectedElement(Graphics g, 
			TreeListElement element,
			Rectangle bounds,
			Color selectionBackColor)
		{
			// The brush comes from the colour passed in, which lets PaintHoveredRow reuse this
			// method with a hover colour.
			using (SolidBrush brush = new SolidBrush(selectionBackColor))
			{
				g.FillRectangle(brush, bounds);
			}
		}

		public virtual void PaintColumnMoveInidcator(Graphics g,
			bool insertBefore,
			TreeListColumn columnMovingTo)
		{
			int positionX;
			// After the target, the line sits on its rightmost pixel; before it, the line sits one
			// pixel left of its left edge. Example: Left=100 and Right=180 give 99 when inserting
			// before and 179 otherwise.
			if (!insertBefore)
				positionX = columnMovingTo.Bounds.Right - 1;
			else
				positionX = columnMovingTo.Bounds.Left - 1;

			using (Pen pen = new Pen(colorColumnMoveIndicator, 2))
			{
				g.DrawLine(pen,
					positionX,
					columnMovingTo.Bounds.Top,
					positionX,
					columnMovingTo.Bounds.Bottom);
			}
		}

		public virtual void PaintExpansionIndicator(
			Graphics g, 
			Rectangle expansionBounds,
			Rectangle columnBounds,
			bool isExpanded,
			bool hasChildren)
		{
			// draws [+]
			int positionX = expansionBounds.X;
			int positionY = expansionBounds.Y + 1;

			Image image = (isExpanded) ? 
				Resources.Expanded: 
				Resources.Collapsed;

			// The glyph is drawn only when the column reaches past the indicator's far edge, so a
			// column too narrow for the whole glyph shows none. Example in LTR: column Right=30
			// and expansion Right=30 draws nothing.
			if (!rightToLeft)
			{
				// non-RTL
				if (columnBounds.Right > expansionBounds.Right)
				{
					g.DrawImageUnscaled(
						image,
						positionX,
						positionY);
				}
			}
			else
			{
				// RTL
				if (columnBounds.Left < expansionBounds.Left)
				{
					g.DrawImageUnscaled(
						image,
						positionX,
						positionY);
				}
			}
		}

		public virtual void PaintMovingColumn(Graphics g,
			TreeListColumn column,
			Rectangle bounds)
		{
			// Darken
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, Color.Gray)))
			{
				g.FillRectangle(brush, bounds);
			}

			using (SolidBrush brush = new SolidBrush(Color.FromArgb(90, Color.Black)))
			{
				column.Paint(g, bounds, brush);
			}
		}

		public Color ColorResizeIndicator
		{
			get { return colorResizeIndicator; }
			set { colorResizeIndicator = value; }
		}

		public virtual void PaintRowResizeIndicator(
			Graphics g, 
			int y, 
			int leftBounds, 
			int rightBounds)
		{
			using (Pen pen = new Pen(this.ColorResizeIndicator, 1))
			{
				g.DrawLine(pen, leftBounds, y, rightBounds, y);
			}
		}
		#region Groups

		public virtual void PaintGroupExpansionIndicator(Graphics g, 
			TreeListGroup group, 
			Rectangle expansionBounds,
			bool isExpanded)
		{
			// draws [+]
			int positionX = expansionBounds.X + 6;
			int positionY = expansionBounds.Y + 1;
			Image image = (isExpanded) ?
				Resources.Expanded:
				Resources.Collapsed;

			g.DrawImageUnscaled(
				image, 
				positionX, 
				positionY);
		}

		public virtual void PaintGroup(Graphics g, 
			TreeListGroup group, 
			Rectangle bounds)
		{
			using (SolidBrush brush = new SolidBrush(Color.WhiteSmoke))
			{
				g.FillRectangle(brush, bounds);

				// A null group value paints as an empty string.
				string groupValue = (group.Value != null) ? group.Value.ToString() : "";

				// LTR uses GDI+ DrawString at a fixed 4,4 offset. RTL uses TextRenderer,
				// right-aligned, vertically centred and ellipsized within bounds, so the two
				// directions can differ slightly in placement.
				if (!rightToLeft)
				{
					g.DrawString(groupValue,
						group.TreeListView.Font,
						SystemBrushes.ControlText,
						bounds.Left + 4,
						bounds.Top + 4);
				}
				else
				{
					TextFormatFlags format = TextFormatFlags.Right;

					format |= (TextFormatFlags.EndEllipsis
						| TextFormatFlags.RightToLeft
						| TextFormatFlags.PreserveGraphicsClipping
						| TextFormatFlags.PreserveGraphicsTranslateTransform
						| TextFormatFlags.NoPadding);

					format |= TextFormatFlags.VerticalCenter;

					TextRenderer.DrawText(g, groupValue,
						group.TreeListView.Font,
						bounds,
						SystemColors.ControlText,
						format);
				}

				// separator
				g.DrawLine(Pens.DarkGray,
					bounds.Left,
					bounds.Bottom - 1,
					bounds.Right,
					bounds.Bottom - 1);
			}
		}

		public virtual void PaintGroupBox(Graphics g,
			Rectangle bounds,
			Font font,
			string groupBoxText,
			bool groupsAvailable)
		{
			using (SolidBrush backBrush = new SolidBrush(backColorGroupBox))
			{
				g.FillRectangle(backBrush, bounds);
			}

			// The text area is inset 4 pixels on each side.
			RectangleF textRect = RectangleF.FromLTRB(
				bounds.Left + 4,
				bounds.Top,
				bounds.Right - 4,
				bounds.Bottom);

			// The prompt text is drawn only when groupsAvailable is false; otherwise this method
			// paints just the background.
			if (!groupsAvailable)
			{

				// Draw in the middle of the groupbox
				using (StringFormat sf = new StringFormat())
				using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(22, 22, 22)))
				{
					sf.LineAlignment = StringAlignment.Center;
					if (rightToLeft)
						sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

					g.DrawString(groupBoxText,
						font,
						textBrush,
						textRect,
						sf);
				}
			}
		}

		#endregion
		/// <summary>
		/// Reads size, image, text and font from the stored view, so Initialize must have run
		/// first.
		/// </summary>
		public void PaintBusyWaitIndicator(Graphics g)
		{
			RenderingMethods.PaintBusyWaitDefault(
				g,
				treeListView.ClientRectangle,
				treeListView.BusyWaitImage,
				treeListView.BusyWaitText,
				treeListView.Font,
				Color.White,
				Color.FromArgb(200, 200, 200),
				Color.White,
				Color.FromArgb(222, 222, 222),
				160);
		}

		public void PaintColumnFilterIndicator(Graphics g,
			TreeListColumn column,
			Rectangle bounds)
		{
			// Uses the same 25-pixel cut-off as the sort glyph. The icon goes at Right-20, Top+4,
			// which is why the sort glyph moves 16 pixels inward when a filter exists.
			if (bounds.Width < 25)
				return;

			// column.Filter is dereferenced with no check, so this must only be called for columns
			// whose Filter is set.
			Image image = (column.Filter.IsApplied) ?
				filterImageApplied :
				filterImage;

			g.DrawImage(image, bounds.Right - 20, bounds.Top + 4);
		}

		public void PaintSummaryRow(Graphics g, Rectangle bounds)
		{
			RenderingMethods.PaintSummaryRow(
				g,
				bounds,
				Color.FromArgb(99, 99, 99),
				Color.FromArgb(244, 244, 244));
		}

		public void PaintSummaryRowColumn(Graphics g,
			TreeListColumn column,
			System.Collections.Generic.List<SummarizerBase> summarizers,
			Rectangle bounds)
		{
			// Uses the stored view's font, so Initialize must have run first.
			RenderingMethods.PaintSummaryRowColumn(
				g,
				column,
				summarizers,
				bounds,
				Color.FromArgb(99, 99, 99),
				treeListView.Font);
		}
		
		public void PaintScrollBarGap(Graphics g, Rectangle bounds)
		{
			g.FillRectangle(
				System.Drawing.SystemBrushes.ControlLight,
				bounds);

		}

		public virtual ScrollBarExRenderer GetScrollBarRenderer()
		{
			return scrollBarRenderer;
		}

		public void PaintHoveredRow(System.Drawing.Graphics g,
			TreeListRow row,
			System.Drawing.Rectangle bounds,
			System.Drawing.Color hoverBackColor)
		{
			// A hovered row is painted like a selected element, only with the hover colour.
			PaintSelectedElement(g, row, bounds, hoverBackColor);
		}

		public void PaintRowDetailsExpansionIndicator(Graphics g, 
			TreeListRow row,
			bool hoverred)
		{
			// The same two grey arrow images are passed twice, so only the colours differ between
			// the states RenderingMethods distinguishes.
			RenderingMethods.PaintRowDetailsExpansionIndicator(
				g,
				row,
				hoverred,
				Resources.Vista_Sort_Down_Grey,
				Resources.Vista_Sort_Up_Grey,
				Resources.Vista_Sort_Down_Grey,
				Resources.Vista_Sort_Up_Grey,
				Color.FromArgb(240, 240, 240),
				Color.FromArgb(188, 188, 188),
				Color.FromArgb(222, 222, 222),
				Color.FromArgb(166, 166, 166));
		}

		public void PaintFilterRowLine(
			Graphics g, 
			System.Drawing.Rectangle bounds)
		{
			// A vertical gradient runs from light grey at the top to darker grey at the bottom.
			// bounds needs non-zero width and height, because LinearGradientBrush cannot be built
			// from an empty rectangle.
			using (LinearGradientBrush brush =
				new LinearGradientBrush(bounds,
					Color.FromArgb(222, 222, 222),
					Color.FromArgb(144, 144, 144),
					LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, bounds);
			}
		}
	}
}
