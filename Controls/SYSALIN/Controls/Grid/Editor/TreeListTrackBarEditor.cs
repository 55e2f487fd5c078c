/*
 * Hosts a slider inside a grid cell so the user can pick a whole number. Initialize stores the
 * controller and sizes the slider to fill the host. Data converts between the slider position and
 * the cell value, and ApplyEdit writes the position back to the controller's cell. Key events go
 * to the grid view before the slider's own handling. Initialize must run before ApplyEdit, Cell or
 * any key event, because they all read the stored controller.
 */
using SYSALIN.Controls.Grid.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Editor {
	[ToolboxItem(false)]
	public class TreeListTrackBarEditor : TrackBar, ITreeListEditor {
		#region Privates
		private EditorController controller;
		#endregion
		#region Constructors
		public TreeListTrackBarEditor() {
			this.AutoSize = false;
			this.TickStyle = TickStyle.None;
		}
		#endregion
		#region Overrides
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// The key comes from WParam, so any modifier in keyData is ignored and an arrow with
			// Shift or Ctrl is still not treated as a command key.
			var key = (Keys)(int)msg.WParam;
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
				// Convert.ToInt32 rounds fractional numbers and throws on text that is not a
				// number. TrackBar.Value throws when the result falls outside Minimum to Maximum.
				this.Value = Convert.ToInt32(value);
			}
		}
		#endregion
		#region Methods
		public void Initialize(EditorController controller) {
			this.controller = controller;

			var host = controller.Host;
			this.Bounds = Rectangle.FromLTRB(0, 0, host.Bounds.Width, host.Bounds.Height);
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
