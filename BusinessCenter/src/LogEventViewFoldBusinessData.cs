/*
 * Carries two flags and a height for the log/event view on a BusinessData object; left unset they
 * stay false, false and 0.
 */
using System;

namespace BusinessCenter
{
    public class LogEventViewFoldBusinessData : BusinessData
    {
        public LogEventViewFoldBusinessData()
        { }

        /// <summary>
        /// 判定埋藏和折叠
        /// </summary>
        public Boolean IsViewFold { get; set; }

        /// <summary>
        /// 判定最大化
        /// </summary>
        public Boolean IsMain { set; get; }

        /// <summary>
        /// 栏目高度
        /// </summary>
        public Int32 Height { get; set; }
    }
}
