/*
 * Holds the groups under one parent group, or at the top level, of a view, with one group per
 * distinct value. A dictionary from value to group sits beside the list so that a repeated value
 * finds its group. Add either counts a value again or appends a new group, and inserting through
 * List triggers OnInsert, which gives each group the collection's parent. Sorting reads the view's
 * current sort column on every Compare call, so the order follows whatever column is current when
 * ApplySort runs.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using System.Collections.Generic;

namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListGroupCollection : CollectionBase, IComparer
    {
        #region Fields

        private TreeListView treeListView;

        #endregion

        #region Properties

        private TreeListGroup parentGroup;
        /// <summary>
        /// Gets or sets the parent group
        /// </summary>
        public TreeListGroup ParentGroup
        {
            get { return this.parentGroup; }
            internal set { this.parentGroup = value; }
        }

        private Dictionary<object, TreeListGroup> groupKeys;
        /// <summary>
        /// An index outside 0..Count-1 returns null instead of throwing.
        /// </summary>
        public TreeListGroup this[int index]
        {
            get
            {
                if (index < 0 || index >= this.List.Count)
                {
                    return null;
                }
                else
				{
                return (TreeListGroup)this.List[index];
                }
            }
        }

        #endregion

        public TreeListGroupCollection(TreeListView treeListView)
        {
            groupKeys = new Dictionary<object, TreeListGroup>();
            this.treeListView = treeListView;
        }

        public TreeListGroupCollection(TreeListGroup parentGroup, TreeListView treeListView)
            : this(treeListView)
        {
            this.parentGroup = parentGroup;
            // The parent group is given the same view as this collection.
            this.parentGroup.TreeListView = this.treeListView;
        }

        #region Add/Insert

        /// <summary>
        /// Adds the group, or increments the count of the existing group with the same value.
        /// </summary>
        /// <param name="group"></param>
        public TreeListGroup Add(TreeListGroup group)
        {
            // Groups are matched by Value, so adding groups valued A, B, A leaves two groups: A
            // with Count 2 and B with Count 1. The duplicate passed in is dropped and the stored
            // group is returned, so callers must use the return value. A null Value makes the
            // dictionary throw ArgumentNullException.
            if (this.groupKeys.ContainsKey(group.Value))
            {
                group = this.groupKeys[group.Value];
                group.Count++;
            }
            else
            {
                groupKeys.Add(group.Value, group);
                // The index equals Count, so new groups are appended in first-seen order, and
                // going through List fires OnInsert.
                int index = this.Count;
                group.TreeListView = this.treeListView;
                group.Count = 1;
                this.Insert(index, group);
            }

            return group;
        }

        internal void Insert(int index, TreeListGroup group)
        {
            this.List.Insert(index, group);
        }
        #endregion

        protected override void OnInsert(int index, object value)
        {
            base.OnInsert(index, value);
            TreeListGroup group = value as TreeListGroup;

			group.ParentGroup = this.ParentGroup;

        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            this.groupKeys.Clear();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            TreeListGroup group = value as TreeListGroup;
            TreeListGroup stored;
            if (group != null && group.Value != null && this.groupKeys.TryGetValue(group.Value, out stored) && stored == group)
            {
                this.groupKeys.Remove(group.Value);
            }
        }

        #region Sorting
        /// <summary>
        /// Sorts the groups by the current sort column
        /// </summary>
        internal void ApplySort()
        {
            (this.InnerList).Sort(this);
        }

        public int Compare(object x, object y)
        {
            //sort the treelist

            TreeListGroup xGroup = x as TreeListGroup;
            TreeListGroup yGroup = y as TreeListGroup;
            TreeListColumn sortColumn = this.treeListView.SortColumn;

            // With no sort column, or a column with no direction, every pair compares equal and
            // the order is left to the sort.
            if (sortColumn == null || sortColumn.SortDirection == SortOrder.None)
            {
                return 0;
            }
            else
            {

                    IComparable xComp = xGroup.Value as IComparable;
                    int comparison = xComp.CompareTo(yGroup.Value);
                    // Descending negates the result: if "A".CompareTo("B") is -1, descending
                    // returns 1 and B sorts first.
                    if (sortColumn.SortDirection == SortOrder.Ascending)
                    {
                        return comparison;
                    }
                    else
                    {
                        return comparison * -1;
                    }

            }
        }
        #endregion

    }
}
