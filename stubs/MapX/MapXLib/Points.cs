// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: an
// ordered list of points, numbered from 1 as in MapX.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MapXLib
{
    public class Points : IEnumerable
    {
        private readonly List<Point> _points = new List<Point>();

        public int Count
        {
            get { return _points.Count; }
        }

        public Point this[int Index]
        {
            get { return _points[Index - 1]; }
        }

        public void Add(Point Point)
        {
            _points.Add(Point);
        }

        /// <summary>
        /// Inserts at Position (from 1); a position past the end appends.
        /// </summary>
        public void AddXY(double X, double Y, int Position)
        {
            Point point = new PointClass();
            point.Set(X, Y);
            _points.Insert(Math.Max(0, Math.Min(Position - 1, _points.Count)), point);
        }

        public void Remove(int Index)
        {
            _points.RemoveAt(Index - 1);
        }

        public IEnumerator GetEnumerator()
        {
            return _points.GetEnumerator();
        }
    }

    public class PointsClass : Points
    {
    }
}
