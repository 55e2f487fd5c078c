/*
 * Event data for a cell change that handlers can veto. It carries the proposed new value, a cancel
 * flag and an error message.
 */
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// Provides data for cancellable cell-related
    /// events
    /// </summary>
    public class CellCancelEventArgs : CellEventArgs
    {
        //Private members
        private bool cancel;
        private object newValue;
        private string error;

        public object NewValue
        {
            get { return this.newValue; }
            set { this.newValue = value; }
        }

        public bool Cancel
        {
            get { return this.cancel; }
            // Cancel latches: once true, any later assignment, including false, is ignored. For
            // example, setting true and then false leaves it true.
            set
            {
                //Cancel flag can be turned on only manually
                //by event consumer
                if (!this.cancel)
                    this.cancel = value;
            }
        }

        public string Error
        {
            get { return this.error; }
            set { this.error = value; }
        }

        public CellCancelEventArgs(TreeListCell cell, object newValue) :
            base(cell)
        {
            this.cell = cell;
            this.newValue = newValue;
            // Error starts as an empty string, not null.
            this.error = "";
        }
    }
}
