// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: a
// coordinate system (longitude/latitude, the only one used).
namespace MapXLib
{
    public class CoordSys
    {
    }
}
