using System;
using System.Runtime.InteropServices;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Flags of SHGetFileInfo.
    /// </summary>
    [Flags]
    internal enum SHGFI : uint
    {
        Icon = 0x100,
        SmallIcon = 0x1
    }

    /// <summary>
    /// Shell call that gets the icon of a file type, and the call that frees the icon handle it returns
    /// (Windows only; elsewhere the call throws and the caller goes on without an icon).
    /// </summary>
    internal static class Helper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        [DllImport("user32.dll")]
        internal static extern bool DestroyIcon(IntPtr hIcon);
    }
}
