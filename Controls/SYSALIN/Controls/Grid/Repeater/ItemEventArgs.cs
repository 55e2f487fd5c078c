/*
 * Event data carrying one RepeaterItem; the item is fixed when the object is built and is exposed
 * only through the read-only Item property.
 */
using System;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Repeater
{
    public class ItemEventArgs : EventArgs
    {
        #region Members.

        RepeaterItem item;
        #endregion

        #region Constructors.

        public ItemEventArgs(RepeaterItem item)
        {
            this.item = item;
        }
        #endregion

        #region Properties.

        public RepeaterItem Item
        {
            get
            {
                return item;
            }
        }
        #endregion
    }
}
