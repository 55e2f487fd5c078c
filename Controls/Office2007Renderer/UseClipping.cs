/*
 * Narrows a Graphics clip to its current clip intersected with a path or region for a using block,
 * and Dispose restores the saved clip and then disposes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Office2007Renderer
{
    public class UseClipping : IDisposable
    {
        private Graphics _g;
        private Region _old;
        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;
            _old = g.Clip;
            // The clip is cloned so that the intersection leaves _old unchanged, since Dispose
            // hands _old back to the Graphics object.
            Region r = _old.Clone();
            r.Intersect(path);
            _g.Clip = r;
            r.Dispose();
        }
        public UseClipping(Graphics g, Region region)
        {
            _g = g;
            _old = g.Clip;
            Region r = _old.Clone();
            r.Intersect(region);
            _g.Clip = r;
            r.Dispose();
        }
        public void Dispose()
        {
            _g.Clip = _old;
            // _old is owned by this object, so it is released once it has been restored.
            _old.Dispose();
        }
    }
}
