using System.Data;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Base of the item lists (mails, calendars, contacts, notes, tasks, journals): a grid over the
    /// DataTable that ViewManager fills. Minimal: it holds the members ViewManager calls; the issue
    /// "Open a folder" gives it hidden columns, header images, the check column and the row events.
    /// </summary>
    public class ItemsViewUserControl : MVPUserControlView
    {
        protected DataGridView m_dataGridView;
        protected DataTable m_dataTable;
        /// <summary>
        /// State of the header check box.
        /// </summary>
        protected bool m_bTopCkBoxChecked;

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
            m_dataGridView.RowHeadersVisible = false;
            m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Controls.Add(m_dataGridView);
            AssignDataTable(p_dataTable);
        }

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
            m_dataGridView.DataSource = null;
        }

        /// <summary>
        /// Shows the rows of the table.
        /// </summary>
        protected void UpdateView()
        {
            m_dataGridView.DataSource = m_dataTable;
        }

        /// <summary>
        /// Checks or unchecks every row.
        /// </summary>
        public void CheckCkBox(bool p_bChecked)
        {
            if (m_dataTable == null)
                return;
            foreach (DataRow l_objRow in m_dataTable.Rows)
                l_objRow["Select All"] = p_bChecked;
        }

        /// <summary>
        /// Keeps the state of the header check box.
        /// </summary>
        public void StoreCkBoxValue(bool p_bChecked)
        {
            m_bTopCkBoxChecked = p_bChecked;
        }
    }
}
