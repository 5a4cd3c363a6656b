namespace BasicDataContainer
{
    /// <summary> 调度设备，包括调度机，调度台，车台，电台等 </summary>
    public class Equipment : IEquipment
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Equipment(){}

        /// <summary>
        /// 设备ID
        /// </summary>
        private string _equipmentGuid = string.Empty;

        /// <summary>
        /// 设备名称，对于车台、调度台；就是UserName，唯一，作为登录登录使用；对于调度机，该值为sn唯一标识
        /// </summary>
        private string _equipmentName = string.Empty;

        /// <summary>
        /// 设备描述
        /// </summary>
        private string _equipmentDescription = string.Empty;

        /// <summary> 用于临时装载设备操作结果，可以直接转成JSON回复客户端 </summary>
        private string _result = string.Empty;

        /// <summary>
        /// 获取调度设备的ID
        /// </summary>
        /// <returns> 调度设备的ID </returns>
        public string GetEquipmentGUID()
        {
            // Fields start as empty strings, so a device that was never set returns empty rather
            // than null.
            return _equipmentGuid;
        }

        /// <summary>
        /// 设置调度设备的ID
        /// </summary>
        /// <param name="equipmentGUID"> 调度设备的ID </param>
        public void SetEquipmentGUID(string equipmentGUID)
        {
            _equipmentGuid = equipmentGUID;
        }

        /// <summary>
        /// 获取调度设备的名称
        /// </summary>
        /// <returns> 调度设备的名称 </returns>
        public string GetEquipmentName()
        {
            return _equipmentName;
        }

        /// <summary>
        /// 设置调度设备的名称
        /// </summary>
        /// <param name="equipmentName"> 调度设备的名称 </param>
        public void SetEquipmentName(string equipmentName)
        {
            _equipmentName = equipmentName;
        }

        /// <summary>
        /// 获取设备的描述信息
        /// </summary>
        /// <returns> 设备的描述</returns>
        public string GetDescription()
        {
            return _equipmentDescription;
        }

        /// <summary>
        /// 设置设备的描述信息
        /// </summary>
        /// <param name="description"> 设备的描述</param>
        public void SetDescription(string description)
        {
            _equipmentDescription = description;
        }

        /// <summary>
        /// 获取操作结果
        /// </summary>
        /// <returns>操作结果</returns>
        public string GetResult()
        {
            return _result;
        }

        /// <summary>
        /// 设置操作结果
        /// </summary>
        /// <param name="result"> 操作结果 </param>
        public void SetResult(string result)
        {
            // Holds only the result of the latest operation; each call overwrites the one before
            // it.
            _result = result;
        }

        /// <summary>
        /// 销毁调度设备
        /// </summary>
        public void Destroy() { }
    }
}
