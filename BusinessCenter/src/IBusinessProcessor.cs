namespace BusinessCenter
{
    /// <summary>
    /// 业务处理接口（插件需要实现）
    /// </summary>
    public interface IBusinessProcessor
    {
        /// <summary>
        /// 处理各种业务数据
        /// </summary>
        /// <param name="pData"></param>
        void ProcessBusinessData(IBusinessData pData);
    }
}
