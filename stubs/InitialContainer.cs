/*
 * Stand-in for the root box of the HTML layout core (System.Drawing.Html.InitialContainer), as
 * HtmlRenderer.Render, HtmlTile and TextImageTile call it: new InitialContainer(html), SetBounds,
 * MeasureBounds, Paint. Not a CSS renderer: it parses tolerant HTML (unclosed and stray tags are
 * accepted) into CssBox nodes, stacks block elements (p, div, h1-h6, ul/ol/li, br) and word-wraps
 * the text of inline elements (b/strong, i/em, u, span, font, a) into the bounds.
 * Styles read: font color/size/face and style= color, background-color, font-size, font-weight,
 * font-style, font-family, text-decoration. Tables and images are not laid out; their text is.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace System.Drawing.Html
{
    public class InitialContainer : CssBox
    {
        private static readonly Regex Token = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|([^<]+)|<", RegexOptions.Singleline);
        private static readonly Regex Attribute = new Regex(@"([a-zA-Z-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");
        private static readonly HashSet<string> BlockTags = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li", "table", "tr", "blockquote", "pre", "hr", "body", "html", "center" };
        private static readonly HashSet<string> VoidTags = new HashSet<string> { "br", "hr", "img", "meta", "link", "input" };
        private static readonly float[] FontSizes = { 7f, 8f, 9f, 11f, 14f, 18f, 24f };

        /// <summary>One laid-out piece of text: a word (with its trailing space) at a place.</summary>
        private class Fragment
        {
            public string Text;
            public CssBox Box;
            public RectangleF Bounds;
        }

        /// <summary>Typographic measuring that counts a word's trailing space.</summary>
        private static readonly StringFormat Format = CreateFormat();

        private static StringFormat CreateFormat()
        {
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            return format;
        }

        private readonly List<Fragment> _fragments = new List<Fragment>();
        private RectangleF _bounds;

        /// <summary>
        /// Parses the html into the box tree.
        /// </summary>
        public InitialContainer(string html) : base(null)
        {
            Display = "block";
            TagName = "html";
            FontFamily = "Tahoma";
            FontSize = 9f;
            Color = Color.Black;
            Parse(html ?? string.Empty);
        }

        /// <summary>Area to lay the content out in; a width or height of 0 means no limit.</summary>
        public RectangleF Bounds
        {
            get { return _bounds; }
        }

        /// <summary>Size of the laid-out content after MeasureBounds.</summary>
        public SizeF MaximumSize { get; private set; }

        public void SetBounds(RectangleF bounds)
        {
            _bounds = bounds;
        }

        #region parsing
        private void Parse(string html)
        {
            CssBox current = this;
            foreach (Match m in Token.Matches(html))
            {
                if (m.Groups[4].Success || m.Value == "<")
                {
                    string text = WebUtility.HtmlDecode(m.Value).Replace('\u00a0', ' ');
                    CssBox run = new CssBox(current) { Text = text };
                    run.InheritStyle();
                    continue;
                }
                if (!m.Groups[2].Success)
                    continue; // comment
                string tag = m.Groups[2].Value.ToLowerInvariant();
                if (m.Groups[1].Value == "/")
                {
                    // close the nearest open element of that name; a stray end tag is ignored
                    current = Close(current, tag, false);
                    continue;
                }
                // an open li or p ends where the next one starts
                if (tag == "li" || tag == "p")
                    current = Close(current, tag, true);
                CssBox element = new CssBox(current) { TagName = tag, Display = BlockTags.Contains(tag) ? "block" : "inline" };
                element.InheritStyle();
                ApplyTagStyle(element, tag, m.Groups[3].Value);
                if (tag == "li")
                    new CssBox(element) { Text = "\u2022 " }.InheritStyle();
                if (!VoidTags.Contains(tag) && !m.Groups[3].Value.TrimEnd().EndsWith("/"))
                    current = element;
            }
        }

        /// <summary>
        /// The parent of the nearest open element named tag (looking no further out than the
        /// nearest block when stopAtBlock), or current when there is none.
        /// </summary>
        private CssBox Close(CssBox current, string tag, bool stopAtBlock)
        {
            for (CssBox box = current; box != null && box != this; box = box.ParentBox)
            {
                if (box.TagName == tag)
                    return box.ParentBox;
                if (stopAtBlock && box.Display == "block")
                    break;
            }
            return current;
        }

        private static void ApplyTagStyle(CssBox box, string tag, string attributes)
        {
            switch (tag)
            {
                case "b": case "strong": case "th": box.FontStyle |= FontStyle.Bold; break;
                case "i": case "em": box.FontStyle |= FontStyle.Italic; break;
                case "u": case "a": box.FontStyle |= FontStyle.Underline; break;
                case "h1": box.FontSize *= 2f; box.FontStyle |= FontStyle.Bold; break;
                case "h2": box.FontSize *= 1.5f; box.FontStyle |= FontStyle.Bold; break;
                case "h3": box.FontSize *= 1.17f; box.FontStyle |= FontStyle.Bold; break;
                case "h4": case "h5": case "h6": box.FontStyle |= FontStyle.Bold; break;
                // These elements are hidden and their text dropped, so the rules inside a style
                // element are never applied in this stub. The HTML Renderer library instead reads
                // style elements as a stylesheet.
                case "script": case "style": case "head": case "title": box.Display = "none"; break;
            }
            if (tag == "a")
                box.Color = Color.Blue;
            foreach (Match a in Attribute.Matches(attributes))
            {
                string name = a.Groups[1].Value.ToLowerInvariant();
                string value = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
                if (name == "style")
                {
                    foreach (string declaration in value.Split(';'))
                    {
                        int colon = declaration.IndexOf(':');
                        if (colon > 0)
                            ApplyCss(box, declaration.Substring(0, colon).Trim().ToLowerInvariant(), declaration.Substring(colon + 1).Trim());
                    }
                }
                else if (tag == "font" && name == "size")
                {
                    int size;
                    if (int.TryParse(value.Trim(), out size))
                        box.FontSize = FontSizes[Math.Max(1, Math.Min(7, value.Trim().StartsWith("+") || value.Trim().StartsWith("-") ? 3 + size : size)) - 1];
                }
                else if (name == "color")
                    ApplyCss(box, "color", value);
                else if (name == "face")
                    ApplyCss(box, "font-family", value);
                else if (name == "bgcolor")
                    ApplyCss(box, "background-color", value);
            }
        }

        private static void ApplyCss(CssBox box, string property, string value)
        {
            switch (property)
            {
                case "color": box.Color = ParseColor(value, box.Color); break;
                case "background-color": case "background": box.BackgroundColor = ParseColor(value, box.BackgroundColor); break;
                case "font-family": box.FontFamily = value.Split(',')[0].Trim().Trim('"', '\''); break;
                case "font-size": box.FontSize = ParseLength(value, box.FontSize); break;
                case "font-weight": box.FontStyle = value == "normal" ? box.FontStyle & ~FontStyle.Bold : box.FontStyle | FontStyle.Bold; break;
                case "font-style": box.FontStyle = value == "normal" ? box.FontStyle & ~FontStyle.Italic : box.FontStyle | FontStyle.Italic; break;
                case "text-decoration": box.FontStyle = value.Contains("underline") ? box.FontStyle | FontStyle.Underline : box.FontStyle & ~FontStyle.Underline; break;
                case "display": box.Display = value == "none" ? "none" : value == "block" ? "block" : "inline"; break;
            }
        }

        /// <summary>
        /// Colours are read only in forms ColorTranslator.FromHtml accepts, such as names and
        /// #rrggbb, with #rgb expanded first. An rgb(...) value falls back to the given colour
        /// here, whereas the HTML Renderer library also reads rgb() colours.
        /// </summary>
        private static Color ParseColor(string value, Color fallback)
        {
            try
            {
                value = value.Trim();
                if (Regex.IsMatch(value, "^#[0-9a-fA-F]{3}$"))
                    value = "#" + value[1] + value[1] + value[2] + value[2] + value[3] + value[3];
                return ColorTranslator.FromHtml(value);
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>Font size in points from "12pt", "16px", "1.5em", "120%" or a plain number.</summary>
        private static float ParseLength(string value, float parentSize)
        {
            Match m = Regex.Match(value.Trim().ToLowerInvariant(), @"^([0-9.]+)\s*(pt|px|em|%)?$");
            float number;
            if (!m.Success || !float.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return parentSize;
            switch (m.Groups[2].Value)
            {
                case "px": return number * 0.75f;
                case "em": return number * parentSize;
                case "%": return number * parentSize / 100f;
                default: return number;
            }
        }
        #endregion

        #region layout and paint
        /// <summary>
        /// Lays the text out: block boxes start new lines, inline text is wrapped word by word at
        /// the right edge of the bounds.
        /// </summary>
        public void MeasureBounds(Graphics g)
        {
            _fragments.Clear();
            float width = _bounds.Width > 0 ? _bounds.Width : float.MaxValue;
            LayoutState state = new LayoutState { Left = _bounds.Left, Right = _bounds.Left + width, X = _bounds.Left, Y = _bounds.Top };
            Layout(g, this, state);
            state.NewLine();
            float right = _bounds.Left;
            foreach (Fragment f in _fragments)
                right = Math.Max(right, f.Bounds.Right);
            MaximumSize = new SizeF(right - _bounds.Left, state.Y - _bounds.Top);
        }

        private class LayoutState
        {
            public float Left, Right, X, Y, LineHeight;
            public List<Fragment> Line = new List<Fragment>();

            /// <summary>Ends the current line (if any) and aligns its fragments on one baseline.</summary>
            public void NewLine()
            {
                foreach (Fragment f in Line)
                    f.Bounds.Y = Y + LineHeight - f.Bounds.Height;
                if (Line.Count > 0)
                    Y += LineHeight;
                Line.Clear();
                LineHeight = 0;
                X = Left;
            }
        }

        private void Layout(Graphics g, CssBox box, LayoutState state)
        {
            if (box.Display == "none")
                return;
            if (box.Text != null)
            {
                LayoutText(g, box, state);
                return;
            }
            bool block = box.Display == "block" && box != this;
            if (block || box.TagName == "br")
            {
                bool wasEmpty = state.Line.Count == 0;
                state.NewLine();
                if (box.TagName == "br" && wasEmpty)
                    state.Y += box.FontSize * g.DpiY / 72f;
            }
            if (box.TagName == "ul" || box.TagName == "ol" || box.TagName == "blockquote")
                state.Left += 20;
            state.X = Math.Max(state.X, state.Left);
            foreach (CssBox child in box.Boxes)
                Layout(g, child, state);
            if (box.TagName == "ul" || box.TagName == "ol" || box.TagName == "blockquote")
                state.Left -= 20;
            if (block)
            {
                state.NewLine();
                if (box.TagName == "p" || box.TagName.StartsWith("h") && box.TagName.Length == 2)
                    state.Y += box.FontSize * g.DpiY / 144f;
            }
        }

        private void LayoutText(Graphics g, CssBox box, LayoutState state)
        {
            string text = Regex.Replace(box.Text, @"\s+", " ");
            if (state.Line.Count == 0)
                text = text.TrimStart();
            if (text.Length == 0)
                return;
            using (Font font = CreateFont(box))
            {
                foreach (Match word in Regex.Matches(text, @"\S*\s?"))
                {
                    if (word.Length == 0)
                        continue;
                    SizeF size = g.MeasureString(word.Value, font, PointF.Empty, Format);
                    if (state.X + size.Width > state.Right && state.Line.Count > 0)
                    {
                        state.NewLine();
                        if (word.Value == " ")
                            continue;
                    }
                    Fragment fragment = new Fragment { Text = word.Value, Box = box, Bounds = new RectangleF(state.X, state.Y, size.Width, font.GetHeight(g)) };
                    _fragments.Add(fragment);
                    state.Line.Add(fragment);
                    state.X += size.Width;
                    state.LineHeight = Math.Max(state.LineHeight, fragment.Bounds.Height);
                }
            }
        }

        private static Font CreateFont(CssBox box)
        {
            try
            {
                return new Font(box.FontFamily, Math.Max(1f, box.FontSize), box.FontStyle, GraphicsUnit.Point);
            }
            catch (ArgumentException)
            {
                return new Font(System.Drawing.FontFamily.GenericSansSerif, Math.Max(1f, box.FontSize), box.FontStyle, GraphicsUnit.Point);
            }
        }

        /// <summary>
        /// Draws the laid-out text (and the background colour of its boxes).
        /// </summary>
        public void Paint(Graphics g)
        {
            foreach (Fragment f in _fragments)
            {
                Color back = BackgroundOf(f.Box);
                if (!back.IsEmpty)
                {
                    using (SolidBrush brush = new SolidBrush(back))
                        g.FillRectangle(brush, f.Bounds);
                }
                using (Font font = CreateFont(f.Box))
                using (SolidBrush brush = new SolidBrush(f.Box.Color))
                {
                    g.DrawString(f.Text, font, brush, f.Bounds.Location, Format);
                }
            }
        }

        private static Color BackgroundOf(CssBox box)
        {
            for (; box != null; box = box.ParentBox)
            {
                if (!box.BackgroundColor.IsEmpty)
                    return box.BackgroundColor;
                if (box.Display == "block")
                    break;
            }
            return Color.Empty;
        }
        #endregion
    }
}
