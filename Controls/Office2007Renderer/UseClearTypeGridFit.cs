/*
 * Sets ClearTypeGridFit text rendering on a Graphics object for the span of a using block, and
 * Dispose restores whatever hint was active before.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Office2007Renderer
{
    public class UseClearTypeGridFit : IDisposable
    {
        private Graphics _g;
        private TextRenderingHint _old;
        public UseClearTypeGridFit(Graphics g)
        {
            _g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }
        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }
    }
}
