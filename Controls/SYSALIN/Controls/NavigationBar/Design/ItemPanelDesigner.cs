/*
 * Design-time support for ItemPanel: a parent designer, so items can be dropped on it.
 */
namespace SYSALIN.Controls.NavigationBar.Design
{
    using System.Windows.Forms.Design;

    public class ItemPanelDesigner : ParentControlDesigner
    {
    }
}
