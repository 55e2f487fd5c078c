/*
 * Draws a single hyperlink's text into a rectangle with GDI+, in two overloads: one reads
 * everything from a HyperlinkDescription (including an optional image and a disabled colour), the
 * other takes the same settings as loose arguments. Each call builds its own StringFormat and
 * Font, chooses underline and colour from the link state, draws only when the bounds are wider
 * than one pixel, and then disposes what it created. The first overload expects the caller to have
 * laid out Bounds and BoundsImage beforehand, as HyperlinkContainerCell.Paint does.
 */
using System.Drawing;
using System.Drawing.Text;

namespace SYSALIN.Controls.Grid.Buttons
{
    /// <summary>
    /// Provides with the ability to paint hyperlinks in the grid
    /// </summary>
    public class HyperLinkPainter
    {
        /// <summary>
        /// Paints the link onto the surface
        /// </summary>
        /// <param name="g"></param>
        /// <param name="linkDescription"></param>
        /// <param name="hover"></param>
        /// <param name="stringAlignment"></param>
        public static void Paint(Graphics g, HyperlinkDescription linkDescription, bool hover, StringAlignment stringAlignment)
        {

            // The image is drawn only once layout has given it a rectangle; an empty BoundsImage
            // means the link has no image slot.
            if (!linkDescription.BoundsImage.IsEmpty)
            {
                g.DrawImage(linkDescription.Image, linkDescription.BoundsImage);
            }

            // Copying GenericTypographic lets the settings below change without touching the
            // shared instance; the copy is disposed at the end.
            StringFormat fstring = new StringFormat(StringFormat.GenericTypographic);
            // Text longer than the bounds ends in an ellipsis instead of being cut off
            // mid-character.
            fstring.Trimming = StringTrimming.EllipsisCharacter;
            fstring.LineAlignment = StringAlignment.Center;
            fstring.Alignment = stringAlignment;
            // With NoWrap the text stays on one line, so overflow is shown by the ellipsis.
            if (!linkDescription.WordWrap)
                fstring.FormatFlags |= StringFormatFlags.NoWrap;

            FontStyle style = FontStyle.Regular;

            // Underline is applied for Always, or for OnHover only while the mouse is over the
            // link; any other value leaves the text regular.
            if (linkDescription.LinkUnderline == EnLinkUnderline.Always)
            {
                style = FontStyle.Underline;
            }
            else if (linkDescription.LinkUnderline == EnLinkUnderline.OnHover)
            {
                if (hover)
                {
                    style = FontStyle.Underline;
                }
            }

            // A new Font is derived with the chosen style because the link's own font must not be
            // changed; it is disposed after drawing.
            Font fnt = new Font(linkDescription.LinkFont, style);
            Color linkColor = linkDescription.LinkColor;

            // Later checks override earlier ones, so the precedence is disabled over hover over
            // visited over normal; a visited, hovered, disabled link gets LinkColorDisabled.
            if (linkDescription.LinkVisited)
                linkColor = linkDescription.LinkColorVisited;
            if (hover)
                linkColor = linkDescription.LinkColorHover;
            if (!linkDescription.Enabled)
                linkColor = linkDescription.LinkColorDisabled;

            using (SolidBrush sbrush = new SolidBrush(linkColor))
            {
                // Bounds one pixel wide or narrower, such as a collapsed column, are skipped.
                if (linkDescription.Bounds.Width > 1)
                {
                    g.DrawString(linkDescription.Text, fnt, sbrush, linkDescription.Bounds, fstring);
                }
            }
            fnt.Dispose();
            fstring.Dispose();
        }

        /// <summary>
        /// Paints the link onto the surface
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="font"></param>
        /// <param name="linkUnderline"></param>
        /// <param name="hover"></param>
        /// <param name="visited"></param>
        /// <param name="linkColor"></param>
        /// <param name="linkColorHover"></param>
        /// <param name="linkColorVisited"></param>
        /// <param name="stringAlignment"></param>
        /// <param name="text"></param>
        /// <param name="wordWrap"></param>
        public static void Paint(Graphics g,  Rectangle bounds, Font font, EnLinkUnderline linkUnderline, bool hover, bool visited, Color linkColor, Color linkColorHover, Color linkColorVisited, StringAlignment stringAlignment, string text, bool wordWrap)
        {

            StringFormat fstring = new StringFormat(StringFormat.GenericTypographic);
            fstring.Trimming = StringTrimming.EllipsisCharacter;
            fstring.LineAlignment = StringAlignment.Center;
            fstring.Alignment = stringAlignment;
            if (!wordWrap)
                fstring.FormatFlags |= StringFormatFlags.NoWrap;

            FontStyle style = FontStyle.Regular;

            if (linkUnderline == EnLinkUnderline.Always)
            {
                style = FontStyle.Underline;
            }
            else if (linkUnderline == EnLinkUnderline.OnHover)
            {
                if (hover)
                {
                    style = FontStyle.Underline;
                }
            }

            Font fnt = new Font(font, style);
            Color linkColour = linkColor;

            // As in the other overload, hover wins over visited, but there is no disabled state
            // here.
            if (visited)
                linkColour = linkColorVisited;
            if (hover)
                linkColour = linkColorHover;

            using (SolidBrush sbrush = new SolidBrush(linkColour))
            {
                if (bounds.Width > 1)
                {
                    g.DrawString(text, fnt, sbrush, bounds, fstring);
                }
            }
            fnt.Dispose();
            fstring.Dispose();
        }

    }
}
