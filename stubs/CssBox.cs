/*
 * Stand-in for the box of the HTML layout core (System.Drawing.Html.CssBox) that the control
 * library's HTML files build on (CssAnonymousBlockBox, CssEventArgs, InitialContainer). Not a CSS
 * renderer: a box is an element or a run of text with the few style values InitialContainer reads.
 */
using System.Collections.Generic;

namespace System.Drawing.Html
{
    /// <summary>
    /// One box of the tree: an element (tag) with its children, or a text run (Text set).
    /// </summary>
    public class CssBox
    {
        private readonly List<CssBox> _boxes = new List<CssBox>();

        /// <summary>
        /// Creates the box as the last child of parent (none for the root).
        /// </summary>
        public CssBox(CssBox parent)
        {
            ParentBox = parent;
            if (parent != null)
                parent.Boxes.Add(this);
        }

        /// <summary>"block", "inline" or "none" (not drawn).</summary>
        public string Display { get; set; } = "inline";

        /// <summary>The child boxes in document order.</summary>
        public IList<CssBox> Boxes
        {
            get { return _boxes; }
        }

        public CssBox ParentBox { get; private set; }

        /// <summary>Lower-case tag name; null for a text run.</summary>
        public string TagName { get; set; }

        /// <summary>Text of a text run.</summary>
        public string Text { get; set; }

        public string FontFamily { get; set; }
        public float FontSize { get; set; }
        public FontStyle FontStyle { get; set; }
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Takes the inherited style values (font, colour) from the parent box.
        /// </summary>
        public void InheritStyle()
        {
            if (ParentBox == null)
                return;
            FontFamily = ParentBox.FontFamily;
            FontSize = ParentBox.FontSize;
            FontStyle = ParentBox.FontStyle;
            Color = ParentBox.Color;
        }
    }
}
