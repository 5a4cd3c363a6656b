// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// map's layers, numbered from 1 (1 is the top layer).
using System;
using System.Collections.Generic;

namespace MapXLib
{
    public class Layers
    {
        private readonly List<Layer> _layers = new List<Layer>();

        public int Count
        {
            get { return _layers.Count; }
        }

        public Layer this[int Index]
        {
            get { return _layers[Index - 1]; }
        }

        public Layer CreateLayer(string Name, object FileSpec = null, int Position = 1, int KeyLength = 0, CoordSys CoordSys = null)
        {
            Layer layer = new Layer { Name = Name };
            Insert(layer, Position);
            return layer;
        }

        /// <summary>
        /// A new temporary layer named by the "Name" parameter of the layer info.
        /// </summary>
        public Layer Add(LayerInfo LayerInfo, int Position)
        {
            Layer layer = new Layer { Name = Convert.ToString(LayerInfo.GetParameter("Name")) };
            Insert(layer, Position);
            return layer;
        }

        public void Remove(int Index)
        {
            _layers.RemoveAt(Index - 1);
        }

        public void RemoveAll()
        {
            _layers.Clear();
        }

        private void Insert(Layer layer, int position)
        {
            _layers.Insert(Math.Max(0, Math.Min(position - 1, _layers.Count)), layer);
        }
    }
}
