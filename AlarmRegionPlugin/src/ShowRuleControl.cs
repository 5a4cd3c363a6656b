/*
 * A two-page side panel for alarm regions and alarm rules, where only one page is visible at a
 * time; the Rule and Back buttons swap them. Region rows live in _regionList, keyed by GUID. The
 * list panel paints and hit-tests them itself. The public region methods can be called from other
 * threads and run their changes through RunOnPage. Local region edits are sent to the server,
 * written to AlarmRegionList and then shown through those same public methods, while map actions
 * go out locally as RegionMapCenter messages. Rule edits change only the _ruleList working copy
 * until Save is acknowledged through SetEditRuleSuccess.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;

namespace AlarmRegionPlugin
{
    /// <summary>
    /// The geofence page of the GPS view's right panel (found there by its Name). The region page
    /// lists the regions (a colour, the name and a show box each) with add, edit and delete; a new
    /// region is drawn on the map through the GPS view (local RegionMapCenter, DrawRegionPoints)
    /// and named in the RegionEditControl. The rule page lists the rules (RulePanel) and, for the
    /// selected one, ticks its regions and radios (ObjectPanel); Save sends the whole rule list.
    /// What this client adds, edits or deletes goes to the store at once (the server passes it on
    /// to the other clients only).
    /// </summary>
    public class ShowRuleControl : UserControl
    {
        /// <summary>
        /// The height of one region row in pixels. LayoutRegions stacks the rows at this pitch, so
        /// 10 regions need 280 pixels, more than the 260-pixel list panel, and the panel then
        /// scrolls.
        /// </summary>
        private const int RowHeight = 28;
        /// <summary>
        /// Holds one row per region, keyed by RegionGUID. Rows are laid out and painted in the
        /// order this dictionary enumerates them, and assigning through the indexer replaces a row
        /// rather than duplicating it.
        /// </summary>
        private readonly Dictionary<string, RegionPanel> _regionList = new Dictionary<string, RegionPanel>();
        /// <summary>
        /// The rule page's working copy, rebuilt from the store each time the page opens. Edits
        /// change these panels only, and the store is replaced only when a Save is acknowledged.
        /// </summary>
        private readonly Dictionary<string, RuleInfoPanel> _ruleList = new Dictionary<string, RuleInfoPanel>();
        /// <summary>
        /// Holds the RuleInfo copies sent by the last Save, kept until the server answers. A second
        /// Save before that answer clears and refills the list, so only the newest list reaches the
        /// store.
        /// </summary>
        private readonly List<RuleInfo> _savingRules = new List<RuleInfo>();
        /// <summary>
        /// An empty value means nothing is selected; the lookups by these GUIDs then find no row,
        /// and the actions that depend on them do nothing.
        /// </summary>
        private string _selectedRegionGuid = string.Empty;
        private string _selectedRuleGuid = string.Empty;
        /// <summary>
        /// The points of the region being drawn, as the map returns them: "lngplatFlngplat...".
        /// </summary>
        private string _drawPoints = string.Empty;
        /// <summary>
        /// At most one tip form is kept; ShowTips closes and disposes the previous one before
        /// making the next.
        /// </summary>
        private TipsNormalForm _tipsFrm;
        /// <summary>
        /// The two pages both fill the control; only their Visible flags decide which one is shown.
        /// </summary>
        private Panel _regionPage = new Panel();
        private Panel _rulePage = new Panel();
        private Panel _regionListPanel = new Panel();
        private Label _lblRegion = new Label();
        private Label _lblRule = new Label();
        private MyButton _btnAdd;
        private MyButton _btnEdit;
        private MyButton _btnDelete;
        private MyButton _btnRule;
        private MyButton _btnBack;
        private MyButton _btnNewRule;
        private MyButton _btnDeleteRule;
        private MyButton _btnSaveRule;
        private MyButton _btnClose;
        private TextBox _tbRuleName = new TextBox();
        private CheckBox _cbLeave = new CheckBox();
        /// <summary>
        /// Hidden until Add or Edit is pressed; it reports back through its edit, colour and cancel
        /// events.
        /// </summary>
        private RegionEditControl _regionEdit = new RegionEditControl();
        private RulePanel _rulePanel = new RulePanel();
        private ObjectPanel _objectPanel = new ObjectPanel();

        /// <summary>
        /// Builds both pages in code with fixed pixel bounds inside the 259-pixel width; the rule
        /// page starts hidden.
        /// </summary>
        public ShowRuleControl()
        {
            // The Name is also sent as the plugin name when the panel asks the GPS view to fold
            // it, so changing it changes that message.
            base.Name = "AlarmRegionPlugin";
            base.Size = new Size(259, 760);
            this.BackColor = ColorTranslator.FromHtml("#4e5281");
            this.Font = AppConfig.GetInstance.BigFontBold;

            this._regionPage.Dock = DockStyle.Fill;
            this._lblRegion.SetBounds(8, 6, 200, 22);
            this._lblRegion.ForeColor = Color.White;
            this._btnClose = NewButton(Resource.CloseZone, Resource.CloseZone_on, Resource.CloseZone_down, new Rectangle(233, 6, 16, 16), this.btnClose_Click);
            // Add, Edit and Delete are 56 pixels wide at 60-pixel steps from x 8, and Rule follows
            // at 188 with 63 pixels, ending at 251.
            this._btnAdd = NewButton(Resource.Zone_add, Resource.Zone_add_on, Resource.Zone_add_down, new Rectangle(8, 32, 56, 26), this.btnAdd_Click);
            this._btnEdit = NewButton(Resource.zone_edit, Resource.zone_edit_on, Resource.zone_edit_down, new Rectangle(68, 32, 56, 26), this.btnEdit_Click);
            this._btnDelete = NewButton(Resource.Zone_delete, Resource.Zone_delete_on, Resource.Zone_delete_down, new Rectangle(128, 32, 56, 26), this.btnDelete_Click);
            this._btnRule = NewButton(Resource.btn_rule, Resource.btn_rule_on, Resource.btn_rule_down, new Rectangle(188, 32, 63, 26), this.btnRule_Click);
            // The list spans y 62 to 322, and the edit control sits just below it at 326.
            this._regionListPanel.SetBounds(0, 62, 259, 260);
            this._regionListPanel.AutoScroll = true;
            this._regionListPanel.BackColor = ColorTranslator.FromHtml("#737793");
            this._regionListPanel.Paint += this.regionListPanel_Paint;
            this._regionListPanel.MouseDown += this.regionListPanel_MouseDown;
            this._regionListPanel.MouseDoubleClick += this.regionListPanel_MouseDoubleClick;
            this._regionEdit.Location = new Point(0, 326);
            this._regionEdit.Visible = false;
            this._regionEdit.OnEditEvent += this.regionEdit_OnEditEvent;
            this._regionEdit.OnChangeColor += this.regionEdit_OnChangeColor;
            this._regionEdit.OnCencelEvent += this.regionEdit_OnCencelEvent;
            this._regionPage.Controls.AddRange(new Control[] { this._lblRegion, this._btnClose, this._btnAdd, this._btnEdit, this._btnDelete, this._btnRule, this._regionListPanel, this._regionEdit });

            this._rulePage.Dock = DockStyle.Fill;
            this._rulePage.AutoScroll = true;
            this._rulePage.Visible = false;
            this._btnBack = NewButton(Resource.Arrow3Left, Resource.Arrow3Left_on, Resource.Arrow3Left_down, new Rectangle(8, 6, 24, 22), this.btnBack_Click);
            this._lblRule.SetBounds(36, 6, 200, 22);
            this._lblRule.ForeColor = Color.White;
            this._btnNewRule = NewButton(Resource.rule_new, Resource.rule_new_on, Resource.rule_new_down, new Rectangle(8, 32, 76, 26), this.btnNewRule_Click);
            this._btnDeleteRule = NewButton(Resource.rule_delete, Resource.rule_delete_on, Resource.rule_delete_down, new Rectangle(90, 32, 76, 26), this.btnDeleteRule_Click);
            this._btnSaveRule = NewButton(Resource.rule_save, Resource.rule_save_on, Resource.rule_save_down, new Rectangle(172, 32, 76, 26), this.btnSaveRule_Click);
            this._tbRuleName.SetBounds(8, 64, 240, 24);
            // Rule names are limited to 200 characters by the box itself; the handlers don't check
            // the length again.
            this._tbRuleName.MaxLength = 200;
            this._tbRuleName.TextChanged += this.tbRuleName_TextChanged;
            this._cbLeave.SetBounds(8, 92, 240, 24);
            this._cbLeave.ForeColor = Color.White;
            this._cbLeave.CheckedChanged += this.cbLeave_CheckedChanged;
            this._rulePanel.Location = new Point(24, 120);
            this._rulePanel.OnSelecedRuleEvent += this.rulePanel_OnSelecedRuleEvent;
            this._objectPanel.Location = new Point(16, 535);
            this._objectPanel.OnChangeObjectStatus += this.objectPanel_OnChangeObjectStatus;
            this._rulePage.Controls.AddRange(new Control[] { this._btnBack, this._lblRule, this._btnNewRule, this._btnDeleteRule, this._btnSaveRule, this._tbRuleName, this._cbLeave, this._rulePanel, this._objectPanel });

            base.Controls.Add(this._regionPage);
            base.Controls.Add(this._rulePage);
            // SetTexts writes into every button and label, so it has to run after all of them are
            // created above.
            this.SetTexts();
        }

        /// <summary>
        /// Makes an image button with separate pictures for its normal, hover and pressed states.
        /// It starts out showing the normal image and calls the given handler on Click.
        /// </summary>
        private MyButton NewButton(Image normal, Image on, Image down, Rectangle bounds, EventHandler click)
        {
            MyButton button = new MyButton();
            button.BackgroundImage = normal;
            button.BackNormalImage = normal;
            button.BackMouseOnImage = on;
            button.BackMouseDownImage = down;
            button.Bounds = bounds;
            button.ForeColor = Color.White;
            button.Font = AppConfig.GetInstance.LittleFontRegular;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Fills every caption from the current language; OnLanguageChange calls it again. Both
        /// Delete buttons share the Button_Delete key.
        /// </summary>
        private void SetTexts()
        {
            this._lblRegion.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Region");
            this._lblRule.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Rule");
            this._btnAdd.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Add");
            this._btnEdit.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Edit");
            this._btnDelete.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Delete");
            this._btnRule.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Rule");
            this._btnNewRule.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_New");
            this._btnDeleteRule.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Delete");
            this._btnSaveRule.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Save");
            this._cbLeave.Text = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Leave");
        }

        /// <summary>
        /// The business side calls in from its worker threads; the page is changed on its own
        /// thread once it has a window.
        /// </summary>
        private void RunOnPage(Action action)
        {
            // Control.Invoke waits until the action has run on the page's thread, so callers
            // return only after the rows are changed.
            if (base.InvokeRequired)
            {
                base.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Handles the message inside this process through ProcessBusinessData, for example map
        /// actions for the GPS view. Send, below, uses SendBusinessData instead. Both stamp the
        /// same command GUID and the given name first.
        /// </summary>
        private static void SendLocal(IBusinessData data, string commandName)
        {
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data);
        }

        private static void Send(IBusinessData data, string commandName)
        {
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(data, 0);
        }

        /// <summary>
        /// A region action for the GPS view's map; colour values are ARGB.
        /// </summary>
        private static void RegionOnMap(string regionGuid, RegionOperate regionOperate, int colorValue = 0)
        {
            // The colour matters only for draw start and colour change here; every other action is
            // sent with the default 0.
            RegionMapCenter regionMapCenter = new RegionMapCenter();
            regionMapCenter.RegionGuid = regionGuid;
            regionMapCenter.ColorRGBValue = colorValue;
            regionMapCenter.RegionOperate = regionOperate;
            SendLocal(regionMapCenter, "RegionMapCenter");
        }

        /// <summary>
        /// Type 0 tells, 2 refuses.
        /// </summary>
        private void ShowTips(string key, int type = 2)
        {
            // Replacing the form this way keeps a single tip on screen, however quickly refusals
            // follow one another.
            if (this._tipsFrm != null)
            {
                this._tipsFrm.Close();
                this._tipsFrm.Dispose();
            }
            this._tipsFrm = new TipsNormalForm(type, GlobalAlarmRegion.GetInstance.GetLanguageName(key), AppConfig.GetInstance.BigFontRegular);
            this._tipsFrm.Name = "Tips";
            this._tipsFrm.ShowInTaskbar = false;
            this._tipsFrm.StartPosition = FormStartPosition.Manual;
            Screen screen = Screen.FromControl(this);
            // The x coordinate centres the form within a span 282 pixels wider than the screen.
            // For a 1920-wide screen at left 0 and a 400-wide form, (1920 + 282 - 400) / 2 = 901,
            // which is 141 pixels right of the plain centre 760.
            this._tipsFrm.Location = new Point(screen.Bounds.Left + ((screen.Bounds.Width + 282) - this._tipsFrm.Width) / 2, 102);
            this._tipsFrm.Show(this);
        }

        #region Regions

        /// <summary>
        /// Reloads the region list from the store; a region keeps its show state.
        /// </summary>
        public void InitRegionData()
        {
            this.RunOnPage(delegate
            {
                // Every row is rebuilt, and NewRegionPanel re-marks the row whose GUID matches
                // _selectedRegionGuid, so the selection survives a reload.
                this._regionList.Clear();
                // The loop walks a list copied from the store's values, not the store's own
                // collection.
                foreach (RegionInfo regionInfo in new List<RegionInfo>(AlarmRegionList.GetInstance.GetRegionInfoList().Values))
                {
                    this._regionList[regionInfo.RegionGUID] = this.NewRegionPanel(regionInfo);
                }
                this.LayoutRegions();
            });
        }

        /// <summary>
        /// Converts one stored region into a list row.
        /// </summary>
        private RegionPanel NewRegionPanel(RegionInfo regionInfo)
        {
            RegionPanel regionPanel = new RegionPanel();
            regionPanel.RegionGUID = regionInfo.RegionGUID;
            regionPanel.RegionName = regionInfo.RegionName;
            regionPanel.description = regionInfo.Description;
            // The store keeps colours as Win32 values, as regionEdit_OnEditEvent writes them with
            // ToWin32; map messages use ARGB instead. Red is 255 in the first form and 0xFFFF0000
            // in the second.
            regionPanel.RegionColor = ColorTranslator.FromWin32(regionInfo.Color);
            regionPanel.IsShow = regionInfo.IsShow;
            regionPanel.IsSeleced = regionInfo.RegionGUID == this._selectedRegionGuid;
            return regionPanel;
        }

        private void LayoutRegions()
        {
            // Gives each row the full client width at a y 28 pixels below the last one, then sets
            // the scroll height to the total. Three regions, for example, land at 0, 28 and 56,
            // with a scroll height of 84.
            int y = 0;
            foreach (RegionPanel regionPanel in this._regionList.Values)
            {
                regionPanel.RegionRectangle = new Rectangle(0, y, this._regionListPanel.ClientSize.Width, RowHeight);
                y += RowHeight;
            }
            this._regionListPanel.AutoScrollMinSize = new Size(0, y);
            this._regionListPanel.Invalidate();
        }

        public void AddRegionInfo(RegionInfo regionInfo)
        {
            this.RunOnPage(delegate
            {
                // An existing GUID has its row replaced, so adding the same region twice still
                // gives a single row.
                this._regionList[regionInfo.RegionGUID] = this.NewRegionPanel(regionInfo);
                this.LayoutRegions();
            });
        }

        /// <summary>
        /// A region shown on the map is redrawn in its new colour.
        /// </summary>
        public void UpdateRegionInfo(string regionGuid, string regionName, int iColor, string des)
        {
            this.RunOnPage(delegate
            {
                RegionPanel regionPanel;
                // An unknown GUID changes nothing and sends nothing to the map.
                if (this._regionList.TryGetValue(regionGuid, out regionPanel))
                {
                    regionPanel.RegionName = regionName;
                    regionPanel.RegionColor = ColorTranslator.FromWin32(iColor);
                    regionPanel.description = des;
                    if (regionPanel.IsShow)
                    {
                        // Only regions currently shown on the map are told to redraw.
                        RegionOnMap(regionGuid, RegionOperate.RegionUpdate);
                    }
                    this._regionListPanel.Invalidate();
                }
            });
        }

        public void DeleteRegionInfo(string regionGuid)
        {
            this.RunOnPage(delegate
            {
                // Remove returns false for an unknown GUID, so the map message and relayout happen
                // only for a region that had a row. The map is told to delete it even when it was
                // hidden.
                if (this._regionList.Remove(regionGuid))
                {
                    RegionOnMap(regionGuid, RegionOperate.RegionDelete);
                    this.LayoutRegions();
                }
            });
        }

        /// <summary>
        /// The map's points of the region being drawn; with them the new region may be saved.
        /// </summary>
        public void DrawRegionPoints(string points)
        {
            // The points are parsed only when the edit control reports a save, in
            // regionEdit_OnEditEvent. Until this call arrives, btnAdd_Click has left them empty.
            this._drawPoints = points;
            this._regionEdit.SetAllowSave();
        }

        private void regionListPanel_Paint(object sender, PaintEventArgs e)
        {
            // Rows are laid out in content coordinates. AutoScrollPosition.Y is zero or negative,
            // so with the list scrolled by 56 pixels, the row at 56 is drawn at 0.
            e.Graphics.TranslateTransform(0, this._regionListPanel.AutoScrollPosition.Y);
            foreach (RegionPanel regionPanel in this._regionList.Values)
            {
                // A new brush is made and disposed for each fill of each row.
                using (SolidBrush brush = new SolidBrush(regionPanel.RegionBackColor))
                {
                    e.Graphics.FillRectangle(brush, regionPanel.RegionRectangle);
                }
                using (SolidBrush brush = new SolidBrush(regionPanel.RegionColor))
                {
                    e.Graphics.FillRectangle(brush, regionPanel.RegionColorRect);
                }
                e.Graphics.DrawString(regionPanel.RegionName, AppConfig.GetInstance.LittleFontRegular, Brushes.White, regionPanel.RegionNamePoint);
                e.Graphics.DrawImage(regionPanel.IsShow ? Resource.area_show : Resource.area_hide, regionPanel.IsShowCheckRect);
                e.Graphics.DrawRectangle(Pens.White, regionPanel.IsShowCheckRect);
            }
        }

        /// <summary>
        /// A click selects the row; a click on its show box also puts the region on the map or
        /// takes it off.
        /// </summary>
        private void regionListPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Reverses the paint shift to get content coordinates: scrolled by 56, a click at y 10
            // becomes 66, which falls in the third row.
            Point point = new Point(e.X, e.Y - this._regionListPanel.AutoScrollPosition.Y);
            foreach (RegionPanel regionPanel in this._regionList.Values)
            {
                // Every row's flag is recomputed, so only the row under the point stays
                // highlighted.
                regionPanel.IsSeleced = regionPanel.RegionRectangle.Contains(point);
                if (regionPanel.IsSeleced)
                {
                    this._selectedRegionGuid = regionPanel.RegionGUID;
                    if (regionPanel.IsShowCheckRect.Contains(point))
                    {
                        // Toggling showing writes the new state to the store. Showing adds the
                        // region to the map; hiding sends RegionDelete, which removes only the
                        // drawing, not the region.
                        regionPanel.IsShow = !regionPanel.IsShow;
                        AlarmRegionList.GetInstance.SetRegionInfoShowMap(regionPanel.RegionGUID, regionPanel.IsShow);
                        RegionOnMap(regionPanel.RegionGUID, regionPanel.IsShow ? RegionOperate.RegionAdd : RegionOperate.RegionDelete);
                    }
                }
            }
            this._regionListPanel.Invalidate();
        }

        private void regionListPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RegionPanel regionPanel;
            // Relies on the MouseDown of the first click having set _selectedRegionGuid. Only a
            // region shown on the map can be centred.
            if (this._regionList.TryGetValue(this._selectedRegionGuid, out regionPanel) && regionPanel.IsShow)
            {
                RegionOnMap(regionPanel.RegionGUID, RegionOperate.RegionCenter);
            }
        }

        /// <summary>
        /// A new region starts red: the map draws the polygon the user clicks.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Stale points from an earlier drawing are cleared, so a new region is built only from
            // the points this drawing reports.
            this._drawPoints = string.Empty;
            this._regionEdit.SetRegionInfo(Color.Red);
            this._regionEdit.Visible = true;
            // No GUID exists yet; the drawing colour goes out as ARGB.
            RegionOnMap(string.Empty, RegionOperate.RegionDrawStart, Color.Red.ToArgb());
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            RegionPanel regionPanel;
            // Does nothing when no existing row is selected.
            if (this._regionList.TryGetValue(this._selectedRegionGuid, out regionPanel))
            {
                this._regionEdit.SetRegionInfo(regionPanel.RegionColor, regionPanel.RegionName, regionPanel.description, regionPanel.RegionGUID);
                this._regionEdit.Visible = true;
            }
        }

        /// <summary>
        /// A region that a rule uses stays.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            RegionPanel regionPanel;
            if (!this._regionList.TryGetValue(this._selectedRegionGuid, out regionPanel))
            {
                return;
            }
            // A refused delete only shows a tip; nothing is sent or removed.
            if (AlarmRegionList.GetInstance.IsUserRegion(regionPanel.RegionGUID))
            {
                this.ShowTips("Region_MessageBox_InUseText");
                return;
            }
            DeleteRegionData deleteRegion = new DeleteRegionData();
            deleteRegion.RegionGUID = regionPanel.RegionGUID;
            deleteRegion.RegionName = regionPanel.RegionName;
            // The order is: tell the server, drop the region from the store, then remove the row
            // and its map drawing through DeleteRegionInfo.
            Send(deleteRegion, "Delete Region");
            AlarmRegionList.GetInstance.DeleteRegionByRegionGuid(regionPanel.RegionGUID);
            this.DeleteRegionInfo(regionPanel.RegionGUID);
        }

        /// <summary>
        /// A new region (drawn, in one piece) is stored and shown on the map; an edited one gets
        /// its name, colour and description. Colours are stored as Win32 values.
        /// </summary>
        private void regionEdit_OnEditEvent(bool isAdd, string name, Color color, string des, string regionGuid)
        {
            if (isAdd)
            {
                RegionInfo regionInfo = new RegionInfo();
                // Format "B" writes the 32 hex digits with hyphens inside braces, and rules name
                // new GUIDs the same way.
                regionInfo.RegionGUID = Guid.NewGuid().ToString("B");
                regionInfo.RegionName = name;
                regionInfo.Color = ColorTranslator.ToWin32(color);
                regionInfo.Description = des;
                // Points are split on 'F', with empty pieces dropped, and each piece is split on
                // 'p' into longitude then latitude. For example, "113.2p22.5F113.3p22.6F" gives
                // two nodes, (113.2, 22.5) and (113.3, 22.6). Empty points give a region with no
                // nodes.
                foreach (string point in this._drawPoints.Split(new char[] { 'F' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] lngLat = point.Split('p');
                    regionInfo.AppendNode(new GPSPoint(AppConfig.GetInstance.StringToDouble(lngLat[0]), AppConfig.GetInstance.StringToDouble(lngLat[1])));
                }
                regionInfo.IsShow = true;
                AddRegionData addRegion = new AddRegionData();
                // The whole region goes in one message: piece 1, marked as the last.
                addRegion.CurrentPiece = 1;
                addRegion.LastPiece = true;
                addRegion.RegionInfo = regionInfo;
                Send(addRegion, "Add Region");
                // Drawing is ended on the map before the saved region is added there under its new
                // GUID, in the last step.
                RegionOnMap(string.Empty, RegionOperate.RegionDrawEnd);
                AlarmRegionList.GetInstance.AppendRegionInfo(regionInfo);
                // The selection is set before AddRegionInfo, so NewRegionPanel marks the new row
                // as selected.
                this._selectedRegionGuid = regionInfo.RegionGUID;
                this.AddRegionInfo(regionInfo);
                RegionOnMap(regionInfo.RegionGUID, RegionOperate.RegionAdd);
            }
            else
            {
                UpdateRegionData updateRegion = new UpdateRegionData();
                updateRegion.RegionGUID = regionGuid;
                updateRegion.RegionName = name;
                updateRegion.Color = ColorTranslator.ToWin32(color);
                updateRegion.Description = des;
                Send(updateRegion, "Update Region");
                // The store and then the row and map are updated with the same Win32 colour, which
                // UpdateRegionInfo converts back with FromWin32.
                AlarmRegionList.GetInstance.UpdateRegion(regionGuid, name, updateRegion.Color, des);
                this.UpdateRegionInfo(regionGuid, name, updateRegion.Color, des);
            }
        }

        private void regionEdit_OnChangeColor(Color color)
        {
            // Sent without a GUID, like draw start and draw end, and with the colour as ARGB.
            RegionOnMap(string.Empty, RegionOperate.RegionChangeColor, color.ToArgb());
        }

        private void regionEdit_OnCencelEvent(bool isAdd)
        {
            // Only a cancelled add has a drawing to end; a cancelled edit sends nothing.
            if (isAdd)
            {
                RegionOnMap(string.Empty, RegionOperate.RegionDrawEnd);
            }
        }

        /// <summary>
        /// The GPS view folds its right panel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Identifies this panel to the GPS view by its Name.
            MapObjectToGpsExpend expend = new MapObjectToGpsExpend();
            expend.MapObjectPluginName = base.Name;
            SendLocal(expend, "MapObjectToGps");
        }

        #endregion

        #region Rules

        /// <summary>
        /// The rule page shows the rules the store holds now.
        /// </summary>
        private void btnRule_Click(object sender, EventArgs e)
        {
            // The working copy is rebuilt from the store on each visit, so unsaved rule edits from
            // an earlier visit are dropped.
            this._ruleList.Clear();
            foreach (RuleInfo ruleInfo in new List<RuleInfo>(AlarmRegionList.GetInstance.GetRuleInfoList().Values))
            {
                RuleInfoPanel ruleInfoPanel = new RuleInfoPanel();
                ruleInfoPanel.RuleGUID = ruleInfo.RuleGUID;
                ruleInfoPanel.RuleName = ruleInfo.RuleName;
                ruleInfoPanel.Description = ruleInfo.Description;
                ruleInfoPanel.Enable = ruleInfo.Enable;
                // The Leave flag shown in the checkbox is the rule's AlarmType.
                ruleInfoPanel.Leave = ruleInfo.AlarmType;
                ruleInfoPanel.AppendRegionGuid(ruleInfo.GetRuleRegionGUIDList());
                ruleInfoPanel.AppendRadioID(ruleInfo.GetRadioIDList());
                this._ruleList.Add(ruleInfoPanel.RuleGUID, ruleInfoPanel);
            }
            this._selectedRuleGuid = string.Empty;
            // Passing an empty GUID clears the name box, the checkbox and the object list before
            // the rule list is shown.
            this.rulePanel_OnSelecedRuleEvent(string.Empty);
            this._rulePanel.SetRuleInfo(this._ruleList);
            this._rulePanel.Invalidate();
            this._regionPage.Visible = false;
            this._rulePage.Visible = true;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this._rulePage.Visible = false;
            this._regionPage.Visible = true;
        }

        /// <summary>
        /// The selected rule's name and alarm type, and every region and radio ticked where the
        /// rule has it.
        /// </summary>
        private void rulePanel_OnSelecedRuleEvent(string ruleGuid)
        {
            RuleInfoPanel ruleInfoPanel;
            // On a miss TryGetValue leaves the panel null, so an unknown or empty GUID clears the
            // page.
            this._ruleList.TryGetValue(ruleGuid, out ruleInfoPanel);
            // The selection changes before the name box and checkbox are set. Their change
            // handlers write into the selected rule, so setting them first would copy the new
            // rule's values onto the previously selected one.
            this._selectedRuleGuid = ruleInfoPanel == null ? string.Empty : ruleGuid;
            this._tbRuleName.Text = ruleInfoPanel == null ? string.Empty : ruleInfoPanel.RuleName;
            this._cbLeave.Checked = ruleInfoPanel != null && ruleInfoPanel.Leave;
            Dictionary<string, ChooseObjectClass> chooseObjectList = new Dictionary<string, ChooseObjectClass>();
            if (ruleInfoPanel != null)
            {
                // Every stored region and every radio is listed, ticked where the selected rule
                // already has it.
                foreach (RegionInfo regionInfo in new List<RegionInfo>(AlarmRegionList.GetInstance.GetRegionInfoList().Values))
                {
                    AddChooseObject(chooseObjectList, "Region", regionInfo.RegionGUID, regionInfo.RegionName, ruleInfoPanel.GetRegionGuidList());
                }
                foreach (IDMRRadio radio in new List<IDMRRadio>(EquipmentList.GetIntance.GetRadioList().Values))
                {
                    // Radio IDs are compared as strings against the rule's list.
                    AddChooseObject(chooseObjectList, "Radio", radio.GetRadioID().ToString(), radio.GetEquipmentName(), ruleInfoPanel.GetRadioIDList());
                }
            }
            this._objectPanel.SetObjectInfo(chooseObjectList);
            this._objectPanel.Invalidate();
        }

        private static void AddChooseObject(Dictionary<string, ChooseObjectClass> chooseObjectList, string tag, string guid, string name, List<string> ruleObjects)
        {
            ChooseObjectClass chooseObject = new ChooseObjectClass();
            chooseObject.ObjectGuid = guid;
            chooseObject.ObjectName = name;
            chooseObject.ObjectTag = tag;
            chooseObject.IsEnable = ruleObjects.Contains(guid);
            // The key joins tag and ID, so a region and a radio with the same ID don't overwrite
            // each other, for example "Region{…}" and "Radio1001". A repeated key replaces the
            // entry.
            chooseObjectList[tag + guid] = chooseObject;
        }

        private void objectPanel_OnChangeObjectStatus(bool isEnable, string guid, object tag)
        {
            RuleInfoPanel ruleInfoPanel;
            // With no rule selected, a tick changes nothing.
            if (!this._ruleList.TryGetValue(this._selectedRuleGuid, out ruleInfoPanel))
            {
                return;
            }
            // Any tag other than "Region" is treated as a radio. Only the working copy changes,
            // and the store waits for an acknowledged Save.
            if ("Region".Equals(tag))
            {
                if (isEnable)
                {
                    ruleInfoPanel.AppendRegionGuid(guid);
                }
                else
                {
                    ruleInfoPanel.RemoveRegionGuid(guid);
                }
            }
            else if (isEnable)
            {
                ruleInfoPanel.AppendRadioID(guid);
            }
            else
            {
                ruleInfoPanel.RemoveRadioID(guid);
            }
        }

        private void tbRuleName_TextChanged(object sender, EventArgs e)
        {
            RuleInfoPanel ruleInfoPanel;
            if (this._ruleList.TryGetValue(this._selectedRuleGuid, out ruleInfoPanel))
            {
                // Renames the selected rule as the user types, untrimmed, and repaints the rule
                // list.
                ruleInfoPanel.RuleName = this._tbRuleName.Text;
                this._rulePanel.Invalidate();
            }
        }

        private void cbLeave_CheckedChanged(object sender, EventArgs e)
        {
            RuleInfoPanel ruleInfoPanel;
            if (this._ruleList.TryGetValue(this._selectedRuleGuid, out ruleInfoPanel))
            {
                ruleInfoPanel.Leave = this._cbLeave.Checked;
            }
        }

        /// <summary>
        /// A new rule, enabled, takes the name typed in the name box.
        /// </summary>
        private void btnNewRule_Click(object sender, EventArgs e)
        {
            // A name of only spaces is refused, like an empty one; the stored name is trimmed.
            if (string.IsNullOrEmpty(this._tbRuleName.Text.Trim()))
            {
                this.ShowTips("Rule_MessageBox_NameText");
                return;
            }
            RuleInfoPanel ruleInfoPanel = new RuleInfoPanel();
            ruleInfoPanel.RuleGUID = Guid.NewGuid().ToString("B");
            ruleInfoPanel.RuleName = this._tbRuleName.Text.Trim();
            ruleInfoPanel.Description = string.Empty;
            ruleInfoPanel.Enable = true;
            this._rulePanel.AddRuleInfo(ruleInfoPanel);
            this.rulePanel_OnSelecedRuleEvent(ruleInfoPanel.RuleGUID);
        }

        private void btnDeleteRule_Click(object sender, EventArgs e)
        {
            // Removes the rule from the working copy only; the store loses it when a Save is
            // acknowledged.
            if (this._ruleList.Remove(this._selectedRuleGuid))
            {
                this._rulePanel.UpdateRuleInfo();
                this._rulePanel.Invalidate();
            }
        }

        /// <summary>
        /// Sends the whole rule list; the store takes it when the server acknowledges it.
        /// </summary>
        private void btnSaveRule_Click(object sender, EventArgs e)
        {
            UpdateRuleListRequestData updateRuleList = new UpdateRuleListRequestData();
            // A fresh RuleInfo is built for every rule in the working copy, and the same objects
            // are kept for the store. An empty working copy sends an empty list.
            this._savingRules.Clear();
            foreach (RuleInfoPanel ruleInfoPanel in this._ruleList.Values)
            {
                RuleInfo ruleInfo = new RuleInfo();
                ruleInfo.RuleGUID = ruleInfoPanel.RuleGUID;
                ruleInfo.RuleName = ruleInfoPanel.RuleName;
                ruleInfo.Description = ruleInfoPanel.Description;
                ruleInfo.Enable = ruleInfoPanel.Enable;
                ruleInfo.AlarmType = ruleInfoPanel.Leave;
                ruleInfoPanel.GetRegionGuidList().ForEach(ruleInfo.AppendRuleRegionInfo);
                ruleInfoPanel.GetRadioIDList().ForEach(ruleInfo.AppendRadioID);
                updateRuleList.AppendRuleInfo(ruleInfo);
                this._savingRules.Add(ruleInfo);
            }
            Send(updateRuleList, "Update Rule List Request");
        }

        /// <summary>
        /// The server's answer to the rule list sent by Save.
        /// </summary>
        public void SetEditRuleSuccess(bool bSuccess)
        {
            this.RunOnPage(delegate
            {
                if (bSuccess)
                {
                    // On success the stored rules are replaced wholesale by the list that was
                    // sent. On failure the store keeps its rules, and the working copy keeps the
                    // user's edits.
                    AlarmRegionList.GetInstance.ClearRuleInfo();
                    this._savingRules.ForEach(AlarmRegionList.GetInstance.AppendRuleInfo);
                }
                // Tip type 0 informs on success; type 2 refuses on failure.
                this.ShowTips(bSuccess ? "Rule_MessageBox_SaveSuccess" : "Rule_MessageBox_SaveFail", bSuccess ? 0 : 2);
            });
        }

        #endregion

        public void OnLanguageChange()
        {
            this._regionEdit.OnLanguageChange();
            this.RunOnPage(delegate
            {
                this.SetTexts();
                // Invalidate(true) also repaints the child controls, so every caption shows its
                // new text.
                base.Invalidate(true);
            });
        }
    }
}
