/*
 * Shows a vertical list of Item child controls in fixed 64-pixel rows and paints every row itself
 * through an ItemPanelRenderer. Mouse moves set each item's hover flags. A press on a hovered item
 * marks it pressed and raises ItemClicked, and a press on the small up or down button changes
 * scrollOffset, the index of the first row shown. Each paint recomputes the button rectangles from
 * the item count, the offset and the size before drawing, so the mouse handlers test against the
 * layout of the most recent paint.
 */
namespace SYSALIN.Controls.NavigationBar
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    using SYSALIN.Controls.NavigationBar.Design;
    using SYSALIN.Controls.NavigationBar.Events;

    [Designer(typeof(ItemPanelDesigner))]
    [ToolboxBitmap(typeof(ItemPanel), "SYSALIN.Controls.NavigationBar.ItemPanel.bmp")]
    public class ItemPanel : Control
    {
        /// <summary>
        /// Hit rectangles of the scroll buttons, set only by CalculateBounds; each is empty when
        /// that direction cannot scroll, so Contains is false and a press there does nothing.
        /// </summary>
        private Rectangle boundsScrollUp;
        private Rectangle boundsScrollDown;
        private float gradientAngle;
        private Color colGradFrom;
        private Color colGradTo;
        /// <summary>
        /// Index of the item drawn in the top row; OnMouseDown lowers it only while it is above
        /// zero, so it never goes negative.
        /// </summary>
        private int scrollOffset;
        /// <summary>
        /// Moves both scroll buttons in from the right edge by X, and the up button down from the
        /// top or the down button up from the bottom by Y.
        /// </summary>
        private Point offSetScrollButtons;
        private bool mousePressed;
        private bool fullSelect;
        private const int ITEM_HEIGHT_LARGE = 64;

        private ItemPanelRenderer renderer;

        public ItemPanel()
            : base()
        {
            this.boundsScrollUp = Rectangle.Empty;
            this.boundsScrollDown = Rectangle.Empty;
            this.offSetScrollButtons = new Point(0, 0);
            this.gradientAngle = 90F;
            this.GradientColorFrom = Color.AliceBlue;
            this.GradientColorTo = Color.White;

            // With the empty OnPaintBackground, all drawing happens in OnPaint on a back buffer,
            // so the panel does not flicker when it repaints on every mouse move.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.renderer = new ItemPanelRenderer(this);
        }

        public event EventHandler<ItemEventArgs> ItemClicked;

        protected virtual void OnItemClicked(Item item)
        {
            if (ItemClicked != null)
            {
                ItemEventArgs e = new ItemEventArgs(item);
                ItemClicked(this, e);
            }
        }

        /// <summary>
        /// Items are stored in Controls, so an item's position there is the row index used by
        /// painting and hit tests; Refresh repaints at once.
        /// </summary>
        public void AddItem(Item item)
        {
            this.Controls.Add(item);
            this.Refresh();
        }

        public void RemoveItem(Item item)
        {
            this.Controls.Remove(item);
            this.Refresh();
        }

        /// <summary>
        /// An index outside the collection is ignored instead of throwing.
        /// </summary>
        public void RemoveItemAt(int index)
        {
            if (index < 0 || index >= this.Controls.Count)
            {
                return;
            }

            this.Controls.RemoveAt(index);
            this.Refresh();
        }

        /// <summary>
        /// Returns null for an index outside the collection, which is how GetItemAtYCoord reports a
        /// point below the last item.
        /// </summary>
        public Item GetItemAt(int index)
        {
            if (index < 0 || index >= this.Controls.Count)
            {
                return null;
            }

            return this.Controls[index] as Item;
        }

        public Point OffSetScrollButtons
        {
            get { return offSetScrollButtons; }
            set
            {
                offSetScrollButtons = value;
                Invalidate();
            }
        }

        public Color GradientColorFrom
        {
            get { return colGradFrom; }
            set
            {
                colGradFrom = value;
                Invalidate();
            }
        }

        public Color GradientColorTo
        {
            get { return colGradTo; }
            set 
            {
                colGradTo = value;
                Invalidate();
            }
        }

        public float GradientAngle
        {
            get { return gradientAngle; }
            set 
            {
                gradientAngle = value;
                Invalidate();
            }
        }

        public bool FullSelect
        {
            get { return fullSelect; }
            set
            {
                fullSelect = value;
                Invalidate();
            }
        }

        public ItemPanelRenderer Renderer
        {
            get { return renderer; }
            set 
            {
                renderer = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The scroll buttons are checked first, and the item is then looked up with the possibly
        /// changed offset. An item counts as clicked only if the last mouse move marked it as
        /// hovered.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mousePressed = true;

            if (boundsScrollUp.Contains(e.Location))
            {
                if (scrollOffset > 0)
                {
                    scrollOffset -= 1;
                    Refresh();
                }
            }
            else if (boundsScrollDown.Contains(e.Location))
            {
                // No upper limit is needed here, because boundsScrollDown is empty unless rows
                // extend past the bottom of the panel.
                scrollOffset += 1;
                Refresh();
            }

            // Clears every pressed flag first, so at most one item is drawn pressed.
            ResetItemPressed();

            Item item = GetItemAtYCoord(e.Y);

            if (item != null)
            {
                if (item.HoverImage || item.HoverText)
                {
                    item.MousePressed = true;
                    Refresh();
                    OnItemClicked(item);
                }
            }
        }

        private void ResetItemPressed()
        {
            foreach (Item itm in this.Controls)
            {
                itm.MousePressed = false;
            }
        }

        private void ResetItemsHover()
        {
            foreach (Item itm in this.Controls)
            {
                itm.HoverText = false;
                itm.HoverImage = false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mousePressed = false;
            this.ResetItemPressed();
        }

        /// <summary>
        /// Makes Controls an ItemControlCollection, which is the collection every item lookup in
        /// this class goes through.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new ItemControlCollection(this);
        }

        /// <summary>
        /// Hover is rebuilt on every move: all flags are cleared, then set only on the row under
        /// the pointer. Without FullSelect the image and text areas hover separately; with it the
        /// whole row hovers, except where a scroll button sits.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.ResetItemsHover();
            Item item = GetItemAtYCoord(e.Y);
           
            if (item != null)
            {
                if (!this.FullSelect)
                {
                    item.HoverImage = item.ImageBounds.Contains(e.Location);
                    item.HoverText = item.TextBounds.Contains(e.Location);
                }
                else
                {
                    bool contains = boundsScrollDown.Contains(e.Location) || boundsScrollUp.Contains(e.Location);

                    item.HoverImage = !contains;
                    item.HoverText = !contains;
                }
            }
            Refresh();
        }

        /// <summary>
        /// Rows start at y = 0. With scrollOffset 1, a y of 150 gives 150 / 64 = 2 and item index
        /// 3; a point below the last row gives null.
        /// </summary>
        public Item GetItemAtYCoord(int y)
        {
            int index = y / ITEM_HEIGHT_LARGE;
            return GetItemAt(index + scrollOffset);
        }

        /// <summary>
        /// Left empty so the default background erase is skipped; the renderer fills the client
        /// area in OnPaint instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            this.Invalidate();
        }

        /// <summary>
        /// The order matters: bounds first, then background, then items, and last the scroll
        /// buttons so they are drawn on top of the items.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.CalculateBounds();
            renderer.PaintBackground(e.Graphics, this.ClientRectangle);
            PaintItems(e);
            PaintScrollButtons(e);
        }

        private void PaintScrollButtons(PaintEventArgs e)
        {
            renderer.PaintScollButtons(e.Graphics, boundsScrollUp, boundsScrollDown);
        }

        /// <summary>
        /// Draws from the first visible item to the end, each row's top being (i - scrollOffset) *
        /// 64; rows below the client area still reach the renderer but are not visible.
        /// </summary>
        private void PaintItems(PaintEventArgs e)
        {           
            for (int i = scrollOffset; i < this.Controls.Count; i++)
            {
                int offSet = (i - scrollOffset) * ITEM_HEIGHT_LARGE;
                renderer.PaintItem(e.Graphics, new Rectangle(0, offSet, this.Width, ITEM_HEIGHT_LARGE), this.Controls[i] as Item);
            }
        }

        /// <summary>
        /// Clears hover and pressed flags so no item stays highlighted once the pointer leaves;
        /// nothing repaints here, so the change shows at the next paint.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.ResetItemsHover();
            this.ResetItemPressed();
        }

        /// <summary>
        /// The up button exists only when scrolled, and the down button only while the remaining
        /// rows are taller than the panel. For example, 5 items, offset 1 and height 200 give (5 -
        /// 1) * 64 = 256 &gt; 200, so the down button goes at Width - 16 - X, 200 - 16 - Y.
        /// </summary>
        private void CalculateBounds()
        {
            boundsScrollDown = Rectangle.Empty;
            boundsScrollUp = Rectangle.Empty;

            if (scrollOffset > 0)
            {
                boundsScrollUp = new Rectangle(this.Width - 16 - offSetScrollButtons.X, offSetScrollButtons.Y, 16, 16);
            }

            int controlHeightFromIndex = (this.Controls.Count - scrollOffset) * ITEM_HEIGHT_LARGE;

            if (controlHeightFromIndex > this.Height)
            {
                boundsScrollDown = new Rectangle(this.Width - 16 - offSetScrollButtons.X, this.Height - 16 - offSetScrollButtons.Y, 16, 16);
            }            
        }
    }
}
