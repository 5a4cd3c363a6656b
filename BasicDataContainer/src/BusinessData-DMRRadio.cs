/*
 * Wraps terminal data as message payloads. DeviceListBusinessData carries a list of IDMRRadio
 * items, and DeviceBusinessData adds the message bookkeeping fields and a list of VIOTelemetry
 * entries to a DMRRadio. VIOTelemetry is a plain holder with an enable flag, a port number, an
 * alias and a list of GUIDs. In the list payload, appending and fetching take a per-object lock,
 * and the fetch returns the same list instance that later appends grow.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 终端列表的类
    /// </summary>
    public class DeviceListBusinessData : IBasicBusinessData
    {
        /// <summary>
        /// Starts at 0; with _bLastPiece starting true, an unconfigured list reads as a single,
        /// final piece.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// Created once per object and never reassigned; it holds the terminals in the order they
        /// were appended.
        /// </summary>
        private List<IDMRRadio> _pDeviceList = new List<IDMRRadio>();
        /// <summary>
        /// Used only by GetDeviceList and AppendDevice. The bookkeeping fields are read and written
        /// without it.
        /// </summary>
        private object _lock = new object();
        //多层安全校验
        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            // Stored as given; null or empty names are kept unchanged.
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        public List<IDMRRadio> GetDeviceList()
        {
            lock (_lock)
            {
                // The returned list is the field itself, and the lock is held only while reading
                // it. Later appends therefore appear in a list the caller already holds.
                return _pDeviceList;
            }
        }
        public void AppendDevice(IDMRRadio pRadio)
        {
            lock (_lock)
            {
                // No duplicate or null check is done, and the order of appends is preserved.
                _pDeviceList.Add(pRadio);
            }
        }
        #endregion
        #region IBasicBusinessData 成员
        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// Socket类型
        /// </summary>
        public int SocketType
        {
            // Auto-property with a default of 0.
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// VIO遥测结构
    /// </summary>
    public class VIOTelemetry
    {
        /// <summary>
        /// 是否使能VIO
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// 遥控端口号
        /// </summary>
        public int VIO { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// 遥控VIO端口号的对应GUID
        /// </summary>
        public List<string> TelemetryGuidList { get; set; }
    }
    /// <summary>
    /// 终端的业务类
    /// </summary>
    public class DeviceBusinessData : DMRRadio,IBasicBusinessData
    {
        /// <summary>
        /// Bookkeeping fields that sit beside the inherited DMRRadio data and do not change it.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// VIO遥测结构
        /// </summary>
        public IList<VIOTelemetry> VIOTelemetryList
        {
            // Auto-property with no initializer, so it is null until assigned. Reading Count on a
            // fresh object throws NullReferenceException.
            get;
            set;
        }
        /// <summary>
        /// DMRRadio's parameterless constructor runs first. VIOTelemetryList is left null.
        /// </summary>
        public DeviceBusinessData()
        {

        }

        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            // Stored as given, null included.
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            // Any int is stored without a range check.
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            // Not tied to the piece number; the two are set separately.
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            // Overwrites any earlier GUID.
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Backed by _nSocketType, with a default of 0.
        /// </summary>
        public int SocketType
        {
            get
            {
                return _nSocketType;
            }
            set
            {
                _nSocketType = value;
            }
        }

        #endregion






    }
}
