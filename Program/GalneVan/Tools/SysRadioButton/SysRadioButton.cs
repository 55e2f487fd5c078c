using System.Windows.Forms;

namespace GalneVan.Tools.SysRadioButton
{
    /// <summary>
    /// Custom User Control
    /// </summary>
    public class SysRadioButton : RadioButton
    {
     
    }
}
