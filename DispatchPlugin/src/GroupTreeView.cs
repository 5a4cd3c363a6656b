using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;

namespace DispatchPlugin
{
    /// <summary>
    /// The talk-group tree: one row per talk group (all-call excluded) and, below an expanded
    /// group, the radios of that group. A left click on a group opens or closes it.
    /// </summary>
    public class GroupTreeView : EquipmentTreeView
    {
        /// <summary>
        /// Keyed by talk-group GUID. Group rows are laid out in this dictionary's enumeration
        /// order.
        /// </summary>
        private Dictionary<string, DrawTalkGroupNode> _pDrawGroupNodeList = new Dictionary<string, DrawTalkGroupNode>();

        /// <summary>
        /// Prefix for log entries, e.g. "DispatchPlugin.GroupTreeView.UpdateMasterInfo".
        /// </summary>
        private string className = "DispatchPlugin.GroupTreeView.";

        public Dictionary<string, DrawTalkGroupNode> DrawGroupNodeList
        {
            get { return _pDrawGroupNodeList; }
            set
            {
                _pDrawGroupNodeList = value;
                InitTreeInfo();
            }
        }

        public void ClearGroupNodeList()
        {
            lock (_lock)
            {
                _pDrawGroupNodeList.Clear();
                InitTreeInfo();
            }
        }

        public void GroupTreeViewRefresh(bool IsMove)
        {
            TreeViewRefresh(IsMove);
        }

        public void EditGroupInfo()
        {
            InitTreeInfo();
            Invalidate();
        }

        /// <summary>
        /// Cuts the text of one talk group or radio again and refreshes a radio's icons, without
        /// laying the tree out again.
        /// </summary>
        public void UpdateMasterInfo(EquipmentType equipmentType, string findGuid)
        {
            try
            {
                lock (_lock)
                {
                    if (equipmentType == EquipmentType.Radio)
                    {
                        string groupGuid;
                        DrawRadioNode radioNode = FindRadioNode(findGuid, out groupGuid);
                        if (radioNode != null)
                        {
                            // The search position this yields is discarded, so this re-layout
                            // never scrolls.
                            int searchY = 0;
                            // Passing the node's own width and Y keeps it in place. Only its text
                            // and icons change.
                            LayoutRadioNode(radioNode, radioNode.DrawWidth, radioNode.LocationY, ref searchY);
                        }
                    }
                    else if (_pDrawGroupNodeList.ContainsKey(findGuid))
                    {
                        DrawTalkGroupNode groupNode = _pDrawGroupNodeList[findGuid];
                        // Stored width and Y are reused, so rows below do not move.
                        LayoutGroupNode(groupNode, groupNode.DrawWidth, groupNode.LocationY);
                    }
                }
            }
            catch (Exception er)
            {
                // Exceptions are logged and swallowed, leaving the tree as it was.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// A radio's state changed: flag 1 removes it (it no longer fits the filter), flag 2 puts
        /// it under its talk group; any other value only lays out and repaints again.
        /// </summary>
        public void RadioStatusRefresh(string radioGuid, int flag)
        {
            try
            {
                lock (_lock)
                {
                    if (flag == 1)
                    {
                        // Every group is asked, so the radio leaves whichever group it was listed
                        // under.
                        foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
                        {
                            node.Value.RemoveRadioNode(radioGuid);
                        }
                    }
                    else if (flag == 2)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                        // A radio whose talk group is not in the tree is not added.
                        if (radio != null && _pDrawGroupNodeList.ContainsKey(radio.GetTalkGroupGUID()))
                        {
                            _pDrawGroupNodeList[radio.GetTalkGroupGUID()].AppendMasterLoginRadio(radioGuid, new DrawRadioNode(radioGuid));
                        }
                    }
                }
                // Layout and repaint run for every flag value, after the lock is released.
                InitTreeInfo();
                Invalidate();
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RadioStatusRefresh", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// The radio's node and, in groupGuid, the talk group it is listed under; null when
        /// absent.
        /// </summary>
        public DrawRadioNode GetGroupTreeRadioNode(string radioGuid, out string groupGuid)
        {
            lock (_lock)
            {
                return FindRadioNode(radioGuid, out groupGuid);
            }
        }

        private DrawRadioNode FindRadioNode(string radioGuid, out string groupGuid)
        {
            // Stays empty when no group lists the radio.
            groupGuid = string.Empty;
            foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
            {
                // The first group that lists the radio wins.
                if (node.Value.IsExistRadio(radioGuid))
                {
                    groupGuid = node.Key;
                    return node.Value.GetRadioNodeList()[radioGuid];
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the talk group or radio with this GUID as selected and searched, opens the group
        /// it is in, and scrolls it into view.
        /// </summary>
        public void SearchInitGroupInfo(string equipmentGuid)
        {
            try
            {
                lock (_lock)
                {
                    foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
                    {
                        DrawTalkGroupNode groupNode = node.Value;
                        // Both flags end up true only on the matching group. All others are
                        // cleared, so earlier search marks disappear.
                        groupNode.IsSelecedNode = groupNode.IsSearchNode = (node.Key == equipmentGuid);
                        foreach (KeyValuePair<string, DrawRadioNode> radio in groupNode.GetRadioNodeList())
                        {
                            radio.Value.IsSelecedNode = radio.Value.IsSearchNode = (radio.Key == equipmentGuid);
                            if (radio.Value.IsSearchNode)
                            {
                                // Opens the found radio's group. Other groups keep their open or
                                // closed state.
                                groupNode.IsExpand = true;
                            }
                        }
                    }
                }
                // Layout runs after the marks are set, and its result is handed to
                // ScrollToSearchNode.
                ScrollToSearchNode(InitTreeInfo());
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SearchInitGroupInfo", 0, er.Message + er.StackTrace);
            }
        }

        #region 布局、绘制、命中

        private void LayoutGroupNode(DrawTalkGroupNode groupNode, int drawWidth, int height)
        {
            SizeF blankSize;
            groupNode.DrawWidth = drawWidth;
            groupNode.LocationY = height;
            // The name plus a count suffix such as " (12)" is cut to fit drawWidth minus 84 px.
            // For example, width 300 leaves 216 px.
            groupNode.DrawEquipmentText = InterceptString(groupNode.EquipmentName,
                string.Format(" ({0})", groupNode.RadioCount), _FontRegular, drawWidth - 84, out blankSize);
            groupNode.DrawStringSizeF = blankSize;
            groupNode.GetMuteGroupImage();
        }

        protected override int LayoutNodes(int drawWidth, ref int searchY)
        {
            int height = 0;
            foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
            {
                DrawTalkGroupNode groupNode = node.Value;
                LayoutGroupNode(groupNode, drawWidth, height);
                // Only the first search mark found sets searchY. A hit on the top row yields 0,
                // the same as no hit.
                if (groupNode.IsSearchNode && searchY == 0)
                {
                    searchY = groupNode.DrawBounds.Y;
                }
                // Group rows are 20 px tall. Radio rows advance height through LayoutRadioNode.
                height += 20;
                // Radios of a closed group are not laid out and keep their last positions.
                if (groupNode.IsExpand)
                {
                    foreach (KeyValuePair<string, DrawRadioNode> radio in groupNode.GetRadioNodeList())
                    {
                        height = LayoutRadioNode(radio.Value, drawWidth, height, ref searchY);
                    }
                }
            }
            // Total height of all laid-out rows.
            return height;
        }

        protected override void DrawNodes(Graphics g)
        {
            foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
            {
                DrawTalkGroupNode groupNode = node.Value;
                // Group rows outside the view are skipped.
                if (IsRowVisible(groupNode.LocationY))
                {
                    DrawParentRow(g, groupNode.DrawBounds, groupNode.RectangleColor, groupNode.ShowImage,
                        groupNode.DrawImageLocation, groupNode.DrawEquipmentText, groupNode.DrawStringLocation);
                    DrawIcon(g, groupNode.MuteImage, groupNode.DrawMuteImage);
                    if (groupNode.IsGroupOnMapImage)
                    {
                        DrawIcon(g, groupNode.GroupOnMapImage, groupNode.DrawImageOnMap);
                    }
                }
                if (groupNode.IsExpand)
                {
                    foreach (KeyValuePair<string, DrawRadioNode> radio in groupNode.GetRadioNodeList())
                    {
                        DrawRadioRow(g, radio.Value);
                    }
                }
            }
        }

        protected override string HitNodes(Point p, MouseStatus mouseStatus, MouseButtons button, ref Rectangle hitRect)
        {
            string hitGuid = string.Empty;
            foreach (KeyValuePair<string, DrawTalkGroupNode> node in _pDrawGroupNodeList)
            {
                DrawTalkGroupNode groupNode = node.Value;
                // Rows under a closed group keep old positions, so they are only cleared.
                bool isChildShown = groupNode.IsExpand;
                // isChildShown is read before the toggle below. Because of that, a click that
                // opens a group does not hit its radios at the positions they had while closed.
                if (HitParentNode(groupNode.DrawBounds, p, mouseStatus, node.Key, string.Empty, EquipmentType.DIGITALTALKGROUP, ref hitGuid, ref hitRect)
                    && mouseStatus == MouseStatus.MouseUp && button == MouseButtons.Left)
                {
                    // Only a left-button release on the group row opens or closes it.
                    groupNode.IsExpand = !groupNode.IsExpand;
                }
                SetNodeFlags(mouseStatus, groupNode.DrawBounds.Contains(p), value => groupNode.IsMouseMove = value, value => groupNode.IsSelecedNode = value);
                foreach (KeyValuePair<string, DrawRadioNode> radio in groupNode.GetRadioNodeList())
                {
                    if (!isChildShown)
                    {
                        radio.Value.IsMouseMove = radio.Value.IsSelecedNode = false;
                    }
                    else if (HitRadioNode(radio.Value, node.Key, p, mouseStatus, button))
                    {
                        // A radio hit overrides a group hit. If several rows are hit, the last one
                        // wins.
                        hitGuid = radio.Key;
                        hitRect = radio.Value.DrawBounds;
                    }
                }
            }
            // Empty when nothing was hit.
            return hitGuid;
        }

        #endregion
    }
}
