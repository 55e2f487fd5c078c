using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;

namespace Tests.Program
{
    /// <summary>
    /// What the tests on a sample file scanned in the main window share: the tree's nodes, and
    /// closing the window with the file and the views ViewManager keeps for it.
    /// </summary>
    internal static class SampleWindow
    {
        /// <summary>The views ViewManager keeps belong to one main window: the next window makes its own.</summary>
        public static void ResetViews()
        {
            ((IDictionary)typeof(ViewManager).GetField("ViewDict", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            typeof(ViewManager).GetField("AttrManagerObj", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new GalneVan.Tools.SysMVPCommon.AttributeManager());
        }

        /// <summary>Forgets the scanned file and the window's views, and closes the window.</summary>
        public static void Close(OutlookStyleUIView p_objWindow, string p_strPath)
        {
            ViewManager.RemoveFileInfoFrmDtStruct(p_strPath);
            ResetViews();
            p_objWindow.Dispose();
        }

        /// <summary>The nodes of a tree, each before its children.</summary>
        public static IEnumerable<TreeNode> Nodes(TreeNodeCollection p_objNodes)
        {
            return p_objNodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }
    }
}
