// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// control's event sink types that the interop's CMapXEvents_EventProvider (MapXLib) uses.
namespace MapXLib
{
    /// <summary>
    /// Declares the handler signatures of the map control's events and the interface through which
    /// the event provider offers them, with ref parameters where a handler may write a value back
    /// to the control.
    /// </summary>
    public delegate void CMapXEvents_ClickEventHandler();
    public delegate void CMapXEvents_DblClickEventHandler();
    public delegate void CMapXEvents_ErrorEventHandler(short Number, ref string Description, int Scode, string Source, string HelpFile, int HelpContext, ref bool CancelDisplay);
    public delegate void CMapXEvents_KeyDownEventHandler(ref short KeyCode, short Shift);
    public delegate void CMapXEvents_KeyPressEventHandler(ref short KeyAscii);
    public delegate void CMapXEvents_KeyUpEventHandler(ref short KeyCode, short Shift);
    public delegate void CMapXEvents_MouseMoveEventHandler(short Button, short Shift, float X, float Y);
    public delegate void CMapXEvents_MouseDownEventHandler(short Button, short Shift, float X, float Y);
    public delegate void CMapXEvents_MouseUpEventHandler(short Button, short Shift, float X, float Y);
    public delegate void CMapXEvents_SelectionChangedEventHandler();
    public delegate void CMapXEvents_ResolveDataBindEventHandler(short Flag, short NumMatches, object Matches, ref short Choice, ref bool Cancel);
    public delegate void CMapXEvents_ToolUsedEventHandler(short ToolNum, double X1, double Y1, double X2, double Y2, double Distance, bool Shift, bool Ctrl, ref bool EnableDefault);
    public delegate void CMapXEvents_RequestDataEventHandler(string DataSetName, int Row, short Field, ref object Value, ref bool Done);
    public delegate void CMapXEvents_DataMismatchEventHandler(string DataSetName, int Row, ref string GeoFieldValue);
    public delegate void CMapXEvents_MapViewChangedEventHandler();
    public delegate void CMapXEvents_AnnotationAddedEventHandler(object Annotation);
    public delegate void CMapXEvents_AnnotationChangedEventHandler(int ChangeType, object Annotation, ref bool EnableDefault);
    public delegate void CMapXEvents_ThemeModifyRequestedEventHandler(object Theme);
    public delegate void CMapXEvents_DrawUserLayerEventHandler(object Layer, int hOutputDC, int hAttributeDC, object RectFull, object RectInvalid);
    public delegate void CMapXEvents_PolyToolUsedEventHandler(short ToolNum, int Flags, object Points, bool bShift, bool bCtrl, ref bool EnableDefault);
    public delegate void CMapXEvents_MouseWheelEventHandler(int Flags, short zDelta, float X, float Y, ref bool EnableDefault);
    public delegate void CMapXEvents_MapInitializedEventHandler();
    public delegate void CMapXEvents_ResolveDataBindExEventHandler(short Flag, short NumMatches, object Matches, ref short Choice, ref bool Cancel);
    public delegate void CMapXEvents_MapDrawEventHandler(short Flag);
    public delegate void CMapXEvents_AddFeatureToolUsedEventHandler(short ToolNum, int Flags, object Feature, bool bShift, bool bCtrl, ref bool EnableDefault);
    public delegate void CMapXEvents_LabelChangedEventHandler(short ChangeType, int OrigMapLayerId, int OrigMapFeatureId, ref bool EnableDefault);

    /// <summary>
    /// The control's events, as the event provider offers them.
    /// </summary>
    public interface CMapXEvents_Event
    {
        event CMapXEvents_ClickEventHandler Click;
        event CMapXEvents_DblClickEventHandler DblClick;
        event CMapXEvents_ErrorEventHandler Error;
        event CMapXEvents_KeyDownEventHandler KeyDown;
        event CMapXEvents_KeyPressEventHandler KeyPress;
        event CMapXEvents_KeyUpEventHandler KeyUp;
        event CMapXEvents_MouseMoveEventHandler MouseMove;
        event CMapXEvents_MouseDownEventHandler MouseDown;
        event CMapXEvents_MouseUpEventHandler MouseUp;
        event CMapXEvents_SelectionChangedEventHandler SelectionChanged;
        event CMapXEvents_ResolveDataBindEventHandler ResolveDataBind;
        event CMapXEvents_ToolUsedEventHandler ToolUsed;
        event CMapXEvents_RequestDataEventHandler RequestData;
        event CMapXEvents_DataMismatchEventHandler DataMismatch;
        event CMapXEvents_MapViewChangedEventHandler MapViewChanged;
        event CMapXEvents_AnnotationAddedEventHandler AnnotationAdded;
        event CMapXEvents_AnnotationChangedEventHandler AnnotationChanged;
        event CMapXEvents_ThemeModifyRequestedEventHandler ThemeModifyRequested;
        event CMapXEvents_DrawUserLayerEventHandler DrawUserLayer;
        event CMapXEvents_PolyToolUsedEventHandler PolyToolUsed;
        event CMapXEvents_MouseWheelEventHandler MouseWheel;
        event CMapXEvents_MapInitializedEventHandler MapInitialized;
        event CMapXEvents_ResolveDataBindExEventHandler ResolveDataBindEx;
        event CMapXEvents_MapDrawEventHandler MapDraw;
        event CMapXEvents_AddFeatureToolUsedEventHandler AddFeatureToolUsed;
        event CMapXEvents_LabelChangedEventHandler LabelChanged;
    }

    /// <summary>
    /// One connection of the event provider: its cookie and the one handler it carries.
    /// </summary>
    public sealed class CMapXEvents_SinkHelper
    {
        /// <summary>
        /// This stub's sink helper only holds fields. The interop's sink helper implements the
        /// control's event sink interface and calls whichever delegate is set when the control
        /// fires. This class has no methods, so nothing here forwards an event to these delegates.
        /// </summary>
        public int m_dwCookie;
        public CMapXEvents_ClickEventHandler m_ClickDelegate;
        public CMapXEvents_DblClickEventHandler m_DblClickDelegate;
        public CMapXEvents_ErrorEventHandler m_ErrorDelegate;
        public CMapXEvents_KeyDownEventHandler m_KeyDownDelegate;
        public CMapXEvents_KeyPressEventHandler m_KeyPressDelegate;
        public CMapXEvents_KeyUpEventHandler m_KeyUpDelegate;
        public CMapXEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public CMapXEvents_MouseDownEventHandler m_MouseDownDelegate;
        public CMapXEvents_MouseUpEventHandler m_MouseUpDelegate;
        public CMapXEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        public CMapXEvents_ResolveDataBindEventHandler m_ResolveDataBindDelegate;
        public CMapXEvents_ToolUsedEventHandler m_ToolUsedDelegate;
        public CMapXEvents_RequestDataEventHandler m_RequestDataDelegate;
        public CMapXEvents_DataMismatchEventHandler m_DataMismatchDelegate;
        public CMapXEvents_MapViewChangedEventHandler m_MapViewChangedDelegate;
        public CMapXEvents_AnnotationAddedEventHandler m_AnnotationAddedDelegate;
        public CMapXEvents_AnnotationChangedEventHandler m_AnnotationChangedDelegate;
        public CMapXEvents_ThemeModifyRequestedEventHandler m_ThemeModifyRequestedDelegate;
        public CMapXEvents_DrawUserLayerEventHandler m_DrawUserLayerDelegate;
        public CMapXEvents_PolyToolUsedEventHandler m_PolyToolUsedDelegate;
        public CMapXEvents_MouseWheelEventHandler m_MouseWheelDelegate;
        public CMapXEvents_MapInitializedEventHandler m_MapInitializedDelegate;
        public CMapXEvents_ResolveDataBindExEventHandler m_ResolveDataBindExDelegate;
        public CMapXEvents_MapDrawEventHandler m_MapDrawDelegate;
        public CMapXEvents_AddFeatureToolUsedEventHandler m_AddFeatureToolUsedDelegate;
        public CMapXEvents_LabelChangedEventHandler m_LabelChangedDelegate;
    }
}
