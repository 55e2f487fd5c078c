/*
 * Holds the colours, padding and string comparison used to highlight a typed filter phrase inside
 * a grid cell, and paints that highlight. Render finds the first match in the cell text, asks GDI+
 * to measure that character range using the cell's own font, layout rectangle and StringFormat,
 * adjusts the measured box by Padding and fills it with a horizontal gradient. Only the background
 * is painted here; the cell text itself is not drawn by this class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.Filter
{
    /// <summary>
    /// Holds the settings to determine the way the entered phraze is
    /// traced within cell text.
    /// </summary>
    public class TextTraceSettings
    {
        //Private members
        private Color backColor1 = Color.FromArgb(255, 255, 188);
        /// <summary>
        /// Both colours start equal, so by default the gradient paints a flat fill.
        /// </summary>
        private Color backColor2 = Color.FromArgb(255, 255, 188);
        private Padding padding = new Padding(2);
        /// <summary>
        /// OrdinalIgnoreCase makes "abc" match "ABC" by character code, with no culture rules
        /// applied.
        /// </summary>
        private StringComparison comparisonMethod = StringComparison.OrdinalIgnoreCase;

        //Public properties
        public Color BackColor1
        {
            get { return this.backColor1; }
            set { this.backColor1 = value; }
        }

        public Color BackColor2
        {
            get { return this.backColor2; }
            set { this.backColor2 = value; }
        }

        public Padding Padding
        {
            get { return this.padding; }
            set { this.padding = value; }
        }

        public StringComparison ComparisonMethod
        {
            get { return this.comparisonMethod; }
            set { this.comparisonMethod = value; }
        }

        /// <summary>
        /// Renders filter material with current settings
        /// </summary>
        public virtual void Render(Graphics g, string text,
                                  Font cellFont, 
                                  StringFormat sf,
                                  RectangleF cellRect,
                                  string filterValue)
        {
            //Retrieve position of the first occurence of
            //filter value.
            int index = text.IndexOf(filterValue, this.ComparisonMethod);
            // Only the first occurrence is highlighted; if there is no match, nothing is painted.
            if (index > -1)
            {
                CharacterRange[] cr =
                    new CharacterRange[] { new CharacterRange(index, filterValue.Length) };

                // This changes the caller's StringFormat, and the range stays set on sf after
                // Render returns.
                sf.SetMeasurableCharacterRanges(cr);

                Region[] regions = g.MeasureCharacterRanges(text, cellFont, cellRect, sf);
                // A single range was set, so the result has exactly one region; GetBounds returns
                // its box in the coordinates of g.
                RectangleF rect = regions[0].GetBounds(g);
                foreach (Region region in regions)
                {
                    region.Dispose();
                }

                // Rounds the measured box to whole pixels and passes each Padding side negated, in
                // left, right, top, bottom order, to GraphicUtil.GetRectangle to get the area to
                // fill.
                Rectangle rt = GraphicUtil.GetRectangle(
                    Rectangle.Round(rect), -this.Padding.Left, -this.Padding.Right, 
                                -this.Padding.Top, -this.Padding.Bottom);

                // The brush spans rt, running from BackColor1 on the left to BackColor2 on the
                // right, and is disposed as soon as the fill is done.
                using (Brush b = 
                    new System.Drawing.Drawing2D.LinearGradientBrush(rt, this.BackColor1, this.BackColor2 
                                                      , System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(b, rt);
                }
            }
        }
    }
}
