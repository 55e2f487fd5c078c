/*
 * Design-time behaviour for a control: it can be moved but shows no resize grips, so its size
 * cannot be dragged in the designer, and drag-rectangle selection is off.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Slider
{
    public class RatingControlDesigner : ControlDesigner
    {
        /// <summary>
        /// Enable drag rect
        /// </summary>
        protected override bool EnableDragRect
        {
            get
            {
                return false;
            }
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Moveable | SelectionRules.Visible;
            }
        }
    }
}
