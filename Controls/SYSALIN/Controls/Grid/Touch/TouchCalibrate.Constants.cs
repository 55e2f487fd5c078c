/*
 * Gesture kinds: All is 0, and the others run consecutively from 3 to 7.
 */
namespace SYSALIN.Controls.Grid.Touch
{
    public enum GestureType
    {
        All,
        Zoom = 3,
        Pan = 0x4,
        Rotate = 5,
        TwoFingerTap = 6,
        PressAndTap = 7
    }
}
