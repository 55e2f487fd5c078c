/*
 * Panel that hosts one tree-list editor control as its only child. It is made non-selectable so
 * that focus never lands on the panel itself, and it repaints whenever it is resized.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.Editor
{
    /// <summary>
    /// Serves as a host window for ITreeListEditor objects.
    /// </summary>
    [ToolboxItem(false)]
    public class EditorHost : Panel
    {
        public EditorHost()
        {
            //Stop following control from receiving input focus
            this.BorderStyle = BorderStyle.None;
            this.BackColor = SystemColors.Control;
            this.SetStyle(ControlStyles.Selectable, false);

            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Gets or sets hosted editor
        /// </summary>
        public ITreeListEditor Editor
        {
            // Reads the first child control; it returns null when that child is not an
            // ITreeListEditor, and indexing an empty control collection throws.
            get { return this.Controls[0] as ITreeListEditor; }

            set
            {
                //Clear current
                if (value != null)
                {
                    this.Controls.Clear();
                    this.Controls.Add(value as Control);
                }
            }
        }
    }
}
