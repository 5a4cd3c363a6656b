/*
 * Models one logic group row of a drawn resource tree. It keeps the group's child logic group
 * nodes and radio nodes in two dictionaries keyed by GUID. Every painting rectangle, point and
 * color is derived from LocationY, DrawWidth and the NodeLength indent level. A painter sets those
 * values and DrawStringSizeF, then reads the bounds, text position and icon positions, while the
 * hover, selection and expansion flags pick the background color and the fold icon. The add,
 * remove, clear, exists and list methods all take the one _lock, and both list getters return
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Drawing;
using BasicDataContainer;

namespace DispatchPlugin
{
    public class DrawLogicGroupNode
    {
        /// <summary>
        /// Child logic groups keyed by GUID; a key appears at most once, so appending a GUID that
        /// is already present replaces its node.
        /// </summary>
        Dictionary<string, DrawLogicGroupNode> _logicGroupNodeList = new Dictionary<string, DrawLogicGroupNode>();
        Dictionary<string, DrawRadioNode> _radioNodeList = new Dictionary<string, DrawRadioNode>();
        /// <summary>
        /// Guards both child dictionaries; every method that adds, removes, clears, tests or copies
        /// children enters this monitor.
        /// </summary>
        object _lock = new object();
        bool _isSelecedNode = false;
        bool _isSearchNode = false;
        bool _isMouseMove = false;
        EquipmentType _equipNodeType = EquipmentType.DEVICE;
        EquipmentStatus _equipNodeStatus = EquipmentStatus.OFFLINE;

        string _logicGroupGuid = string.Empty;
        string _parentGuid = string.Empty;
        string _showText = string.Empty;
        ImageName _showExpandImage = ImageName.treenode_fold;
        ImageName _showImage = ImageName.folder;
        Image ImageUnfoldOn = Resource.treenode_unfold_on;
        Image ImageUnfold = Resource.treenode_unfold;
        Image ImagefoldOn = Resource.treenode_fold_on;
        Image Imagefold = Resource.treenode_fold;
        /// <summary>
        /// Indent level of this row; each level shifts the fold arrow, the icon and the text 16 px
        /// to the right in the layout properties below.
        /// </summary>
        int _nodeLength = 0;
        /// <summary>
        /// Only the GUID is set here, so LocationY, DrawWidth, NodeLength and DrawStringSizeF must
        /// be assigned before the layout properties give useful values.
        /// </summary>
        public DrawLogicGroupNode(string logicGroupGuid)
        {
            _logicGroupGuid = logicGroupGuid;
        }
        public EquipmentType EquipmentNodeType
        {
            get { return _equipNodeType; }
        }
        public EquipmentStatus EquipmentNodeStatus
        {
            get { return _equipNodeStatus ; }
            set { _equipNodeStatus = value; }
        }
        public string OneselfGUID
        {
            get { return _logicGroupGuid; }
        }
        public string ParentGUID
        {
            get { return _parentGuid; }
            set { _parentGuid = value; }
        }
        public string EquipmentName
        {
            get 
            {
                // Looked up on every read rather than cached, so a renamed equipment shows at
                // once; when the GUID is not in the equipment list, the localized text for the
                // ResourceTree_OtherRadio key is returned instead.
                IEquipment equipment = BasicDataContainer.EquipmentList.GetIntance.GetEquipment(_logicGroupGuid);
                if (equipment != null)
                {
                    return equipment.GetEquipmentName();
                }
                else
                {
                    return GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_OtherRadio");
                }
            }
        }
        public ImageName ShowExpandImage
        {
            get 
            {
                // A node with no children of either kind returns ImageName.Null, so no fold arrow
                // is drawn. Otherwise IsExpand picks unfold or fold, and IsMouseMove picks the
                // highlighted _on variant; an expanded, hovered node gives treenode_unfold_on.
                int radioCount = _radioNodeList.Count;
                int logicGroupCount = _logicGroupNodeList.Count;
                int count = radioCount + logicGroupCount;
                if (count > 0)
                {
                    if (IsExpand)
                    {
                        _showExpandImage = _isMouseMove ? ImageName.treenode_unfold_on : ImageName.treenode_unfold;
                        return _showExpandImage;
                    }
                    else
                    {
                        _showExpandImage = _isMouseMove ? ImageName.treenode_fold_on : ImageName.treenode_fold;
                        return _showExpandImage;
                    }
                }
                else
                {
                    return ImageName.Null;
                }
            }
            set { _showImage = value; }
        }
        public ImageName ShowImage
        {
            get { return _showImage; }
            set { _showImage = value; }
        }
        public string DrawEquipmentText
        {
            get;
            set;
        }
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
        public bool IsExpand
        {
            get;
            set;
        }
        public Color RectangleColor
        {
            get 
            {
                // Selection wins over hover: a node that is both selected and hovered gets the
                // selected color.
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
        public int LocationY
        {
            get;
            set;
        }
        public int DrawWidth
        {
            get;
            set;
        }
        public Rectangle DrawBounds
        {
            get
            {
                // Full row rectangle, inset 5 px on each side and 20 px high from LocationY; with
                // DrawWidth 300 it spans x 5 to 295.
                return new System.Drawing.Rectangle(new Point(5, LocationY), new Size(DrawWidth - 10, 20));
            }
        }
        public int DrawStringWidth
        {
            get
            {
                // Width left for the text after the indented icon column; with DrawWidth 300 and
                // NodeLength 2 this is 300 - 48 - 32 = 220.
                return DrawWidth - 48 - _nodeLength * 16;
            }
        }
        /// <summary>
        /// Measured text size supplied by the painter; DrawStringLocation uses its height for
        /// vertical centering, so it has to be set before that property is read.
        /// </summary>
        public SizeF DrawStringSizeF
        {
            get;
            set;
        }
        public PointF DrawStringLocation
        {
            get
            {
                // Centers the text vertically in the 20 px row. A 14 px high string gets textTop = 3.
                float textTop = (20 - DrawStringSizeF.Height) / 2;
                return new PointF(48 + _nodeLength * 16, (LocationY + textTop));
            }
        }
        public Rectangle DrawImageLocation
        {
            // 16x16 icon 2 px below the row top and 22 px left of the text; at NodeLength 2 it
            // sits at x 58, with the text at x 80.
            get { return new System.Drawing.Rectangle(26 + _nodeLength * 16, (LocationY + 2), 16, 16); }
        }
        public Rectangle DrawExpandImageLocation
        {
            // 12x12 fold arrow 13 px left of the icon and 4 px down, which centers it in the 20 px
            // row; at NodeLength 0 it starts at x 13, and at NodeLength 2 at x 45.
            get { return new System.Drawing.Rectangle(26 + _nodeLength * 16 - 13, (LocationY + 4), 12, 12); }
        }

        public int RadioCount
        {
            get { return _radioNodeList.Count; }
        }
        public bool IsExistRadio(string radioGuid)
        {
            // isLock is passed by reference so the finally block releases the monitor only if
            // Enter actually took it; every locked method here follows the same pattern.
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                return _radioNodeList.ContainsKey(radioGuid);
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public void RemoveRadioNode(string radioGuid)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                // A GUID that is not present is ignored, so removing twice is harmless.
                if (_radioNodeList.ContainsKey(radioGuid))
                {
                    _radioNodeList.Remove(radioGuid);
                }
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }

        public void ClearMasterLoginRadio()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                _radioNodeList.Clear();
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public void AppendMasterLoginRadio(string radioGuid, DrawRadioNode drawRadioNode)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                // The indexer is used instead of Add, so a GUID that is already present gets its
                // node replaced rather than throwing.
                _radioNodeList[radioGuid] = drawRadioNode;
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public Dictionary<string, DrawRadioNode> GetRadioNodeList()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                // This reorders the stored dictionary itself. The pairs are copied out, the LINQ
                // orderby sets the final ascending order by EquipmentName, and they are reinserted
                // into the cleared dictionary, so names C, A, B come back as A, B, C. A copy of
                // the result is returned so callers can enumerate it outside the lock.
                List<KeyValuePair<string, DrawRadioNode>> radiolist = new List<KeyValuePair<string, DrawRadioNode>>(_radioNodeList);
                radiolist.Sort(delegate(KeyValuePair<string, DrawRadioNode> s1, KeyValuePair<string, DrawRadioNode> s2)
                {
                    return s2.Value.EquipmentName.CompareTo(s1.Value.EquipmentName);
                });
                var result = from radioid in radiolist orderby radioid.Value.EquipmentName select radioid;
                _radioNodeList.Clear();
                foreach (KeyValuePair<string, DrawRadioNode> radio in result)
                {
                    _radioNodeList.Add(radio.Key, radio.Value);
                }
                return new Dictionary<string, DrawRadioNode>(_radioNodeList);
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public bool IsExistLogicGroup(string logicGroupGuid)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                return _logicGroupNodeList.ContainsKey(logicGroupGuid);
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public void RemoveLogicGroupNode(string logicGroupGuid)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                if (_logicGroupNodeList.ContainsKey(logicGroupGuid))
                {
                    _logicGroupNodeList.Remove(logicGroupGuid);
                }
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public void ClearLogicGroupNode()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                _logicGroupNodeList.Clear();
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public void AppendLogicGroup(string logicGroupGuid, DrawLogicGroupNode drawLogicGroup)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                // Same replace-on-duplicate rule as AppendMasterLoginRadio.
                _logicGroupNodeList[logicGroupGuid] = drawLogicGroup;
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public Dictionary<string, DrawLogicGroupNode> GetLogicGroupList()
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(_lock, ref isLock);
                // Returns a copy taken under the lock, so callers can enumerate it without the
                // lock.
                return new Dictionary<string, DrawLogicGroupNode>(_logicGroupNodeList);
            }
            finally
            {
                if (isLock)
                    Monitor.Exit(_lock);
            }
        }
        public int NodeLength
        {
            get { return _nodeLength; }
            set { _nodeLength = value; }
        }
    }
}
