/*
 * Design-time support for ExNavigationBar: a parent designer, so panels can be dropped on it.
 */
namespace SYSALIN.Controls.NavigationBar.Design
{
    using System.Windows.Forms.Design;

    public class ExNavigationBarDesigner : ParentControlDesigner
    {
    }
}
