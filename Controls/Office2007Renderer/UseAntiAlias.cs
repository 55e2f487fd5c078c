/*
 * Switches a Graphics object to anti-aliased smoothing for a using block, and Dispose puts the
 * earlier mode back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Office2007Renderer
{
    public class UseAntiAlias : IDisposable
    {
        private Graphics _g;
        private SmoothingMode _old;
        public UseAntiAlias(Graphics g)
        {
            _g = g;
            // The previous mode is saved before it is changed, so Dispose can restore it.
            _old = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
        }
        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }
    }
}
