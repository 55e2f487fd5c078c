using System.Windows.Forms;

using RalneLio.Tools.CustomButton;
namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Custom Group Box For Whole Application
    /// </summary>
    public class SysGroupBox : GroupBox
    {
    }
}
