/*
 * Holds the drawing state of one master device row in a resource tree: layout rectangles derived
 * from LocationY and DrawWidth, a highlight colour from the selection and hover flags, and an icon
 * and names looked up live in EquipmentList by the master GUID. It also owns two child maps, talk
 * groups and logged-in radios, both keyed by GUID and guarded by one lock. Reading ShowImage,
 * EquipmentName or MasterEquipmentName writes back cached fields, so EquipmentNodeType and
 * RepeaterMasterAlias reflect the last such read. The list getters reorder the stored maps by
 * child EquipmentName and return copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BasicDataContainer;

namespace DispatchPlugin
{
	public class DrawMasterNode
	{
		private bool _isSelecedNode;
		private bool _isSearchNode;
		private bool _isMouseMove;

		/// <summary>
		/// gourpGuid - drawMasterGroupNode
		/// </summary>
		private Dictionary<string, DrawMasterGroupNode> _groupNodeList = new Dictionary<string, DrawMasterGroupNode>();
		
		/// <summary>
		/// radioGuid - drawRadioNode
		/// </summary>
		private Dictionary<string, DrawRadioNode> _radioNodeList = new Dictionary<string, DrawRadioNode>();

		/// <summary>
		/// One lock shared by both child dictionaries, taken by every method below that reads or
		/// changes them.
		/// </summary>
		private object _lock = new object();
		
		/// <summary>
		/// Defaults that hold until the ShowImage getter assigns a type and icon from the looked-up
		/// master.
		/// </summary>
		private EquipmentType _equipNodeType = EquipmentType.OtherEquipment;
		private String _repeaterMasterAlias = String.Empty;
		private EquipmentStatus _equipNodeStatus = EquipmentStatus.Normal;
		private String _masterGuid = String.Empty;
		private String _parentGuid = String.Empty;
		private String _showText = String.Empty;
		private ImageName _showImage = ImageName.others;

        /// <summary>
        /// The GUID is fixed here; OneselfGUID exposes it read-only, and every equipment lookup in
        /// this class uses it.
        /// </summary>
        public DrawMasterNode(String masterGuid)
        {
            _masterGuid = masterGuid;
        }

		/// <summary>
		/// 设备类型
		/// </summary>
        public EquipmentType EquipmentNodeType 
		{
			get { return _equipNodeType; }
			set { _equipNodeType = value; }
		}

		/// <summary>
		/// 中继设备别名
		/// </summary>
        public String RepeaterMasterAlias
		{
			get { return _repeaterMasterAlias; }
			set { _repeaterMasterAlias = value; }
		}

		/// <summary>
		/// 中继通道ID
		/// </summary>
        public Int32 RepeaterSlotID 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// 状态
		/// </summary>
        public EquipmentStatus EquipmentNodeStatus 
		{
			get { return _equipNodeStatus; }
			set { _equipNodeStatus = value; }
		}

		/// <summary>
		/// 自己
		/// </summary>
        public String OneselfGUID
		{
			get { return _masterGuid; }
		}

        /// <summary>
        /// 父节点
        /// </summary>
        public String ParentGUID
		{ 
			get	{ return _parentGuid; }
			set { _parentGuid = value; }
		}

		/// <summary>
		/// 查找设备名称
		/// </summary>
		public String EquipmentName
		{ 
			get
			{				
				// Looked up again on each read; for a repeater master the cached alias is
				// refreshed as a side effect.
				var masterObj = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(_masterGuid);
				if (masterObj != null)
				{
					if (masterObj.MasterType == MasterType.Repeater)
					{
						var digitObj = masterObj as IDMRDigitMaster;
						_repeaterMasterAlias = digitObj.RepeaterAlias;
					}

					var equipment = masterObj as IEquipment;
					return equipment.GetEquipmentName();
				}

				// When no master matches the GUID, a localized label looked up by resource key is
				// returned instead.
				return GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_OtherRadio");
			}
		}

		/// <summary>
		/// 查找设备名称
		/// </summary>
		public String MasterEquipmentName
		{ 
			get
			{				
				var masterObj = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(_masterGuid);
				if (masterObj != null)
				{
					if (masterObj.MasterType == MasterType.Repeater)
					{
						var digitObj = masterObj as IDMRDigitMaster;
						if (digitObj != null)
						{
							_repeaterMasterAlias = digitObj.RepeaterAlias;
							// Repeaters are shown as alias, underscore, equipment name; alias "R1"
							// with name "Base" gives "R1_Base".
							return String.Format("{0}_{1}", _repeaterMasterAlias, ((IEquipment)masterObj).GetEquipmentName());
						}						
					}

					var equipment = masterObj as IEquipment;
					return equipment.GetEquipmentName();
				}

				return GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_OtherRadio");
			}
		}

		/// <summary>
		/// 显示设备的名称
		/// </summary>
        public String DrawEquipmentText
		{ 
			get; 
			set; 
		}
        
		/// <summary>
		/// 根据当前设备状态查找设备显示图片
		/// </summary>
        public ImageName ShowImage 
		{
			get
			{				
				// Online counts only when the status value "Online" equals 1; with no master found
				// it stays false.
				var masterObj = EquipmentList.GetIntance.GetEquipment(_masterGuid) as IDMRMaster;

				var online = false;
				if (masterObj != null)
				{
					((IEquipment)masterObj).GetEquipmentName();
					online = ((IDMREquipment)masterObj).GetStatus("Online") == 1;					
				}
												
				// Checked in order analog, digit, repeater master, then anything else; a digit
				// master whose MasterType is neither DigitMaster nor Repeater assigns nothing, so
				// the previous type and icon are returned.
				if (masterObj is IDMRAnalogMaster)
				{
					_equipNodeType = EquipmentType.SwitchingBoard;
					_showImage = ImageName.dispatch;
				}
				else if (masterObj is IDMRDigitMaster)
				{
					var digitMaster = masterObj as IDMRDigitMaster;
					if (digitMaster.MasterType == MasterType.DigitMaster)
					{
						_equipNodeType = EquipmentType.PoliceNormal;
						_showImage = online ? ImageName.dv_police_on : ImageName.dv_police_off;
					}
					else if (digitMaster.MasterType == MasterType.Repeater)
					{
						_equipNodeType = EquipmentType.PoliceRepeater;
						_showImage = online ? ImageName.dv_repeater_on : ImageName.dv_repeater_off;
					}
				}	
				else if (masterObj is IDMRRepeaterMaster)
				{
					_equipNodeType = EquipmentType.PoliceRepeater;
					_showImage = online ? ImageName.dv_repeater_on : ImageName.dv_repeater_off;
				}				
				else
				{
					_equipNodeType = EquipmentType.OtherEquipment;
					_showImage = ImageName.others;
				}

				return _showImage;
			}

			set
			{ 
				// A value set here is returned only until the next get, which reassigns the icon
				// in every branch except the unmatched digit case.
				_showImage = value; 
			}
		}

		/// <summary>
		/// 是否选中
		/// </summary>
		public Boolean IsSelecedNode
		{
			get { return this._isSelecedNode; }
			set { this._isSelecedNode = value; }
		}

		/// <summary>
		/// 是否是条件定位
		/// </summary>
		public Boolean IsSearchNode
		{ 
			get { return this._isSearchNode; }
			set { this._isSearchNode = value; }
		}

		/// <summary>
		/// 是否是鼠标悬浮
		/// </summary>
        public Boolean IsMouseMove
		{ 
			get { return this._isMouseMove; }
			set { this._isMouseMove = value; }
		}

		/// <summary>
		/// 是否展开
		/// </summary>
		public Boolean IsExpand	
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// 绘制矩形的颜色
		/// </summary>
		public Color RectangleColor
		{
			get
			{
				// Selection takes precedence over hover; with neither flag set the base background
				// colour is used.
				if (_isSelecedNode)
					return Color.FromArgb(78, 82, 129);

				if (_isMouseMove)
					return Color.FromArgb(47, 50, 76);

				return Color.FromArgb(26, 28, 41);
			}		
		}

		public Int32 LocationY
		{ 
			get; 
			set; 
		}

		//绘制宽度
		public Int32 DrawWidth
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// 设备区域
		/// </summary>
		public Rectangle DrawBounds
		{
			get
			{
				// Each row is 20 pixels high and inset 5 pixels on both sides; a DrawWidth of 200
				// gives x 5 and width 190.
				return new Rectangle(new Point(5, LocationY), 
					new Size(DrawWidth - 10, 20));
			}			
		}

		/// <summary>
		/// 绘制文字大小
		/// </summary>
        public SizeF DrawStringSizeF
		{ 
			get; 
			set;
		}

		/// <summary>
		/// 绘制文字的坐标, 文字区域高度就是节点区域高度
		/// </summary>
		public PointF DrawStringLocation 
		{ 
			get
			{ 
				// Centres the text vertically in the 20 pixel row: a text height of 14 gives an
				// offset of 3, so y is LocationY + 3; x is fixed at 32, to the right of the icon.
				var h = (20f - DrawStringSizeF.Height) / 2f;
				return new PointF(32f, LocationY + h);
			}
		}
        
		/// <summary>
		/// 绘制图标的尺寸
		/// </summary>
		public Rectangle DrawImageLocation 
		{ 
			get 
			{
				// The 16 by 16 icon sits at x 10 and 2 pixels below the row top, leaving 2 pixels
				// above and below it inside the 20 pixel row.
				return new Rectangle(10, LocationY + 2, 
					16, 16);
			}
		}

        public int RadioCount
        {
            get { return _radioNodeList.Count; }
        }

        public int GroupCount
        {
            get { return _groupNodeList.Count; }
        }

		/// <summary>
		/// 返回HashMap拷贝 (Key:Value = GroupGuid:ObjectRef)
		/// </summary>
		public Dictionary<String, DrawMasterGroupNode> GetMasterGroupNodeList()
        {
			lock (_lock)
			{
				// The descending Sort is followed by an ascending OrderBy on the same key, so the
				// final order is ascending by EquipmentName.
				var list = new List<KeyValuePair<String, DrawMasterGroupNode>>(_groupNodeList);
				list.Sort((s1, s2) => s2.Value.EquipmentName.CompareTo(s1.Value.EquipmentName));

				var orderedEnum = list.OrderBy(radioid => radioid.Value.EquipmentName);

				// The stored map is cleared and refilled in name order, so this call also reorders
				// the node's own collection, not just the copy.
				_groupNodeList.Clear();

				foreach (var item in orderedEnum)
				{
					_groupNodeList.Add(item.Key, item.Value);
				}

				list.Clear();

				// A new dictionary is returned, but its values are the same node objects, so
				// callers can change nodes without touching this map.
				return new Dictionary<String, DrawMasterGroupNode>(_groupNodeList);
			}
        }

        public Boolean IsExistGroup(String groupGuid)
        {
            lock (_lock)
            {
                return _groupNodeList.ContainsKey(groupGuid);
            }
        }

        public Boolean IsExistRadio(String radioGuid)
        {
            lock (_lock)
            {
                return _radioNodeList.ContainsKey(radioGuid);
            }
        }

		public void RemoveGroupNode(String groupGuid)
        {
            lock (_lock)
            {
                // An unknown GUID is ignored rather than treated as an error.
                if (_groupNodeList.ContainsKey(groupGuid))
                {
                    _groupNodeList.Remove(groupGuid);
                }
            }
        }

		public void RemoveRadioNode(String radioGuid)
		{
			lock (_lock)
			{
				if (_radioNodeList.ContainsKey(radioGuid))
				{
					_radioNodeList.Remove(radioGuid);
				}
			}
		}

		/// <summary>
		/// 返回HashMap拷贝 (Key:Value = RadioGuid:ObjectRef)
		/// </summary>
		public Dictionary<String, DrawRadioNode> GetRadioNodeList()
		{
			lock (_lock)
			{
				// Same reordering as the group list: ascending by each radio's EquipmentName,
				// stored map refilled, copy returned.
				var list = new List<KeyValuePair<String, DrawRadioNode>>(_radioNodeList);
				list.Sort((s1, s2) => s2.Value.EquipmentName.CompareTo(s1.Value.EquipmentName));

				var orderedEnum = list.OrderBy(radioid => radioid.Value.EquipmentName);

				_radioNodeList.Clear();

				foreach (var item in orderedEnum)
				{
					_radioNodeList.Add(item.Key, item.Value);
				}

				list.Clear();

				return new Dictionary<String, DrawRadioNode>(_radioNodeList);
			}
		}

		#region 增,删,查,清空

		public void AppendMasterTalkGroup(String groupGuid, DrawMasterGroupNode drawMasterGroupNode)
		{
		    lock (_lock)
		    {
		        // Indexer assignment adds a new GUID or replaces the node already stored under it,
		        // so duplicates never throw.
		        _groupNodeList[groupGuid] = drawMasterGroupNode;
		    }
		}

		public void AppendMasterLoginRadio(String radioGuid, DrawRadioNode drawRadioNode)
		{
			lock (_lock)
			{
			    // Same add-or-replace rule as for talk groups, keyed by radio GUID.
			    _radioNodeList[radioGuid] = drawRadioNode;			    
			}
		}

		public void ClearMasterTalkGroup()
		{
			lock (_lock)
			{
				// Empties only the talk-group map; logged-in radios are left untouched.
				_groupNodeList.Clear();
			}
		}

		public void ClearMasterLoginRadio()
		{
			lock (_lock)
			{
				_radioNodeList.Clear();
			}
		}

		#endregion
	}
}
