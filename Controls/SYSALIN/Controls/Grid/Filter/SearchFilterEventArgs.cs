/*
 * Carries a SearchState to filter event handlers; the state is given at construction and can be
 * replaced by a handler through the settable State property.
 */
using System;

namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// Filter event args
    /// </summary>
    public class SearchFilterEventArgs : EventArgs
    {
        // filter state
        private SearchState state;

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="state"></param>
        public SearchFilterEventArgs(SearchState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Filter State
        /// </summary>
        public SearchState State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
