namespace BasicDataContainer
{
    /// <summary>
    /// 在线调度类
    /// </summary>
    public class OnlineDispatcher : IOnlineDispatcher
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public OnlineDispatcher() { }

        /// <summary>
        /// 调度台ID
        /// </summary>
        public string DispatcherGUID { get; set; }

        /// <summary>
        /// 调度台ID名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 调度台显示名
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 调度台图片
        /// </summary> 
        public string PictureGuid { get; set; }

    }
}
