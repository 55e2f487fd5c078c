using System;
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// Type used for the tooltip event.
    /// </summary>
    public class ToolTipEventArgs : EventArgs
    {
        private string text;
        private Point location;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public ToolTipEventArgs(string text, int x, int y)
        {
            this.text = text;
            this.location = new Point(x,y);
        }


        /// <summary>
        /// Returns or sets the tooltip text.
        /// </summary>
        public string Text { get { return text; } set { text = value; } }


        /// <summary>
        /// Returns or sets the location to show the tooltip.
        /// </summary>
        public Point Location { get { return location; } set { location = value; } }

    }
}
