namespace BasicDataContainer
{
    /// <summary>
    /// 数字车台类
    /// </summary>
    public class DMRMaster : DMREquipment, IDMRMaster
    {
        /// <summary>
        /// 数字车台SN
        /// </summary>
        private string _masterSN = string.Empty;

        /// <summary>
        /// 数字车台固件
        /// </summary>
        private string _firmware = string.Empty;

        /// <summary>
        /// 线程锁
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 数字车台构造函数
        /// </summary>
        public DMRMaster() { }

        /// <summary>
        /// 获取数字设备的SN
        /// </summary>
        /// <returns> 数字设备的SN </returns>
        public string GetMasterSN()
        {
            // Starts as an empty string and is never null unless set to null.
            return _masterSN;
        }

        /// <summary>
        /// 设置数字设备的SN
        /// </summary>
        /// <param name="masterSN"> 数字设备的SN </param>
        public void SetMasterSN(string masterSN)
        {
            _masterSN = masterSN;
        }

        /// <summary>
        /// 获取数字设备的固件
        /// </summary>
        /// <returns> 数字设备的固件 </returns>
        public string GetFirmware()
        {
            return _firmware;
        }

        /// <summary>
        /// 设置数字设备的固件
        /// </summary>
        /// <param name="firmware"> 数字设备的固件 </param>
        public void SetFirmware(string firmware)
        {
            // Stored as given, with no format check.
            _firmware = firmware;
        }

        /// <summary>
        /// 车台当前区域ID
        /// </summary>
        public int CurrentZoneID { get; set; }

        /// <summary>
        /// 车台当前信道ID
        /// </summary>
        public int CurrentChannelID { get; set; }

        /// <summary>
        /// 车台类型  0单台 1中继 2直连 3转发 4协议转换 
        /// </summary>
        public MasterType MasterType { get; set; }

        /// <summary>
        /// 车台忙碌
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// 是否短按
        /// </summary>
        public bool IsShortCutKey { get; set; }

        /// <summary>
        /// 短按的按键值
        /// </summary>
        public string ShortCutKey { get; set; }

        /// <summary>
        /// 是否被选择，该word是否格外关注，用于chat list显示，连续point2point，触发该值true（开启陪听，或回听等）
        /// </summary>
        public bool IsCheckCallPanel { get; set; }

        /// <summary>
        /// 车台是否在对讲
        /// </summary>
        public string Record { get; set; }
        /// <summary>
        /// 车台是否在回放
        /// </summary>
        public string Playback { get; set; }
    }
}
