using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// Table layout panel of the application's forms.
    /// </summary>
    public class SysTableLayoutPanel : TableLayoutPanel
    {
    }

    /// <summary>
    /// Text box of the application's forms.
    /// </summary>
    public class SysTextBox : TextBox
    {
    }
}
