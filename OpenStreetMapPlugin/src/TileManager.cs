using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// Gives the map its tiles from the local tile folder (cacheDirectory\z\x\y.png). Nothing is
    /// downloaded: a tile that is not in the folder is a blank placeholder.
    /// </summary>
    public class TileManager
    {
        private string _dataProvider;
        private string _cacheDirectory;
        private Dictionary<string, Image> _loadedTiles = new Dictionary<string, Image>();
        private Bitmap _blankTile;

        /// <param name="dataProvider">The address the tiles came from; kept for reference only.</param>
        /// <param name="cacheDirectory">The local tile folder.</param>
        public TileManager(string dataProvider, string cacheDirectory)
        {
            _dataProvider = dataProvider;
            _cacheDirectory = cacheDirectory;
            _blankTile = new Bitmap(TileSize.Width, TileSize.Height);
            using (Graphics g = Graphics.FromImage(_blankTile))
            {
                g.Clear(Color.FromArgb(230, 230, 230));
                g.DrawRectangle(Pens.LightGray, 0, 0, TileSize.Width - 1, TileSize.Height - 1);
            }
        }

        public string DataProvider
        {
            get { return _dataProvider; }
        }

        public string CacheDirectory
        {
            get { return _cacheDirectory; }
        }

        public Size TileSize
        {
            get { return new Size(256, 256); }
        }

        public int MinZoom
        {
            get { return 1; }
        }

        public int MaxZoom
        {
            get { return 18; }
        }

        /// <summary>
        /// The tile (x, y) at the zoom level, or null when the index lies outside the map.
        /// </summary>
        public Tile GetTile(int zoom, int x, int y)
        {
            int count = 1 << zoom;
            if (x < 0 || y < 0 || x >= count || y >= count)
                return null;

            string key = String.Format("{0}/{1}/{2}", zoom, x, y);
            Image picture;
            if (!_loadedTiles.TryGetValue(key, out picture))
            {
                string file = Path.Combine(Path.Combine(Path.Combine(
                    _cacheDirectory.Replace('\\', Path.DirectorySeparatorChar), zoom.ToString()), x.ToString()), y + ".png");
                if (!File.Exists(file))
                    return new Tile(x, y, _blankTile);
                picture = Image.FromFile(file);
                _loadedTiles.Add(key, picture);
            }
            return new Tile(x, y, picture);
        }

        /// <summary>
        /// The highest zoom level at which the area between the two coordinates fits in the size.
        /// </summary>
        public int GetOptimalZoomLevel(Size size, PointF coord1, PointF coord2)
        {
            for (int zoom = MaxZoom; zoom > MinZoom; zoom--)
            {
                PointF tile1 = TileCoordinatesConverter.GetTileIndex(zoom, coord1);
                PointF tile2 = TileCoordinatesConverter.GetTileIndex(zoom, coord2);
                if (Math.Abs(tile2.X - tile1.X) * TileSize.Width <= size.Width
                    && Math.Abs(tile2.Y - tile1.Y) * TileSize.Height <= size.Height)
                {
                    return zoom;
                }
            }
            return MinZoom;
        }
    }
}
