// Stand-in for the MapX ActiveX control wrapper (AxMapXLib), a map renderer that can't be had
// here: the control's event arguments (public fields, as the wrapper has them) and handlers.
namespace AxMapXLib
{
    /// <summary>
    /// Event arguments and handlers of the map control, which carry the control's event values in
    /// public fields; unlike the AxImp-generated wrapper, the two tool-used argument classes keep
    /// only some of the event's parameters and have no constructor.
    /// </summary>
    public delegate void CMapXEvents_MouseDownEventHandler(object sender, CMapXEvents_MouseDownEvent e);
    public delegate void CMapXEvents_MouseMoveEventHandler(object sender, CMapXEvents_MouseMoveEvent e);
    public delegate void CMapXEvents_ToolUsedEventHandler(object sender, CMapXEvents_ToolUsedEvent e);
    public delegate void CMapXEvents_PolyToolUsedEventHandler(object sender, CMapXEvents_PolyToolUsedEvent e);

    public class CMapXEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public float x;
        public float y;

        public CMapXEvents_MouseDownEvent(short button, short shift, float x, float y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class CMapXEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public float x;
        public float y;

        public CMapXEvents_MouseMoveEvent(short button, short shift, float x, float y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class CMapXEvents_ToolUsedEvent
    {
        public short toolNum;
        public double x1;
        public double y1;
    }

    public class CMapXEvents_PolyToolUsedEvent
    {
        public short toolNum;
        public int flags;
        public object points;
    }
}
