namespace BusinessCenter
{
    /// <summary>
    /// 业务数据接口
    /// </summary>
    public interface IBusinessData
    {
        /// <summary>
        /// 取得业务命令
        /// </summary>
        /// <returns></returns>
        string GetCommandName();

        /// <summary>
        /// 设置业务命令
        /// </summary>
        /// <param name="cmdName"></param>
        void SetCommandName(string cmdName);

        /// <summary>
        /// 取得命令GUID
        /// </summary>
        /// <returns></returns>
        string GetCommandGUID();

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        /// <param name="guid"></param>
        void SetCommandGUID(string guid);

        /// <summary>
        /// SOCKET类型
        /// </summary>
        int SocketType { get; set; }
    }
}
