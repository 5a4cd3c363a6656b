/*
 * Groups channels under a zone ID and alias; access to the channel list and changes to it take a
 * private lock.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public class DMRZone : IZone
    {
        private int _zoneID = 0;
        private string _alias = string.Empty;
        private List<IChannel> _pChannelList = new List<IChannel>();
        private object _lock = new object();
        #region IZone 成员

        public DMRZone()
        {
        }

        public int GetZoneID()
        {
            return _zoneID;
        }

        public void SetZoneID(int zoneID)
        {
            _zoneID = zoneID;
        }

        public string GetAlias()
        {
            return _alias;
        }

        public void SetAlias(string alias)
        {
            _alias = alias;
        }

        /// <summary>
        /// Returns the live list, so DMRDigitMaster lookups see later changes without fetching it
        /// again.
        /// </summary>
        public List<IChannel> GetChannelList()
        {
            lock (_lock)
            {
                return _pChannelList;
            }
        }

        public void AppendChannel(IChannel pChannel)
        {
            lock (_lock)
            {
                _pChannelList.Add(pChannel);
            }
        }

        /// <summary>
        /// Copies the given items into the existing list instead of keeping the caller's list, so
        /// references obtained from GetChannelList stay current. A null argument throws at ForEach
        /// after the list has already been cleared.
        /// </summary>
        public void SetChannelList(List<IChannel> channelList)
        {
            lock (_lock)
            {
                _pChannelList.Clear();
                channelList.ForEach(o => _pChannelList.Add(o));
            }
        }
        #endregion
    }
}
