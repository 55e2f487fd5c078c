using System;
using System.Windows.Forms;

namespace SYSALIN.Controls.NavigationBar
{
	/// <summary>
	/// The borderless pop-up form that shows the selected panel's content beside a collapsed
	/// ExNavigationBar. It hides itself through the bar (which takes the content back) as soon as
	/// it loses the focus.
	/// </summary>
	public class NavigationBarForm : Form
	{
		private ExNavigationBar _navigationBar;

		public NavigationBarForm()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
		}

		/// <summary>
		/// Gets or sets the navigation bar the form belongs to
		/// </summary>
		public ExNavigationBar NavigationBar
		{
			get { return _navigationBar; }
			set { _navigationBar = value; }
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (_navigationBar != null)
				_navigationBar.HideForm();
		}
	}
}
