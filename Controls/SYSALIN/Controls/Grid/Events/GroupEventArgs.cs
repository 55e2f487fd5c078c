/*
 * Event data carrying one TreeListGroup from the constructor; the public setter lets it be
 * replaced later, and subclasses can reach the protected field directly.
 */
using System;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    public class GroupEventArgs : EventArgs 
    {
        protected TreeListGroup group;
        
        public TreeListGroup Group
        {
            get
            {
                return group;
            }
            set
            {
                this.group = value;
            }
        }

        public GroupEventArgs(TreeListGroup group)
        {
            this.group = group;
        }
    }
}
