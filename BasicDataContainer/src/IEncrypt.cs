/*
 * Describes one key entry as settable properties: a GUID, a byte ID, an alias, a key string with
 * an int length, and a command GUID.
 */
using System;

namespace BasicDataContainer
{
    public interface IEncrypt
    {
        string Guid { get; set; }

        byte ID { get; set; }

        string Alias { get; set; }

        string KeyValue { get; set; }

        int Length { get; set; }

        string CommandGuid { get; set; }
    }
}
