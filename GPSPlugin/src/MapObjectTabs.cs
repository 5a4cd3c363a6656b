/*
 * Draws a narrow vertical tab strip in which each map object with text gets a stacked tab with its
 * text rotated 90 degrees. It highlights the tab under the mouse, and a mouse-up toggles the
 * clicked entry's show state and reports it through OnShowMapObjects. Entries are added with
 * AppendMapObjects. Each paint recomputes every entry's DrawRectangle, and the mouse handlers
 * hit-test against those rectangles, so hit testing depends on an earlier paint. MapObject carries
 * the per-entry name, text, colors, rectangle and show flag that painting and mouse handling
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ClientConfig;
using MapContainer;

namespace GPSPlugin
{
    public class MapObjectTabs : Control
    {
        private List<MapObject> _MapObjectList = new List<MapObject>();
        private Color _RectColor = ColorTranslator.FromHtml("#4e5281");
        private Image _px2 = Resource.Px2;
        private Action _onPointMouseEnter;
        private Action<string,bool> _onShowMapObjects;
        private Font _fontTitle;

        public MapObjectTabs()
        {
            // Painting is done entirely in OnPaint with double buffering, which keeps the
            // Invalidate call on every mouse move from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            this.Width = 31;
            _fontTitle = AppConfig.GetInstance.BigFontBold;
            base.Name = "MapObjectTabs";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }
        /// <summary>
        /// 设置图标列表状态
        /// </summary>
        public void SetMapObjectStatus(string pluginName)
        {
            // Clears the show flag of every entry whose ObjectName matches, without raising
            // OnShowMapObjects and without repainting.
            foreach(MapObject m in _MapObjectList)
            {
                if (m.ObjectName == pluginName)
                {
                    m.IsShowMapObject = false;
                }
            }   
        }
        /// <summary>
        /// 绘制图标列表背景
        /// </summary>
        private void DrawBackImage(Graphics g)
        {
            // The strip is composed in an off-screen bitmap the size of the control and copied to
            // the screen with one DrawImage call.
            Bitmap backImage = new Bitmap(Width,Height);
            Graphics graph = Graphics.FromImage(backImage);
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graph.Clear(ColorTranslator.FromHtml("#4e5281"));
            // dis is the running top edge of the next tab. Because the text is rotated, a tab's
            // height is the measured text width plus 6, and a 2-pixel separator follows it. For
            // example, text 40.7 wide gives a tab from y=0 to 46, a separator from 46 to 48, and
            // the next tab starting at 48.
            int dis = 0;
            foreach (MapObject m in _MapObjectList)
            {
                string txt = m.ObjectText;
                if (!string.IsNullOrEmpty(txt))
                {
                    SizeF size = graph.MeasureString(txt, _fontTitle);
                    Rectangle r = new Rectangle(0, dis, Width, (int)size.Width + 6);
                    m.DrawRectangle = r;
                    graph.FillRectangle(new SolidBrush(m.BackColor),r);
                    dis += (int)size.Width + 6;
                    using(TextureBrush texure = new TextureBrush(_px2))
                    {
                        graph.FillRectangle(texure, new Rectangle(0, dis, Width, 2));
                    }
                    dis += 2;
                }
            }
            // Second pass draws the text. After RotateTransform(90), a point (x, y) lands on the
            // screen at (-y, x), so x = 2 + dis runs down the strip and y = -size.Height - 6 puts
            // the text in screen columns 6 through size.Height + 6.
            dis = 0;   
            graph.TranslateTransform(0, 0);
            graph.RotateTransform(90);
            foreach (MapObject m in _MapObjectList)
            {
                string txt = m.ObjectText;
                if (!string.IsNullOrEmpty(txt))
                {
                    SizeF size = graph.MeasureString(txt, _fontTitle);
                    graph.DrawString(txt, _fontTitle, new SolidBrush(m.ColorFont), new PointF(2 + dis, -size.Height - 6));
                    dis += (int)size.Width + 6;
                }
            }
            // The rotation is removed before the vertical 2-pixel textured line is drawn at x=2
            // over the full height.
            graph.ResetTransform();
            using (TextureBrush texure = new TextureBrush(_px2))
            {
                graph.FillRectangle(texure, new Rectangle(2, 0, 2, Height));
            }
            g.DrawImage(backImage,0,0); 
            graph.Dispose();
            backImage.Dispose();
        }
        
        /// <summary>
        /// Raises OnPointMouseEnter with no arguments whenever the pointer enters the control.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (_onPointMouseEnter != null)
            {
                _onPointMouseEnter();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point point = e.Location;
            // The tab under the pointer gets the light highlight colors and all other tabs are
            // reset, then the strip is repainted.
            foreach (MapObject m in _MapObjectList)
            {
                if (m.DrawRectangle.Contains(point))
                {
                    m.BackColor = ColorTranslator.FromHtml("#acb3ea");
                    m.ColorFont = ColorTranslator.FromHtml("#1a1d29");
                }
                else
                {
                    m.BackColor = ColorTranslator.FromHtml("#4e5281");
                    m.ColorFont = Color.White;
                }
            }
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point point = e.Location;

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point point = e.Location;
            // The tab under the pointer flips its show flag. All other entries have their flag
            // cleared without any event, so a release outside every tab clears them all.
            foreach(MapObject m in _MapObjectList)
            {
                if (m.DrawRectangle.Contains(point))
                {
                    if (_onShowMapObjects != null)
                    {
                        // The handler receives the name and the new state before it is stored on
                        // the entry. With no subscriber, the hit entry keeps its flag.
                        bool show = !m.IsShowMapObject;
                        _onShowMapObjects(m.ObjectName,show);
                        m.IsShowMapObject = show;
                    }
                }
                else
                {
                    m.IsShowMapObject = false;
                }
            }
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Restores the default colors on every entry so that no tab stays highlighted after
            // the pointer leaves.
            foreach (MapObject m in _MapObjectList)
            {
                m.BackColor = ColorTranslator.FromHtml("#4e5281");
                m.ColorFont = Color.White;
            }
            this.Invalidate();
        }
        /// <summary>
        /// 创建按钮控件集
        /// </summary>
        public void AppendMapObjects(MapObject mapObject)
        {
            // No repaint is requested here. The new entry's DrawRectangle stays empty, and so
            // cannot be hit, until the next paint lays it out.
            _MapObjectList.Add(mapObject);
        }

        public void LanguageChange()
        {
            foreach(MapObject m in _MapObjectList)
            {
                // Tab heights depend on the text width, so the new texts change the layout at the
                // next paint.
                m.ObjectText = GlobalGPS.GetInstance.GetLanguageName(m.ObjectName);
            }
            this.Invalidate();
        }

        public event Action OnPointMouseEnter
        {
            add { _onPointMouseEnter += value; }
            remove { _onPointMouseEnter -= value; }
        }

        /// <summary>
        /// Subscribers receive the entry's ObjectName and the show state it was toggled to.
        /// </summary>
        public event Action<string,bool> OnShowMapObjects
        {
            add { _onShowMapObjects += value; }
            remove { _onShowMapObjects -= value; }
        }

    }

    /// <summary>
    /// Per-entry state shared with MapObjectTabs: painting sets DrawRectangle, and the mouse
    /// handlers change the colors and the show flag.
    /// </summary>
    public class MapObject
    {
        private bool _isShow;
        private string _objectName = string.Empty;
        private string _objectText = string.Empty;
        private Color _colorFont = Color.White;
        private Color _backColor = ColorTranslator.FromHtml("#4e5281");
        public MapObject(string objectName ,string objectText)
        {
            this._objectName = objectName;
            this._objectText = objectText;

        }

        public string ObjectName
        {
            get { return _objectName; }
        }

        public string ObjectText
        {
            get { return _objectText; }
            set { _objectText = value; }
        }

        /// <summary>
        /// In the control's client coordinates. It is empty until the first paint, and it is never
        /// set for an entry with empty text.
        /// </summary>
        public Rectangle DrawRectangle
        {
            get;set;
        }

        public Color ColorFont
        {
            get { return _colorFont; }
            set { _colorFont = value; }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        public bool IsShowMapObject
        {
            get { return _isShow; }
            set { _isShow = value; }
        }

    }

}
