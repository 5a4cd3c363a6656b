// Stand-in for the managed DirectSound sound device, which can't be had here: one default
// device is listed and opening it does nothing.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Normal = 1
    }

    public struct DeviceInformation
    {
        public string Description { get; internal set; }
        public Guid DriverGuid { get; internal set; }
    }

    /// <summary>The sound devices present: the one default device.</summary>
    public class DevicesCollection : IEnumerable
    {
        // A fixed, non-empty id: callers that require a matched device (Guid != Empty) find one.
        private static readonly DeviceInformation DefaultDevice = new DeviceInformation
        {
            Description = "Default sound device",
            DriverGuid = new Guid("6f1c3a52-8d0e-4b7a-9a61-2f5d0c4e7b10")
        };

        public IEnumerator GetEnumerator()
        {
            return new[] { DefaultDevice }.GetEnumerator();
        }
    }

    public class Device
    {
        public Device(Guid driverGuid)
        {
        }

        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }
    }
}
