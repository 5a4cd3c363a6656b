// Stand-in for the MapX ActiveX control (AxMapXLib.AxMap), a map renderer that can't be had here
// (and Mono hosts no ActiveX). A plain control: it draws no map, keeps the layers, datasets and
// settings it is given, converts between screen and map coordinates over its view rectangle, and
// raises its mouse events. Its custom tools are never used, so ToolUsed and PolyToolUsed stay
// silent.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MapXLib;

namespace AxMapXLib
{
    public class AxMap : Control, ISupportInitialize
    {
        private double _xMin = -180, _yMin = -90, _xMax = 180, _yMax = 90;

        public event CMapXEvents_MouseDownEventHandler MouseDownEvent;
        public event CMapXEvents_MouseMoveEventHandler MouseMoveEvent;
        public event CMapXEvents_ToolUsedEventHandler ToolUsed;
        public event CMapXEvents_PolyToolUsedEventHandler PolyToolUsed;

        /// <summary>
        /// The control's saved state from the designer's resources; none is needed (null when the
        /// resource is absent).
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public Layers Layers { get; } = new Layers();
        public Datasets DataSets { get; } = new Datasets();
        public FeatureFactory FeatureFactory { get; } = new FeatureFactory();
        public CoordSys DisplayCoordSys { get; } = new CoordSys();
        public string GeoSet { get; set; }
        public string TitleText { get; set; }
        public MapUnitConstants MapUnit { get; set; }
        public int DefaultConversionResolution { get; set; }
        public MousewheelSupportConstants MousewheelSupport { get; set; }
        public int RedrawInterval { get; set; }
        public ToolConstants CurrentTool { get; set; }
        public CursorConstants MousePointer { get; set; }

        /// <summary>
        /// Width of the view in map units.
        /// </summary>
        public double Zoom
        {
            get { return _xMax - _xMin; }
            set { ZoomTo(value, CenterX, CenterY); }
        }

        public double CenterX
        {
            get { return (_xMin + _xMax) / 2; }
        }

        public double CenterY
        {
            get { return (_yMin + _yMax) / 2; }
        }

        /// <summary>
        /// The map rectangle in view.
        /// </summary>
        public MapXLib.Rectangle CtlBounds
        {
            get
            {
                MapXLib.Rectangle bounds = new RectangleClass();
                bounds.Set(_xMin, _yMin, _xMax, _yMax);
                return bounds;
            }
            set
            {
                _xMin = value.XMin; _yMin = value.YMin; _xMax = value.XMax; _yMax = value.YMax;
            }
        }

        /// <summary>
        /// Centres the view on X, Y with Zoom as its width, keeping its shape.
        /// </summary>
        public void ZoomTo(double Zoom, double X, double Y)
        {
            double height = _xMax > _xMin ? Zoom * (_yMax - _yMin) / (_xMax - _xMin) : Zoom;
            _xMin = X - Zoom / 2; _xMax = X + Zoom / 2;
            _yMin = Y - height / 2; _yMax = Y + height / 2;
        }

        public void CreateCustomTool(short ToolNumber, ToolTypeConstants Type, CursorConstants Cursor, CursorConstants ShiftCursor, CursorConstants CtrlCursor, bool bInfoTips)
        {
        }

        /// <summary>
        /// Great-circle distance in metres between two longitude/latitude points.
        /// </summary>
        public double Distance(double X1, double Y1, double X2, double Y2)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((Y2 - Y1) * rad / 2), 2)
                + Math.Cos(Y1 * rad) * Math.Cos(Y2 * rad) * Math.Pow(Math.Sin((X2 - X1) * rad / 2), 2);
            return 2 * 6378137.0 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// Maps the view rectangle onto the control's client area (y grows downwards on screen).
        /// </summary>
        public void ConvertCoord(ref float ScreenX, ref float ScreenY, ref double MapX, ref double MapY, ConversionConstants Direction)
        {
            if (Direction == ConversionConstants.miMapToScreen)
            {
                ScreenX = (float)((MapX - _xMin) / (_xMax - _xMin) * Width);
                ScreenY = (float)((_yMax - MapY) / (_yMax - _yMin) * Height);
            }
            else
            {
                MapX = _xMin + ScreenX / Width * (_xMax - _xMin);
                MapY = _yMax - ScreenY / Height * (_yMax - _yMin);
            }
        }

        /// <summary>
        /// Nothing is drawn, so no picture is written.
        /// </summary>
        public void ExportMap(string Destination, ExportFormatConstants Format)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MouseDownEvent != null)
            {
                MouseDownEvent(this, new CMapXEvents_MouseDownEvent(ButtonCode(e.Button), ShiftCode(), e.X, e.Y));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null)
            {
                MouseMoveEvent(this, new CMapXEvents_MouseMoveEvent(ButtonCode(e.Button), ShiftCode(), e.X, e.Y));
            }
        }

        /// <summary>
        /// The control's button codes: 1 left, 2 right, 4 middle.
        /// </summary>
        private static short ButtonCode(MouseButtons buttons)
        {
            return (short)(((buttons & MouseButtons.Left) != 0 ? 1 : 0)
                | ((buttons & MouseButtons.Right) != 0 ? 2 : 0)
                | ((buttons & MouseButtons.Middle) != 0 ? 4 : 0));
        }

        /// <summary>
        /// The control's shift codes: 1 Shift, 2 Ctrl, 4 Alt.
        /// </summary>
        private static short ShiftCode()
        {
            Keys keys = ModifierKeys;
            return (short)(((keys & Keys.Shift) != 0 ? 1 : 0)
                | ((keys & Keys.Control) != 0 ? 2 : 0)
                | ((keys & Keys.Alt) != 0 ? 4 : 0));
        }
    }
}
