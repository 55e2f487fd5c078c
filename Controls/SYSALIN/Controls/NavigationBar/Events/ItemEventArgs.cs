/*
 * Carries a single Item to event handlers, set at construction and exposed read-only.
 */
using System;

namespace SYSALIN.Controls.NavigationBar.Events
  {
  public class ItemEventArgs : EventArgs
    {
    private Item item;

    public ItemEventArgs(Item item)
      {
      this.item = item;
      }

    public Item Item
      {
      get
        {
        return item;
        }
      }
    }
  }
