/*
 * Static GDI+ helpers that paint parts of the grid without keeping any state: a busy-wait overlay,
 * a summary row strip, the summary text of one column, and the toggle that opens a row's details.
 * Each method receives every color, font and image it needs as an argument, so each renderer
 * supplies its own skin by passing different values. The caller owns the Graphics and images;
 * these methods only draw onto them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Summary;
using System.Drawing.Drawing2D;

namespace SYSALIN.Controls.Grid.Render
{
    public class RenderingMethods
    {
        /// <summary>
        /// Dims the whole area with a translucent fill, then draws a fixed 160×100 panel holding
        /// the image and caption. opacity is the alpha channel, so it must be 0 to 255, or
        /// Color.FromArgb throws ArgumentException.
        /// </summary>
        public static void PaintBusyWaitDefault(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Image busyWaitImage, string busyWaitText, System.Drawing.Font fontBusyWait, System.Drawing.Color backColor, System.Drawing.Color borderColor, System.Drawing.Color gradientFrom, System.Drawing.Color gradientTo, int opacity)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(opacity, backColor)))
            {
                g.FillRectangle(brush, bounds);
            }

            int width = 160;
            int height = 100;
            Rectangle rect = new Rectangle();
            // The panel is centred on the bounds' width and height. For 800×600 bounds, X = 400 -
            // 80 = 320 and Y = 300 - 50 = 250.
            rect.X = bounds.Width / 2 - width / 2;
            rect.Y = bounds.Height / 2 - height / 2;
            rect.Width = width;
            rect.Height = height;

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, gradientFrom, gradientTo, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, rect);
            }

            using (Pen pen = new Pen(borderColor))
            {
                g.DrawRectangle(pen, rect);
            }

            // Advances the frame of every image registered with ImageAnimator.Animate, so an
            // animated busy image shows its next frame on each repaint.
            System.Drawing.ImageAnimator.UpdateFrames();
            // The image is centred horizontally, 20 pixels below the panel top. The caption is
            // centred on the panel's midline, 25 pixels above its bottom.
            g.DrawImage(busyWaitImage, rect.X + rect.Width / 2 - busyWaitImage.Width / 2, rect.Y + 20);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(99, 99, 99)))
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                g.DrawString(busyWaitText, fontBusyWait, brush, rect.Left + rect.Width / 2, rect.Bottom - 25, format);
            }
        }

        public static void PaintSummaryRow(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Color penColor, System.Drawing.Color backColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                using (Pen pen = new Pen(penColor))
                {
                    System.Drawing.Rectangle headerBounds = bounds;
                    g.FillRectangle(brush, headerBounds);
                    // The top line ends at X + Width - 1, so it stays inside the row.
                    g.DrawLine(pen, bounds.X, bounds.Y, bounds.Width + bounds.X - 1, bounds.Y);
                }
            }
        }

        /// <summary>
        /// Draws a divider at the column's right edge, inset 4 pixels top and bottom. It then
        /// stacks each summarizer's text 20 pixels apart, starting 4 pixels in and 6 pixels down.
        /// </summary>
        public static void PaintSummaryRowColumn(System.Drawing.Graphics g, TreeListColumn column, List<SummarizerBase> summarizers, System.Drawing.Rectangle bounds, System.Drawing.Color penColor, System.Drawing.Font font)
        {
            using (Pen pen = new Pen(penColor))
            {
                g.DrawLine(pen, bounds.X + bounds.Width, bounds.Y + 4, bounds.X + bounds.Width, bounds.Y + bounds.Height - 4);

            }

            RectangleF sumBounds = RectangleF.FromLTRB(bounds.Left + 4, bounds.Top + 6, bounds.Right - 4, bounds.Bottom);

            StringFormat tempStrFormat = new System.Drawing.StringFormat();
            // NoWrap keeps each summary on a single line. Text wider than the layout rectangle is
            // cut at its right edge and does not wrap onto later lines.
            tempStrFormat.FormatFlags = tempStrFormat.FormatFlags | System.Drawing.StringFormatFlags.NoWrap;

            foreach (SummarizerBase summarizer in summarizers)
            {
                g.DrawString(summarizer.GetText(), font, new SolidBrush(Color.FromArgb(22, 22, 22)), sumBounds, tempStrFormat);
                // Moving Y keeps the height, so the summaries appear in list order, one per
                // 20-pixel line. With an empty list, only the divider is drawn.
                sumBounds.Y = sumBounds.Y + 20f;
            }
        }

        /// <summary>
        /// Fills the details toggle with a vertical gradient, using the hover colors when hoverred
        /// is true. It then centres one of four images, chosen by hover state and
        /// row.RowDetails.IsExpanded.
        /// </summary>
        public static void PaintRowDetailsExpansionIndicator(System.Drawing.Graphics g, TreeListRow row, bool hoverred, System.Drawing.Image imgExp, System.Drawing.Image imgNotExp, System.Drawing.Image imgExpHover, System.Drawing.Image imgNotExpHover, System.Drawing.Color colFrom, System.Drawing.Color colTo, System.Drawing.Color colFromHover, System.Drawing.Color colToHover)
        {
            Color searchBackColor = hoverred ? colFromHover : colFrom;
            Color searchForeColor = hoverred ? colToHover : colTo;

            using (LinearGradientBrush brush = new LinearGradientBrush(row.DetailsExpansionBounds, searchBackColor, searchForeColor, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, row.DetailsExpansionBounds);
            }

            Image img = null;
            if (hoverred)
            {
                img = !row.RowDetails.IsExpanded ? imgExp : imgNotExp;
            }
            else
            {
                img = !row.RowDetails.IsExpanded ? imgExpHover : imgNotExpHover;
            }

            // With a 20-pixel toggle and a 9-pixel image, x is 4 and the image lands at Left + 10
            // - 4 = Left + 6.
            int x = img.Width / 2;
            int y = img.Height / 2;
            g.DrawImage(img, row.DetailsExpansionBounds.Left + row.DetailsExpansionBounds.Width / 2 - x, row.DetailsExpansionBounds.Top + row.DetailsExpansionBounds.Height / 2 - y);
        }
    }
}
