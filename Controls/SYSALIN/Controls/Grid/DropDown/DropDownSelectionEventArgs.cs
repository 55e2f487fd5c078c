/*
 * Event arguments passing one drop-down selection, fixed at construction and read-only afterwards.
 */
using System;

namespace SYSALIN.Controls.Grid.DropDown
{
    public class DropDownSelectionEventArgs : EventArgs
    {
        private DropDownSelection selection;
        public DropDownSelection Selection
        {
            get 
            {
                return this.selection;
            }
        }

        public DropDownSelectionEventArgs(DropDownSelection selection)
        {
            this.selection = selection;
        }
    }
}
