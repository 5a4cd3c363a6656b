// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// map's datasets, numbered from 1.
using System.Collections.Generic;

namespace MapXLib
{
    public class Datasets
    {
        private readonly List<Dataset> _datasets = new List<Dataset>();

        public int Count
        {
            get { return _datasets.Count; }
        }

        public Dataset this[int Index]
        {
            get { return _datasets[Index - 1]; }
        }

        /// <summary>
        /// A dataset of the layer given as SourceData.
        /// </summary>
        public Dataset Add(DatasetTypeConstants Type, object SourceData, string Name, string GeoField, int SecondaryGeoField, int BindLayer, Fields Fields, bool Dynamic)
        {
            Dataset dataset = new Dataset(Name, (Layer)SourceData);
            _datasets.Add(dataset);
            return dataset;
        }
    }
}
