using System;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.DropDown
{
    /// <summary>
    /// Native window to allow attach drop down to parent window
    /// </summary>
    public class DropDownParent : NativeWindow
    {
        #region Private Fields

        /// <summary>
        /// Window move event handler
        /// </summary>
        private event EventHandler windowMove;

        /// <summary>
        /// Window minimize event handler
        /// </summary>
        private event EventHandler windowMinimize;

        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Window move event
        /// </summary>
        public event EventHandler WindowMove
        {
            add
            {
                this.windowMove += value;
            }

            remove
            {
                this.windowMove -= value;
            }
        }

        /// <summary>
        /// Window minimize event
        /// </summary>
        public event EventHandler WindowMinimize
        {
            add
            {
                this.windowMinimize += value;
            }

            remove
            {
                this.windowMinimize -= value;
            }
        }

        #endregion Public Events

        /// <summary>
        /// Create native wrapper to parent window
        /// </summary>
        public DropDownParent()
        {
        }

        #region Public Methods

        /// <summary>
        /// Attach parent to parent window
        /// </summary>
        /// <param name="hWnd">Handle to parent window</param>
        public void AssignWindowHandle(IntPtr hWnd)
        {
            this.AssignHandle(hWnd);
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Window processor
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            if (this.Handle != IntPtr.Zero)
            {
                int svcWM_SYSCOMMAND = 274;
                if (m.Msg == svcWM_SYSCOMMAND)
                {
                    {
                        if (m.WParam.ToInt32() == 61472 && this.windowMinimize != null)
                        {
                            this.windowMinimize(this, EventArgs.Empty);
                        }
                    }
                }
            }

            base.WndProc(ref m);

            if (this.Handle != IntPtr.Zero)
            {
                int WM_MOVE = 3;
                if (m.Msg == WM_MOVE)
                {
                    {
                        if (this.windowMove != null)
                        {
                            this.windowMove(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        #endregion Protected Methods
    }
}
