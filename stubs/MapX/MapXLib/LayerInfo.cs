// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// description of a layer to add.
using System.Collections.Generic;

namespace MapXLib
{
    public class LayerInfo
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public LayerInfoTypeConstants Type { get; set; }

        public void AddParameter(string ParamName, object ParamValue)
        {
            _parameters[ParamName] = ParamValue;
        }

        internal object GetParameter(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) ? value : null;
        }
    }

    public class LayerInfoClass : LayerInfo
    {
    }
}
