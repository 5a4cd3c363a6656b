/*
 * Declares a digital master: a DMR master that holds zones, each tying a zone ID to a list of
 * channels, plus a set of group IDs, firmware, pseudo ID, volume, mode, and repeater and RTP
 * settings. Channels are looked up by zone ID and channel ID, and the current channel is switched
 * by number.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface IDMRDigitMaster : IDMRMaster, IDMREquipment, IEquipment
    {
        List<IZone> GetZoneList();
        void AppendZone(IZone pZone);
        /// <summary>
        /// Takes a zone ID with its channel list; GetChannelList reads a list back by the same zone
        /// ID.
        /// </summary>
        void SetZone(int zoneID, List<IChannel> channelList);
        List<IChannel> GetChannelList(int zoneID);
        string GetChannelAlias(int zoneID, int channelID);
        IChannel GetCurrentChannel(int zoneID, int channelID);
        List<int> GetGroupIDs();
        void ClearGroupID();
        int GetGroupCount();
        /// <summary>
        /// This overload takes no arguments and returns an int, unlike the two-argument overload
        /// above, which returns an IChannel.
        /// </summary>
        int GetCurrentChannel();
        void SwitchChannel(int pChannel);
        void AppendGroup(int groupID);
        string GetFirmware();
        void SetFirmware(string firmware);
        int GetPseudoID();
        void SetPseudoID(int pseudoID);
        bool GetIsUseFrontMic();
        void SetIsUseFrontMic(bool userFrontMic);
        bool GetIsDataMaster();
        void SetIsDataMaster(bool bIsDataMaster);
        IVolume GetVolume();
        void SetVolume(IVolume pVolume);
        string GetMode();
        void SetMode(string mode);
        /// <summary>
        /// Mode appears twice, as a string through GetMode/SetMode and as a MasterType through this
        /// property.
        /// </summary>
        MasterType Mode
        {
            get;
            set;
        }
        string RepeaterGUID
        {
            get;
            set;
        }
        string RepeaterAlias
        {
            get;
            set;
        }
        int IPSiteID
        {
            get;
            set;
        }
        int SlotID
        {
            get;
            set;
        }
        bool RTPEnable
        {
            get;
            set;
        }
        int RTPType
        {
            get;
            set;
        }
        /// <summary>
        /// 数字主机支持的通道类型
        /// </summary>
        int ChannelType
        {
            get;
            set;
        }
    }
}
