using System;
using System.Drawing;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// Web-Mercator (slippy map) arithmetic: longitude/latitude (X/Y, degrees) to tile indices at a
    /// zoom level and back, and the distance between two points.
    /// http://wiki.openstreetmap.org/wiki/Slippy_map_tilenames
    /// </summary>
    public static class TileCoordinatesConverter
    {
        /// <summary>
        /// The tile index (with its fraction) that holds the coordinate at the zoom level. For
        /// example, lon 0/lat 0 at zoom 1 gives (1, 1).
        /// </summary>
        public static PointF GetTileIndex(int zoom, PointF coord)
        {
            double n = Math.Pow(2, zoom);
            double lat = coord.Y * Math.PI / 180;
            double x = (coord.X + 180.0) / 360.0 * n;
            double y = (1.0 - Math.Log(Math.Tan(lat) + 1.0 / Math.Cos(lat)) / Math.PI) / 2.0 * n;
            return new PointF((float)x, (float)y);
        }

        /// <summary>
        /// The coordinate (longitude, latitude) of a tile index at the zoom level; the inverse of GetTileIndex.
        /// </summary>
        public static PointF GetCoordinates(int zoom, PointF tile)
        {
            double n = Math.Pow(2, zoom);
            double lon = tile.X / n * 360.0 - 180.0;
            double lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * tile.Y / n))) * 180 / Math.PI;
            return new PointF((float)lon, (float)lat);
        }

        /// <summary>
        /// Great-circle (haversine) distance in metres between two points given as longitude, latitude.
        /// </summary>
        public static double GetDistanceByPoints(double lon1, double lat1, double lon2, double lat2)
        {
            double dLat = (lat2 - lat1) * Math.PI / 180;
            double dLon = (lon2 - lon1) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371000 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }
}
