/*
 * Holds one grid cell's value and draws it. The value becomes text through the parent column's
 * format string. The background is filled for selection or a custom color, and Paint lays out an
 * optional image followed by the text, either left to right or right to left. The cell reaches its
 * view and selection index through its parent row, and its column supplies alignment, wrapping,
 * format and filters. Paint records where the text starts in xPosText and fills in CellFont if it
 * is unset, and GetFullWidth reads both, so that width is meaningful only after the cell has been
 * painted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using SYSALIN.Controls.Grid.Filter;

namespace SYSALIN.Controls.Grid.Data
{
	/// <summary>
	/// Represents a Cell-Element of a Row.
	/// </summary>
	public class TreeListCell : TreeListElement, IDataElement
	{
		#region Ctor

		public TreeListCell()
		{
			imageOffSetVertical = 3;
			textOffSetVertical = 3;
			textOffSetHorizontal = 6;
			imageOffSetHorizontal = 3;

			// Starting with an empty string instead of null lets Text call ToString without a null
			// check.
			value = "";
			backColor = Color.Empty;
			foreColor = Color.Empty;
		}

		public TreeListCell(object value) : this()
		{
			this.value = value;
		}

		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		public bool WordWrap
		{
			get
			{
				return this.wordWrap;
			}
			set
			{
				// Redraws the whole view only when the value really changes and only once the cell
				// belongs to a row attached to a view.
				if (this.wordWrap != value)
				{
					this.wordWrap = value;

					if (this.TreeListView != null)
						this.TreeListView.Invalidate();
				}
			}
		}

		public TreeListCell(object value, Image image)
			: this(value)
		{
			this.cellImage = image;
		}
		#endregion

		#region Own Properties

		/// <summary>
		/// An image to draw in the cell
		/// </summary>
		public Image CellImage
		{
			get { return this.cellImage; }
			set { this.cellImage = value; }
		}

		/// <summary>
		/// Gets/Sets the font to use for rendering the content of this cell
		/// </summary>
		public Font CellFont
		{
			get { return this.cellFont; }
			set { this.cellFont = value; }
		}

		/// <summary>
		/// Gets/Sets the vertical distance of the image to the upper boundary of the cell if there is any image draw.
		/// </summary>
		[Obsolete("Is replaced by ImageOffsetHorizontal, wrong naming here")]
		public int ImageOffSetVertical
		{
			get { return this.imageOffSetVertical; }
			set { this.imageOffSetVertical = value; }
		}

		/// <summary>
		/// Gets/Sets the vertical distance of the text to the upper boundary of the cell
		/// </summary>
		[Obsolete("Is replaced by TextOffsetHorizontal, wrong naming here")]
		public int TextOffSetVertical
		{
			get { return this.textOffSetVertical; }
			set { this.textOffSetVertical = value; }
		}

		/// <summary>
		/// Gets/Sets the horizontal distance of the image to the left boundary of the cell
		/// </summary>
		public int ImageOffSetHorizontal
		{
			get { return this.imageOffSetHorizontal; }
			set { this.imageOffSetHorizontal = value; }
		}

		/// <summary>
		/// Gets/Sets the horizontal distance of the text to the left boundary of the cell
		/// </summary>
		public int TextOffSetHorizontal
		{
			get { return this.textOffSetHorizontal; }
			set { this.textOffSetHorizontal = value; }
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Always reads the parent row's index, so every cell of a row reports the same value and a
		/// ParentRow must be set; the setter still stores into the base element.
		/// </summary>
		public override int SelectionIndex
		{
			get { return this.ParentRow.SelectionIndex; }
			internal set { base.SelectionIndex = value; }
		}

		public override TreeListView TreeListView
		{
			// Comes from the parent row; the setter ignores assignments, so the view always
			// follows the row.
			get
			{
				if (this.parentRow == null)
					return null;

				return this.parentRow.TreeListView;
			}
			set { }
		}
		#endregion

		#region IDataElement Members

		/// <summary>
		/// Gets/Sets the cell's value
		/// </summary>
		public virtual object Value
		{
			get
			{
				// make safe
				if (this.value == null)
					this.value = "";

				return this.value;
			}
			set { this.value = value; }
		}

		/// <summary>
		/// Gets the Value as string
		/// </summary>
		public virtual string Text
		{
			get
			{
				string result = this.Value.ToString();

				// With a column format string such as {0:N2}, a value of 3.14159 becomes 3.14 in
				// an English culture; without one the plain ToString result is used.
				if (this.ParentColumn != null && !string.IsNullOrEmpty(this.ParentColumn.FormatString))
				{
					try
					{
						result = string.Format(this.ParentColumn.FormatString, this.Value);
					}
					catch(Exception ex)
					{
						// A bad format string throws an ArgumentException wrapping the original
						// error on every read of Text, including reads during painting.
						throw new ArgumentException("Invalid Format-String defined", ex);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the parent TreeListRow of the cell.
		/// </summary>
		public TreeListRow ParentRow
		{
			get { return this.parentRow; }
			internal set { this.parentRow = value; }
		}

		/// <summary>
		/// Gets the parent TreeListColumn of the cell.
		/// </summary>
		public TreeListColumn ParentColumn
		{
			get { return this.parentColumn; }
			internal set { this.parentColumn = value; }
		}

		/// <summary>
		/// Gets / Set the back color for the text area
		/// </summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}
		/// <summary>
		/// Gets / Set the fore color for the text area
		/// </summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; }
		}
		#endregion

		#region Methods

		public virtual void PaintBackground(Graphics g, Rectangle bounds)
		{
			// Draws nothing unless the view selects individual cells, and skips cells outside the
			// visible clip region.
			if (g.IsVisible(bounds) && this.TreeListView.SelectionType == SelectionType.Cell)
			{
				// Leaves the top pixel row and the right pixel column unfilled, which is where
				// PaintGridLines draws at Right - 1.
				Rectangle backRect = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right - 1, bounds.Bottom);

				// Selection wins over a custom back color; when the column hides cell selection, a
				// selected cell gets its custom color instead.
				if (this.IsSelected && this.ParentColumn.ShowCellSelection)
				{
					if (this.TreeListView.ShowSelection)
						this.TreeListView.Renderer.PaintSelectedElement(g, this, backRect, this.TreeListView.SelectionBackColor);
				}
				else if (this.backColor != Color.Empty)
				{
					using (System.Drawing.SolidBrush brush = new SolidBrush(BackColor))
					{
						g.FillRectangle(brush, backRect);
					}
				}

                // The focus rectangle uses the full bounds and is drawn on top of any fill.
                if (this.TreeListView.ActiveElement == this && this.TreeListView.ShowFocusRectangle)
					this.TreeListView.Renderer.PaintFocusRectangle(g, bounds);
			}
			
		}

		public virtual void PaintGridLines(Graphics g, Rectangle bounds)
		{
			using (Pen p = new Pen(this.TreeListView.GridLineColorVertical, 1))
			{
				g.DrawLine(p, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom);
			}
		}

		public virtual void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
		{
			// Example: bounds.Left 100, indention 20, imageOffSetHorizontal 3 and expansionWidth
			// 16 give posX 39 and xPosText 139; the extra 6 below makes posX 45, which only the
			// right-to-left branch reads.
			int posX = indention + this.imageOffSetHorizontal + expansionWidth;
            xPosText = bounds.Left + posX;

			if (expansionWidth > 0)
				posX += 6;

			bool isRtl = this.TreeListView.RightToLeft == RightToLeft.Yes;

			if (this.CellImage != null)
			{
				// For centered or far alignment the image is not drawn and xPosText keeps the
				// image offset, because the else branch runs only when there is no image.
				if (this.ParentColumn.AlignCellHorizontal == StringAlignment.Near)
				{
					// Centers the image vertically, for example bounds at Y 40 with height 20 and
					// a 16-pixel image start at 40 + 10 - 8 = 42.
					int cellImageStartY = bounds.Y + bounds.Height / 2 - this.CellImage.Height / 2;

					if (isRtl == false)
					{
						// The image is drawn only if all of it fits before the right edge, so a
						// narrow column shows no image rather than a clipped one.
						if (bounds.Right > this.xPosText + this.CellImage.Width)
							g.DrawImage(this.CellImage, new Rectangle(this.xPosText, cellImageStartY, this.CellImage.Width, this.CellImage.Height));
					}
					else
					{
						int imageStart = (bounds.Right - posX) - this.cellImage.Width;

						if( bounds.Left < imageStart)
							g.DrawImageUnscaled(this.CellImage, imageStart, cellImageStartY);
					}

					// The text moves past the image plus the text offset: a 16-pixel image and
					// offset 6 take xPosText from 139 to 161.
					posX += this.cellImage.Width + textOffSetHorizontal;
                    xPosText += this.CellImage.Width + textOffSetHorizontal;
				}                
			}
			else
			{
				// Without an image, text starts textOffSetHorizontal past the indentation instead
				// of imageOffSetHorizontal: 139 + 6 - 3 = 142.
				this.xPosText += this.textOffSetHorizontal;
				this.xPosText -= this.imageOffSetHorizontal;
			}

			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.Trimming = StringTrimming.EllipsisCharacter;

			if (this.ParentColumn.WordWrap == false && this.WordWrap == false)
                format.FormatFlags = StringFormatFlags.NoWrap;

			format.LineAlignment = System.Drawing.StringAlignment.Center;
			format.Alignment = this.ParentColumn.AlignCellHorizontal;

			if (isRtl)	format.FormatFlags = StringFormatFlags.DirectionRightToLeft;

			// The first paint fixes the cell font to the passed font when none was set, so later
			// changes to that font no longer reach this cell.
			if (this.cellFont == null)
				this.cellFont = font;

			if (!isRtl)
			{
				// Right-aligned text keeps textOffSetHorizontal pixels clear of the right edge.
				int col_margin = format.Alignment == StringAlignment.Far ? this.textOffSetHorizontal : 0;
				RectangleF textrect = RectangleF.FromLTRB(this.xPosText, bounds.Top + 1, bounds.Right - col_margin, bounds.Bottom);

				#region TraceSettings

				// Filter-match highlights are drawn before the text so the text lands on top, and
				// the filter entry row itself is never highlighted.
				if (! (this.ParentRow is TreeListFilterRow))
				{
					foreach (FilterBase filter in this.GetFilters())
					{
						string value = (filter.Value == null) ? "" : filter.Value.ToString();

						if (string.IsNullOrEmpty(value) == false)
						{
							var settings = filter.TraceSettings;
							settings.Render(g, this.Text, this.cellFont, format, textrect, value);
						}
					}
				}

				#endregion

				if(textrect.Width > 1)
					g.DrawString(this.Text, this.cellFont, textBrush, textrect, format);
			}
			else
			{
				// Right-to-left text uses TextRenderer with the view's font rather than CellFont,
				// right-aligned and vertically centered, with an ellipsis when it does not fit.
				var f = TextFormatFlags.Right;
				f |=
					TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
					TextFormatFlags.RightToLeft | TextFormatFlags.PreserveGraphicsClipping |
					TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding;
				
				f |= TextFormatFlags.VerticalCenter;
                
                // With no image, posX 45 and xPosText 142 give a left edge of 142 - 45 + 13 = 110
                // and a right edge of bounds.Right - 45.
                Rectangle rect = Rectangle.FromLTRB(this.xPosText - posX + 13, bounds.Top + 1, bounds.Right - posX, bounds.Bottom);
				TextRenderer.DrawText(g, this.Text, this.TreeListView.Font, rect, textBrush.Color, f );
			}

			format.Dispose();
		}

		/// <summary>
		/// Gets the filter which leads to visible result
		/// </summary>
		/// <returns>List of the applied filters that are in trace mode</returns>
		private List<FilterBase> GetFilters()
		{
			// Adds the global filter first and then the column filter, each only if it is applied
			// and in trace mode; a cell without a view gets an empty list.
			List<FilterBase> filters = new List<FilterBase>();

			var treeListView = this.TreeListView;

			if (treeListView != null)
			{
				var globalFilter = treeListView.GlobalFilter;

				var columnFilter = this.ParentColumn != null ? this.ParentColumn.Filter : null;

				if (globalFilter != null && globalFilter.IsApplied && globalFilter.IsTraceMode)
				{
					filters.Add(globalFilter);
				}

				if (columnFilter != null && columnFilter.IsApplied && columnFilter.IsTraceMode)
				{
					filters.Add(columnFilter);
				}
			}

			return filters;
		}

		public virtual void OnEdit()
		{
		}

		public virtual void OnKeyDown(Keys keys)
		{
		}

		public virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		public TreeListRow GetRow()
		{
			return this.ParentRow;
		}

		public virtual void OnKeyPress(KeyPressEventArgs e)
		{
		}

		public TreeListCell Copy()
		{
			// Copies only the value and image; colors, font, offsets, word wrap and parent links
			// start fresh.
			TreeListCell copy = new TreeListCell(this.Value, this.CellImage);

			return copy;
		}

		/// <summary>
		/// Is used to get a rough estimation of this cells width. Should
		/// only be used to determine the best width for its column.
		/// </summary>
		/// <returns></returns>
		internal int GetFullWidth()
		{
            // Measures from the column's left edge to the end of the text, for example column left
            // 100, xPosText 142 and a 60-pixel text give 102.
            int posX = this.xPosText - this.ParentColumn.Bounds.Left;

			Size cellSizeTmp = TextRenderer.MeasureText(Text, this.CellFont);
			posX += cellSizeTmp.Width;

			return posX;
		}

        /// <summary>
        /// This cell has been hovered over.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public virtual void OnMouseHover(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Mouse Up.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Mouse Click.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public virtual void OnMouseClick(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Mouse Leave.
        /// </summary>
        /// <param name="e">provides information about the mouse event.</param>
        public virtual void OnMouseLeave(MouseEventArgs e)
        {
        }

		#endregion

		#region Members
		protected int height;
		private TreeListRow parentRow;
		private TreeListColumn parentColumn;
		private object value;
		private System.Drawing.Image cellImage;
		private Color backColor;
		private Color foreColor;
		private System.Drawing.Font cellFont;
        private bool wordWrap;

		private int imageOffSetVertical;
		private int textOffSetVertical;
		private int textOffSetHorizontal;
		private int imageOffSetHorizontal;

		// Stores the geometry from cell-render time
        private int xPosText;
		#endregion
	}
}
