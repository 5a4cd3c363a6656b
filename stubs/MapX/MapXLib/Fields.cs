// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// columns of a layer or dataset. The stand-in's rows take any column name, so none is kept.
namespace MapXLib
{
    public class Fields
    {
        public void AddStringField(string Name, int Width, bool Indexed = false)
        {
        }

        public void Add(string SourceField, string Name, AggregationFunctionConstants AggregationFunction, FieldTypeConstants Type)
        {
        }
    }

    public class FieldsClass : Fields
    {
    }
}
