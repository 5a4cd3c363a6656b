/*
 * Carries one integer Height on a BusinessData object; left unset, Height stays 0.
 */
using System;

namespace BusinessCenter
{
    /// <summary>
    /// 控制最小化状态下 强制 执行地图活动度修改数据
    /// </summary>
    public class ActiveHeightChangeBusinessData : BusinessData
    {
        public Int32 Height { get; set; }

        public ActiveHeightChangeBusinessData()
        { }
    }
}
