using System.Drawing;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// One map tile: its x/y index at its zoom level and its picture.
    /// </summary>
    public class Tile
    {
        public Tile(int x, int y, Image picture)
        {
            X = x;
            Y = y;
            Picture = picture;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public Image Picture { get; private set; }
    }
}
