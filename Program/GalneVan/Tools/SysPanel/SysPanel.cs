using System.Windows.Forms;

namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// Panel of the application's forms.
    /// </summary>
    public class SysPanel : Panel
    {
        /// <summary>
        /// Border colours a panel can have.
        /// </summary>
        public enum MyEnum
        {
            Default
        }

        /// <summary>
        /// Paints through a buffer to avoid flicker.
        /// </summary>
        public bool DoubleBuffer
        {
            get { return this.DoubleBuffered; }
            set { this.DoubleBuffered = value; }
        }

        public bool IsCurledEdge { get; set; }

        public bool Movable { get; set; }

        public MyEnum PanelBorderColor { get; set; }
    }
}
