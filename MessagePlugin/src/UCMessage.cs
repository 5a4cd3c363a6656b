using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;

namespace MessagePlugin
{
    /// <summary>
    /// The message view ("Message"): the messages sent and received as bubbles, newest last; the
    /// saved phrases (UCModel); the text and its target, a radio or talk group chosen from the
    /// dispatch tree's menu. It is the business's sink: each call comes on a worker thread and is
    /// done on the view's own.
    /// </summary>
    public class UCMessage : UserControl, IMessagePluginBusinessSink
    {
        private IMessagePluginBusiness _business;
        private Label lblTarget = new Label();
        private FlowLayoutPanel pnlMessages = new FlowLayoutPanel();
        private Panel pnlSend = new Panel();
        private UCModel ucModel = new UCModel();
        private TextBox txtContent = new TextBox();
        private MyButton btnSend = new MyButton();
        private TipsNormalForm _tipsFrm;
        private bool _isOpen;

        // the target: message type 0 a radio, 1 a talk group
        private uint _msgType;
        private uint _targetID;
        private string _masterGUID = string.Empty;
        private string _targetName = string.Empty;

        // what was sent and not answered yet, by command GUID: target ID, type and name, and text
        private Dictionary<string, string[]> _sending = new Dictionary<string, string[]>();

        public UCMessage(IMessagePluginBusiness business)
        {
            _business = business;
            Name = "Message";
            BackColor = Color.FromArgb(47, 50, 76);

            lblTarget.Name = "lblTarget";
            lblTarget.Dock = DockStyle.Top;
            lblTarget.Height = 30;
            lblTarget.ForeColor = Color.White;
            lblTarget.TextAlign = ContentAlignment.MiddleLeft;

            pnlMessages.Name = "pnlMessages";
            pnlMessages.Dock = DockStyle.Fill;
            pnlMessages.FlowDirection = FlowDirection.TopDown;
            pnlMessages.WrapContents = false;
            pnlMessages.AutoScroll = true;

            ucModel.Name = "ucModel";
            ucModel.Dock = DockStyle.Top;
            txtContent.Name = "txtContent";
            txtContent.Multiline = true;
            txtContent.Dock = DockStyle.Fill;
            txtContent.TextChanged += delegate { ucModel.SendTMModelSaveText(txtContent.Text); };
            btnSend.Name = "btnSend";
            btnSend.Dock = DockStyle.Right;
            btnSend.Width = 86;
            btnSend.ForeColor = Color.White;
            btnSend.Enabled = false;
            btnSend.Click += new EventHandler(btnSend_Click);
            pnlSend.Dock = DockStyle.Bottom;
            pnlSend.Height = 200;
            pnlSend.Controls.AddRange(new Control[] { txtContent, btnSend, ucModel });

            Controls.AddRange(new Control[] { pnlMessages, pnlSend, lblTarget });
            InitLanguageText();
        }

        private void InitLanguageText()
        {
            btnSend.Text = GetLanguage("btnSend");
            lblTarget.Text = _targetName.Length == 0 ? GetLanguage("lblNoTarget") : string.Format(GetLanguage("lblTarget"), _targetName, _targetID);
        }

        private static string GetLanguage(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", key);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string guid = GlobalCommandName.GUID;
            _sending[guid] = new string[] { _targetID.ToString(), _msgType.ToString(), _targetName, txtContent.Text };
            _business.CTMSendMessage(guid, _masterGUID, _msgType, _targetID, txtContent.Text);
        }

        private void AddBubble(string targetID, string content, string msgType, string fromName)
        {
            UCSendFrom bubble = new UCSendFrom(targetID, content, DateTime.Now.ToString(AppConfig.GetInstance.TimeFormat), msgType, fromName);
            bubble.Width = pnlMessages.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            pnlMessages.Controls.Add(bubble);
            pnlMessages.ScrollControlIntoView(bubble);
        }

        private void ShowTips(int type, string text)
        {
            if (_tipsFrm != null)
            {
                _tipsFrm.Close();
                _tipsFrm.Dispose();
            }
            _tipsFrm = new TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
            _tipsFrm.Name = "TIPS";
            _tipsFrm.StartPosition = FormStartPosition.Manual;
            Rectangle screen = Screen.FromControl(this).Bounds;
            _tipsFrm.Location = new Point(screen.Left + (screen.Width + 282 - _tipsFrm.Width) / 2, 102);
            _tipsFrm.Show(FindForm());
        }

        /// <summary>
        /// Runs the action on the view's thread: through its form until the view, first shown
        /// later, has a handle of its own.
        /// </summary>
        private void OnUiThread(MethodInvoker action)
        {
            Control control = IsHandleCreated ? this : TopLevelControl;
            if (control != null && control.IsHandleCreated)
            {
                control.BeginInvoke(action);
            }
        }

        #region IMessagePluginBusinessSink 成员

        /// <summary>
        /// Result 0 shows the sent text as a bubble and empties the text box; any other result
        /// shows the failure with its code, and the text stays.
        /// </summary>
        public void SendMessageResponse(string guid, string result)
        {
            OnUiThread(delegate
            {
                string[] sent;
                if (!_sending.TryGetValue(guid, out sent))
                {
                    return;
                }
                _sending.Remove(guid);
                int code;
                if (int.TryParse(result, out code) && code == 0)
                {
                    AddBubble(sent[0], sent[3], sent[1], string.Format(GetLanguage("msgSendTo"), sent[2]));
                    txtContent.Clear();
                }
                else
                {
                    ShowTips(2, string.Format(GetLanguage("msgSendFailed"), sent[2], result));
                }
            });
        }

        /// <summary>
        /// A message from a radio: a bubble with the radio's name, and a tip while another
        /// plug-in's view is shown.
        /// </summary>
        public void OnCTMMessageReport(string text, uint senderID, uint msgType)
        {
            OnUiThread(delegate
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID((int)senderID);
                string name = radio == null ? senderID.ToString() : radio.GetEquipmentName();
                AddBubble(senderID.ToString(), text, msgType.ToString(), name);
                if (!_isOpen)
                {
                    ShowTips(0, string.Format(GetLanguage("msgReceived"), name, text));
                }
            });
        }

        /// <summary>
        /// The tree's radio (type 0) or talk-group (type 1) menu: it becomes the target and the
        /// message view is shown.
        /// </summary>
        public void TextMessage(int equipmentType, string equipmentGUID)
        {
            OnUiThread(delegate
            {
                IDMREquipment equipment = EquipmentList.GetIntance.GetEquipment(equipmentGUID) as IDMREquipment;
                if (equipment == null)
                {
                    return;
                }
                IDMRRadio radio = equipment as IDMRRadio;
                _msgType = (uint)equipmentType;
                _targetID = (uint)equipment.GetRadioID();
                _masterGUID = radio == null ? string.Empty : radio.GetLoginMasterGUID();
                _targetName = equipment.GetEquipmentName();
                InitLanguageText();
                btnSend.Enabled = true;

                SwitchPluginBusinessData switchPlugin = new SwitchPluginBusinessData();
                switchPlugin.SetCommandGUID(GlobalCommandName.GUID);
                switchPlugin.SetCommandName("SwitchPlugin");
                switchPlugin.pluginSortNum = MessagePlugin.PluginSortNum;
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(switchPlugin);
                txtContent.Focus();
            });
        }

        public void SendTMModelSaveSatusEvent(string content)
        {
            OnUiThread(delegate { ShowTips(0, content); });
        }

        public void SetTxtContent(string content)
        {
            OnUiThread(delegate { txtContent.Text = content; });
        }

        /// <summary>
        /// A bubble's close button. One list holds every bubble, so its name alone finds it.
        /// </summary>
        public void CloseTMSendControlEvents(string controlName, string targetName)
        {
            OnUiThread(delegate
            {
                foreach (Control bubble in pnlMessages.Controls.Find(controlName, false))
                {
                    pnlMessages.Controls.Remove(bubble);
                    bubble.Dispose();
                }
            });
        }

        /// <summary>
        /// The view has no detail page to show.
        /// </summary>
        public void BingDoubleClickMessage(bool isSending)
        {
        }

        public void NoiceMsgModelEnable(bool isEnable)
        {
            OnUiThread(delegate
            {
                ucModel.Enabled = isEnable;
                ucModel.SetBtnImg(isEnable);
            });
        }

        public void OnLanguageChange()
        {
            OnUiThread(delegate
            {
                InitLanguageText();
                ucModel.InitLanguageText();
            });
        }

        public void ShowTipsForm(string content)
        {
            OnUiThread(delegate { ShowTips(0, content); });
        }

        public bool IsOpen
        {
            set { _isOpen = value; }
        }

        #endregion
    }
}
