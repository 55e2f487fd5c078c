/*
 * Makes the native tree control paint through the managed paint path: with UserPaint on, OnPaint
 * has the default window procedure render the client area into the Graphics' device context, and
 * WndProc reports background erasing as done without erasing anything.
 */
namespace GalneVan.Tools.SysTreeView
{

using System;
using System.Windows.Forms;

/// <summary>
/// Double-buffered treeview that paints itself without
/// erasing the background, to avoid flicker.
/// </summary>
public class SysTreeView : System.Windows.Forms.TreeView
{



const int WM_ERASEBKGND = 0x0014;
const int WM_PRINTCLIENT = 0x0318;
const int PRF_CLIENT = 0x00000004;
const int WM_PAINT = 15;

public SysTreeView()
{
    SetStyle(ControlStyles.AllPaintingInWmPaint |
    ControlStyles.OptimizedDoubleBuffer, true);
    SetStyle(ControlStyles.UserPaint, true);

}


protected override void OnPaint(PaintEventArgs e)
{

    if (GetStyle(ControlStyles.UserPaint))
    {
        Message m = new Message();
        m.HWnd = Handle;
        m.Msg = (int)WM_PRINTCLIENT;
        // GetHdc locks the Graphics until ReleaseHdc, so the release must come before base.OnPaint
        // draws on it; WParam keeps the handle for that release.
        m.WParam = e.Graphics.GetHdc();
        m.LParam = (IntPtr)PRF_CLIENT;
        DefWndProc(ref m);
        e.Graphics.ReleaseHdc(m.WParam);
    }

    base.OnPaint(e);
}


protected override void WndProc(ref Message m)
{

    switch (m.Msg)
    {
        case WM_ERASEBKGND:
            m.Result = (IntPtr)1;
            break;

        case WM_PAINT:
        default:
            {
                base.WndProc(ref m);
                break;
            }
    }
}



}   //class ends

}   //namespace ends
