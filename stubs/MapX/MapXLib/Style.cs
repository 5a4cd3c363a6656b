// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// drawing style of a feature, a layer or a label. It only holds what is set (colours are
// 0x00BBGGRR).
using stdole;

namespace MapXLib
{
    public class Style
    {
        public FillPatternConstants RegionPattern { get; set; }
        public uint RegionBorderColor { get; set; }
        public int RegionBorderWidth { get; set; }
        public uint RegionColor { get; set; }
        public bool RegionTransparent { get; set; }
        public uint LineColor { get; set; }
        public short LineWidth { get; set; }
        public PenStyleConstants LineStyle { get; set; }
        public SymbolTypeConstants SymbolType { get; set; }
        public StdFont SymbolFont { get; set; } = new StdFont();
        public short SymbolCharacter { get; set; }
        public int SymbolVectorSize { get; set; }
        public uint SymbolVectorColor { get; set; }
        public int SymbolBitmapSize { get; set; }
        public string SymbolBitmapName { get; set; }
        public bool SymbolBitmapTransparent { get; set; }
        public StdFont TextFont { get; set; } = new StdFont();
        public uint TextFontColor { get; set; }
        public uint TextFontBackColor { get; set; }
        public bool TextFontHalo { get; set; }

        /// <summary>
        /// A feature made with a style gets its own copy, as in MapX.
        /// </summary>
        internal Style Clone()
        {
            Style style = (Style)MemberwiseClone();
            style.SymbolFont = new StdFont { Name = SymbolFont.Name, Size = SymbolFont.Size, Bold = SymbolFont.Bold };
            style.TextFont = new StdFont { Name = TextFont.Name, Size = TextFont.Size, Bold = TextFont.Bold };
            return style;
        }
    }

    public class StyleClass : Style
    {
    }
}
