/*
 * Declares static state for the Configuration control: a settings object, an image path, sync and
 * import thread handles, a sync start time and a 180-second maximum timeout, shared by every
 * instance of the control.
 */
using System;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {

        /// <summary>
        /// This starts null, so any code that uses it must first assign it or check it for null.
        /// </summary>
        public static ISettingBusiness settingPluginBusiness = null;

        /// <summary>
        /// 图片的路径
        /// </summary>
        public static string PicPath = string.Empty;

        /// <summary>
        /// 同步线程
        /// </summary>
        public static Thread _thread = null;

        /// <summary>
        /// 导入线程
        /// </summary>
        public static Thread _importthread = null;

        /// <summary>
        /// 同步开始计时
        /// </summary>
        public static DateTime _starTime = DateTime.MinValue;

        /// <summary>
        /// 最长的超时时间
        /// </summary>
        public static uint _maxTimeOutSec = 180;

    }
}
