/*
 * Carries a row for a cancellable event; once Cancel is set to true, later sets are ignored, so no
 * handler can undo a cancel.
 */
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Events
{
  public class RowCancelEventArgs : RowEventArgs
  {
    protected bool cancel;

    public RowCancelEventArgs(TreeListRow row) : base(row)
    {
      cancel = false;
    }

    public bool Cancel
    {
      get { return cancel; }
      set
      {
        if (cancel == true)
        {
          return;
        }
        cancel = value;
      }
    }
  }
}
