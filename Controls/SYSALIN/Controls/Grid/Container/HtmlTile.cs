/*
 * Shows HTML markup inside a tile. The Content string is parsed into an InitialContainer, which is
 * built again whenever Content changes and on first paint if still missing. Each paint lays the
 * container out in the client area, inset by OffSet, between the tile's background and its
 * buttons.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Container
{
    //re-implements the Tile class with an HtmlContainer inside
    //Provide its content as an html string as a property
    [ToolboxItem(true)]
    public class HtmlTile : Tile
    {
        protected System.Drawing.Html.InitialContainer htmlContainer;
        private string content;

        [Localizable(true)]
        [System.ComponentModel.Editor(@"System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Content
        {
            get { return content; }
            set 
            {
                // Only a changed value rebuilds the container and repaints; assigning the same
                // string does nothing.
                if (content != value)
                {
                    content = value;
                    InitHtmlContainer();
                    this.Invalidate();
                }
            }
        }
        public HtmlTile()
        {
            content = "";

            //We make  sure that our assembly is admissile when rendering
            System.Drawing.Html.HtmlRenderer.AddReference(Assembly.GetCallingAssembly());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Buttons are drawn last so they stay on top of the HTML content.
            DrawBackGround(e.Graphics);
            DrawHtmlContent(e);
            DrawButtons(e.Graphics);
        }

        private void DrawHtmlContent(PaintEventArgs e)
        {
            if (htmlContainer == null)
                InitHtmlContainer();

            Rectangle rect = this.ClientRectangle;
            // Shrinks the client area by OffSet on every side: a 200x100 tile with OffSet 4 gives
            // bounds (4, 4, 192, 92).
            Rectangle rectNew = new Rectangle(rect.X + OffSet, rect.Y + OffSet, rect.Width - (2 * OffSet), rect.Height - (2 * OffSet));
            htmlContainer.SetBounds(rectNew);

            // Bounds are set and measured again on every paint, so the layout follows the tile's
            // current size.
            htmlContainer.MeasureBounds(e.Graphics);
            htmlContainer.Paint(e.Graphics);
        }

        private void InitHtmlContainer()
        {
            htmlContainer = new System.Drawing.Html.InitialContainer(this.Content);
        }
    }
}
