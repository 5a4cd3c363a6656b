// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a
// dataset bound to a layer, whose rows are the layer's features (row = feature ID).
namespace MapXLib
{
    public class Dataset
    {
        private readonly Layer _layer;

        internal Dataset(string name, Layer layer)
        {
            Name = name;
            _layer = layer;
        }

        public string Name { get; private set; }

        public int RowCount
        {
            get { return _layer.AllFeatures.Count; }
        }

        /// <summary>
        /// Row 0 gives empty values for a new feature.
        /// </summary>
        public RowValues get_RowValues(int Row)
        {
            Feature feature = _layer.GetFeatureByID(Row);
            return feature != null && feature.Row != null ? feature.Row : new RowValuesClass();
        }

        /// <summary>
        /// Null when the row or the value is not there.
        /// </summary>
        public object get_Value(int Row, string Field)
        {
            Feature feature = _layer.GetFeatureByID(Row);
            return feature != null && feature.Row != null ? feature.Row[Field].Value : null;
        }
    }
}
