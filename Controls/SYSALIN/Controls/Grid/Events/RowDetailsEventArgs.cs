/*
 * Event data that hands a handler a row together with a Graphics surface and a bounds rectangle;
 * only code in this assembly can construct it, and all three values are read-only afterwards.
 */
using System;
using System.Drawing;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    public class RowDetailsEventArgs : EventArgs
    {
		private TreeListRow row;
		private Graphics graphics;
		private Rectangle bounds;

		internal RowDetailsEventArgs(TreeListRow row, Graphics g, Rectangle bounds)
		{
			this.row = row;
			this.graphics = g;
			this.bounds = bounds;
		}

		public Graphics Graphics
		{
			get { return this.graphics; }
		}
		
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}

		public TreeListRow Row
		{
			get { return this.row; }
		}
	}
}
