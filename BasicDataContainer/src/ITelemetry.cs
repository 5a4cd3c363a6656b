/*
 * Describes a telemetry entry tied to a command GUID, with a description and integer direction and
 * action codes.
 */
using System;

namespace BasicDataContainer
{
    public interface ITelemetry
    {
        string CommandGuid { get; set; }

        string TelemetryGuid { get; set; }

        string Description { get; set; }

        int Direction { get; set; }

        int Action { get; set; }
    }
}
