/*
 * Carries one IsFold flag on a BusinessData object; false until set.
 */
using System;

namespace BusinessCenter
{
    public class ReportQueryBusinessData : BusinessData
    {
        public ReportQueryBusinessData()
        { }

        /// <summary>
        /// 判定埋藏和折叠
        /// </summary>
        public Boolean IsFold { get; set; }

    }
}
