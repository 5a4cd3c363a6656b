/*
 * Holds the drawing state of one talk group row in a dispatch resource tree: its geometry, colors,
 * icons and the radios listed under it. The layout properties derive their rectangles from
 * LocationY and DrawWidth, which the owner sets, so those must be assigned before any bounds are
 * read. Icon state comes from the global EquipmentList. GetRadioImage computes the map icon and
 * writes visibility back to the group object, and GetMuteGroupImage derives the mute icon from the
 * enabled mute groups. The radio dictionary is shared state guarded by _lock; callers add, remove
 * or clear entries and read a name-sorted copy through GetRadioNodeList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BasicDataContainer;

namespace DispatchPlugin
{
    public class DrawTalkGroupNode
    {
        private bool _isSelecedNode = false;
        private bool _isSearchNode = false;
        private bool _isMouseMove = false;
        private ImageName _muteImage = ImageName.Null;
        private ImageName _groupOnMapImage = ImageName.Null;
        /// <summary>
        /// Recomputed by GetRadioImage on every read of IsGroupOnMapImage when the user has the GPS
        /// permission, and forced to false when they do not.
        /// </summary>
        private bool _isExistGroupOnMap = false;
        /// <summary>
        /// Keyed by radio GUID; every access except RadioCount goes through _lock.
        /// </summary>
        private Dictionary<string, DrawRadioNode> _radioNodeList = new Dictionary<string, DrawRadioNode>();

        private object _lock = new object();
        /// <summary>
        /// Has no setter, so every instance reports TalkGroup.
        /// </summary>
        private EquipmentType _equipNodeType = EquipmentType.TalkGroup;
        private EquipmentStatus _equipNodeStatus = EquipmentStatus.Offline;

        private string _groupGuid = string.Empty;
        private string _parentGuid = string.Empty;
        private string _showText = string.Empty;
        private ImageName _showImage = ImageName.Group;

        /// <summary>
        /// The GUID is the key for every EquipmentList lookup this class makes for the group.
        /// </summary>
        public DrawTalkGroupNode(string groupGuid)
        {
            _groupGuid = groupGuid;
        }

        public EquipmentType EquipmentNodeType
        {
            get { return _equipNodeType; }
        }

        public EquipmentStatus EquipmentNodeStatus
        {
            get { return _equipNodeStatus; }

            set { _equipNodeStatus = value; }
        }

        public string OneselfGUID
        {
            get { return _groupGuid; }
        }

        public string ParentGUID
        {
            get { return _parentGuid; }
            set { _parentGuid = value; }
        }

        /// <summary>
        /// Reads the name live from EquipmentList each time; an unknown GUID falls back to a
        /// localized label instead of returning null.
        /// </summary>
        public string EquipmentName
        {
            get
            {
                IEquipment e = EquipmentList.GetIntance.GetEquipment(_groupGuid);
                if (e != null)
                {
                    return e.GetEquipmentName();
                }
                return GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_OtherRadio");
            }
        }

        public ImageName ShowImage
        {
            get { return _showImage; }
            set { _showImage = value; }
        }

        public string DrawEquipmentText { get; set; }

        public bool IsSelecedNode
        {
            get { return _isSelecedNode; }
            set { _isSelecedNode = value; }
        }

        public bool IsSearchNode
        {
            get { return _isSearchNode; }
            set { _isSearchNode = value; }
        }

        public bool IsMouseMove
        {
            get { return _isMouseMove; }
            set { _isMouseMove = value; }
        }

        public bool IsExpand { get; set; }

        /// <summary>
        /// Selection takes priority over hover, so a node that is both selected and hovered uses
        /// the selected color.
        /// </summary>
        public Color RectangleColor
        {
            get
            {
                if (_isSelecedNode)
                {
                    return Color.FromArgb(78, 82, 129);
                }
                else if (_isMouseMove)
                {
                    return Color.FromArgb(47, 50, 76);
                }
                else
                {
                    return Color.FromArgb(26, 28, 41);
                }
            }
        }

        public int LocationY { get; set; }

        public int DrawWidth { get; set; }

        /// <summary>
        /// Each row is 20 px high and inset 5 px on both sides; with DrawWidth 300 the rectangle is
        /// x 5, width 290.
        /// </summary>
        public Rectangle DrawBounds
        {
            get { return new Rectangle(new Point(5, LocationY), new Size(DrawWidth - 10, 20)); }
        }

        public SizeF DrawStringSizeF { get; set; }

        /// <summary>
        /// Centers the text vertically in the 20 px row: a text height of 14 gives an offset of 3,
        /// so the text starts at (32, LocationY + 3), right of the 16 px icon at x 10.
        /// </summary>
        public PointF DrawStringLocation
        {
            get
            {
                float locationY = (20 - DrawStringSizeF.Height) / 2;
                return new PointF(32, LocationY + locationY);
            }
        }

        public Rectangle DrawImageLocation
        {
            get { return new Rectangle(10, LocationY + 2, 16, 16); }
        }

        /// <summary>
        /// Reading this has side effects, because IsGroupOnMapImage may call GetRadioImage. With
        /// DrawWidth 300 the mute icon sits at x 254 when the map icon occupies x 270, and
        /// otherwise moves into x 270.
        /// </summary>
        public Rectangle DrawMuteImage
        {
            get
            {
                if (IsGroupOnMapImage)
                {
                    return new Rectangle(DrawWidth - 46, LocationY + 2, 16, 16);
                }
                else
                {
                    return new Rectangle(DrawWidth - 30, LocationY + 2, 16, 16);
                }
            }
        }

        public ImageName MuteImage
        {
            get
            {
                return _muteImage;
            }
        }

        //组是否显示在地图上
        public ImageName GroupOnMapImage
        {
            get
            {
                return _groupOnMapImage;
            }
        }

        //组中是否存在显示在地图的终端
        public bool IsGroupOnMapImage
        {
            // Each read may query every radio and update the shared group object, so this getter
            // costs more than a field read.
            get
            {
                if (EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("GPS"))
                {
                    GetRadioImage();
                }
                else
                {
                    _isExistGroupOnMap = false;
                }
                return _isExistGroupOnMap;
            }
        }

        public Rectangle DrawImageOnMap
        {
            get { return new Rectangle(DrawWidth - 30, LocationY + 2, 16, 16); }
        }

        /// <summary>
        /// The group counts as shown only when every GPS-equipped radio in it is shown; one hidden
        /// radio gives NotShow. If no radio has GPS, _groupOnMapImage and the group object keep
        /// their previous values. The radio list is copied under _lock before it is read.
        /// </summary>
        public void GetRadioImage()
        {
            // Reset first so that, when no radio has GPS, the map icon is hidden even though
            // _groupOnMapImage keeps its old value.
            _isExistGroupOnMap = false;
            bool isShow = true;
            List<KeyValuePair<string, DrawRadioNode>> radioList;
            lock (_lock)
            {
                radioList = new List<KeyValuePair<string, DrawRadioNode>>(_radioNodeList);
            }
            foreach (var item in radioList)
            {
                string radioGuid = item.Key;
                IDMRRadio idmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                if (idmrRadio != null && idmrRadio.GetHasGps())
                {
                    _isExistGroupOnMap = true;
                    if (!idmrRadio.IsOnShowMap)
                    {
                        isShow = false;
                    }
                }
            }
            if (_isExistGroupOnMap)
            {
                IDMRGroup idmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(_groupGuid);
                if (idmrGroup != null)
                {
                    idmrGroup.HasGps = true;
                    idmrGroup.IsOnShowMap = isShow;
                    _groupOnMapImage = isShow ? ImageName.Show : ImageName.NotShow;
                }
            }
        }

        /// <summary>
        /// Leaves _muteImage unchanged when the group GUID does not resolve to a DMR group.
        /// </summary>
        public void GetMuteGroupImage()
        {
            IDMRGroup idmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(_groupGuid);
            if (idmrGroup != null)
            {
                bool enableFlag = false;
                bool isMuted = false;
                string[] mutegroups = new string[] { "" };
                Dictionary<string, MuteGroupBusinessData> b = EquipmentList.GetIntance.GetMuteGroupList();
                // Every enabled mute group entry is checked; the group is muted if any of them
                // lists it. When no entry is enabled, including an empty list, the icon is cleared.
                foreach (KeyValuePair<string, MuteGroupBusinessData> item in b)
                {
                    if (!item.Value.GetEnableFlag())
                    {
                        continue;
                    }
                    enableFlag = true;
                    // The group list is treated as comma-separated IDs with an optional trailing
                    // comma: "101,102," becomes ["101", "102"], and a group whose radio ID is 102
                    // is muted.
                    string Groupguidlist = item.Value.GetGroups().ToString().TrimEnd(',');
                    mutegroups = Groupguidlist.Split(',');
                    if (mutegroups.Contains(idmrGroup.GetRadioID().ToString()))
                    {
                        isMuted = true;
                    }
                }
                if (!enableFlag)
                {
                    _muteImage = ImageName.Null;
                    return;
                }

                _muteImage = isMuted ? ImageName.MuteSpeak : ImageName.CancelMuteSpeak;
            }
        }

        public int RadioCount
        {
            get { return _radioNodeList.Count; }
        }

        /// <summary>
        /// Locked so the check does not race with the add, remove and clear calls on other threads.
        /// </summary>
        public bool IsExistRadio(string radioGuid)
        {
            bool isExist = false;
            lock (_lock)
            {
                isExist = _radioNodeList.ContainsKey(radioGuid);
            }
            return isExist;
        }

        /// <summary>
        /// Removing a GUID that is not present does nothing.
        /// </summary>
        public void RemoveRadioNode(string radioGuid)
        {
            lock (_lock)
            {
                if (_radioNodeList.ContainsKey(radioGuid))
                {
                    _radioNodeList.Remove(radioGuid);
                }
            }
        }

        public void ClearMasterLoginRadio()
        {
            lock (_lock)
            {
                _radioNodeList.Clear();
            }
        }

        /// <summary>
        /// Uses the indexer, so a GUID already present is replaced instead of throwing.
        /// </summary>
        public void AppendMasterLoginRadio(string radioGuid, DrawRadioNode drawRadioNode)
        {
            lock (_lock)
            {
                _radioNodeList[radioGuid] = drawRadioNode;
            }
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while other threads change the live
        /// dictionary.
        /// </summary>
        public Dictionary<string, DrawRadioNode> GetRadioNodeList()
        {
            List<KeyValuePair<string, DrawRadioNode>> radioList;
            IOrderedEnumerable<KeyValuePair<string, DrawRadioNode>> orderby;

            lock (_lock)
            {
                radioList = new List<KeyValuePair<string, DrawRadioNode>>(_radioNodeList);

                radioList.Sort(delegate(KeyValuePair<string, DrawRadioNode> s1, KeyValuePair<string, DrawRadioNode> s2)
                {
                    // This descending sort only reorders the copy; the ascending orderby below
                    // sets the order that is kept.
                    return s2.Value.EquipmentName.CompareTo(s1.Value.EquipmentName);
                });

                // The query is deferred and runs in the foreach below. It reads radioList, not
                // _radioNodeList, so clearing the dictionary first does not empty its source.
                orderby = from radioid in radioList orderby radioid.Value.EquipmentName select radioid;

                // Refilled in ascending EquipmentName order. Keys come from the original
                // dictionary, so Add cannot hit a duplicate.
                _radioNodeList.Clear();
                foreach (KeyValuePair<string, DrawRadioNode> keyValue in orderby)
                {
                    _radioNodeList.Add(keyValue.Key, keyValue.Value);
                }

                return new Dictionary<string, DrawRadioNode>(_radioNodeList);
            }
        }
    }
}
