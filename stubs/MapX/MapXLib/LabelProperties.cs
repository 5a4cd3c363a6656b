// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: how a
// layer labels its features.
namespace MapXLib
{
    public class LabelProperties
    {
        public PositionConstants Position { get; set; }
        public bool Overlap { get; set; }
        public int Offset { get; set; }
        public Style Style { get; set; } = new StyleClass();
    }
}
