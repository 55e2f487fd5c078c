/*
 * Option enums for slider colour, switch position and star style.
 */
namespace SYSALIN.Controls.Grid.Slider
{
    public enum SliderColorType
    {
        Blue,
        Black,
        Red,
        Custom
    }

    public enum SwitchState
    {
        State1, State2
    }

    public enum StarStyle
    {
        Big,
        Small,
        /// <summary>
        /// Custom is set to 9, leaving a gap after Small (1).
        /// </summary>
        Custom = 9
    }
}
