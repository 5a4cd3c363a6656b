/*
 * Shows a fixed-size, owner-drawn, scrollable list of alarm rules, each row with a checkbox and a
 * name. RuleInfoPanel holds one rule's data plus its row rectangle in content coordinates.
 * SetRuleInfo, UpdateRuleInfo and AddRuleInfo lay rows out 32 px apart from y = 5 and show the
 * scrollbar when they overflow. OnPaint subtracts the scroll offset to draw rows, and OnMouseDown
 * adds it back to hit-test clicks. Selection changes are reported through OnSelecedRuleEvent with
 * the rule's GUID.
 */
using ControlFactroy;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ClientConfig;


namespace AlarmRegionPlugin
{
    //规则数据类
    public class RuleInfoPanel
    {
        /// <summary>
        /// Region GUIDs linked to the rule; the single-item add and remove methods keep entries
        /// unique.
        /// </summary>
        private List<String> _regionGuidList = new List<string>();
        private List<String> _radioIDList = new List<string>();
        /// <summary>
        /// Row bounds in unscrolled content coordinates, assigned by RulePanel's layout methods;
        /// the checkbox and name positions are derived from it.
        /// </summary>
        private Rectangle _ruleDrawRectangle = new Rectangle();
        public RuleInfoPanel()
        {
        }
        public string RuleGUID { get; set; }

        public string RuleName { get; set; }

        public bool IsSeleced { get; set; }

        public bool Enable { get; set; }

        public bool Leave { get; set; }

        public string Description { get; set; }

        public Rectangle RuleDrawRectangle
        {
            get { return this._ruleDrawRectangle; }
            set { this._ruleDrawRectangle = value; }
        }

        /// <summary>
        /// Checkbox square inside the row, e.g. a row at (5, 37) gives (9, 47, 13, 13); OnMouseDown
        /// tests this before the whole row.
        /// </summary>
        public Rectangle CheckImageRect
        {
            get { return new Rectangle(this._ruleDrawRectangle.X + 4, this._ruleDrawRectangle.Y + 10, 13, 13); }
        }

        /// <summary>
        /// Text origin for the rule name, 24 px right of the row so it clears the 13 px checkbox; a
        /// row at (5, 37) gives (29, 43).
        /// </summary>
        public Point RuleNamePoint
        {
            get { return new Point(this._ruleDrawRectangle.X + 24, this._ruleDrawRectangle.Y + 6); }
        }

        public void AppendRadioID(String radioID)
        {
            if (!this._radioIDList.Contains(radioID))
            {
                this._radioIDList.Add(radioID);
            }
        }

        /// <summary>
        /// Appends every ID as given, with no Contains check, so this overload can add duplicates.
        /// </summary>
        public void AppendRadioID(List<string> radioIDs)
        {
            radioIDs.ForEach(i =>
            {
                this._radioIDList.Add(i);
            });
        }

        public void AppendRegionGuid(String regionGuid)
        {
            if (!this._regionGuidList.Contains(regionGuid))
            {
                this._regionGuidList.Add(regionGuid);
            }
        }

        /// <summary>
        /// Appends every GUID as given, with no Contains check, unlike the single-item overload.
        /// </summary>
        public void AppendRegionGuid(List<String> regionGuids)
        {
            regionGuids.ForEach(i =>
                {
                    this._regionGuidList.Add(i);
                });
        }

        public void ClearRadioIDList()
        {
            this._radioIDList.Clear();
        }

        public void ClearRegionGuidList()
        {
            this._regionGuidList.Clear();
        }

        /// <summary>
        /// List.Remove drops only the first match, so a duplicate added through the list overload
        /// stays.
        /// </summary>
        public void RemoveRadioID(String radioID)
        {
            if (this._radioIDList.Contains(radioID))
            {
                this._radioIDList.Remove(radioID);
            }
        }

        public void RemoveRegionGuid(String regionGuid)
        {
            if (this._regionGuidList.Contains(regionGuid))
            {
                this._regionGuidList.Remove(regionGuid);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller change this rule.
        /// </summary>
        public List<string> GetRegionGuidList()
        {
            return this._regionGuidList;
        }

        public List<string> GetRadioIDList()
        {
            return this._radioIDList;
        }

    }

    //规则列表
    public class RulePanel : Panel
    {
        /// <summary>
        /// Raised with the GUID of the rule that became selected, after a click, SetRuleInfo or
        /// UpdateRuleInfo.
        /// </summary>
        public event Action<String> OnSelecedRuleEvent;
        /// <summary>
        /// Keyed by rule GUID; drawing and hit-testing use each value's RuleDrawRectangle, not the
        /// dictionary order.
        /// </summary>
        private Dictionary<String, RuleInfoPanel> _ruleInfoPanelList = new Dictionary<String, RuleInfoPanel>();
        private String _selecedRuleInfoGuid = String.Empty;
        CustomScrollbarV _darkScrollbarV = new CustomScrollbarV();
        /// <summary>
        /// Current scroll offset in pixels; subtracted from row Y when drawing and added to mouse Y
        /// when hit-testing.
        /// </summary>
        int _nScrollbarValue;
        public RulePanel()
        {
            // Double buffering and all-user painting stop flicker, since every frame is drawn by
            // DrawRuleControlBack.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                  | ControlStyles.OptimizedDoubleBuffer
                  | ControlStyles.EnableNotifyMessage, true);
            // Min and max are equal, pinning the panel at 210 x 410, which the 200 px row width
            // and the height checks in the layout methods depend on.
            MinimumSize = new Size(210, 410);
            MaximumSize = new Size(210, 410);
            _darkScrollbarV.MaximumSize = new Size(10, 410);
            _darkScrollbarV.MinimumSize = new Size(10, 410);
            // Places the scrollbar 13 px from the right edge; the layout methods narrow rows by
            // the same 13 px when it is visible.
            _darkScrollbarV.Location = new Point(Width - 13, 0);
            _darkScrollbarV.moChannelColor = ColorTranslator.FromHtml("#4e5281");
            _darkScrollbarV.OnScroll += _darkScrollbarV_OnScroll;
            Controls.Add(_darkScrollbarV);
            _darkScrollbarV.Visible = false;
            _nScrollbarValue = 0;

            this.Font = AppConfig.GetInstance.BigFontBold;
        }

        /// <summary>
        /// Copies the scrollbar value into the offset and repaints, so scrolling only moves drawing
        /// and never changes stored rectangles.
        /// </summary>
        void _darkScrollbarV_OnScroll(object sender, EventArgs e)
        {
            this._nScrollbarValue = this._darkScrollbarV.Value;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawRuleControlBack(e.Graphics);
        }

        /// <summary>
        /// Renders into an offscreen bitmap, then copies it to the screen in one DrawImage call.
        /// </summary>
        private void DrawRuleControlBack(Graphics g)
        {
            try
            {
                Bitmap oImage = new Bitmap(this.Width, this.Height);
                Graphics oGraphics = Graphics.FromImage(oImage);
                oGraphics.SmoothingMode = SmoothingMode.HighQuality;
                oGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                oGraphics.Clear(ColorTranslator.FromHtml("#4e5281"));
                RuleInfoPanel temp = null;
                foreach (var item in _ruleInfoPanelList)
                {
                    temp = item.Value;
                    // Draws only rows whose top edge lies between the offset and offset + Height;
                    // with offset 20, a row at Y = 5 is skipped even though its lower part would
                    // be in view.
                    if (temp.RuleDrawRectangle.Y >= _nScrollbarValue)
                    {
                        if (temp.RuleDrawRectangle.Y <= _nScrollbarValue + this.Height)
                        {
                            // A selected row gets a filled highlight and dark text; others get
                            // light text on the background.
                            if (temp.IsSeleced)
                            {
                                oGraphics.FillRectangle(new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), temp.RuleDrawRectangle.X, temp.RuleDrawRectangle.Y - _nScrollbarValue, temp.RuleDrawRectangle.Width, temp.RuleDrawRectangle.Height);
                                // Names are cut to fit in 160 px, the space between the name
                                // origin and the scrollbar.
                                String showText = InterceptString(temp.RuleName, oGraphics, this.Font, 160);

                                oGraphics.DrawString(showText, this.Font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), temp.RuleNamePoint.X, temp.RuleNamePoint.Y - _nScrollbarValue);
                            }
                            else
                            {
                                String showText = this.InterceptString(temp.RuleName, oGraphics, this.Font, 160);
                                oGraphics.DrawString(showText, this.Font, new SolidBrush(ColorTranslator.FromHtml("#dde0f4")), temp.RuleNamePoint.X, temp.RuleNamePoint.Y - _nScrollbarValue);
                            }
                            // Enable picks the checked or unchecked checkbox image.
                            if (temp.Enable)
                            {
                                oGraphics.DrawImage(Resource.checkbox2_selected, temp.CheckImageRect.X, temp.CheckImageRect.Y - _nScrollbarValue, temp.CheckImageRect.Width, temp.CheckImageRect.Height);
                            }
                            else
                            {
                                oGraphics.DrawImage(Resource.checkbox2, temp.CheckImageRect.X, temp.CheckImageRect.Y - _nScrollbarValue, temp.CheckImageRect.Width, temp.CheckImageRect.Height);
                            }
                        }
                    }
                }
                g.DrawImage(oImage, 0, 0);
                oGraphics.Dispose();
                oImage.Dispose();
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so later AddRuleInfo calls add to that same
        /// object. With 13 rules, 13 * 32 + 5 = 421 &gt; 410, so the scrollbar appears and rows
        /// shrink to 187 px.
        /// </summary>
        public void SetRuleInfo(Dictionary<String, RuleInfoPanel> ruleInfoPanelList)
        {
            try
            {
                this._ruleInfoPanelList = ruleInfoPanelList;
                int locationY = 5;
                int nScrollbarWidth = 0;

                int heightCount = this._ruleInfoPanelList.Count * 32 + locationY;
                if (heightCount > this.Height)
                {
                    nScrollbarWidth = 13;
                    this._darkScrollbarV.Maximum = heightCount;
                    // Integer division; for 421 px of content this gives 421 / 410 + 410 = 411.
                    this._darkScrollbarV.LargeChange = (heightCount / this.Height) + this.Height;
                    this._darkScrollbarV.Visible = true;
                    this._darkScrollbarV.Value = 0;
                    this._nScrollbarValue = 0;
                }
                else
                {
                    this._darkScrollbarV.Visible = false;
                    this._nScrollbarValue = 0;
                }

                bool bFirst = true;
                RuleInfoPanel temp = null;
                foreach (KeyValuePair<String, RuleInfoPanel> item in this._ruleInfoPanelList)
                {
                    temp = item.Value;
                    temp.RuleDrawRectangle = new Rectangle(5, locationY, 200 - nScrollbarWidth, 32);
                    // The first rule in enumeration order becomes the selection and is announced
                    // at once.
                    if (bFirst)
                    {
                        temp.IsSeleced = true;
                        this._selecedRuleInfoGuid = item.Key;
                        bFirst = false;
                        this.OnSelecedRuleEvent(this._selecedRuleInfoGuid);
                    }
                    locationY += 32;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Redoes the layout after the dictionary has changed, resets scrolling to the top, selects
        /// the first rule and clears every other selection flag.
        /// </summary>
        public void UpdateRuleInfo()
        {
            try
            {
                int locationY = 5;
                int nScrollbarWidth = 0;
                int heightCount = this._ruleInfoPanelList.Count * 32 + locationY;
                if (heightCount > this.Height)
                {
                    nScrollbarWidth = 13;
                    this._darkScrollbarV.Maximum = heightCount;
                    this._darkScrollbarV.LargeChange = (heightCount / this.Height) + this.Height;
                    this._darkScrollbarV.Visible = true;
                    this._darkScrollbarV.Value = 0;
                    this._nScrollbarValue = 0;
                }
                else
                {
                    this._darkScrollbarV.Visible = false;
                    this._nScrollbarValue = 0;
                }

                bool bFirst = true;
                RuleInfoPanel temp = null;
                foreach (KeyValuePair<String, RuleInfoPanel> item in this._ruleInfoPanelList)
                {
                    temp = item.Value;
                    temp.RuleDrawRectangle = new Rectangle(5, locationY, 200 - nScrollbarWidth, 32);
                    if (bFirst)
                    {
                        temp.IsSeleced = true;
                        this._selecedRuleInfoGuid = item.Key;
                        bFirst = false;
                    }
                    else
                    {
                        temp.IsSeleced = false;
                    }
                    locationY += 32;
                }
                // Raised once after the loop, so it reports the first rule even if several rows
                // changed.
                this.OnSelecedRuleEvent(this._selecedRuleInfoGuid);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Puts the new rule in the top row and moves each existing row down 32 px. The new rule is
        /// added to the dictionary last but still drawn first, because drawing follows the
        /// rectangles.
        /// </summary>
        public void AddRuleInfo(RuleInfoPanel newRuleInfoPanel)
        {
            try
            {
                int locationY = 5;

                // Height counts one extra row for the rule being added.
                int nHeightCount = 5 + this._ruleInfoPanelList.Count * 32 + 32;
                int nScrollbarWidth = 0;
                if (nHeightCount > this.Height)
                {
                    nScrollbarWidth = 13;
                    this._darkScrollbarV.Maximum = nHeightCount;
                    this._darkScrollbarV.LargeChange = (nHeightCount / this.Height) + this.Height;
                    this._darkScrollbarV.Visible = true;
                    this._darkScrollbarV.Value = 0;
                    this._nScrollbarValue = 0;
                }
                else
                {
                    this._darkScrollbarV.Visible = false;
                    this._nScrollbarValue = 0;
                }

                newRuleInfoPanel.RuleDrawRectangle = new Rectangle(5, locationY, 200 - nScrollbarWidth, 32);
                // The new rule becomes the selection without raising OnSelecedRuleEvent; the loop
                // below clears the flag on every existing rule.
                newRuleInfoPanel.IsSeleced = true;
                this._selecedRuleInfoGuid = newRuleInfoPanel.RuleGUID;
                locationY += 32;
                RuleInfoPanel temp = null;
                foreach (var item in this._ruleInfoPanelList)
                {
                    temp = item.Value;
                    temp.IsSeleced = false;
                    temp.RuleDrawRectangle = new Rectangle(5, locationY, 200 - nScrollbarWidth, 32);
                    locationY += 32;
                }
                // Dictionary.Add throws on a GUID that is already present; the catch writes the
                // message to the console.
                this._ruleInfoPanelList.Add(newRuleInfoPanel.RuleGUID, newRuleInfoPanel);
                this.Invalidate();
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }

        /// <summary>
        /// Only repaints, so changes already made to a rule's properties become visible.
        /// </summary>
        public void UpdateRuleInfo(RuleInfoPanel ruleInfoPanel)
        {
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                // Converts the click from screen to content coordinates so it can be compared with
                // the stored rectangles.
                Point mousePoint = new Point(e.X, e.Y + _nScrollbarValue);
                RuleInfoPanel temp = null;
                foreach (KeyValuePair<String, RuleInfoPanel> item in this._ruleInfoPanelList)
                {
                    temp = item.Value;
                    // The checkbox lies inside its row, so the checkbox test comes first; a
                    // checkbox click toggles Enable and also selects the row.
                    if (temp.CheckImageRect.Contains(mousePoint))
                    {
                        temp.Enable = !temp.Enable;
                        temp.IsSeleced = true;
                        this._selecedRuleInfoGuid = item.Key;
                        this.OnSelecedRuleEvent(this._selecedRuleInfoGuid);
                    }
                    else
                    {
                        if (temp.RuleDrawRectangle.Contains(mousePoint))
                        {
                            temp.IsSeleced = true;
                            this._selecedRuleInfoGuid = item.Key;
                            this.OnSelecedRuleEvent(this._selecedRuleInfoGuid);
                        }
                        else
                        {
                            // Every row that was not hit loses its selection, leaving only the
                            // clicked row selected; a click on empty space clears them all.
                            temp.IsSeleced = false;
                        }
                    }
                }
                this.Invalidate();
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }

        /// <summary>
        /// Reports Enable for the selected rule, or false when the stored GUID is not a key in the
        /// dictionary.
        /// </summary>
        public bool IsEableRuleInfo()
        {
            if (this._ruleInfoPanelList.ContainsKey(_selecedRuleInfoGuid))
            {
                RuleInfoPanel tempRuleInfoPanel = this._ruleInfoPanelList[_selecedRuleInfoGuid];
                return tempRuleInfoPanel.Enable;
            }
            return false;

        }

        /// <summary>
        /// Returns the text unchanged if it is narrower than length. Otherwise it drops one
        /// character at a time from the end, appending "..." each time, until the measured result
        /// is narrower than length.
        /// </summary>
        private String InterceptString(String showText, Graphics g, Font f, float length)
        {
            String tempShowText = String.Format("{0}", showText);
            SizeF strSize = g.MeasureString(tempShowText, f);
            if (strSize.Width < length)
            {
                return tempShowText;
            }
            else
            {
                do
                {
                    showText = showText.Remove(showText.Length - 1);
                    tempShowText = String.Format("{0}...", showText);
                    strSize = g.MeasureString(tempShowText, f);

                } while (strSize.Width >= length);

                return tempShowText;
            }
        }
    }




    //选择对象非规则属性
    public class ChooseObjectClass
    {
        public String ObjectGuid { get; set; }
        public String ObjectName { get; set; }
        public String ObjectTag { get; set; }
        private Rectangle _objectRect = new Rectangle();

        public Rectangle ObjectRectangle
        {
            get { return _objectRect; }
            set { _objectRect = value; }
        }

        /// <summary>
        /// Checkbox square 4 px inside the row's top-left corner; CheckImagePoint gives the same
        /// corner.
        /// </summary>
        public Rectangle CheckImageRect
        {
            get { return new Rectangle(_objectRect.X + 4, _objectRect.Y + 4, 13, 13); }
        }

        public Point CheckImagePoint
        {
            get { return new Point(_objectRect.X + 4, _objectRect.Y + 4); }
        }

        /// <summary>
        /// Name origin 24 px right of the row, clearing the 13 px checkbox, at the same 4 px top
        /// inset.
        /// </summary>
        public Point DrawNamePoint
        {
            get { return new Point(_objectRect.X + 24, _objectRect.Y + 4); }
        }

        public Boolean IsSeleced { get; set; }

        public Boolean IsEnable { get; set; }
    }

}
