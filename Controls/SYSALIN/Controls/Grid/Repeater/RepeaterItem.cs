using System;
using System.Windows.Forms;
using System.Drawing;
using SYSALIN.Controls.Grid;

namespace SYSALIN.Controls.Grid.Repeater
{
    /// <summary>
    /// Represents an item in a <see cref="ExRepeater"/>
    /// </summary>
    public class RepeaterItem
    {
        private Object data = null;
        private Rectangle bounds = Rectangle.Empty;

        private ExRepeater repeater = null;
        private bool selected = false;

        /// <summary>
        /// Gets the bounds of the item
        /// </summary>
        public Rectangle Bounds
        {
            get { return bounds; }
        }

        /// <summary>
        /// Gets or sets the item data
        /// </summary>
        public Object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Gets or sets an item status
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    // this.repeater != null means that the item has been already added to a list of items
                    if (repeater != null)
                        repeater.OnSelectionChanged(this);
                }
            }
        }

        #region Methods

        internal void SetSelection(bool selected)
        {
            this.selected = selected;
        }

        /// <summary>
        /// Toggles selection
        /// </summary>
        public void ToggleSelection()
        {
            this.Selected = !selected;
        }

        /// <summary>
        /// Associates an item with a repeater
        /// </summary>
        internal void SetRepeater(ExRepeater repeater)
        {
            this.repeater = repeater;
        }

        /// <summary>
        /// Gets current repeater
        /// </summary>
        public ExRepeater GetRepeater()
        {
            return this.repeater;
        }

        internal void SetBounds(Rectangle bounds)
        {
            this.bounds = bounds;
        }

        /// <summary>
        /// Paints the item
        /// </summary>
        public virtual void OnPaint(System.Drawing.Graphics g)
        {
            // ClipBounds rather than IsVisible: under Mono IsVisible tests against a visible clip
            // moved by the control's location, so items of a control not at (0, 0) never paint.
            if (g.ClipBounds.IntersectsWith(bounds))
            {
                DrawBackground(g);
                DrawContent(g);
            }
        }

        /// <summary>
        /// Draws contents of the repeater item
        /// </summary>
        protected virtual void DrawContent(Graphics g)
        { }

        /// <summary>
        /// Draws background of the repeater item
        /// </summary>
        protected virtual void DrawBackground(Graphics g)
        {
            using (SolidBrush br = new SolidBrush(this.Selected ? repeater.SelectionBackColor : repeater.ItemBackColor))
                g.FillRectangle(br, bounds);
        }
        #endregion
    }
}
