using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Custom Group Box For Whole Application
    /// </summary>
    public class SysGroupBox : GroupBox
    {
    }
}
