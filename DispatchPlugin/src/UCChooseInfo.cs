using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// The drop-down list a call panel opens under its channel or target box: the channels of a
    /// master's zone (type 0), the targets a master can call (type 1: its talk groups and the
    /// radios logged in on it), or the dispatchers an intercom can call (broadcast first). A pick
    /// raises OnChooseGroup with the type, the channel ID, group or radio ID or dispatcher name,
    /// and the call type; leaving the list raises OnCloseForm.
    /// </summary>
    public class UCChooseInfo : Form
    {
        private class ChooseItem
        {
            public string Text;
            public string Value;
            public CallType CallType;

            public override string ToString()
            {
                return Text;
            }
        }

        private ListBox _listBox = new ListBox();
        private int _chooseType = 1;

        public event Action<int, string, CallType> OnChooseGroup;

        public event Action OnCloseForm;

        public UCChooseInfo()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(138, 120);
            _listBox.Dock = DockStyle.Fill;
            _listBox.BorderStyle = BorderStyle.FixedSingle;
            _listBox.BackColor = Color.FromArgb(47, 50, 76);
            _listBox.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _listBox.Font = AppConfig.GetInstance.LittleFontRegular;
            _listBox.Click += new EventHandler(_listBox_Click);
            Controls.Add(_listBox);
        }

        /// <summary>
        /// The dispatchers an intercom panel can call: broadcast, then every other online
        /// dispatcher.
        /// </summary>
        public void SetChooseEquipment(string dispatcherName)
        {
            _chooseType = 1;
            AddItem(GlobalDispatch.GetInstance.BroadcastName, GlobalDispatch.GetInstance.BroadCase, CallType.AllCall, dispatcherName == GlobalDispatch.GetInstance.BroadCase);
            foreach (IOnlineDispatcher dispatcher in OnlineDispatcherList.GetIntance.GetOnlineDispatchers().Values)
            {
                if (dispatcher.UserName != AppConfig.GetInstance.UserName)
                {
                    string text = string.IsNullOrEmpty(dispatcher.DisplayName) ? dispatcher.UserName : dispatcher.DisplayName;
                    AddItem(text, dispatcher.UserName, CallType.PrivateCall, dispatcher.UserName == dispatcherName);
                }
            }
        }

        /// <summary>
        /// The targets of a master: its talk groups (all groups when it lists none; the all-call
        /// group as an all call), then the radios logged in on it.
        /// </summary>
        public void SetChooseEquipment(int callID, string masterGuid, CallType callType)
        {
            _chooseType = 1;
            IDMRDigitMaster master = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRDigitMaster;
            List<int> groupIDs = master == null ? new List<int>() : master.GetGroupIDs();
            foreach (IDMRGroup group in EquipmentList.GetIntance.GetDMRGroup().Values)
            {
                int groupID = group.GetRadioID();
                if (groupIDs.Count == 0 || groupIDs.Contains(groupID))
                {
                    CallType groupCallType = groupID == GlobalDispatch.GetInstance.AllCallNumber ? CallType.AllCall : CallType.GroupCall;
                    AddItem(group.GetEquipmentName(), groupID.ToString(), groupCallType, groupID == callID && callType != CallType.PrivateCall);
                }
            }
            foreach (IDMRRadio radio in EquipmentList.GetIntance.GetRadioList().Values)
            {
                if (radio.GetLoginMasterGUID() == masterGuid)
                {
                    AddItem(radio.GetEquipmentName(), radio.GetRadioID().ToString(), CallType.PrivateCall, radio.GetRadioID() == callID && callType == CallType.PrivateCall);
                }
            }
        }

        /// <summary>
        /// The channels of a master's zone.
        /// </summary>
        public void SetChooseEquipment(int zoneID, int channelID, string masterGuid)
        {
            _chooseType = 0;
            IDMRDigitMaster master = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRDigitMaster;
            if (master == null || master.GetChannelList(zoneID) == null)
            {
                return;
            }
            foreach (IChannel channel in master.GetChannelList(zoneID))
            {
                AddItem(channel.GetChannelName(), channel.GetChannelID().ToString(), CallType.None, channel.GetChannelID() == channelID);
            }
        }

        private void AddItem(string text, string value, CallType callType, bool isSelected)
        {
            int index = _listBox.Items.Add(new ChooseItem { Text = text, Value = value, CallType = callType });
            if (isSelected)
            {
                _listBox.SelectedIndex = index;
            }
        }

        private void _listBox_Click(object sender, EventArgs e)
        {
            ChooseItem item = _listBox.SelectedItem as ChooseItem;
            if (item != null && OnChooseGroup != null)
            {
                OnChooseGroup(_chooseType, item.Value, item.CallType);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (OnCloseForm != null)
            {
                OnCloseForm();
            }
        }
    }
}
