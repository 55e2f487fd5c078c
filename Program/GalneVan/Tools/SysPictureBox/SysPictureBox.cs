/*
 * Subclasses the Windows Forms PictureBox and adds no behavior of its own.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysPictureBox
{
    public class SysPictureBox : System.Windows.Forms.PictureBox
    {
        /// <summary>
        /// Does nothing beyond the base PictureBox constructor.
        /// </summary>
        public SysPictureBox()
        {
        }
    }
}
