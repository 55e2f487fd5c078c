/*
 * Control designer that removes BackColor and BorderStyle from the properties it exposes, so the
 * property grid does not offer them.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace SYSALIN.Controls.Grid.Text
{
    public class ButtonTextBoxControlDesigner : ParentControlDesigner
    {
        #region Methods.

        protected override void PostFilterProperties(IDictionary properties)
        {
            properties.Remove("BackColor");
            properties.Remove("BorderStyle");
        }
        #endregion
    }
}
