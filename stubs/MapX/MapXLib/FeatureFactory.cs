// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: makes
// features that are not yet on a layer; a given style is copied into the feature.
namespace MapXLib
{
    public class FeatureFactory
    {
        public Feature CreateSymbol(Point Point = null, Style Style = null)
        {
            Feature feature = Make(Style);
            if (Point != null)
            {
                feature.Point.Set(Point.X, Point.Y);
            }
            return feature;
        }

        public Feature CreateLine(Points Points, Style Style = null)
        {
            Feature feature = Make(Style);
            feature.Parts.Add(Points);
            return feature;
        }

        public Feature CreateRegion(Points Points, Style Style = null)
        {
            Feature feature = CreateLine(Points, Style);
            feature.IsRegion = true;
            return feature;
        }

        private static Feature Make(Style style)
        {
            Feature feature = new FeatureClass();
            if (style != null)
            {
                feature.Style = style.Clone();
            }
            return feature;
        }
    }
}
