/*
 * Maps each EnTileColor to a pair of colours for drawing a tile. TileColorPair is a plain mutable
 * holder, and TileColorProvider fills a new one on every call, so a caller may change the returned
 * pair without affecting later calls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Container;
using SYSALIN.Controls.Common;

namespace SYSALIN.Controls.Grid.Container
{
    /// <summary>
    /// Holds two colours with no ordering enforced here; both can be set after construction.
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
        public static TileColorPair GetColorPair(EnTileColor tileColor)
        {
            // Starts as two Color.Empty values, which are returned unchanged for any enum value
            // that has no case.
            TileColorPair pair = new TileColorPair(Color.Empty, Color.Empty);
            switch (tileColor)
            {
                // In every case Color2 is the lighter of the two; for example, Gray goes from 64
                // to 92 on each channel, and Red goes from Maroon to Firebrick.
                case EnTileColor.Gray:
                    pair.Color1 = Color.FromArgb(64, 64, 64);
                    pair.Color2 = Color.FromArgb(92, 92, 92);
                    break;
                case EnTileColor.Green:
                    pair.Color1 = Color.FromArgb(131, 154, 66);
                    pair.Color2 = Color.FromArgb(155, 186, 57); ;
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
                    pair.Color2 = Color.FromArgb(31, 77, 154); ;
                    break;
                case EnTileColor.Violet:
                    pair.Color1 = Color.FromArgb(96, 8, 84);
                    pair.Color2 = Color.FromArgb(108, 19, 103); ;
                    break;
                case EnTileColor.Purple:
                    pair.Color1 = Color.FromArgb(80, 70, 166);
                    pair.Color2 = Color.FromArgb(100, 87, 185); ;
                    break;
            }

            return pair;
        }
    }
}
