namespace GalneVan.Tools.SysMenuStrip
{
using System.Windows.Forms;

public class SysMenuStrip : MenuStrip
{
    public SysMenuStrip() : base()
    {
    }
}   //class ends

}   //namespace ends
