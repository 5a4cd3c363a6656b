/*
 * Declares a radio as DMR equipment: the talk group and master it belongs to by GUID, the logic
 * groups it joins, GPS, RRS and tracking settings, icon and image GUIDs, and a list of telemetry
 * values keyed by item code. Most members are get/set pairs over plain values.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 设备无线电的接口
    /// 所有实现设备无线电接口都要继承的父接口
    /// </summary>
    public interface IDMRRadio : IDMREquipment, IEquipment
    {
        /// <summary>
        /// Appends by GUID only, while GetLogicGroupList returns ILogicGroup objects keyed by
        /// string.
        /// </summary>
        void AppendLogicGroup(string logicGroupGuid);
        Dictionary<string, ILogicGroup> GetLogicGroupList();
        string GetTalkGroupGUID();
        void SetTalkGroupGUID(string groupGUID);
        string GetLoginMasterGUID();
        void SetLoginMasterGUID(string masterGUID);
        bool GetHasGps();
        void SetHasGps(bool hasGps);
        bool GetEnableGps();
        void SetEnableGps(bool enableGps);
        int GetRRSInterval();
        void SetRRSInterval(int rrsInterval);
        int GetGpsInterval();
        void SetGpsInterval(int gpsInterval);
        string GetIconGUID();
        void SetIconGUID(string iconGuid);
        bool GetHasTms();
        void SetHasTms(bool hasTms);
        string GetGpsDate();
        void SetGpsDate(string gpsDate);
        string GetImageGUID();
        void SetImageGUID(string userImageGUID);
        int GetAndOrFlag();
        void SetAndOrFlag(int andOrFlag);
        int GetDistance();
        void SetDistance(int distance);
        int GetMaxTime();
        void SetMaxTime(int maxTime);
        /// <summary>
        /// 是否正在追踪
        /// </summary>
        bool IsTracking
        {
            get;
            set;
        }
        /// <summary>
        /// 是否忙
        /// </summary>
        bool IsBusy
        {
            // This property has the same name as the inherited IsBusy() method and hides it for
            // callers that use IDMRRadio.
            get;
            set;
        }
        int CheckOnlineOffset
        {
            get;
            set;
        }
        /// <summary>
        /// 判断是否要画设备之间的追踪线
        /// </summary>
        bool IsDrawTrackingLine
        {
            get;
            set;
        }

        /// <summary>
        /// 画追踪线颜色
        /// </summary>
        int TrackingLineColor
        {
            get;
            set;
        }
        /// <summary>
        /// （遥测项代号,遥测值)
        /// </summary>
        SortedList<int, VIOTelemetry> VIOList
        {
            // SortedList keeps entries ordered by the integer item code, so enumeration runs in
            // ascending code order.
            get;
            set;
        }
        /// <summary>
        /// 设备类型：0：数字；1：模拟
        /// </summary>
        int RadioType
        {
            // The summary gives 0 as digital and 1 as analog; no other values are given a meaning
            // here.
            get;
            set;
        }
        /// <summary>
        /// 机主
        /// </summary>
        string LoneworkOwner
        {
            get;
            set;
        }
    }
}
