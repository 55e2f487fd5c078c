/*
 * Holds the state of one window caption button: its rectangle plus hovered, pressed and enabled
 * flags. The properties only store values; setting one does no checking and causes no repaint.
 */
using System.Drawing;

namespace SYSALIN.Controls.Grid.Forms
{
    public class WindowButton
    {
        #region Members.

        Rectangle bounds;
        /// <summary>
        /// A new button starts not pressed, not hovered and enabled.
        /// </summary>
        bool pressed = false;

        bool hovered = false;
        bool enabled = true;

        #endregion

        #region Constructors.

        public WindowButton()
        {
            // Rectangle.Empty has zero size and contains no point, so the button has no clickable
            // area until Bounds is assigned.
            bounds = Rectangle.Empty;
        }
        #endregion

        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }

        public bool Hovered
        {
            get
            {
                return hovered;
            }
            set
            {
                hovered = value;
            }
        }

        public bool Pressed
        {
            get
            {
                return pressed;
            }
            set
            {
                pressed = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
    }
}
