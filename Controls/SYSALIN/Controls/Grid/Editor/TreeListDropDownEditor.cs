using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Editor
{
    /// <summary>
    /// Dropdown control for editing cell value
    /// </summary>
    [ToolboxItem(false)]
    public class TreeListDropDownEditor : ComboBox, ITreeListEditor
    {
        /// <summary>
        /// Editor context
        /// </summary>
        private EditorController controller;

        /// <summary>
        /// Lookup values
        /// </summary>
        private List<KeyValuePair<string, object>> data;

        #region Public Constructors

        /// <summary>
        /// Create dropdown editor control
        /// </summary>
        public TreeListDropDownEditor()
        {
            this.data = new List<KeyValuePair<string, object>>();
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #endregion Public Constructors
        #region Protected Methods

        /// <summary>
        /// Override key processor
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = (Keys)((int)msg.WParam);
            if (key == Keys.Down || key == Keys.Up || key == Keys.Left || key == Keys.Right)
            {
                return false;
            }
            else return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Process key down
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.controller.TreeListView.OnEditorKeyDown(this, e);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Process key up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            this.controller.TreeListView.OnEditorKeyUp(this, e);
            base.OnKeyUp(e);
        }

        #endregion Protected Methods
        #region Public Properties

        /// <summary>
        /// Get selected item data
        /// </summary>
        public object Data
        {
            get
            {
                if (this.SelectedIndex == -1 || this.data == null)
                {
                    return this.Text;
                }
                else
                {
                    return this.data[this.SelectedIndex].Value;
                }
            }

            set
            {
                this.Text = this.FindTextByValue(value);
            }
        }
        #endregion Public Properties
        #region Private Methods

        /// <summary>
        /// Find text by value from lookup list
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns></returns>
        private string FindTextByValue(object value)
        {
            if (this.data == null || this.data.Count == 0)
            {
                return string.Empty;
            }

            foreach (KeyValuePair<string, object> current in this.data)
            {
                if (object.Equals(current.Value, value))
                {
                    return current.Key;
                }
            }

            return string.Empty;
        }

        #endregion Private Methods
        #region Public Methods

        /// <summary>
        /// Initialize context of dropdown editor
        /// </summary>
        /// <param name="controller"></param>
        public void Initialize(EditorController controller)
        {
            this.controller = controller;
            this.Font = this.controller.TreeListView.Font;
            EditorHost host = controller.Host;
            int top = (int)((double)host.Bounds.Height / 2.0 - (double)controller.TreeListView.TextHeight / 2.0);
            this.Bounds = Rectangle.FromLTRB(0, top - 4, host.Bounds.Width, host.Bounds.Height - top);
        }

        /// <summary>
        /// Fill dropdown items
        /// </summary>
        /// <param name="listData"></param>
        public void InitDropDownList(List<KeyValuePair<string, object>> listData)
        {
            this.Items.Clear();
            this.data = listData;
            foreach (KeyValuePair<string, object> current in listData)
            {
                this.Items.Add(current.Key);
            }
        }

        /// <summary>
        /// Apply editor value to tree list cell
        /// </summary>
        public void ApplyEdit()
        {
            this.controller.Cell.Value = this.Data;
        }

        /// <summary>
        /// Empty method. Reserved for custom editor.
        /// </summary>
        public void BeginEdit()
        {
        }

        /// <summary>
        /// Cancel dropdown editor
        /// </summary>
        public void CancelEdit()
        {
        }

        #endregion Public Methods
        #region Public Properties

        /// <summary>
        /// Editable cell
        /// </summary>
        public Data.TreeListCell Cell
        {
            get
            {
                return this.controller.Cell;
            }
        }

        #endregion Public Properties
    }
}
