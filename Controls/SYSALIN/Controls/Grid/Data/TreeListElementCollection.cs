/*
 * Holds the list elements of one TreeListView in insertion order, on top of CollectionBase. Add
 * stamps each element with the owning view before storing it. ClearAndRemoveSelection deselects
 * every element before emptying the list, so no removed element is left marked as selected.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Data;
using System.Collections;

namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListElementCollection : CollectionBase
    {
        private TreeListView treeListView;

        public TreeListElementCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public int Add(TreeListElement element)
        {
            // The new element goes at the end, so its index is the count before insertion: with
            // three elements stored, Add returns 3.
            int index = Count;
            element.TreeListView = treeListView;

            Insert(index, element);
            return index;
        }

        private void Insert(int index, TreeListElement element)
        {
            if (element == null)
                throw new ArgumentNullException("insert element in TreeListElementCollection");

            List.Insert(index, element);
        }

        public void Remove(TreeListElement element)
        {
            InnerList.Remove(element);
        }

        public void Reverse()
        {
            InnerList.Reverse();
        }

        public TreeListElement this[int index]
        {
            get
            {
                return (TreeListElement)List[index];
            }
        }
        #region Other Methods

        public void ClearAndRemoveSelection()
        {
            foreach (TreeListElement element in List)
            {
                element.SetSelection(false);
            }
            this.Clear();
        } 
        #endregion
    }
}
