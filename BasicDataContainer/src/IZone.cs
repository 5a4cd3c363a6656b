/*
 * Describes a zone by integer ID and alias, with a list of IChannel items that can be replaced as
 * a whole or appended to one at a time.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface IZone
    {
        int GetZoneID();

        void SetZoneID(int zoneID);

        string GetAlias();

        void SetAlias(string alias);

        List<IChannel> GetChannelList();

        void SetChannelList(List<IChannel> channelList);

        void AppendChannel(IChannel pChannel);
    }
}
