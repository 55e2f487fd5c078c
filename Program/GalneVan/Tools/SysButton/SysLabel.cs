/*
 * Derives a Label subclass with only an empty constructor, so it adds no behaviour to Label.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    public class SysLabel : Label
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SysLabel()
        {
        }
    }
}
