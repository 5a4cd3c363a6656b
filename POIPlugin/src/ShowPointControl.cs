using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;

namespace POIPlugin
{
    /// <summary>
    /// The point page of the GPS view's right panel (found there by its Name): the points of
    /// interest (the type's icon, the name and a show box each) with add, edit and delete. A new
    /// point is placed by a click on the map through the GPS view (local POIMapCenter,
    /// DrawInterestPoint) and named in the PointEditControl. What this client adds, edits or
    /// deletes goes to the store at once (the server passes it on to the other clients only).
    /// </summary>
    public class ShowPointControl : UserControl
    {
        /// <summary>
        /// Rows are stacked at this height from the top of the list. The fourth point's row spans y
        /// 84 to 112. Ten points need 280 pixels, more than the list's 260, so the list scrolls.
        /// </summary>
        private const int RowHeight = 28;
        /// <summary>
        /// Keyed by POIGUID, so a point added again under the same GUID replaces its row instead of
        /// adding a second one.
        /// </summary>
        private readonly Dictionary<string, POIPanelInfo> _pointList = new Dictionary<string, POIPanelInfo>();
        /// <summary>
        /// Empty means nothing is selected. It must not become null, because TryGetValue throws on
        /// a null key.
        /// </summary>
        private string _selectedPointGuid = string.Empty;
        /// <summary>
        /// Where the map was clicked for the new point: "lngplat".
        /// </summary>
        private string _drawPoint = string.Empty;
        private Panel _pointListPanel = new Panel();
        private Label _lblPoint = new Label();
        private MyButton _btnAdd;
        private MyButton _btnEdit;
        private MyButton _btnDelete;
        private MyButton _btnClose;
        private PointEditControl _pointEdit = new PointEditControl();

        public ShowPointControl()
        {
            // btnClose_Click sends this Name as MapObjectPluginName, so the GPS view finds the
            // panel to fold by it.
            base.Name = "POIPlugin";
            base.Size = new Size(259, 560);
            this.BackColor = ColorTranslator.FromHtml("#4e5281");
            this.Font = AppConfig.GetInstance.BigFontBold;
            this._lblPoint.SetBounds(8, 6, 200, 22);
            this._lblPoint.ForeColor = Color.White;
            this._btnClose = NewButton(Resource.CloseZone, Resource.CloseZone_on, Resource.CloseZone_down, new Rectangle(233, 6, 16, 16), this.btnClose_Click);
            this._btnAdd = NewButton(Resource.Zone_add, Resource.Zone_add_on, Resource.Zone_add_down, new Rectangle(8, 32, 76, 26), this.btnAdd_Click);
            this._btnEdit = NewButton(Resource.zone_edit, Resource.zone_edit_on, Resource.zone_edit_down, new Rectangle(90, 32, 76, 26), this.btnEdit_Click);
            this._btnDelete = NewButton(Resource.Zone_delete, Resource.Zone_delete_on, Resource.Zone_delete_down, new Rectangle(172, 32, 76, 26), this.btnDelete_Click);
            this._pointListPanel.SetBounds(0, 62, 259, 260);
            this._pointListPanel.AutoScroll = true;
            this._pointListPanel.BackColor = ColorTranslator.FromHtml("#737793");
            this._pointListPanel.Paint += this.pointListPanel_Paint;
            this._pointListPanel.MouseDown += this.pointListPanel_MouseDown;
            this._pointListPanel.MouseDoubleClick += this.pointListPanel_MouseDoubleClick;
            // Placed just under the list, which ends at y 322.
            this._pointEdit.Location = new Point(0, 326);
            this._pointEdit.Visible = false;
            this._pointEdit.OnEditEvent += this.pointEdit_OnEditEvent;
            this._pointEdit.OnCencelEvent += this.pointEdit_OnCencelEvent;
            this._pointEdit.OnAddPointEvent += this.pointEdit_OnAddPointEvent;
            base.Controls.AddRange(new Control[] { this._lblPoint, this._btnClose, this._btnAdd, this._btnEdit, this._btnDelete, this._pointListPanel, this._pointEdit });
            this.SetTexts();
        }

        private MyButton NewButton(Image normal, Image on, Image down, Rectangle bounds, EventHandler click)
        {
            MyButton button = new MyButton();
            // BackgroundImage is set too, so the normal image shows before any mouse state
            // switches it.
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

        private string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("POIPlugin", key).ToString();
        }

        private void SetTexts()
        {
            this._lblPoint.Text = GetLanguageName("Label_POI");
            this._btnAdd.Text = GetLanguageName("Button_Add");
            this._btnEdit.Text = GetLanguageName("Button_Edit");
            this._btnDelete.Text = GetLanguageName("Button_Delete");
        }

        /// <summary>
        /// The business side calls in from its worker threads; the page is changed on its own
        /// thread once it has a window.
        /// </summary>
        private void RunOnPage(Action action)
        {
            // Invoke waits until the page thread has run the action. Before the window handle
            // exists, InvokeRequired is false, so the action runs on the calling thread.
            if (base.InvokeRequired)
            {
                base.Invoke(action);
            }
            else
            {
                action();
            }
        }

        private static void Send(IBusinessData data, string commandName)
        {
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(data, 0);
        }

        /// <summary>
        /// A point action for the GPS view's map.
        /// </summary>
        private static void PointOnMap(string pointGuid, RegionOperate pointOperate, string pointType = "")
        {
            // ProcessBusinessData handles this inside this client, so nothing goes to the server,
            // unlike with Send.
            PointMapCenter pointMapCenter = new PointMapCenter();
            pointMapCenter.SetCommandGUID(GlobalCommandName.GUID);
            pointMapCenter.SetCommandName("POIMapCenter");
            pointMapCenter.PointGuid = pointGuid;
            pointMapCenter.PointType = pointType;
            pointMapCenter.PointOperate = pointOperate;
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(pointMapCenter);
        }

        private static Image PointImage(int pointType)
        {
            // Types 1 to 5 have their own icons. Type 0, which a new point gets, and any other
            // value get the interest-point icon.
            switch (pointType)
            {
                case 1:
                    return Resource.WarningPoint;
                case 2:
                    return Resource.Police;
                case 3:
                    return Resource.Emergency;
                case 4:
                    return Resource.FireHouse;
                case 5:
                    return Resource.School;
            }
            return Resource.InterestPoint;
        }

        /// <summary>
        /// Reloads the point list from the store; a point keeps its show state.
        /// </summary>
        public void InitPOIControlData()
        {
            this.RunOnPage(delegate
            {
                // The selection survives the reload, because NewPointPanel marks the row whose
                // GUID matches _selectedPointGuid.
                this._pointList.Clear();
                foreach (POIInfo pointInfo in new List<POIInfo>(PointMangerList.GetInstance.GetPointInfoList().Values))
                {
                    this._pointList[pointInfo.POIGUID] = NewPointPanel(pointInfo);
                }
                this.LayoutPoints();
            });
        }

        private POIPanelInfo NewPointPanel(POIInfo pointInfo)
        {
            POIPanelInfo pointPanel = new POIPanelInfo();
            pointPanel.POIGUID = pointInfo.POIGUID;
            pointPanel.POIType = pointInfo.POIType;
            pointPanel.POIName = pointInfo.POIName;
            pointPanel.Description = pointInfo.Description;
            pointPanel.Longitude = pointInfo.Longitude;
            pointPanel.Latitude = pointInfo.Latitude;
            pointPanel.IsShow = pointInfo.IsShow;
            pointPanel.PointImage = PointImage(pointInfo.POIType);
            pointPanel.IsSeleced = pointInfo.POIGUID == this._selectedPointGuid;
            return pointPanel;
        }

        private void LayoutPoints()
        {
            int y = 0;
            foreach (POIPanelInfo pointPanel in this._pointList.Values)
            {
                // Row i spans y 28*i to 28*(i+1) in list coordinates. The paint and mouse code
                // shift this by the scroll position.
                pointPanel.POIRectangle = new Rectangle(0, y, this._pointListPanel.ClientSize.Width, RowHeight);
                y += RowHeight;
            }
            // The width is 0, so the list only scrolls vertically.
            this._pointListPanel.AutoScrollMinSize = new Size(0, y);
            this._pointListPanel.Invalidate();
        }

        public void AddPointInfo(POIInfo pointInfo)
        {
            this.RunOnPage(delegate
            {
                this._pointList[pointInfo.POIGUID] = NewPointPanel(pointInfo);
                this.LayoutPoints();
            });
        }

        /// <summary>
        /// A point shown on the map gets its new name there too.
        /// </summary>
        public void UpdatePointInfo(string poiGuid, string poiName, string des)
        {
            this.RunOnPage(delegate
            {
                POIPanelInfo pointPanel;
                if (this._pointList.TryGetValue(poiGuid, out pointPanel))
                {
                    pointPanel.POIName = poiName;
                    pointPanel.Description = des;
                    // A hidden point is not on the map, so the map gets no update for it.
                    if (pointPanel.IsShow)
                    {
                        PointOnMap(poiGuid, RegionOperate.RegionUpdate);
                    }
                    this._pointListPanel.Invalidate();
                }
            });
        }

        public void DeletePointInfo(string poiGuid)
        {
            this.RunOnPage(delegate
            {
                // An unknown GUID changes nothing, neither the map nor the layout.
                if (this._pointList.Remove(poiGuid))
                {
                    PointOnMap(poiGuid, RegionOperate.RegionDelete);
                    this.LayoutPoints();
                }
            });
        }

        /// <summary>
        /// Where the map was clicked for the new point; with it the point may be saved.
        /// </summary>
        public void ReturnDrawPoint(string point)
        {
            this._drawPoint = point;
            this._pointEdit.SetAllowSave();
        }

        private void pointListPanel_Paint(object sender, PaintEventArgs e)
        {
            // AutoScrollPosition.Y is zero or negative. Scrolled down 56 pixels it is -56, so the
            // third row (y 56) is drawn at the top.
            e.Graphics.TranslateTransform(0, this._pointListPanel.AutoScrollPosition.Y);
            foreach (POIPanelInfo pointPanel in this._pointList.Values)
            {
                using (SolidBrush brush = new SolidBrush(pointPanel.POIBackColor))
                {
                    e.Graphics.FillRectangle(brush, pointPanel.POIRectangle);
                }
                e.Graphics.DrawImage(pointPanel.PointImage, pointPanel.POIImageRect);
                e.Graphics.DrawString(pointPanel.POIName, AppConfig.GetInstance.LittleFontRegular, Brushes.White, pointPanel.POINamePoint);
                e.Graphics.DrawImage(pointPanel.IsShow ? Resource.area_show : Resource.area_hide, pointPanel.IsShowCheckRect);
                e.Graphics.DrawRectangle(Pens.White, pointPanel.IsShowCheckRect);
            }
        }

        /// <summary>
        /// A click selects the row; a click on its show box also puts the point on the map or
        /// takes it off.
        /// </summary>
        private void pointListPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // This is the inverse of the paint shift. With the list scrolled down 56 pixels, a
            // click at e.Y 10 hits list y 66, which is in the third row.
            Point point = new Point(e.X, e.Y - this._pointListPanel.AutoScrollPosition.Y);
            foreach (POIPanelInfo pointPanel in this._pointList.Values)
            {
                // Every row's flag is reassigned, so at most one row stays marked.
                pointPanel.IsSeleced = pointPanel.POIRectangle.Contains(point);
                if (pointPanel.IsSeleced)
                {
                    this._selectedPointGuid = pointPanel.POIGUID;
                    if (pointPanel.IsShowCheckRect.Contains(point))
                    {
                        pointPanel.IsShow = !pointPanel.IsShow;
                        // The store keeps the show state, so a reload from it keeps the box as set
                        // here.
                        PointMangerList.GetInstance.SetPointInfoShowMap(pointPanel.POIGUID, pointPanel.IsShow);
                        PointOnMap(pointPanel.POIGUID, pointPanel.IsShow ? RegionOperate.RegionAdd : RegionOperate.RegionDelete);
                    }
                }
            }
            this._pointListPanel.Invalidate();
        }

        private void pointListPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            POIPanelInfo pointPanel;
            // MouseDown has already run for this click, so the selection is the row that was
            // double-clicked. Only a point shown on the map can be centred.
            if (this._pointList.TryGetValue(this._selectedPointGuid, out pointPanel) && pointPanel.IsShow)
            {
                PointOnMap(pointPanel.POIGUID, RegionOperate.RegionCenter);
            }
        }

        /// <summary>
        /// A new point starts as an interest point: the map places it where the user clicks.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Cleared so that the click for an earlier point is not reused. Saving waits for
            // ReturnDrawPoint.
            this._drawPoint = string.Empty;
            this._pointEdit.SetPointInfo(0);
            this._pointEdit.Visible = true;
            PointOnMap(string.Empty, RegionOperate.RegionDrawStart, "InterestPoint");
        }

        private void pointEdit_OnAddPointEvent(string pointType)
        {
            // Picking another type in the editor starts the drawing again with that type.
            PointOnMap(string.Empty, RegionOperate.RegionDrawStart, pointType);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            POIPanelInfo pointPanel;
            if (this._pointList.TryGetValue(this._selectedPointGuid, out pointPanel))
            {
                this._pointEdit.SetPointInfo(pointPanel.POIType, pointPanel.POIName, pointPanel.Description, pointPanel.POIGUID);
                this._pointEdit.Visible = true;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            POIPanelInfo pointPanel;
            if (this._pointList.TryGetValue(this._selectedPointGuid, out pointPanel))
            {
                DeletePOI deletePoint = new DeletePOI();
                deletePoint.POIGUID = pointPanel.POIGUID;
                // The server passes the delete on only to the other clients, so this client
                // removes the point from its own store, page and map.
                Send(deletePoint, "Delete POI");
                PointMangerList.GetInstance.DeletePointInfoByGuid(pointPanel.POIGUID);
                this.DeletePointInfo(pointPanel.POIGUID);
            }
        }

        /// <summary>
        /// A new point is stored and shown on the map; an edited one gets its name and
        /// description.
        /// </summary>
        private void pointEdit_OnEditEvent(bool isNew, string name, int pointType, string des, string poiGuid)
        {
            if (isNew)
            {
                // This needs the map click from ReturnDrawPoint. For example, "120.5p30.2" gives
                // longitude 120.5 and latitude 30.2. An empty text splits into one item, and then
                // lngLat[1] throws.
                string[] lngLat = this._drawPoint.Split('p');
                POIInfo pointInfo = new POIInfo();
                // The "B" format wraps the GUID in braces.
                pointInfo.POIGUID = Guid.NewGuid().ToString("B");
                pointInfo.POIType = pointType;
                pointInfo.POIName = name;
                pointInfo.Description = des;
                pointInfo.Longitude = AppConfig.GetInstance.StringToDouble(lngLat[0]);
                pointInfo.Latitude = AppConfig.GetInstance.StringToDouble(lngLat[1]);
                pointInfo.IsShow = true;
                AddPOIData addPoint = new AddPOIData();
                addPoint.poiInfo = pointInfo;
                Send(addPoint, "Add POI");
                // Drawing mode ends before the saved point is put on the map under its own GUID.
                PointOnMap(string.Empty, RegionOperate.RegionDrawEnd);
                PointMangerList.GetInstance.AppendPointInfo(pointInfo);
                // Set before AddPointInfo, so the new row is built already selected.
                this._selectedPointGuid = pointInfo.POIGUID;
                this.AddPointInfo(pointInfo);
                PointOnMap(pointInfo.POIGUID, RegionOperate.RegionAdd);
            }
            else
            {
                UpdatePOIData updatePoint = new UpdatePOIData();
                updatePoint.POIGUID = poiGuid;
                updatePoint.POIName = name;
                updatePoint.Description = des;
                // Only the name and description change; the type and position stay as stored.
                Send(updatePoint, "Update POI");
                PointMangerList.GetInstance.UpdatePointInfo(poiGuid, name, des);
                this.UpdatePointInfo(poiGuid, name, des);
            }
        }

        private void pointEdit_OnCencelEvent(bool isNew)
        {
            // Editing an existing point starts no drawing, so there is nothing to end.
            if (isNew)
            {
                PointOnMap(string.Empty, RegionOperate.RegionDrawEnd);
            }
        }

        /// <summary>
        /// The GPS view folds its right panel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            MapObjectToGpsExpend expend = new MapObjectToGpsExpend();
            expend.SetCommandGUID(GlobalCommandName.GUID);
            expend.SetCommandName("MapObjectToGps");
            expend.MapObjectPluginName = base.Name;
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(expend);
        }

        public void OnLanguageChange()
        {
            this._pointEdit.OnLanguageChange();
            this.RunOnPage(delegate
            {
                this.SetTexts();
                base.Invalidate(true);
            });
        }
    }
}
