/*
 * Lays out RepeaterItems in columns, filling each column top to bottom and then moving right, and
 * adds a horizontal scrollbar when they don't all fit. Layout is done only during painting:
 * OnPaint calls ComputeLayout to measure the client area and show or hide the scrollbar, then
 * clips to dataBounds, fills the background and lets PaintItems give each item its bounds and
 * paint it. HitTest and selection on mouse down depend on those bounds, so an item has no
 * clickable area until it has been painted. Property setters call Invalidate so that the next
 * paint picks up the change.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace SYSALIN.Controls.Grid.Repeater
{
	/// <summary>
	/// Represents a container for a set of text items which are shown like an array.
	/// </summary>
	public class ExRepeater : Control
	{
		#region Static Members

		/// <summary>
		/// Specifies the size of the scrollbars.
		/// </summary>
		public const int SCROLLBAR_SIZE = 18;

		#endregion

		#region Fields

		private SYSALIN.Controls.Grid.ScrollBar.HScrollBarEx horizScrollBar;

		/// <summary>
		/// Pixel distance the content is shifted left, taken from the scrollbar and reset to 0
		/// whenever the scrollbar is hidden.
		/// </summary>
		private int horizontalOffset;
		private RepeaterItemCollection items;
		private int itemWidth;
		private int itemHeight;
		private Padding itemPadding;
		private int alphaBackColor;
		private Color backColor;
		private Color itemBackColor;

		private Color selectionBackColor;
		private Color selectionForeColor;
		private bool multiSelect;
		private int itemsWidth;

		/// <summary>
		/// Client rectangle minus the scrollbar height when the bar is shown; it is the painting
		/// clip and the height used for column wrapping.
		/// </summary>
		private Rectangle dataBounds;
		private int countRows;
		private int countVisibleColumns;
		/// <summary>
		/// Column count from the last PaintItems pass; GetAllItemsWidth uses it to size the scroll
		/// range.
		/// </summary>
		private int countColumns;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ExRepeater"/> class.
		/// </summary>
		public ExRepeater()
		{
			// Inits
			this.itemWidth = 150;
			this.itemHeight = 60;
			this.itemPadding = new Padding(3);
			this.alphaBackColor = 255;
			this.backColor = SystemColors.Control;
			this.itemBackColor = Color.FromArgb(13, 136, 69);
			this.selectionBackColor = Color.FromArgb(16, 160, 90);
			this.selectionForeColor = Color.White;
			this.multiSelect = true;

			this.dataBounds = Rectangle.Empty;


			// Transparent back colors are only accepted after SupportsTransparentBackColor is set,
			// so these styles must come before the BackColor assignment below.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserMouse, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.BackColor = Color.Transparent;
			this.ForeColor = Color.White;
			this.Font = new Font(SystemFonts.CaptionFont.FontFamily, 12);

			this.horizScrollBar = new SYSALIN.Controls.Grid.ScrollBar.HScrollBarEx();
			// The control has no real size yet, so the bar starts hidden; ComputeLayout
			// repositions it on every paint.
			this.AdjustScrollBars(false);
			this.horizScrollBar.Scroll += new ScrollEventHandler(horizScrollBar_Scroll);
			this.horizScrollBar.ValueChanged += new EventHandler(horizScrollBar_ValueChanged);
			this.Controls.Add(horizScrollBar);

			this.items = new RepeaterItemCollection(this);
			LicenseCheck.Check();
		}


		#endregion

		#region Design

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ExRepeater
			// 
			this.ResumeLayout(false);

		}

		public SYSALIN.Controls.Grid.ScrollBar.HScrollBarEx HorizontalScrollBar
		{
			get { return horizScrollBar; }
			set { horizScrollBar = value; }
		}

		private void horizScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Both scrollbar handlers copy the bar position into horizontalOffset and repaint, and
			// PaintItems subtracts it from each item's x.
			this.horizontalOffset = e.NewValue;
			this.Invalidate();
		}

		private void horizScrollBar_ValueChanged(object sender, EventArgs e)
		{
			this.horizontalOffset = horizScrollBar.Value;
			this.Invalidate();
		}

		#endregion

        #region Events


        public event EventHandler<ItemEventArgs> SelectionChanged;

        #endregion

        #region Event Invocation

        public virtual void OnSelectionChanged(RepeaterItem item)
        {
            if (SelectionChanged != null)
                this.SelectionChanged(this, new ItemEventArgs(item));
        }

        #endregion

        #region Methods

        public RepeaterItem HitTest(Point point)
        {
            // Returns the first item whose last painted bounds contain the client point; items
            // with empty bounds have never been painted and are skipped.
            foreach (RepeaterItem item in this.Items)
            {
                Rectangle rectangle = item.Bounds;
                if (!rectangle.IsEmpty)
                    if (item.Bounds.Contains(point))
                        return item;
            }

            return null;
        }

		public int ItemWidth
		{
			get
			{
				return this.itemWidth;
			}
			set
			{
				if (this.itemWidth != value)
				{
					this.itemWidth = value;
					this.Invalidate();
				}
			}
		}

		public int ItemHeight
		{
			get
			{
				return this.itemHeight;
			}
			set
			{
				if (this.itemHeight != value)
				{
					this.itemHeight = value;
					this.Invalidate();
				}
			}
		}

		public Padding ItemPadding
		{
			get
			{
				return this.itemPadding;
			}
			set
			{
				if (this.itemPadding != value)
				{
					this.itemPadding = value;
					this.Invalidate();
				}
			}
		}
		public int AlphaBackColor
		{
			get
			{
				return this.alphaBackColor;
			}
			set
			{
				if (this.alphaBackColor != value)
				{
					// Values outside the 0 to 255 alpha range are ignored without raising an
					// error, so the previous value stays.
					if (value < 0 || value > 255)
						return;

					this.alphaBackColor = value;
					this.Invalidate();
				}
			}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RepeaterItemCollection Items
		{
			get
			{
				// Recreated on demand if it was set to null, so readers never see a null
				// collection.
				if (this.items == null) this.items = new RepeaterItemCollection(this);
				return items;
			}
			set
			{
				this.items = value;
			}
		}

		/// <summary>
		/// The real fill color of the control; PaintBackground draws it with AlphaBackColor as its
		/// alpha channel.
		/// </summary>
		public Color BackColorContent
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
				this.Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Any assigned color is discarded and the base color stays Transparent; use
				// BackColorContent to change the painted background.
				base.BackColor = Color.Transparent;
			}
		}

		[Category("Appearance")]
		public Color ItemBackColor
		{
			get
			{
				return this.itemBackColor;
			}
			set
			{
				if (this.itemBackColor != value)
				{
					this.itemBackColor = value;
					this.Invalidate();
				}
			}
		}

		[Category("Appearance")]
		public Color SelectionBackColor
		{
			get
			{
				return this.selectionBackColor;
			}
			set
			{
				if (this.selectionBackColor != value)
				{
					this.selectionBackColor = value;
					this.Invalidate();
				}
			}
		}

		[Category("Appearance")]
		public Color SelectionForeColor
		{
			get
			{
				return this.selectionForeColor;
			}
			set
			{
				if (this.selectionForeColor != value)
				{
					this.selectionForeColor = value;
					this.Invalidate();
				}
			}
		}

		[Category("Behavior")]
		public bool MultiSelect
		{
			get
			{
				return this.multiSelect;
			}
			set
			{
				if (this.multiSelect != value)
				{
					this.multiSelect = value;
				}
			}
		}

		public IEnumerable<RepeaterItem> SelectedItems
		{
			get
			{
				// Builds a new list on each read, so it is a snapshot that doesn't follow later
				// selection changes.
				List<RepeaterItem> selected = new List<RepeaterItem>();
				foreach (RepeaterItem item in this.Items)
				{
					if (item.Selected == true)
						selected.Add(item);
				}

				return selected;
			}
		}

		public void Clear()
		{
			this.Items.Clear();
			this.Invalidate();
		}
        

		#endregion

		#region Event Dispatchers

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				RepeaterItem item = this.HitTest(new Point(e.X, e.Y));
				if (item != null)
				{
					this.ApplySelection(item);
				}
			}

			base.OnMouseDown(e);
		}

		private void ApplySelection(RepeaterItem item)
		{
			// In single select mode, other selections may sit anywhere, so all are cleared and the
			// whole control repaints; clicking an already selected item leaves it selected. In
			// multi select mode only the clicked item toggles, so only its bounds are repainted.
			if (this.MultiSelect == false)
			{
				this.Items.InternalClearSelection();

				item.Selected = true;
				this.Invalidate();
			}
			else
			{
				item.ToggleSelection();
				this.Invalidate(item.Bounds);
			}
		}


		protected override void OnMouseWheel(MouseEventArgs e)
		{

			base.OnMouseWheel(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Layout is computed only in OnPaint, so a repaint is what makes the items reflow to
			// the new size.
			this.Invalidate();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				this.ComputeLayout();

				Graphics g = e.Graphics;
				g.SetClip(this.dataBounds);

				this.PaintBackground(g);
				this.PaintItems(g);

				base.OnPaint(e);
			}
			catch(Exception)
			{
			}
		}

		protected virtual void PaintBackground(Graphics g)
		{
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(this.alphaBackColor, this.backColor)))
			{
				g.FillRectangle(brush, this.ClientRectangle);
			}
		}

		internal void SetItemsWidth(int width)
		{
			this.itemsWidth = width;
		}

		private void PaintItems(Graphics graphics)
		{
			// x starts at Padding.Left shifted by the scroll offset; each item rectangle is
			// ItemWidth by ItemHeight, and ItemPadding only adds to the step between items.
			int x = this.Padding.Left - this.horizontalOffset;
			int y = this.Padding.Top + this.ItemPadding.Top;

			int fullItemWidth = this.GetFullItemWidth();
			int fullItemHeight = this.GetFullItemHeight();
			this.countColumns = 1;
			bool isFirst = true;

			foreach (RepeaterItem item in this.Items)
			{
				// The first item is never wrapped, so column one always gets an item even when the
				// control is shorter than one item.
				if (isFirst == false)
				{
                    // Wraps when the next item would pass the bottom edge. With default sizes, a
                    // full height of 66 and dataBounds height 200, items land at y 3 and 69; the
                    // third has y 135, 135 + 66 = 201 > 200, so it starts a new column 156 pixels
                    // to the right.
                    if (y + fullItemHeight > dataBounds.Height - Padding.Bottom)
					{
						y = this.ItemPadding.Top + this.Padding.Top;
						x += fullItemWidth;
						this.countColumns++;
					}
				}

				Rectangle bounds = new Rectangle(x, y, this.ItemWidth, this.ItemHeight);

				item.SetBounds(bounds);
				item.OnPaint(graphics);

				y += fullItemHeight;
				isFirst = false;
			}
            
            if (this.horizScrollBar.Visible)
            {
                // The range covers the overflow past the visible width: 3 columns at 156 with no
                // padding give 468, and in a 400 wide area the maximum is 68.
                this.HorizontalScrollBar.Maximum = this.GetAllItemsWidth() - this.dataBounds.Width;
            }
		}
        
		#endregion

		#region Private

		private void AdjustScrollBars(bool visible)
		{
			this.horizScrollBar.Left = 0;
			this.horizScrollBar.RightToLeft = RightToLeft.Inherit;
			// Places the bar along the bottom edge, one pixel above it, across the full client
			// width.
			this.horizScrollBar.Top = this.ClientRectangle.Height - this.horizScrollBar.Height -1;
			this.horizScrollBar.Width = this.ClientRectangle.Width;
			this.horizScrollBar.Visible = visible;
		}

		private int GetAllItemsWidth()
		{
			return (this.countColumns * this.GetFullItemWidth()) + this.Padding.Left + this.Padding.Right;
		}

		private int GetFullItemHeight()
		{
			return this.ItemHeight + this.ItemPadding.Top + this.ItemPadding.Bottom;
		}

		private int GetFullItemWidth()
		{
			return this.ItemWidth + this.ItemPadding.Left + this.ItemPadding.Right;
		}
        
		internal void ComputeLayout()
		{
			bool hScrollBarVisible = false;	

            this.dataBounds = this.ClientRectangle;

			int fullItemHeight = this.GetFullItemHeight();
			int fullItemWidth = this.GetFullItemWidth();

            // With default sizes in a 400 by 200 client area and no padding, rows = floor(200 /
            // 66) = 3 and visible columns = floor(400 / 156) = 2, so 7 items exceed 6 and the
            // scrollbar is shown.
            this.countRows = (int)Math.Floor((double)(this.dataBounds.Height - this.Padding.Top - this.Padding.Bottom) / (double)fullItemHeight);
            this.countVisibleColumns = (int)Math.Floor((double)(this.dataBounds.Width - this.Padding.Left - this.Padding.Right) / (double)fullItemWidth);

			if (this.items.Count > countRows * countVisibleColumns)
			{
				hScrollBarVisible = true;
                // The bar takes space from the bottom, so the painting area is shortened before
                // PaintItems uses it for wrapping.
                dataBounds.Height -= this.horizScrollBar.Height;
                this.countVisibleColumns = (int)Math.Floor((double)(this.dataBounds.Width - this.Padding.Left - this.Padding.Right) / (double)fullItemWidth);
			}
			else
			{
				hScrollBarVisible = false;
				// With the bar hidden, all items fit, so any previous scroll shift is dropped.
				this.horizontalOffset = 0;
			}

			this.AdjustScrollBars(hScrollBarVisible);
		}
        
		#endregion
	}
}
