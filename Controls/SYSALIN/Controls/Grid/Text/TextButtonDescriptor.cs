/*
 * Describes one button of a ButtonTextBox: a name handed back in ButtonClicked, the image, the
 * button and image sizes and the corner radius. AddButton builds the ExButton from it and keeps
 * the descriptor in the button's Tag.
 */
using System.Drawing;

namespace SYSALIN.Controls.Grid.Text {
    #region TextButtonDescriptor
    public class TextButtonDescriptor {
        private string name;
        private Image image;
        private int cornerRadius = 3;
        private Size buttonSize = new Size(20, 20);
        private Size imageSize = new Size(16, 16);

        public TextButtonDescriptor(string name) {
            this.name = name;
        }

        /// <summary>
        /// Name that tells the buttons apart in ButtonClicked
        /// </summary>
        public string Name {
            get { return name; }
            set { name = value; }
        }

        public Image Image {
            get { return image; }
            set { image = value; }
        }

        public int CornerRadius {
            get { return cornerRadius; }
            set { cornerRadius = value; }
        }

        public Size ButtonSize {
            get { return buttonSize; }
            set { buttonSize = value; }
        }

        public Size ImageSize {
            get { return imageSize; }
            set { imageSize = value; }
        }
    }
    #endregion -- TextButtonDescriptor --
}
