// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a list
// of features, numbered from 1.
using System.Collections;
using System.Collections.Generic;

namespace MapXLib
{
    public class Features : IEnumerable
    {
        private readonly List<Feature> _features;

        internal Features(IEnumerable<Feature> features)
        {
            _features = new List<Feature>(features);
        }

        public int Count
        {
            get { return _features.Count; }
        }

        public Feature this[int Index]
        {
            get { return _features[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _features.GetEnumerator();
        }
    }
}
