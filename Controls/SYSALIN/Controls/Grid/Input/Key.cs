/*
 * Models one key of an on-screen keyboard: its normal and shifted captions, a key code, optional
 * colours, a size and a position, and a pressed flag. The keyboard positions each key through
 * SetBounds and sets Pressed, then calls OnPaint, which fills the bounds and centres the caption.
 * A colour left as Color.Empty on the key falls back to the colour the keyboard passes in. The
 * virtual OnKeyDown, OnKeyUp, DrawText and DrawBackground do nothing special here and exist to be
 * overridden.
 */
using System.Drawing;





namespace SYSALIN.Controls.Grid.Input {
	public class Key {

		/// <summary>
		/// Size used by the constructors that take no width or height.
		/// </summary>
		public const int DEFAULT_WIDTH = 12;
		public const int DEFAULT_HEIGHT = 12;

		private string text = null;	// TEXT
		private string upperText;	// UPPER TEXT
		private string keyCode = null;	// KEYCODE
		private Rectangle bounds = Rectangle.Empty;
		private bool pressed = false;
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private Color backColorPressed = Color.Empty;
		private Color foreColorPressed = Color.Empty;
		private int width = DEFAULT_WIDTH;
		private int height = DEFAULT_HEIGHT;

		private int x;
		private int y;
		/// <summary>
		/// Starts at -1 and is only read back through KeySet.
		/// </summary>
		private int keySet = -1;



		#region " PROPERTIES "
		/// <summary>
		/// THE TEXT OF THE KEY
		/// </summary>
		public string Text {
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Falls back to Text when no upper caption was given, so a key with upperText null or ""
		/// shows the same caption in both shift states.
		/// </summary>
		public string UpperText {
			get {
				if (string.IsNullOrEmpty(upperText)) {
					return text;
				} else {
					return upperText;
				}
			}
			set { upperText = value; }
		}

		/// <summary>
		/// THE KEYCODE OF THE KEY
		/// </summary>
		public string KeyCode {
			get { return keyCode; }
			set { keyCode = value; }
		}

		/// <summary>
		/// THE BACKCOLOR OF THE KEY
		/// </summary>
		public Color BackColor {
			get { return backColor; }
			set { backColor = value; }
		}

		/// <summary>
		/// THE FORECOLOR OF THE KEY
		/// </summary>
		public Color ForeColor {
			get { return foreColor; }
			set { foreColor = value; }
		}

		/// <summary>
		///  THE BACKCOLOR WHEN THE KEY IS PRESSED
		/// </summary>
		public Color BackColorPressed {
			get { return backColorPressed; }
			set { backColorPressed = value; }
		}

		/// <summary>
		///  THE FORECOLOR WHEN THE KEY IS PRESSED
		/// </summary>
		public Color ForeColorPressed {
			get { return foreColorPressed; }
			set { foreColorPressed = value; }
		}

		internal bool Pressed {
			get { return pressed; }
			set { pressed = value; }
		}
		/// <summary>
		/// Read-only; only SetBounds changes it, so it stays Rectangle.Empty until the keyboard
		/// lays the key out, and OnPaint draws nothing until then.
		/// </summary>
		public Rectangle Bounds {
			get { return bounds; }
		}
		#endregion




		#region " INITIALIZATION "
		/// <summary>
		/// INIT KEY
		/// </summary>
		public Key(string text, string upperText, Color backColor) : this(text, upperText, "", backColor) {}
		/// <summary>
		/// A key without captions and colour, of the given width (e.g. a key whose Text and KeySet
		/// are set afterwards).
		/// </summary>
		public Key(int width) : this("", "", "", width, DEFAULT_HEIGHT, Color.Empty) { }
		/// <summary>
		/// A key that sends its caption; the colour comes from the keyboard.
		/// </summary>
		public Key(string text, string upperText) : this(text, upperText, "", Color.Empty) { }
		/// <summary>
		/// A key that sends keyCode (SendKeys syntax) instead of its caption.
		/// </summary>
		public Key(string text, string upperText, string keyCode) : this(text, upperText, keyCode, Color.Empty) { }
		/// <summary>
		/// Passes DEFAULT_WIDTH and DEFAULT_HEIGHT, so a key made this way is 12 by 12. The
		/// three-argument constructor also passes "" as the key code.
		/// </summary>
		public Key(string text, string upperText, string keyCode, Color backColor) : this(text, upperText, keyCode, DEFAULT_WIDTH, DEFAULT_HEIGHT, backColor) { }


		public Key(string text, string upperText, string keyCode, int width, int height, Color backColor) {
			this.text = text;
			this.upperText = upperText;
			this.keyCode = keyCode;
			this.width = width;
			this.height = height;
			this.backColor = backColor;
		}


		#endregion




		#region " KEY PRESSED METHODS "
		/// <summary>
		/// KEY PRESSED
		/// </summary>
		/// <springs name="keyboard">THE ONSCREEN KEYBOARD</springs>
		public virtual void OnKeyDown(Keyboard keyboard) { }


		/// <summary>
		/// KEY RELEASED
		/// </summary>
		/// <springs name="keyboard">THE ONSCREEN-KEYBOARD</springs>
		public virtual void OnKeyUp(Keyboard keyboard) { }
		#endregion






		/// <summary>
		/// Internal: only code in the same assembly can place the key; X and Y are stored apart and
		/// are not synced with these bounds.
		/// </summary>
		internal void SetBounds(Rectangle bounds) {
			this.bounds = bounds;
		}





		#region " PROPERTIES "
		public int Width {
			get {
				return width;
			}
			set {
				width = value;
			}
		}

		public int Height {
			get {
				return height;
			}
			set {
				height = value;
			}
		}

		public int X {
			get {
				return x;
			}
			set {
				x = value;
			}
		}

		public int Y {
			get {
				return y;
			}
			set {
				y = value;
			}
		}

		public int KeySet {
			get {
				return keySet;
			}
			set {
				keySet = value;
			}
		}
		#endregion




		#region " DRAWING METHODS "
		/// <summary>
		/// THE KEY IS DRAWN
		/// </summary>
		/// <springs name="g">THE GRAPHICS OBJECT OF THE ONSCREEN-KEYBOARD</springs>
		/// <springs name="pressed">IS THE KEY MARKED AS PRESSED? THIS AFFECTS THE DRAWING</springs>
		/// <springs name="uppered">IF THE KEY IS MARKED TO BE UPPERED, THIS METHOD CAN BE USED TO DRAW THE UPPERED-TEXT</springs>
		/// <springs name="backColor">BACKGROUND-COLOR OF THE KEYBOARD (IN-KEY-COLORS ARE TAKEN AS A PRIORITY!)</springs>
		/// <springs name="backColorPressed">BACKGROUND-COLOR WHEN A KEY IS PRESSED</springs>
		/// <springs name="foreColor">FOREGROUND-COLOR OF THE KEYBOARD (IN-KEY-COLORS ARE TAKEN AS A PRIORITY!)</springs>
		/// <springs name="foreColorPressed">FOREGROUND-COLOR OF A KEY WHEN IT'S PRESSED</springs>
		/// <springs name="font">THE FONT OF THE KEYBOARD</springs>
		public virtual void OnPaint(Graphics g, UpperState uppered, Color backColor, Color backColorPressed, Color foreColor, Color foreColorPressed, System.Drawing.Font font) {
			// Skips all drawing while the bounds are empty.
			if (bounds.IsEmpty == false) {
				// Colours set on the key win; for example, a key with BackColor left Empty on a
				// keyboard passing Color.Gray fills gray, while a key with its own Color.White
				// fills white.
				Color backColorDraw = (BackColor.IsEmpty ? backColor : BackColor);
				Color backColorPressedDraw = (BackColorPressed.IsEmpty ? backColorPressed : BackColorPressed);
				Color foreColorDraw = (ForeColor.IsEmpty ? foreColor : ForeColor);
				Color foreColorPressedDraw = (ForeColorPressed.IsEmpty ? foreColorPressed : ForeColorPressed);

				// The background is filled before the text so the caption is not covered. Both
				// calls use the Pressed property to choose between pressed and normal colours.
				DrawBackground(g, Pressed, backColorPressedDraw, backColorDraw, uppered);
				DrawText(g, Pressed, foreColorPressedDraw, foreColorDraw, uppered, font);
			}
		}



		/// <summary>
		/// DRAW THE TEXT OF THE KEY
		/// </summary>
		/// <springs name="g">GRAPHICS</springs>
		/// <springs name="pressed">IS THE KEY MARKED AS PRESSED?</springs>
		/// <springs name="foreColorPressed">FORECOLOR WHEN BEING PRESSED</springs>
		/// <springs name="foreColor">FORECOLOR</springs>
		/// <springs name="uppered">IF THE KEY IS UPPERED, SHOW THE UPPERED TEXT</springs>
		/// <springs name="font">THE FONT OF THE KEYBOARD</springs>
		protected virtual void DrawText(Graphics g, bool pressed, Color foreColorPressed, Color foreColor, UpperState uppered, Font font) {
			using (SolidBrush brFore = new SolidBrush(pressed ? foreColorPressed : foreColor))
			using (StringFormat drawFormat = new StringFormat()) {
				drawFormat.Alignment = StringAlignment.Center;
				drawFormat.LineAlignment = StringAlignment.Center;
				// Both Upper and UpperPermanent show UpperText; any other UpperState shows Text.
				bool showUppered = uppered == UpperState.Upper || uppered == UpperState.UpperPermanent;
				// The centred StringFormat places the caption in the middle of the bounds on both
				// axes.
				g.DrawString((showUppered ? UpperText : Text), font, brFore, bounds, drawFormat);
			}
		}



		/// <summary>
		/// DRAW THE BACKGROUND OF THE KEY
		/// </summary>
		/// <springs name="g">GRAPHICS</springs>
		/// <springs name="pressed">IS THE KEY MARKED AS PRESSED?</springs>
		/// <springs name="backColorPressed">BACKCOLOR WHEN BEING PRESSED</springs>
		/// <springs name="backColor">BACKCOLOR</springs>
		/// <springs name="uppered">IF THE KEY IS UPPERED, SHOW THE UPPERED TEXT</springs>
		protected virtual void DrawBackground(Graphics g, bool pressed, Color backColorPressed, Color backColor, UpperState uppered) {
			using (SolidBrush brBack = new SolidBrush(pressed ? backColorPressed : backColor)) {
				g.FillRectangle(brBack, bounds);
			}
		}
		#endregion
	}
}
