namespace SYSALIN.Controls.Grid.Util
{
    using System;

    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>Window rectangle in screen coordinates, as GetWindowRect returns it</summary>
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public System.Drawing.Rectangle ToRectangle()
        {
            return System.Drawing.Rectangle.FromLTRB(Left, Top, Right, Bottom);
        }
    }

    /// <summary>Used by WM_GETMINMAXINFO message</summary>
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
    /// <summary>Structure passed in message WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED</summary>
    public struct WINDOWPOS
    {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int flags;
    }
    // The SWP flags
    [Flags]
    public enum SWPFlags
    {
        SWP_NOSIZE = 1,
        SWP_NOMOVE = 2,
        SWP_NOZORDER = 4,
        SWP_NOREDRAW = 8,
        SWP_NOACTIVATE = 0x10,
        SWP_FRAMECHANGED = 0x20
    }

    /// <summary>Used by message WM_NCCALCSIZE</summary>
    public struct NCCALCSIZE_PARAMS
    {
        public RECT rect0;
        public RECT rect1;
        public RECT rect2;
        public WINDOWPOS IntPtr;
    }
    public static class User32
    {
    public enum WindowStyles : uint
    {
        WS_BORDER = 0x00800000,
        WS_CAPTION = 0x00C00000,     /* WS_BORDER | WS_DLGFRAME  */
        WS_CHILD = 0x40000000,
        WS_VISIBLE = 0x10000000,
        WS_DISABLED = 0x08000000,
        WS_CLIPSIBLINGS = 0x04000000,
        WS_CLIPCHILDREN = 0x02000000
    }
    }
    /// <summary>
    /// Contains values used by the GetDCEx function to retrieve a device context.
    /// </summary>
    [Flags]
    public enum DCXFlags : long
    {
        DCX_CACHE = 0x00000002L,
        DCX_CLIPSIBLINGS = 0x00000010L,
        DCX_WINDOW = 0x00000001L
    }
}
