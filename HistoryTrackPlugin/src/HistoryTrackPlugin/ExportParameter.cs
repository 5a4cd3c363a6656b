/*
 * Pairs the chosen export type with the distance text appended to the export.
 */
using System;
using BusinessCenter;

namespace HistoryTrackPlugin
{
    public class ExportParameter
    {
        public ExportMenuEnum MenuItem { get; set; }
        public String Distance { get; set; }
    }
}
