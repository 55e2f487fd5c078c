/*
 * Holds a rectangular block of grid cells as two corner points plus an emptiness flag, and
 * separately a list of key rows with a state value. In SelectionBlock, X is a visible column index
 * and Y a row selection index, as the keyboard handler reads them. SetBlockSize stores the corners
 * and marks the block non-empty, while Clear resets both corners to the origin and marks it empty
 * again. KeySet wraps a plain list, and its Rows property exposes that list itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;


using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
    #region class SelectionBlock
    internal class SelectionBlock
    {
        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectionBlock()
        {
            // Emptiness is tracked in its own flag because the origin is also a valid corner. A
            // block covering only column 0 of row 0 has both corners at Point.Empty, yet it is not
            // empty.
            isEmpty = true;
            leftTop = Point.Empty;
            rightBottom = Point.Empty;
        }
        #endregion
        
        #region Properties
        public Point LeftTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return leftTop; }
        }

        public Point RightBottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rightBottom; }
        }

        public Boolean IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isEmpty ; }
        }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            leftTop = Point.Empty;
            rightBottom = Point.Empty;
            isEmpty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBlockSize(int left, int top, int right, int bottom)
        {
            // Both branches store the same values; the corners are struct fields, so setting X and
            // Y changes the stored points directly. The corners are kept exactly as given and are
            // not reordered.
            if(IsEmpty)
            {
                leftTop = new Point(left, top);
                rightBottom = new Point(right, bottom);
            }
            else
            {
                leftTop.X = left;
                leftTop.Y = top;
                rightBottom.X = right;
                rightBottom.Y = bottom;
            }
            isEmpty = false;
        }
        #endregion        
        
        #region Member variables
        private Boolean isEmpty;
        private Point leftTop;
        private Point rightBottom;
        #endregion
    }
    #endregion
            
    #region class KeySet
    public class KeySet
    {
        #region constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeySet()
        {
            rows = new List<KeyRow>();
        }
        #endregion

        #region properties
        public UpperState Uppered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return upperState; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { upperState = value; }
        }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(KeyRow row)
        {
            // Add accepts duplicates, and Remove deletes only the first matching entry.
            rows.Add(row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(KeyRow row)
        {
            if(rows.Contains(row))
                rows.Remove(row);
        }        
        #endregion

        #region properties
        public List<KeyRow> Rows
        {
            // The live list is returned, so changes made through it affect the set directly.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rows; }
        }
        #endregion

        #region member variables
        private UpperState upperState;
        private List<KeyRow> rows;
        #endregion

    }
    #endregion
}
