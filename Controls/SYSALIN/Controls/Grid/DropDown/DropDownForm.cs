/*
 * Borderless form, kept out of the taskbar, that hides itself when the application loses
 * activation by watching WM_ACTIVATEAPP in its window procedure.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace SYSALIN.Controls.Grid.DropDown
{
	/// <summary>
	/// Summary description for DropDownForm.
	/// </summary>
	public class DropDownForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private const int WM_ACTIVATEAPP = 0x1C;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer erstellter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DropDownForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ClientSize = new System.Drawing.Size(294, 208);
			this.ControlBox = false;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DropDownForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "DropDownForm";
			this.ResumeLayout(false);

		}
		#endregion


		public DropDownForm()
		{
			InitializeComponent();
		}

		protected override void WndProc(ref Message msg)
		{
			if (msg.Msg == WM_ACTIVATEAPP)
			{
				// WParam is zero when the application is being deactivated, so the form hides; the
				// message still goes on to the base handler below.
				if (msg.WParam.ToInt32() == 0)
				{
					this.Hide();
				}
			}

			base.WndProc(ref msg);
		}
	}
}
