using System;
using System.Collections;
using System.Collections.Generic;

namespace SYSALIN.Controls.Grid.Repeater
{
    public class RepeaterItemCollection : IEnumerable<RepeaterItem>
    {
        #region Members.

        private ExRepeater repeater;
        private List<RepeaterItem> items;

        #endregion

        #region Constructors.

        public RepeaterItemCollection(ExRepeater repeater)
        {
            items = new List<RepeaterItem>();
            this.repeater = repeater;
        }

        #endregion

        #region Methods.

        public IEnumerator<RepeaterItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Add an item to the repeater.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(RepeaterItem item)
        {
            item.SetRepeater(repeater);
            items.Add(item);
            repeater.Invalidate();
        }

        /// <summary>
        /// Remove an item from the repeater.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public void Remove(RepeaterItem item)
        {
            if (items.Remove(item))
                item.SetRepeater(null);
        }

        /// <summary>
        /// Does the repeater contain the ite.
        /// </summary>
        /// <param name="item">The item to check for.</param>
        /// <returns>True if the item belongs to the repeater, otherwise false.</returns>
        public bool Contains(RepeaterItem item)
        {
            return items.Contains(item);
        }

        /// <summary>
        /// Returns the amount of items in the repeater.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Clear all items.
        /// </summary>
        internal void Clear()
        {
            foreach (RepeaterItem item in items)
                item.SetRepeater(null);
            items.Clear();
        }

        /// <summary>
        /// Clear the current selection.
        /// </summary>
        internal void InternalClearSelection()
        {
            foreach (RepeaterItem item in items)
            {
                item.SetSelection(false);
            }
        }
        #endregion
    }
}
