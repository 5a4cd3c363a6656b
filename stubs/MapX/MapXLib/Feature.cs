// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a map
// object (a symbol at a point, a line or a region through points). Nothing is drawn.
using System;

namespace MapXLib
{
    public class Feature
    {
        public int FeatureID { get; internal set; }

        public int _FeatureID
        {
            get { return FeatureID; }
        }

        public string FeatureKey
        {
            get { return FeatureID.ToString(); }
        }

        public string KeyValue { get; set; }
        public Style Style { get; set; } = new StyleClass();

        /// <summary>
        /// The point of a symbol.
        /// </summary>
        public Point Point { get; internal set; } = new PointClass();

        /// <summary>
        /// The points of a line or a region; empty for a symbol.
        /// </summary>
        public Parts Parts { get; } = new Parts();

        internal bool IsRegion;
        internal RowValues Row;

        /// <summary>
        /// Area of a region in square metres, on a sphere of the earth's radius (points in degrees).
        /// </summary>
        public double Area
        {
            get
            {
                if (!IsRegion || Parts.Count == 0) return 0;
                Points points = Parts[1];
                double sum = 0;
                for (int i = 1; i <= points.Count; i++)
                {
                    Point p1 = points[i];
                    Point p2 = points[i % points.Count + 1];
                    sum += (p2.X - p1.X) * Math.PI / 180 * (2 + Math.Sin(p1.Y * Math.PI / 180) + Math.Sin(p2.Y * Math.PI / 180));
                }
                return Math.Abs(sum * 6378137.0 * 6378137.0 / 2);
            }
        }

        public Rectangle Bounds
        {
            get
            {
                Rectangle bounds = new RectangleClass();
                if (Parts.Count == 0)
                {
                    bounds.Set(Point.X, Point.Y, Point.X, Point.Y);
                    return bounds;
                }
                double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
                foreach (Point p in Parts[1])
                {
                    xMin = Math.Min(xMin, p.X); xMax = Math.Max(xMax, p.X);
                    yMin = Math.Min(yMin, p.Y); yMax = Math.Max(yMax, p.Y);
                }
                bounds.Set(xMin, yMin, xMax, yMax);
                return bounds;
            }
        }

        public double CenterX
        {
            get { Rectangle bounds = Bounds; return (bounds.XMin + bounds.XMax) / 2; }
        }

        public double CenterY
        {
            get { Rectangle bounds = Bounds; return (bounds.YMin + bounds.YMax) / 2; }
        }

        /// <summary>
        /// Writes the feature back to its layer: here the layer holds this very object, so only new
        /// row values are kept.
        /// </summary>
        public void Update(object updateFeature = null, object rowValues = null)
        {
            if (rowValues is RowValues)
            {
                Row = (RowValues)rowValues;
            }
        }
    }

    public class FeatureClass : Feature
    {
    }
}
