using System;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// One row of a call panel's history (UCCallShowPanel): who talked, or when and how long. A
    /// row with IsCall set names a caller that a click calls back.
    /// </summary>
    public class CallRecord
    {
        public CallRecord()
        {
            ShowName = string.Empty;
            DispatchName = string.Empty;
            StartTime = DateTime.Now;
        }

        public CallRecord(string showName, bool isCall)
            : this()
        {
            ShowName = showName;
            IsCall = isCall;
        }

        public DateTime StartTime { get; set; }

        public bool IsCall { get; set; }

        public string ShowName { get; set; }

        public string DispatchName { get; set; }

        public CallPanelStatus CallStatus { get; set; }

        public int CallID { get; set; }

        public CallType CallType { get; set; }

        public CallKind CallKind { get; set; }
    }
}
