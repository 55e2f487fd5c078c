/*
 * A toggle switch that animates its knob. Changing State raises StateChanged and starts a 15 ms
 * timer, and each tick moves switchLeft a step towards TargetLeft until it arrives and the timer
 * stops. OnPaint splits the client area at switchLeft into the State1 area, the knob and the
 * State2 area, and hands each part to the renderer. Releasing the left mouse button toggles the
 * state, and a resize while the knob is idle snaps it to its target.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Events;

namespace SYSALIN.Controls.Grid.Slider
{
    /// <summary>
    /// A two-state toggle switch: a click (or ToggleState) changes State, raises StateChanged and
    /// slides the switch to the other side. In State1 the switch stands at the right and the
    /// State1 area fills the left; in State2 it stands at the left beside the State2 area.
    /// </summary>
    public class SwitchControl : Control
    {
        #region fields
        private SwitchState state = SwitchState.State1;
        private SwitchRenderer renderer = new MetroSwitchRenderer();
        private Color borderColor = Color.FromArgb(140, 140, 140);
        private Color backColorState1 = Color.FromArgb(27, 161, 226);
        private Color backColorState2 = Color.FromArgb(191, 191, 191);
        private string textState1 = "On";
        private string textState2 = "Off";
        /// <summary>
        /// Knob width; TargetLeft and OnPaint both subtract it from the client width.
        /// </summary>
        private int switchWidth = 12;
        /// <summary>
        /// Left edge of the switch; moves towards its target on every timer tick
        /// </summary>
        private int switchLeft = -1;
        private Timer timerSlide = new Timer();
        #endregion

        public SwitchControl()
        {
            // The knob is repainted on every tick, so double buffering keeps the slide from
            // flickering; ResizeRedraw repaints the whole control when its size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
            this.Size = new Size(60, 22);
            this.timerSlide.Interval = 15;
            this.timerSlide.Tick += new EventHandler(this.TimerSlide_Tick);
        }

        #region events
        public event EventHandler<SwitchEventArgs> StateChanged;

        /// <summary>
        /// The event's sender is always this control, carrying the new state.
        /// </summary>
        public virtual void OnStateChanged(object sender, SwitchState state)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new SwitchEventArgs(state));
            }
        }
        #endregion

        #region properties
        [DefaultValue(SwitchState.State1)]
        public SwitchState State
        {
            get { return state; }
            set
            {
                // Setting the current value again neither raises the event nor restarts the slide;
                // the event fires before the knob starts to move.
                if (state != value)
                {
                    state = value;
                    OnStateChanged(this, state);
                    timerSlide.Start();
                }
            }
        }

        [Browsable(false)]
        public SwitchRenderer Renderer
        {
            get { return renderer; }
            set { renderer = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Color BackColorState1
        {
            get { return backColorState1; }
            set { backColorState1 = value; Invalidate(); }
        }

        public Color BackColorState2
        {
            get { return backColorState2; }
            set { backColorState2 = value; Invalidate(); }
        }

        [DefaultValue("On")]
        public string TextState1
        {
            get { return textState1; }
            set { textState1 = value; Invalidate(); }
        }

        [DefaultValue("Off")]
        public string TextState2
        {
            get { return textState2; }
            set { textState2 = value; Invalidate(); }
        }

        /// <summary>
        /// Width of the switch (knob) in pixels
        /// </summary>
        [DefaultValue(12)]
        public int SwitchWidth
        {
            get { return switchWidth; }
            set { switchWidth = value; Invalidate(); }
        }
        #endregion

        #region methods
        public void ToggleState()
        {
            State = State == SwitchState.State1 ? SwitchState.State2 : SwitchState.State1;
        }

        private int TargetLeft
        {
            // State1 parks the knob against the right edge and State2 at the left: with width 60
            // and knob 12 the target is 48 or 0. Math.Max keeps the target at 0 when the knob is
            // wider than the control.
            get { return state == SwitchState.State1 ? Math.Max(0, ClientSize.Width - switchWidth) : 0; }
        }

        private void TimerSlide_Tick(object sender, EventArgs e)
        {
            int target = TargetLeft;
            // The step is an eighth of the width and at least 2: for width 60 it is 7, so sliding
            // from 0 to 48 takes seven ticks (7, 14, ..., 42, then clamped to 48).
            int step = Math.Max(2, ClientSize.Width / 8);
            // Min and Max clamp the last step onto the target, so the equality check below can
            // stop the timer.
            switchLeft = switchLeft < target ? Math.Min(target, switchLeft + step) : Math.Max(target, switchLeft - step);
            if (switchLeft == target)
                timerSlide.Stop();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
                ToggleState();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // During a slide each tick re-reads TargetLeft itself, so only an idle knob needs to
            // be snapped to the new edge here.
            if (!timerSlide.Enabled)
                switchLeft = TargetLeft;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (renderer == null)
                return;
            // -1 marks a knob that has not been placed yet; the first paint puts it straight at
            // its target with no slide.
            if (switchLeft < 0)
                switchLeft = TargetLeft;
            Rectangle bounds = ClientRectangle;
            Rectangle state1 = new Rectangle(bounds.X, bounds.Y, switchLeft, bounds.Height);
            // The State2 area starts right after the knob; with the knob at the right edge of a
            // 60-pixel control its width is max(0, 60 - 48 - 12) = 0.
            Rectangle state2 = new Rectangle(switchLeft + switchWidth, bounds.Y, Math.Max(0, bounds.Right - switchLeft - switchWidth), bounds.Height);
            Rectangle knob = new Rectangle(switchLeft, bounds.Y, switchWidth, bounds.Height);

            // The knob is painted last so it lies over both areas and their texts.
            renderer.PaintBorder(e.Graphics, bounds, this);
            renderer.PaintState1(e.Graphics, state1, this);
            renderer.PaintState2(e.Graphics, state2, this);
            renderer.PaintTextState1(e.Graphics, state1, this);
            renderer.PaintTextState2(e.Graphics, state2, this);
            renderer.PaintSwitch(e.Graphics, knob, this);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is released only on a disposing call, which also ends any slide in
            // progress.
            if (disposing)
                timerSlide.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
