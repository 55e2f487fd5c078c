/*
 * Keeps a StackPanel's child controls and limits them to StackPanelItem, Tile and the two scroll
 * bar types. Add and Remove each wrap the base collection call in a suspend and resume of the
 * owner's layout, so the panel lays out once per change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Container
{
    public class StackPanelItemCollection : Control.ControlCollection
    {
        #region Members.

        StackPanel stackPanel;

        #endregion

        #region Constructors.

        public StackPanelItemCollection(StackPanel owner)
            : base(owner)
        {
            stackPanel = owner;
        }
        #endregion

        #region Methods.

        public override void Add(Control value)
        {
            // Any other control type is rejected before it reaches the collection, so the owner's
            // layout is never suspended for it.
            if (!(value is StackPanelItem) && !(value is Tile) &&
                !(value is HScrollBar) && !(value is VScrollBar))
            {
                throw new ArgumentException(
                    "Only instances of type StackPanelItem are allowed!");
            }

            // The base Add triggers the owner's layout, so it is suspended here and run once by
            // ResumeLayout.
            stackPanel.SuspendLayout();

            base.Add(value);

            stackPanel.ResumeLayout();
        }

        public override void Remove(Control value)
        {
            stackPanel.SuspendLayout();

            base.Remove(value);

            stackPanel.ResumeLayout();
        }
        #endregion
    }
}
