using System.Collections.Generic;
using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Where and how a view is shown.
    /// </summary>
    public class ViewAttributes
    {
    }

    /// <summary>
    /// Attributes of a form view.
    /// </summary>
    public class FormViewAttributes : ViewAttributes
    {
        public Form ViewParent;
        public ViewDisplayType ViewDisplatype;
    }

    /// <summary>
    /// Attributes of a user control view: its form and the container it is docked in.
    /// </summary>
    public class UserControlViewAttributes : ViewAttributes
    {
        public Form ViewParent;
        public Control ViewContainer;
    }

    /// <summary>
    /// Keeps the attributes of each view by view name.
    /// </summary>
    public class AttributeManager
    {
        private Dictionary<string, ViewAttributes> m_dictAttributes = new Dictionary<string, ViewAttributes>();

        /// <summary>
        /// Sets the attributes of a view.
        /// </summary>
        public void SetViewAttributes(string p_strViewName, ViewAttributes p_objAttributes)
        {
            m_dictAttributes[p_strViewName] = p_objAttributes;
        }

        /// <summary>
        /// Gets the attributes of a view, or null when none were set.
        /// </summary>
        public ViewAttributes GetViewAttributes(string p_strViewName)
        {
            ViewAttributes l_objAttributes;
            m_dictAttributes.TryGetValue(p_strViewName, out l_objAttributes);
            return l_objAttributes;
        }
    }
}
