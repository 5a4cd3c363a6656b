/*
 * Holds one docked panel's rectangle, control, dock index, drag offset, selection flag and
 * alignment; it has no behaviour of its own.
 */
using BusinessCenter;
using ClientConfig;
using MessageCenter;
using System.Drawing;

namespace DispatchPlugin
{
    public class PannelObject
    {
        public Rectangle _PannelRect { get; set; }
        public DockControl _pObject { get; set; }
        public int _nDockIndx { get; set; }
        //记录鼠标点下去的时候，鼠标距离Pannel控件Location的偏移，
        //使移动的时候，鼠标落点和控件相对位置保持不变
        public Point _offsetPtDif { get; set; }
        public bool _bSelect { get; set; }
        public int _nAlign { get; set; }
        public PannelObject()
        {
        }

    }
}
