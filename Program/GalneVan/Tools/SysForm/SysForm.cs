using System.Windows.Forms;

namespace GalneVan.Tools.SysForm
{
    /// <summary>
    /// Base form of the application's dialogs; the derived form creates the logger.
    /// </summary>
    public class SysForm : Form
    {
        /// <summary>
        /// Logger of the derived form.
        /// </summary>
        protected Logger.ExceptionLogger m_objLogFile;
    }
}
