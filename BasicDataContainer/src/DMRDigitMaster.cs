/*
 * Keeps a digital master's configuration: a list of zones that each hold channels, a list of group
 * IDs, the current channel number, a mode, repeater properties and several flags. Zone and
 * group-ID list operations take a shared lock. Channel lookups walk the zones and then their
 * channels in list order. SetZone either replaces a matching zone's channels or appends a new
 * DMRZone, so zones can be built up in any order. Mode can be set through the Mode property or as
 * a digit string through SetMode, and GetMode maps it back to that string.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public class DMRDigitMaster : DMRMaster, IDMRDigitMaster
    {
        /// <summary>
        /// AppendZone adds a zone without checking for an existing ID, whereas SetZone reuses a
        /// zone whose ID matches.
        /// </summary>
        private List<IZone> _pZoneList = new List<IZone>();
        private IVolume _pVolume;
        private int _pseudoID = 0;
        private bool _userFrontMic = false;
        private bool _isDataMaster = false;
        /// <summary>
        /// Stored without the lock; SwitchChannel accepts any value without checking it against the
        /// zone lists.
        /// </summary>
        private int _nCurChannelID;
        private List<int> _pGroupIDList = new List<int>();

        /// <summary>
        /// Taken by every zone and group-ID list operation in this class; the scalar getters and
        /// setters don't take it.
        /// </summary>
        private object _lock = new object();
        private MasterType _mode;
        #region IDMRDigitMaster 成员

        public DMRDigitMaster()
            : base()
        {

        }

        public List<IZone> GetZoneList()
        {
            // Returns the stored list itself, not a copy, so a caller's changes go straight into
            // this master's zones; the lock covers only the read of the reference.
            lock (_lock)
            {
                return _pZoneList;
            }
        }

        public List<int> GetGroupIDs()
        {
            lock (_lock)
            {
                return _pGroupIDList;
            }
        }
        public void ClearGroupID()
        {
            lock (_lock)
            {
                _pGroupIDList.Clear();
            }
        }

        public int GetGroupCount()
        {
            lock (_lock)
            {
                return _pGroupIDList.Count;
            }
        }

        public int GetCurrentChannel()
        {
            return _nCurChannelID;
        }

        public void SwitchChannel(int nChannel)
        {
            _nCurChannelID = nChannel;
        }

        public void AppendGroup(int groupID)
        {
            lock (_lock)
            {
                _pGroupIDList.Add(groupID);
            }
        }

        public void AppendZone(IZone pZone)
        {
            lock (_lock)
            {
                _pZoneList.Add(pZone);
            }
        }

        public List<IChannel> GetChannelList(int zoneID)
        {
            lock (_lock)
            {
                // Returns the channel list object of the first zone whose ID matches, or null when
                // no zone matches, so callers must handle null.
                foreach (IZone zone in _pZoneList)
                {
                    if (zone.GetZoneID() == zoneID)
                        return zone.GetChannelList();
                }
            }
            return null;
        }

        public string GetChannelAlias(int zoneID, int channelID)
        {
            lock (_lock)
            {
                foreach (IZone zone in _pZoneList)
                {
                    if (zone.GetZoneID() == zoneID)
                    {
                        // If this zone lacks the channel, the search carries on through later
                        // zones with the same ID before falling back.
                        List<IChannel> tempChannelList = zone.GetChannelList();
                        foreach (IChannel channel in tempChannelList)
                        {
                            if (channel.GetChannelID() == channelID)
                                return channel.GetChannelName();
                        }
                    }
                }
                // Falls back to the channel number as text, so an unknown channel 7 is shown as
                // "7".
                return channelID.ToString();
            }
        }

        public void SetZone(int zoneID, List<IChannel> channelList)
        {
            DMRZone dmrZone;
            lock (_lock)
            {
                foreach (IZone zone in _pZoneList)
                {
                    // An existing zone keeps its identity and only has its channels replaced; the
                    // method then returns without adding anything.
                    if (zone.GetZoneID() == zoneID)
                    {
                        zone.SetChannelList(channelList);
                        return;
                    }
                }
                // No zone had this ID, so a new DMRZone is created and appended; for example,
                // SetZone(3, list) on a master with zones 1 and 2 leaves zones 1, 2 and 3.
                dmrZone = new DMRZone();
                dmrZone.SetZoneID(zoneID);
                dmrZone.SetChannelList(channelList);
                _pZoneList.Add(dmrZone);
            }
        }

        public int GetPseudoID()
        {
            return _pseudoID;
        }

        public void SetPseudoID(int pseudoID)
        {
            _pseudoID = pseudoID;
        }

        public bool GetIsUseFrontMic()
        {
            return _userFrontMic;
        }

        public void SetIsUseFrontMic(bool userFrontMic)
        {
            _userFrontMic = userFrontMic;
        }

        public bool GetIsDataMaster()
        {
            return _isDataMaster;
        }

        public void SetIsDataMaster(bool bIsDataMaster)
        {
            _isDataMaster = bIsDataMaster;
        }

        public IVolume GetVolume()
        {
            return _pVolume;
        }

        public void SetVolume(IVolume pVolume)
        {
            _pVolume = pVolume;
        }

        public MasterType Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Maps the mode to a digit string: RepeaterMaster gives "1", AnalogMaster "2",
        /// RepeaterAnalogMaster "3", and DigitMaster or any other value "0".
        /// </summary>
        public string GetMode()
        {
            switch (_mode)
            {
                case MasterType.RepeaterMaster:
                    return "1";
                case MasterType.AnalogMaster:
                    return "2";
                case MasterType.RepeaterAnalogMaster:
                    return "3";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Inverse of GetMode. Any string other than "0" to "3", including null, sets DigitMaster,
        /// so SetMode("2") followed by GetMode() gives "2", while SetMode("9") gives "0".
        /// </summary>
        public void SetMode(string mode)
        {
            switch (mode)
            {
                case "0":
                    _mode = MasterType.DigitMaster;
                    break;
                case "1":
                    _mode = MasterType.RepeaterMaster;
                    break;
                case "2":
                    _mode = MasterType.AnalogMaster;
                    break;
                case "3":
                    _mode = MasterType.RepeaterAnalogMaster;
                    break;
                default:
                    _mode = MasterType.DigitMaster;
                    break;
            }
        }

        #endregion
        #region IRepeaterMaster 成员

        /// <summary>
        /// Repeater settings are kept as plain auto-properties; strings start null, numbers 0 and
        /// RTPEnable false.
        /// </summary>
        public string RepeaterGUID
        {
            get;
            set;
        }

        public string RepeaterAlias
        {
            get;
            set;
        }

        public int IPSiteID
        {
            get;
            set;
        }

        public int SlotID
        {
            get;
            set;
        }

        public bool RTPEnable
        {
            get;
            set;
        }

        public int RTPType
        {
            get;
            set;
        }

        public int ChannelType
        { 
            get; 
            set;
        }

        #endregion
        #region IDMRDigitMaster 成员

        /// <summary>
        /// 查找当前信道
        /// </summary>
        /// <param name="zoneID"></param>
        /// <param name="channelID"></param>
        /// <returns></returns>
        public IChannel GetCurrentChannel(int zoneID, int channelID)
        {
            // Walks the zones and channels in the same way as GetChannelAlias, but returns the
            // channel object itself, and null instead of a text fallback.
            lock (_lock)
            {
                foreach (IZone zone in _pZoneList)//找到这个Zone
                {
                    if (zone.GetZoneID() == zoneID)
                    {
                        List<IChannel> tempChannelList = zone.GetChannelList();
                        foreach (IChannel channel in tempChannelList)//找到这个Channel
                        {
                            if (channel.GetChannelID() == channelID)
                            {
                                return channel;
                            }
                        }
                    }
                }

                return null;
            
            }
        }
        #endregion
    }
}
