/*
 * Turns Windows gesture messages into GestureEventArgs for a control. InitConfig registers the
 * gesture kinds a window should receive. For each message, Init stores the message parameters,
 * GetGesture reads the gesture info through lParam and derives zoom, rotation, pan or delta
 * values, and StoreLastValues must then record the result, since later events in the same gesture
 * are measured against the begin or previous stored event.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Util;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Touch {
    public class GestureHandler {
        /// <summary>
        /// Begin and previous events, plus their raw argument words, kept between messages by
        /// StoreLastValues.
        /// </summary>
        private GestureEventArgs beginGestureEventArgs;
        private GestureEventArgs currentGestureEventArgs;
        private ulong beginGestureArguments = 0;
        private ulong currentGestureArguments = 0;
        private IntPtr wParam, lParam;

        public GestureHandler(){
        }

        public void Init(IntPtr wParam, IntPtr lParam) {
            this.wParam = wParam;
            this.lParam = lParam;
        }

        /// <summary>
        /// Pan always uses its own fixed want and block masks; any other type takes the passed
        /// values.
        /// </summary>
        private WinAPI.GESTURECONFIG GetGestureConfig(GestureType type, int want, int block) {
            WinAPI.GESTURECONFIG config = new WinAPI.GESTURECONFIG();
            config.id = (int)type;
            if (type == GestureType.Pan) {
                config.want = 23;
                config.block = 8;
            }else{
                config.want = want;
                config.block = block;
            }
            return config;
        }

        /// <summary>
        /// A list containing All produces a single All entry and ignores the rest; an empty list
        /// makes no native call and returns true.
        /// </summary>
        public bool InitConfig(IntPtr windowHandle, List<GestureType> types) {
            List<WinAPI.GESTURECONFIG> configs = new List<WinAPI.GESTURECONFIG>();
            if (types.Contains(GestureType.All)) {
                configs.Add(GetGestureConfig(GestureType.All, 1, 0));
            } else {
                foreach (GestureType type in types) {
                    configs.Add(GetGestureConfig(type, 1, 0));
                }
            }
            WinAPI.GESTURECONFIG[] gestures = configs.ToArray();
            // The size passed is that of one marshalled GESTURECONFIG entry, not that of the whole
            // array.
            if (gestures.Length > 0
                && !SYSALIN.Controls.Grid.Util.WinAPI.SetGestureConfig(windowHandle, 0, gestures.Length, gestures, System.Runtime.InteropServices.Marshal.SizeOf(gestures[0]))) {
                return false;
            }
            return true;
        }

        public GestureEventArgs GetGesture(Control control) {
            WinAPI.GESTUREINFO gi = new WinAPI.GESTUREINFO();
            gi.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(gi);
            // Returns null when the native read fails; the gesture begin and end IDs 1 and 2 also
            // yield null.
            if (!SYSALIN.Controls.Grid.Util.WinAPI.GetGestureInfo(lParam, ref gi)) {
                return null;
            }
            if (gi.dwID == 1u || gi.dwID == 2u) {
                return null;
            }
            GestureInfo gestureInfo = new GestureInfo(); 
            gestureInfo.Begin = (gi.dwFlags & 1u) != 0u;
            gestureInfo.End = (gi.dwFlags & 4u) != 0u;
            gestureInfo.Location = new System.Drawing.Point((int)gi.ptsLocation.x, (int)gi.ptsLocation.y);
            gestureInfo.GestureType = (GestureType)(int)gi.dwID;
            gestureInfo.Inertia = (gi.dwFlags & 2u) != 0u;
            gestureInfo.ullArguments = gi.ullArguments;
            GestureEventArgs gestureEventArgs = new GestureEventArgs(gestureInfo);
            switch (gi.dwID) {
                case 3: {
                        gestureInfo.ZoomDistance = gi.ullArguments;
                        // Zoom factor is the new distance over the previously stored one, for
                        // example 300 / 200 = 1.5; on a begin event or with no stored distance it
                        // is 1.
                        double lastDistance = currentGestureArguments;
                        gestureInfo.ZoomFactor = gestureInfo.Begin || lastDistance == 0 ? 1 : ((double)gi.ullArguments / lastDistance);
                        break;
                    }
                case 5: {
                        // The angle comes from the low 32 bits of the arguments and is negated
                        // before being stored.
                        double angle = -SYSALIN.Controls.Grid.Util.WinAPI.GID_ROTATE_ANGLE_FROM_ARGUMENT((ulong)SYSALIN.Controls.Grid.Util.WinAPI.LODWORD((long)gi.ullArguments));
                        gestureInfo.RotationAngle = angle;
                        break;
                    }
                case 4: {
                        // Offset is the move since the last stored event, for example from (100,
                        // 50) to (110, 45) giving (10, -5); non-begin events need StoreLastValues
                        // to have stored an earlier event.
                        gestureInfo.OffSet = gestureInfo.Begin ? new System.Drawing.Size(0, 0) : new System.Drawing.Size(gestureInfo.X - currentGestureEventArgs.GestureInfo.X,
                            gestureInfo.Y - currentGestureEventArgs.GestureInfo.Y);
                        break;
                    }
                case 7: {
                        // A begin event reads low and high words from its own arguments; later
                        // events reuse the words stored from the begin event.
                        gestureInfo.Delta = gestureInfo.Begin ? new System.Drawing.Point((int)SYSALIN.Controls.Grid.Util.WinAPI.LOWORD((int)gi.ullArguments), (int)SYSALIN.Controls.Grid.Util.WinAPI.HIWORD((int)gi.ullArguments)) :
                            new System.Drawing.Point((int)SYSALIN.Controls.Grid.Util.WinAPI.LOWORD((int)beginGestureArguments), (int)SYSALIN.Controls.Grid.Util.WinAPI.HIWORD((int)beginGestureArguments));
                        break;
                    }
            }
            SYSALIN.Controls.Grid.Util.WinAPI.CloseGestureInfoHandle(lParam);
            return gestureEventArgs;
        }

        internal void StoreLastValues(GestureEventArgs gestureEventArgs) {
            if (gestureEventArgs.GestureInfo.Begin) {
                beginGestureEventArgs = gestureEventArgs;
                beginGestureArguments = gestureEventArgs.GestureInfo.ullArguments;
            }
            currentGestureEventArgs = gestureEventArgs;
            currentGestureArguments = gestureEventArgs.GestureInfo.ullArguments;
        }
    }
}
