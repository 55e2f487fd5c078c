/*
 * Event data that carries the grid cell an event is about; derived classes can set the protected
 * field directly.
 */
using System;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// Base class for event arguments related to cell
    /// events.
    /// </summary>
    public class CellEventArgs : EventArgs
    {
        //Protected members
        protected TreeListCell cell;

        /// <summary>
        /// Gets or sets related cell
        /// </summary>
        public TreeListCell Cell
        {
            get { return this.cell; }
            set { this.cell = value; }
        }

        /// <summary>
        /// The cell is stored as given; null is not checked.
        /// </summary>
        public CellEventArgs(TreeListCell cell)
        {
            this.cell = cell;
        }
    }
}
