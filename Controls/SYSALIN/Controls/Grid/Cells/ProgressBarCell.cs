using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Slider;

namespace SYSALIN.Controls.Grid.Cells {
    /// <summary>
    /// Cell that that displays a progress bar
    /// </summary>
    public class ProgressBarCell : TreeListCell {
        /// <summary>
        /// Minimum value of the progress bar
        /// </summary>
        int minValue;
        /// <summary>
        /// Maximum value of the progress bar
        /// </summary>
        int maxValue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ProgressBarCell() {            
            minValue = 0;
            maxValue = 100;            
            this.Value = 0;           
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Value of progress bar.</param>
        public ProgressBarCell(int value)
            : base(value) {
            minValue = 0;
            maxValue = 100;            
            Value = value;                      
        }

        /// <summary>
        /// Minimum value possible for the progress bar
        /// </summary>
        public int MinValue {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// Maximum value possible for the progress bar
        /// </summary>
        public int MaxValue {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Setter for the value of the progress bar
        /// </summary>
        public override object Value {
            get {
                return base.Value;
            }
            set {
                try {
                    int val = Convert.ToInt32(value);
                    if (val >= minValue && val <= maxValue) {
                        base.Value = value;
                    }
                } catch (Exception) {
                    // We can't convert the value to an int so do nothing as it isn't a valid value
                }
            }
        }

        /// <summary>
        /// Draws a horizontal line across the given rectangle with the passed color values.
        /// </summary>
        /// <param name="gc">The graphic in which the line should be drawn.</param>
        /// <param name="backRect">The backRect.</param>
        /// <param name="y">The value for the y position of the calculated line.</param>
        /// <param name="r">The value for the red section of the RGB values.</param>
        /// <param name="g">The value for the green section of the RGB values.</param>
        /// <param name="b">The value for the blue section of the RGB values.</param>
        private void DrawLine(Graphics gc, Rectangle backRect,
                        int y, int r, int g, int b) {

            using (Pen pen = new Pen(Color.FromArgb(r, g, b))) {
                gc.DrawLine(pen, backRect.X, backRect.Y + y,
                    backRect.Width + backRect.X - 1, backRect.Y + y);
            }
        }

        /// <summary>
        /// Renders the progress bar
        /// </summary>
        /// <param name="g"></param>
        /// <param name="font"></param>
        /// <param name="textBrush"></param>
        /// <param name="bounds"></param>
        public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth) {            
            ProgressBarRendererXP renderer = new ProgressBarRendererXP();
            renderer.DrawBar(g, bounds, Orientation.Horizontal, MinValue, MaxValue, Convert.ToInt32(Value));
        }             
    }
}
