/*
 * State values for scroll bar parts and their arrow buttons.
 */
namespace SYSALIN.Controls.Grid.ScrollBar
{
    public enum ScrollBarArrowButtonState
    {
        UpNormal = 0,
        UpHot = 1,
        UpActive = 2,
        UpPressed = 3,
        UpDisabled = 4,

        /// <summary>
        /// Each Down value is its Up counterpart plus five, e.g. DownPressed 8 = UpPressed 3 + 5.
        /// </summary>
        DownNormal = 5,
        DownHot = 6,
        DownActive = 7,
        DownPressed = 8,
        DownDisabled = 9,

        None = 10,
    }

    public enum ScrollBarState
    {
        Normal = 0,
        Hot = 1,
        Active = 2,
        Pressed = 3,
        Disabled = 4
    }
}
