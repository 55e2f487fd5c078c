/*
 * Draws an on-screen keyboard made of switchable key sets and turns mouse presses into keystrokes
 * sent with SendKeys. The constructor builds two default sets and lays their keys out in abstract
 * units. OnPaint scales those units to the control size and stores each key's pixel bounds, which
 * HitTest uses on mouse down. Mouse down marks the key pressed, raises KeyDown and sends text
 * unless the event is cancelled or the key switches sets. Mouse up switches the set, drops
 * one-shot upper case and raises KeyUp.
 */
using System;
using WinForm = System.Windows.Forms;
using Forms  = System.Windows.Forms;
using Draw   = System.Drawing;
using Colletions = System.Collections.Generic;
using ComponentModel = System.ComponentModel;


namespace SYSALIN.Controls.Grid.Input
{
	public class Keyboard
		: WinForm.Control
	{
		#region Members
		private ComponentModel.IContainer components;

		private Colletions.List<KeySet> keySets;
		/// <summary>
		/// Index into keySets of the set that is painted and hit-tested; the CurrentKeySet setter
		/// keeps it within range.
		/// </summary>
		private int currentKeySet;

		/// <summary>
		/// Key colors handed to each Key.OnPaint call, together with ForeColor and Font.
		/// </summary>
		Draw.Color keyBackColor;
		Draw.Color keyBackColorPressed;
		Draw.Color foreColorPressed;
		#endregion

		#region Ctor & Initialization
		public Keyboard()
		{
			this.keySets = new Colletions.List<KeySet>();
			keyBackColor = Draw.Color.FromArgb(45, 45, 60);
			keyBackColorPressed = Draw.Color.White;
			foreColorPressed = Draw.Color.Black;

			// Margins in pixels around the key area; they are set before any layout or paint uses
			// them.
			offSetX = 5;
			offSetY = 5;

			InitializeComponent();

			// Repaint on resize and double buffer, so the whole keyboard is redrawn as it scales.
			SetStyle(WinForm.ControlStyles.ResizeRedraw, true);
			SetStyle(WinForm.ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(WinForm.ControlStyles.AllPaintingInWmPaint, true);

			BackColor = Draw.Color.Black;
			ForeColor = Draw.Color.White;
			Font = new Draw.Font(this.Font.FontFamily, 10.0f, Draw.FontStyle.Bold);

			// Layout positions depend on the key sets, so the sets must exist before
			// SetKeyBoardBounds runs.
			AddDefaultKeySets();
			SetKeyBoardBounds();
		}

		/// <summary>
		/// Gives each key of every set a position in abstract units. X is the sum of the widths of
		/// earlier keys in the row plus one per key, and Y steps by 13 per row. For widths 10 and
		/// 10, the second key gets X 11. OnPaint later scales these units to pixels.
		/// </summary>
		private void SetKeyBoardBounds()
		{
			for (int i = 0; i < this.keySets.Count; i++)
			{
				KeySet set = keySets[i];
				int locX = 0;
				int locY = 0;
				foreach (KeyRow row in set.Rows)
				{
					locX = 0;
					foreach (Key key in row.Keys)
					{
						key.Y = locY;
						key.X = locX;

						locX += key.Width + 1;

					}
					locY += 13;
				}
			}
		}

		/// <summary>
		/// Builds set 0 with letters, shift, backspace, enter and a key that switches to set 1.
		/// Builds set 1 with symbols, a numeric block and a key that switches back to set 0.
		/// EmptyKey entries act as spacers of the given width.
		/// </summary>
		private void AddDefaultKeySets()
		{
			Draw.Color specKeyBack = Draw.Color.FromArgb(70, 70, 80);
			Draw.Color upperBack = Draw.Color.FromArgb(25, 25, 33);

			//KeySet 1 (De)
			KeySet set1 = new KeySet();

			KeyRow row1_1 = new KeyRow();

			row1_1.Add(new Key("q", "Q"));
			row1_1.Add(new Key("w", "W"));
			row1_1.Add(new Key("e", "E"));
			row1_1.Add(new Key("r", "R"));
			row1_1.Add(new Key("t", "T"));
			row1_1.Add(new Key("z", "Z"));
			row1_1.Add(new Key("u", "U"));
			row1_1.Add(new Key("i", "I"));
			row1_1.Add(new Key("o", "O"));
			row1_1.Add(new Key("p", "P"));

			set1.Rows.Add(row1_1);

			KeyRow row1_2 = new KeyRow();
			row1_2.Add(new EmptyKey(6));
			row1_2.Add(new Key("a", "A"));
			row1_2.Add(new Key("s", "S"));
			row1_2.Add(new Key("d", "D"));
			row1_2.Add(new Key("f", "F"));
			row1_2.Add(new Key("g", "G"));
			row1_2.Add(new Key("h", "H"));
			row1_2.Add(new Key("j", "J"));
			row1_2.Add(new Key("k", "K"));
			row1_2.Add(new Key("l", "L"));

			set1.Rows.Add(row1_2);

			KeyRow row1_3 = new KeyRow();

			row1_3.Add(new ShiftKey(19, upperBack));
			row1_3.Add(new Key("y", "Y"));
			row1_3.Add(new Key("x", "X"));
			row1_3.Add(new Key("c", "C"));
			row1_3.Add(new Key("v", "V"));
			row1_3.Add(new Key("b", "B"));
			row1_3.Add(new Key("n", "N"));
			row1_3.Add(new Key("m", "M"));
			row1_3.Add(new BackspaceKey(12, upperBack));

			set1.Rows.Add(row1_3);

			KeyRow row1_4 = new KeyRow();

			// Setting KeySet makes this key switch to set 1 on release instead of sending text.
			Key numberKey1 = new Key(19);
			numberKey1.Text = "?123";
			numberKey1.KeySet = 1;
			numberKey1.BackColor = upperBack;

			row1_4.Add(numberKey1);
			row1_4.Add(new SpaceKey(51));
			row1_4.Add(new Key(",", ";"));
			row1_4.Add(new Key(".", ":"));
			row1_4.Add(new Key("?", "!"));
			row1_4.Add(new EnterKey(12, upperBack));

			set1.Rows.Add(row1_4);

			keySets.Add(set1);

			//KeySet 2
			KeySet set2 = new KeySet();
			KeyRow row2_1 = new KeyRow();

			row2_1.Add(new Key("#", ""));
			row2_1.Add(new Key("@", ""));
			row2_1.Add(new Key("$", ""));
			row2_1.Add(new Key("&", ""));
			row2_1.Add(new Key("'", "", ""));
			row2_1.Add(new Key("(", "", "{(}"));
			row2_1.Add(new Key(")", "", "{)}"));
			row2_1.Add(new EmptyKey(20));

			row2_1.Add(new Key("7", "", specKeyBack));
			row2_1.Add(new Key("8", "", specKeyBack));
			row2_1.Add(new Key("9", "", specKeyBack));
			row2_1.Add(new Key("+", "", "{ADD}"));

			KeyRow row2_2 = new KeyRow();

			row2_2.Add(new Key("\"", ""));
			row2_2.Add(new Key("~", "", "{~}"));
			row2_2.Add(new Key("´", "", "{´}"));
			row2_2.Add(new Key("`", "", "{`}"));
			row2_2.Add(new Key("\"", ""));
			row2_2.Add(new Key("{", "", "{{}"));
			row2_2.Add(new Key("}", "", "{}}"));
			row2_2.Add(new EmptyKey(20));

			row2_2.Add(new Key("4", "", specKeyBack));
			row2_2.Add(new Key("5", "", specKeyBack));
			row2_2.Add(new Key("6", "", specKeyBack));
			row2_2.Add(new Key("-", "", "{SUBTRACT}"));

			KeyRow row2_3 = new KeyRow();

			row2_3.Add(new Key("|", ""));
			row2_3.Add(new Key("_", ""));
			row2_3.Add(new Key(",", ""));
			row2_3.Add(new Key("=", "", "{=}"));
			row2_3.Add(new Key("?", ""));
			row2_3.Add(new Key("[", "", "{[}"));
			row2_3.Add(new Key("]", "", "{]}"));
			row2_3.Add(new EmptyKey(20));

			row2_3.Add(new Key("1", "", specKeyBack));
			row2_3.Add(new Key("2", "", specKeyBack));
			row2_3.Add(new Key("3", "", specKeyBack));
			row2_3.Add(new Key("*", "", "{MULTIPLY}"));

			KeyRow row2_4 = new KeyRow();

			// KeySet 0 returns to the letter set when this key is released.
			Key abc = new Key("...", "");
			abc.KeySet = 0;
			abc.BackColor = upperBack;
            row2_4.Add(abc);
			row2_4.Add(new Key("TAB", "", "{TAB}", upperBack));
			row2_4.Add(new BackspaceKey(12, upperBack));
			row2_4.Add(new SpaceKey(25));
			row2_4.Add(new Key("<", ""));
			row2_4.Add(new Key(">", ""));
			row2_4.Add(new EmptyKey(20));

			row2_4.Add(new Key("0", "", specKeyBack));
			row2_4.Add(new Key(".", ""));
			row2_4.Add(new EnterKey(12));
			row2_4.Add(new Key("/", "", "{DIVIDE}"));

			set2.Rows.Add(row2_1);
			set2.Rows.Add(row2_2);
			set2.Rows.Add(row2_3);
			set2.Rows.Add(row2_4);

			keySets.Add(set2);
		}

		private void InitializeComponent()
		{
			this.components = new ComponentModel.Container();
		}
		#endregion

		#region Public methods
		public void SetNextUpperState()
		{
			SetNextUpperState(GetCurrentKeySet());
		}

		/// <summary>
		/// Cycles None, Upper, UpperPermanent and back to None. Upper is cleared again by the next
		/// non-shift key release in OnMouseUp, while UpperPermanent stays.
		/// </summary>
		public void SetNextUpperState(KeySet keySet)
		{
			if (keySet.Uppered == UpperState.None)
				keySet.Uppered = UpperState.Upper;
			else if (keySet.Uppered == UpperState.Upper)
				keySet.Uppered = UpperState.UpperPermanent;
			else
				keySet.Uppered = UpperState.None;

			Invalidate();
		}


		public void ResetUpperState()
		{
			ResetUpperState(GetCurrentKeySet());
		}

		public void ResetUpperState(KeySet keySet)
		{
			keySet.Uppered = UpperState.None;
			Invalidate();
		}

		/// <summary>
		/// Searches only the current set, row by row, and returns the first key whose bounds
		/// contain the point, or null. Bounds come from the last OnPaint, so results follow the
		/// most recently painted layout.
		/// </summary>
		public Key HitTest(Draw.Point p)
		{
			KeySet keySet = this.keySets[CurrentKeySet];
			foreach (KeyRow r in keySet.Rows)
			{
				foreach (Key k in r.Keys)
				{
					if (k.Bounds.Contains(p))
						return k;
				}
			}
			return null;
		}
		#endregion

		#region Properties
		public Draw.Color KeyBackColor
		{
			get { return keyBackColor; }
			set 
			{ 
				if (keyBackColor != value)
				{
					keyBackColor = value;
					Invalidate();
				}
			}
		}
		
		public Draw.Color KeyBackColorPressed
		{
			get { return keyBackColorPressed; }
			set 
			{
				if (keyBackColorPressed != value)
				{
					keyBackColorPressed= value;
					Invalidate();
				}
			}
		}

        public Draw.Color ForeColorPressed
		{
			get { return foreColorPressed; }
			set 
			{
				if (foreColorPressed != value)
				{
					foreColorPressed= value;
					Invalidate();
				}
			}
		}

        public int CurrentKeySet
		{
			get { return currentKeySet; }
			set 
			{
                // Out-of-range values are ignored, leaving the current set unchanged.
                if (value < 0 || value >= this.keySets.Count)
                    return;

                currentKeySet = value; 
			}
		}
		#endregion

		#region Events
		public event EventHandler<KeyEventArgs> KeyUp;

		protected virtual void OnKeyUp(object sender, Key key)
		{
			if (KeyUp != null)
				KeyUp(this, new KeyEventArgs(key));
		}

		public event EventHandler<KeyCancelEventArgs> KeyDown;

		/// <summary>
		/// Returns whether the key's text may be sent. With no handlers the result is true;
		/// otherwise it is false when Cancel is set on the shared args after the handlers ran.
		/// </summary>
		protected virtual bool OnKeyDown(object sender, Key key)
		{
			if (KeyDown != null)
			{
				KeyCancelEventArgs e = new KeyCancelEventArgs(key);
				KeyDown(this, e);
				return !e.Cancel;
			}
			return true;
		}
		#endregion

		#region KeySets
		/// <summary>
		/// Recomputes the layout of every set, not just the new one.
		/// </summary>
		public void AddKeySet(KeySet keySet)
		{
			this.keySets.Add(keySet);
			SetKeyBoardBounds();
		}

		public KeySet GetCurrentKeySet()
		{
			return this.keySets[CurrentKeySet];
		}

		/// <summary>
		/// After this, a set must be added before painting or clicking, since those read
		/// keySets[CurrentKeySet].
		/// </summary>
		public void ClearKeySets()
		{
			this.keySets.Clear();
			this.currentKeySet = 0;
		}

		/// <summary>
		/// Falls back to the current set instead of failing on an out-of-range index.
		/// </summary>
		public KeySet GetkeySet(int index)
		{
			if (index < 0 || index >= this.keySets.Count)
				return GetCurrentKeySet();
			
			return this.keySets[index];
		}
		#endregion

		#region Event Implementations
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Gives the total width of a row in layout units. Each key adds its width plus one, keys
		/// wider than 12 add one more, and the final gap is dropped. Widths 10 and 19 give 11 + 21
		/// - 1 = 31.
		/// </summary>
		private int GetWidth(KeyRow row)
		{
			int width = 0;
			foreach (Key k in row.Keys)
			{
				width += k.Width;
				if (k.Width > 12)
					width++;

				width++;
			}

			if (width > 0)
				width--;
			return width;
		}

		/// <summary>
		/// Key under the last mouse down, kept so that mouse up releases the same key even if the
		/// pointer moved.
		/// </summary>
		Key currentKey;

		protected override void OnMouseDown(WinForm.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			currentKey = HitTest(e.Location);
			if (currentKey != null)
			{
				currentKey.Pressed = true;
				Invalidate();
				// The control-level KeyDown event fires before the key's own OnKeyDown, and its
				// Cancel result feeds the send decision.
				bool sendKeyToWindow = this.OnKeyDown(this, currentKey);
				currentKey.OnKeyDown(this);
				if (currentKey.KeySet != -1) //special case ", " as KeySet variable is always init with -1
					sendKeyToWindow = false;
				if (sendKeyToWindow)
					WinForm.SendKeys.Send(GetSendText(currentKey));
			}
		}

		/// <summary>
		/// A non-empty KeyCode is sent as it stands. Otherwise UpperText is used while the set is
		/// Upper or UpperPermanent, and Text when it is None.
		/// </summary>
		private string GetSendText(Key key)
		{
			if (key.KeyCode != "")
				return key.KeyCode;

			UpperState us = keySets[CurrentKeySet].Uppered;
			if (us != UpperState.None)
				return key.UpperText;

			return key.Text;
		}

		protected override void OnMouseUp(WinForm.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (currentKey != null)
			{
				currentKey.Pressed = false;
				// Set-switch keys change CurrentKeySet on release. For other keys, a one-shot
				// Upper state ends when the first non-shift key is released, while UpperPermanent
				// is kept.
				if (currentKey.KeySet != -1)
					CurrentKeySet = currentKey.KeySet;
				else if (!(currentKey is ShiftKey) && GetCurrentKeySet().Uppered == UpperState.Upper)
					GetCurrentKeySet().Uppered = UpperState.None;

				Invalidate();

				// The control's KeyUp event fires before the key's own OnKeyUp.
				OnKeyUp(this, currentKey);
				currentKey.OnKeyUp(this);
			}
		}

		int offSetX;
		int offSetY;

		protected override void OnPaint(WinForm.PaintEventArgs e)
		{
			base.OnPaint(e);
			KeySet keySet = keySets[CurrentKeySet];
			
			// The drawing area is the client size minus the margins on both sides.
			int w = Width  - 2 * this.offSetX;
			int h = Height - 2 * this.offSetY;

			// The horizontal scale maps the first row's layout width from GetWidth onto w, and
			// every other row uses the same factor.
			float sx = (float)w / (float)GetWidth(keySet.Rows[0]);
			float sy;

			foreach (KeyRow r in keySet.Rows)
			{
				// The vertical scale divides h among the rows at 13 units each. A height of 62
				// with margin 5 gives h 52, and 4 rows give sy = 52 / 52 = 1.0.
				sy = (float)h/((float)keySet.Rows.Count * 13.0f);
				foreach (Key k in r.Keys)
				{
					// Pixel bounds are stored on the key here, so HitTest sees positions only
					// after a paint.
					k.SetBounds(new Draw.Rectangle(this.offSetX + (int)(k.X * sx), offSetY + (int)(k.Y * sy),
								(int)(k.Width * sx), (int)(k.Height * sy))); 

					k.OnPaint(e.Graphics, keySet.Uppered, KeyBackColor, KeyBackColorPressed,
								this.ForeColor, ForeColorPressed, this.Font);
				}
			}
		}
		#endregion
	}
}
