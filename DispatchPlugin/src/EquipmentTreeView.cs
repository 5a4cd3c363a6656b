using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// What the master tree and the talk-group tree share, drawn the way LogicGroupTreeView draws:
    /// 20-pixel rows laid out top to bottom, a vertical scrollbar once the rows are taller than
    /// the control, the radio rows with their status, map and tracking icons, the radio tooltip,
    /// and the context menus. A subclass lays out, draws and hit-tests its own parent rows.
    /// </summary>
    public abstract class EquipmentTreeView : Control
    {
        public event Action<EquipmentType, string, string, ClickMenuType, int> OnClickToolMenuEvent;

        public event Action<bool, string, TelemetryVIO> OnClickTelemetryEvent;

        protected object _lock = new object();

        /// <summary>
        /// Content offset of the first visible pixel row.
        /// </summary>
        protected int _nScrollbarValue = 0;

        /// <summary>
        /// True while some radio has a pending command, so its busy icon turns on each refresh.
        /// </summary>
        protected bool _bTreeRefresh = false;

        protected string _selecedGuid = string.Empty;

        protected string _selecedParaentGuid = string.Empty;

        protected EquipmentType _selecedEquipmentType = EquipmentType.Null;

        protected Font _FontRegular;

        private ControlFactroy.CustomScrollbarV _treeViewScrollbar = new ControlFactroy.CustomScrollbarV();

        private bool _isShowTreeScrollBar = false;

        private TreeViewToolStrip _toolViewToolStrip = new TreeViewToolStrip();

        private Pen _penText = new Pen(Color.Black);

        private UCTreeToolTip _ucTreeToolTip = null;

        private bool _isShowToolTip = false;

        private string className = "DispatchPlugin.EquipmentTreeView.";

        protected EquipmentTreeView()
        {
            ForeColor = ColorTranslator.FromHtml("#acb3ea");
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
            _FontRegular = AppConfig.GetInstance.LittleFontRegular;

            _treeViewScrollbar.Location = new Point(Width - 12, 0);
            _treeViewScrollbar.Size = new Size(12, Height);
            _treeViewScrollbar.Visible = false;
            _treeViewScrollbar.OnScroll += _treeViewScrollbar_OnScroll;
            Controls.Add(_treeViewScrollbar);

            _toolViewToolStrip.OnClickMenuFunction += _toolViewToolStrip_OnClickMenuFunction;
            _toolViewToolStrip.OnClickTelemetryCommand += _toolViewToolStrip_OnClickTelemetryCommand;
            Font = AppConfig.GetInstance.LittleFontRegular;
        }

        #region 子类实现

        /// <summary>
        /// Lays out every row from the top (LocationY, DrawWidth, cut texts) and returns the
        /// content height; searchY gets the Y of the first row flagged by a search.
        /// </summary>
        protected abstract int LayoutNodes(int drawWidth, ref int searchY);

        /// <summary>
        /// Draws every visible row, each Y shifted by _nScrollbarValue.
        /// </summary>
        protected abstract void DrawNodes(Graphics g);

        /// <summary>
        /// Sets the hover (MouseMove) or selection (MouseUp) flags of every row against p, in
        /// content coordinates, handles a left click on a parent row, and returns the GUID of the
        /// row hit (empty for none) with its bounds, type and parent.
        /// </summary>
        protected abstract string HitNodes(Point p, MouseStatus mouseStatus, MouseButtons button, ref Rectangle hitRect);

        #endregion

        private void _treeViewScrollbar_OnScroll(object sender, EventArgs e)
        {
            _nScrollbarValue = _treeViewScrollbar.Value;
            InitTreeInfo();
            Invalidate();
        }

        private void _toolViewToolStrip_OnClickTelemetryCommand(bool bIncome, TelemetryVIO telemetry)
        {
            if (!string.IsNullOrEmpty(_selecedGuid) && null != OnClickTelemetryEvent)
            {
                OnClickTelemetryEvent(bIncome, _selecedGuid, telemetry);
            }
        }

        private void _toolViewToolStrip_OnClickMenuFunction(ClickMenuType menuType)
        {
            RaiseClickToolMenu(_selecedEquipmentType, _selecedParaentGuid, _selecedGuid, menuType);
        }

        protected void RaiseClickToolMenu(EquipmentType equipmentType, string parentGuid, string equipmentGuid, ClickMenuType menuType)
        {
            if (!string.IsNullOrEmpty(equipmentGuid) && null != OnClickToolMenuEvent)
            {
                OnClickToolMenuEvent(equipmentType, parentGuid, equipmentGuid, menuType, 0);
            }
        }

        /// <summary>
        /// bRefresh true while radios wait on commands; the tree then repaints each call.
        /// </summary>
        protected void TreeViewRefresh(bool bRefresh)
        {
            Invoke(new Action(() =>
            {
                _bTreeRefresh = bRefresh;
                InitTreeInfo();
                Invalidate();
            }));
        }

        /// <summary>
        /// Lays out all rows, shows or hides the scrollbar, and returns the Y of the first
        /// searched row (0 for none).
        /// </summary>
        protected int InitTreeInfo()
        {
            try
            {
                lock (_lock)
                {
                    int searchY = 0;
                    int offsetX = _isShowTreeScrollBar ? 10 : 0;
                    int height = LayoutNodes(Width - offsetX, ref searchY);
                    SetScrollbarVisible(height);
                    return searchY;
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(
                    className + "InitTreeInfo", 0, er.Message + er.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Shows the bar once the content is taller than the control and hides it when the
        /// content fits again; each change alters the row width, so the rows are laid out once
        /// more.
        /// </summary>
        private void SetScrollbarVisible(int height)
        {
            if (height > Height)
            {
                if (!_isShowTreeScrollBar)
                {
                    _isShowTreeScrollBar = true;
                    _treeViewScrollbar.Visible = true;
                    InitTreeInfo();
                }
                _treeViewScrollbar.Maximum = height;
                _treeViewScrollbar.LargeChange = (height / Height) + Height;
                _treeViewScrollbar.Height = Height - 2;
                _nScrollbarValue = Math.Min(_nScrollbarValue, height - Height);
                _treeViewScrollbar.Value = _nScrollbarValue;
            }
            else if (_isShowTreeScrollBar)
            {
                _treeViewScrollbar.Value = 0;
                _nScrollbarValue = 0;
                _isShowTreeScrollBar = false;
                _treeViewScrollbar.Visible = false;
                InitTreeInfo();
            }
        }

        /// <summary>
        /// Scrolls so that a searched row at content Y becomes visible near the top.
        /// </summary>
        protected void ScrollToSearchNode(int searchY)
        {
            if (searchY + 10 > Height && _isShowTreeScrollBar)
            {
                int maxValue = _treeViewScrollbar.Maximum;
                _nScrollbarValue = (searchY + Height > maxValue) ? maxValue - Height : searchY;
            }
            else
            {
                _nScrollbarValue = 0;
            }
            _treeViewScrollbar.Value = _nScrollbarValue;
            Invalidate();
        }

        #region 绘制

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _treeViewScrollbar.Location = new Point(Width - 12, 0);
        }

        /// <summary>
        /// Draws into an off-screen bitmap the size of the control and copies it out in one step.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            try
            {
                using (Bitmap bitmap = new Bitmap(Width, Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.FromArgb(26, 28, 41));
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    _penText.Color = ForeColor;
                    lock (_lock)
                    {
                        DrawNodes(g);
                    }
                    e.Graphics.DrawImage(bitmap, 0, 0);
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(
                    className + "OnPaint", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// True when a row at content Y overlaps the visible band.
        /// </summary>
        protected bool IsRowVisible(int locationY)
        {
            return locationY + 20 >= _nScrollbarValue && locationY <= Height + _nScrollbarValue;
        }

        /// <summary>
        /// Background, icon and text of a parent row (master or talk group).
        /// </summary>
        protected void DrawParentRow(Graphics g, Rectangle bounds, Color color, ImageName image, Rectangle imageRect, string text, PointF textLocation)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y - _nScrollbarValue, bounds.Width, bounds.Height));
            }
            DrawIcon(g, image, imageRect);
            g.DrawString(text, _FontRegular, _penText.Brush, new PointF(textLocation.X, textLocation.Y - _nScrollbarValue));
        }

        protected void DrawIcon(Graphics g, ImageName image, Rectangle rect)
        {
            Image img = GlobalDispatch.GetInstance.GetImageByName(image);
            if (image != ImageName.Null && img != null)
            {
                g.DrawImage(img, new Rectangle(rect.X, rect.Y - _nScrollbarValue, rect.Width, rect.Height));
            }
        }

        /// <summary>
        /// Lays out one radio row at height and returns the height below it.
        /// </summary>
        protected int LayoutRadioNode(DrawRadioNode radioNode, int drawWidth, int height, ref int searchY)
        {
            SizeF blankSize;
            radioNode.DrawWidth = drawWidth;
            radioNode.LocationY = height;
            radioNode.DrawEquipmentText = InterceptString(radioNode.EquipmentName, "", Font, radioNode.DrawStringWidth, out blankSize);
            radioNode.DrawStringSizeF = blankSize;
            radioNode.GetRadioImage();
            if (radioNode.IsSearchNode && searchY == 0)
            {
                searchY = radioNode.DrawBounds.Y;
            }
            return height + 20;
        }

        /// <summary>
        /// A radio row: background, status icons stacked in one cell (background, analog overlay,
        /// type, busy frame), then the tracking and map icons for digital radios.
        /// </summary>
        protected void DrawRadioRow(Graphics g, DrawRadioNode radioNode)
        {
            if (!IsRowVisible(radioNode.DrawBounds.Y))
            {
                return;
            }
            using (SolidBrush brush = new SolidBrush(radioNode.RectangleColor))
            {
                g.FillRectangle(brush, new Rectangle(radioNode.DrawBounds.X, radioNode.DrawBounds.Y - _nScrollbarValue,
                    radioNode.DrawBounds.Width, radioNode.DrawBounds.Height));
            }
            g.DrawString(radioNode.DrawEquipmentText, Font, _penText.Brush,
                new PointF(radioNode.DrawStringLocation.X, radioNode.DrawStringLocation.Y - _nScrollbarValue));
            DrawIcon(g, radioNode.RadioBackImage, radioNode.DrawImageLocation);
            if (radioNode.RadioBackImage != ImageName.Null && radioNode.RadioType == 1)
            {
                g.DrawImage(Resource.A, new Rectangle(radioNode.DrawImageLocation.X, radioNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));
            }
            DrawIcon(g, radioNode.RadioTypeImage, radioNode.DrawImageLocation);
            if (radioNode.RadioRefreshImage != ImageName.Null)
            {
                Rectangle rect = radioNode.DrawImageLocation;
                g.DrawImage(GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioRefreshImage),
                    new RectangleF(rect.X, rect.Y - _nScrollbarValue, 16, 16), (RectangleF)(radioNode.RectangleRadioRefresh), GraphicsUnit.Pixel);
            }
            if (radioNode.RadioType != 1)
            {
                DrawIcon(g, radioNode.RadioOnMapImage, radioNode.DrawImageOnMap);
                DrawIcon(g, radioNode.RadioTrackingImage, radioNode.DrawImageTracking);
            }
        }

        /// <summary>
        /// Hover and selection of one radio row. A left click on its map icon shows or hides the
        /// radio on the map and one on its tracking icon starts or stops tracking (GPS radios,
        /// for users with the "GPS" permission). Returns true when p is on the row.
        /// </summary>
        protected bool HitRadioNode(DrawRadioNode radioNode, string parentGuid, Point p, MouseStatus mouseStatus, MouseButtons button)
        {
            bool isHit = radioNode.DrawBounds.Contains(p);
            if (mouseStatus == MouseStatus.MouseMove)
            {
                radioNode.IsMouseMove = isHit;
                return isHit;
            }
            radioNode.IsSelecedNode = isHit;
            if (!isHit)
            {
                return false;
            }
            _selecedEquipmentType = EquipmentType.Radio;
            _selecedParaentGuid = parentGuid;
            if (button == MouseButtons.Left)
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioNode.OneselfGUID);
                if (radio != null && radio.GetHasGps() && EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("GPS"))
                {
                    if (radioNode.DrawImageOnMap.Contains(p))
                    {
                        bool bOnShow = radio.IsOnShowMap;
                        RaiseClickToolMenu(EquipmentType.Radio, string.Empty, radioNode.OneselfGUID, bOnShow ? ClickMenuType.HideRadioOnMap : ClickMenuType.ShowRadioOnMap);
                    }
                    else if (radioNode.DrawImageTracking.Contains(p) && radio.GetStatus("Online") == 1)
                    {
                        RaiseClickToolMenu(EquipmentType.Radio, string.Empty, radioNode.OneselfGUID, radio.IsTracking ? ClickMenuType.StopTracking : ClickMenuType.StartTracking);
                    }
                    radioNode.UpdateRadioAttribute();
                    radioNode.GetRadioImage();
                }
            }
            return true;
        }

        /// <summary>
        /// Records a hit on a master or talk-group row: its GUID and bounds, and on a press the
        /// type and parent the menu events carry. Returns whether p is on the row.
        /// </summary>
        protected bool HitParentNode(Rectangle bounds, Point p, MouseStatus mouseStatus, string guid, string parentGuid, EquipmentType equipmentType, ref string hitGuid, ref Rectangle hitRect)
        {
            if (!bounds.Contains(p))
            {
                return false;
            }
            hitGuid = guid;
            hitRect = bounds;
            if (mouseStatus == MouseStatus.MouseUp)
            {
                _selecedEquipmentType = equipmentType;
                _selecedParaentGuid = parentGuid;
            }
            return true;
        }

        /// <summary>
        /// Sets a row's hover flag on a move, or its selection flag on a press.
        /// </summary>
        protected static void SetNodeFlags(MouseStatus mouseStatus, bool isHit, Action<bool> setMouseMove, Action<bool> setSeleced)
        {
            if (mouseStatus == MouseStatus.MouseMove)
            {
                setMouseMove(isHit);
            }
            else
            {
                setSeleced(isHit);
            }
        }

        /// <summary>
        /// Shortens the name one character at a time until "name...suffix" fits in length.
        /// </summary>
        protected string InterceptString(string showText, string addText, Font f, float length, out SizeF sizeName)
        {
            string endShowText = string.Format("{0}{1}", showText, addText);
            sizeName = TextRenderer.MeasureText(endShowText, f);
            while (sizeName.Width >= length && showText.Length > 0)
            {
                showText = showText.Remove(showText.Length - 1);
                endShowText = string.Format("{0}...{1}", showText, addText);
                sizeName = TextRenderer.MeasureText(endShowText, f);
            }
            return endShowText;
        }

        #endregion

        #region 鼠标

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_treeViewScrollbar.Visible)
            {
                int maxValue = _treeViewScrollbar.Maximum - Height;
                int moveValue = Math.Max(0, Math.Min(maxValue, _nScrollbarValue - e.Delta));
                _treeViewScrollbar.Value = moveValue;
                _nScrollbarValue = moveValue;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (null != _ucTreeToolTip)
            {
                if (_ucTreeToolTip.Bounds.Contains(Cursor.Position))
                {
                    Point pt = _ucTreeToolTip.Location;
                    _ucTreeToolTip.Location = new Point(pt.X, pt.Y + 2);
                }
                else
                {
                    CloseToolTip();
                }
            }
        }

        /// <summary>
        /// Hover highlight, and the radio tooltip below the hovered radio when tooltips are on.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                Focus();
                Rectangle moveRect = new Rectangle();
                string moveGuid;
                lock (_lock)
                {
                    moveGuid = HitNodes(new Point(e.X, e.Y + _nScrollbarValue), MouseStatus.MouseMove, MouseButtons.None, ref moveRect);
                }
                Invalidate();

                IDMRRadio radio = string.IsNullOrEmpty(moveGuid) ? null : EquipmentList.GetIntance.GetDMRRadioByRadioGuid(moveGuid);
                if (!_isShowToolTip || radio == null)
                {
                    CloseToolTip();
                    return;
                }
                Point location = PointToScreen(new Point(moveRect.X, moveRect.Bottom - _nScrollbarValue));
                if (_ucTreeToolTip == null)
                {
                    _ucTreeToolTip = new UCTreeToolTip();
                    _ucTreeToolTip.MouseEnter += _ucTreeToolTip_MouseEnter;
                    _ucTreeToolTip.SetEquipment(moveGuid);
                    _ucTreeToolTip.Location = location;
                    _ucTreeToolTip.Show(this.Parent);
                }
                else
                {
                    _ucTreeToolTip.SetEquipment(moveGuid);
                    _ucTreeToolTip.Location = location;
                    _ucTreeToolTip.Invalidate();
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMouseMove", 0, er.Message + er.StackTrace);
            }
        }

        private void _ucTreeToolTip_MouseEnter(object sender, EventArgs e)
        {
            CloseToolTip();
        }

        private void CloseToolTip()
        {
            if (_ucTreeToolTip != null)
            {
                _ucTreeToolTip.Close();
                _ucTreeToolTip.Dispose();
            }
            _ucTreeToolTip = null;
        }

        public void setToolTipShow(bool isShow)
        {
            _isShowToolTip = isShow;
            CloseToolTip();
        }

        /// <summary>
        /// Each press selects the row under the pointer; a right press sets the context menu of
        /// the selected radio, talk group or master (none on empty space).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                Rectangle rect = new Rectangle();
                lock (_lock)
                {
                    _selecedEquipmentType = EquipmentType.Null;
                    _selecedParaentGuid = string.Empty;
                    _selecedGuid = HitNodes(new Point(e.X, e.Y + _nScrollbarValue), MouseStatus.MouseUp, e.Button, ref rect);
                }
                InitTreeInfo();
                Invalidate();
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }
                ContextMenuStrip = null;
                if (string.IsNullOrEmpty(_selecedGuid))
                {
                    return;
                }
                IEquipment equipment = EquipmentList.GetIntance.GetEquipment(_selecedGuid);
                if (equipment is IDMRRadio)
                {
                    _toolViewToolStrip.SetEquipmentObject((IDMRRadio)equipment);
                    ContextMenuStrip = _toolViewToolStrip.TreeViewContextMenuStrip;
                }
                else if (equipment is IDMRGroup)
                {
                    _toolViewToolStrip.SetEquipmentObject((IDMRGroup)equipment);
                    ContextMenuStrip = _toolViewToolStrip.TreeViewContextMenuStrip;
                }
                else if (equipment is IDMRMaster)
                {
                    _toolViewToolStrip.SetEquipmentObject((IDMRMaster)equipment);
                    ContextMenuStrip = _toolViewToolStrip.TreeViewContextMenuStrip;
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMouseDown", 0, er.Message + er.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// The menu is built again so its texts follow the new language.
        /// </summary>
        public void LanguageChange()
        {
            _toolViewToolStrip = new TreeViewToolStrip();
            _toolViewToolStrip.OnClickMenuFunction += _toolViewToolStrip_OnClickMenuFunction;
            _toolViewToolStrip.OnClickTelemetryCommand += _toolViewToolStrip_OnClickTelemetryCommand;
        }
    }
}
