/*
 * Provides design-time behavior for StackPanel. When a mouse drag begins over one of the panel's
 * scroll hit areas, the matching scroll bar moves by half the panel's width or height. The new
 * value is clamped to the bar's range, and normal drag handling then continues. The panel's
 * orientation decides which scroll bar is examined.
 */
namespace SYSALIN.Controls.Grid.Container
{
    using SYSALIN.Controls.Grid.ScrollBar;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public class StackPanelDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }

        private StackPanel Panel
        {
            get
            {
                return this.Control as StackPanel;
            }
        }

        protected override void OnMouseDragBegin(int x, int y)
        {
            ISelectionService service2 = (ISelectionService)GetService(typeof(ISelectionService));
            IComponentChangeService service3 = (IComponentChangeService)GetService(typeof(IComponentChangeService));
           
            // The hit tests use the current cursor position converted to panel client coordinates,
            // not the x and y arguments.
            Point pt = Panel.PointToClient(Cursor.Position);

            HScrollBarEx hsb = Panel.GetHScrollBar();
            VScrollBarEx vsb = Panel.GetVScrollBar();

            // Only the scroll bar that matches the orientation is considered, and only while it is
            // visible. Otherwise nothing scrolls.
            if (Panel.ControlOrientation == Orientation.Horizontal &&
                hsb.Visible)
            {
                if (Panel.IsScrollLeftHit(pt))
                {
                    // Scrolls by half the panel width, so a panel 300 wide moves the bar 150 to
                    // the left.
                    this.MoveHScrollBar(hsb, -Panel.Width / 2);
                }
                else if (Panel.IsScrollRightHit(pt))
                {
                    this.MoveHScrollBar(hsb, Panel.Width / 2);
                }
            }
            else if (Panel.ControlOrientation == Orientation.Vertical &&
                vsb.Visible)
            {
                if (Panel.IsScrollUpHit(pt))
                {
                    this.MoveVScrollBar(vsb, -Panel.Height / 2);
                }
                else if (Panel.IsScrollDownHit(pt))
                {
                    this.MoveVScrollBar(vsb, Panel.Height / 2);
                }
            }

            // Base drag handling runs in every case, after any scrolling.
            base.OnMouseDragBegin(x, y);
        }

        /// <summary>
        /// Adds value to the current Value and clamps the sum to Minimum..Maximum before assigning
        /// it. For example, Value 100 with Minimum 0 and value -150 gives -50, which is assigned as
        /// 0.
        /// </summary>
        private void MoveHScrollBar(HScrollBarEx scrollBar, int value)
        {
            int newValue = scrollBar.Value + value;
            if (newValue > scrollBar.Maximum)
            {
                newValue = scrollBar.Maximum;
            }
            else if (newValue < scrollBar.Minimum)
            {
                newValue = scrollBar.Minimum;
            }
            scrollBar.Value = newValue;
        }

        /// <summary>
        /// Uses the same clamping for the vertical bar. Value 900 with Maximum 1000 and value 200
        /// gives 1100, which is assigned as 1000.
        /// </summary>
        private void MoveVScrollBar(VScrollBarEx scrollBar, int value)
        {
            int newValue = scrollBar.Value + value;
            if (newValue > scrollBar.Maximum)
            {
                newValue = scrollBar.Maximum;
            }
            else if (newValue < scrollBar.Minimum)
            {
                newValue = scrollBar.Minimum;
            }
            scrollBar.Value = newValue;
        }
    }
}
