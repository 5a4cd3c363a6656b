// Stand-in for the OLE font object (stdole.StdFont) that the MapX interop hands out for label and
// symbol fonts; MapXPlugin imports the stdole namespace for it. It only holds what is set.
namespace stdole
{
    public class StdFont
    {
        public string Name { get; set; }
        public decimal Size { get; set; }
        public bool Bold { get; set; }
    }
}
