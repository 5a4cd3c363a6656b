/*
 * Holds one exported track point as nine string fields. Their CsvColumn attributes fix the column
 * order through FieldIndex 1 to 9, and each header is taken from the LanguageName property named
 * in Name.
 */
using Calviria.Common.LINQtoCSV;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// One row of the CSV export: the record grid's nine columns, in its order, the headers the
    /// grid's localized titles (LanguageName's properties of the same names).
    /// </summary>
    public class HistoryLog
    {
        /// <summary>
        /// FieldIndex, not declaration order, sets a column's position. When adding a column, keep
        /// each index unique and make Name equal to an existing LanguageName property.
        /// </summary>
        [CsvColumn(Name = "RecordTitle_RadioID", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string RecordTitle_RadioID { get; set; }

        [CsvColumn(Name = "RecordTitle_RadioName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string RecordTitle_RadioName { get; set; }

        [CsvColumn(Name = "RecordTitle_GPSDateTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string RecordTitle_GPSDateTime { get; set; }

        [CsvColumn(Name = "RecordTitle_Longitude", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string RecordTitle_Longitude { get; set; }

        [CsvColumn(Name = "RecordTitle_Latitude", ResourceType = typeof(LanguageName), FieldIndex = 5)]
        public string RecordTitle_Latitude { get; set; }

        [CsvColumn(Name = "RecordTitle_Speed", ResourceType = typeof(LanguageName), FieldIndex = 6)]
        public string RecordTitle_Speed { get; set; }

        /// <summary>
        /// Name must match the LanguageName property with the same spelling, so renaming either one
        /// means renaming both.
        /// </summary>
        [CsvColumn(Name = "RecordTitle_Dricetion", ResourceType = typeof(LanguageName), FieldIndex = 7)]
        public string RecordTitle_Dricetion { get; set; }

        [CsvColumn(Name = "RecordTitle_GpsType", ResourceType = typeof(LanguageName), FieldIndex = 8)]
        public string RecordTitle_GpsType { get; set; }

        [CsvColumn(Name = "RecordTitle_GpsContent", ResourceType = typeof(LanguageName), FieldIndex = 9)]
        public string RecordTitle_GpsContent { get; set; }
    }
}
