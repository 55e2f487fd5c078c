/*
 * Sets design-time behaviour for an item: no move or resize handles, no drag rectangle, and drags
 * over it are refused by setting the effect to None before the base handling runs.
 */
namespace SYSALIN.Controls.NavigationBar.Design
{
    using System.Windows.Forms.Design;
    using System.Windows.Forms;

    public class ItemDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return SelectionRules.None; }
        }

        protected override bool EnableDragRect
        {
            get { return false; }
        }

        protected override void OnDragOver(DragEventArgs de)
        {
            de.Effect = DragDropEffects.None;
            base.OnDragOver(de);
        }
    }
}
