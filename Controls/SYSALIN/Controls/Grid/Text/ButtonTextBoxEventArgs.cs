/*
 * Event data that carries the TextButtonDescriptor of a text-box button; Descriptor stays null
 * until it is set.
 */
using System;

namespace SYSALIN.Controls.Grid.Text {
    #region ButtonTextBoxEventArgs
    public class ButtonTextBoxEventArgs : EventArgs {
        private TextButtonDescriptor descriptor;

        public TextButtonDescriptor Descriptor {
            set { descriptor = value; }
            get { return this.descriptor; }
        }
    }
    #endregion -- ButtonTextBoxEventArgs --
}
