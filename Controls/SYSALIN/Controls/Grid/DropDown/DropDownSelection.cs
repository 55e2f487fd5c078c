/*
 * A mutable holder for one drop-down entry: display text, an optional image and an arbitrary tag
 * object. All are set through the constructor and can be changed afterwards; values are stored as
 * given, without checks.
 */
using System.Drawing;

namespace SYSALIN.Controls.Grid.DropDown
{
    public class DropDownSelection
    {
        string text;
        Image image;
        object tag;

        public DropDownSelection(string text, Image image, object tag)
        {
            this.text = text;
            this.image = image;
            this.tag = tag;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

    }
}
