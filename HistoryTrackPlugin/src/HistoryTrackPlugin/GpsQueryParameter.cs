/*
 * Holds the radio id, start and end time and GPS event type for one track query.
 */
using System;

namespace HistoryTrackPlugin
{
    public class GpsQueryParameter
    {
        public String RadioId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public GpsEnum GpsEventType { get; set; }
    }
}
