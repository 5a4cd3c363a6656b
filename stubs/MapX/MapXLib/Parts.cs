// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// point lists of a line or region feature, numbered from 1.
using System.Collections.Generic;

namespace MapXLib
{
    public class Parts
    {
        private readonly List<Points> _parts = new List<Points>();

        public int Count
        {
            get { return _parts.Count; }
        }

        public Points this[int Index]
        {
            get { return _parts[Index - 1]; }
        }

        internal void Add(Points points)
        {
            _parts.Add(points);
        }
    }
}
