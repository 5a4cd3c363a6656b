// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// values of one row, by column name.
using System.Collections.Generic;

namespace MapXLib
{
    public class RowValues
    {
        private readonly Dictionary<string, RowValue> _values = new Dictionary<string, RowValue>();

        public RowValue this[string Field]
        {
            get
            {
                RowValue value;
                if (!_values.TryGetValue(Field, out value))
                {
                    value = new RowValue();
                    _values[Field] = value;
                }
                return value;
            }
        }
    }

    public class RowValuesClass : RowValues
    {
    }

    public class RowValue
    {
        public object Value { get; set; }
    }
}
