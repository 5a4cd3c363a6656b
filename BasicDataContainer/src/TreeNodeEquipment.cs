/*
 * Extends a WinForms TreeNode with equipment data: the IEquipment object, its own GUID and its
 * parent's GUID, a type, a status, a display string and a mouse flag. TreeNodeClone builds a copy
 * of a whole node subtree by copying these fields into new nodes and recursing into the children;
 * it reads only its argument, not this.
 */
using System.Windows.Forms;

namespace BasicDataContainer
{
    public class TreeNodeEquipment : TreeNode
    {
        private bool _isMouseMove = false;
        private IEquipment _pEquipment;
        private string _parentGUID = string.Empty;
        private string _oneselfGUID = string.Empty;
        /// <summary>
        /// Until a constructor or setter changes them, a node is Device and Offline with empty
        /// GUIDs and ShowText.
        /// </summary>
        private EquipmentType _equipmentType =EquipmentType.Device;
        private EquipmentStatus _equipmentStatus = EquipmentStatus.Offline;
        private string _showText = string.Empty;

        public TreeNodeEquipment()
        {

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_type">设备类型</param>
        public TreeNodeEquipment(EquipmentType _type)
        {
            // Only the type is set here; the status stays Offline.
            _equipmentType= _type;
        }
        /// <summary>
        /// 节点设备类型
        /// </summary>
        public EquipmentType EquipmentNodeType
        {
            get
            {
                return _equipmentType;
            }
            set
            {
                _equipmentType = value;
            }
        }
        /// <summary>
        /// 设备节点状态
        /// </summary>
        public EquipmentStatus EuqipmentNodeStatus
        {
            get
            {
                return _equipmentStatus;
            }
            set
            {
                _equipmentStatus = value;
            }
        }
        /// <summary>
        /// 设备父节点
        /// </summary>
        public string ParentGUID
        {
            get
            {
                return _parentGUID;
            }
            set
            {
                _parentGUID = value;
            }
        }
        /// <summary>
        /// 设备自己的唯一标识
        /// </summary>
        public string OneselfGUID
        {
            get
            {
                return _oneselfGUID;
            }
            set
            {
                _oneselfGUID = value;
            }
        }
        /// <summary>
        /// 设备对象
        /// </summary>
        public IEquipment EquipmentObject
        {
            get 
            {
                return _pEquipment;
            }
            set
            {
                _pEquipment = value;
            }
        }
        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        public bool IsMouseMove
        {
            get { return _isMouseMove; }
            set { _isMouseMove = value; }
        }
        /// <summary>
        /// 要显示的文本
        /// </summary>
        public string ShowText
        {
            get { return _showText; }
            set { _showText = value; }
        }
        /// <summary>
        /// 克隆树节点
        /// </summary>
        /// <param name="treeNode">传入的树节点</param>
        /// <returns>复制好的树节点</returns>
        public TreeNodeEquipment TreeNodeClone(TreeNodeEquipment treeNode)
        {
            // Copies the type, object, both GUIDs, ShowText and status; IsMouseMove and base
            // TreeNode properties such as Text stay at their defaults in the copy.
            TreeNodeEquipment parentNode= new TreeNodeEquipment();
            parentNode.EquipmentNodeType = treeNode.EquipmentNodeType;
            // The reference is copied, so the original and the copy point at one equipment object.
            parentNode.EquipmentObject = treeNode.EquipmentObject;
            parentNode.OneselfGUID = treeNode.OneselfGUID;
            parentNode.ParentGUID = treeNode.ParentGUID;
            parentNode.ShowText = treeNode.ShowText;
            parentNode.EuqipmentNodeStatus = treeNode.EuqipmentNodeStatus;
            // The foreach casts each child to TreeNodeEquipment and throws InvalidCastException if
            // a child is a plain TreeNode.
            foreach (TreeNodeEquipment tn in treeNode.Nodes)
            {
                // For a node with two children that each have one grandchild, this recursion makes
                // five new nodes in the same shape.
                TreeNodeEquipment equipmentNode = TreeNodeClone(tn);
                parentNode.Nodes.Add(equipmentNode);
            }
            return parentNode;
        }
    }
}
