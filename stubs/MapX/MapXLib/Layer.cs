// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a layer
// that keeps its features in memory (feature IDs from 1). Nothing is drawn, so a search at a point
// finds nothing.
using System;
using System.Collections.Generic;

namespace MapXLib
{
    public class Layer
    {
        private readonly List<Feature> _features = new List<Feature>();
        private int _nextFeatureID = 1;

        public string Name { get; set; }

        public string _Name
        {
            get { return Name; }
        }

        public Style Style { get; set; } = new StyleClass();
        public LabelProperties LabelProperties { get; } = new LabelProperties();
        public bool AutoLabel { get; set; }
        public bool DrawLabelsAfter { get; set; }

        public Features AllFeatures
        {
            get { return new Features(_features); }
        }

        public Rectangle Bounds
        {
            get
            {
                Rectangle bounds = new RectangleClass();
                if (_features.Count == 0) return bounds;
                double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
                foreach (Feature feature in _features)
                {
                    Rectangle b = feature.Bounds;
                    xMin = Math.Min(xMin, b.XMin); xMax = Math.Max(xMax, b.XMax);
                    yMin = Math.Min(yMin, b.YMin); yMax = Math.Max(yMax, b.YMax);
                }
                bounds.Set(xMin, yMin, xMax, yMax);
                return bounds;
            }
        }

        public Feature AddFeature(Feature Source, object rowValues = null)
        {
            Source.FeatureID = _nextFeatureID++;
            Source.Update(Source, rowValues);
            _features.Add(Source);
            return Source;
        }

        /// <summary>
        /// Feature is the feature itself, its ID or its key.
        /// </summary>
        public void DeleteFeature(object Feature)
        {
            string key = Feature is Feature ? ((Feature)Feature).FeatureKey : Convert.ToString(Feature);
            _features.RemoveAll(f => f.FeatureKey == key);
        }

        /// <summary>
        /// Null when no feature has that ID.
        /// </summary>
        public Feature GetFeatureByID(int FeatureID)
        {
            return _features.Find(f => f.FeatureID == FeatureID);
        }

        public Features SearchAtPoint(Point Point, SearchResultTypeConstants SearchResultType)
        {
            return new Features(new Feature[0]);
        }

        public void BeginAccess(LayerBeginAccessConstants BeginAccessType)
        {
        }

        public void EndAccess()
        {
        }

        public void Refresh()
        {
        }
    }
}
