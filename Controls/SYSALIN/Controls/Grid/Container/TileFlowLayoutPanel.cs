/*
 * A double-buffered flow layout panel whose automatic arrangement can be paused. While
 * SuspendAutoArrange is true, layout passes skip the base flow logic, so child controls keep their
 * current positions.
 */
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Container
{
    public class TileFlowLayoutPanel : FlowLayoutPanel
    {
        public TileFlowLayoutPanel()
        {
            this.DoubleBuffered = true;
        }

        bool suspendAutoArrange = false;
        public bool SuspendAutoArrange
        {
            get { return suspendAutoArrange; }
            set { suspendAutoArrange = value; }
        }

        /// <summary>
        /// Clearing SuspendAutoArrange does not trigger a layout by itself; arrangement resumes on
        /// the next layout event.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (!SuspendAutoArrange)
            {
                base.OnLayout(levent);
            }
        }
    }
}
