namespace BasicDataContainer
{
    /// <summary>
    /// 报警、取消报警事件封装类
    /// </summary>
    public class AlarmEvent
    {
        /// <summary>
        /// 报警(取消报警)车台ID
        /// </summary>
        public string RadioID { get; set; }
        /// <summary>
        /// 报警结束标志
        /// </summary>
        public bool IsEnd { get; set; }
        /// <summary>
        /// 报警处理标志  true 已处理   false 没处理
        /// </summary>
        public bool IsHandled { get; set; }
        /// <summary>
        /// 是否区域报警
        /// </summary>
        public bool IsAreaAlarm { get; set; }
        /// <summary>
        /// 触发的区域名称
        /// </summary>
        public string AreaName { get; set; }

        /// <summary>
        /// 报警是否全部处理
        /// </summary>
        public bool IsHandledAll { get; set; }
    }
}
