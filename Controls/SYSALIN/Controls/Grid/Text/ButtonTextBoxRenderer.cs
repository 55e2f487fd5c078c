using System.Windows.Forms;
using System.Drawing;
using SYSALIN.Controls.Grid.Buttons;

namespace SYSALIN.Controls.Grid.Text {
    /// <summary>
    /// Renders a button textbox
    /// </summary>
    public class ButtonTextBoxRenderer {    

        /// <summary>
        /// Draws the border of the control.
        /// </summary>
        public virtual void DrawBorder(Graphics g, System.Drawing.Rectangle bounds, Color borderColor) {            

            using (Pen p = new Pen(borderColor)) {
                g.DrawRectangle(p, bounds);
            }
        }

        /// <summary>
        /// Overridable function to get the cell button renderer. It is a base class in case you want to override
        /// this behavior with your own renders for the cell buttons
        /// </summary>
        /// <returns></returns>
        public virtual ButtonRendererBase GetButtonRenderer() {
            return new OfficeButtonRenderer();
        }
    }
}
