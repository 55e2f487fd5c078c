/*
 * Draws a standard Label with a chosen text rendering hint, which is anti-aliasing by default.
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Text
{
    public class ExLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            // The previous hint is restored after base painting, so later drawing on the same
            // Graphics keeps its own setting.
            TextRenderingHint oldRenderingHint = e.Graphics.TextRenderingHint;
            e.Graphics.TextRenderingHint = RenderingHint;
            base.OnPaint(e);

            e.Graphics.TextRenderingHint = oldRenderingHint;
        }

        private TextRenderingHint renderingHint;

        public TextRenderingHint RenderingHint
        {
            get => this.renderingHint;
            set
            {
                // Repaints only when the hint actually changes.
                if (this.renderingHint == value)
                {
                    return;
                }

                this.renderingHint = value;
                this.Invalidate();
            }
        }

        public ExLabel()
        {
            this.renderingHint = TextRenderingHint.AntiAlias;
        }
    }
}
