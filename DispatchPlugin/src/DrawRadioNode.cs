/*
 * Holds the display state and layout geometry for one radio row in a custom-drawn radio tree. The
 * constructor and UpdateRadioAttribute look the radio up by GUID in the shared equipment list and
 * copy its name, ID and type. GetRadioImage picks the background, type, busy-animation, tracking
 * and on-map images from the radio's live state, the license and the user's GPS permission. The
 * layout properties compute rectangles from LocationY, DrawWidth and NodeLength for a
 * 20-pixel-high row. The image properties change only when GetRadioImage runs, and the geometry is
 * only meaningful once LocationY and DrawWidth have been assigned.
 */
using System.Drawing;
using BasicDataContainer;


namespace DispatchPlugin
{
    /// <remarks>
    /// 类功能: 对电台树图的相关描述
    /// 修改时间: 2011-04-08
    /// </remarks>
    public class DrawRadioNode
    {
        #region 字段信息
        private int _radioID = 0;
        private int _radioType = 0;
        /// <summary>
        /// Indentation depth of the node; each level shifts the icon and the text 16 pixels to the
        /// right.
        /// </summary>
        private int _nodeLength = 0;
        private bool _isSelecedNode = false;
        private bool _isSearchNode = false;
        private bool _isMouseMove = false;
        private string _radioGuid = string.Empty;
        private string _parentGuid = string.Empty;
        private string _showText = string.Empty;
        /// <summary>
        /// No member assigns this, so EquipmentNodeType always reports RadioType.
        /// </summary>
        private EquipmentType _equipNodeType = EquipmentType.RadioType;
        private EquipmentStatus _equipNodeStatus = EquipmentStatus.Offline;
        private ImageName _radioBackImage;
        private ImageName _radioTypeImage;
        private ImageName _radioRefreshImage;
        private ImageName _radioTrackingImage;
        private ImageName _radioOnMapImage;
        /// <summary>
        /// Source rectangle of the current frame in the refresh image strip; it stays Empty until
        /// the radio is first seen busy and keeps its last value afterwards.
        /// </summary>
        private Rectangle _rectImage = Rectangle.Empty;
        #endregion

        #region 构造函数
        /// <remarks>
        /// 函数功能: DrawRadioNode的构造函数
        /// </remarks>
        /// <param name="radioGuid">电台的唯一标识</param>
        public DrawRadioNode(string radioGuid)
        {
            _radioGuid = radioGuid;
            // If no radio is registered under the GUID, the node keeps its defaults: empty text,
            // ID 0, type 0 and StandAlone false.
            IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(_radioGuid);
            if (dmrRadio != null)
            {
                _showText = dmrRadio.GetEquipmentName();
                _radioID = dmrRadio.GetRadioID();
                _radioType = dmrRadio.RadioType;
                // StandAlone is true only when the "Lonework" status equals 1, and it is set only
                // here, so later refreshes do not change it.
                StandAlone = dmrRadio.GetStatus("Lonework") == 1 ? true : false;
            }
        }
        #endregion

        #region 属性信息
        /// <summary>
        /// 获取电台ID
        /// </summary>
        public int RadioID
        {
            get { return _radioID; }
        }
        /// <summary>
        /// 获取电台类型
        /// </summary>
        public int RadioType
        {
            get { return _radioType; }
        }
        /// <summary>
        /// 获取或设置电台是否单机
        /// </summary>
        public bool StandAlone { get; private set; }
        /// <summary>
        /// 更新电台某些属性
        /// </summary>
        public void UpdateRadioAttribute()
        {
            // Refreshes only the name and the type; the ID and StandAlone keep their constructor
            // values, and nothing changes if the radio is no longer found.
            IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(_radioGuid);
            if (dmrRadio != null)
            {
                _showText = dmrRadio.GetEquipmentName();
                _radioType = dmrRadio.RadioType;
            }
        }
        /// <summary>
        /// 节点的长度
        /// </summary>
        public int NodeLength
        {
            get { return _nodeLength; }
            set { _nodeLength = value; }
        }
        /// <summary>
        /// 获取要绘制的部门字符串
        /// </summary>
        public string DrawEquipmentText { get; set; }
        /// <summary>
        /// 获取设备类型
        /// </summary>
        public EquipmentType EquipmentNodeType
        {
            get { return _equipNodeType; }
        }
        /// <summary>
        /// 获取或设置设备状态
        /// </summary> 
        public EquipmentStatus EquipmentNodeStatus
        {
            get { return _equipNodeStatus; }
            set { _equipNodeStatus = value; }
        }
        /// <summary>
        /// 获取自己的唯一标识GUID
        /// </summary>
        public string OneselfGUID
        {
            get { return _radioGuid; }
        }
        /// <summary>
        /// 获取或设置父类部门的唯一标识GUID
        /// </summary>
        public string ParentGUID
        {
            get { return _parentGuid; }
            set { _parentGuid = value; }
        }
        /// <summary>
        /// 获取设备名称用来绘制
        /// </summary>
        public string EquipmentName
        {
            get { return _showText; }
        }
        /// <summary>
        /// 获取或设置当前节点显示的图片，由于不同状态，需要更换图片
        /// </summary>
        public ImageName ShowImage { get; set; }
        /// <summary>
        /// 是否是选中的节点
        /// </summary>
        public bool IsSelecedNode
        {
            get { return _isSelecedNode; }
            set { _isSelecedNode = value; }
        }
        /// <summary>
        /// 是否是搜索到的节点
        /// </summary>
        public bool IsSearchNode
        {
            get { return _isSearchNode; }
            set { _isSearchNode = value; }
        }
        /// <summary>
        /// 鼠标是否移动到该节点
        /// </summary>
        public bool IsMouseMove
        {
            get { return _isMouseMove; }
            set { _isMouseMove = value; }
        }
        /// <summary>
        /// 绘制矩形的颜色
        /// </summary>
        public Color RectangleColor
        {
            get
            {
                // Selection is checked before hover, so a selected node under the mouse still gets
                // the selected colour.
                if (_isSelecedNode) { return Color.FromArgb(78, 82, 129); }
                if (_isMouseMove) { return Color.FromArgb(47, 50, 76); }
                return Color.FromArgb(26, 28, 41);
            }
        }
        /// <summary>
        /// 绘制节点到集合中，每一个对象都有一个纵坐标
        /// </summary>
        public int LocationY { get; set; }
        /// <summary>
        /// 绘制的宽度
        /// </summary>
        public int DrawWidth { get; set; }
        /// <summary>
        /// 绘制字符串的大小
        /// </summary>
        public SizeF DrawStringSizeF { get; set; }
        /// <summary>
        /// 绘制字符串的位置
        /// </summary>
        public PointF DrawStringLocation
        {
            get
            {
                // Centres the text vertically in the 20-pixel row; for example, a string height of
                // 14 gives an offset of 3.
                float dValue = (20F - DrawStringSizeF.Height) / 2.0F;
                // The text starts 48 pixels plus the indent, just right of the status icon, which
                // spans 26 to 42 pixels plus the indent.
                return new PointF(48 + _nodeLength * 16, LocationY + dValue);
            }
        }
        /// <summary>
        /// 绘制字符串的宽度
        /// </summary>
        public int DrawStringWidth
        {
            // This is the space left for text after the 48-pixel left start and 44 pixels reserved
            // on the right for the tracking and map icons; for example, DrawWidth 300 with
            // NodeLength 2 gives 300 - 92 - 32 = 176.
            get { return DrawWidth - 92 - _nodeLength * 16; }
        }
        /// <summary>
        /// 节点显示的图片
        /// </summary>
        public Rectangle DrawImageLocation
        {
            // A 16x16 icon placed 2 pixels below the row top, so it sits centred in the 20-pixel
            // row.
            get { return new Rectangle(26 + _nodeLength * 16, LocationY + 2, 16, 16); }
        }
        /// <summary>
        /// 节点跟踪显示的图片
        /// </summary>
        public Rectangle DrawImageTracking
        {
            // Anchored to the right edge and independent of indentation, 16 pixels left of the
            // on-map icon.
            get { return new Rectangle(DrawWidth - 46, LocationY + 2, 16, 16); }
        }
        /// <summary>
        /// 节点在地图上显示的图片
        /// </summary>
        public Rectangle DrawImageOnMap
        {
            // This is the rightmost icon, ending 14 pixels before DrawWidth.
            get { return new Rectangle(DrawWidth - 30, LocationY + 2, 16, 16); }
        }
        /// <summary>
        /// 绘制过程要使用的矩形区域
        /// </summary>
        public Rectangle DrawBounds
        {
            // The row background is inset 5 pixels on both sides and is 20 pixels high, matching
            // the vertical offsets used by the text and icons.
            get { return new Rectangle(new Point(5, LocationY), new Size(DrawWidth - 10, 20)); }
        }
        /// <summary>
        /// 节点背景图片
        /// </summary>
        public ImageName RadioBackImage
        {
            get { return _radioBackImage; }
        }
        /// <summary>
        /// 节点是什么类型的对象 (黑色的 或者 黄色的..)
        /// </summary>
        public ImageName RadioTypeImage
        {
            get { return _radioTypeImage; }
        }
        /// <summary>
        /// 节点刷新时的图片
        /// </summary>
        public ImageName RadioRefreshImage
        {
            get { return _radioRefreshImage; }
        }
        /// <summary>
        /// 静态对象Offset偏移
        /// </summary>
        public Rectangle RectangleRadioRefresh
        {
            get { return _rectImage; }
        }
        /// <summary>
        /// 节点  电台在跟踪中  暂未跟踪到  电台不能进行跟踪的图片显示
        /// </summary>
        public ImageName RadioTrackingImage
        {
            get { return _radioTrackingImage; }
        }
        /// <summary>
        /// 节点  电台在地图上显示时 显示的图片
        /// </summary>
        public ImageName RadioOnMapImage
        {
            get { return _radioOnMapImage; }
        }
        #endregion

        #region 界面绘图
        /// <summary>
        /// 获取当前节点对象应该显示的图片
        /// </summary>
        public void GetRadioImage()
        {
            // If the radio is missing, the method returns early and every image keeps the value
            // from the previous call.
            IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(_radioGuid);
            if (dmrRadio == null) { return; }
            bool hasGps = dmrRadio.GetHasGps();
            bool isTracking = dmrRadio.IsTracking;
            bool isOnMap = dmrRadio.IsOnShowMap;
            bool isOrientation = dmrRadio.IsOrientation;
            bool isBusy = dmrRadio.IsBusy;
            bool isGPSPlugin = LicenseInfo.GetIntance.IsExistPlugin("GPSPlugin");
            bool isPermissionMap = EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("GPS");
            bool isOnline = dmrRadio.GetStatus("Online") == 1 ? true : false;
            // Only the first two entries of the returned array are used, as the background and
            // type images.
            ImageName[] Images = GlobalDispatch.GetInstance.GetRadioShowImage(dmrRadio);
            _radioBackImage = Images[0];
            _radioTypeImage = Images[1];
            if (isBusy)
            {
                // While the radio is busy, each call reads the frame counter kept on the radio
                // object and then advances it by one, giving a frame animation across repeated
                // calls.
                int value = dmrRadio.CheckOnlineOffset;
                _radioRefreshImage = ImageName.ImageFresh;
                // Selects a 16-pixel frame in the strip; an offset of 3 gives a source x of 48. No
                // wrap-around is applied here.
                _rectImage = new Rectangle(16 * value, 0, 16, 16);
                dmrRadio.CheckOnlineOffset += 1;
            }
            else
            {
                // Null means no refresh overlay is drawn; the frame rectangle is left as it was.
                _radioRefreshImage = ImageName.Null;
            }
            // Tracking and on-map images are updated only when the radio has GPS, the user holds
            // the GPS permission and the GPSPlugin license exists; otherwise they keep their
            // previous values.
            if (hasGps && isPermissionMap && isGPSPlugin)
            {
                // An offline radio shows TrackingOut even if its tracking flag is set.
                _radioTrackingImage = (!isTracking || !isOnline) ? ImageName.TrackingOut : ImageName.TrackingIn;
                _radioOnMapImage = isOnMap ? ImageName.OnMapIn : ImageName.OnMapOut;
            }
        }
        #endregion
    }
}
