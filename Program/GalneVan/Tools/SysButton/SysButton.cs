/*
 * Derives a Button subclass whose only member is an empty constructor, adding no behaviour of its
 * own.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    public class SysButton : Button
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SysButton ()
        {
        }
    }
}
