using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Events;
using System.Drawing;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Checkbox;
using System.Diagnostics;

namespace SYSALIN.Controls.Grid.Cells
{
    /// <summary>
    /// Models a hyperlink container cell
    /// </summary>
    public class HyperlinkContainerCell : TreeListCell
    {


        #region HyperlinkDescription
        List<HyperlinkDescription> links;
        Padding padding;
        Point imageOffSet;
        Point textOffSet;

        /// <summary>
        /// Constructor
        /// </summary>
        public HyperlinkContainerCell()
        {
            links = new List<HyperlinkDescription>();
            padding = new Padding(4, 6, 4, 4);
            imageOffSet = new Point(4, 2);
            textOffSet = new Point(4, 2);
        }


        /// <summary>
        /// Adds a hyperlink to the container cell
        /// </summary>
        /// <param name="link">The hyperlink</param>
        public void AddLink(HyperlinkDescription link)
        {
            links.Add(link);
        }
        HyperlinkDescription hoverlink;
        int xPosText = 0;
        #endregion


        /// <summary>
        /// If the mouse is over a hyperlink, change the cursor to hand
        /// </summary>
        /// <param name="e">Mouse event args</param>
        public override void OnMouseHover(MouseEventArgs e)
        {
            base.OnMouseHover(e);
            HyperlinkDescription hoverLink = GetHoverLink(e.Location);
            if (hoverLink != null)
            {
                Cursor.Current = Cursors.Hand;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
            if (hoverLink != hoverlink)
            {
                hoverlink = hoverLink;
                UpdateColumnHover(hoverLink);
                this.TreeListView.Invalidate(this.Bounds);
            }
        }

        /// <summary>
        /// Updates the hover state of the link
        /// </summary>
        /// <param name="hoverLink">The link that is in focus</param>
        void UpdateColumnHover(HyperlinkDescription hoverLink)
        {
            foreach (HyperlinkDescription link in links)
            {
                link.Hover = false;
                if (link == hoverLink)
                {
                    link.Hover = true;
                }

            }

        }
        /// <summary>
        /// Gets the hyperlink the mouse is over
        /// </summary>
        /// <param name="point">The point to test if it's on a hyperlink</param>
        /// <returns>A hyperlink or NULL if its not positioned on a hyperlink</returns>
        HyperlinkDescription GetHoverLink(Point point)
        {
            foreach (HyperlinkDescription hyperLink in links)
            {
                if (hyperLink.Bounds.Contains(point))
                    return hyperLink;
            }
            return null;
        }

        /// <summary>
        /// Fires off events if the container cell was clicked.
        /// </summary>
        /// <param name="e">The mouse event args</param>
        public override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (hoverlink != null)
            {
                TreeListHyperlinkContainerColumn column = this.ParentColumn as TreeListHyperlinkContainerColumn;
                if (column != null)
                {
                    column.OnLinkClick(hoverlink);
                }
                if (hoverlink.NavigateToUrl)
                {
                    Process.Start(hoverlink.Url);
                }
            }
        }

        /// <summary>
        /// If the mouse leaves, tell the links there not being visited
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            hoverlink = null;
            UpdateColumnHover(null);
            this.TreeListView.Invalidate(this.Bounds);
        }

        /// <summary>
        /// Property the decides the image position in the cell
        /// </summary>
        public Point ImageOffSet
        {
            get { return imageOffSet; }
            set { imageOffSet = value; }
        }

        /// <summary>
        /// Property the decides the text position in the cell
        /// </summary>
        public Point TextOffSet
        {
            get { return textOffSet; }
            set { textOffSet = value; }
        }

        /// <summary>
        /// Property the decides the cells padding
        /// </summary>
        public Padding Padding
        {
            get { return padding; }
            set { padding = value; }
        }

        /// <summary>
        /// Paints the cell image and lays out and paints each hyperlink
        /// </summary>
        /// <param name="g"></param>
        /// <param name="font"></param>
        /// <param name="textBrush"></param>
        /// <param name="bounds"></param>
        /// <param name="indention"></param>
        /// <param name="expansionWidth"></param>
        public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
        {
            bool DrawImage = CellImage != null;

            int yPos = bounds.Top + this.padding.Top;

            int textPaddingX = 0;
            if (DrawImage)
            {
                int xcellImg = bounds.Left + this.Padding.Left;
                if (bounds.Left < xcellImg)
                {
                    int ycellImg = bounds.Top + this.Padding.Top + imageOffSet.Y;
                    g.DrawImageUnscaled(this.CellImage, xcellImg, ycellImg);
                }

                textPaddingX += this.Padding.Left + this.CellImage.Width + imageOffSet.X;
            }

            foreach (HyperlinkDescription link in links)
            {
                this.xPosText = textPaddingX + bounds.Left + link.PaddingText.Left + this.padding.Left + this.textOffSet.X;

                Size sz = TextRenderer.MeasureText(link.Text, link.LinkFont);

                yPos += this.textOffSet.Y;
                if (link.Image != null)
                {
                    int yImg = yPos + link.ImageOffset.Y;
                    this.xPosText += link.ImageOffset.X;

                    link.BoundsImage = new Rectangle(this.xPosText, yImg, link.ImageSize.Width, link.ImageSize.Height);
                    this.xPosText += link.ImageSize.Width;
                    this.xPosText += link.PaddingText.Left;
                }

                int width = sz.Width + this.xPosText - this.padding.Right;

                Rectangle rect = Rectangle.FromLTRB(this.xPosText, yPos, width, yPos + sz.Height);
                link.Bounds = rect;

                yPos += sz.Height + link.PaddingText.Bottom;

                HyperLinkPainter.Paint(g, link, link.Hover, StringAlignment.Near);
            }
        }

    }
}
