/*
 * Enums for a splitter's expanded or collapsed state and the mouse position.
 */
namespace SYSALIN.Controls.Misc
{
    public enum SplitterState
    {
         Expanded, Collapsed
    }

    public enum MouseState
    {
        Out, Over, OverGrip
    }
    
}
