/*
 * Smart-tag action list for TreeListView in the designer. GetSortedActionItems builds an "Add
 * Columns" header and one entry per column type, each naming a private method that the designer
 * invokes by name. Each such method passes a column type to AddNewColumn. AddNewColumn creates the
 * column as a designer component inside one transaction, wraps the addition in change
 * notifications for the Columns property, commits, and refreshes the grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Design
{
    public class TreeListViewDesignerActionList : DesignerActionList
    {
        public TreeListViewDesignerActionList(IComponent component) : base(component) { }
        TreeListView Grid
        {
            // Casts the associated component, so this list must be attached to a TreeListView.
            get { return (TreeListView)this.Component; }
            set { SetProperty("Grid", value); }
        }

        void SetProperty(string propertyName, object value)
        {
            // Sets the value through the property descriptor rather than directly, so the change
            // goes through the component model.
            PropertyDescriptor dscr = TypeDescriptor.GetProperties(Grid)[propertyName];
            dscr.SetValue(Grid, value);
        }

        TreeListViewControlDesigner Designer
        {
            get
            {
                // Reaches the designer host through the grid's site container, so the grid must be
                // sited.
                IDesignerHost host = (IDesignerHost)Grid.Site.Container;

                return (TreeListViewControlDesigner)host.GetDesigner(Grid);
            }
        }

        #region Actions

        void AddNewColumn(Type type)
        {
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            IComponentChangeService ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));


            // Groups the steps below into one designer transaction named "Add new column".
            DesignerTransaction dt = host.CreateTransaction("Add new column");

            // Changing must be announced before the collection is modified and Changed after it,
            // so the designer sees the old and new state of Columns.
            ccs.OnComponentChanging(this.Grid, TypeDescriptor.GetProperties(this.Grid)["Columns"]);

            // Creating through the host sites the column in the design container, so it gets a
            // name and is serialized with the form.
            TreeListColumn column = host.CreateComponent(type) as TreeListColumn;
            this.Grid.Columns.Add(column);

            ccs.OnComponentChanged(this.Grid, TypeDescriptor.GetProperties(this.Grid)["Columns"], null, null);

            dt.Commit();

            // Repaints so the new column appears immediately.
            this.Grid.Refresh();
        }


        void AddDefaultColumn()
        {
            // Each helper below only picks the column type for AddNewColumn.
            AddNewColumn(typeof(TreeListColumn));
        }

        void AddBoolImageColumn()
        {
            AddNewColumn(typeof(Columns.BoolImageColumn));
        }
        void AddDateTimeColumn()
        {
            AddNewColumn(typeof(Columns.TreeListDateTimeColumn));
        }
        void AddProgressColumn()
        {
            AddNewColumn(typeof(Columns.TreeListProgressBarColumn));
        }
        void AddHyperlinkContainerColumn()
        {
            AddNewColumn(typeof(Columns.TreeListHyperlinkContainerColumn));
        }
        void AddButtonColumn()
        {
            AddNewColumn(typeof(Columns.TreeListButtonColumn));
        }
        void AddHyperlinkColumn()
        {
            AddNewColumn(typeof(Columns.TreeListHyperlinkColumn));
        }
        void AddImageColumn()
        {
            AddNewColumn(typeof(Columns.TreeListImageColumn));
        }
        void AddHeaderDetailColumn()
        {
            AddNewColumn(typeof(Columns.TreeListHeaderDetailColumn));
        }

        #endregion


        /// <summary>
        /// The method names passed here must match the private methods above exactly, because the
        /// designer resolves them by name through reflection; the order of Add calls is the order
        /// shown in the smart tag.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem("Add Columns"));
            items.Add(new DesignerActionMethodItem(this, "AddDefaultColumn", "Default-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddBoolImageColumn", "BoolImage-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddButtonColumn", "Button-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddDateTimeColumn", "DateTime-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddHeaderDetailColumn", "HeaderDetail-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddHyperlinkColumn", "Hyperlink-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddHyperlinkContainerColumn", "HyperlinkContainer-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddImageColumn", "Image-Column"));
            items.Add(new DesignerActionMethodItem(this, "AddProgressColumn", "ProgressBar-Column"));

            return items;
        }
    }
}
