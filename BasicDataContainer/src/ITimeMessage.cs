/*
 * Describes a timed message for a command, with content, send mode, send time and its format,
 * target radios and a result, all as strings.
 */
namespace BasicDataContainer
{
    public interface ITimeMessage
    {
        string CommandGuid { get; set; }

        string TimeMessageGuid { get; set; }

        string MessageContent { get; set; }

        string SendMode { get; set; }

        string SendTimeFormat { get; set; }

        string SendTime { get; set; }

        /// <summary>
        /// The target radios are held in one string, not in a collection.
        /// </summary>
        string RadioGuidList { get; set; }

        string Result { get; set; }
    }
}
