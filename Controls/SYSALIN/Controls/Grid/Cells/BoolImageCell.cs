/*
 * Shows one of two images in a grid cell according to a boolean value, and flips that value on a
 * left click or on Space, F2 or Return. Both input handlers go through ToggleValue, which negates
 * Value and invalidates the owning TreeListView. The repaint that follows runs Paint, which picks
 * the image for the new value and hands drawing to the base image cell. When useRenderer is on,
 * Paint first reloads both images from the resources that match the tree list's current renderer.
 */
namespace SYSALIN.Controls.Grid.Cells {
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// An image cell that can be clicked to toggle its boolean value
    /// </summary>
    public class BoolImageCell : ImageCell {

        #region Construction
        
        /// <summary>
        /// Ctor.
        /// </summary>
        public BoolImageCell() : this (false) {}

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="value">The cell's value</param>
        public BoolImageCell(bool value) : base(value) {
            // Images are drawn at their own size rather than stretched to the row height, and this
            // constructor also turns on renderer-driven image switching.
            this.ScaleToRowHeight = false;
            this.useRenderer = true;
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="value">The cell's value</param>
        /// <param name="useRenderer">Should automatically switch its images according to the current UI renderType</param>
        public BoolImageCell(bool value, bool useRenderer) : base(value) {
            this.ScaleToRowHeight = false;
            this.useRenderer = useRenderer;
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="value">The cell's value</param>
        /// <param name="trueImage">Image to display for the state True</param>
        /// <param name="falseImage">Image to display for the state False</param>
        public BoolImageCell(bool value, Image trueImage, Image falseImage) : this(value, false) {
            this.trueImage = trueImage;
            this.falseImage = falseImage;
        }

        #endregion
		
        #region Properties

        /// <summary>
        /// Image that is displayed when the value is True
        /// </summary>
        public Image TrueImage {
            get { return trueImage; }
            set { trueImage = value; }
        }
		
        /// <summary>
        /// Image that is displayed when the value is False
        /// </summary>
        public Image FalseImage {
            get { return falseImage; }
            set { falseImage = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// @see ITreeListViewCell
        /// </summary>
        /// <param name="keys"></param>
        public override void OnKeyDown(Keys keys) {
            // Space, F2 and Return toggle the value; every other key is ignored here and does not
            // reach the base handler.
            if (keys == Keys.Space  || keys == Keys.F2|| keys == Keys.Return) {
                ToggleValue();
            }
        }
		 
        /// <summary>
        /// @see ITreeListViewCell
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseDown(MouseEventArgs e) {
            // Only the left button toggles; right and middle clicks leave the value as it is.
            if (e.Button == MouseButtons.Left) {
                ToggleValue();
            }
        }

        /// <summary>
        /// Toggles the value of the cell and invalidates the treelistview to repaint
        /// </summary>
        private void ToggleValue() {
            // Value must hold a bool: the unboxing cast throws InvalidCastException for any other
            // type and NullReferenceException when Value is null.
            bool val = (bool) Value;
            Value = !val;
            // The cell must already belong to a tree list. Invalidating the whole list schedules
            // the repaint in which Paint swaps the image to match the new value.
            this.TreeListView.Invalidate();
        }

        /// <summary>
        /// We override Paint to be able to automatically set the image according
        /// to the current value
        /// </summary>
        /// <param name="g"></param>
        /// <param name="font"></param>
        /// <param name="textBrush"></param>
        /// <param name="bounds"></param>
        /// <param name="indention"></param>
        /// <param name="expansionWidth"></param>
        public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth) {
            // The images are reassigned on every paint, so a change of renderer shows on the next
            // repaint without the cell being told. While this flag is on, the stored images always
            // come from these resources.
            if (this.useRenderer) {
                // Check if the current renderer is of the XP kind and switch images
                if (this.TreeListView.Renderer is Render.XPTreeListRenderer) {
                    // XPTreeListRenderer and any type derived from it get the XP check-box pair;
                    // every other renderer gets the Vista pair.
                    trueImage = Properties.Resources.Checked_XP;
                    falseImage = Properties.Resources.Unchecked_XP;
                } else {
                    trueImage = Properties.Resources.True_Vista;
                    falseImage = Properties.Resources.False_Vista;
                }
            }
            // Check wich image should be displayed according to the current value
            if ((bool)this.Value) {
                // CellImage is set just before base.Paint so that the base image cell draws the
                // image for the current value.
                this.CellImage = this.TrueImage;
            } else {
                this.CellImage = this.FalseImage;
            }
            base.Paint (g, font, textBrush, bounds, indention, expansionWidth);
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Signals to the Paint method that it should automatically change the 
        /// images depending on the current renderType of the UI
        /// </summary>
        private bool useRenderer;
		
        /// <summary>
        /// Image to display for the state True
        /// </summary>
        private Image trueImage;
		
        /// <summary>
        /// Image to display for the state False
        /// </summary>
        private Image falseImage;

        #endregion
    }
}
