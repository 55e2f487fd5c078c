using System;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// This class represents the event arguments which will be sent when user 
    /// clicks on a row.
    /// </summary>
    public class RowEventArgs :  EventArgs
    {
        /// <summary>
        /// Row that was clicked by user.
        /// </summary>
        protected TreeListRow row;



        /// <summary>
        /// This property allows you to see the row that was clicked by user.
        /// </summary>
        public TreeListRow Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }



        /// <summary>
        /// Creates a RowEventArgs object and sets the private row field.
        /// </summary>
        /// <param name="row"></param>
        public RowEventArgs(TreeListRow row)
            : base()
        {
            this.row = row;
        }
    }
}
