/*
 * Supplies each CSV header text by asking GlobalHistoryTrack for the current language's name of a
 * fixed key, which is also the property's own name. Each getter looks the text up again on every
 * read, so headers written after a language change use the new language.
 */
namespace HistoryTrackPlugin
{
    /// <summary>
    /// The CSV export's column headers, in the current language; the property names are the Name
    /// values of HistoryLog's CsvColumn attributes.
    /// </summary>
    public class LanguageName
    {
        /// <summary>
        /// Keys are passed as string literals, so renaming a property means changing its literal
        /// and HistoryLog's CsvColumn Name along with it.
        /// </summary>
        public static string RecordTitle_RadioID
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioID"); }
        }

        public static string RecordTitle_RadioName
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioName"); }
        }

        public static string RecordTitle_GPSDateTime
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GPSDateTime"); }
        }

        public static string RecordTitle_Longitude
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Longitude"); }
        }

        public static string RecordTitle_Latitude
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Latitude"); }
        }

        public static string RecordTitle_Speed
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Speed"); }
        }

        /// <summary>
        /// This key's spelling must match the language table entry and HistoryLog's Name exactly.
        /// </summary>
        public static string RecordTitle_Dricetion
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Dricetion"); }
        }

        public static string RecordTitle_GpsType
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsType"); }
        }

        public static string RecordTitle_GpsContent
        {
            get { return GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsContent"); }
        }
    }
}
