/*
 * Turns business-data objects into outgoing command parameter trees. Each public static
 * GetNetBuffer_ method takes a command name and an IBusinessData and downcasts it with 'as' to the
 * one concrete type it handles. It returns null when that cast fails, which covers both a null
 * pData and an object of another type. On success it creates a CommandParam, copies the command
 * GUID and name from the business data, and attaches either flat name/value properties or a nested
 * CmdParamProterty tree built with AppendChild. Several flags go out as 1 or 0, and coordinates
 * are formatted by DataCenterParserXML.DoubleToString.
 */
using System;
using System.Windows;
using MessageCenter;
using BasicDataContainer;
using BusinessCenter;

namespace DataCenter
{
    /// <summary>
    /// Every member is static and the class declares no fields. Calls therefore share nothing, and
    /// each call returns a newly built CommandParam that belongs to the caller.
    /// </summary>
    public class DataCenterNetBuffer
    {
        #region AddDevice
        /// <summary>
        /// Builds one Device element whose children follow a fixed order: GUID, radio ID, radio
        /// type, status, alias, talk group, the GPS settings, intervals, icon and image, the Tms
        /// flag and GPS date. Coordinates, description, the and/or flag and distance come next, and
        /// the telemetry list is last. Returns null when pData is not a DeviceBusinessData.
        /// </summary>
        public static IParam GetNetBuffer_AddDevice(String cmdName, IBusinessData pData)
        {
            DeviceBusinessData deviceInfo = pData as DeviceBusinessData;
            if (deviceInfo == null)
                return null;
            // Every builder in this class opens with the same three steps: construct with cmdName,
            // then set the GUID and the name taken from the business data. Keep that header in
            // place when adding a new builder.
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(deviceInfo.GetCommandGUID());
            sendCmd.SetCommandName(deviceInfo.GetCommandName());
            CmdParamProterty device = new CmdParamProterty("Device");
            // The device is identified by both its equipment GUID and its radio ID. Both values
            // are written as text, the radio ID through ToString.
            CmdParamProterty DeviceGUID = new CmdParamProterty("DeviceGUID", deviceInfo.GetEquipmentGUID());
            device.AppendChild(DeviceGUID);
            CmdParamProterty RadioID = new CmdParamProterty("RadioID", deviceInfo.GetRadioID().ToString());
            device.AppendChild(RadioID);
            // The RadioType value is stored under the element name AnalogHDC1200, not RadioType.
            // Code that reads the type back by element name must use that exact string.
            CmdParamProterty pRadioType = new CmdParamProterty("AnalogHDC1200", deviceInfo.RadioType.ToString());
            device.AppendChild(pRadioType);
            // Status is always sent with an empty value. No status is read from deviceInfo here.
            CmdParamProterty Status = new CmdParamProterty("Status", "");
            device.AppendChild(Status);
            CmdParamProterty Alias = new CmdParamProterty("Alias", deviceInfo.GetEquipmentName());
            device.AppendChild(Alias);
            CmdParamProterty GroupGUID = new CmdParamProterty("GroupGUID", deviceInfo.GetTalkGroupGUID());
            device.AppendChild(GroupGUID);
            // GetHasGps() is turned into text and parsed back with Boolean.Parse, so its string
            // form must read True or False (case-insensitive, surrounding whitespace allowed). Any
            // other text makes a FormatException escape this method. The parsed flag is then
            // written as 1 or 0. For example, a true value prints as "True", parses to true and is
            // sent as "1".
            CmdParamProterty HasGps = new CmdParamProterty("HasGps",
                Boolean.Parse(deviceInfo.GetHasGps().ToString()) ? "1" : "0");
            device.AppendChild(HasGps);
            // EnableGps, and HasTms further down, follow the same parse-then-1/0 rule as HasGps.
            CmdParamProterty EnableGps = new CmdParamProterty("EnableGps",
                Boolean.Parse(deviceInfo.GetEnableGps().ToString()) ? "1" : "0");
            device.AppendChild(EnableGps);
            // GpsInterval and RRSInterval are sent as whatever text their ToString produces. No
            // unit or range check is applied here.
            CmdParamProterty GpsInterval = new CmdParamProterty("GpsInterval", deviceInfo.GetGpsInterval().ToString());
            device.AppendChild(GpsInterval);
            CmdParamProterty RRSInterval = new CmdParamProterty("RRSInterval", deviceInfo.GetRRSInterval().ToString());
            device.AppendChild(RRSInterval);
            // Icon and image GUIDs are copied as returned, so an empty or missing reference passes
            // through unchanged.
            CmdParamProterty IconGUID = new CmdParamProterty("IconGUID", deviceInfo.GetIconGUID());
            device.AppendChild(IconGUID);
            CmdParamProterty ImageGUID = new CmdParamProterty("ImageGUID", deviceInfo.GetImageGUID());
            device.AppendChild(ImageGUID);
            CmdParamProterty HasTms = new CmdParamProterty("HasTms",
                Boolean.Parse(deviceInfo.GetHasTms().ToString()) ? "1" : "0");
            device.AppendChild(HasTms);
            // GpsDate is passed as returned by GetGpsDate. No date formatting happens in this
            // builder.
            CmdParamProterty GpsDate = new CmdParamProterty("GpsDate", deviceInfo.GetGpsDate());
            device.AppendChild(GpsDate);

            //location
            Location loc = deviceInfo.GetLocation();
            // Longitude and latitude go through DataCenterParserXML.DoubleToString rather than
            // ToString, so that helper decides their text format. Both master builders below use
            // the same helper, so coordinates look the same across these commands.
            String longitude = DataCenterParserXML.DoubleToString(loc.Longitude);
            CmdParamProterty Longitude = new CmdParamProterty("Longitude", longitude);
            device.AppendChild(Longitude);
            String latitude = DataCenterParserXML.DoubleToString(loc.Latitude);
            CmdParamProterty Latitude = new CmdParamProterty("Latitude", latitude);
            device.AppendChild(Latitude);

            // Description sits between the coordinates and the and/or flag. Element order within
            // Device is fixed by the order of these AppendChild calls.
            CmdParamProterty Description = new CmdParamProterty("Description", deviceInfo.GetDescription());
            device.AppendChild(Description);

            // The and/or flag and distance are written with ToString. Together they are the last
            // plain values before the telemetry list.
            CmdParamProterty Andorflag = new CmdParamProterty("Andorflag", deviceInfo.GetAndOrFlag().ToString());
            device.AppendChild(Andorflag);
            CmdParamProterty Distance = new CmdParamProterty("Distance",deviceInfo.GetDistance().ToString());
            device.AppendChild(Distance);

            //Telemetry
            CmdParamProterty TelemetryList = new CmdParamProterty("TelemetryList");
            // The null check means a device with no telemetry list at all produces the same empty
            // TelemetryList as one whose list has zero entries.
            if (deviceInfo.VIOTelemetryList != null && deviceInfo.VIOTelemetryList.Count > 0)
            {
                CmdParamProterty telemetry;
                CmdParamProterty vio;
                CmdParamProterty enable;
                CmdParamProterty alias;
                CmdParamProterty telemetryGuidList;
                CmdParamProterty telemetryGUID;
                foreach (VIOTelemetry tb in deviceInfo.VIOTelemetryList)
                {
                    // Each VIOTelemetry entry becomes one Telemetry element holding VIO, Enable (1
                    // when true, else 0), Alias and a TelemetryGUIDList, in that order. The loop
                    // variables are reused, but a new element is created on every pass, so no two
                    // entries share a node.
                    telemetry = new CmdParamProterty("Telemetry");
                    vio = new CmdParamProterty("VIO", tb.VIO.ToString());
                    enable = new CmdParamProterty("Enable", (tb.Enable)==true?"1":"0");
                    alias = new CmdParamProterty("Alias", tb.Alias);
                    telemetry.AppendChild(vio);
                    telemetry.AppendChild(enable);
                    telemetry.AppendChild(alias);
                    //telemetryGUID
                    telemetryGuidList = new CmdParamProterty("TelemetryGUIDList");
                    // Each GUID string becomes its own TelemetryGUID child, in list order. An
                    // entry with an empty GUID list still gets an empty TelemetryGUIDList
                    // container. For example, an entry holding two GUIDs gets a TelemetryGUIDList
                    // with two TelemetryGUID children.
                    foreach (String guid in tb.TelemetryGuidList)
                    {
                        telemetryGUID = new CmdParamProterty("TelemetryGUID", guid);
                        telemetryGuidList.AppendChild(telemetryGUID);
                    }
                    telemetry.AppendChild(telemetryGuidList);
                    TelemetryList.AppendChild(telemetry);
                }
            }
            device.AppendChild(TelemetryList);

            // The finished Device tree is the command's only top-level property.
            sendCmd.AddProperty(device);
            return sendCmd;
        }
        #endregion AddDevice
        #region UpdateMaster

        /// <summary>
        /// Dispatches on MasterType: Digit masters go to DigitMasterFunction and Repeater masters
        /// go to RepeaterMasterFunction. Any other master type falls through to null. A null result
        /// therefore means either the input was not a DMRDigitBusinessData or its master type is
        /// unsupported.
        /// </summary>
        public static IParam GetNetBuffer_UpdateMaster(String cmdName, IBusinessData pData)
        {
            DMRDigitBusinessData deviceInfo = pData as DMRDigitBusinessData;
            if (deviceInfo == null)
                return null;
            if (deviceInfo.MasterType.Equals(MasterType.Digit))
                return DigitMasterFunction(cmdName, deviceInfo);
            else if (deviceInfo.MasterType.Equals(MasterType.Repeater))
                return RepeaterMasterFunction(cmdName, deviceInfo);
            return null;
        }
        /// <summary>
        /// Builds the Master element for a digital master. It holds type, GUID, alias, current zone
        /// and channel, mode, radio ID, the data-master and front-mic flags, pseudo ID, an empty
        /// status, serial number, firmware and coordinates. A RadioConfig with zones and group IDs
        /// and a Volume block come last. Unlike the repeater builder, it writes MasterType from the
        /// stored value's own text, includes UseFrontMic, and has no slot, repeater or site fields.
        /// </summary>
        private static IParam DigitMasterFunction(String cmdName, DMRDigitBusinessData deviceInfo)
        {
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(deviceInfo.GetCommandGUID());
            sendCmd.SetCommandName(deviceInfo.GetCommandName());
            CmdParamProterty device = new CmdParamProterty("Master");
            //MasterType
            CmdParamProterty p_MasterType = new CmdParamProterty("MasterType", deviceInfo.MasterType.ToString());
            device.AppendChild(p_MasterType);
            CmdParamProterty p_MasterGUID = new CmdParamProterty("MasterGUID", deviceInfo.GetEquipmentGUID());
            device.AppendChild(p_MasterGUID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", deviceInfo.GetEquipmentName());
            device.AppendChild(Alias);
            // The current zone and channel IDs are sent through ToString, independently of the
            // zone list below. Nothing here checks that they name an entry in that list.
            CmdParamProterty CurrentZoneID = new CmdParamProterty("CurrentZoneID", deviceInfo.CurrentZoneID.ToString());
            device.AppendChild(CurrentZoneID);
            CmdParamProterty CurrentChannelID = new CmdParamProterty("CurrentChannelID",
                deviceInfo.CurrentChannelID.ToString());
            device.AppendChild(CurrentChannelID);
            CmdParamProterty Mode = new CmdParamProterty("Mode", deviceInfo.GetMode());
            device.AppendChild(Mode);
            CmdParamProterty RadioID = new CmdParamProterty("RadioID", deviceInfo.GetRadioID().ToString());
            device.AppendChild(RadioID);
            // IsDataMaster and UseFrontMic make the same round trip through Boolean.Parse as the
            // device flags. The getter's text must read True or False, and the result is sent as 1
            // or 0.
            CmdParamProterty IsDataMaster = new CmdParamProterty("IsDataMaster",
                Boolean.Parse(deviceInfo.GetIsDataMaster().ToString()) ? "1" : "0");
            device.AppendChild(IsDataMaster);
            CmdParamProterty UseFrontMic = new CmdParamProterty("UseFrontMic",
                Boolean.Parse(deviceInfo.GetIsUseFrontMic().ToString()) ? "1" : "0");
            device.AppendChild(UseFrontMic);
            CmdParamProterty PseudoID = new CmdParamProterty("PseudoID", deviceInfo.GetPseudoID().ToString());
            device.AppendChild(PseudoID);
            // Status is sent empty, as in the device builder.
            CmdParamProterty Status = new CmdParamProterty("Status", "");
            device.AppendChild(Status);
            CmdParamProterty SN = new CmdParamProterty("SN", deviceInfo.GetMasterSN());
            device.AppendChild(SN);
            CmdParamProterty Firmware = new CmdParamProterty("Firmware", deviceInfo.GetFirmware());
            device.AppendChild(Firmware);

            //location
            Location loc = deviceInfo.GetLocation();
            String longitude = DataCenterParserXML.DoubleToString(loc.Longitude);
            CmdParamProterty Longitude = new CmdParamProterty("Longitude", longitude);
            device.AppendChild(Longitude);
            String latitude = DataCenterParserXML.DoubleToString(loc.Latitude);
            CmdParamProterty Latitude = new CmdParamProterty("Latitude", latitude);
            device.AppendChild(Latitude);

            //RadioConfig
            CmdParamProterty RadioConfig = new CmdParamProterty("RadioConfig");
            CmdParamProterty zones = null;
            // With at least one zone, Zones is a container of Zone children. With none, Zones is
            // built with an empty value so the element is still present. Count is read directly,
            // so GetZoneList must return a collection.
            if (deviceInfo.GetZoneList().Count > 0)
            {
                zones = new CmdParamProterty("Zones");
                CmdParamProterty zone, zoneID, zoneAlias, channels;
                CmdParamProterty channelAlias;
                CmdParamProterty channelId;
                CmdParamProterty channel;
                // Each zone yields a Zone element with ZoneID, Alias and Channels. A zone with
                // channels gets a Channels container holding one Channel (ChannelID, Alias) per
                // channel; a zone without channels gets Channels with an empty value. For example,
                // two zones where the first has three channels and the second has none give two
                // Zone elements: the first with three Channel children, the second with an empty
                // Channels.
                foreach (IZone tempZone in deviceInfo.GetZoneList())
                {
                    zone = new CmdParamProterty("Zone");
                    zoneID = new CmdParamProterty("ZoneID", tempZone.GetZoneID().ToString());
                    zoneAlias = new CmdParamProterty("Alias", tempZone.GetAlias().ToString());
                    zone.AppendChild(zoneID);
                    zone.AppendChild(zoneAlias);
                    if (tempZone.GetChannelList().Count > 0)
                    {
                        channels = new CmdParamProterty("Channels");
                        foreach (IChannel chan in tempZone.GetChannelList())
                        {
                            channel = new CmdParamProterty("Channel");
                            channelId = new CmdParamProterty("ChannelID", chan.GetChannelID().ToString());
                            channelAlias = new CmdParamProterty("Alias", chan.GetChannelName().ToString());
                            channel.AppendChild(channelId);
                            channel.AppendChild(channelAlias);
                            channels.AppendChild(channel);
                        }
                    }
                    else
                        channels = new CmdParamProterty("Channels", "");
                    zone.AppendChild(channels);
                    zones.AppendChild(zone);
                }
            }
            else
                zones = new CmdParamProterty("Zones", "");
            RadioConfig.AppendChild(zones);


            //Group
            int count = deviceInfo.GetGroupCount();
            CmdParamProterty employeeList = null;
            if (count > 0)
            {
                employeeList = new CmdParamProterty("GroupIDs");
                foreach (int i in deviceInfo.GetGroupIDs())
                {
                    CmdParamProterty radioId = new CmdParamProterty("GroupID", i.ToString());
                    employeeList.AppendChild(radioId);
                }
            }
            else
                employeeList = new CmdParamProterty("GroupIDs", "");
            RadioConfig.AppendChild(employeeList);
            device.AppendChild(RadioConfig);

            //VolumeInfo
            CmdParamProterty VolumeInfo = new CmdParamProterty("Volume", "");
            CmdParamProterty recordVolume = new CmdParamProterty("Record", deviceInfo.Record.ToString());
            CmdParamProterty playbackVolume = new CmdParamProterty("Playback", deviceInfo.Playback.ToString());
            VolumeInfo.AppendChild(recordVolume);
            VolumeInfo.AppendChild(playbackVolume);
            device.AppendChild(VolumeInfo);
            // Master is the command's only top-level property.
            sendCmd.AddProperty(device);
            return sendCmd;
        }
        /// <summary>
        /// Builds the Master element for a master reached through a repeater. Compared with the
        /// digital builder, it adds RepeaterGUID, RepeaterAlias, IPSiteID and SlotID, and it omits
        /// UseFrontMic. MasterType is written as the fixed text Repeater. Each channel gets a Type,
        /// plus encryption settings when RTP is enabled and the channel is analog. Coordinates,
        /// group IDs and Volume are built the same way as in the digital builder.
        /// </summary>
        private static IParam RepeaterMasterFunction(String cmdName, DMRDigitBusinessData deviceInfo)
        {
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(deviceInfo.GetCommandGUID());
            sendCmd.SetCommandName(deviceInfo.GetCommandName());
            CmdParamProterty device = new CmdParamProterty("Master");
            //MasterType
            CmdParamProterty p_MasterType = new CmdParamProterty("MasterType", "Repeater");
            device.AppendChild(p_MasterType);
            //RepeaterGUID
            CmdParamProterty p_RepeaterGUID = new CmdParamProterty("RepeaterGUID", deviceInfo.RepeaterGUID);
            device.AppendChild(p_RepeaterGUID);
            //RepeaterAlias
            CmdParamProterty p_RepeaterAlias = new CmdParamProterty("RepeaterAlias", deviceInfo.RepeaterAlias);
            device.AppendChild(p_RepeaterAlias);
            //IPSiteID
            CmdParamProterty p_IPSiteID = new CmdParamProterty("IPSiteID", deviceInfo.IPSiteID.ToString());
            device.AppendChild(p_IPSiteID);

            //MatserInfo
            CmdParamProterty p_MasterGUID = new CmdParamProterty("MasterGUID", deviceInfo.GetEquipmentGUID());
            device.AppendChild(p_MasterGUID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", deviceInfo.GetEquipmentName());
            device.AppendChild(Alias);
            CmdParamProterty CurrentZoneID = new CmdParamProterty("CurrentZoneID", deviceInfo.CurrentZoneID.ToString());
            device.AppendChild(CurrentZoneID);
            CmdParamProterty CurrentChannelID = new CmdParamProterty("CurrentChannelID",
                deviceInfo.CurrentChannelID.ToString());
            device.AppendChild(CurrentChannelID);
            CmdParamProterty Mode = new CmdParamProterty("Mode", deviceInfo.GetMode());
            device.AppendChild(Mode);
            CmdParamProterty RadioID = new CmdParamProterty("RadioID", deviceInfo.GetRadioID().ToString());
            device.AppendChild(RadioID);
            CmdParamProterty IsDataMaster = new CmdParamProterty("IsDataMaster",
                Boolean.Parse(deviceInfo.GetIsDataMaster().ToString()) ? "1" : "0");
            device.AppendChild(IsDataMaster);
            CmdParamProterty p_SlotID = new CmdParamProterty("SlotID", deviceInfo.SlotID.ToString());
            device.AppendChild(p_SlotID);
            CmdParamProterty PseudoID = new CmdParamProterty("PseudoID", deviceInfo.GetPseudoID().ToString());
            device.AppendChild(PseudoID);
            CmdParamProterty Status = new CmdParamProterty("Status", "");
            device.AppendChild(Status);
            CmdParamProterty SN = new CmdParamProterty("SN", deviceInfo.GetMasterSN());
            device.AppendChild(SN);
            CmdParamProterty Firmware = new CmdParamProterty("Firmware", deviceInfo.GetFirmware());
            device.AppendChild(Firmware);
            //location
            Location loc = deviceInfo.GetLocation();
            String longitude = DataCenterParserXML.DoubleToString(loc.Longitude);
            CmdParamProterty Longitude = new CmdParamProterty("Longitude", longitude);
            device.AppendChild(Longitude);
            String latitude = DataCenterParserXML.DoubleToString(loc.Latitude);
            CmdParamProterty Latitude = new CmdParamProterty("Latitude", latitude);
            device.AppendChild(Latitude);

            //RadioConfig
            CmdParamProterty RadioConfig = new CmdParamProterty("RadioConfig");
            CmdParamProterty zones = null;
            if (deviceInfo.GetZoneList().Count > 0)
            {
                // RTPEnable is read once before the zone loop. That single master-wide setting
                // decides encryption output for every analog channel in every zone.
                bool rtpEnable = deviceInfo.RTPEnable;
                zones = new CmdParamProterty("Zones");
                CmdParamProterty zone, zoneID, zoneAlias, channels;
                CmdParamProterty channelAlias;
                CmdParamProterty channelId;
                CmdParamProterty channel;
                CmdParamProterty channelType;
                CmdParamProterty encryptType;
                CmdParamProterty codeType;
                CmdParamProterty encryptKeyID;
                
                foreach (IZone tempZone in deviceInfo.GetZoneList())
                {
                    zone = new CmdParamProterty("Zone");
                    zoneID = new CmdParamProterty("ZoneID", tempZone.GetZoneID().ToString());
                    zoneAlias = new CmdParamProterty("Alias", tempZone.GetAlias().ToString());
                    zone.AppendChild(zoneID);
                    zone.AppendChild(zoneAlias);
                    if (tempZone.GetChannelList().Count > 0)
                    {
                        channels = new CmdParamProterty("Channels");
                        foreach (IChannel chan in tempZone.GetChannelList())
                        {
                            channel = new CmdParamProterty("Channel");
                            
                            channelId = new CmdParamProterty("ChannelID", chan.GetChannelID().ToString());
                            channelAlias = new CmdParamProterty("Alias", chan.GetChannelName().ToString());
                            // Every repeater channel carries Type, the text of GetChannelType(),
                            // whether or not RTP is on.
                            channelType = new CmdParamProterty("Type", chan.GetChannelType().ToString());
                            channel.AppendChild(channelId);
                            channel.AppendChild(channelAlias);
                            channel.AppendChild(channelType);
                            // Encryption children are added only when RTP is enabled and the
                            // channel type is ANALOG. Any other channel, or any channel while RTP
                            // is off, ends after Type. A qualifying channel gets, in order,
                            // EncryptType, CodeType and EncryptKeyID.
                            if (rtpEnable == true && chan.GetChannelType() == ChannelType.ANALOG)//模拟信道
                            {
                                encryptType = new CmdParamProterty("EncryptType", chan.GetEncryptType().ToString());
                                channel.AppendChild(encryptType);
                                codeType = null;
                                encryptKeyID = null;
                                codeType = new CmdParamProterty("CodeType", chan.GetCodeType().ToString());
                                // EncryptKeyID is present in both cases: empty when the encrypt
                                // type is NOT, otherwise the channel's encrypt ID as text. For
                                // example, an analog channel with RTP on, an encrypt type other
                                // than NOT and encrypt ID 3 gets EncryptKeyID "3". With type NOT,
                                // the same channel gets an empty EncryptKeyID.
                                if (chan.GetEncryptType() == NetEncryptType.NOT)
                                    encryptKeyID = new CmdParamProterty("EncryptKeyID","");
                                else
                                    encryptKeyID = new CmdParamProterty("EncryptKeyID", chan.GetEncryptID().ToString());
                                channel.AppendChild(codeType);
                                channel.AppendChild(encryptKeyID);
                            }
                            channels.AppendChild(channel);
                        }
                    }
                    else
                        channels = new CmdParamProterty("Channels", "");
                    zone.AppendChild(channels);
                    zones.AppendChild(zone);
                }
            }
            else
                zones = new CmdParamProterty("Zones", "");
            RadioConfig.AppendChild(zones);


            //Group
            int count = deviceInfo.GetGroupCount();
            CmdParamProterty employeeList = null;
            if (count > 0)
            {
                employeeList = new CmdParamProterty("GroupIDs");
                foreach (int i in deviceInfo.GetGroupIDs())
                {
                    CmdParamProterty radioId = new CmdParamProterty("GroupID", i.ToString());
                    employeeList.AppendChild(radioId);
                }
            }
            else
                employeeList = new CmdParamProterty("GroupIDs", "");
            RadioConfig.AppendChild(employeeList);
            device.AppendChild(RadioConfig);

            //VolumeInfo
            CmdParamProterty VolumeInfo = new CmdParamProterty("Volume", "");
            CmdParamProterty recordVolume = new CmdParamProterty("Record", deviceInfo.Record.ToString());
            CmdParamProterty playbackVolume = new CmdParamProterty("Playback", deviceInfo.Playback.ToString());
            VolumeInfo.AppendChild(recordVolume);
            VolumeInfo.AppendChild(playbackVolume);
            device.AppendChild(VolumeInfo);
            sendCmd.AddProperty(device);
            return sendCmd;
        }
        #endregion UpdateMaster

        #region MailServerQuery
        /// <summary>
        /// Sends only the command header, with no properties. Any RequestBusinessData will do,
        /// since only its GUID and name are read.
        /// </summary>
        public static IParam GetNetBuffer_MailServerQuery(String cmdName, IBusinessData pData)
        {
            RequestBusinessData requestInfo = pData as RequestBusinessData;
            if (requestInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(requestInfo.GetCommandGUID());
            sendCmd.SetCommandName(requestInfo.GetCommandName());

            return sendCmd;
        }
        #endregion


        #region UploadPicture
        /// <summary>
        /// Wraps picture data in one Picture element holding PictureGUID (taken from the equipment
        /// GUID), PictureType and PictureData. PictureType and PictureData are both written through
        /// ToString. No size check or encoding happens here; the data goes out as the text of
        /// GetPicData().ToString().
        /// </summary>
        public static IParam GetNetBuffer_UploadPicture(String cmdName, IBusinessData pData)
        {
            PictureBusinessData pictureInfo = pData as PictureBusinessData;
            if (pictureInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pictureInfo.GetCommandGUID());
            sendCmd.SetCommandName(pictureInfo.GetCommandName());

            CmdParamProterty Picture = new CmdParamProterty("Picture");
            CmdParamProterty PictureGUID = new CmdParamProterty("PictureGUID", pictureInfo.GetEquipmentGUID());
            Picture.AppendChild(PictureGUID);
            CmdParamProterty pPicType= new CmdParamProterty("PictureType", pictureInfo.GetPicType().ToString());
            Picture.AppendChild(pPicType);
            CmdParamProterty pPicData= new CmdParamProterty("PictureData", pictureInfo.GetPicData().ToString());
            Picture.AppendChild(pPicData);

            sendCmd.AddProperty(Picture);
            return sendCmd;
        }
        #endregion UploadPicture
        #region DownloadPictureRequest
        /// <summary>
        /// Requests a picture by GUID only. PictureGUID is added as a flat property rather than
        /// inside a Picture element, and its value is the picture data's equipment GUID.
        /// </summary>
        public static IParam GetNetBuffer_DownloadPictureRequest(String cmdName, IBusinessData pData)
        {
            PictureBusinessData pictureInfo = pData as PictureBusinessData;
            if (pictureInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pictureInfo.GetCommandGUID());
            sendCmd.SetCommandName(pictureInfo.GetCommandName());
            sendCmd.AddProperty("PictureGUID", pictureInfo.GetEquipmentGUID());
            return sendCmd;
        }
        #endregion DownloadPictureRequest
        #region DeletePicture
        /// <summary>
        /// Has the same flat shape as the download request. Only cmdName and the header values
        /// distinguish the two commands.
        /// </summary>
        public static IParam GetNetBuffer_DeletePicture(String cmdName, IBusinessData pData)
        {
            PictureBusinessData pictureInfo = pData as PictureBusinessData;
            if (pictureInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pictureInfo.GetCommandGUID());
            sendCmd.SetCommandName(pictureInfo.GetCommandName());

            sendCmd.AddProperty("PictureGUID", pictureInfo.GetEquipmentGUID());
            return sendCmd;
        }
        #endregion DeletePicture
        #region DeleteDevice
        /// <summary>
        /// Identifies the device by both DeviceGUID and RadioID as flat properties. No Device
        /// wrapper is built, unlike in AddDevice.
        /// </summary>
        public static IParam GetNetBuffer_DeleteDevice(String cmdName, IBusinessData pData)
        {
            DeviceBusinessData deviceInfo = pData as DeviceBusinessData;
            if (deviceInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(deviceInfo.GetCommandGUID());
            sendCmd.SetCommandName(deviceInfo.GetCommandName());

            sendCmd.AddProperty("DeviceGUID", deviceInfo.GetEquipmentGUID());
            sendCmd.AddProperty("RadioID", deviceInfo.GetRadioID().ToString());
            return sendCmd;
        }
        #endregion DeleteDevice

        #region AddLogicGrouprelationship
        /// <summary>
        /// Links a device to a logic group through one Relationship element holding LogicGroupGUID,
        /// DeviceGUID and DeviceType. The device GUID and type are written through ToString; the
        /// logic group GUID is written as returned.
        /// </summary>
        public static IParam GetNetBuffer_AddLogicGrouprelationship(String cmdName, IBusinessData pData)
        {
            LogicGroupShipBusinessData pLogicGroupShipInfo = pData as LogicGroupShipBusinessData;
            if (pLogicGroupShipInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pLogicGroupShipInfo.GetCommandGUID());
            sendCmd.SetCommandName(pLogicGroupShipInfo.GetCommandName());
            CmdParamProterty Relationship = new CmdParamProterty("Relationship");

            CmdParamProterty LogicGroupGUID = new CmdParamProterty("LogicGroupGUID", pLogicGroupShipInfo.GetLogicGroupGUID());
            Relationship.AppendChild(LogicGroupGUID);
            CmdParamProterty DeviceGUID = new CmdParamProterty("DeviceGUID", pLogicGroupShipInfo.GetDeviceGUID().ToString());
            Relationship.AppendChild(DeviceGUID);
            CmdParamProterty DeviceType = new CmdParamProterty("DeviceType", pLogicGroupShipInfo.GetDeviceType().ToString());
            Relationship.AppendChild(DeviceType);
            sendCmd.AddProperty(Relationship);

            return sendCmd;
        }
        #endregion AddLogicGrouprelationship
        #region DeleteLogicGrouprelationship
        /// <summary>
        /// Deletion sends only the two GUIDs, flat, with no Relationship wrapper and no DeviceType.
        /// </summary>
        public static IParam GetNetBuffer_DeleteLogicGrouprelationship(String cmdName, IBusinessData pData)
        {
            LogicGroupShipBusinessData pLogicGroupShipInfo = pData as LogicGroupShipBusinessData;
            if (pLogicGroupShipInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pLogicGroupShipInfo.GetCommandGUID());
            sendCmd.SetCommandName(pLogicGroupShipInfo.GetCommandName());
            sendCmd.AddProperty("LogicGroupGUID", pLogicGroupShipInfo.GetLogicGroupGUID());
            sendCmd.AddProperty("DeviceGUID", pLogicGroupShipInfo.GetDeviceGUID().ToString());

            return sendCmd;
        }
        #endregion DeleteLogicGrouprelationship
        #region UpdateLogicGrouprelationship
        /// <summary>
        /// Unlike the add builder, the update sends LogicGroupGUID, DeviceGUID and DeviceType as
        /// three flat properties instead of nesting them in a Relationship element.
        /// </summary>
        public static IParam GetNetBuffer_UpdateLogicGrouprelationship(String cmdName, IBusinessData pData)
        {
            LogicGroupShipBusinessData pLogicGroupShipInfo = pData as LogicGroupShipBusinessData;
            if (pLogicGroupShipInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pLogicGroupShipInfo.GetCommandGUID());
            sendCmd.SetCommandName(pLogicGroupShipInfo.GetCommandName());
            sendCmd.AddProperty("LogicGroupGUID", pLogicGroupShipInfo.GetLogicGroupGUID());
            sendCmd.AddProperty("DeviceGUID", pLogicGroupShipInfo.GetDeviceGUID().ToString());
            sendCmd.AddProperty("DeviceType", pLogicGroupShipInfo.GetDeviceType().ToString());
            return sendCmd;
        }
        #endregion UpdateLogicGrouprelationship
        #region ModifyUserPwd
        /// <summary>
        /// Sends the account GUID and the value from GetPwd as two top-level properties. The
        /// password is placed in the command exactly as returned, with no transformation here.
        /// </summary>
        public static IParam GetNetBuffer_ModifyUserPwd(String cmdName, IBusinessData pData)
        {
            AccountBusinessData pAccountBusinessData = pData as AccountBusinessData;
            if (pAccountBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pAccountBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pAccountBusinessData.GetCommandName());
            CmdParamProterty accountGUID = new CmdParamProterty("AccountGUID", pAccountBusinessData.GetUserGUID());
            CmdParamProterty password = new CmdParamProterty("Password", pAccountBusinessData.GetPwd());
            sendCmd.AddProperty(accountGUID);
            sendCmd.AddProperty(password);
            return sendCmd;
        }
        #endregion ModifyUserPwd
        #region ModifyCallID
        /// <summary>
        /// The call ID from GetCallID is sent under the name RadioID, next to the account GUID, as
        /// two top-level properties.
        /// </summary>
        public static IParam GetNetBuffer_ModifyCallID(String cmdName, IBusinessData pData)
        {
            AccountBusinessData pAccountBusinessData = pData as AccountBusinessData;
            if (pAccountBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pAccountBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pAccountBusinessData.GetCommandName());
            CmdParamProterty accountGUID = new CmdParamProterty("AccountGUID", pAccountBusinessData.GetUserGUID());
            CmdParamProterty radioID = new CmdParamProterty("RadioID", pAccountBusinessData.GetCallID());
            sendCmd.AddProperty(accountGUID);
            sendCmd.AddProperty(radioID);
            return sendCmd;
        }
        #endregion ModifyCallID
        #region AddAccount
        /// <summary>
        /// Builds one Account element holding GUID, user name, password, display name, call ID (as
        /// RadioID) and role. The permission-word, master-GUID and group-GUID lists follow, then
        /// picture GUID and description. UpdateAccount builds an identical tree, so any layout
        /// change belongs in both.
        /// </summary>
        public static IParam GetNetBuffer_AddAccount(String cmdName, IBusinessData pData)
        {
            AccountBusinessData pAccountBusinessData = pData as AccountBusinessData;
            if (pAccountBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pAccountBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pAccountBusinessData.GetCommandName());
            CmdParamProterty account = new CmdParamProterty("Account");
            CmdParamProterty accountGUID = new CmdParamProterty("AccountGUID", pAccountBusinessData.GetUserGUID());
            account.AppendChild(accountGUID);
            CmdParamProterty name = new CmdParamProterty("UserName", pAccountBusinessData.GetUserName());
            account.AppendChild(name);
            CmdParamProterty password = new CmdParamProterty("Password", pAccountBusinessData.GetPwd());
            account.AppendChild(password);
            CmdParamProterty displayName = new CmdParamProterty("DisplayName", pAccountBusinessData.GetDisplayName());
            account.AppendChild(displayName);
            CmdParamProterty radioID = new CmdParamProterty("RadioID", pAccountBusinessData.GetCallID());
            account.AppendChild(radioID);
            CmdParamProterty role = new CmdParamProterty("Role", pAccountBusinessData.GetRole().ToString());
            account.AppendChild(role);
            // Each permission word becomes a PermissionWord with index, name and value, in that
            // order, all through ToString. With no words, PermissionWords is sent with an empty
            // value so the element stays present. Count is read directly, so the list getter must
            // return a collection.
            CmdParamProterty permissionWordList = null;
            if (pAccountBusinessData.GetPermissionWordList().Count > 0)
            {
                permissionWordList = new CmdParamProterty("PermissionWords");
                foreach (IPermissionWord p in pAccountBusinessData.GetPermissionWordList())
                {
                    CmdParamProterty permissionWord = new CmdParamProterty("PermissionWord");
                    CmdParamProterty permissionIndex = new CmdParamProterty("PermissionIndex", p.GetPermissionIndex().ToString());
                    CmdParamProterty permissionName = new CmdParamProterty("PermissionName", p.GetPermissionName().ToString());
                    CmdParamProterty permissionValue = new CmdParamProterty("PermissionValue", p.GetPermissionValue().ToString());
                    permissionWord.AppendChild(permissionIndex);
                    permissionWord.AppendChild(permissionName);
                    permissionWord.AppendChild(permissionValue);
                    permissionWordList.AppendChild(permissionWord);
                }
            }
            else
                permissionWordList = new CmdParamProterty("PermissionWords", "");
            account.AppendChild(permissionWordList);
            CmdParamProterty masterGUIDlist = null;
            // The master and group GUID lists follow the same rule: one child per string in list
            // order, or an empty-valued element when the list has no items. For example, two
            // master GUIDs give a MasterGUIDList with two MasterGUID children.
            if (pAccountBusinessData.GetMasterGUIDList().Count > 0)
            {
                masterGUIDlist = new CmdParamProterty("MasterGUIDList");
                foreach (String masterGuid in pAccountBusinessData.GetMasterGUIDList())
                {
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", masterGuid);
                    masterGUIDlist.AppendChild(masterGUID);
                }
            }
            else
                masterGUIDlist = new CmdParamProterty("MasterGUIDList", "");
            account.AppendChild(masterGUIDlist);

            CmdParamProterty groupGUIDlist = null;
            if (pAccountBusinessData.GetGroupGUIDList().Count > 0)
            {
                groupGUIDlist = new CmdParamProterty("GroupGUIDList");
                foreach (String masterGroup in pAccountBusinessData.GetGroupGUIDList())
                {
                    CmdParamProterty groupGUID = new CmdParamProterty("GroupGUID", masterGroup);
                    groupGUIDlist.AppendChild(groupGUID);
                }
            }
            else
                groupGUIDlist = new CmdParamProterty("GroupGUIDList", "");
            account.AppendChild(groupGUIDlist);
            // Picture GUID is copied as returned. Description goes through ToString, so
            // GetDescription must not return null here.
            CmdParamProterty pictureGUID = new CmdParamProterty("PictureGUID", pAccountBusinessData.GetPictureGUID());
            account.AppendChild(pictureGUID);
            CmdParamProterty description = new CmdParamProterty("Description",pAccountBusinessData.GetDescription().ToString());
            account.AppendChild(description);
            
            sendCmd.AddProperty(account);
            return sendCmd;

        }
        #endregion AddAccount

        #region AddAudioLink
        /// <summary>
        /// Builds an AudioLink element holding GUID, name and mode, then MemberList1 from the
        /// initiative members and MemberList2 from the passive members, then Active and EnableFlag.
        /// UpdateAudioLink produces the same tree, so the two must change together.
        /// </summary>
        public static IParam GetNetBuffer_AddAudioLink(String cmdName, IBusinessData pData)
        {
            AudioLinkBusinessData alink = pData as AudioLinkBusinessData;
            if (alink == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(alink.GetCommandGUID());
            sendCmd.SetCommandName(alink.GetCommandName());
            CmdParamProterty audioLink = new CmdParamProterty("AudioLink");
            CmdParamProterty audioLinkGUID = new CmdParamProterty("AudioLinkGUID", alink.AudioLinkGuid);
            audioLink.AppendChild(audioLinkGUID);
            CmdParamProterty name = new CmdParamProterty("Name", alink.LinkName);
            audioLink.AppendChild(name);
            CmdParamProterty mode = new CmdParamProterty("Mode", alink.GetMode());
            audioLink.AppendChild(mode);

            //临时连接主动member
            CmdParamProterty memberList1 = null;
            // Each initiative member becomes a Member with MasterGUID and GroupID. An empty list
            // gives MemberList1 with an empty value. For example, one member with group 5 gives a
            // single Member whose GroupID is "5".
            if (alink.GetInitiativeMemberList().Count > 0)
            {
                memberList1 = new CmdParamProterty("MemberList1");
                foreach (IMember temp in alink.GetInitiativeMemberList())
                {
                    CmdParamProterty member = new CmdParamProterty("Member");
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", temp.MasterGuid);
                    CmdParamProterty groupID = new CmdParamProterty("GroupID", temp.GroupID.ToString());
                    member.AppendChild(masterGUID);
                    member.AppendChild(groupID);
                    memberList1.AppendChild(member);
                }
            }
            else
                memberList1 = new CmdParamProterty("MemberList1", "");
            audioLink.AppendChild(memberList1);

            //临时连接被动member
            CmdParamProterty memberList2 = null;
            // MemberList2 is filled from the passive members the same way, one Member per entry,
            // or with an empty value when there are none.
            if (alink.GetpassiveMemberList().Count > 0)
            {
                memberList2 = new CmdParamProterty("MemberList2");
                foreach (IMember temp in alink.GetpassiveMemberList())
                {
                    CmdParamProterty member = new CmdParamProterty("Member");
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", temp.MasterGuid.ToString());
                    CmdParamProterty groupID = new CmdParamProterty("GroupID", temp.GroupID.ToString());
                    member.AppendChild(masterGUID);
                    member.AppendChild(groupID);
                    memberList2.AppendChild(member);
                }
            }
            else
                memberList2 = new CmdParamProterty("MemberList2", "");
            audioLink.AppendChild(memberList2);
            // Active is passed as returned by GetActive, and EnableFlag goes through ToString.
            // Neither is mapped to 1 or 0 here, unlike Active in
            // GetNetBuffer_AudioLinkActiveStatus.
            CmdParamProterty active = new CmdParamProterty("Active", alink.GetActive());
            audioLink.AppendChild(active);
            CmdParamProterty enableFlag = new CmdParamProterty("EnableFlag", alink.EnableFlag.ToString());
            audioLink.AppendChild(enableFlag);
            sendCmd.AddProperty(audioLink);
            return sendCmd;
        }
        #endregion AddAudioLink

        #region UpdateAudioLink
        /// <summary>
        /// Builds the same AudioLink tree as the add builder, from the same getters and in the same
        /// order. Only cmdName and the header values differ.
        /// </summary>
        public static IParam GetNetBuffer_UpdateAudioLink(String cmdName, IBusinessData pData)
        {
            AudioLinkBusinessData alink = pData as AudioLinkBusinessData;
            if (alink == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(alink.GetCommandGUID());
            sendCmd.SetCommandName(alink.GetCommandName());
            CmdParamProterty audioLink = new CmdParamProterty("AudioLink");
            CmdParamProterty audioLinkGUID = new CmdParamProterty("AudioLinkGUID", alink.AudioLinkGuid);
            audioLink.AppendChild(audioLinkGUID);
            CmdParamProterty name = new CmdParamProterty("Name", alink.LinkName);
            audioLink.AppendChild(name);
            CmdParamProterty mode = new CmdParamProterty("Mode", alink.GetMode());
            audioLink.AppendChild(mode);

            //临时连接主动member
            CmdParamProterty memberList1 = null;
            // Initiative members fill MemberList1 exactly as in the add builder.
            if (alink.GetInitiativeMemberList().Count > 0)
            {
                memberList1 = new CmdParamProterty("MemberList1");
                foreach (IMember temp in alink.GetInitiativeMemberList())
                {
                    CmdParamProterty member = new CmdParamProterty("Member");
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", temp.MasterGuid);
                    CmdParamProterty groupID = new CmdParamProterty("GroupID", temp.GroupID.ToString());
                    member.AppendChild(masterGUID);
                    member.AppendChild(groupID);
                    memberList1.AppendChild(member);
                }
            }
            else
                memberList1 = new CmdParamProterty("MemberList1", "");
            audioLink.AppendChild(memberList1);

            //临时连接被动member
            CmdParamProterty memberList2 = null;
            // Passive members fill MemberList2 exactly as in the add builder.
            if (alink.GetpassiveMemberList().Count > 0)
            {
                memberList2 = new CmdParamProterty("MemberList2");
                foreach (IMember temp in alink.GetpassiveMemberList())
                {
                    CmdParamProterty member = new CmdParamProterty("Member");
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", temp.MasterGuid.ToString());
                    CmdParamProterty groupID = new CmdParamProterty("GroupID", temp.GroupID.ToString());
                    member.AppendChild(masterGUID);
                    member.AppendChild(groupID);
                    memberList2.AppendChild(member);
                }
            }
            else
                memberList2 = new CmdParamProterty("MemberList2", "");
            audioLink.AppendChild(memberList2);
            CmdParamProterty active = new CmdParamProterty("Active", alink.GetActive());
            audioLink.AppendChild(active);
            CmdParamProterty enableFlag = new CmdParamProterty("EnableFlag", alink.EnableFlag.ToString());
            audioLink.AppendChild(enableFlag);
            sendCmd.AddProperty(audioLink);
            return sendCmd;
        }
        #endregion UpdateAudioLink

        #region DeleteAudioLink
        /// <summary>
        /// Only the link GUID is sent, as a single flat property.
        /// </summary>
        public static IParam GetNetBuffer_DeleteAudioLink(String cmdName, IBusinessData pData)
        {
            AudioLinkBusinessData alink = pData as AudioLinkBusinessData;
            if (alink == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(alink.GetCommandGUID());
            sendCmd.SetCommandName(alink.GetCommandName());
            sendCmd.AddProperty("AudioLinkGUID", alink.AudioLinkGuid);
            return sendCmd;
        }
        #endregion DeleteAudioLink

        #region AudioLinkActiveStatus
        /// <summary>
        /// Sets a link's activity by GUID. Unlike the other audio link builders, it reads
        /// AudioLinkActiveStatusData, and the Active bool becomes 1 when true and 0 otherwise.
        /// </summary>
        public static IParam GetNetBuffer_AudioLinkActiveStatus(String cmdName, IBusinessData pData)
        {
            AudioLinkActiveStatusData alink = pData as AudioLinkActiveStatusData;
            if (alink == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(alink.GetCommandGUID());
            sendCmd.SetCommandName(alink.GetCommandName());
            sendCmd.AddProperty("AudioLinkGUID", alink.AudioLinkGUID);
            string status = alink.Active == true ? "1":"0";
            sendCmd.AddProperty("Active", status);
            return sendCmd;
        }

        #endregion AudioLinkActiveStatus
        #region TimeMessageQuery
        /// <summary>
        /// Header-only request: a RequestBusinessData supplies the GUID and name, and no properties
        /// are added.
        /// </summary>
        public static IParam GetNetBuffer_TimeMessageQuery(String cmdName, IBusinessData pData)
        {
            RequestBusinessData requestInfo = pData as RequestBusinessData;
            if (requestInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(requestInfo.GetCommandGUID());
            sendCmd.SetCommandName(requestInfo.GetCommandName());
            return sendCmd;
        }
        #endregion
        #region AddTimeMessage
        /// <summary>
        /// Builds a TimeMessage element holding GUID, text, send mode, time format, send time and
        /// the radio list, all passed without conversion. RadioIDList receives RadioGuidList as one
        /// value rather than one child per radio, so whatever list encoding that property holds is
        /// sent unchanged.
        /// </summary>
        public static IParam GetNetBuffer_AddTimeMessage(String cmdName, IBusinessData pData)
        {
            TimeMessageBusinessData TimeMessageInfo = pData as TimeMessageBusinessData;
            if (TimeMessageInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(TimeMessageInfo.GetCommandGUID());
            sendCmd.SetCommandName(TimeMessageInfo.GetCommandName());

            CmdParamProterty TimeMessage = new CmdParamProterty("TimeMessage");
            CmdParamProterty TimeMessageGUID = new CmdParamProterty("TimeMessageGUID",TimeMessageInfo.TimeMessageGuid);
            TimeMessage.AppendChild(TimeMessageGUID);
            CmdParamProterty MsgText = new CmdParamProterty("MsgText",TimeMessageInfo.MessageContent);
            TimeMessage.AppendChild(MsgText);
            CmdParamProterty SendMode = new CmdParamProterty("SendMode", TimeMessageInfo.SendMode);
            TimeMessage.AppendChild(SendMode);
            CmdParamProterty SendTimeFormat = new CmdParamProterty("SendTimeFormat",TimeMessageInfo.SendTimeFormat);
            TimeMessage.AppendChild(SendTimeFormat);
            CmdParamProterty SendTime = new CmdParamProterty("SendTime",TimeMessageInfo.SendTime);
            TimeMessage.AppendChild(SendTime);
            CmdParamProterty RadioIDList = new CmdParamProterty("RadioIDList", TimeMessageInfo.RadioGuidList);
            TimeMessage.AppendChild(RadioIDList);
            sendCmd.AddProperty(TimeMessage);

            return sendCmd;
        }
        #endregion
        #region UpdateTimeMessage
        /// <summary>
        /// Builds the same TimeMessage tree as the add builder; only cmdName and the header values
        /// differ.
        /// </summary>
        public static IParam GetNetBuffer_UpdateTimeMessage(String cmdName, IBusinessData pData)
        {
            TimeMessageBusinessData TimeMessageInfo = pData as TimeMessageBusinessData;
            if (TimeMessageInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(TimeMessageInfo.GetCommandGUID());
            sendCmd.SetCommandName(TimeMessageInfo.GetCommandName());

            CmdParamProterty TimeMessage = new CmdParamProterty("TimeMessage");
            CmdParamProterty TimeMessageGUID = new CmdParamProterty("TimeMessageGUID", TimeMessageInfo.TimeMessageGuid);
            TimeMessage.AppendChild(TimeMessageGUID);
            CmdParamProterty MsgText = new CmdParamProterty("MsgText", TimeMessageInfo.MessageContent);
            TimeMessage.AppendChild(MsgText);
            CmdParamProterty SendMode = new CmdParamProterty("SendMode", TimeMessageInfo.SendMode);
            TimeMessage.AppendChild(SendMode);
            CmdParamProterty SendTimeFormat = new CmdParamProterty("SendTimeFormat", TimeMessageInfo.SendTimeFormat);
            TimeMessage.AppendChild(SendTimeFormat);
            CmdParamProterty SendTime = new CmdParamProterty("SendTime", TimeMessageInfo.SendTime);
            TimeMessage.AppendChild(SendTime);
            CmdParamProterty RadioIDList = new CmdParamProterty("RadioIDList", TimeMessageInfo.RadioGuidList);
            TimeMessage.AppendChild(RadioIDList);
            sendCmd.AddProperty(TimeMessage);
            return sendCmd;
        }
        #endregion
        #region DeleteTimeMessage
        /// <summary>
        /// Identifies the time message by its GUID alone, as a flat property.
        /// </summary>
        public static IParam GetNetBuffer_DeleteTimeMessage(String cmdName, IBusinessData pData)
        {
            TimeMessageBusinessData TimeMessageInfo = pData as TimeMessageBusinessData;
            if (TimeMessageInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(TimeMessageInfo.GetCommandGUID());
            sendCmd.SetCommandName(TimeMessageInfo.GetCommandName());
            sendCmd.AddProperty("TimeMessageGUID", TimeMessageInfo.TimeMessageGuid);

            return sendCmd;
        }
        #endregion
        #region TelemetryListQuery
        /// <summary>
        /// Header-only request with no properties, shaped like the other list queries in this
        /// class.
        /// </summary>
        public static IParam GetNetBuffer_TelemetryListQuery(String cmdName, IBusinessData pData)
        {
            RequestBusinessData requestInfo = pData as RequestBusinessData;
            if (requestInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(requestInfo.GetCommandGUID());
            sendCmd.SetCommandName(requestInfo.GetCommandName());
            return sendCmd;
        }
        #endregion

        #region AddTelemetry
        /// <summary>
        /// Takes the command GUID from the CommandGuid property rather than GetCommandGUID, as all
        /// three telemetry builders do. The Telemetry element carries the GUID and description as
        /// given, and Direction and Action through ToString.
        /// </summary>
        public static IParam GetNetBuffer_AddTelemetry(String cmdName, IBusinessData pData)
        {
            TelemetryDataBusinessData telemetryBusinessData = pData as TelemetryDataBusinessData;
            if (telemetryBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(telemetryBusinessData.CommandGuid);
            sendCmd.SetCommandName(telemetryBusinessData.GetCommandName());
            CmdParamProterty Telemetry = new CmdParamProterty("Telemetry");
            CmdParamProterty TelemetryGUID = new CmdParamProterty("TelemetryGUID",telemetryBusinessData.TelemetryGuid);
            Telemetry.AppendChild(TelemetryGUID);
            CmdParamProterty Description = new CmdParamProterty("Description",telemetryBusinessData.Description);
            Telemetry.AppendChild(Description);
            CmdParamProterty Direction = new CmdParamProterty("Direction",telemetryBusinessData.Direction.ToString());
            Telemetry.AppendChild(Direction);
            CmdParamProterty Action = new CmdParamProterty("Action",telemetryBusinessData.Action.ToString());
            Telemetry.AppendChild(Action);

            sendCmd.AddProperty(Telemetry);

            return sendCmd;
        }
        #endregion
        #region UpdateTelemetry
        /// <summary>
        /// Builds the same Telemetry tree as the add builder, also taking the header GUID from
        /// CommandGuid.
        /// </summary>
        public static IParam GetNetBuffer_UpdateTelemetry(String cmdName, IBusinessData pData)
        {
            TelemetryDataBusinessData telemetryBusinessData = pData as TelemetryDataBusinessData;
            if (telemetryBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(telemetryBusinessData.CommandGuid);
            sendCmd.SetCommandName(telemetryBusinessData.GetCommandName());
            CmdParamProterty Telemetry = new CmdParamProterty("Telemetry");
            CmdParamProterty TelemetryGUID = new CmdParamProterty("TelemetryGUID",telemetryBusinessData.TelemetryGuid);
            Telemetry.AppendChild(TelemetryGUID);
            CmdParamProterty Description = new CmdParamProterty("Description",telemetryBusinessData.Description);
            Telemetry.AppendChild(Description);
            CmdParamProterty Direction = new CmdParamProterty("Direction",telemetryBusinessData.Direction.ToString());
            Telemetry.AppendChild(Direction);
            CmdParamProterty Action = new CmdParamProterty("Action",telemetryBusinessData.Action.ToString());
            Telemetry.AppendChild(Action);

            sendCmd.AddProperty(Telemetry);

            return sendCmd;
        }
        #endregion
        #region DeleteTelemetry
        /// <summary>
        /// Sends only TelemetryGUID. The header GUID again comes from CommandGuid.
        /// </summary>
        public static IParam GetNetBuffer_DeleteTelemetry(String cmdName, IBusinessData pData)
        {
            TelemetryDataBusinessData telemetryBusinessData = pData as TelemetryDataBusinessData;
            if (telemetryBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(telemetryBusinessData.CommandGuid);
            sendCmd.SetCommandName(telemetryBusinessData.GetCommandName());
            sendCmd.AddProperty("TelemetryGUID", telemetryBusinessData.TelemetryGuid);
            return sendCmd;
        }
        #endregion

        
        #region EncryptListRequest
        /// <summary>
        /// Header-only request for the key list; no properties are added.
        /// </summary>
        public static IParam GetNetBuffer_EncryptListRequest(String cmdName, IBusinessData pData)
        {
            RequestBusinessData requestInfo = pData as RequestBusinessData;
            if (requestInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(requestInfo.GetCommandGUID());
            sendCmd.SetCommandName(requestInfo.GetCommandName());
            return sendCmd;
        }
        #endregion
        #region 对象数据加密管理
        /// <summary>
        /// Builds a Key element from encryptInfo.Encrypt holding GUID, ID, alias, length and key
        /// value. Encrypt is dereferenced without a check, so it must be set. KeyValue is copied as
        /// given, and nothing here compares its size with Length.
        /// </summary>
        public static IParam GetNetBuffer_AddEncrypt(String cmdName, IBusinessData pData)
        {
            EncryptInfoBusinessData encryptInfo = pData as EncryptInfoBusinessData;
            if (encryptInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(encryptInfo.GetCommandGUID());
            sendCmd.SetCommandName(encryptInfo.GetCommandName());
            CmdParamProterty Key = new CmdParamProterty("Key");
            CmdParamProterty GUID = new CmdParamProterty("GUID", encryptInfo.Encrypt.Guid);
            Key.AppendChild(GUID);
            CmdParamProterty ID = new CmdParamProterty("ID", encryptInfo.Encrypt.ID.ToString());
            Key.AppendChild(ID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", encryptInfo.Encrypt.Alias);
            Key.AppendChild(Alias);
            CmdParamProterty Length = new CmdParamProterty("Length", encryptInfo.Encrypt.Length.ToString());
            Key.AppendChild(Length);
            CmdParamProterty KeyValue = new CmdParamProterty("KeyValue", encryptInfo.Encrypt.KeyValue);
            Key.AppendChild(KeyValue);
            sendCmd.AddProperty(Key);
            return sendCmd;
        }
        #endregion
        #region 对象数据加密管理
        /// <summary>
        /// Builds the same Key tree as the add builder from the same Encrypt fields. Only cmdName
        /// and the header values differ.
        /// </summary>
        public static IParam GetNetBuffer_UpdateEncrypt(String cmdName, IBusinessData pData)
        {
            EncryptInfoBusinessData encryptInfo = pData as EncryptInfoBusinessData;
            if (encryptInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(encryptInfo.GetCommandGUID());
            sendCmd.SetCommandName(encryptInfo.GetCommandName());
            CmdParamProterty Key = new CmdParamProterty("Key");
            CmdParamProterty GUID = new CmdParamProterty("GUID", encryptInfo.Encrypt.Guid);
            Key.AppendChild(GUID);
            CmdParamProterty ID = new CmdParamProterty("ID", encryptInfo.Encrypt.ID.ToString());
            Key.AppendChild(ID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", encryptInfo.Encrypt.Alias);
            Key.AppendChild(Alias);
            CmdParamProterty Length = new CmdParamProterty("Length", encryptInfo.Encrypt.Length.ToString());
            Key.AppendChild(Length);
            CmdParamProterty KeyValue = new CmdParamProterty("KeyValue", encryptInfo.Encrypt.KeyValue);
            Key.AppendChild(KeyValue);
            sendCmd.AddProperty(Key);
            return sendCmd;
        }
        #endregion
        #region 对象数据加密管理
        /// <summary>
        /// Sends only the key's GUID, as a top-level property object rather than a name/value pair.
        /// </summary>
        public static IParam GetNetBuffer_DeleteEncypt(String cmdName, IBusinessData pData)
        {
            EncryptInfoBusinessData encryptInfo = pData as EncryptInfoBusinessData;
            if (encryptInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(encryptInfo.GetCommandGUID());
            sendCmd.SetCommandName(encryptInfo.GetCommandName());
            CmdParamProterty GUID = new CmdParamProterty("GUID", encryptInfo.Encrypt.Guid);
            sendCmd.AddProperty(GUID);
            return sendCmd;
        }
        #endregion
        #region UpdateAccount
        /// <summary>
        /// Produces exactly the Account tree of GetNetBuffer_AddAccount, from the same getters and
        /// in the same order.
        /// </summary>
        public static IParam GetNetBuffer_UpdateAccount(String cmdName, IBusinessData pData)
        {
            AccountBusinessData pAccountBusinessData = pData as AccountBusinessData;
            if (pAccountBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pAccountBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pAccountBusinessData.GetCommandName());
            CmdParamProterty account = new CmdParamProterty("Account");
            CmdParamProterty accountGUID = new CmdParamProterty("AccountGUID", pAccountBusinessData.GetUserGUID());
            account.AppendChild(accountGUID);
            CmdParamProterty name = new CmdParamProterty("UserName", pAccountBusinessData.GetUserName());
            account.AppendChild(name);
            CmdParamProterty password = new CmdParamProterty("Password", pAccountBusinessData.GetPwd());
            account.AppendChild(password);
            CmdParamProterty displayName = new CmdParamProterty("DisplayName", pAccountBusinessData.GetDisplayName());
            account.AppendChild(displayName);
            CmdParamProterty radioID = new CmdParamProterty("RadioID", pAccountBusinessData.GetCallID());
            account.AppendChild(radioID);
            CmdParamProterty role = new CmdParamProterty("Role", pAccountBusinessData.GetRole().ToString());
            account.AppendChild(role);
            // Permission words become PermissionWord children, or an empty-valued PermissionWords
            // when there are none, as in the add builder.
            CmdParamProterty permissionWordList = null;
            if (pAccountBusinessData.GetPermissionWordList().Count > 0)
            {
                permissionWordList = new CmdParamProterty("PermissionWords");
                foreach (IPermissionWord p in pAccountBusinessData.GetPermissionWordList())
                {
                    CmdParamProterty permissionWord = new CmdParamProterty("PermissionWord");
                    CmdParamProterty permissionIndex = new CmdParamProterty("PermissionIndex", p.GetPermissionIndex().ToString());
                    CmdParamProterty permissionName = new CmdParamProterty("PermissionName", p.GetPermissionName().ToString());
                    CmdParamProterty permissionValue = new CmdParamProterty("PermissionValue", p.GetPermissionValue().ToString());
                    permissionWord.AppendChild(permissionIndex);
                    permissionWord.AppendChild(permissionName);
                    permissionWord.AppendChild(permissionValue);
                    permissionWordList.AppendChild(permissionWord);
                }
            }
            else
                permissionWordList = new CmdParamProterty("PermissionWords", "");
            account.AppendChild(permissionWordList);
            // The master and group GUID lists use one child per string, or an empty-valued element
            // when empty, matching the add builder.
            CmdParamProterty masterGUIDlist = null;
            if (pAccountBusinessData.GetMasterGUIDList().Count > 0)
            {
                masterGUIDlist = new CmdParamProterty("MasterGUIDList");
                foreach (String masterGuid in pAccountBusinessData.GetMasterGUIDList())
                {
                    CmdParamProterty masterGUID = new CmdParamProterty("MasterGUID", masterGuid);
                    masterGUIDlist.AppendChild(masterGUID);
                }
            }
            else
                masterGUIDlist = new CmdParamProterty("MasterGUIDList", "");
            account.AppendChild(masterGUIDlist);

            CmdParamProterty groupGUIDlist = null;
            if (pAccountBusinessData.GetGroupGUIDList().Count > 0)
            {
                groupGUIDlist = new CmdParamProterty("GroupGUIDList");
                foreach (String masterGroup in pAccountBusinessData.GetGroupGUIDList())
                {
                    CmdParamProterty groupGUID = new CmdParamProterty("GroupGUID", masterGroup);
                    groupGUIDlist.AppendChild(groupGUID);
                }
            }
            else
                groupGUIDlist = new CmdParamProterty("GroupGUIDList", "");
            account.AppendChild(groupGUIDlist);
            CmdParamProterty pictureGUID = new CmdParamProterty("PictureGUID", pAccountBusinessData.GetPictureGUID());
            account.AppendChild(pictureGUID);
            // Description goes through ToString here too, so a null from GetDescription would
            // throw.
            CmdParamProterty description = new CmdParamProterty("Description", pAccountBusinessData.GetDescription().ToString());
            account.AppendChild(description);
            
            sendCmd.AddProperty(account);
            return sendCmd;

        }
        #endregion UpdateAccount
        #region DeleteAccount
        /// <summary>
        /// Identifies the account by both GUID and user name, as two flat properties.
        /// </summary>
        public static IParam GetNetBuffer_DeleteAccount(String cmdName, IBusinessData pData)
        {
            AccountBusinessData pAccountBusinessData = pData as AccountBusinessData;
            if (pAccountBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pAccountBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pAccountBusinessData.GetCommandName());
            sendCmd.AddProperty("AccountGUID", pAccountBusinessData.GetUserGUID());
            sendCmd.AddProperty("UserName", pAccountBusinessData.GetUserName());
            return sendCmd;
        }
        #endregion DeleteAccount

        #region AddGroup
        /// <summary>
        /// Sends four flat properties. GroupGUID comes from the equipment GUID, GroupID from the
        /// radio ID as text, Alias from the equipment name, and then Description. GroupID is
        /// whatever GetRadioID holds for this group.
        /// </summary>
        public static IParam GetNetBuffer_AddGroup(String cmdName, IBusinessData pData)
        {
            GroupBusinessData pGroupBusinessData = pData as GroupBusinessData;
            if (pGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("GroupGUID", pGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("GroupID", pGroupBusinessData.GetRadioID().ToString());
            sendCmd.AddProperty("Alias", pGroupBusinessData.GetEquipmentName());
            sendCmd.AddProperty("Description", pGroupBusinessData.GetDescription());
            return sendCmd;
        }
        #endregion AddGroup
        #region UpdateGroup
        /// <summary>
        /// Sends the same four flat properties as the add builder, from the same getters.
        /// </summary>
        public static IParam GetNetBuffer_UpdateGroup(String cmdName, IBusinessData pData)
        {
            GroupBusinessData pGroupBusinessData = pData as GroupBusinessData;
            if (pGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("GroupGUID", pGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("GroupID", pGroupBusinessData.GetRadioID().ToString());
            sendCmd.AddProperty("Alias", pGroupBusinessData.GetEquipmentName());
            sendCmd.AddProperty("Description", pGroupBusinessData.GetDescription());
            return sendCmd;
        }
        #endregion UpdateGroup
        #region DeleteGroup
        /// <summary>
        /// Identifies the group by both GUID and numeric ID.
        /// </summary>
        public static IParam GetNetBuffer_DeleteGroup(String cmdName, IBusinessData pData)
        {
            GroupBusinessData pGroupBusinessData = pData as GroupBusinessData;
            if (pGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("GroupGUID", pGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("GroupID", pGroupBusinessData.GetRadioID().ToString());
            return sendCmd;
        }
        #endregion DeleteGroup

        #region AddMuteGroup
        /// <summary>
        /// Sends flat properties in the order MuteGroupGUID, Groups, EnableFlag, Alias,
        /// Description. Groups is the text of GetGroups().
        /// </summary>
        public static IParam GetNetBuffer_AddMuteGroup(String cmdName, IBusinessData pData)
        {
            MuteGroupBusinessData pMuteGroupBusinessData = pData as MuteGroupBusinessData;
            if (pMuteGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pMuteGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pMuteGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("MuteGroupGUID", pMuteGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("Groups", pMuteGroupBusinessData.GetGroups().ToString());
            bool ef = pMuteGroupBusinessData.GetEnableFlag();
            // eflag starts as 0 and both branches assign it, so the result is 1 for true and 0 for
            // false.
            string eflag = "0";
            if (ef)
            {
                eflag = "1";
            }
            else
            {
                eflag = "0";
            }
            sendCmd.AddProperty("EnableFlag", eflag);
            sendCmd.AddProperty("Alias", pMuteGroupBusinessData.GetEquipmentName());
            sendCmd.AddProperty("Description", pMuteGroupBusinessData.GetDescription());
            return sendCmd;
        }
        #endregion AddMuteGroup
        #region UpdateMuteGroup
        /// <summary>
        /// Sends the same five properties as the add builder, with the same 1/0 mapping of the
        /// enable flag.
        /// </summary>
        public static IParam GetNetBuffer_UpdateMuteGroup(String cmdName, IBusinessData pData)
        {
            MuteGroupBusinessData pMuteGroupBusinessData = pData as MuteGroupBusinessData;
            if (pMuteGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pMuteGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pMuteGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("MuteGroupGUID", pMuteGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("Groups", pMuteGroupBusinessData.GetGroups().ToString());
            bool ef = pMuteGroupBusinessData.GetEnableFlag();
            string eflag = "0";
            if (ef)
            {
                eflag = "1";
            }
            else
            {
                eflag = "0";
            }
            sendCmd.AddProperty("EnableFlag", eflag);
            sendCmd.AddProperty("Alias", pMuteGroupBusinessData.GetEquipmentName());
            sendCmd.AddProperty("Description", pMuteGroupBusinessData.GetDescription());
            return sendCmd;
        }
        #endregion UpdateMuteGroup
        #region DeleteMuteGroup
        /// <summary>
        /// Sends the full mute group description, the same five properties as add and update, not
        /// only the GUID.
        /// </summary>
        public static IParam GetNetBuffer_DeleteMuteGroup(String cmdName, IBusinessData pData)
        {
            MuteGroupBusinessData pMuteGroupBusinessData = pData as MuteGroupBusinessData;
            if (pMuteGroupBusinessData == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(pMuteGroupBusinessData.GetCommandGUID());
            sendCmd.SetCommandName(pMuteGroupBusinessData.GetCommandName());
            sendCmd.AddProperty("MuteGroupGUID", pMuteGroupBusinessData.GetEquipmentGUID());
            sendCmd.AddProperty("Groups", pMuteGroupBusinessData.GetGroups().ToString());
            bool ef = pMuteGroupBusinessData.GetEnableFlag();
            string eflag = "0";
            if (ef)
            {
                eflag = "1";
            }
            else
            {
                eflag = "0";
            }
            sendCmd.AddProperty("EnableFlag", eflag);
            sendCmd.AddProperty("Alias", pMuteGroupBusinessData.GetEquipmentName());
            sendCmd.AddProperty("Description", pMuteGroupBusinessData.GetDescription());
            return sendCmd;
        }
        #endregion DeleteMuteGroup
        #region AddLogicGroup
        /// <summary>
        /// Builds a LogicGroup element holding GUID, ParentGUID, alias and description. ParentGUID
        /// is the text of GetParentLogicGroupGUID().
        /// </summary>
        public static IParam GetNetBuffer_AddLogicGroup(String cmdName, IBusinessData pData)
        {
            LogicGroupBusinessData LogicGroupInfo = pData as LogicGroupBusinessData;
            if (LogicGroupInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(LogicGroupInfo.GetCommandGUID());
            sendCmd.SetCommandName(LogicGroupInfo.GetCommandName());
            CmdParamProterty LogicGroup = new CmdParamProterty("LogicGroup");

            CmdParamProterty LogicGroupGUID = new CmdParamProterty("LogicGroupGUID", LogicGroupInfo.GetEquipmentGUID());
            LogicGroup.AppendChild(LogicGroupGUID);
            CmdParamProterty ParentGUID = new CmdParamProterty("ParentGUID", LogicGroupInfo.GetParentLogicGroupGUID().ToString());
            LogicGroup.AppendChild(ParentGUID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", LogicGroupInfo.GetEquipmentName());
            LogicGroup.AppendChild(Alias);
            CmdParamProterty Description = new CmdParamProterty("Description", LogicGroupInfo.GetDescription());
            LogicGroup.AppendChild(Description);
            sendCmd.AddProperty(LogicGroup);

            return sendCmd;
        }
        #endregion AddLogicGroup
        #region UpdateLogicGroup
        /// <summary>
        /// Builds the same LogicGroup tree as the add builder; only cmdName and the header values
        /// differ.
        /// </summary>
        public static IParam GetNetBuffer_UpdateLogicGroup(String cmdName, IBusinessData pData)
        {
            LogicGroupBusinessData LogicGroupInfo = pData as LogicGroupBusinessData;
            if (LogicGroupInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(LogicGroupInfo.GetCommandGUID());
            sendCmd.SetCommandName(LogicGroupInfo.GetCommandName());
            CmdParamProterty LogicGroup = new CmdParamProterty("LogicGroup");
            
            CmdParamProterty LogicGroupGUID = new CmdParamProterty("LogicGroupGUID", LogicGroupInfo.GetEquipmentGUID());
            LogicGroup.AppendChild(LogicGroupGUID);
            CmdParamProterty ParentGUID = new CmdParamProterty("ParentGUID", LogicGroupInfo.GetParentLogicGroupGUID().ToString());
            LogicGroup.AppendChild(ParentGUID);
            CmdParamProterty Alias = new CmdParamProterty("Alias", LogicGroupInfo.GetEquipmentName());
            LogicGroup.AppendChild(Alias);
            CmdParamProterty Description = new CmdParamProterty("Description", LogicGroupInfo.GetDescription());
            LogicGroup.AppendChild(Description);
            sendCmd.AddProperty(LogicGroup);

            return sendCmd;
        }
        #endregion UpdateLogicGroup
        #region DeleteLogicGroup
        /// <summary>
        /// Identifies the logic group by its GUID alone.
        /// </summary>
        public static IParam GetNetBuffer_DeleteLogicGroup(String cmdName, IBusinessData pData)
        {
            LogicGroupBusinessData LogicGroupInfo = pData as LogicGroupBusinessData;
            if (LogicGroupInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(LogicGroupInfo.GetCommandGUID());
            sendCmd.SetCommandName(LogicGroupInfo.GetCommandName());
            sendCmd.AddProperty("LogicGroupGUID", LogicGroupInfo.GetEquipmentGUID());

            return sendCmd;
        }
        #endregion DeleteLogicGroup

        /// <summary>
        /// Builds two top-level properties from one MailServerBusinessData, SMTP then POP3. SMTP
        /// holds three message flags, the mail account list, server address, SSL flag, port and a
        /// ConnectUsing block. POP3 holds the forward flag, server address, SSL flag, port, check
        /// interval and its own ConnectUsing block. Every value is passed as given, with no 1/0
        /// mapping.
        /// </summary>
        public static IParam GetNetBuffer_updateMailServer(String cmdName, IBusinessData pData)
        {
            #region update mail server

            MailServerBusinessData mailServerInfo = pData as MailServerBusinessData;
            if (mailServerInfo == null)
                return null;
            CommandParam sendCmd = new CommandParam(cmdName);
            sendCmd.SetCommandGUID(mailServerInfo.GetCommandGUID());
            sendCmd.SetCommandName(mailServerInfo.GetCommandName());
            CmdParamProterty smtp = new CmdParamProterty("SMTP");
            CmdParamProterty sendAlarmMessage = new CmdParamProterty("SendAlarmMessage", mailServerInfo.SendAlarmMessage);
            smtp.AppendChild(sendAlarmMessage);
            CmdParamProterty sendInputMessage = new CmdParamProterty("SendInputMessage", mailServerInfo.SendInputMessage);
            smtp.AppendChild(sendInputMessage);
            CmdParamProterty sendOutputMessage = new CmdParamProterty("SendOutputMessage", mailServerInfo.SendOutputMessage);
            smtp.AppendChild(sendOutputMessage);
            CmdParamProterty mailAccountList = null;
            // Each mail account becomes a MailAccount with Sender and Receiver. With none,
            // MailAccountList is sent with an empty value.
            if (mailServerInfo.GetMailAccountList().Count > 0)
            {
                mailAccountList = new CmdParamProterty("MailAccountList");
                foreach (IMailAccount acct in mailServerInfo.GetMailAccountList())
                {
                    CmdParamProterty mailAccount = new CmdParamProterty("MailAccount");
                    CmdParamProterty sender = new CmdParamProterty("Sender", acct.Sender);
                    CmdParamProterty receiver = new CmdParamProterty("Receiver", acct.Receiver);
                    mailAccount.AppendChild(sender);
                    mailAccount.AppendChild(receiver);
                    mailAccountList.AppendChild(mailAccount);
                }
            }
            else
                mailAccountList = new CmdParamProterty("MailAccountList", "");
            smtp.AppendChild(mailAccountList);

            // The SMTP address, SSL flag and port are copied as given. No address or port
            // validation is done here.
            CmdParamProterty sMTPServerIP = new CmdParamProterty("SMTPServerIP", mailServerInfo.SMTPServerIP);
            smtp.AppendChild(sMTPServerIP);
            CmdParamProterty RequireSSL = new CmdParamProterty("RequireSSL", mailServerInfo.RequireSSL);
            smtp.AppendChild(RequireSSL);
            CmdParamProterty SMTPServerPort = new CmdParamProterty("SMTPServerPort", mailServerInfo.SMTPServerPort);
            smtp.AppendChild(SMTPServerPort);
            // ConnectUsing nests the login type and an SMTPUser element holding UserName and
            // Password. The POP3 block below repeats this shape with POP3LoginType and POP3User.
            CmdParamProterty ConnectUsing = new CmdParamProterty("ConnectUsing");
            CmdParamProterty SMTPLoginType = new CmdParamProterty("SMTPLoginType", mailServerInfo.SMTPLoginType);
            ConnectUsing.AppendChild(SMTPLoginType);
            CmdParamProterty SMTPUser = new CmdParamProterty("SMTPUser");
            CmdParamProterty UserName = new CmdParamProterty("UserName", mailServerInfo.SMTUserName);
            CmdParamProterty Password = new CmdParamProterty("Password", mailServerInfo.SMTPassword);
            SMTPUser.AppendChild(UserName);
            SMTPUser.AppendChild(Password);
            ConnectUsing.AppendChild(SMTPUser);
            smtp.AppendChild(ConnectUsing);

            // SMTP is added before the POP3 tree is built, so it is the first top-level property.
            sendCmd.AddProperty(smtp);

            #endregion update mail server

            #region update pop3 server

            CmdParamProterty pop3 = new CmdParamProterty("POP3");
            CmdParamProterty forwardEmailToRadio = new CmdParamProterty("ForwardEmailToRadio", mailServerInfo.ForwardEmailToRadio);
            pop3.AppendChild(forwardEmailToRadio);
            CmdParamProterty POP3ServerIP = new CmdParamProterty("POP3ServerIP", mailServerInfo.POP3ServerIP);
            pop3.AppendChild(POP3ServerIP);
            // Both protocol blocks use the child name RequireSSL. The value here comes from
            // POP3RequireSSL, not the SMTP setting.
            CmdParamProterty POP3RequireSSL = new CmdParamProterty("RequireSSL", mailServerInfo.POP3RequireSSL);
            pop3.AppendChild(POP3RequireSSL);
            CmdParamProterty POP3ServerPort = new CmdParamProterty("POP3ServerPort", mailServerInfo.POP3ServerPort);
            pop3.AppendChild(POP3ServerPort);
            // The check interval is sent under TimeIntervalForCheckNewMessage exactly as given. No
            // unit or range is applied here.
            CmdParamProterty pop3TimeIntervalForCheckNewMessage = new CmdParamProterty("TimeIntervalForCheckNewMessage", mailServerInfo.TimeIntervalForCheckNewMessage);//改动POP3获取周期程序命令变更
            pop3.AppendChild(pop3TimeIntervalForCheckNewMessage);
            CmdParamProterty pop3ConnectUsing = new CmdParamProterty("ConnectUsing");
            CmdParamProterty POP3LoginType = new CmdParamProterty("POP3LoginType", mailServerInfo.POP3LoginType);
            pop3ConnectUsing.AppendChild(POP3LoginType);
            CmdParamProterty POP3User = new CmdParamProterty("POP3User");
            CmdParamProterty POP3UserName = new CmdParamProterty("UserName", mailServerInfo.POP3UserName);
            CmdParamProterty POP3Password = new CmdParamProterty("Password", mailServerInfo.POP3Password);
            POP3User.AppendChild(POP3UserName);
            POP3User.AppendChild(POP3Password);
            pop3ConnectUsing.AppendChild(POP3User);
            pop3.AppendChild(pop3ConnectUsing);
            // POP3 is the second and last top-level property.
            sendCmd.AddProperty(pop3);

            #endregion update pop3 server
            return sendCmd;
        }
    }
}
