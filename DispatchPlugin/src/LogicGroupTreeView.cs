/*
 * Draws a scrollable tree of logic groups and their radios in one owner-painted control, and turns
 * clicks and hovers into selection, expand and collapse, map and tracking commands, and tooltips.
 * The node dictionary, set from outside, holds the top-level groups; each group exposes subgroup
 * and radio dictionaries, and layout, drawing and hit testing all visit subgroups before radios.
 * InitLogicGroupInfo lays the tree out in 20-pixel rows and shows or hides the scrollbar; painting
 * and hit testing then reuse each node's stored bounds, shifted by the scroll offset. Anything
 * that changes nodes or their expand state must lay the tree out again before the stored bounds
 * match what is drawn. A right click on a radio attaches a context menu, and its choices are
 * raised back out through the events together with the stored selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using Microsoft.DirectX.DirectSound;

namespace DispatchPlugin
{
    public class LogicGroupTreeView : Control
    {
        private bool _bMasterTreeRefresh = false;

        /// <summary>
        /// Vertical scroll offset in pixels. Node bounds are stored in content coordinates, so
        /// drawing subtracts this value and hit tests add it to the mouse Y. It is kept in step
        /// with the scrollbar's Value.
        /// </summary>
        private int _nScrollbarValue = 0;

        /// <summary>
        /// Raised with the equipment type, parent guid, node guid, chosen menu type and an int that
        /// every call here passes as 0. Context-menu picks and clicks on a radio's map or tracking
        /// icon both go through it.
        /// </summary>
        public event Action<EquipmentType, string, string, ClickMenuType, int> OnClickToolMenuEvent;
        
        /// <summary>
        /// Raised when a telemetry command is picked from the context menu, with the income flag
        /// and the guid of the node selected at the last mouse down.
        /// </summary>
        public event Action<bool, string, TelemetryVIO> OnClickTelemetryEvent;

        /// <summary>
        /// Top-level groups keyed by guid. Rows are laid out and drawn in this dictionary's
        /// enumeration order.
        /// </summary>
        private Dictionary<string, DrawLogicGroupNode> _pDrawLogicGroupNodelist = new Dictionary<string, DrawLogicGroupNode>();

        /// <summary>
        /// Guards layout and label updates. A C# lock is reentrant on the same thread, so the
        /// recursive helpers that take it again while a caller already holds it do not block.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Custom vertical bar, 12 pixels wide, pinned to the right edge. It is hidden until the
        /// content is taller than the control.
        /// </summary>
        private ControlFactroy.CustomScrollbarV _treeViewScrollbar = new ControlFactroy.CustomScrollbarV();

        /// <summary>
        /// Guid of the node hit by the last mouse down, or empty when the click hit nothing. The
        /// menu and telemetry handlers do nothing while it is empty.
        /// </summary>
        private string _selecedGuid = string.Empty;

        /// <summary>
        /// Passed as the parent guid in menu events. The click handler sets it to empty when a
        /// top-level group is hit.
        /// </summary>
        private string _selecedParaentGuid = string.Empty;

        /// <summary>
        /// Type of the last hit node: a top-level group's own EquipmentNodeType, or Radio when a
        /// radio row is hit.
        /// </summary>
        private EquipmentType _selecedEquipmentType = EquipmentType.Null;

        /// <summary>
        /// Builds the right-click menu for a radio and reports picks through its two events.
        /// LanguageChange replaces it.
        /// </summary>
        private TreeViewToolStrip _toolViewToolStrip = new TreeViewToolStrip();

        /// <summary>
        /// Brush source for all label text. Its color is reset from ForeColor on every paint.
        /// </summary>
        private Pen _penMaster = new Pen(Color.Black);

        /// <summary>
        /// Brush source for top-level row backgrounds. Its color is set from each row's
        /// RectangleColor before filling.
        /// </summary>
        private Pen _penRegion = new Pen(Color.Black);

        private string _analogFlag = "A";

        /// <summary>
        /// Current tooltip window, or null when none is shown. Every close path also disposes it
        /// and sets it to null.
        /// </summary>
        private UCTreeToolTip _ucTreeToolTip = null;

        /// <summary>
        /// Set through setToolTipShow. While false, mouse moves close any tooltip instead of
        /// showing one.
        /// </summary>
        private bool _isShowToolTip = false;

        private string className = "DispatchPlugin.LogicGroupTreeView.";

        /// <summary>
        /// True while the content is taller than the control. Layout narrows every row by 10 pixels
        /// while it is set, so any change to it needs another layout pass.
        /// </summary>
        private bool _isShowTreeScrollBar = false;

        /// <summary>
        /// Font for group labels. Radio labels use the control's Font instead.
        /// </summary>
        private Font _FontRegular;

        public LogicGroupTreeView()
        {
            ForeColor = ColorTranslator.FromHtml("#acb3ea");
            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint and skips the
            // background erase. OnPaint still composes each frame in its own bitmap before copying
            // it to the screen.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
            _FontRegular = ClientConfig.AppConfig.GetInstance.LittleFontRegular;

            // Width and Height here are the size at construction. OnSizeChanged moves the bar to
            // the new right edge, and SetScrollbarVisible sizes it to the control's height when it
            // is shown.
            _treeViewScrollbar.Location = new Point(Width - 12, 0);
            _treeViewScrollbar.Size = new Size(12, Height);
            _treeViewScrollbar.Visible = false;
            _treeViewScrollbar.OnScroll += _treeViewScrollbar_OnScroll;
            Controls.Add(_treeViewScrollbar);

            // Menu picks are forwarded only when the last mouse down selected a node.
            _toolViewToolStrip.OnClickMenuFunction += _toolViewToolStrip_OnClickMenuFunction;
            _toolViewToolStrip.OnClickTelemetryCommand += _toolViewToolStrip_OnClickTelemetryCommand;
            Font = AppConfig.GetInstance.LittleFontRegular;
        }

        /// <summary>
        /// Lays out again and then repaints. When the bar is shown, layout also writes
        /// _nScrollbarValue back into the bar through SetScrollbarVisible.
        /// </summary>
        private void _treeViewScrollbar_OnScroll(object sender, EventArgs e)
        {
            _nScrollbarValue = _treeViewScrollbar.Value;
            InitLogicGroupInfo();
            Invalidate();
        }

        private void _toolViewToolStrip_OnClickTelemetryCommand(bool bIncome,TelemetryVIO telemetry)
        {
            if (!string.IsNullOrEmpty(_selecedGuid))
            {
                if (null != OnClickTelemetryEvent)
                {
                    OnClickTelemetryEvent(bIncome, _selecedGuid, telemetry);
                }
            }
        }

        private void _toolViewToolStrip_OnClickMenuFunction(ClickMenuType menuType)
        {
            if (!string.IsNullOrEmpty(_selecedGuid))
            {
                if (null != OnClickToolMenuEvent)
                {
                    OnClickToolMenuEvent(_selecedEquipmentType, _selecedParaentGuid, _selecedGuid, menuType, 0);
                }
            }
        }

        /// <summary>
        /// Empties the tree and lays it out again. With zero content height this hides a shown
        /// scrollbar and resets the scroll offset to 0.
        /// </summary>
        public void ClearLogicGroupNodeList()
        {
            lock (_lock)
            {
                _pDrawLogicGroupNodelist.Clear();
                InitLogicGroupInfo();
            }
        }

        /// <summary>
        /// Uses Invoke so it can be called from a worker thread. The caller blocks until the UI
        /// thread has run the delegate, which only records the flag and queues a repaint.
        /// </summary>
        public void LogicGroupTreeViewRefresh(bool IsMove)
        {
            Invoke(new Action(() =>
                {
                    _bMasterTreeRefresh = IsMove;
                    Invalidate();
                }));
        }
        
        /// <summary>
        /// The getter returns the live dictionary, so changes made through it are not laid out
        /// until EditLogicGroupInfo or another relayout runs. The setter swaps the reference and
        /// lays out at once, without repainting.
        /// </summary>
        public Dictionary<string, DrawLogicGroupNode> DrawLogicGroupNodeList
        {
            get
            { 
                return _pDrawLogicGroupNodelist;
            }
            set
            {
                _pDrawLogicGroupNodelist = value;
                InitLogicGroupInfo();
            }
        }

        /// <summary>
        /// Row widths are Width minus the scrollbar offset, and whether the bar is needed depends
        /// on Height, so any resize forces a new layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _treeViewScrollbar.Location = new Point(Width - 12, 0);
            InitLogicGroupInfo();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawTreeViewLogicGroupNode(e.Graphics);
        }

        /// <summary>
        /// Public entry point for callers that changed node data or expand state: lays the tree out
        /// and queues a repaint.
        /// </summary>
        public void EditLogicGroupInfo()
        {
            lock (_lock)
            {
                InitLogicGroupInfo();
                Invalidate();
            }
        }

        /// <summary>
        /// Walks the tree in display order and gives each row a Y 20 pixels below the previous one,
        /// a width and a label cut to fit. A collapsed group adds only its own row. It returns the
        /// DrawBounds.Y of the first row flagged as a search hit, or 0 if there is none or an error
        /// occurs. Example: two top groups, the first expanded with one collapsed subgroup and
        /// three radios, give rows at 0, 20, 40, 60 and 80, the second group at 100, and a total
        /// height of 120.
        /// </summary>
        private int InitLogicGroupInfo()
        {
            try
            {
                lock (_lock)
                {
                    int searchNodeX = 0;
                    // Reserves 10 pixels of each row for the scrollbar while it is shown.
                    int offsetX = _isShowTreeScrollBar ? 10 : 0;
                    int height = 0;
                    foreach (var node in _pDrawLogicGroupNodelist)
                    {
                        var guid = node.Key;
                        var logicGroupNode = node.Value;

                        logicGroupNode.DrawWidth = Width - offsetX;
                        logicGroupNode.LocationY = height;
                        int count = logicGroupNode.RadioCount;
                        // The radio count is appended to the name as " (n)" and is kept whole when
                        // the label is cut.
                        string strCount = string.Format(" ({0})", count);
                        SizeF blankSize;
                        logicGroupNode.DrawEquipmentText = InterceptString(
                            logicGroupNode.EquipmentName, strCount, _FontRegular,
                            logicGroupNode.DrawStringWidth, out blankSize);
                        logicGroupNode.DrawStringSizeF = blankSize;
                        height += 20;

                        // searchNodeX stays 0 until the first search hit, so only the earliest
                        // matching row in display order is recorded. A hit on the very first row
                        // also gives 0.
                        if (logicGroupNode.IsSearchNode && searchNodeX == 0)
                        {
                            searchNodeX = logicGroupNode.DrawBounds.Y;
                        }

                        if (logicGroupNode.IsExpand)
                        {
                            height = LogicGroupExpand(height, offsetX, logicGroupNode,
                            _FontRegular, ref searchNodeX);

                        }

                    }
                    // Called last so the scrollbar sees the full content height. It may call this
                    // method again; see SetScrollbarVisible.
                    SetScrollbarVisible(height);

                    
                    return searchNodeX;
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(
                    className + "InitLogicGroupInfo", 0, er.Message + er.StackTrace);
                return 0;
            }


        }

        /// <summary>
        /// Shows the scrollbar when the content is taller than the control and hides it otherwise.
        /// A change in visibility changes the row width offset, so it lays out again at once. By
        /// then the flag already holds its new value, so the nested pass does not flip it back and
        /// the recursion stops after one level.
        /// </summary>
        private void SetScrollbarVisible(int height)
        {
            try
            {
                if (height > Height)
                {
                    if (!_isShowTreeScrollBar)
                    {
                        _isShowTreeScrollBar = true;
                        _treeViewScrollbar.Visible = true;
                        InitLogicGroupInfo();
                        Invalidate();
                    }

                    // Maximum is the full content height in pixels, so scroll values are pixel
                    // offsets into the content.
                    _treeViewScrollbar.Maximum = height;
                    _treeViewScrollbar.LargeChange = (height / Height) + Height;
                    _treeViewScrollbar.Height = Height-2;
                    _treeViewScrollbar.Value = _nScrollbarValue;

                }
                else if(_isShowTreeScrollBar)
                {
                    // The content now fits, so the view returns to the top before the row width
                    // grows back.
                    _treeViewScrollbar.Value = 0;
                    _nScrollbarValue = 0;
                    _isShowTreeScrollBar = false;
                    _treeViewScrollbar.Visible = false;
                    InitLogicGroupInfo();
                    Invalidate();
                   
                }
            }
            catch (Exception f)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(
                    className + "SetScrollbarVisible", 0, f.Message + f.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes the label of one node after its name or radio count changed. For a group it
        /// checks the top level first and then searches subgroups depth first. For a radio it
        /// searches the radio lists of all groups. It stops at the first match and neither moves
        /// rows nor repaints.
        /// </summary>
        public bool UpdateLogicGroupInfo(EquipmentType equipmentType, string findGuid)
        {
            try
            {
                lock (_lock)
                {

                    if (equipmentType == EquipmentType.LogicGroup)
                    {
                        SizeF blankSize = new SizeF();
                        if (_pDrawLogicGroupNodelist.ContainsKey(findGuid))
                        {
                            DrawLogicGroupNode node = _pDrawLogicGroupNodelist[findGuid];
                            int count = node.RadioCount;
                            string strCount = string.Format(" ({0})", count);

                            node.DrawEquipmentText = InterceptString(node.EquipmentName,
                                strCount, _FontRegular, node.DrawStringWidth, out blankSize);
                            node.DrawStringSizeF = blankSize;
                        }
                        else
                        {
                            foreach (var node in _pDrawLogicGroupNodelist)
                            {
                                bool isFind = FindLogicGroup(node.Value, findGuid);
                                if (isFind)
                                {
                                    break;
                                }
                            }
                        }

                    }
                    else if (equipmentType == EquipmentType.Radio)
                    {
                        foreach (var node in _pDrawLogicGroupNodelist)
                        {
                            bool isFind = FindLogicGroup_Radio(node.Value, findGuid);
                            if (isFind)
                            {
                                break;
                            }
                        }
                    }

                }
                return false;
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(
                    className + "UpdateLogicGroupInfo", 0, er.Message + er.StackTrace);
                return false;
            }

        }

        /// <summary>
        /// Depth-first search below one group for a subgroup with the given guid. When found, it
        /// recomputes that subgroup's cut label and returns true so callers stop. A group with no
        /// subgroups ends its branch at once.
        /// </summary>
        private bool FindLogicGroup(DrawLogicGroupNode logicGroupNode, string findGuid)
        {
            try
            {
                lock (_lock)
                {
                    SizeF blankSize = new SizeF();
                    Dictionary<string, DrawLogicGroupNode> logicGroupList = logicGroupNode.GetLogicGroupList();
                    if (logicGroupList.Count == 0)
                    {
                        return false;
                    }

                    if (logicGroupList.ContainsKey(findGuid))
                    {
                        DrawLogicGroupNode node = logicGroupList[findGuid];
                        int count = node.RadioCount;
                        string strCount = string.Format(" ({0})", count);

                        node.DrawEquipmentText = InterceptString(node.EquipmentName,
                            strCount, _FontRegular, node.DrawStringWidth, out blankSize);
                        node.DrawStringSizeF = blankSize;
                        return true;
                    }
                    else
                    {
                        foreach (var node in logicGroupList)
                        {
                            bool isFind = FindLogicGroup(node.Value, findGuid);
                            if (isFind)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Same search for a radio guid: checks this group's radios, then recurses into its
        /// subgroups. On a hit it recomputes the radio's label with the control Font and refreshes
        /// its image.
        /// </summary>
        private bool FindLogicGroup_Radio(DrawLogicGroupNode logicGroupNode, string findGuid)
        {
            try
            {
                lock (_lock)
                {
                    SizeF blankSize = new SizeF();
                    Dictionary<string, DrawRadioNode> radioList = logicGroupNode.GetRadioNodeList();

                    // Returns only when a group has neither radios nor subgroups, so radios in
                    // deeper subgroups are still reached by this search.
                    if (radioList.Count == 0 && logicGroupNode.GetLogicGroupList().Count == 0)
                    {
                        return false;
                    }

                    if (radioList.ContainsKey(findGuid))
                    {
                        DrawRadioNode node = radioList[findGuid];

                        node.DrawEquipmentText = InterceptString(node.EquipmentName,
                            "", this.Font, node.DrawStringWidth, out blankSize);
                        node.DrawStringSizeF = blankSize;
                        node.GetRadioImage();
                        return true;
                    }
                    else
                    {
                        Dictionary<string, DrawLogicGroupNode> logicGroupList = logicGroupNode.GetLogicGroupList();
                        foreach (var node in logicGroupList)
                        {
                            bool isFind = FindLogicGroup_Radio(node.Value, findGuid);
                            if (isFind)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Lays out the children of an expanded group below the current height and returns the
        /// height after them. Subgroups come first, each followed at once by its own expanded
        /// children, then the group's radios. Example: called at 40 for a group with one collapsed
        /// subgroup and two radios, it places rows at 40, 60 and 80 and returns 100. On an error it
        /// returns the height reached so far, so rows already placed keep their positions.
        /// </summary>
        private int LogicGroupExpand(int height, int offset, DrawLogicGroupNode drawLogicGroupNode,
            Font logicFont, ref int searchNodeX)
        {
            try
            {
                lock (_lock)
                {
                    SizeF blankSize = new SizeF();

                    Dictionary<string, DrawLogicGroupNode> logicGroupList = drawLogicGroupNode.GetLogicGroupList();

                    foreach (var node in logicGroupList)
                    {
                        var logicGroupNode = node.Value;
                        // Children get the same width as top-level rows. Groups are measured with
                        // logicFont and radios with the control Font.
                        logicGroupNode.DrawWidth = Width - offset;
                        logicGroupNode.LocationY = height;
                        int count = logicGroupNode.RadioCount;
                        string strCount = string.Format(" ({0})", count);
                        logicGroupNode.DrawEquipmentText = InterceptString(
                            logicGroupNode.EquipmentName, strCount, logicFont,
                            logicGroupNode.DrawStringWidth, out blankSize);
                        logicGroupNode.DrawStringSizeF = blankSize;
                        height += 20;
                        if (logicGroupNode.IsSearchNode && searchNodeX == 0)
                        {
                            searchNodeX = logicGroupNode.DrawBounds.Y;
                        }
                        if (logicGroupNode.IsExpand)
                        {
                            height = LogicGroupExpand(height, offset, logicGroupNode,
                            logicFont, ref searchNodeX);
                        }
                    }


                    Dictionary<string, DrawRadioNode> radioNodeList = drawLogicGroupNode.GetRadioNodeList();

                    foreach (var node in radioNodeList)
                    {
                        var radioNode = node.Value;

                        radioNode.DrawWidth = Width - offset;
                        radioNode.LocationY = height;
                        radioNode.DrawEquipmentText = InterceptString(
                            radioNode.EquipmentName, "", Font, radioNode.DrawStringWidth, out blankSize);
                        radioNode.DrawStringSizeF = blankSize;
                        radioNode.GetRadioImage();
                        height += 20;

                        if (radioNode.IsSearchNode && searchNodeX == 0)
                        {
                            searchNodeX = radioNode.DrawBounds.Y;
                        }

                    }

                    return height;
                }
            }
            catch
            {
                return height;
            }

        }

        /// <summary>
        /// Paints the whole tree into an off-screen bitmap the size of the control, then copies it
        /// to the screen in one call. A row is drawn only if its 20-pixel slot overlaps the visible
        /// band; with a scroll offset of 100 and Height 300, rows whose Y lies from 80 to 400 are
        /// drawn, each shifted up by 100. Children of expanded groups are visited even when the
        /// parent row is off-screen, because the test is made per row. Any exception drops the
        /// frame without drawing it.
        /// </summary>
        private void DrawTreeViewLogicGroupNode(Graphics g)
        {
            try
            {
                Bitmap mBitmap = new Bitmap(Width, Height);

                Graphics mGraphics = Graphics.FromImage(mBitmap);
                
                mGraphics.Clear(Color.FromArgb(26,28,41));

                mGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                mGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // Text color follows ForeColor on every paint.
                _penMaster.Color = ForeColor;

                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    var guid = node.Key;
                    DrawLogicGroupNode logicGroupNode = node.Value;
                    if (logicGroupNode.DrawBounds.Y + 20 >= _nScrollbarValue && logicGroupNode.DrawBounds.Y <= Height + _nScrollbarValue)
                    {
                        Color _colorValue = logicGroupNode.RectangleColor;

                  
                        _penRegion.Color = _colorValue;
                        mGraphics.FillRectangle(
                                _penRegion.Brush, new RectangleF(
                                    logicGroupNode.DrawBounds.X, logicGroupNode.DrawBounds.Y- _nScrollbarValue, logicGroupNode.DrawBounds.Width,
                                    logicGroupNode.DrawBounds.Height));

                        mGraphics.DrawString(logicGroupNode.DrawEquipmentText, _FontRegular,
                            _penMaster.Brush, new PointF(logicGroupNode.DrawStringLocation.X,
                                logicGroupNode.DrawStringLocation.Y - _nScrollbarValue));

                        // Group icon drawn at 16x16. The expand arrow is 12x12 and is skipped when
                        // the node reports no expand image.
                        mGraphics.DrawImage(GlobalDispatch.GetInstance.GetImageByName(logicGroupNode.ShowImage),
                            new RectangleF(logicGroupNode.DrawImageLocation.X,
                                logicGroupNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));

                        if (logicGroupNode.ShowExpandImage != ImageName.Null)
                        {
                            mGraphics.DrawImage(
                                GlobalDispatch.GetInstance.GetImageByName(logicGroupNode.ShowExpandImage),
                                new RectangleF(logicGroupNode.DrawExpandImageLocation.X,
                                    logicGroupNode.DrawExpandImageLocation.Y - _nScrollbarValue, 12, 12));
                        }
                    }
                    if (logicGroupNode.IsExpand)
                    {
                        DrawLogicGroupChildNode(mGraphics, logicGroupNode,_FontRegular, _penMaster);
                    }


                }

                g.DrawImage(mBitmap, 0, 0);
                mGraphics.Dispose();
                mBitmap.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Draws the rows below an expanded group in the order layout gave them: subgroups, each
        /// with its own expanded children, then radios. A radio row stacks up to six images. The
        /// background, the Resource.A overlay when RadioType is 1, the type image and the refresh
        /// image all share one 16x16 spot. Map and tracking icons have their own spots and are
        /// drawn only for other radio types.
        /// </summary>
        private void DrawLogicGroupChildNode(Graphics pGraphics,DrawLogicGroupNode drawLogicGroupNode,
            Font font, Pen pen)
        {
            try
            {
                Color _colorValue = new Color();
                Pen _penRegion = new Pen(_colorValue);
                Dictionary<string, DrawLogicGroupNode> logicGroupList = drawLogicGroupNode.GetLogicGroupList();

                foreach (var node in logicGroupList)
                {
                    var guid = node.Key;
                    var logicGroupNode = node.Value;

                    if (logicGroupNode.DrawBounds.Y + 20 >= _nScrollbarValue && logicGroupNode.DrawBounds.Y <= Height + _nScrollbarValue)
                    {
                        _colorValue = logicGroupNode.RectangleColor;
                        _penRegion = new Pen(_colorValue);
                        pGraphics.FillRectangle(
                            _penRegion.Brush, new RectangleF(
                                logicGroupNode.DrawBounds.X, logicGroupNode.DrawBounds.Y - _nScrollbarValue, logicGroupNode.DrawBounds.Width,
                                logicGroupNode.DrawBounds.Height));

                        pGraphics.DrawString(logicGroupNode.DrawEquipmentText, font, pen.Brush,
                            new PointF(logicGroupNode.DrawStringLocation.X,
                                logicGroupNode.DrawStringLocation.Y - _nScrollbarValue));

                        pGraphics.DrawImage(GlobalDispatch.GetInstance.GetImageByName(logicGroupNode.ShowImage),
                            new RectangleF(logicGroupNode.DrawImageLocation.X,
                                logicGroupNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));

                        if (logicGroupNode.ShowExpandImage != ImageName.Null)
                        {
                            pGraphics.DrawImage(
                                GlobalDispatch.GetInstance.GetImageByName(logicGroupNode.ShowExpandImage),
                                new RectangleF(logicGroupNode.DrawExpandImageLocation.X,
                                    logicGroupNode.DrawExpandImageLocation.Y - _nScrollbarValue, 12, 12));
                        }

                    }

                    if (logicGroupNode.IsExpand)
                    {
                        DrawLogicGroupChildNode(pGraphics,logicGroupNode, font, pen);
                    }
                }

                Dictionary<string, DrawRadioNode> radioNodeList = drawLogicGroupNode.GetRadioNodeList();

                foreach (var node in radioNodeList)
                {
                    var guid = node.Key;
                    var radioNode = node.Value;

                    if (radioNode.DrawBounds.Y + 20 >= _nScrollbarValue && radioNode.DrawBounds.Y <= Height + _nScrollbarValue)
                    {
                        _colorValue = radioNode.RectangleColor;
                        _penRegion = new Pen(_colorValue);
                        pGraphics.FillRectangle(
                            _penRegion.Brush, new RectangleF(
                                radioNode.DrawBounds.X, radioNode.DrawBounds.Y - _nScrollbarValue, radioNode.DrawBounds.Width,
                                radioNode.DrawBounds.Height));

                        // Radio text uses the control Font, matching the font it was measured with
                        // during layout.
                        pGraphics.DrawString(radioNode.DrawEquipmentText, Font, pen.Brush,
                            new PointF(radioNode.DrawStringLocation.X,
                                radioNode.DrawStringLocation.Y - _nScrollbarValue));

                        if (radioNode.RadioBackImage != ImageName.Null)
                        {
                            pGraphics.DrawImage(GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioBackImage),
                                new RectangleF(radioNode.DrawImageLocation.X,
                                    radioNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));

                            if (radioNode.RadioType == 1)
                                pGraphics.DrawImage(
                                  Resource.A,
                                    new RectangleF(radioNode.DrawImageLocation.X,
                                        radioNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));
                        }

                        if (radioNode.RadioTypeImage != ImageName.Null)
                        {
                            pGraphics.DrawImage(
                                GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioTypeImage),
                                new RectangleF(radioNode.DrawImageLocation.X,
                                    radioNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16));
                        }

                        if (radioNode.RadioRefreshImage != ImageName.Null)
                        {
                            // This DrawImage overload copies only the RectangleRadioRefresh region
                            // of the refresh image, scaled into the 16x16 target, so the node
                            // chooses which part of the image appears.
                            pGraphics.DrawImage(GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioRefreshImage),
                                new RectangleF(radioNode.DrawImageLocation.X,
                                    radioNode.DrawImageLocation.Y - _nScrollbarValue, 16, 16), (RectangleF)(radioNode.RectangleRadioRefresh), GraphicsUnit.Pixel);
                        }

                        if (radioNode.RadioType != 1)
                        {
                            if (radioNode.RadioOnMapImage != ImageName.Null)
                            {
                                pGraphics.DrawImage(
                                    GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioOnMapImage),
                                    new RectangleF(radioNode.DrawImageOnMap.X,
                                        radioNode.DrawImageOnMap.Y - _nScrollbarValue, 16, 16));
                            }

                            if (radioNode.RadioTrackingImage != ImageName.Null)
                            {
                                pGraphics.DrawImage(
                                    GlobalDispatch.GetInstance.GetImageByName(radioNode.RadioTrackingImage),
                                    new RectangleF(radioNode.DrawImageTracking.X,
                                        radioNode.DrawImageTracking.Y - _nScrollbarValue, 16, 16));
                            }
                        }




                    }

                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills a rectangle with an image through a texture brush whose origin is moved to the
        /// rectangle's corner. This aligns the image's top-left with locationPT rather than with
        /// the surface origin. A larger rectangle repeats the image as tiles.
        /// </summary>
        private void DrawRectangleImage(Image img, PointF locationPT, SizeF imageSize, Graphics g)
        {
            using (TextureBrush brush = new TextureBrush(img))
            {
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(brush, new RectangleF(locationPT, imageSize));
            }
        }

        /// <summary>
        /// Shortens the name one character at a time until "name...count" fits in length, so the
        /// count suffix is never cut. Example: "Group North (12)" too wide becomes "Group Nort...
        /// (12)", then "Group Nor... (12)" and so on. If even the bare "..." plus suffix is wider
        /// than length, the loop stops once the name is empty and returns "..." plus the suffix.
        /// </summary>
        private string InterceptString(string showText, string addText, Font f, float length, out SizeF sizeName)
        {
            // A temporary Graphics from the control is used only for measuring and is disposed on
            // both return paths.
            Graphics g = CreateGraphics();
            string endShowText = string.Format("{0}{1}", showText, addText);
            sizeName = g.MeasureString(endShowText, f);
            // A label that measures exactly the available width is treated as too wide.
            if (sizeName.Width < length)
            {
                g.Dispose();
                return endShowText;
            }
            while (sizeName.Width >= length && showText.Length > 0)
            {
                showText = showText.Remove(showText.Length - 1);
                endShowText = string.Format("{0}...{1}", showText, addText);
                sizeName = g.MeasureString(endShowText, f);
            }
            g.Dispose();
            return endShowText;
        }

        /// <summary>
        /// Scrolls by the wheel delta in pixels, clamped to 0 through Maximum minus Height, then
        /// repaints without a new layout. WinForms reports 120 per notch. From an offset of 200, a
        /// notch toward the user (Delta -120) gives 320, and a notch away gives 80.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_treeViewScrollbar.Visible)
            {

                int maxValue = _treeViewScrollbar.Maximum - Height;
                int moveValue = _nScrollbarValue - e.Delta;
                if (moveValue < 0)
                {
                    moveValue = 0;
                }
                else if (moveValue > maxValue)
                {
                    moveValue = maxValue;
                }
                _treeViewScrollbar.Value = moveValue;
                _nScrollbarValue = moveValue;
                Invalidate();
            }
        }

        /// <summary>
        /// Leaving the control onto the tooltip keeps the tooltip open and moves it 2 pixels down.
        /// Leaving anywhere else closes and disposes it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (null != _ucTreeToolTip)
            {
                if (_ucTreeToolTip.Bounds.Contains(Cursor.Position))
                {
                    Point pt = _ucTreeToolTip.Location;
                    _ucTreeToolTip.Location = new Point(pt.X,pt.Y+2);
                }
                else
                {
                    _ucTreeToolTip.Close();
                    _ucTreeToolTip.Dispose();
                    _ucTreeToolTip = null;
                }

            }
        }

        /// <summary>
        /// Tracks the hover state of every row and keeps at most one tooltip, shown for a hovered
        /// radio. The pointer is moved into content coordinates by adding the scroll offset.
        /// Top-level rows are tested here, and each expanded group hands its children to
        /// SetChildLogicGroupExpand, which reports the hovered guid and bounds by ref. The control
        /// repaints on every move so hover colors follow the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                // Taking focus on hover lets this control receive mouse wheel messages, which
                // WinForms delivers to the focused control.
                Focus();
                string moveGuid = string.Empty;
                Rectangle moveRect = new Rectangle();
                Point pt = new Point(e.X, e.Y + _nScrollbarValue);
                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    string guid = node.Key;
                    DrawLogicGroupNode logicGroupNode = node.Value;
                    if (logicGroupNode.DrawBounds.Contains(pt))
                    {
                        logicGroupNode.IsMouseMove = true;
                        moveGuid = guid;
                        moveRect = logicGroupNode.DrawBounds;
                    }
                    else
                    {
                        logicGroupNode.IsMouseMove = false;
                    }
                    if (logicGroupNode.IsExpand)
                    {
                        SetChildLogicGroupExpand(logicGroupNode, pt, MouseStatus.MouseMove, MouseButtons.Left,
                            ref moveGuid, ref moveRect);
                    }
                }

                Invalidate();

                // With tooltips switched off, any open tooltip is closed and nothing else happens.
                if (!_isShowToolTip)
                {
                    if (_ucTreeToolTip != null)
                    {
                        _ucTreeToolTip.Close();
                        _ucTreeToolTip.Dispose();
                    }
                    _ucTreeToolTip = null;
                    return;

                }


                if (!string.IsNullOrEmpty(moveGuid))
                {
                    // The tooltip is placed just below the hovered row. The row bottom is moved
                    // back to view coordinates before conversion to screen coordinates.
                    var location = this.PointToScreen(new Point(moveRect.X, moveRect.Bottom - _nScrollbarValue));
                    var radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(moveGuid);
                    if (radio != null)
                    {
                        // An existing tooltip is reused and only retargeted and moved.
                        if (_ucTreeToolTip == null)
                        {
                            _ucTreeToolTip = new UCTreeToolTip();
                            _ucTreeToolTip.MouseEnter += _ucTreeToolTip_MouseEnter;
                            _ucTreeToolTip.SetEquipment(moveGuid);
                            _ucTreeToolTip.Location = location;
                            _ucTreeToolTip.Invalidate();
                            _ucTreeToolTip.Show(this.Parent);
                        }
                        else
                        {
                            _ucTreeToolTip.SetEquipment(moveGuid);
                            _ucTreeToolTip.Location = location;
                            _ucTreeToolTip.Invalidate();

                        }
                        return;
                    }
                }

                // Reached when nothing is hovered or the hovered guid does not resolve to a radio,
                // so any tooltip is closed.
                if (_ucTreeToolTip != null)
                {
                    _ucTreeToolTip.Close();
                    _ucTreeToolTip.Dispose();
                }
                _ucTreeToolTip = null;
            }
            catch { }
        }

        /// <summary>
        /// The tooltip closes as soon as the pointer enters it.
        /// </summary>
        private void _ucTreeToolTip_MouseEnter(object sender, EventArgs e)
        {
            if (_ucTreeToolTip != null)
            {
                _ucTreeToolTip.Close();
                _ucTreeToolTip.Dispose();
            }
            _ucTreeToolTip = null;
        }

        /// <summary>
        /// Switches tooltips on or off and always closes a current one, so the new setting takes
        /// effect with the next mouse move.
        /// </summary>
        public void setToolTipShow(bool isShow)
        {
            try
            {
                _isShowToolTip = isShow;
                if (_ucTreeToolTip != null)
                {
                    _ucTreeToolTip.Close();
                    _ucTreeToolTip.Dispose();
                }
                _ucTreeToolTip = null;
            }
            catch { }
          
        }

        /// <summary>
        /// Applies one mouse event to the children of an expanded group, recursing into expanded
        /// subgroups first. With MouseMove it sets or clears hover flags. With MouseUp it clears
        /// selection on the children, selects the hit row and, on a left click, toggles a hit
        /// subgroup's expansion or acts on a radio's map or tracking icon. The hit node's guid and
        /// bounds are written through the refs, so the last hit visited wins.
        /// </summary>
        private bool SetChildLogicGroupExpand(DrawLogicGroupNode drawLogicGroupNode, Point p,
            MouseStatus mouseStatus, MouseButtons eButton, ref string moveGuid,ref Rectangle moveRect)
        {
            try
            {
                bool isRefresh = false;
                Dictionary<string, DrawLogicGroupNode> logicGroupList = drawLogicGroupNode.GetLogicGroupList();
                foreach (var node in logicGroupList)
                {
                    var guid = node.Key;
                    var logicGroupNode = node.Value;
                    if (mouseStatus == MouseStatus.MouseUp)
                    {
                        logicGroupNode.IsSelecedNode = false;
                    }

                    if (logicGroupNode.IsExpand)
                    {
                        isRefresh = SetChildLogicGroupExpand(logicGroupNode,p, mouseStatus, eButton,
                            ref moveGuid, ref moveRect);
                    }
                    if (logicGroupNode.DrawBounds.Contains(p))
                    {
                        if (mouseStatus == MouseStatus.MouseMove)
                        {
                            logicGroupNode.IsMouseMove = true;
                        }
                        else if (mouseStatus == MouseStatus.MouseUp)
                        {
                            logicGroupNode.IsSelecedNode = true;
                            if (eButton == MouseButtons.Left)
                            {
                                logicGroupNode.IsExpand = !logicGroupNode.IsExpand;
                                isRefresh = true;
                            }
                        }

                        moveRect = logicGroupNode.DrawBounds;
                        moveGuid = guid;
                    }
                    else if (mouseStatus == MouseStatus.MouseMove)
                    {
                        logicGroupNode.IsMouseMove = false;
                    }
                    else if (mouseStatus == MouseStatus.MouseUp)
                    {
                        logicGroupNode.IsSelecedNode = false;
                    }
                }

                Dictionary<string, DrawRadioNode> radioNodeList = drawLogicGroupNode.GetRadioNodeList();
                foreach (var node in radioNodeList)
                {
                    var guid = node.Key;
                    var radioNode = node.Value;
                    if (radioNode.DrawBounds.Contains(p))
                    {
                        if (mouseStatus == MouseStatus.MouseMove)
                        {
                            radioNode.IsMouseMove = true;
                        }
                        else if (mouseStatus == MouseStatus.MouseUp)
                        {
                            radioNode.IsSelecedNode = true;
                            if (eButton == MouseButtons.Left)
                            {
                                // Icon clicks act only when the radio has GPS and the logged-in
                                // account holds the GPS permission.
                                var radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(guid);
                                if (radio.GetHasGps() && EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("GPS"))
                                {
                                    if (radioNode.DrawImageOnMap.Contains(p))
                                    {
                                        // Toggles map display: raises Hide or Show according to
                                        // the current state, then flips IsOnShowMap locally. A
                                        // radio that becomes shown, or that is still tracked,
                                        // keeps a tracking record with its new show state; one
                                        // that is hidden and not tracked has its record deleted.
                                        // Example: a shown, tracked radio is clicked, so Hide is
                                        // raised and the record is rewritten as tracked but not
                                        // shown.
                                        bool bOnShow = radio.IsOnShowMap;
                                        ClickMenuType menuType = bOnShow ? ClickMenuType.HideRadioOnMap : ClickMenuType.ShowRadioOnMap;
                                        OnClickToolMenuEvent(EquipmentType.Radio, string.Empty, guid, menuType,0);
                                        radio.IsOnShowMap = !bOnShow;
                                        if (!bOnShow || radio.IsTracking)
                                        {
                                            TrackingRecordClass tracking = new TrackingRecordClass(radio.GetRadioID(), radio.IsTracking, !bOnShow);
                                            TrackingRecordList.GetInstance.AddTrackingRadio(radio.GetRadioID(), tracking);
                                        }
                                        else
                                        {
                                            TrackingRecordList.GetInstance.DeleteTrackingRadio(radio.GetRadioID());
                                        }
                                    }
                                    else if (radioNode.DrawImageTracking.Contains(p))
                                    {
                                        // Tracking starts or stops only for an online radio, read
                                        // as status "Online" equal to 1. IsTracking itself is not
                                        // changed here.
                                        bool bOnline = radio.GetStatus("Online") == 1 ? true : false;
                                        if (bOnline)
                                        {
                                            bool IsTracking = radio.IsTracking;
                                            ClickMenuType menuType = IsTracking ? ClickMenuType.StopTracking : ClickMenuType.StartTracking;
                                            OnClickToolMenuEvent(EquipmentType.Radio, string.Empty, guid, menuType,0);
                                        }                                      
                                    }
                                    // Refreshes the node's cached attributes and icons so the next
                                    // paint shows the new map and tracking state.
                                    radioNode.UpdateRadioAttribute();
                                    radioNode.GetRadioImage();
                                }
                            }
                        }
                        // Set whenever a radio row is hit, on hover as well as on click.
                        _selecedEquipmentType = EquipmentType.Radio;
                        moveGuid = guid;
                        moveRect = radioNode.DrawBounds;
                    }
                    else if (mouseStatus == MouseStatus.MouseMove)
                    {
                        radioNode.IsMouseMove = false;
                    }
                    else if (mouseStatus == MouseStatus.MouseUp)
                    {
                        radioNode.IsSelecedNode = false;
                    }
                }

                return isRefresh;

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// MouseMove updates hover flags; MouseUp applies selection and clicks. OnMouseDown passes
        /// MouseUp.
        /// </summary>
        enum MouseStatus
        {
            MouseMove = 0,
            MouseUp = 1,
        }

        /// <summary>
        /// Selects the row under the pointer and toggles a left-clicked group. Top-level rows are
        /// tested here, and each group's children then get the same click through
        /// SetChildLogicGroupExpand, which can overwrite _selecedGuid by ref. A collapsed group
        /// passes the point (-1,-1) instead, so none of its hidden children match, but all of them
        /// still have their selection cleared. Layout runs after every top-level group, so later
        /// rows are tested against positions that include any toggle already made.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                Rectangle rect = new Rectangle();

                Point p = new Point(e.X, e.Y + _nScrollbarValue);
                // Cleared first so a click on empty space leaves no selection and the menu
                // handlers stay inactive.
                _selecedGuid = string.Empty;
                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    string guid = node.Key;
                    DrawLogicGroupNode logicGroupNode = node.Value;
                    logicGroupNode.IsSelecedNode = false;
                    if (logicGroupNode.DrawBounds.Contains(p))
                    {
                        logicGroupNode.IsSelecedNode = true;
                        if (e.Button == MouseButtons.Left)
                        {
                            logicGroupNode.IsExpand = !logicGroupNode.IsExpand;
                            InitLogicGroupInfo();
                        }
                        _selecedGuid = guid;
                        _selecedParaentGuid = string.Empty;
                        _selecedEquipmentType = logicGroupNode.EquipmentNodeType;
                    }
                    else
                    {
                        logicGroupNode.IsSelecedNode = false;
                    }
                    SetChildLogicGroupExpand(logicGroupNode, logicGroupNode.IsExpand ? p : new Point(-1, -1),
                        MouseStatus.MouseUp, e.Button, ref _selecedGuid, ref rect);

                    InitLogicGroupInfo();
                }

                Invalidate();
                // A right click attaches the radio context menu only when the selected guid
                // resolves to a radio. Otherwise the menu is removed so nothing opens.
                if (e.Button == MouseButtons.Right)
                {
                    if (string.IsNullOrEmpty(_selecedGuid))
                    {
                        ContextMenuStrip = null;
                        return;
                    }

                    var radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(_selecedGuid);
                    if (radio != null)
                    {
                        _toolViewToolStrip.SetEquipmentObject(radio);
                        ContextMenuStrip = _toolViewToolStrip.TreeViewContextMenuStrip;
                    }
                    else
                    {
                        ContextMenuStrip = null;
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Removes a radio from each top-level branch. Each group checks its own radios before its
        /// subgroups, and removal stops at the shallowest group that holds the radio.
        /// </summary>
        private void RemoveRadioNodeByGuid(string radioGuid)
        {
            foreach (var node in _pDrawLogicGroupNodelist)
            {
                RemoveRadioNode(radioGuid, node.Value);
            }

        }

        private void RemoveRadioNode(string radioGuid, DrawLogicGroupNode logicGroupNode)
        {
            bool isExist = (logicGroupNode.GetRadioNodeList().ContainsKey(radioGuid));
            if (isExist)
            {
                logicGroupNode.GetRadioNodeList().Remove(radioGuid);
                return;
            }

            Dictionary<string, DrawLogicGroupNode> logicGroupNodeList = logicGroupNode.GetLogicGroupList();
            foreach (var tempLogicGroup in logicGroupNodeList)
            {
                RemoveRadioNode(radioGuid, tempLogicGroup.Value);
            }
        }

        /// <summary>
        /// Flag 1 removes the radio from the tree. Flag 2 adds a new row for it under each
        /// displayed group that its radio object lists, one level deeper than that group. Any other
        /// flag only lays out and repaints.
        /// </summary>
        public void RadioStatusRefresh(string radioGuid, int flag)
        {
            try
            {

                if (flag == 1)
                {
                    RemoveRadioNodeByGuid(radioGuid);
                }
                else if (flag == 2)
                {
                    IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                    Dictionary<string, ILogicGroup> LogicGroupList = radio.GetLogicGroupList();
                    foreach (var tempLogicGroup in LogicGroupList)
                    {
                        DrawLogicGroupNode node = GetLogicGroupNodeByGuid(tempLogicGroup.Key);
                        if (node != null)
                        {
                            DrawRadioNode drawRadioNode = new DrawRadioNode(radioGuid);
                            drawRadioNode.NodeLength = node.NodeLength + 1;
                            node.AppendMasterLoginRadio(radioGuid, drawRadioNode);
                        }
                    }
                }
                InitLogicGroupInfo();
                Invalidate();
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }

        }

        /// <summary>
        /// Finds a group anywhere in the tree by guid, checking the top level first and then each
        /// branch depth first. Returns null when no group matches.
        /// </summary>
        private DrawLogicGroupNode GetLogicGroupNodeByGuid(string logicGroupGuid)
        {
            DrawLogicGroupNode logicGroupNode = null;
            if (_pDrawLogicGroupNodelist.ContainsKey(logicGroupGuid))
            {
                return _pDrawLogicGroupNodelist[logicGroupGuid];
            }
            else
            {
                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    logicGroupNode = GetLogicGroupNode(logicGroupGuid, node.Value);
                    if (logicGroupNode != null)
                    {
                        return logicGroupNode;
                    }
                }
            }
            return logicGroupNode;
        }

        private DrawLogicGroupNode GetLogicGroupNode(string logicGroupGuid, DrawLogicGroupNode logicGroupNode)
        {
            bool isExist = (logicGroupNode.GetLogicGroupList().ContainsKey(logicGroupGuid));
            if (isExist)
            {
                return logicGroupNode.GetLogicGroupList()[logicGroupGuid];
            }

            Dictionary<string, DrawLogicGroupNode> lstLogicGroupNode = logicGroupNode.GetLogicGroupList();
            foreach (var tempLogicGroup in lstLogicGroupNode)
            {
                DrawLogicGroupNode foundNode = GetLogicGroupNode(logicGroupGuid, tempLogicGroup.Value);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes the cached attributes of every row that shows the radio, at any depth. A radio
        /// listed in several groups is updated in each, and nothing is repainted here.
        /// </summary>
        public void UpdateRadioInfo(string radioGuid)
        {
            try
            {
                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    DrawLogicGroupNode logicGroupNode = node.Value;
                    if (logicGroupNode.IsExistRadio(radioGuid))
                    {
                        logicGroupNode.GetRadioNodeList()[radioGuid].UpdateRadioAttribute();
                    }
                    UpdateLogicGroupRadioNode(radioGuid, logicGroupNode);
                }
            }
            catch { }
        }

        public void UpdateLogicGroupRadioNode(string radioGuid, DrawLogicGroupNode logicGroupNode)
        {
            try
            {
                bool isExist = logicGroupNode.IsExistRadio(radioGuid);

                if (isExist)
                {
                    logicGroupNode.GetRadioNodeList()[radioGuid].UpdateRadioAttribute();
                }

                Dictionary<string, DrawLogicGroupNode> lstLogicGroupNode = logicGroupNode.GetLogicGroupList();
                foreach (var tempLogicGroup in lstLogicGroupNode)
                {
                    UpdateLogicGroupRadioNode(radioGuid, tempLogicGroup.Value);
                }
            }
            catch { }
        }


        /// <summary>
        /// Marks the node with the given guid as selected and as the search hit, and clears both
        /// flags on every other node. It expands the group that directly contains the match, then
        /// lays out and scrolls so the hit row sits at the top where possible.
        /// </summary>
        public void SearchInitLogicGroupInfo(string equipmentGuid)
        {
            try
            {
                foreach (var node in _pDrawLogicGroupNodelist)
                {
                    string tempGuid = node.Key;
                    DrawLogicGroupNode logicGroupNode = node.Value;

                    if (equipmentGuid.Equals(tempGuid))
                    {
                        logicGroupNode.IsSelecedNode = true;
                        logicGroupNode.IsSearchNode = true;
                    }
                    else
                    {
                        logicGroupNode.IsSelecedNode = false;
                        logicGroupNode.IsSearchNode = false;
                    }

                    SearchEquipmentNode(equipmentGuid, logicGroupNode);

                }
                int nReturnValue = InitLogicGroupInfo();

                // Scrolling happens only when the hit row lies within 10 pixels of the bottom or
                // below it. Example with Height 300 and Maximum 1000: a hit at Y 500 scrolls to
                // 500; a hit at 900 would leave blank space, so the offset is capped at 700; a hit
                // at 200 stays visible and the view resets to 0. Maximum is current because
                // InitLogicGroupInfo has just run.
                if (nReturnValue + 10 > Height)
                {
                    var maxValue = _treeViewScrollbar.Maximum;
                    if ((nReturnValue + Height > maxValue))
                    {
                        _nScrollbarValue = maxValue - Height;
                    }
                    else
                    {
                        _nScrollbarValue = nReturnValue;
                    }
                    _treeViewScrollbar.Value = _nScrollbarValue;
                }
                else
                {
                    _nScrollbarValue = 0;
                    _treeViewScrollbar.Value = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// Recursive part of the search. A match among this group's subgroups or radios sets both
        /// flags on the match and expands this group. Every non-matching child has both flags
        /// cleared, and all subgroups are visited so flags left by an earlier search are removed.
        /// </summary>
        private void SearchEquipmentNode(string equipmentGuid, DrawLogicGroupNode logicGroupNode)
        {
            Dictionary<string, DrawLogicGroupNode> lstLogicGroupNode = logicGroupNode.GetLogicGroupList();
            foreach (var node in lstLogicGroupNode)
            {
                string tempGuid = node.Key;
                DrawLogicGroupNode tempLogicGroupNode = node.Value;

                if (equipmentGuid.Equals(tempGuid))
                {
                    tempLogicGroupNode.IsSelecedNode = true;
                    tempLogicGroupNode.IsSearchNode = true;
                    logicGroupNode.IsExpand = true;
                }
                else
                {
                    tempLogicGroupNode.IsSelecedNode = false;
                    tempLogicGroupNode.IsSearchNode = false;
                }

                SearchEquipmentNode(equipmentGuid, tempLogicGroupNode);
            }

            Dictionary<string, DrawRadioNode> radioList = logicGroupNode.GetRadioNodeList();
            foreach (var node in radioList)
            {
                string tempGuid = node.Key;
                DrawRadioNode radioNodw = node.Value;

                if (equipmentGuid.Equals(tempGuid))
                {
                    radioNodw.IsSelecedNode = true;
                    radioNodw.IsSearchNode = true;
                    logicGroupNode.IsExpand = true;
                }
                else
                {
                    radioNodw.IsSelecedNode = false;
                    radioNodw.IsSearchNode = false;
                }
            }
        }

        /// <summary>
        /// Replaces the context menu builder with a new instance and attaches both handlers to it,
        /// since handlers on the old instance do not carry over. A ContextMenuStrip already
        /// assigned to the control keeps the old menu until the next right click reassigns it.
        /// </summary>
        public void LanguageChange()
        {
            _toolViewToolStrip = new TreeViewToolStrip();
            _toolViewToolStrip.OnClickMenuFunction += _toolViewToolStrip_OnClickMenuFunction;
            _toolViewToolStrip.OnClickTelemetryCommand += _toolViewToolStrip_OnClickTelemetryCommand;
        }
    }
}
