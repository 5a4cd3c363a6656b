using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    /// 业务数据结构
    /// </summary>
    public class BusinessData : IBusinessData
    {
        #region 数据成员
        /** Socket类型 */
        private int _socketType;

        /** 业务数据名称 */
        private string _cmdName = string.Empty;

        /** 业务数据GUID */
        private string _cmdGuid = string.Empty;
        #endregion

        #region IBusinessData 成员

        /// <summary>
        /// The base for all business items: a command name and GUID, both empty until set, plus the
        /// socket type.
        /// </summary>
        public string GetCommandName()
        {
            return _cmdName;
        }

        public void SetCommandName(string cmdName)
        {
            _cmdName = cmdName;
        }

        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// Socket类型 0: CommandSocket， 1：DataSocket
        /// </summary>
        public int SocketType
        {
            get { return _socketType; }
            set { _socketType = value; }
        }

        #endregion
    }

    /// <summary>
    /// 空中配置数据
    /// </summary>
    public class AirConfigBusinessData : BusinessData
    {
        /// <summary>
        /// ConfigList starts as null; callers must assign it before adding items.
        /// </summary>
        public AirConfigBusinessData()
        {
        }

        /// <summary>
        /// 服务端GUID
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }
        /// <summary>
        /// 配置的类型 ，1：模式配置；2：对讲机信道配置，3－对讲机白名单配置，4－电话白名单配置，5－系统配置，参照ConfigTypes
        /// </summary>
        public int ConfigType { get; set; }

        /// <summary>
        /// MASTER上的配置值
        /// </summary>
        public string ConfigValue { get; set; }
        /// <summary>
        /// MASTER上的配置名称
        /// </summary>
        public string ConfigAlias { get; set; }
        /// <summary>
        /// 操作结果
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Holds several configuration entries when one message carries more than the single
        /// ConfigType/ConfigValue pair.
        /// </summary>
        public List<ConfigItem> ConfigList { get; set; }

        public int Source { get; set; }
    }
}

/// <summary>
/// 配置的每一项,每一个配置值，以及该配置值的别名
/// </summary>
public class ConfigItem
{
    /// <summary>
    /// 配置的类型 ，1：模式配置；2：对讲机信道配置，3－对讲机白名单配置，4－电话白名单配置，5－系统配置，参照ConfigTypes
    /// </summary>
    public int ConfigType { get; set; }

    /// <summary>
    /// MASTER上的配置值
    /// </summary>
    public string ConfigValue { get; set; }
    /// <summary>
    /// MASTER上的配置名称
    /// </summary>
    public string ConfigAlias { get; set; }
}

namespace BusinessCenter
{
    /// <summary>
    /// 开启单机值守数据实体
    /// </summary>
    public class StartAloneWorkBusinessData : BusinessData
    {
        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }

        /// <summary>
        /// 报警时长
        /// </summary>
        public decimal AlarmTime { get; set; }

        /// <summary>
        /// 预报时长
        /// </summary>
        public decimal NoticeTime { get; set; }

        /// <summary>
        /// 报警信息
        /// </summary>
        public string Message { get; set; }
    }
    /// <summary>
    /// 单机值守响应数据实体
    /// </summary>
    public class LoneWorkResponseBusinessData : BusinessData
    {
        /// <summary>
        /// 调度台操作返回的结果
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// 操作对讲机的ID号
        /// </summary>
        public int RadioID { get; set; }
    }
    /// <summary>
    /// 关闭单机值守数据实体
    /// </summary>
    public class StopAloneWorkBusinessData : BusinessData
    {
        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }
    }
    /// <summary>
    /// 通知链路管理器音频编辑完成的数据实体
    /// </summary>
    public class AudioLinkEditFinish : BusinessData
    {
    }

}
