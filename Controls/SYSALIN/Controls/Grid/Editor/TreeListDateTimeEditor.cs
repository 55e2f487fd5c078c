/*
 * Hosts a short-format date picker inside a grid cell. Initialize stores the controller, takes the
 * grid's font, and centres the picker vertically around the grid's text height. Data ignores any
 * value that is not a DateTime, so the picker keeps its current date. ApplyEdit writes the picked
 * date to the controller's cell. Key presses are passed to the grid view before the picker's own
 * handling. Initialize must run first, because every other member reads the controller.
 */
using SYSALIN.Controls.Grid.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Editor {
	[ToolboxItem(false)]
	public class TreeListDateTimeEditor : DateTimePicker, ITreeListEditor {
		#region Privates
		private EditorController controller;
		#endregion
		#region Constructors
		public TreeListDateTimeEditor() {
			this.Format = DateTimePickerFormat.Short;
		}
		#endregion
		#region Overrides
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			var key = (Keys)(int)msg.WParam;
			// Arrow keys are not taken as command keys and go on to the picker's normal key
			// handling.
			if (key == Keys.Down || key == Keys.Up || key == Keys.Left || key == Keys.Right) {
				return false;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		#region Properties
		public object Data {
			get {
				return this.Value;
			}
			set {
				if (value is DateTime) {
					this.Value = (DateTime)value;
				}
			}
		}
		#endregion
		#region Methods
		public void Initialize(EditorController controller) {
			this.controller = controller;
			this.Font = this.controller.TreeListView.Font;

			var host = controller.Host;
			// For example, a host 24 high with TextHeight 14 gives 12 - 7 = 5.
			int center = (int)((host.Bounds.Height / 2.0) - (controller.TreeListView.TextHeight / 2.0));
			// With center 5 and a host 24 high, the picker runs from y 1 to 19, a height of 18. It
			// is inset 2 from the left edge.
			this.Bounds = Rectangle.FromLTRB(2, center - 4, host.Bounds.Width, host.Bounds.Height - center);
		}
		public void ApplyEdit() {
			this.controller.Cell.Value = this.Data;
		}
		public void BeginEdit() { }
		public void CancelEdit() { }
		#endregion
		#region Properties
		public TreeListCell Cell {
			get {
				return this.controller.Cell;
			}
		}
		#endregion

		protected override void OnKeyDown(KeyEventArgs e) {
			this.controller.TreeListView.OnEditorKeyDown(this, e);
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			this.controller.TreeListView.OnEditorKeyUp(this, e);
			base.OnKeyUp(e);
		}
	}
}
