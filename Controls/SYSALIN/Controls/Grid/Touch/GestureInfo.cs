/*
 * Holds the data of one touch gesture: its type, flags for the begin, end and inertia phases, and
 * the location, delta, offset, zoom and rotation values read through properties. ZoomDistance and
 * RotationAngle can be set only inside the assembly, while the other property setters are public.
 * center and velocity have no accessor here and are only reset by the constructor. The constructor
 * starts every point and size at empty and leaves the numbers at zero.
 */
using System;

using System.Drawing;
using SYSALIN.Controls.Common;
using System.Runtime.CompilerServices;

namespace SYSALIN.Controls.Grid.Touch
{
    public class GestureInfo
    {
        public GestureType GestureType;

        public Boolean Begin;
        public Boolean End;
        public Boolean Inertia;

        private double zoomDistance;
        private double zoomFactor;
        private double rotationAngle;
        private Point delta;
        private Point center;
        private Point location;

        private Size offSet;
        private Size velocity;
        /// <summary>
        /// Raw 64-bit argument value kept with the gesture, readable and writable only inside the
        /// assembly.
        /// </summary>
        internal UInt64 ullArguments;

        #region Properties
        /// <summary>
        /// X and Y return the two coordinates of Location.
        /// </summary>
        public int X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.location.X; }
        }

        public int Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.location.Y; }
        }

        public Point Delta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return delta; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.delta = value; }
        }

        public Size OffSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return offSet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { offSet = value; }
        }

        public Point Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return location; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { location = value; }
        }

        public double ZoomDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoomDistance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { zoomDistance = value; }
        }

        public double RotationAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rotationAngle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { rotationAngle = value; }
        }

        public double ZoomFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoomFactor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { zoomFactor = value; }
        }
        #endregion

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GestureInfo()
        {
            this.delta = Point.Empty;
            this.center = Point.Empty;
            this.location = Point.Empty;
            this.offSet = Size.Empty;
            this.velocity = Size.Empty;
        }

        #endregion
    }
}
