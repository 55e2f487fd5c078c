/*
 * Computes the vertical offset of a row in a tree or grouped layout by adding the heights of
 * everything drawn above it, walking the hierarchy depth-first. Both methods add to y and set
 * found through ref parameters, so recursive calls share one running total and every level stops
 * once the row is found.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Input
{
    public class TreeElementUtil
    {
        #region Methods - Public
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindYPosInGroups(TreeListRow row, TreeListGroupCollection groups, int groupHeight, ref int y, ref bool found)
        {
            // Each group adds its header height, but only expanded groups add their rows' heights.
            // Example: header 20, a collapsed group of three other rows, then an expanded group
            // whose second row is the target with an 18 pixel row before it, gives 20 + 20 + 18 =
            // 58.
            foreach(TreeListGroup group in groups)
            {
                if(found) break;
                y += groupHeight;
                if(group.Children.Count > 0 && group.IsExpanded)
                {
                    FindYPosInGroups(row, group.Children, groupHeight, ref y, ref found);
                }
                else
                {
                    foreach(TreeListRow r in group.Rows)
                    {
                        if(Object.ReferenceEquals(row, r))
                        {
                            found = true;
                            break;
                        }
                        if(group.IsExpanded) y += r.Height;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindYPosInRows(TreeListRow row, TreeListRowCollection rows, ref int y, ref bool found)
        {
            // Each row before the target adds its height and, when expanded, its descendants'
            // heights. If the row is never found, y grows by the whole collection's height and
            // found stays false.
            foreach(TreeListRow r in rows)
            {
                if(found) break;
                if(Object.ReferenceEquals(row, r))
                {
                    found = true;
                    break;
                }
                y += r.Height;
                if(r.HasChildren && r.IsExpanded)
                {
                    FindYPosInRows(row, r.Children, ref y, ref found);
                }
            }
        }
        #endregion
    }
}
