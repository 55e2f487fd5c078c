/*
 * Paints a tile built from parts, each with an optional image, a bottom-anchored title and a plain
 * or HTML description, and exposes the main part's settings as tile properties. OnPaint draws the
 * remembered last part shifted up by the vertical offset, and draws the part from GetFirstPart one
 * tile height lower, so the two appear stacked. DrawImageAndText lays out a single part. Property
 * setters write through to MainPart and repaint only when the value changes.
 */
namespace SYSALIN.Controls.Grid.Container {
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Runtime.CompilerServices;
	
	[ToolboxItem(true)]
	public class TextImageTile : Tile {

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e) {
			this.DrawBackGround(e.Graphics);

			// lastPart falls back to MainPart so that the first paint has a part to draw.
			if (this.lastPart == null)
				this.lastPart = this.MainPart;

			// If drawing the stacked pair throws, the catch redraws only the last part, unshifted,
			// so the tile still shows content.
			try {
				DrawImageAndText(e, this.lastPart, -this.yOffSet);
				TilePart part = this.GetFirstPart();
				// The second part starts one client height below the first, less twice the offset;
				// with height 120, OffSet 5 and yOffSet 30 it starts at 80.
				if (part != null)
					DrawImageAndText(e, part, this.ClientRectangle.Height - 2 * OffSet - this.yOffSet);
			} catch {
				DrawImageAndText(e, this.lastPart, 0);
			}
			// Buttons and selection are drawn after the content so they stay on top of it.
			this.DrawButtons(e.Graphics);
			this.DrawSelection(e.Graphics);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawImageAndText(PaintEventArgs e, TilePart part, int yTop) {
			// The title position counts up from the bottom by the title margin; unless FixedTitle
			// is set, it moves with yTop so the title scrolls with its part.
			int yTitle = this.ClientRectangle.Bottom - part.MarginTitleLeftBottom.Y;
			if (this.FixedTitle == false)
				yTitle += yTop;
			
			int xStart = part.MarginDescriptionLeftTop.X;
			int yStart = part.MarginDescriptionLeftTop.Y + yTop;
			int xWidth = Width - 2 * offSet - xStart;
			// The description height ignores yTop; the title block is subtracted from it further
			// down.
			int yHeight = Height - part.MarginDescriptionLeftTop.Y;
			
			if (part.Image != null) {
				// An empty ImageSize means the image is drawn at its own size.
				Size imageSize = ((part.ImageSize.IsEmpty) ? part.Image.Size : part.ImageSize);

				int x = part.MarginImageLeftTop.X;
				int y = part.MarginImageLeftTop.Y + yTop;
				// Docking stretches the image to fill the tile inside both offsets and both image
				// margins, ignoring ImageSize.
				if (part.DockImage) {
					x += this.OffSet;
					y += this.OffSet;
                    imageSize.Width = Width - 2 * this.offSet - part.MarginImageLeftTop.X - part.MarginImageRightBottom.X;
                    imageSize.Height = Height - 2 * this.offSet - part.MarginImageLeftTop.Y - part.MarginImageRightBottom.Y;
				}

				e.Graphics.DrawImage(part.Image, x, y, imageSize.Width, imageSize.Height);

				// The description is moved right of the image: an image width of 48 with a left
				// margin of 8 moves xStart right by 56 and shrinks xWidth by 56.
				int xDescription = imageSize.Width + part.MarginImageLeftTop.X;
				xStart += xDescription;
				xWidth -= xDescription;
			}

			if (string.IsNullOrEmpty(part.Title) == false) {
				using (Brush brush = new SolidBrush(this.ForeColor)) {
					Size size = TextRenderer.MeasureText(part.Title, part.FontTitle);
					// Subtracting the measured height bottom-aligns the title on yTitle.
					yTitle -= size.Height;
					e.Graphics.DrawString(part.Title, part.FontTitle, brush, part.MarginTitleLeftBottom.X, yTitle);
					// The title height plus twice its bottom margin is taken from the description;
					// height 100, description margin 10, title height 16 and title margin 6 leave
					// 62.
					yHeight -=  size.Height + 2 * part.MarginTitleLeftBottom.Y;
				}
			}
			
			if (string.IsNullOrEmpty(part.Description) == false) { 
				RectangleF rectText = new RectangleF(xStart, yStart, xWidth, yHeight);
				if (part.IsHtmlDescription == false) {    
					using (Brush brush = new SolidBrush(this.ForeColor))
						e.Graphics.DrawString(part.Description, part.FontText, brush, rectText);
				} else {
					// The HTML container is initialised, bounded and measured on every paint
					// before it paints, so its layout follows the current rectangle.
					part.InitHtmlContainer(this.OffSet);
					part.HtmlContainer.SetBounds(rectText);
					part.HtmlContainer.MeasureBounds(e.Graphics);
					part.HtmlContainer.Paint(e.Graphics);				
				}
			}
		}
		
		/// <summary>
		/// These properties read and write MainPart only, and each setter invalidates only when the
		/// value actually changes.
		/// </summary>
		public bool IsHtmlDescription {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.IsHtmlDescription; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.IsHtmlDescription != value) {
					this.MainPart.IsHtmlDescription = value; 
					// Switching HTML on prepares the container at once; switching it off does not
					// touch the container.
					if (this.MainPart.IsHtmlDescription)
						this.MainPart.InitHtmlContainer(this.OffSet);
					this.Invalidate();
				}
			}
		}

		public Point MarginImageLeftTop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.MarginImageLeftTop; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.MarginImageLeftTop != value) {
					this.MainPart.MarginImageLeftTop = value; 
					this.Invalidate();
				}
			}
		}

		public Point MarginImageRightBottom {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.MarginImageRightBottom; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.MarginImageRightBottom != value) {
					this.MainPart.MarginImageRightBottom = value; 
					this.Invalidate();
				}
			}
		}

		public bool DockImage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.DockImage; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.DockImage != value) {
					this.MainPart.DockImage = value; 
					this.Invalidate();
				}
			}
		}

		public Point MarginTitleLeftBottom {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.MarginTitleLeftBottom; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.MarginTitleLeftBottom != value) {
					this.MainPart.MarginTitleLeftBottom = value; 
					this.Invalidate();
				}
			}
		}

		public Point MarginDescriptionLeftTop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.MarginDescriptionLeftTop; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.MarginDescriptionLeftTop != value) {
					this.MainPart.MarginDescriptionLeftTop = value; 
					
					// A moved description margin re-initialises the HTML container while HTML is
					// on.
					if (this.MainPart.IsHtmlDescription)
						this.MainPart.InitHtmlContainer(OffSet);

					this.Invalidate();
				}
			}
		}

		public Size ImageSize {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.ImageSize; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.ImageSize != value) {
					this.MainPart.ImageSize = value; 
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// A null default lets the designer treat an unset image as the default value.
		/// </summary>
		[DefaultValue((string)null)]
		public Image Image {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
				return this.MainPart.Image; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.Image != value) {
					this.MainPart.Image = value; 
					this.Invalidate();
				}
			}
		}

		[Localizable(true), Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
		public string Description {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
				return this.MainPart.Description; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.Description != value) {
					this.MainPart.Description = value; 
					
					// A changed description re-initialises the HTML container while HTML is on.
					if (IsHtmlDescription)
						this.MainPart.InitHtmlContainer(OffSet);

					this.Invalidate();
				}
			}
		}

		public Font FontText {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
				return this.MainPart.FontText; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				// Fonts are compared by reference here, so assigning a new but equal Font still
				// counts as a change and repaints.
				if (this.MainPart.FontText != value) {
					this.MainPart.FontText = value; 
					this.Invalidate();
				}
			}
		}

		public Font FontTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
				return this.MainPart.FontTitle; 
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (this.MainPart.FontTitle != value) {
					this.MainPart.FontTitle = value; 
					this.Invalidate();
				}
			}
		}
	}
}
