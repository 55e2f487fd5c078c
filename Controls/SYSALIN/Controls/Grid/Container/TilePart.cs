namespace SYSALIN.Controls.Grid.Container
{
    #region using directives
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Html;
    #endregion

    /// <summary>
    /// One part (page) of a tile: the main part or one of Tile.Parts, which the tile scrolls
    /// through. TextImageTile draws a part's image, title and plain or HTML description.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TilePart
    {
        #region Fields
        private string title;
        private string description;
        private bool isHtmlDescription;
        private Image image;
        private Size imageSize = Size.Empty;
        private bool dockImage;
        private Point marginImageLeftTop = new Point(5, 5);
        private Point marginImageRightBottom = new Point(5, 5);
        private Point marginTitleLeftBottom = new Point(5, 5);
        private Point marginDescriptionLeftTop = new Point(5, 5);
        private Font fontTitle = new Font("Segoe UI", 12f);
        private Font fontText = new Font("Segoe UI", 9f);
        /// <summary>
        /// The HTML description parsed, and the description it was parsed from
        /// </summary>
        private InitialContainer htmlContainer;
        private string htmlSource;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the title, drawn at the bottom of the tile
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Gets or sets the description text (plain text or HTML, see IsHtmlDescription)
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets or sets whether the description is HTML
        /// </summary>
        public bool IsHtmlDescription
        {
            get { return isHtmlDescription; }
            set { isHtmlDescription = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Gets or sets the drawn image size; Empty draws the image at its own size
        /// </summary>
        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        /// <summary>
        /// Gets or sets whether the image fills the tile (less MarginImageRightBottom)
        /// </summary>
        public bool DockImage
        {
            get { return dockImage; }
            set { dockImage = value; }
        }

        public Point MarginImageLeftTop
        {
            get { return marginImageLeftTop; }
            set { marginImageLeftTop = value; }
        }

        public Point MarginImageRightBottom
        {
            get { return marginImageRightBottom; }
            set { marginImageRightBottom = value; }
        }

        public Point MarginTitleLeftBottom
        {
            get { return marginTitleLeftBottom; }
            set { marginTitleLeftBottom = value; }
        }

        public Point MarginDescriptionLeftTop
        {
            get { return marginDescriptionLeftTop; }
            set { marginDescriptionLeftTop = value; }
        }

        public Font FontTitle
        {
            get { return fontTitle; }
            set { fontTitle = value; }
        }

        public Font FontText
        {
            get { return fontText; }
            set { fontText = value; }
        }

        /// <summary>
        /// Gets the parsed HTML description (after InitHtmlContainer)
        /// </summary>
        [Browsable(false)]
        public InitialContainer HtmlContainer
        {
            get { return htmlContainer; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses the description into HtmlContainer, again only when the description changed.
        /// The caller sets the bounds, so the offset is not needed here.
        /// </summary>
        public void InitHtmlContainer(int offSet)
        {
            if (htmlContainer == null || htmlSource != description)
            {
                htmlSource = description;
                htmlContainer = new InitialContainer(description ?? string.Empty);
            }
        }
        #endregion
    }
}
