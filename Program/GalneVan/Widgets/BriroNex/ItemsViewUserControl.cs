using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.ItemViewUserControls;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Base of the item lists (mails, calendars, contacts, notes, tasks, journals): a grid, in the main
    /// panel of the item view control, over the DataTable that ViewManager fills. Columns whose
    /// ExtendedProperties say "Hidden" are not shown, an "Image" property is drawn in place of the
    /// header text, and the "Select All" column is the row check box with a check box in its header.
    /// Selecting a row gives the row's Tag (the item id) to the kind's eGet...Object event.
    /// </summary>
    public class ItemsViewUserControl : CalendarViewUserControl
    {
        #region data members
        private const string CLASS_NAME = "ItemsViewUserControl";
        /// <summary>
        /// The check column: the row check boxes and the header check box.
        /// </summary>
        protected const string SELECT_ALL = "Select All";
        /// <summary>
        /// The hidden column that holds the item id of the row.
        /// </summary>
        protected const string TAG = "Tag";
        protected DataGridView m_dataGridView;
        protected DataTable m_dataTable;
        /// <summary>
        /// State of the header check box.
        /// </summary>
        protected bool m_bTopCkBoxChecked;
        /// <summary>
        /// True while the grid is bound to a table, so that the first row it selects is not taken
        /// for the user's choice.
        /// </summary>
        private bool m_bBinding;
        /// <summary>
        /// Shown in an image cell that has no image.
        /// </summary>
        private static readonly Bitmap m_objBlankImage = new Bitmap(1, 1);
        #endregion

        public delegate void del_RightClick(object p_objId, int p_iRowIndex, int p_iColumnIndex);
        public delegate void del_TopCkBoxChecked(bool p_bChecked);

        /// <summary>
        /// A row was right-clicked: the row's item id.
        /// </summary>
        public event del_RightClick evt_RightClick;
        /// <summary>
        /// The header check box was checked or unchecked.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        public ItemsViewUserControl(DataTable p_dataTable)
        {
            m_dataGridView = new DataGridView();
            m_dataGridView.Dock = DockStyle.Fill;
            m_dataGridView.AllowUserToAddRows = false;
            m_dataGridView.AllowUserToDeleteRows = false;
            m_dataGridView.RowHeadersVisible = false;
            m_dataGridView.MultiSelect = false;
            m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_dataGridView.BackgroundColor = SystemColors.Window;
            m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(m_dataGridView_DataBindingComplete);
            m_dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(m_dataGridView_CellPainting);
            m_dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(m_dataGridView_CellFormatting);
            m_dataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(m_dataGridView_ColumnHeaderMouseClick);
            m_dataGridView.SelectionChanged += new EventHandler(m_dataGridView_SelectionChanged);
            m_dataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(m_dataGridView_CellMouseClick);
            this.Controls["panel_Main"].Controls.Add(m_dataGridView);
            AssignDataTable(p_dataTable);
        }

        #region methods
        /// <summary>
        /// Sets the table the list shows.
        /// </summary>
        public void AssignDataTable(DataTable p_dataTable)
        {
            m_dataTable = p_dataTable;
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        protected void ClearView()
        {
            try
            {
                m_bBinding = true;
                m_dataGridView.DataSource = null;
                m_bBinding = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearView", ex);
            }
        }

        /// <summary>
        /// Shows the rows of the table: binds the grid to it, or redraws the rows added since.
        /// </summary>
        protected void UpdateView()
        {
            try
            {
                if (m_dataGridView.DataSource == m_dataTable)
                {
                    m_dataGridView.Refresh();
                    return;
                }
                m_bBinding = true;
                m_dataGridView.DataSource = m_dataTable;
                m_dataGridView.ClearSelection();
                m_bBinding = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateView", ex);
            }
        }

        /// <summary>
        /// Checks or unchecks every row.
        /// </summary>
        public void CheckCkBox(bool p_bChecked)
        {
            try
            {
                if (m_dataTable == null)
                    return;
                foreach (DataRow l_objRow in m_dataTable.Rows)
                    l_objRow[SELECT_ALL] = p_bChecked;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }

        /// <summary>
        /// Keeps the state of the header check box.
        /// </summary>
        public void StoreCkBoxValue(bool p_bChecked)
        {
            try
            {
                m_bTopCkBoxChecked = p_bChecked;
                // the header is no row (InvalidateRow takes none): the grid is redrawn
                m_dataGridView.Invalidate();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "StoreCkBoxValue", ex);
            }
        }

        /// <summary>
        /// Gives the item id of a selected row to the kind's eGet...Object event.
        /// </summary>
        protected virtual void RaiseGetItemObject(object p_objId)
        {
        }

        /// <summary>
        /// Gets the item id of a row of the grid.
        /// </summary>
        private object GetRowTag(int p_iRowIndex)
        {
            return ((DataRowView)m_dataGridView.Rows[p_iRowIndex].DataBoundItem)[TAG];
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Applies the columns' ExtendedProperties: hidden columns, header images, the check column.
        /// </summary>
        private void m_dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                if (m_dataTable == null)
                    return;
                foreach (DataGridViewColumn l_objColumn in m_dataGridView.Columns)
                {
                    DataColumn l_objDataColumn = m_dataTable.Columns[l_objColumn.DataPropertyName];
                    if (l_objDataColumn == null)
                        continue;
                    l_objColumn.ReadOnly = true;
                    if (l_objDataColumn.ColumnName == SELECT_ALL || l_objDataColumn.ExtendedProperties["Image"] != null)
                    {
                        // the check column and the image columns are narrow and show no caption
                        l_objColumn.HeaderText = string.Empty;
                        l_objColumn.Width = 24;
                        l_objColumn.Resizable = DataGridViewTriState.False;
                        l_objColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                        l_objColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        continue;
                    }
                    if (l_objDataColumn.ExtendedProperties["Hidden"] is bool)
                        l_objColumn.Visible = !(bool)l_objDataColumn.ExtendedProperties["Hidden"];
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_dataGridView_DataBindingComplete", ex);
            }
        }

        /// <summary>
        /// Draws the header image of a column and the header check box.
        /// </summary>
        private void m_dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 || e.ColumnIndex < 0 || m_dataTable == null)
                    return;
                DataColumn l_objDataColumn = m_dataTable.Columns[m_dataGridView.Columns[e.ColumnIndex].DataPropertyName];
                if (l_objDataColumn == null)
                    return;
                if (l_objDataColumn.ColumnName == SELECT_ALL)
                {
                    e.PaintBackground(e.CellBounds, false);
                    Point l_objPoint = new Point(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2);
                    ControlPaint.DrawCheckBox(e.Graphics, l_objPoint.X, l_objPoint.Y, 13, 13, m_bTopCkBoxChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                    e.Handled = true;
                }
                else if (l_objDataColumn.ExtendedProperties["Image"] is Image)
                {
                    Image l_objImage = (Image)l_objDataColumn.ExtendedProperties["Image"];
                    e.PaintBackground(e.CellBounds, false);
                    e.Graphics.DrawImage(l_objImage, e.CellBounds.X + (e.CellBounds.Width - 16) / 2, e.CellBounds.Y + (e.CellBounds.Height - 16) / 2, 16, 16);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_dataGridView_CellPainting", ex);
            }
        }

        /// <summary>
        /// An image cell without an image (no attachment) shows nothing.
        /// </summary>
        private void m_dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == DBNull.Value && m_dataGridView.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                e.Value = m_objBlankImage;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// A click on the header check box checks or unchecks every row and tells the folder's tree.
        /// </summary>
        private void m_dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left || m_dataGridView.Columns[e.ColumnIndex].DataPropertyName != SELECT_ALL)
                    return;
                StoreCkBoxValue(!m_bTopCkBoxChecked);
                CheckCkBox(m_bTopCkBoxChecked);
                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(m_bTopCkBoxChecked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_dataGridView_ColumnHeaderMouseClick", ex);
            }
        }

        private void m_dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_bBinding || m_dataGridView.CurrentRow == null || m_dataGridView.SelectedRows.Count == 0)
                    return;
                RaiseGetItemObject(GetRowTag(m_dataGridView.CurrentRow.Index));
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_dataGridView_SelectionChanged", ex);
            }
        }

        /// <summary>
        /// A click on a row check box ticks or unticks the row in the table; a right click selects the
        /// row and asks for its context menu.
        /// </summary>
        private void m_dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                if (e.Button == MouseButtons.Left && m_dataGridView.Columns[e.ColumnIndex].DataPropertyName == SELECT_ALL)
                {
                    DataRow l_objRow = ((DataRowView)m_dataGridView.Rows[e.RowIndex].DataBoundItem).Row;
                    l_objRow[SELECT_ALL] = !(l_objRow[SELECT_ALL] is bool && (bool)l_objRow[SELECT_ALL]);
                    return;
                }
                if (e.Button != MouseButtons.Right)
                    return;
                if (m_dataGridView.CurrentCell == null || m_dataGridView.CurrentCell.RowIndex != e.RowIndex)
                    m_dataGridView.CurrentCell = m_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (evt_RightClick != null)
                    evt_RightClick(GetRowTag(e.RowIndex), e.RowIndex, e.ColumnIndex);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_dataGridView_CellMouseClick", ex);
            }
        }
        #endregion
    }
}
