/*
 * Shows one SlideButton per added Tile, centered as a vertical stack by default or as a horizontal
 * row. AddTile wraps a tile's icon and iconic text in a button tagged with that tile; RemoveTile
 * finds the button by its tag and drops it. Both then set IsOpen to whether any buttons remain and
 * repaint. Button bounds are assigned during painting, so mouse hit tests use the layout from the
 * latest paint. Mouse down marks the button under the pointer as pressed, a click raises
 * TileButtonClick only inside that same button, and mouse up clears the pressed state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Container
{
    public class TileSlide : Control
    {
        /// <summary>
        /// Each button slot advances by BUTTON_HEIGHT plus BUTTON_OFFSET, so 75 pixels per button.
        /// </summary>
        private const int BUTTON_HEIGHT = 60;
        private const int BUTTON_OFFSET = 15;
        public TileSlide()
        {
            this.orientation = Orientation.Vertical;
            this.buttons = new List<SlideButton>();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable | ControlStyles.UserPaint, true);
        }

        Orientation orientation;
        internal Orientation Orientation
        {
            get { return orientation; } 
            set { orientation = value; }
        }

        bool open;
        internal bool IsOpen
        {
            get { return open; }
            set { open = value; }
        }


        public event EventHandler<TileEventArgs> TileButtonClick;
        protected virtual void OnTileButtonClick(Tile tile)
        {
            if (TileButtonClick != null)
                TileButtonClick(this, new TileEventArgs(tile));
        }

        public void AddTile(Tile tile)
        {
            SlideButton button = new SlideButton(tile.Icon, tile.IconicText);
            button.Tag = tile;

            AddButton(button);

            // IsOpen is true as soon as at least one button exists.
            IsOpen = buttons.Count > 0;
            Invalidate();
        }

        public void RemoveTile(Tile tile)
        {
            // For a tile that was never added, FindButton returns null and RemoveButton leaves the
            // list unchanged.
            SlideButton button = FindButton(tile);

            RemoveButton(button);

            IsOpen = buttons.Count > 0;
            Invalidate();
        }

        private SlideButton FindButton(Tile tile)
        {
            foreach (SlideButton button in this.buttons)
            {
                // Compares object references, so only the exact tile instance passed to AddTile
                // matches.
                if (button.Tag == tile)
                {
                    return button;
                }
            }
            return null;
        }

        #region Button Hooks.

        void AddButton(SlideButton button)
        {
            // Duplicate buttons are ignored, so each button appears at most once.
            if (!this.buttons.Contains(button))
            {
                this.buttons.Add(button);
            } 
        }

        void RemoveButton(SlideButton button)
        {
            if (this.buttons.Contains(button))
            {
                this.buttons.Remove(button);
            } 
        }

        #endregion


        List<SlideButton> buttons;
        SlideButton pressedButton;

        #region Base implementations

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintButtons(e.Graphics);
        }
        SlideButton FindButton(Point p)
        {
            foreach (SlideButton button in buttons)
            {
                // Returns the first button in list order whose bounds contain the point, or null
                // when none does.
                if (button.Bounds.Contains(p))
                    return button;
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressedButton = FindButton(e.Location);
            Refresh();
        }

        protected override void OnClick(EventArgs e)
        {
            if (pressedButton != null)
            {
                // Click is raised from the mouse-up message with MouseEventArgs before OnMouseUp
                // clears pressedButton, so the press is still known here; releasing outside the
                // pressed button raises no event.
                if (pressedButton.Bounds.Contains((e as MouseEventArgs).Location))
                {
                    OnTileButtonClick(pressedButton.Tag as Tile);
                }
            }
            base.OnClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pressedButton = null;
            Refresh();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        #endregion

        protected virtual void PaintButtons(Graphics g)
        {
            if (orientation == Orientation.Vertical)
            {
                // Centers the stack vertically; for example Height 400 with 2 buttons gives top =
                // 200 - 150/2 = 125, placing the buttons at 125 and 200.
                int top = Height / 2 - (BUTTON_HEIGHT + BUTTON_OFFSET) * buttons.Count / 2;
                // Shifts left by half of one 75-pixel slot from the center; with Width 200, left =
                // 100 - 37 = 63.
                int left = Width / 2 - (BUTTON_HEIGHT + BUTTON_OFFSET) / 2;

                foreach (SlideButton button in this.buttons)
                {
                    // The rectangle width is the control's full Width, which clicks are tested
                    // against.
                    button.Bounds = new Rectangle(left, top, Width, BUTTON_HEIGHT);
                    // Pressed styling is recomputed on every paint from pressedButton.
                    button.Pressed = (button == pressedButton);
                    button.Draw(g, this.Font, this.ForeColor);
                    top += BUTTON_HEIGHT + BUTTON_OFFSET;
                }

            }
            else
            { // Horizontal
                int left = Width / 2 - (BUTTON_HEIGHT + BUTTON_OFFSET) * buttons.Count / 2;
                // The extra 5 moves the row 5 pixels below the computed center.
                int top = Height / 2 - (BUTTON_HEIGHT + BUTTON_OFFSET) / 2 + 5;

                foreach (SlideButton button in this.buttons)
                {
                    button.Bounds = new Rectangle(left, top, BUTTON_HEIGHT, Height);
                    button.Pressed = (button == pressedButton);
                    button.Draw(g, this.Font, this.ForeColor);
                    left += BUTTON_HEIGHT + BUTTON_OFFSET;
                }
            }
        }
    }
}
