/*
 * Maps each tile colour choice to a pair of GDI+ colours for one tile. TileColorProvider builds a
 * new TileColorPair on every call and fills it from a fixed table, so a caller can change the pair
 * it gets back without affecting other callers.
 */
namespace SYSALIN.Controls.Grid.Common
{
    using System.Drawing;

    /// <summary>
    /// Changeable holder for the two colours of one tile; neither colour is checked, so either may
    /// be Color.Empty.
    /// </summary>
    public class TileColorPair
    {
        private Color color1;
        private Color color2;

        public Color Color1
        {
            get { return color1; }
            set { color1 = value; }
        }

        public Color Color2
        {
            get { return color2; }
            set { color2 = value; }
        }

        public TileColorPair(Color color1, Color color2)
        {
            this.color1 = color1;
            this.color2 = color2;
        }
    }

    public class TileColorProvider
    {
        /// <summary>
        /// Both colours start as Color.Empty, which is what any enum value not listed below
        /// returns. Every listed case sets both colours: Red uses named colours, and the rest use
        /// RGB values at full opacity.
        /// </summary>
        public static TileColorPair GetColorPair(EnTileColor tileColor)
        {
            TileColorPair pair = new TileColorPair(Color.Empty, Color.Empty);

            switch (tileColor)
            {
                case EnTileColor.Gray:
                    pair.Color1 = Color.FromArgb(64, 64, 64);
                    pair.Color2 = Color.FromArgb(92, 92, 92);
                    break;
                case EnTileColor.Green:
                    pair.Color1 = Color.FromArgb(131, 154, 66);
                    pair.Color2 = Color.FromArgb(155, 186, 57);
                    break;
                case EnTileColor.Cyan:
                    pair.Color1 = Color.FromArgb(81, 155, 164);
                    pair.Color2 = Color.FromArgb(100, 180, 186);
                    break;
                case EnTileColor.Orange:
                    pair.Color1 = Color.FromArgb(191, 60, 50);
                    pair.Color2 = Color.FromArgb(204, 82, 67);
                    break;
                case EnTileColor.Red:
                    pair.Color1 = Color.Maroon;
                    pair.Color2 = Color.Firebrick;
                    break;
                case EnTileColor.Blue:
                    pair.Color1 = Color.FromArgb(19, 64, 109);
                    pair.Color2 = Color.FromArgb(31, 77, 154);
                    break;
                case EnTileColor.Violet:
                    pair.Color1 = Color.FromArgb(96, 8, 84);
                    pair.Color2 = Color.FromArgb(108, 19, 103);
                    break;
                case EnTileColor.Purple:
                    pair.Color1 = Color.FromArgb(80, 70, 166);
                    pair.Color2 = Color.FromArgb(100, 87, 185);
                    break;
            }

            return pair;
        }
    }
}
