using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SYSALIN.Controls.Grid.Checkbox
{
    public class ExCheckBoxControlDesigner : ControlDesigner
    {
        /// <summary>
        /// Gets a collection of SelectionRules that describe the constraints
        /// that apply to the control represented by the designer.
        /// </summary>
        /// <returns>The SelectionRules that indicates constraints that are applied to the control.</returns>
        public override SelectionRules SelectionRules
        {
            get
            {
               
                if (((ExCheckBox)this.Control).AutoSize)
                {
                    return
                        System.Windows.Forms.Design.SelectionRules.Moveable |
                        System.Windows.Forms.Design.SelectionRules.Visible;
                }
                return base.SelectionRules;
            }
        }

    }
}
