/*
 * Paints a collapsible navigation bar with vertical gradients: the outer header, panel headers,
 * each panel button, the splitter grip, the footer strip, the expand/collapse arrow and the narrow
 * strip shown while the bar is collapsed. Every Draw method reads one shared set of gradient and
 * text colors held in fields. The ColorPreset setter overwrites that whole set with one of three
 * presets, including the inherited border and panel back colors. It then refreshes every control
 * listed in RenderedControls. Several overrides call their base implementation first and then
 * paint over the given rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Properties;

namespace SYSALIN.Controls.NavigationBar
{
	/// <summary>
	/// Colors are kept as From/To pairs, the top and bottom stops of each vertical gradient. The
	/// hover and selection pairs are the same in every preset; only the header, panel and border
	/// colors differ.
	/// </summary>
	public class Office2003NavigationBarRenderer : NavigationBarRendererBase
	{
		private Color _headerColorFrom;
		private Color _headerColorTo;
		private Color _headerTextColor;
		private Color _panelTextColor;
		private Color _panelColorFrom;
		private Color _panelColorTo;
		private Color _panelOverColorFrom;
		private Color _panelOverColorTo;
		private Color _panelSelectedColorFrom;
		private Color _panelSelectedColorTo;

		/// <summary>
		/// Both fonts are bold Tahoma, 11 pt for headers and 8.5 pt for panel captions. Each is
		/// created once per renderer and reused by every draw call.
		/// </summary>
		protected Font _fontHeader;
		protected Font _fontPanel;

        private ColorPresetType _colorPreset;

		/// <summary>
		/// Fills the fields with the blue values, then assigns ColorPreset Blue. That assignment
		/// writes the same values again and also sets the inherited _borderColor and
		/// _panelBackColor, which the field assignments alone leave unset.
		/// </summary>
		public Office2003NavigationBarRenderer()
		{
			_headerColorFrom = Color.FromArgb(86, 131, 211);
			_headerColorTo = Color.FromArgb(9, 55, 156);
			_headerTextColor = Color.White;

			_panelTextColor = Color.Black;
			_panelColorFrom = Color.FromArgb(201, 223, 251);
			_panelColorTo = Color.FromArgb(129, 168, 225);

			_panelOverColorFrom = Color.FromArgb(255, 250, 210);
			_panelOverColorTo = Color.FromArgb(250, 200, 106);

			_panelSelectedColorFrom = Color.FromArgb(250, 223, 137);
			_panelSelectedColorTo = Color.FromArgb(239, 156, 32);

			_fontHeader = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.Point);
			_fontPanel = new Font("Tahoma", 8.5f, FontStyle.Bold, GraphicsUnit.Point);

            ColorPreset = ColorPresetType.Blue;
		}

        /// <summary>
        /// Assigning a preset replaces every color pair, so values set earlier through the
        /// individual color properties are lost.
        /// </summary>
        public ColorPresetType ColorPreset
        {
            get { return _colorPreset; }
            set
            {
                _colorPreset = value;

                switch (_colorPreset)
                {
                    case ColorPresetType.Blue:
		                _borderColor = Color.DarkBlue;

                        _headerColorFrom = Color.FromArgb(86, 131, 211);
                        _headerColorTo = Color.FromArgb(9, 55, 156);
                        _headerTextColor = Color.White;

                        _panelTextColor = Color.Black;
                        _panelColorFrom = Color.FromArgb(201, 223, 251);
                        _panelColorTo = Color.FromArgb(129, 168, 225);

                        _panelOverColorFrom = Color.FromArgb(255, 250, 210);
                        _panelOverColorTo = Color.FromArgb(250, 200, 106);

                        _panelSelectedColorFrom = Color.FromArgb(250, 223, 137);
                        _panelSelectedColorTo = Color.FromArgb(239, 156, 32);
		        		
                        _panelBackColor = Color.White;
            			
                        break;

                    case ColorPresetType.Gray:
                        _borderColor = Color.FromArgb(126, 124, 148);
                        _headerColorFrom = Color.FromArgb(165, 165, 188);
                        _headerColorTo = Color.FromArgb(126, 126, 150);
                        _headerTextColor = Color.White;

                        _panelTextColor = Color.Black;
                        _panelColorFrom = Color.FromArgb(221, 221, 233);
                        _panelColorTo = Color.FromArgb(124, 124, 148);

                        _panelOverColorFrom = Color.FromArgb(255, 250, 210);
                        _panelOverColorTo = Color.FromArgb(250, 200, 106);

                        _panelSelectedColorFrom = Color.FromArgb(250, 223, 137);
                        _panelSelectedColorTo = Color.FromArgb(239, 156, 32);
        		
                        _panelBackColor = Color.White;
            			
                        break;

                    case ColorPresetType.Olive:
                        _borderColor = Color.FromArgb(96, 128, 88);
                        _headerColorFrom = Color.FromArgb(172, 188, 126);
                        _headerColorTo = Color.FromArgb(101, 131, 91);
                        _headerTextColor = Color.White;

                        _panelTextColor = Color.Black;
                        _panelColorFrom = Color.FromArgb(232, 239, 205);
                        _panelColorTo = Color.FromArgb(180, 194, 143);

                        _panelOverColorFrom = Color.FromArgb(255, 250, 210);
                        _panelOverColorTo = Color.FromArgb(250, 200, 106);

                        _panelSelectedColorFrom = Color.FromArgb(250, 223, 137);
                        _panelSelectedColorTo = Color.FromArgb(239, 156, 32);
		                    
                        _panelBackColor = Color.White;
            			
                        break;
                }

                // Only a preset change repaints the rendered controls at once; the single color
                // setters below trigger no refresh.
                if (RenderedControls != null)
                    foreach (Control c in RenderedControls)
                        c.Refresh();
            }
        }

		public override void DrawHeader(Graphics g, Rectangle r, string text, bool expanded)
		{
			// LinearGradientBrush throws for a rectangle with zero width or height, so an empty
			// header area returns before any brush is made.
			if (r.Width <= 0 || r.Height <= 0)
				return;  

			base.DrawHeader(g, r, text, expanded);
	
			using(LinearGradientBrush brh = new LinearGradientBrush(r, HeaderColorFrom, HeaderColorTo, LinearGradientMode.Vertical))
			using(SolidBrush brht = new SolidBrush(HeaderTextColor))
			{
				g.FillRectangle(brh, r);
				// The title appears only while the bar is expanded, at the fixed point (3, 3) of
				// the Graphics rather than relative to r.
				if (expanded)
					g.DrawString(text, _fontHeader, brht, 3f, 3f);			
			}		
		}
	
		/// <summary>
		/// Same gradient, font and text position as DrawHeader, but the caption is drawn whether or
		/// not the bar is expanded.
		/// </summary>
		public override void DrawPanelHeader(Graphics g, Rectangle r, string text, Image image, bool expanded, bool mouseover)
		{
			base.DrawPanelHeader(g, r, text, image, expanded, mouseover);

			using(LinearGradientBrush brh = new LinearGradientBrush(r, HeaderColorFrom, HeaderColorTo, LinearGradientMode.Vertical))
			using(SolidBrush brht = new SolidBrush(HeaderTextColor))
			{
				g.FillRectangle(brh, r);
				g.DrawString(text, _fontHeader, brht, 3f, 3f);			       
			}
		}
	
		public override void DrawPanel(Graphics g, ExNavigationPanel panel, ExNavigationPanel hoveredPanel,
            ExNavigationPanel selectedPanel, bool expanded)
		{
			// Starts from the panel pair; hover replaces it, and selection replaces it when the
			// panel is not hovered. A panel that is both hovered and selected gets the selected
			// pair reversed, so its gradient runs from the To color at the top to the From color
			// at the bottom.
			Color topColor = PanelColorFrom;
			Color btmColor = PanelColorTo;

			if (panel == hoveredPanel)
			{
				topColor = PanelOverColorFrom;
				btmColor = PanelOverColorTo;
			}
			else if (panel != hoveredPanel && panel == selectedPanel)
			{
				topColor = PanelSelectedColorFrom;
				btmColor = PanelSelectedColorTo;
			}

			if (panel == hoveredPanel && panel == selectedPanel)
			{
				topColor = PanelSelectedColorTo;
				btmColor = PanelSelectedColorFrom;
			}

			// Footer panels of an expanded bar are drawn as small icon-only buttons. Every other
			// case draws a full-width row with a top border line, an icon and a caption.
			if (!expanded || !panel.InFooter)
			{
                using (LinearGradientBrush brh = new LinearGradientBrush(panel.RectItem, topColor, btmColor,
                    LinearGradientMode.Vertical))
				{
					g.FillRectangle(brh, panel.RectItem);
				}

				using (Pen pn = new Pen(BorderColor)) g.DrawLine(pn, 1, panel.RectItem.Y, panel.RectItem.Width + 1, panel.RectItem.Y);

				Image ig = panel.PanelImage;
				// Caption x-offset is 12 without an icon and 35 with one, leaving room for the
				// 24-pixel image drawn at x = 5.
				int PS = 12;

				if (ig != null)
				{
					PS = 35;
					Rectangle r1 = new Rectangle(5, panel.RectItem.Y + 4, 24, 24);
					// Only the top-left 24 by 24 source pixels are copied, so a larger image is
					// cropped rather than scaled.
					g.DrawImage(ig, r1, 0, 0, 24, 24, GraphicsUnit.Pixel);				
				}
				using (SolidBrush brt = new SolidBrush(PanelTextColor)) g.DrawString(panel.Text, _fontPanel, brt, PS, panel.RectItem.Y + 9);
			}
			else
			{
				using(LinearGradientBrush brh = new LinearGradientBrush(panel.RectItem, topColor, btmColor, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brh, panel.RectItem);
				}

				Image ig = panel.FooterImage;

				if (ig != null)
				{
					// The footer icon takes the top-left 16 by 16 pixels of FooterImage, placed 3
					// pixels right of and 6 pixels below the item corner.
					Rectangle r1 = new Rectangle(panel.RectItem.X + 3, panel.RectItem.Y + 6, 16, 16);
					g.DrawImage(ig, r1, 0, 0, 16, 16, GraphicsUnit.Pixel);
				}
			}
		}

		public override void DrawSplitter(Graphics g, Rectangle r, bool expanded)
		{
			// Centers a 45-pixel grip horizontally: for r.X = 0 and r.Width = 200 it starts at x =
			// 77. For a narrower r the offset goes negative, e.g. (30 - 45) / 2 = -7.
			Rectangle rs = new Rectangle(r.X + (r.Width - 45) / 2, r.Y + 1, 45, r.Height);

			using(LinearGradientBrush brh = new LinearGradientBrush(r, HeaderColorFrom, HeaderColorTo, LinearGradientMode.Vertical))
			{
				g.FillRectangle(brh, r);
			}

			int PosX = rs.X;
			int PosY = rs.Y;

			if (expanded)
			{
				// Nine dots at a 5-pixel pitch span the 45-pixel grip, and each white dot sits one
				// pixel right of and below its black partner. The grip is drawn only while
				// expanded.
				for(int i=0; i<9; i++)
				{
					g.DrawRectangle(Pens.White, PosX + 1 + i*5, PosY + 1, 1, 1);
					g.DrawRectangle(Pens.Black, PosX + i*5, PosY, 1, 1);
				}
			}
		}

		public override void DrawFooter(Graphics g, Rectangle r)
		{
            // The footer uses the panel gradient, not the header one, and gets the same top border
            // line as a panel row.
            using (LinearGradientBrush brh = new LinearGradientBrush(r, PanelColorFrom, PanelColorTo,
                LinearGradientMode.Vertical))
			{
				g.FillRectangle(brh, r);
				using (Pen pn = new Pen(BorderColor)) g.DrawLine(pn, 1, r.Y, r.Width + 1, r.Y);
			}
		}
	
		public Color HeaderColorFrom
		{
			get{ return _headerColorFrom; }
			set{ _headerColorFrom = value; }
		}

		public Color HeaderColorTo
		{
			get{ return _headerColorTo; }
			set{ _headerColorTo = value; }
		}

		public Color HeaderTextColor
		{
			get{ return _headerTextColor;}
			set{ _headerTextColor = value;}
		}

		public Color PanelTextColor
		{
			get {return _panelTextColor;}
			set {_panelTextColor = value;}
		}

		public Color PanelColorFrom
		{
			get {return _panelColorFrom;}
			set {_panelColorFrom = value;}
		}
	
		public Color PanelColorTo
		{
			get {return _panelColorTo;}
			set {_panelColorTo = value;}
		}

		public Color PanelOverColorFrom
		{
			get {return _panelOverColorFrom;}
			set {_panelOverColorFrom = value;}
		}
	
		public Color PanelOverColorTo
		{
			get {return _panelOverColorTo;}
			set {_panelOverColorTo = value;}
		}

		public Color PanelSelectedColorFrom
		{
			get {return _panelSelectedColorFrom;}
			set {_panelSelectedColorFrom = value;}
		}
	
		public Color PanelSelectedColorTo
		{
			get {return _panelSelectedColorTo;}
			set {_panelSelectedColorTo = value;}
		}
	
		public override void DrawExpansionIndicator(Graphics g, Rectangle headerBounds, bool expanded, Rectangle expansionBounds, bool mousehover)
		{
			// Picks one of four resource images from the hover and expanded states and stretches
			// it into expansionBounds; headerBounds goes only to the base call.
			base.DrawExpansionIndicator(g, headerBounds, expanded, expansionBounds, mousehover);

			if (mousehover)
			{
				if (expanded)
					g.DrawImage(Resources.NavBar_Collapse_Hover, expansionBounds);
				else
					g.DrawImage(Resources.NavBar_Expand_Hover, expansionBounds);
			}
			else
			{
				if (expanded)
					g.DrawImage(Resources.NavBar_Collapse_XP, expansionBounds);
				else
					g.DrawImage(Resources.NavBar_Expand_XP, expansionBounds);
			}
		}

		public override void DrawCollapsedArea(Graphics g, Rectangle r, ExNavigationPanel selectedPanel, bool mouseHover, bool mouseDown)
		{
			 base.DrawCollapsedArea(g,r,selectedPanel, mouseHover, mouseDown);

            Rectangle r1;
            Color border;

            // The frame is inset 2 pixels from the top-left and is 5 pixels smaller overall, so an
            // r of 30 by 300 at the origin gives 25 by 295 at (2, 2).
            r1 = new Rectangle(r.X + 2, r.Y + 2, r.Width - 5, r.Height - 5);
            // On hover the frame uses its own border color, black text and a gradient fill, and
            // pressing switches the text to its pressed color. Without hover, the border and the
            // text both use the preset border color over a flat fill.
            border = mouseHover ? Color.FromArgb(255, 189, 105) : _borderColor;
            Color txtColor = mouseHover ? Color.Black : _borderColor;

            if (mouseHover)
            {
                if (mouseDown) txtColor = Color.FromArgb(99, 33, 33);

                using (LinearGradientBrush brh = new LinearGradientBrush(r1, Color.FromArgb(255, 244, 203),
                    Color.FromArgb(255, 220, 119), LinearGradientMode.Vertical))
                    g.FillRectangle(brh, r1);
            }
			else
            {
                using (SolidBrush brh = new SolidBrush(Color.FromArgb(233, 233, 244)))
                    g.FillRectangle(brh, r1);
            }

            using (Pen pn = new Pen(border)) g.DrawRectangle(pn, r1);

            using (SolidBrush brht = new SolidBrush(txtColor))
            {
                // Measures the selected panel's caption as vertical text, at most r.Height wide,
                // in 13 pt bold of the panel's font family.
                Font f = new Font(selectedPanel.Font.FontFamily, 13, FontStyle.Bold);
                StringFormat sf = new StringFormat();
                sf.FormatFlags |= StringFormatFlags.DirectionVertical;

                SizeF sz = g.MeasureString(selectedPanel.Text, f, r.Height, sf);

                // Moves the origin to the text width and below the vertical middle, then turns 180
                // degrees so the vertical text reads bottom to top inside the strip.
                g.TranslateTransform(sz.Width, r.Height / 2 + (sz.Height / 2) + 24);
                g.RotateTransform(180);

                // The caption is skipped unless it fits in the strip height minus 24; for an
                // r.Height of 200 it must be shorter than 176.
                if (r.Height - 24 > sz.Height)
                    g.DrawString(selectedPanel.Text, f, brht, -7, 0, sf);

				// ResetTransform clears every transform on g, including any that was set before
				// this call, not only the translate and rotate above.
				g.ResetTransform();
				f.Dispose();
				sf.Dispose();
			}			
		}
	}
}
