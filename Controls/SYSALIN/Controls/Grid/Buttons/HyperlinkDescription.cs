/*
 * Holds how one hyperlink looks and where it points: its text and URL, font, colors for the
 * normal, hover, visited and disabled states, an optional image with its size and offset, text
 * padding, underline mode, and the wrap, enabled, visited and navigate flags. The class only
 * stores values. Bounds, BoundsImage and Hover are plain internal fields that other code in the
 * same assembly can write directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Buttons {
    #region HyperlinkDescription
    public class HyperlinkDescription {
        #region Fields...
        /// <summary>
        /// The constructor creates a new font for each instance at 9 points in the default system
        /// font family; the setter replaces the reference without disposing the old font.
        /// </summary>
        private Font linkFont;
        private Color linkColor;
        private Color linkColorHover;
        private Color linkColorVisited;
        private Color linkColorDisabled;
        private Image linkImage;
        private Point imageOffset;
        private System.Drawing.Size imageSize;
        private Padding paddingText;
        /// <summary>
        /// The constructor does not set navigateToUrl, linkVisited or linkImage, so they start as
        /// false, false and null.
        /// </summary>
        private bool navigateToUrl;
        private EnLinkUnderline linkUnderline;
        private String text;
        private String url;
        private bool wordWrap;
        private bool enabled;
        private bool linkVisited;
        #endregion

        #region INTERNAL FIELDS
        /// <summary>
        /// These fields start as Rectangle.Empty and false, and, unlike the private fields, have no
        /// properties.
        /// </summary>
        internal Rectangle Bounds;
        internal Rectangle BoundsImage;
        internal bool Hover;
        #endregion

        #region Constructor
        /// <summary>
        /// Both shorter constructors chain to the two-argument one with empty strings, so Text and
        /// Url are null only if a caller passes or sets null.
        /// </summary>
        public HyperlinkDescription() : this("", "") { }

        public HyperlinkDescription(String text) : this(text, "") { }

        public HyperlinkDescription(String text, String url) {
            this.linkFont = new Font(SystemFonts.DefaultFont.FontFamily, 9.0F);
            // The defaults are a blue link, a lighter blue on hover, a grey-blue once visited and
            // dark grey when disabled.
            this.linkColor = Color.FromArgb(0, 102, 204);
            this.linkColorHover = Color.FromArgb(88, 153, 255);
            this.linkColorVisited = Color.FromArgb(88, 102, 128);
            this.linkColorDisabled = Color.DarkGray;
            this.imageOffset = new Point(4, 0);
            this.imageSize = new Size(16, 16);
            this.paddingText = new Padding(4, 1, 4, 1);
            // By default the underline shows only on hover, while word wrap and enabled start on.
            this.linkUnderline = EnLinkUnderline.OnHover;
            this.wordWrap = true;
            this.enabled = true;
            Bounds = Rectangle.Empty;
            BoundsImage = Rectangle.Empty;

            this.text = text;
            this.url = url;
        }
        #endregion -- Constructor --

        public Font LinkFont {
            set { linkFont = value; }
            get { return this.linkFont; }
        }

        public Boolean Enabled {
            set { enabled = value; }
            get { return this.enabled; }
        }

        public Boolean LinkVisited {
            set { linkVisited = value; }
            get { return this.linkVisited; }
        }

        public Boolean WordWrap {
            set { wordWrap = value; }
            get { return this.wordWrap; }
        }

        public Size ImageSize {
            set { imageSize = value; }
            get { return this.imageSize; }
        }

        public string Url {
            set { url = value; }
            get { return this.url; }
        }

        public string Text {
            set { text = value; }
            get { return this.text; }
        }

        public EnLinkUnderline LinkUnderline {
            set { linkUnderline = value; }
            get { return this.linkUnderline; }
        }

        public Color LinkColor {
            set { linkColor = value; }
            get { return this.linkColor; }
        }

        public Color LinkColorHover {
            set { linkColorHover = value; }
            get { return this.linkColorHover; }
        }

        public Color LinkColorDisabled {
            set { linkColorDisabled = value; }
            get { return this.linkColorDisabled; }
        }

        public Color LinkColorVisited {
            set { linkColorVisited = value; }
            get { return this.linkColorVisited; }
        }

        public bool NavigateToUrl {
            set { navigateToUrl = value; }
            get { return this.navigateToUrl; }
        }

        public Padding PaddingText {
            set { paddingText = value; }
            get { return this.paddingText; }
        }

        public Point ImageOffset {
            set { imageOffset = value; }
            get { return this.imageOffset; }
        }

        public Image Image {
            set { linkImage = value; }
            get { return this.linkImage; }
        }
    }
    #endregion -- HyperlinkDescription --
}
