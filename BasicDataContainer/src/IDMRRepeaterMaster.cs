namespace BasicDataContainer
{
    /// <summary>
    /// 中继器主机的接口
    /// 所有实现中继器主机的类都要继承的父接口
    /// </summary>
    public interface IDMRRepeaterMaster : IDMRMaster, IDMREquipment, IEquipment
    {
        /// <summary>
        /// 中继器的guid
        /// </summary>
        string RepeaterGUID
        {
            get;
            set;
        }
        /// <summary>
        /// 中继器的名称
        /// </summary>
        string RepeaterAlias
        {
            get;
            set;
        }
        /// <summary>
        /// 数字主机
        /// </summary>
        IDMRDigitMaster RepeaterDigitMaster
        {
            get;
            set;
        }
    }
}
