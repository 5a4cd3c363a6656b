using System.Drawing;

namespace ControlFactroy
{
    /// <summary>  
    /// 日期控 件内部皮肤参数类  
    /// </summary>  
    public class CalendarInfo
    {
        /// <summary>  
        ///  绘制矩形区域  
        /// </summary>  
        public Rectangle DrawRect { set; get; }
        /// <summary>  
        /// 绘制坐标  
        /// </summary>  
        public Point DrawPoint { set; get; }
        /// <summary>  
        /// 绘制文本  
        /// </summary>  
        public string DrawString { set; get; }
        /// <summary>  
        /// 绘制区域鼠标是否移动进去  
        /// </summary>  
        public bool IsMove { set; get; }
        /// <summary>  
        /// 绘制区域是否选中  
        /// </summary>  
        public bool IsSelected { set; get; }
        /// <summary>  
        ///  绘制区域是否是当前日  
        /// </summary>  
        public bool IsCurDay { set; get; }
    }
}
