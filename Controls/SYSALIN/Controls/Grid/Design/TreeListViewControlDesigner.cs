/*
 * Design-time support for TreeListView. Initialize subscribes to component-removal notifications,
 * so a column deleted in the designer is also removed from the view's Columns; Dispose
 * unsubscribes. AssociatedComponents adds every column, so designer operations on the view include
 * its columns. GetHitTest claims clicks on the column header band and remembers the column under
 * the pointer; OnMouseDragEnd then reports a Columns change and selects that column, and otherwise
 * falls back to normal designer dragging. The smart tag offers the column-adding actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using SYSALIN.Controls.Grid.Data;
using System.Drawing;
using System.Collections;

namespace SYSALIN.Controls.Grid.Design
{
    public class TreeListViewControlDesigner : ControlDesigner
    {
        TreeListView treeList;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            treeList = component as TreeListView;

            IComponentChangeService ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            ccs.ComponentRemoving += new ComponentEventHandler(ccs_ComponentRemoving);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IComponentChangeService ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (ccs != null)
                {
                    // A new delegate for the same target and method removes the handler added in
                    // Initialize, because delegates compare by target and method.
                    ccs.ComponentRemoving -= new ComponentEventHandler(ccs_ComponentRemoving);
                }
            }
            base.Dispose(disposing);
        }

        void ccs_ComponentRemoving(object sender, ComponentEventArgs e)
        {
            // Only column removals are handled; other components are ignored.
            if (e.Component is TreeListColumn)
            {
                treeList.Columns.Remove(e.Component as TreeListColumn);
            }
        }

        public override ICollection AssociatedComponents
        {
            get
            {
                // Starts from the base list and then appends each column of the view.
                ArrayList list = new ArrayList(base.AssociatedComponents);

                foreach (TreeListColumn column in TreeListViewControl.Columns)
                {
                    list.Add(column);
                }

                return list;
            }
        }

        #region ActionList Support

        public override DesignerActionListCollection ActionLists
        {
            get
            {

                DesignerActionListCollection lists = new DesignerActionListCollection();
                lists.Add(new TreeListViewDesignerActionList(Component));
                return lists;
            }
        }
        #endregion
        TreeListView TreeListViewControl
        {
            get
            {
                return Control as TreeListView;
            }
        }
        protected override bool GetHitTest(Point point)
        {
            // The designer passes screen coordinates, so they are converted to client coordinates
            // first.
            point = this.Control.PointToClient(point);
            // Applies only when headers are shown, at least one column exists, and Y lies inside
            // the header band.
            if (TreeListViewControl.ShowColumnHeaders && TreeListViewControl.Columns.Count > 0 && point.Y <= TreeListViewControl.GetRenderContext().ColumnHeaders.Bottom && point.Y >= TreeListViewControl.GetRenderContext().ColumnHeaders.Top)
            {
                // X must lie between the first column's left edge and the total visible column
                // width.
                if (point.X >= TreeListViewControl.Columns[0].Bounds.X && point.X <= TreeListViewControl.Columns.GetVisibleColumnsWidth())
                {
                    // Records the header hit for OnMouseDragEnd; returning true lets the control
                    // receive the mouse in the designer.
                    dirty = true;
                    lastSelectedColumn = TreeListViewControl.Columns.GetColumnByXCoord(point.X);
                    return true;
                }
            }
            // Cleared for any hit outside the header, so a later drag end takes the base path.
            dirty = false;
            return base.GetHitTest(point);
        }

        TreeListColumn lastSelectedColumn;

        protected override void OnMouseDragEnd(bool cancel)
        {
            if (dirty)
            {

                IComponentChangeService cs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                try
                {
                    // Reports that Columns changed; any exception from this notification is
                    // swallowed so the column is still selected.
                    cs.OnComponentChanged(TreeListViewControl, TypeDescriptor.GetProperties(TreeListViewControl)["Columns"], null, null);
                }
                catch (Exception)
                {
                }
                if (lastSelectedColumn != null)
                {
                    ISelectionService srv = GetService(typeof(ISelectionService)) as ISelectionService;
                    IComponentChangeService ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                    if (lastSelectedColumn != null)
                    {
                        // Making the column the designer selection shows its properties instead of
                        // the view's.
                        srv.SetSelectedComponents(new object[] { lastSelectedColumn }, SelectionTypes.Click);
                    }
                }
            }
            else
            {
                // Drags that did not start on a header keep the default designer behavior.
                base.OnMouseDragEnd(cancel);
            }
        }
        /// <summary>
        /// Set by GetHitTest when the last hit test landed on a column header.
        /// </summary>
        bool dirty;
    }
}
