/*
 * The special keys of the on-screen keyboard's standard layout: a spacer, shift, backspace,
 * space and enter. Each is a Key with its caption and SendKeys code; shift switches the
 * keyboard's upper state instead of sending text.
 */
using System.Drawing;

namespace SYSALIN.Controls.Grid.Input {
	/// <summary>
	/// A gap in a row: takes its width and draws nothing.
	/// </summary>
	public class EmptyKey : Key {
		public EmptyKey(int width) : base(width) { }

		public override void OnPaint(Graphics g, UpperState uppered, Color backColor, Color backColorPressed, Color foreColor, Color foreColorPressed, Font font) { }
	}

	/// <summary>
	/// SHIFT: each press moves the keyboard to its next upper state (upper, permanent, none).
	/// </summary>
	public class ShiftKey : Key {
		public ShiftKey(int width, Color backColor) : base("\u21E7", "\u21E7", "", width, DEFAULT_HEIGHT, backColor) { }

		public override void OnKeyDown(Keyboard keyboard) {
			keyboard.SetNextUpperState();
		}
	}

	public class BackspaceKey : Key {
		public BackspaceKey(int width, Color backColor) : base("\u2190", "", "{BACKSPACE}", width, DEFAULT_HEIGHT, backColor) { }
	}

	public class SpaceKey : Key {
		public SpaceKey(int width) : base(" ", "", " ", width, DEFAULT_HEIGHT, Color.Empty) { }
	}

	public class EnterKey : Key {
		public EnterKey(int width) : this(width, Color.Empty) { }

		public EnterKey(int width, Color backColor) : base("\u21B5", "", "{ENTER}", width, DEFAULT_HEIGHT, backColor) { }
	}
}
