// Stand-in for the maker's CSV library, which can't be had here: how a CSV file is written.
using System.Globalization;
using System.Text;

namespace Calviria.Common.LINQtoCSV
{
    public class CsvFileDescription
    {
        public char SeparatorChar { get; set; } = ',';
        public bool FirstLineHasColumnNames { get; set; } = true;
        /// <summary>True: only members marked [CsvColumn] are written; false: every public one.</summary>
        public bool EnforceCsvColumnAttribute { get; set; }
        public CultureInfo FileCultureInfo { get; set; } = CultureInfo.CurrentCulture;
        public Encoding TextEncoding { get; set; } = Encoding.UTF8;
        public bool QuoteAllFields { get; set; }
    }
}
