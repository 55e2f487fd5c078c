/*
 * Holds per-row detail settings for a tree grid: the detail area height, the expansion indicator
 * height, whether the details are shown, and a keyed data bag.
 */
using System.Collections.Generic;

namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListRowDetails
    {
        private int height;
        private int expansionIndicatorHeight;
        private bool isExpanded;

        private Dictionary<string, object> data;

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public int ExpansionIndicatorHeight
        {
            get { return expansionIndicatorHeight; }
            set { expansionIndicatorHeight = value; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        public Dictionary<string, object> Data
        {
            get { return data; }
            set { data = value; }
        }

        public TreeListRowDetails()
        {
            // The defaults are a height of 50 with an 8-high indicator, expanded, and an empty
            // dictionary, so Data is non-null unless it is set to null.
            height = 50;
            expansionIndicatorHeight = 8;
            isExpanded = true;
            data = new Dictionary<string, object>();
        }
    }
}
