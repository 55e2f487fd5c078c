/*
 * Event arguments carrying a tile alignment value, given at construction and still settable
 * afterwards through AlignState.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
namespace SYSALIN.Controls.Grid.Container
{
    public class AlignEventArgs : EventArgs
    {
        private EnTileAlign alignState;
        public AlignEventArgs(EnTileAlign alignState)
        {
            this.alignState = alignState;
        }

        public EnTileAlign AlignState
        {
            get { return alignState; }
            set { alignState = value; }
        }
    }
}
