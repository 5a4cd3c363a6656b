// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a map
// rectangle.
using System;

namespace MapXLib
{
    public class Rectangle
    {
        public double XMin { get; private set; }
        public double YMin { get; private set; }
        public double XMax { get; private set; }
        public double YMax { get; private set; }

        public void Set(double X1, double Y1, double X2, double Y2)
        {
            XMin = Math.Min(X1, X2);
            XMax = Math.Max(X1, X2);
            YMin = Math.Min(Y1, Y2);
            YMax = Math.Max(Y1, Y2);
        }
    }

    public class RectangleClass : Rectangle
    {
    }
}
