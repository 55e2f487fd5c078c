/*
 * A ProgressBar subclass that adds nothing; its empty constructor only runs the base constructor.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GalneVan.Tools.SysProgressBar
{
    public class SysProgressBar : ProgressBar
    {
        #region Constructor

        public SysProgressBar()
        {
            
        }

        #endregion
    }
}
