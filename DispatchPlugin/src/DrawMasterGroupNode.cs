/*
 * Models a group row in the same drawn tree. Its display name and radio ID come from the DMR group
 * found by its GUID, and it lays out a 20 px row at LocationY with fixed, unindented icon and text
 * positions. A painter sets LocationY, DrawWidth and DrawStringSizeF and reads the rectangles and
 * colors. MuteImage changes only when GetMuteGroupImage is called, which rescans the current mute
 * group settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BasicDataContainer;

namespace DispatchPlugin
{
    public class DrawMasterGroupNode
    {
        string _groupGuid = string.Empty;
        string _parentGuid = string.Empty;
        string _showText = string.Empty;
        ImageName _showImage = ImageName.Group;
        int _groupID = 0;
        bool _isSelecedNode = false;
        bool _isSearchNode = false;
        bool _isMouseMove = false;
        ImageName _muteImage;
        EquipmentStatus _equipNodeStatus = EquipmentStatus.OFFLINE;
        public DrawMasterGroupNode(string groupGuid)
        {
            // If no DMR group matches the GUID, the name stays empty and GroupID stays 0.
            _groupGuid = groupGuid;
            IDMRGroup mrEquipment = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(_groupGuid);
            if (mrEquipment != null)
            {
                _showText = mrEquipment.GetEquipmentName();
                _groupID = mrEquipment.GetRadioID();
            }
        }
        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        /// <summary>
        /// Refreshes only the name; GroupID keeps the value from construction or its setter, and an
        /// unknown GUID leaves the old name in place.
        /// </summary>
        public void UpdateGroupName()
        {
            IDMRGroup mrEquipment = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(_groupGuid);
            if (mrEquipment != null)
            {
                _showText = mrEquipment.GetEquipmentName();
            }
        }
        public string DrawEquipmentText
        {
            get;
            set;
        }
        public EquipmentType EquipmentNodeType
        {
            // Fixed to GROUP_LIST for every instance, unlike the logic group node, which keeps its
            // type in a field.
            get { return EquipmentType.GROUP_LIST; }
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
        public string EquipmentName
        {
            get { return _showText; }
        }
        public ImageName ShowImage
        {
            get { return _showImage; }
            set { _showImage = value; }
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
        public SizeF DrawStringSizeF
        {
            get;
            set;
        }
        public PointF DrawStringLocation
        {
            get
            {
                // Same vertical centering as the logic group row, but the text always starts at x
                // 48 because these rows have no indent level.
                float textTop = (20 - DrawStringSizeF.Height) / 2;
                return new PointF(48, LocationY + textTop);
            }
        }
        public Rectangle DrawImageLocation
        {
            get { return new System.Drawing.Rectangle(26, (LocationY + 2), 16, 16); }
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
                return new System.Drawing.Rectangle(new Point(5, LocationY), new Size(DrawWidth - 10, 20));
            }
        }
        public Rectangle DrawMuteImage
        {
            // Mute icon pinned to the right end of the row; with DrawWidth 300 it covers x 270 to
            // 286, inside row bounds that end at 295.
            get { return new System.Drawing.Rectangle(DrawWidth - 30, (LocationY + 2), 16, 16); }
        }
        public ImageName MuteImage
        {
            // Holds the enum's default value until GetMuteGroupImage runs for a GUID that exists.
            get { return _muteImage; }
        }

        public void GetMuteGroupImage()
        {
            // When the GUID has no DMR group, MuteImage is left unchanged.
            IDMRGroup mrEquipment = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(_groupGuid);
            if (mrEquipment != null)
            {
                bool isMute = false;
                bool isListed = false;
                string[] groups = new string[] { "" };
                Dictionary<string, MuteGroupBusinessData> muteGroupList = EquipmentList.GetIntance.GetMuteGroupList();
                // Every enabled entry is checked; the group is muted if any of them lists it. With
                // no enabled entry, isMute stays false.
                foreach (var mute in muteGroupList)
                {
                    if (!mute.Value.GetEnableFlag())
                    {
                        continue;
                    }
                    isMute = true;
                    // The group list text has trailing commas trimmed and is split into tokens,
                    // and the radio ID is matched only as a whole token. For example, "12,34,"
                    // gives 12 and 34, so ID 34 is listed and ID 3 is not.
                    string str = mute.Value.GetGroups().ToString().TrimEnd(',');
                    groups = str.Split(',');
                    if (groups.Contains(mrEquipment.GetRadioID().ToString()))
                    {
                        isListed = true;
                    }
                }
                if (!isMute)
                {
                    _muteImage = ImageName.Null;
                    return;
                }
                // An enabled entry that lists the group gives mutegroup; if every enabled entry
                // omits it, the result is mutegroup_no.
                _muteImage = isListed ? ImageName.mutegroup : ImageName.mutegroup_no;
            }
        }
    }
}
