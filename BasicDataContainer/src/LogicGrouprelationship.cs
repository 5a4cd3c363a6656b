/*
 * A plain record linking one device GUID to one logic-group GUID, with a device type and a result
 * string. EquipmentList stores these records and matches on the two GUIDs when it links, replays
 * or deletes. All fields start as empty strings, and each setter stores its value as given, null
 * included.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    //逻辑群组是一个功能属性
    public class LogicGrouprelationship : ILogicGrouprelationship
    {
        //所属的逻辑群组
        private string _logicGrouGUID = string.Empty;

        //所属的设备GUID
        private string _deviceGUID = string.Empty;

        //设备类型
        private string _deviceType = string.Empty;

        //加入的结果
        private string _result = string.Empty;

        public LogicGrouprelationship()
        {
        }
        

        //获取逻辑群组ID
        public string GetLogicGroupGUID()
        {
            // EquipmentList uses this value as the key to find the logic group.
            return _logicGrouGUID;
        }

        //设置逻辑群组ID
        public void SetLogicGroupGUID(string logicGrouGUID)
        {
            _logicGrouGUID = logicGrouGUID;
        }

        //获取所属的设备GUID
        public string GetDeviceGUID()
        {
            // DeleteLogicGroupRelationShip calls Equals on this value for every stored record, so
            // it must not be null once the record is stored.
            return _deviceGUID;
        }

        //设置设备GUID
        public void SetDeviceGUID(string deviceGUID)
        {
            _deviceGUID = deviceGUID;
        }

        //获取设备类型
        public string GetDeviceType()
        {
            return _deviceType;
        }

        //设置设备类型
        public void SetDeviceType(string deviceType)
        {
            _deviceType = deviceType;
        }

        //获取当前状态
        public string GetResult()
        {
            return _result;
        }

        //设置当前状态
        public void SetResult(string result)
        {
            _result = result;
        }
    }
   
}
