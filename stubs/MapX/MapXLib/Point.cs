// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a map
// point (X longitude, Y latitude).
namespace MapXLib
{
    public class Point
    {
        public double X { get; private set; }
        public double Y { get; private set; }

        public void Set(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }

    public class PointClass : Point
    {
    }
}
