using System;

namespace DispatchPlugin
{
    /// <summary>
    /// The one command a radio waits on: the name of the reply that ends it, its command GUID and
    /// the screen its result tip goes to. A command left unanswered for OverTimeSeconds no longer
    /// keeps the radio busy.
    /// </summary>
    public class RadioBusyObject
    {
        private const int OverTimeSeconds = 30;
        private DateTime _sendTime = DateTime.Now;

        public RadioBusyObject(string commandName, string commandGuid, int screenIndex)
        {
            CommandName = commandName;
            CommandGUID = commandGuid;
            ScreenIndex = screenIndex;
        }

        public string CommandName { get; set; }

        public string CommandGUID { get; set; }

        public int ScreenIndex { get; set; }

        public bool IsCmdEquals(string commandName)
        {
            return CommandName == commandName;
        }

        public bool IsOverTime
        {
            get { return (DateTime.Now - _sendTime).TotalSeconds >= OverTimeSeconds; }
        }
    }
}
