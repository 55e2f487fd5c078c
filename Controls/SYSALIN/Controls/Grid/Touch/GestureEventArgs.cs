using System;

namespace SYSALIN.Controls.Grid.Touch
{
    /// <summary>
    /// EventArgs object for gesture event.
    /// </summary>
    public class GestureEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gestureInfo">The details of the gesture.</param>
        public GestureEventArgs(GestureInfo gestureInfo)
        {
            this.gestureInfo = gestureInfo;
        }


        GestureInfo gestureInfo;
        /// <summary>
        /// The GestureInfo that defines the current gesture.
        /// </summary>
        public GestureInfo GestureInfo
        {
            get { return gestureInfo; }
            set { gestureInfo = value; }
        }
    }
}
