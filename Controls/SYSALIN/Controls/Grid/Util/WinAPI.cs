/*
 * The user32 calls, messages and structures of the custom form chrome (ExForm), the combo box's
 * parent lookup (ExComboBox) and the touch gestures (GestureHandler). user32 exists on Windows
 * only: where the library cannot be loaded (Mono on Linux) each call falls back to a managed
 * answer where one exists (GetParent, GetWindowRect) and otherwise reports failure.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Util
{
    /// <summary>
    /// Each public wrapper below tries its private import only while Native is true, and falls back
    /// to a managed answer or a failure value when the import throws a load error. Other exceptions
    /// pass the filter unhandled and reach the caller.
    /// </summary>
    public static class WinAPI
    {
        #region messages
        /// <summary>
        /// These are the Win32 message numbers, for comparison with Message.Msg.
        /// </summary>
        public const int WM_SIZE = 0x0005;
        public const int WM_ACTIVATE = 0x0006;
        public const int WM_SHOWWINDOW = 0x0018;
        public const int WM_ACTIVATEAPP = 0x001C;
        public const int WM_WINDOWPOSCHANGING = 0x0046;
        public const int WM_WINDOWPOSCHANGED = 0x0047;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_NCMOUSEMOVE = 0x00A0;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_NCLBUTTONUP = 0x00A2;
        public const int WM_MOUSEHOVER = 0x02A1;
        public const int WM_NCMOUSELEAVE = 0x02A2;
        public const int WM_MOUSELEAVE = 0x02A3;
        #endregion

        #region enums
        public enum SetWindowPosFlags
        {
            SWP_NOSIZE = SWPFlags.SWP_NOSIZE
        }

        public enum HitTest
        {
            HTCLIENT = 1,
            HTSYSMENU = 3
        }

        /// <summary>
        /// Flags lets the device context values be combined with | before GetDCEx passes them on as
        /// an int.
        /// </summary>
        [Flags]
        public enum DeviceContextValues : long
        {
            Window = DCXFlags.DCX_WINDOW,
            Cache = DCXFlags.DCX_CACHE,
            ClipSiblings = DCXFlags.DCX_CLIPSIBLINGS
        }
        #endregion

        #region gesture structures
        /// <summary>
        /// Sequential layout keeps the fields in declaration order, which is the order the native
        /// structure expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct GESTURECONFIG
        {
            public int id;
            public int want;
            public int block;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINTS
        {
            public short x;
            public short y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct GESTUREINFO
        {
            /// <summary>
            /// GetGestureInfo reads this field as the structure size, so callers set it, for
            /// example with Marshal.SizeOf, before the call.
            /// </summary>
            public uint cbSize;
            public uint dwFlags;
            public uint dwID;
            public IntPtr hwndTarget;
            public POINTS ptsLocation;
            public uint dwInstanceID;
            public uint dwSequenceID;
            public ulong ullArguments;
            public uint cbExtraArgs;
        }
        #endregion

        #region native calls
        /// <summary>
        /// The imports stay private so that every caller goes through a wrapper that checks Native
        /// first.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool NativeGetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll", EntryPoint = "GetDCEx")]
        private static extern IntPtr NativeGetDCEx(IntPtr hWnd, IntPtr hrgnClip, int flags);

        /// <summary>
        /// This import comes from gdi32, but a load failure here still sets noUser32, which turns
        /// off the user32 calls as well.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SelectClipRgn")]
        private static extern int NativeSelectClipRgn(IntPtr hdc, IntPtr hrgn);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hdc);

        [DllImport("user32.dll", EntryPoint = "GetParent")]
        private static extern IntPtr NativeGetParent(IntPtr hWnd);

        /// <summary>
        /// [In] marshals the array to native code only, so changes made on the native side are not
        /// copied back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetGestureConfig")]
        private static extern bool NativeSetGestureConfig(IntPtr hWnd, int dwReserved, int cIDs, [In] GESTURECONFIG[] pGestureConfig, int cbSize);

        [DllImport("user32.dll", EntryPoint = "GetGestureInfo")]
        private static extern bool NativeGetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);

        [DllImport("user32.dll", EntryPoint = "CloseGestureInfoHandle")]
        private static extern bool NativeCloseGestureInfoHandle(IntPtr hGestureInfo);

        /// <summary>
        /// True once a call found that user32 cannot be loaded here; later calls go straight to
        /// the fallback.
        /// </summary>
        private static bool noUser32;

        /// <summary>
        /// The value is false on any platform other than Win32NT, and after the first load failure,
        /// so the P/Invoke is never tried again.
        /// </summary>
        private static bool Native
        {
            get { return !noUser32 && Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// Missing runs as an exception filter and assigns noUser32 each time it runs. It cannot
        /// clear the flag once set, because Native is then false and no import is called again.
        /// </summary>
        private static bool Missing(Exception ex)
        {
            noUser32 = ex is DllNotFoundException || ex is EntryPointNotFoundException;
            return noUser32;
        }
        #endregion

        #region wrappers
        /// <summary>
        /// Screen rectangle of a window; without user32 taken from the managed control.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, out RECT rect)
        {
            if (Native)
            {
                try { return NativeGetWindowRect(hWnd, out rect); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            // The out parameter is reset first, so each fallback return hands back an assigned
            // rectangle, and an empty one with false.
            rect = new RECT();
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            // A top-level control's Bounds are already in screen coordinates, while a child's are
            // relative to its parent's client area. Bounds (10, 20, 100, 30) in a parent whose
            // client origin is at screen (300, 200) become Left 310, Top 220, Right 410, Bottom
            // 250.
            Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect.Left = bounds.Left;
            rect.Top = bounds.Top;
            rect.Right = bounds.Right;
            rect.Bottom = bounds.Bottom;
            return true;
        }

        /// <summary>
        /// Device context of a window (IntPtr.Zero without user32).
        /// </summary>
        public static IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, DeviceContextValues flags)
        {
            if (Native)
            {
                try { return NativeGetDCEx(hWnd, hrgnClip, (int)flags); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return IntPtr.Zero;
        }

        public static int SelectClipRgn(IntPtr hdc, IntPtr hrgn)
        {
            // GetDCEx returns IntPtr.Zero in its fallback, so a zero hdc skips the import here and
            // in ReleaseDC and yields 0.
            if (Native && hdc != IntPtr.Zero)
            {
                try { return NativeSelectClipRgn(hdc, hrgn); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return 0;
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hdc)
        {
            if (Native && hdc != IntPtr.Zero)
            {
                try { return NativeReleaseDC(hWnd, hdc); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return 0;
        }

        /// <summary>
        /// Parent window of a window; without user32 the handle of the managed control's parent,
        /// IntPtr.Zero at the top level.
        /// </summary>
        public static IntPtr GetParent(IntPtr hWnd)
        {
            if (Native)
            {
                try { return NativeGetParent(hWnd); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            Control control = Control.FromHandle(hWnd);
            // Without a managed control for the handle, or at the top level, the result is
            // IntPtr.Zero.
            return control != null && control.Parent != null ? control.Parent.Handle : IntPtr.Zero;
        }

        /// <summary>
        /// The three gesture calls have no managed equivalent, so without user32 they only return
        /// false.
        /// </summary>
        public static bool SetGestureConfig(IntPtr hWnd, int dwReserved, int cIDs, GESTURECONFIG[] pGestureConfig, int cbSize)
        {
            if (Native)
            {
                try { return NativeSetGestureConfig(hWnd, dwReserved, cIDs, pGestureConfig, cbSize); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return false;
        }

        public static bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo)
        {
            if (Native)
            {
                try { return NativeGetGestureInfo(hGestureInfo, ref pGestureInfo); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return false;
        }

        public static bool CloseGestureInfoHandle(IntPtr hGestureInfo)
        {
            if (Native)
            {
                try { return NativeCloseGestureInfoHandle(hGestureInfo); }
                catch (Exception ex) when (Missing(ex)) { }
            }
            return false;
        }
        #endregion

        #region macros
        /// <summary>
        /// LOWORD keeps the low 16 bits; 0x00C80064 gives 0x64 = 100.
        /// </summary>
        public static int LOWORD(int value)
        {
            return value & 0xFFFF;
        }

        public static int HIWORD(int value)
        {
            // The mask clears the sign bits that >> copies into a negative int. 0x00C80064 gives
            // 200, and 0x80000000 gives 0x8000 rather than a negative number.
            return (value >> 16) & 0xFFFF;
        }

        public static int LODWORD(long value)
        {
            // LODWORD keeps the low 32 bits; a value with bit 31 set comes out negative after the
            // cast to int.
            return (int)(value & 0xFFFFFFFF);
        }

        /// <summary>
        /// Rotation angle in radians from the gesture argument (0..65535 maps to -2pi..2pi).
        /// </summary>
        public static double GID_ROTATE_ANGLE_FROM_ARGUMENT(ulong argument)
        {
            // An argument of 0 gives -2pi, 65535 gives 2pi, and 32767 gives about -0.0001.
            return ((argument / 65535.0) * 4.0 * Math.PI) - 2.0 * Math.PI;
        }
        #endregion
    }
}
