/*
 * Subclasses the Windows Forms ToolStrip, adding no state or behavior of its own.
 */
using System.Runtime.CompilerServices;

namespace GalneVan.Tools.PrinoVextrip
{
    public class PrinoVextrip:System.Windows.Forms.ToolStrip
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinoVextrip()
        { 
        }
    }
}
