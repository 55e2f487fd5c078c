using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Util;
using SYSALIN.Controls.Grid.Slider;
using SYSALIN.Controls.Grid.Buttons;

namespace SYSALIN.Controls.Grid.Touch {
    /// <summary>
    /// A Control that provides Gesture input support
    /// </summary>
    public class TouchControl : Control {
        /// <summary>
        /// Window message sent for gesture input
        /// </summary>
        private const int WM_GESTURE = 0x0119;

        /// <summary>
        /// List of the gesture types that will be monitored and fire events
        /// </summary>
        List<GestureType> allowedTypes;

        #region Gesture Event Definitions

        /// <summary>
        /// Event for zoom gestures
        /// </summary>
        public event EventHandler<GestureEventArgs> ZoomGestureInput;
        /// <summary>
        /// Event for rotate gestures
        /// </summary>
        public event EventHandler<GestureEventArgs> RotateGestureInput;
        /// <summary>
        /// Event for pan gestures
        /// </summary>
        public event EventHandler<GestureEventArgs> PanGestureInput;
        /// <summary>
        /// Event for press and tap gestures
        /// </summary>
        public event EventHandler<GestureEventArgs> PressAndTapGestureInput;
        /// <summary>
        /// Event for two finger tap gestures
        /// </summary>
        public event EventHandler<GestureEventArgs> TwoFingerTapGestureInput;

        #endregion

        /// <summary>
        /// Raise the pan gesture events
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnPanGestureInput(GestureEventArgs args) {
            if (PanGestureInput != null) {
                PanGestureInput(this, args);
            }
        }
        /// <summary>
        /// Raise the zoom gesture events
        /// </summary>
        /// <param name="args"></param>                
        protected virtual void OnZoomGestureInput(GestureEventArgs args) {
            if (ZoomGestureInput != null) {
                ZoomGestureInput(this, args);
            }
        }
        /// <summary>
        /// Raise the rotate gesture events
        /// </summary>
        /// <param name="args"></param>                
        protected virtual void OnRotateGestureInput(GestureEventArgs args) {
            if (RotateGestureInput != null) {
                RotateGestureInput(this, args);
            }
        }
        /// <summary>
        /// Raise the press and tap gesture events
        /// </summary>
        /// <param name="args"></param>                
        protected virtual void OnPressAndTapGestureInput(GestureEventArgs args) {
            if (PressAndTapGestureInput != null) {
                PressAndTapGestureInput(this, args);
            }
        }
        /// <summary>
        /// Raise the two finger tap gesture events
        /// </summary>
        /// <param name="args"></param>                
        protected virtual void OnTwoFingerTapGestureInput(GestureEventArgs args) {
            if (TwoFingerTapGestureInput != null) {
                TwoFingerTapGestureInput(this, args);
            }
        }

        /// <summary>
        /// Depending on the gesture type, fire off the appropriate event to alert observers
        /// that a gesture occurred
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="gestureArgs"></param>
        protected virtual void OnGestureInput(object sender, GestureEventArgs gestureArgs) {
            switch (gestureArgs.GestureInfo.GestureType) {
                default:
                    break;
                case GestureType.Zoom:
                    OnZoomGestureInput(gestureArgs);
                    break;
                case GestureType.Rotate:
                    OnRotateGestureInput(gestureArgs);
                    break;
                case GestureType.Pan:
                    OnPanGestureInput(gestureArgs);
                    break;
                case GestureType.PressAndTap:
                    OnPressAndTapGestureInput(gestureArgs);
                    break;
                case GestureType.TwoFingerTap:
                    OnTwoFingerTapGestureInput(gestureArgs);
                    break;

            }
        }
        /// <summary>
        /// Handles creating the native window
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            gestureHandler = new GestureHandler();
            gestureHandler.InitConfig(this.Handle, allowedTypes);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TouchControl() {
            allowedTypes = new List<GestureType>();

            gestureHandler = new GestureHandler();

            //The Prototype requires that this control handles the following
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserMouse, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        #region Conifguration Methods

        /// <summary>
        /// Add the desired gesture type to be monitored and which will cause specific
        /// gesture events to fire
        /// </summary>
        /// <param name="type"></param>
        public virtual void AddAllowedGestureType(GestureType type) {
            if (!allowedTypes.Contains(type)) {
                allowedTypes.Add(type);
            }
        }

        #endregion

        #region Native Window Handling

        GestureHandler gestureHandler;

        /// <summary>
        /// Handle the WM_GESTURE message and raise the matching gesture events
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m) {

            if (m.Msg == WM_GESTURE) {

                this.gestureHandler.Init(m.WParam, m.LParam);
                GestureEventArgs gestureArgs = this.gestureHandler.GetGesture(this);

                if (gestureArgs != null) {

                    //Optionally allow the triggering of additional events besides just the gesture one
                    //This includes a specific event for src and an event for pan/flick/press&tap/two finger tap
                    this.OnGestureInput(this, gestureArgs);
                    this.gestureHandler.StoreLastValues(gestureArgs);

                    //This must be set if you handle this message
                    //If not used then the default window procedure is called
                    m.Result = new IntPtr(1);
                }
            }
            else {
                //If not used then the default window procedure is called
                base.DefWndProc(ref m);
            }
        }

        #endregion
    }
}
