/*
 * Carries one display string on a BusinessData object; ShowText stays null until a caller sets it.
 */
using System;

namespace BusinessCenter
{
    /// <summary>
    /// 主界面初始化成功数据
    /// </summary>
    public class MainInitSuccessBusinessData:BusinessData
    {
        public MainInitSuccessBusinessData()
        { }

        /// <summary>
        /// 显示信息
        /// </summary>
        public String ShowText { get; set; }
    }
}
