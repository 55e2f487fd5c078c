/*
 * Binds a TreeListView to a list data source (a DataTable, DataSet plus member, BindingList or
 * any IList) through the grid's BindingContext. Applying a source takes the currency manager,
 * lets the grid generate its bound columns (one per item property, when AutoGenerateBoundColumns
 * is on) and builds one top-level row per list item, with each cell's value read through the
 * column's DataPropertyName. A ListChanged of the source rebuilds the rows (one changed item only
 * refreshes its own row). While the grid has no BindingContext yet, binding waits for
 * OnBindingContextChanged, which applies it again. A null source clears the rows and the bound
 * columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Data
{
    public class TreeListDataBindingManager
    {
        #region Fields
        private TreeListView treeListView;
        private object dataSource;
        private string dataMember = string.Empty;
        private CurrencyManager currencyManager;
        #endregion

        public TreeListDataBindingManager(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        #region Properties
        public object DataSource
        {
            get { return dataSource; }
        }

        public string DataMember
        {
            get { return dataMember; }
        }

        /// <summary>
        /// The currency manager of the bound list; null while nothing is bound.
        /// </summary>
        public CurrencyManager CurrencyManager
        {
            get { return currencyManager; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Binds the grid to the list of dataSource and dataMember and builds its columns and rows.
        /// </summary>
        public void ApplyDataBinding(object dataSource, string dataMember)
        {
            this.dataSource = dataSource;
            this.dataMember = dataMember ?? string.Empty;

            if (currencyManager != null)
                currencyManager.ListChanged -= new ListChangedEventHandler(CurrencyManager_ListChanged);
            currencyManager = null;

            if (dataSource == null)
            {
                treeListView.Rows.Clear();
                treeListView.RemoveDataBoundColumns();
                treeListView.Invalidate();
                return;
            }

            // Without a binding context (the grid is not on a form yet) binding waits for
            // OnBindingContextChanged. Reading the context may create it, and then
            // OnBindingContextChanged has bound the source already.
            if (treeListView.BindingContext == null)
                return;

            CurrencyManager manager = treeListView.BindingContext[dataSource, this.dataMember] as CurrencyManager;
            if (manager == null || manager == currencyManager)
                return;
            currencyManager = manager;
            currencyManager.ListChanged += new ListChangedEventHandler(CurrencyManager_ListChanged);

            treeListView.CreateDataBoundColumns();
            CreateRows();
        }

        /// <summary>
        /// One column per property of the list items, named and titled after the property.
        /// </summary>
        public TreeListColumn[] CreateBoundColumns()
        {
            if (currencyManager == null)
                return null;

            List<TreeListColumn> columns = new List<TreeListColumn>();
            foreach (PropertyDescriptor property in currencyManager.GetItemProperties())
            {
                // Nested lists (e.g. DataRelations of a DataSet) are not shown as columns.
                if (typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string))
                    continue;
                TreeListColumn column = new TreeListColumn();
                column.Text = property.DisplayName;
                column.Name = property.Name;
                column.DataPropertyName = property.Name;
                columns.Add(column);
            }
            return columns.ToArray();
        }

        /// <summary>
        /// Builds one row per list item, replacing the grid's rows.
        /// </summary>
        private void CreateRows()
        {
            treeListView.Rows.Clear();
            PropertyDescriptorCollection properties = currencyManager.GetItemProperties();
            for (int i = 0; i < currencyManager.List.Count; i++)
            {
                object item = currencyManager.List[i];
                TreeListRow row = treeListView.CreateRow();
                foreach (TreeListColumn column in treeListView.Columns)
                {
                    TreeListCell cell = column.CreateTreeListCell();
                    cell.Value = GetValue(properties, column, item);
                    row.Cells.Add(cell);
                }
                row.BoundIndex = i;
                treeListView.OnRowDataBound(item, row);
                treeListView.Rows.Add(row);
            }
            treeListView.Invalidate();
        }

        private static object GetValue(PropertyDescriptorCollection properties, TreeListColumn column, object item)
        {
            PropertyDescriptor property = string.IsNullOrEmpty(column.DataPropertyName) ? null : properties.Find(column.DataPropertyName, false);
            object value = property == null ? null : property.GetValue(item);
            return value == DBNull.Value ? null : value;
        }

        private void CurrencyManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    // Only that item's cells are read again.
                    foreach (TreeListRow row in treeListView.Rows)
                    {
                        if (row.BoundIndex == e.NewIndex)
                        {
                            PropertyDescriptorCollection properties = currencyManager.GetItemProperties();
                            foreach (TreeListCell cell in row.Cells)
                            {
                                if (cell.ParentColumn != null)
                                    cell.Value = GetValue(properties, cell.ParentColumn, currencyManager.List[e.NewIndex]);
                            }
                            treeListView.Invalidate();
                            return;
                        }
                    }
                    CreateRows();
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                    treeListView.CreateDataBoundColumns();
                    CreateRows();
                    break;
                default:
                    CreateRows();
                    break;
            }
            treeListView.OnDataBindingComplete(e.ListChangedType);
        }
        #endregion
    }
}
