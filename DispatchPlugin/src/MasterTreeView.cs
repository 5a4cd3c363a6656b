using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;

namespace DispatchPlugin
{
    /// <summary>
    /// The dispatch-station tree: one row per master (and the "other" node for radios under no
    /// online master), and below an expanded master its talk groups, then the radios logged in on
    /// it. A left click on a master opens or closes it.
    /// </summary>
    public class MasterTreeView : EquipmentTreeView
    {
        private Dictionary<string, DrawMasterNode> _pDrawMasterNodeList = new Dictionary<string, DrawMasterNode>();

        private string className = "DispatchPlugin.MasterTreeView.";

        public Dictionary<string, DrawMasterNode> DrawMasterNodeList
        {
            get { return _pDrawMasterNodeList; }
            set
            {
                _pDrawMasterNodeList = value;
                InitTreeInfo();
            }
        }

        public void ClearMasterNodeList()
        {
            lock (_lock)
            {
                _pDrawMasterNodeList.Clear();
                InitTreeInfo();
            }
        }

        public void MasterTreeViewRefresh(bool IsMove)
        {
            TreeViewRefresh(IsMove);
        }

        public void EditMasterInfo()
        {
            InitTreeInfo();
            Invalidate();
        }

        /// <summary>
        /// Cuts the text of one master, talk group or radio again and refreshes a radio's icons,
        /// without laying the tree out again.
        /// </summary>
        public void UpdateMasterInfo(EquipmentType equipmentType, string findGuid)
        {
            try
            {
                lock (_lock)
                {
                    if (equipmentType == EquipmentType.Radio)
                    {
                        string masterGuid;
                        DrawRadioNode radioNode = FindRadioNode(findGuid, out masterGuid);
                        if (radioNode != null)
                        {
                            int searchY = 0;
                            LayoutRadioNode(radioNode, radioNode.DrawWidth, radioNode.LocationY, ref searchY);
                        }
                        return;
                    }
                    foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
                    {
                        if (node.Key == findGuid)
                        {
                            LayoutMasterNode(node.Value, node.Value.DrawWidth, node.Value.LocationY);
                        }
                        Dictionary<string, DrawMasterGroupNode> groups = node.Value.GetMasterGroupNodeList();
                        if (groups.ContainsKey(findGuid))
                        {
                            groups[findGuid].UpdateGroupName();
                            LayoutGroupNode(groups[findGuid], groups[findGuid].DrawWidth, groups[findGuid].LocationY);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// A radio's state changed: flag 1 removes it from the tree (it no longer fits the
        /// filter); otherwise it is put under masterGuid when that master is in the tree and
        /// online, or under the "other" node.
        /// </summary>
        public void RadioStatusRefresh(string masterGuid, string radioGuid, int flag)
        {
            try
            {
                lock (_lock)
                {
                    DrawRadioNode radioNode = null;
                    foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
                    {
                        if (node.Value.IsExistRadio(radioGuid))
                        {
                            radioNode = node.Value.GetRadioNodeList()[radioGuid];
                            node.Value.RemoveRadioNode(radioGuid);
                        }
                    }
                    if (flag != 1)
                    {
                        if (radioNode == null)
                        {
                            radioNode = new DrawRadioNode(radioGuid);
                        }
                        IDMRMaster master = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid);
                        string parentGuid = GlobalDispatch.GetInstance.OtherRadioGuid;
                        if (masterGuid != null && _pDrawMasterNodeList.ContainsKey(masterGuid) && master != null && master.GetStatus("Online") == 1)
                        {
                            parentGuid = masterGuid;
                        }
                        if (_pDrawMasterNodeList.ContainsKey(parentGuid))
                        {
                            _pDrawMasterNodeList[parentGuid].AppendMasterLoginRadio(radioGuid, radioNode);
                        }
                    }
                }
                InitTreeInfo();
                Invalidate();
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RadioStatusRefresh", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// The radio's node and, in masterGuid, the master it is listed under; null when absent.
        /// </summary>
        public DrawRadioNode GetMasterTreeRadioNode(string radioGuid, out string masterGuid)
        {
            lock (_lock)
            {
                return FindRadioNode(radioGuid, out masterGuid);
            }
        }

        private DrawRadioNode FindRadioNode(string radioGuid, out string masterGuid)
        {
            masterGuid = string.Empty;
            foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
            {
                if (node.Value.IsExistRadio(radioGuid))
                {
                    masterGuid = node.Key;
                    return node.Value.GetRadioNodeList()[radioGuid];
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the master, talk group or radio with this GUID as selected and searched, opens
        /// the master it is under, and scrolls it into view.
        /// </summary>
        public void SearchInitMasterInfo(string equipmentGuid)
        {
            try
            {
                lock (_lock)
                {
                    foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
                    {
                        DrawMasterNode masterNode = node.Value;
                        masterNode.IsSelecedNode = masterNode.IsSearchNode = (node.Key == equipmentGuid);
                        foreach (KeyValuePair<string, DrawMasterGroupNode> group in masterNode.GetMasterGroupNodeList())
                        {
                            group.Value.IsSelecedNode = group.Value.IsSearchNode = (group.Key == equipmentGuid);
                            if (group.Value.IsSearchNode)
                            {
                                masterNode.IsExpand = true;
                            }
                        }
                        foreach (KeyValuePair<string, DrawRadioNode> radio in masterNode.GetRadioNodeList())
                        {
                            radio.Value.IsSelecedNode = radio.Value.IsSearchNode = (radio.Key == equipmentGuid);
                            if (radio.Value.IsSearchNode)
                            {
                                masterNode.IsExpand = true;
                            }
                        }
                    }
                }
                ScrollToSearchNode(InitTreeInfo());
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SearchInitMasterInfo", 0, er.Message + er.StackTrace);
            }
        }

        #region 布局、绘制、命中

        private void LayoutMasterNode(DrawMasterNode masterNode, int drawWidth, int height)
        {
            SizeF blankSize;
            masterNode.DrawWidth = drawWidth;
            masterNode.LocationY = height;
            masterNode.DrawEquipmentText = InterceptString(masterNode.MasterEquipmentName,
                string.Format(" ({0})", masterNode.RadioCount), _FontRegular, drawWidth - 42, out blankSize);
            masterNode.DrawStringSizeF = blankSize;
        }

        private void LayoutGroupNode(DrawMasterGroupNode groupNode, int drawWidth, int height)
        {
            SizeF blankSize;
            groupNode.DrawWidth = drawWidth;
            groupNode.LocationY = height;
            groupNode.DrawEquipmentText = InterceptString(groupNode.EquipmentName, "", _FontRegular, drawWidth - 84, out blankSize);
            groupNode.DrawStringSizeF = blankSize;
            groupNode.GetMuteGroupImage();
        }

        protected override int LayoutNodes(int drawWidth, ref int searchY)
        {
            int height = 0;
            foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
            {
                DrawMasterNode masterNode = node.Value;
                LayoutMasterNode(masterNode, drawWidth, height);
                if (masterNode.IsSearchNode && searchY == 0)
                {
                    searchY = masterNode.DrawBounds.Y;
                }
                height += 20;
                if (!masterNode.IsExpand)
                {
                    continue;
                }
                foreach (KeyValuePair<string, DrawMasterGroupNode> group in masterNode.GetMasterGroupNodeList())
                {
                    LayoutGroupNode(group.Value, drawWidth, height);
                    if (group.Value.IsSearchNode && searchY == 0)
                    {
                        searchY = group.Value.DrawBounds.Y;
                    }
                    height += 20;
                }
                foreach (KeyValuePair<string, DrawRadioNode> radio in masterNode.GetRadioNodeList())
                {
                    height = LayoutRadioNode(radio.Value, drawWidth, height, ref searchY);
                }
            }
            return height;
        }

        protected override void DrawNodes(Graphics g)
        {
            foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
            {
                DrawMasterNode masterNode = node.Value;
                if (IsRowVisible(masterNode.LocationY))
                {
                    DrawParentRow(g, masterNode.DrawBounds, masterNode.RectangleColor, masterNode.ShowImage,
                        masterNode.DrawImageLocation, masterNode.DrawEquipmentText, masterNode.DrawStringLocation);
                }
                if (!masterNode.IsExpand)
                {
                    continue;
                }
                foreach (KeyValuePair<string, DrawMasterGroupNode> group in masterNode.GetMasterGroupNodeList())
                {
                    DrawMasterGroupNode groupNode = group.Value;
                    if (IsRowVisible(groupNode.LocationY))
                    {
                        DrawParentRow(g, groupNode.DrawBounds, groupNode.RectangleColor, groupNode.ShowImage,
                            groupNode.DrawImageLocation, groupNode.DrawEquipmentText, groupNode.DrawStringLocation);
                        DrawIcon(g, groupNode.MuteImage, groupNode.DrawMuteImage);
                    }
                }
                foreach (KeyValuePair<string, DrawRadioNode> radio in masterNode.GetRadioNodeList())
                {
                    DrawRadioRow(g, radio.Value);
                }
            }
        }

        protected override string HitNodes(Point p, MouseStatus mouseStatus, MouseButtons button, ref Rectangle hitRect)
        {
            string hitGuid = string.Empty;
            foreach (KeyValuePair<string, DrawMasterNode> node in _pDrawMasterNodeList)
            {
                DrawMasterNode masterNode = node.Value;
                // Rows under a closed master keep old positions, so they are only cleared.
                bool isChildShown = masterNode.IsExpand;
                if (HitParentNode(masterNode.DrawBounds, p, mouseStatus, node.Key, string.Empty, masterNode.EquipmentNodeType, ref hitGuid, ref hitRect))
                {
                    if (mouseStatus == MouseStatus.MouseUp && button == MouseButtons.Left)
                    {
                        masterNode.IsExpand = !masterNode.IsExpand;
                    }
                }
                SetNodeFlags(mouseStatus, masterNode.DrawBounds.Contains(p), value => masterNode.IsMouseMove = value, value => masterNode.IsSelecedNode = value);
                foreach (KeyValuePair<string, DrawMasterGroupNode> group in masterNode.GetMasterGroupNodeList())
                {
                    DrawMasterGroupNode groupNode = group.Value;
                    bool isHit = isChildShown && HitParentNode(groupNode.DrawBounds, p, mouseStatus, group.Key, node.Key, groupNode.EquipmentNodeType, ref hitGuid, ref hitRect);
                    SetNodeFlags(mouseStatus, isHit, value => groupNode.IsMouseMove = value, value => groupNode.IsSelecedNode = value);
                }
                foreach (KeyValuePair<string, DrawRadioNode> radio in masterNode.GetRadioNodeList())
                {
                    if (!isChildShown)
                    {
                        radio.Value.IsMouseMove = radio.Value.IsSelecedNode = false;
                    }
                    else if (HitRadioNode(radio.Value, node.Key, p, mouseStatus, button))
                    {
                        hitGuid = radio.Key;
                        hitRect = radio.Value.DrawBounds;
                    }
                }
            }
            return hitGuid;
        }

        #endregion
    }
}
