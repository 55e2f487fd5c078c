/*
 * Carries the ListChangedType of a list change to handlers of a binding-complete event; the value
 * is fixed at construction and exposed read-only, so handlers can tell, for example, a reset from
 * an item being added or deleted.
 */
using System;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.Events
{
    /// <summary>
    /// Denotes the binding complete event args
    /// </summary>
    public class TreeListBindingCompleteEventArgs : EventArgs
    {
        private ListChangedType listChangedType;
       
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="listChangedType"></param>
        public TreeListBindingCompleteEventArgs(ListChangedType listChangedType)
        {
            this.listChangedType = listChangedType;
        }
        
        /// <summary>
        /// Gets the list change type
        /// </summary>
        public ListChangedType ListChangedType
        {
            get { return listChangedType; }
        }
    }
}
