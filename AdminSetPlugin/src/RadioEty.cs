/*
 * Holds one row of radio data as a CSV record: thirteen string properties, each tagged with a
 * CsvColumn attribute that gives its column position and a header name, paired with the
 * LanguageName resource type. Every value is kept as text, so the GPS flags, the period, the
 * interval and the distance are not parsed or checked here.
 */
namespace AdminSetPlugin
{
    /// <summary>
    /// The properties are plain and settable with no logic; only the attributes tie each property
    /// to a column.
    /// </summary>
    public class RadioEty
    {
        /// <summary>
        /// FieldIndex values run from 1 here to 13 on radioType with no gaps or repeats; a new
        /// column needs an unused index to keep the positions distinct.
        /// </summary>
        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 1, Name = "importColRadioID", ResourceType = typeof(LanguageName))]
        public string importColRadioID { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 2, Name = "colRadioName", ResourceType = typeof(LanguageName))]
        public string colRadioName { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 3, Name = "importColIcon", ResourceType = typeof(LanguageName))]
        public string importColIcon { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 4, Name = "colDescription", ResourceType = typeof(LanguageName))]
        public string colDescription { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 5, Name = "importColRRSPeriod", ResourceType = typeof(LanguageName))]
        public string importColRRSPeriod { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 6, Name = "GroupIDName", ResourceType = typeof(LanguageName))]
        public string GroupIDName { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 7, Name = "importColHasGps", ResourceType = typeof(LanguageName))]
        public string importColHasGps { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 8, Name = "importColEnableGps", ResourceType = typeof(LanguageName))]
        public string importColEnableGps { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 9, Name = "ColGPSUploadType", ResourceType = typeof(LanguageName))]
        public string ColGPSUploadType { get; set; }

        /// <summary>
        /// numGpsInterval and ColDistance are strings too, so a cell such as 30 stays as the text
        /// "30".
        /// </summary>
        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 10, Name = "numGpsInterval", ResourceType = typeof(LanguageName))]
        public string numGpsInterval { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 11, Name = "ColDistance", ResourceType = typeof(LanguageName))]
        public string ColDistance { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 12, Name = "importColHasTms", ResourceType = typeof(LanguageName))]
        public string importColHasTms { get; set; }

        [Calviria.Common.LINQtoCSV.CsvColumn(FieldIndex = 13, Name = "radioType", ResourceType = typeof(LanguageName))]
        public string radioType { get; set; }
    }
}
