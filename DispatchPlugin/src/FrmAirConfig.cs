/*
 * Presents a borderless, owner-painted dialog through which a user sends configuration requests to
 * the radio passed to the constructor: radio ID, alias, color code, slot, transmit and receive
 * frequency, contacts and receive-list entries. The constructor loads localized captions and combo
 * items, then reads the radio's ID, name, GUIDs and its master's current channel; the Load handler
 * then aligns the input controls to the painted buttons and adds five check boxes for batch
 * sending. Buttons are only painted rectangles: mouse move and down swap their images, and mouse
 * up dispatches to a handler that validates input and calls SendAirConfig or SendAirConfigList.
 * Every outcome reaches the owner only through OnEventDialogResult: a warning, a sent command's
 * GUID or a close request.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ControlFactroy;
using ClientConfig;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DispatchPlugin
{
    public partial class FrmAirConfig : Form
    {
        #region **变量定义***

        /// <summary>
        /// Backing delegate for OnEventDialogResult. SetOnEvent invokes it with (close requested,
        /// second flag, text or command GUID, radio GUID).
        /// </summary>
        Action<bool, bool, string, string> cb = null;
        /// <summary>
        /// Subscribers receive every warning and every sent command, not just a final result. The
        /// third argument carries either a localized message or a command GUID, and the fourth is
        /// the radio GUID only when a command was sent.
        /// </summary>
        public event Action<bool, bool, string, string> OnEventDialogResult
        {
            // Handlers are combined on the private field, so they run in subscription order each
            // time SetOnEvent fires.
            add { cb += value; }
            remove { cb -= value; }
        }

        /// <summary>
        /// Channel data shown in the header. SetTargetRadio fills it from the master's current zone
        /// and channel and leaves it unchanged if no master is found.
        /// </summary>
        private string m_chanelName = string.Empty;
        private int m_chanelID;
        private int m_zoneID;

        /// <summary>
        /// Sent as RadioID in every request and drawn in the header beside the name.
        /// </summary>
        private int m_radioID;
        private string m_radioName = string.Empty;

        /// <summary>
        /// GUID of the master the radio is logged in to; copied into each request's MasterGUID.
        /// </summary>
        private string m_masterGuid = string.Empty;
        /// <summary>
        /// Key used to look the radio up again in EquipmentList on every send, so the busy check
        /// sees its current state; also exposed through GetRadioGuid.
        /// </summary>
        private string m_radioGuid = string.Empty;

        /// <summary>
        /// Prefix for log entries; each catch appends its method name, giving for example
        /// "DispatchPlugin.FrmAirConfig.SendAirConfig".
        /// </summary>
        private string className = "DispatchPlugin.FrmAirConfig.";

        /// <summary>
        /// Vertical offset in pixels of each batch check box below the top edge of its control.
        /// </summary>
        private int pad = 2;
        /// <summary>
        /// Added to a painted button's top to position its input control, and to a control's top to
        /// position its painted label.
        /// </summary>
        private int padLable = 3;
        /// <summary>
        /// Last cursor position seen by OnMouseMove. WndProc tests this value, not the message
        /// coordinates, to decide whether a left press starts a window drag.
        /// </summary>
        private Point _mouseMove = new Point();
        /// <summary>
        /// Title-bar strip; the same area that DrawWindowsTitleBackground fills.
        /// </summary>
        private Rectangle _titleRect = new Rectangle(2, 0, 655, 28);
        /// <summary>
        /// Each image and rectangle pair below is one painted button. The rectangle is both where
        /// the image is drawn and the hit area for the mouse handlers, and the image field is
        /// swapped among the normal, hover and pressed resources.
        /// </summary>
        private Image _imageClose = global::DispatchPlugin.Resource.Close;
        private Rectangle _rectClose = new Rectangle(636, 4, 18, 18);

        /// <summary>
        /// All "set"-style buttons share the 74 by 30 size held in _setSize, and the caption
        /// centering relies on that size.
        /// </summary>
        private Image _imageRadioID = global::DispatchPlugin.Resource.set;
        private Rectangle _rectRadioID = new Rectangle(238, 138, 74, 30);

        private Image _imageColorCode = global::DispatchPlugin.Resource.set;
        private Rectangle _rectColorCode = new Rectangle(238, 204, 74, 30);

        private Image _imageSlot = global::DispatchPlugin.Resource.set;
        private Rectangle _rectSlot = new Rectangle(238, 240, 74, 30);

        private Image _imageTxSet = global::DispatchPlugin.Resource.set;
        private Rectangle _rectTxSet = new Rectangle(238, 274, 74, 30);

        private Image _imageRxSet = global::DispatchPlugin.Resource.set;
        private Rectangle _rectRxSet = new Rectangle(238, 304, 74, 30);

        private Image _imageRadioName = global::DispatchPlugin.Resource.set;
        private Rectangle _rectRadioName = new Rectangle(555, 138, 74, 30);

        private Image _imageContactAdd = global::DispatchPlugin.Resource.set;
        private Rectangle _rectContactAdd = new Rectangle(555, 204, 74, 30);

        private Image _imageContactDelete = global::DispatchPlugin.Resource.set;
        private Rectangle _rectContactDelete = new Rectangle(555, 237, 74, 30);

        private Image _imageCallAdd = global::DispatchPlugin.Resource.set;
        private Rectangle _rectCallAdd = new Rectangle(555, 341, 74, 30);

        private Image _imageCallDelete = global::DispatchPlugin.Resource.set;
        private Rectangle _rectCallDelete = new Rectangle(555, 373, 74, 30);

        /// <summary>
        /// Both Cancel and the close box in the title bar end up in btnCancel_Click.
        /// </summary>
        private Image _imageCancel = global::DispatchPlugin.Resource.btn1;
        private Rectangle _rectCancel = new Rectangle(392, 451, 86, 40);

        /// <summary>
        /// Triggers btnMultiParameter_Click, which sends every checked left-column field in one
        /// request.
        /// </summary>
        private Image _imageMultiParameter = global::DispatchPlugin.Resource.btn1;
        private Rectangle _rectMultiParameter = new Rectangle(120, 345, 116, 40);

        /// <summary>
        /// These must equal the sizes of the matching rectangles, because
        /// DrawWindowsLableAndButtonText centers captions within these sizes and not within the
        /// rectangles themselves.
        /// </summary>
        private SizeF _setSize = new SizeF(74, 30);
        private SizeF _cancelSize = new SizeF(86, 40);
        private SizeF _multiParameterlSize = new SizeF(116, 40);

        /// <summary>
        /// Localized captions painted by the Draw methods. InitAirConfigLanguage fills them once,
        /// and any left unfilled because it threw stay empty.
        /// </summary>
        private string _lblTilte = string.Empty;
        private string _lblChannelID = string.Empty;
        private string _lblChannelName = string.Empty;

        private string _lblTitleRadioID = string.Empty;
        private string _lblTitleAlias = string.Empty;
        private string _lblNewAlias = string.Empty;

        private string _lblTitleContact = string.Empty;
        private string _lblName = string.Empty;
        private string _lblCallType = string.Empty;
        private string _lblCallID = string.Empty;

        private string _lblCurrentChannel = string.Empty;
        private string _lblTitleSlot = string.Empty;
        private string _lblRxTx = string.Empty;

        private string _lblTitleRxList = string.Empty;

        private string _lblRadioID = string.Empty;
        private string _lblTargetID = string.Empty;
        private string _lblTargetName = string.Empty;
        private string _lblColorCode = string.Empty;
        private string _lblNewSlot = string.Empty;
        private string _lblTx = string.Empty;
        private string _lblRx = string.Empty;
        private string _lblRxCallID = string.Empty;

        /// <summary>
        /// Button captions. The set caption is reused on six buttons.
        /// </summary>
        private string _strSetText = string.Empty;
        private string _strAddText = string.Empty;
        private string _strDeleteText = string.Empty;
        private string _btnCancel = string.Empty;
        private string _btnMultiParameter = string.Empty;

        /// <summary>
        /// While false, the contact-delete button is neither painted nor hit-tested.
        /// cbxCallType_SelectedIndexChanged sets it.
        /// </summary>
        private bool _isShowDelete = true;

        /// <summary>
        /// Shared fonts from the application configuration singleton. The bold one is used for
        /// section titles, captions on the larger buttons and the header values.
        /// </summary>
        private Font _bitFontBlod = AppConfig.GetInstance.BigFontBold;
        private Font _regularFont = AppConfig.GetInstance.LittleFontRegular;

        #endregion

        #region *******构造************

        /// <summary>
        /// Order matters: InitializeComponent creates the combo boxes and text boxes that
        /// InitAirConfigLanguage fills and restyles, and SetTargetRadio only sets fields. Layout is
        /// finished later by the Load handler.
        /// </summary>
        public FrmAirConfig(BasicDataContainer.IDMRRadio pRadio)
        {
            // With UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer, OnPaint draws the
            // whole surface without a separate background erase.
            this.SetStyle(
           ControlStyles.UserPaint |
           ControlStyles.AllPaintingInWmPaint |
           ControlStyles.EnableNotifyMessage |
           ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            // Replaces the designer's 659 by 512 client size. The frame drawn by DrawWindowsBorder
            // runs to x 658 and y 501, which matches this 659 by 502 size.
            this.Size = new Size(659, 502);

            InitAirConfigLanguage();
            SetTargetRadio(pRadio);
        }

        #endregion

        #region ***公有************

        /// <summary>
        /// GUID of the target radio as read by SetTargetRadio. If that read failed before reaching
        /// it, the property keeps its previous value, which is empty at first.
        /// </summary>
        public string GetRadioGuid { get { return m_radioGuid; } }

        /// <summary>
        /// Can be called again to retarget the form. Every exception is swallowed, including one
        /// from a null pRadio, so fields read before the failure are updated and the rest keep
        /// their previous values.
        /// </summary>
        public void SetTargetRadio(BasicDataContainer.IDMRRadio pRadio)
        {
           try
            {
                m_radioID = pRadio.GetRadioID();
                m_radioName = pRadio.GetEquipmentName();

                m_masterGuid = pRadio.GetLoginMasterGUID();

                m_radioGuid = pRadio.GetEquipmentGUID();
                // The master is found by the radio's login master GUID. The cast yields null if
                // the returned object is not a digit master, and the channel fields then stay
                // unchanged.
                BasicDataContainer.IDMRDigitMaster master = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(m_masterGuid) as BasicDataContainer.IDMRDigitMaster;
                if (null != master)
                {
                    m_chanelID = master.CurrentChannelID;
                    m_zoneID = master.CurrentZoneID;

                    // The alias is keyed by both the zone and the channel ID read just above.
                    m_chanelName = master.GetChannelAlias(m_zoneID,  m_chanelID);
                }
             }
            catch
            {
            }
            
           
        }

        #endregion

        #region ***事件处理**

        /// <summary>
        /// Sends the trimmed radio ID. Typing in txtRadioID is limited by tb_KeyPress to digits and
        /// backspace, with at most 8 characters. An empty field raises the localized warnRadioID
        /// warning instead of sending.
        /// </summary>
        private void btnRadiIDSet_Click()
        {
            string radioIDStr = this.txtRadioID.Text.Trim().ToString();
            if (string.IsNullOrEmpty(radioIDStr))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnRadioID");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_RADIO_ID, radioIDStr);
        }

        /// <summary>
        /// Unlike the other fields, the alias is not trimmed, so leading and trailing spaces are
        /// sent as typed. txtNewAlias_KeyPress caps its length in bytes.
        /// </summary>
        private void btnAliasSet_Click()
        {
            string alias = this.txtNewAlias.Text.ToString();
            if (string.IsNullOrEmpty(alias))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnRadioName");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_RADIO_ALIAS, alias);
        }

        /// <summary>
        /// Name and ID are both required and are checked in that order, so an empty name is
        /// reported first even when the ID is also empty. Index 0 of cbxCallType sends a
        /// group-contact add; any other index, -1 included, sends a radio-contact add. Both send
        /// the ID as value and the name as alias.
        /// </summary>
        private void btnContactAdd_Click()
        {
            string aliasContact = this.txtName.Text.Trim().ToString();
            string ID_Contact = this.txtCallID.Text.Trim().ToString();

            int callTypeIndex = this.cbxCallType.SelectedIndex;


            if (string.IsNullOrEmpty(aliasContact))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnContactName");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            if (string.IsNullOrEmpty(ID_Contact))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnContactID");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            if (callTypeIndex == 0)//组呼
            {
                SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_CONTACT_ADD_GROUP, ID_Contact, aliasContact);
            }
            else//个呼
            {
                SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_CONTACT_ADD_RADIO, ID_Contact, aliasContact);
            }

        }

        /// <summary>
        /// Only the ID is required. A request is sent only when cbxCallType index is 0; for any
        /// other index the method returns without sending or warning.
        /// </summary>
        private void btnContactDelete_Click()
        {
            string ID_Contact = this.txtCallID.Text.Trim().ToString();
            if (string.IsNullOrEmpty(ID_Contact))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnContactID");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            int callTypeIndex = this.cbxCallType.SelectedIndex;
            if (callTypeIndex == 0)//组呼
            {
                SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_CONTACT_DEL_GROUP, ID_Contact);
            }

        }

        /// <summary>
        /// The color code is the selected index as a string, so items 0 to 15 send "0" to "15", and
        /// "-1" means nothing is selected. InitAirConfigLanguage selects index 0 at start.
        /// </summary>
        private void btnColorCodeSet_Click()
        {
            string colorCode = cbxColor.SelectedIndex.ToString();
            if (colorCode == "-1")
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnColorCode");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }
            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_COLOR_CODE, colorCode);
        }

        /// <summary>
        /// Sends the slot index 0, 1 or 2 of the three items as a string, with no check for -1.
        /// </summary>
        private void btnSlotSet_Click()
        {
            int slotIndex = this.cbxSlot.SelectedIndex;
            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_SLOT, slotIndex.ToString());
        }

        /// <summary>
        /// Sends the trimmed frequency text. txtTx_KeyPress limits typing to digits, backspace and
        /// a single dot, and MaxLength is 10.
        /// </summary>
        private void btnTxSet_Click()
        {
            string strTx = this.txtTx.Text.Trim().ToString();
            if (string.IsNullOrEmpty(strTx))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnTx");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }

            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_TX_FREQ, strTx);
        }

        /// <summary>
        /// Same flow as btnTxSet_Click, applied to the receive field with the warnRx warning.
        /// </summary>
        private void btnRxSet_Click()
        {
            string strRx = this.txtRx.Text.Trim().ToString();
            if (string.IsNullOrEmpty(strRx))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnRx");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }
            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_RX_FREQ, strRx);

        }

        /// <summary>
        /// Adds the typed ID to the receive list through the button at _rectCallAdd. It uses the
        /// same empty check and warning as the delete below.
        /// </summary>
        private void btnRxListAdd_Click()
        {
            string strRxCallID = this.txtRxCallID.Text.Trim().ToString();
            if (string.IsNullOrEmpty(strRxCallID))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnRxID");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }
            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_RX_ADD, strRxCallID);
        }

        /// <summary>
        /// Removes the typed ID from the receive list through the button at _rectCallDelete.
        /// </summary>
        private void btnRxListDelete_Click()
        {
            string strRxCallID = this.txtRxCallID.Text.Trim().ToString();
            if (string.IsNullOrEmpty(strRxCallID))
            {
                String msg = GlobalDispatch.GetInstance.GetLanguageName("warnRxID");
                SetOnEvent(false, true, msg, string.Empty);
                return;
            }
            SendAirConfig((int)AirConfigType.AIRCONFIG_TYPE_RX_DEL, strRxCallID);
        }

        /// <summary>
        /// Subscribers get the close request (first flag true) before Close runs, so the event
        /// fires while the form still exists.
        /// </summary>
        private void btnCancel_Click()
        {
            SetOnEvent(true, false, string.Empty, string.Empty);
            this.Close();
        }

        /// <summary>
        /// Builds one AirConfigRequest for a single setting and hands it to BusinessCenter. The
        /// radio is looked up again by GUID on each call; if it is missing or its IsBusy flag is
        /// set, the call does nothing and reports nothing. configAlias defaults to an empty string
        /// and only the contact adds fill it.
        /// </summary>
        private void SendAirConfig(int configType, string configValue, string configAlias = "")
        {
            try
            {
                IDMRRadio specifyRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(m_radioGuid);
                if (null != specifyRadio && specifyRadio.IsBusy == false)
                {
                    AirConfigBusinessData sendData = new AirConfigBusinessData();
                    // A GUID is taken for each request and passed to subscribers as the third
                    // event argument.
                    string commandGuid = GlobalCommandName.GUID;
                    sendData.SetCommandGUID(commandGuid);
                    sendData.SetCommandName("AirConfigRequest");
                    sendData.MasterGUID = m_masterGuid;
                    sendData.RadioID = m_radioID;
                    sendData.ConfigType = configType;
                    sendData.ConfigValue = configValue;
                    sendData.ConfigAlias = configAlias;

                    // Subscribers are told before the data is sent. The radio GUID in the fourth
                    // argument tells this call apart from a warning, which passes an empty string
                    // there.
                    SetOnEvent(false, true, commandGuid, m_radioGuid);
                    BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(sendData);
                    // Set only if SendBusinessData returns without throwing. While it is true,
                    // both send methods skip this radio, and nothing in this form sets it back to
                    // false.
                    specifyRadio.IsBusy = true;
                }
            }
            catch (Exception err)
            {
                // Errors are only logged. If the send itself throws, subscribers have already been
                // given the command GUID.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendAirConfig", 0, err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// Same flow as SendAirConfig, but the request carries a list of ConfigItem entries in
        /// ConfigList instead of the single type, value and alias fields, so several settings go
        /// out in one request under one command GUID.
        /// </summary>
        private void SendAirConfigList(List<ConfigItem> configList)
        {
            try
            {
                IDMRRadio specifyRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(m_radioGuid);
                if (null != specifyRadio && specifyRadio.IsBusy == false)
                {
                    AirConfigBusinessData sendData = new AirConfigBusinessData();
                    string commandGuid = GlobalCommandName.GUID;
                    sendData.SetCommandGUID(commandGuid);
                    sendData.SetCommandName("AirConfigRequest");
                    sendData.MasterGUID = m_masterGuid;
                    sendData.RadioID = m_radioID;
                    sendData.ConfigList = configList;

                    SetOnEvent(false, true, commandGuid, m_radioGuid);
                    BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(sendData);
                    specifyRadio.IsBusy = true;
                }
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendAirConfigList", 0, err.Message + err.StackTrace); 
            }
        }

        /// <summary>
        /// Single point that raises OnEventDialogResult; it does nothing when there are no
        /// subscribers and passes the arguments unchanged.
        /// </summary>
        private void SetOnEvent(Boolean bClose, Boolean bError, string cmdGuid, String radioGuid)
        {
            if (cb != null)
            {
                cb(bClose, bError, cmdGuid, radioGuid);
            }
        }

        /// <summary>
        /// Shared filter for the radio ID, call ID and receive-list ID boxes. Every key is rejected
        /// first and allowed again only for '0' to '9' or backspace (char 8).
        /// </summary>
        private void tb_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
        }
        #endregion
   
        #region ***窗体函数**

        /// <summary>
        /// Fills the combo boxes before the captions, and gives each a default selection: three
        /// localized slot names, two call types (index 0 is what the contact handlers treat as
        /// group), and the numbers 0 to 15 for color codes. Any exception is logged; captions after
        /// the failing step stay empty and the control fonts stay unchanged.
        /// </summary>
        private void InitAirConfigLanguage()
        {
            try
            {
                this.cbxSlot.Items.Clear();
                // Resource keys run from AirConfigFrm_Slot1 to AirConfigFrm_Slot3, and item i-1
                // holds key i, so the index later sent is one less than the key number. Slot2 is
                // item 1 and sends "1".
                for (int i = 1; i <= 3; i++)
                {
                    string resName = string.Format("AirConfigFrm_Slot{0}", i);
                    this.cbxSlot.Items.Add(GlobalDispatch.GetInstance.GetLanguageName(resName));
                }
                if (this.cbxSlot.Items.Count > 0)
                {
                    this.cbxSlot.SelectedIndex = 0;
                }

                this.cbxCallType.Items.Clear();
                for (int i = 1; i <= 2; i++)
                {
                    string resName = string.Format("AirConfigFrm_Contact{0}", i);
                    this.cbxCallType.Items.Add(GlobalDispatch.GetInstance.GetLanguageName(resName));
                }
                if (this.cbxCallType.Items.Count > 0)
                {
                    this.cbxCallType.SelectedIndex = 0;
                }

                // Each item's text equals its index, so the number shown is the same value
                // btnColorCodeSet_Click sends.
                this.cbxColor.Items.Clear();
                for (int i = 0; i < 16; i++)
                {
                    this.cbxColor.Items.Add(i.ToString());
                }
                if (this.cbxColor.Items.Count > 0)
                {
                    this.cbxColor.SelectedIndex = 0;
                }
                
                this._lblTilte = GlobalDispatch.GetInstance.GetLanguageName("lblTilte");
                this._lblChannelID = GlobalDispatch.GetInstance.GetLanguageName("lblChannelID");
                this._lblChannelName = GlobalDispatch.GetInstance.GetLanguageName("lblChannelName");

                this._lblTitleRadioID = GlobalDispatch.GetInstance.GetLanguageName("lblTitleRadioID");
                this._lblTitleAlias = GlobalDispatch.GetInstance.GetLanguageName("lblTitleAlias");
                this._lblNewAlias = GlobalDispatch.GetInstance.GetLanguageName("lblNewAlias");

                this._lblTitleContact = GlobalDispatch.GetInstance.GetLanguageName("lblTitleContact");
                this._lblName = GlobalDispatch.GetInstance.GetLanguageName("lblName");
                this._lblCallType = GlobalDispatch.GetInstance.GetLanguageName("lblCallType");
                this._lblCallID = GlobalDispatch.GetInstance.GetLanguageName("lblCallID");

                this._lblCurrentChannel = GlobalDispatch.GetInstance.GetLanguageName("lblCurrentChannel");
                this._lblTitleSlot = GlobalDispatch.GetInstance.GetLanguageName("lblTitleSlot");
                this._lblRxTx = GlobalDispatch.GetInstance.GetLanguageName("lblRxTx");

                this._lblTitleRxList = GlobalDispatch.GetInstance.GetLanguageName("lblTitleRxList");

                this._lblRadioID = GlobalDispatch.GetInstance.GetLanguageName("lblRadioID");
                this._lblTargetID = GlobalDispatch.GetInstance.GetLanguageName("lblTargetID");
                this._lblTargetName = GlobalDispatch.GetInstance.GetLanguageName("lblTargetName");
                this._lblColorCode = GlobalDispatch.GetInstance.GetLanguageName("lblColorCode");
                this._lblNewSlot = GlobalDispatch.GetInstance.GetLanguageName("lblNewSlot");
                this._lblTx = GlobalDispatch.GetInstance.GetLanguageName("lblTx");
                this._lblRx = GlobalDispatch.GetInstance.GetLanguageName("lblRx");

                this._lblRxCallID = GlobalDispatch.GetInstance.GetLanguageName("lblRxCallID");

                this._strSetText = GlobalDispatch.GetInstance.GetLanguageName("btnAirConfigSet");
                this._strAddText = GlobalDispatch.GetInstance.GetLanguageName("btnAirConfigAdd");
                this._strDeleteText = GlobalDispatch.GetInstance.GetLanguageName("btnAirConfigDelete");
                this._btnCancel = GlobalDispatch.GetInstance.GetLanguageName("btnCancel");
                this._btnMultiParameter = GlobalDispatch.GetInstance.GetLanguageName("btnMultiParameter");

                // Only the input controls get fonts set here. Captions are painted with the cached
                // fonts.
                cbxCallType.Font = this._regularFont;
                cbxColor.Font = this._regularFont;
                cbxSlot.Font = this._regularFont;
                txtRadioID.Font = this._regularFont;
                txtTx.Font = this._regularFont;
                txtRx.Font = this._regularFont;
                txtNewAlias.Font = this._regularFont;

                txtName.Font = this._regularFont;
                txtCallID.Font = this._regularFont;
                txtRxCallID.Font = this._regularFont;
            
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitAirConfigLanguage", 0, err.Message + err.StackTrace);
            }

        }

        /// <summary>
        /// Allows digits, backspace and one decimal point. A '.' is accepted only while the box has
        /// no dot yet: "430" accepts it, while "430.1" rejects a second one.
        /// </summary>
        private void txtTx_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if (e.KeyChar == '.' && !this.txtTx.Text.Contains("."))
            {
                e.Handled = false;
            }
            else if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }

        }

        /// <summary>
        /// Same rule as txtTx_KeyPress, applied to txtRx.
        /// </summary>
        private void txtRx_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if (e.KeyChar == '.' && !this.txtRx.Text.Contains("."))
            {
                e.Handled = false;
            }
            else if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Hides the contact-delete button when the selected index equals
        /// CallType.CALL_TYPE_INDIVIDUAL and shows it otherwise. The whole form is repainted
        /// because the button exists only as painted pixels.
        /// </summary>
        private void cbxCallType_SelectedIndexChanged(Object sender, EventArgs e)
        {
            int index = cbxCallType.SelectedIndex;
            if (index == (int)CallType.CALL_TYPE_INDIVIDUAL)
            {
                _isShowDelete = false;
                this.Invalidate();
            }
            else
            {
                _isShowDelete = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Limits the alias by byte count in the system default encoding, not by characters. The
        /// bytes of the current text are counted, and the new character adds 2 if above 127 or 1
        /// otherwise; the key is allowed if the total stays at 16 or less, or if it is backspace.
        /// Example: text of 15 bytes accepts 'a' (total 16) but rejects a character above 127
        /// (total 17).
        /// </summary>
        private void txtNewAlias_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            int len = Encoding.Default.GetByteCount(txtNewAlias.Text);
            if (e.KeyChar > 127)
            {
                len += 2;
            }
            else
            {
                len++;
            }

            if (len <= 16 || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Same 16-byte rule as txtNewAlias_KeyPress, applied to the contact name box.
        /// </summary>
        private void txtName_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            int len = Encoding.Default.GetByteCount(txtName.Text);
            if (e.KeyChar > 127)
            {
                len += 2;
            }
            else
            {
                len++;
            }

            if (len <= 16 || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
        }

        #endregion

        #region ***自定义画图！*************

        /// <summary>
        /// Everything visible except the child controls is drawn by DrawCallBackImage on each
        /// paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawCallBackImage(e.Graphics);
        }

        /// <summary>
        /// Draws into an off-screen bitmap the size of the form, then copies it in one call. Order
        /// matters: background fills come first, then button images, then all text, so captions sit
        /// on top of the button images. A failure is logged and leaves that paint incomplete.
        /// </summary>
        private void DrawCallBackImage(Graphics g)
        {
            try
            {
                Bitmap newImage = new Bitmap(this.Width, this.Height);
                Graphics gImage = Graphics.FromImage(newImage);
                gImage.SmoothingMode = SmoothingMode.HighQuality;
                gImage.PixelOffsetMode = PixelOffsetMode.HighQuality;
                gImage.Clear(Color.FromArgb(221, 224, 244));

                DrawWindowsTitleBackground(gImage);
                DrawWindowsBorder(gImage);
                DrawWindowsLabelBackground(gImage);
                DrawWindowsSetImage(gImage);
                DrawWindowsTitleText(gImage);
                DrawWindowsLableAndButtonText(gImage);
                DrawWindowsRadioBaseInfoValue(gImage);

                g.DrawImage(newImage, 0, 0);
                gImage.Dispose();
                newImage.Dispose();
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DrawCallBackImage", 0, err.Message + err.StackTrace);
            }

        }

        /// <summary>
        /// Draws 2-pixel lines down the left side, along the bottom and up the right of the 659 by
        /// 502 form; the title background covers the top. The second call underlines the 28-pixel
        /// title bar.
        /// </summary>
        private static void DrawWindowsBorder(Graphics pGraphics)
        {
            using (Pen pen = new Pen(Color.Black))
            {
                pen.Width = 2;
                Point[] pt ={new Point(1, 0),
                              new Point(1, 501),
                              new Point(658,501),
                              new Point(658, 0)};

                pGraphics.DrawLines(pen, pt);
                pGraphics.DrawLine(pen, new Point(0, 28), new Point(657, 28));
            }
        }

        /// <summary>
        /// Labels sit at fixed x positions (52 in the left column, 350 in the right) and take their
        /// y from the matching control plus padLable, so moving a control in the Load handler also
        /// moves its label. Button captions are centered within the button size.
        /// </summary>
        private void DrawWindowsLableAndButtonText(Graphics pGraphics)
        {
            using (Brush brush = new SolidBrush(Color.Black))
            {
                pGraphics.DrawString(_lblChannelID, _regularFont, brush, new PointF(30, 44));
                pGraphics.DrawString(_lblChannelName, _regularFont, brush, new PointF(30, 78));
                pGraphics.DrawString(_lblTargetID, _regularFont, brush, new PointF(346, 44));
                pGraphics.DrawString(_lblTargetName, _regularFont, brush, new PointF(346, 78));

                pGraphics.DrawString(_lblTitleRadioID, _bitFontBlod, brush, new PointF(35, 113));
                pGraphics.DrawString(_lblCurrentChannel, _bitFontBlod, brush, new PointF(35, 180));

                pGraphics.DrawString(_lblRadioID, _regularFont, brush, new PointF(52, txtRadioID.Location.Y + padLable));
                pGraphics.DrawString(_lblColorCode, _regularFont, brush, new PointF(52, cbxColor.Location.Y + padLable));

                pGraphics.DrawString(_lblNewSlot, _regularFont, brush, new PointF(52, cbxSlot.Location.Y + padLable));
                pGraphics.DrawString(_lblTx, _regularFont, brush, new PointF(52, txtTx.Location.Y + padLable));
                pGraphics.DrawString(_lblRx, _regularFont, brush, new PointF(52, txtRx.Location.Y + padLable));

                pGraphics.DrawString(_lblTitleAlias, _bitFontBlod, brush, new PointF(354, 113));
                pGraphics.DrawString(_lblTitleContact, _bitFontBlod, brush, new PointF(354, 180));
                pGraphics.DrawString(_lblTitleRxList, _bitFontBlod, brush, new PointF(354, 314));

                pGraphics.DrawString(_lblNewAlias, _regularFont, brush, new PointF(350, txtNewAlias.Location.Y + padLable));
                pGraphics.DrawString(_lblName, _regularFont, brush, new PointF(350, txtName.Location.Y + padLable));
                pGraphics.DrawString(_lblCallType, _regularFont, brush, new PointF(350, cbxCallType.Location.Y + padLable));
                pGraphics.DrawString(_lblCallID, _regularFont, brush, new PointF(350, txtCallID.Location.Y + padLable));

                pGraphics.DrawString(_lblRxCallID, _regularFont, brush, new PointF(350, txtRxCallID.Location.Y + padLable));


                SizeF textSize = pGraphics.MeasureString(_strSetText, _regularFont);
                // Centering example: a caption 30 wide and 14 high in a 74 by 30 button gives x =
                // (74 - 30) / 2 = 22 and y = (30 - 14) / 2 = 8. The int cast happens before the
                // division, so a difference of 43.5 becomes 43 and then 21.
                int x = (int)(_setSize.Width - textSize.Width) / 2;
                int y = (int)(_setSize.Height - textSize.Height) / 2;
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectRadioID.X + x, _rectRadioID.Y + y);
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectRadioName.X + x, _rectRadioName.Y + y);
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectColorCode.X + x, _rectColorCode.Y + y);
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectSlot.X + x, _rectSlot.Y + y);
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectTxSet.X + x, _rectTxSet.Y + y);
                pGraphics.DrawString(_strSetText, _regularFont, brush, _rectRxSet.X + x, _rectRxSet.Y + y);

                // The delete caption is measured on its own. The contact-delete caption follows
                // the same _isShowDelete rule as its image.
                textSize = pGraphics.MeasureString(_strDeleteText, _regularFont);
                x = (int)(_setSize.Width - textSize.Width) / 2;
                y = (int)(_setSize.Height - textSize.Height) / 2;

                if (_isShowDelete)
                {
                    pGraphics.DrawString(_strDeleteText, _regularFont, brush, _rectContactDelete.X + x, _rectContactDelete.Y + y);
                }
                pGraphics.DrawString(_strDeleteText, _regularFont, brush, _rectCallDelete.X + x, _rectCallDelete.Y + y);

                textSize = pGraphics.MeasureString(_strAddText, _regularFont);
                x = (int)(_setSize.Width - textSize.Width) / 2;
                y = (int)(_setSize.Height - textSize.Height) / 2;
                pGraphics.DrawString(_strAddText, _regularFont, brush, _rectContactAdd.X + x, _rectContactAdd.Y + y);
                pGraphics.DrawString(_strAddText, _regularFont, brush, _rectCallAdd.X + x, _rectCallAdd.Y + y);

                // The cancel and multi-parameter captions use the bold font and are centered
                // within their own larger button sizes.
                textSize = pGraphics.MeasureString(_btnCancel, _bitFontBlod);
                x = (int)(_cancelSize.Width - textSize.Width) / 2;
                y = (int)(_cancelSize.Height - textSize.Height) / 2;
                pGraphics.DrawString(_btnCancel, _bitFontBlod, brush, _rectCancel.X + x, _rectCancel.Y + y);

                textSize = pGraphics.MeasureString(_btnMultiParameter, _bitFontBlod);
                x = (int)(_multiParameterlSize.Width - textSize.Width) / 2;
                y = (int)(_multiParameterlSize.Height - textSize.Height) / 2;
                pGraphics.DrawString(_btnMultiParameter, _bitFontBlod, brush, _rectMultiParameter.X + x, _rectMultiParameter.Y + y);
            }
        }

        /// <summary>
        /// Values start 2 pixels right of their labels: labels begin at x 30 and 346, values at
        /// label width plus 32 and plus 348. Example: a channel-ID label 60 wide puts the ID at x
        /// 92.
        /// </summary>
        private void DrawWindowsRadioBaseInfoValue(Graphics pGraphics)
        {
            using (Brush brush = new SolidBrush(Color.Blue))
            {
                SizeF textSize1 = pGraphics.MeasureString(_lblChannelID, _regularFont);
                SizeF textSize2 = pGraphics.MeasureString(_lblChannelName, _regularFont);

                SizeF textSize3 = pGraphics.MeasureString(_lblTargetID, _regularFont);
                SizeF textSize4 = pGraphics.MeasureString(_lblTargetName, _regularFont);

                pGraphics.DrawString(m_chanelID.ToString(), _bitFontBlod, brush, textSize1.Width + 32, 44);
                pGraphics.DrawString(m_chanelName, _bitFontBlod, brush, textSize2.Width + 32, 78);

                pGraphics.DrawString(m_radioID.ToString(), _bitFontBlod, brush, textSize3.Width + 348, 44);
                pGraphics.DrawString(m_radioName, _bitFontBlod, brush, textSize4.Width + 348, 78);

            }
        }

        /// <summary>
        /// Uses the form's own font rather than the cached ones, drawn white on the dark title bar
        /// near its top-left corner.
        /// </summary>
        private void DrawWindowsTitleText(Graphics pGraphics)
        {
            using (Brush brush = new SolidBrush(Color.White))
            {
                pGraphics.DrawString(_lblTilte, this.Font, brush, new PointF(4, 4));
            }
        }

        /// <summary>
        /// Each image is scaled to its rectangle. The contact-delete image is skipped while
        /// _isShowDelete is false.
        /// </summary>
        private void DrawWindowsSetImage(Graphics pGraphics)
        {
            pGraphics.DrawImage(_imageRadioID, _rectRadioID);
            pGraphics.DrawImage(_imageRadioName, _rectRadioName);
            pGraphics.DrawImage(_imageColorCode, _rectColorCode);
            pGraphics.DrawImage(_imageSlot, _rectSlot);

            pGraphics.DrawImage(_imageContactAdd, _rectContactAdd);
            if (_isShowDelete)
            {
                pGraphics.DrawImage(_imageContactDelete, _rectContactDelete);
            }
            pGraphics.DrawImage(_imageTxSet, _rectTxSet);
            pGraphics.DrawImage(_imageRxSet, _rectRxSet);

            pGraphics.DrawImage(_imageCallAdd, _rectCallAdd);
            pGraphics.DrawImage(_imageCallDelete, _rectCallDelete);

            pGraphics.DrawImage(_imageCancel, _rectCancel);

            pGraphics.DrawImage(_imageClose, _rectClose);
            pGraphics.DrawImage(_imageMultiParameter, _rectMultiParameter);
        }

        /// <summary>
        /// Fills the section header bars, the three thin lines framing the left column, and the
        /// band across the bottom behind the Cancel button.
        /// </summary>
        private static void DrawWindowsLabelBackground(Graphics pGraphics)
        {
            using (Brush brush = new SolidBrush(Color.FromArgb(172, 179, 234)))
            {
                Rectangle[] rectLabel = {
                                            new Rectangle(25, 110, 297, 23),
                                            new Rectangle(25, 177, 297, 23),
                                            new Rectangle(348, 110, 282, 23),
                                            new Rectangle(348, 177, 282,23),
                                            new Rectangle(348, 312, 282, 23),
                                            new Rectangle(320, 122, 2, 272),
                                            new Rectangle(25, 122, 2, 272),
                                            new Rectangle(25, 394, 297, 2),
                                            new Rectangle(2,437, 654, 63)
                                        };

                pGraphics.FillRectangles(brush, rectLabel);
            }
        }

        /// <summary>
        /// Fills the same area as _titleRect, so the drag region matches what the user sees as the
        /// title bar.
        /// </summary>
        private static void DrawWindowsTitleBackground(Graphics pGraphics)
        {
            using (Brush brush = new SolidBrush(Color.FromArgb(69, 73, 121)))
            {
                pGraphics.FillRectangle(brush, new Rectangle(2, 0, 655, 28));
            }
        }

        /// <summary>
        /// Records the cursor for WndProc, then gives the first button whose rectangle contains the
        /// cursor its hover image and repaints only that rectangle. Checks run in a fixed order and
        /// stop at the first hit. When no button is hit, every image goes back to normal and the
        /// whole form is repainted, which happens on each move over an empty area.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouseMove = e.Location;

            if (_rectCallAdd.Contains(e.Location))
            {
                _imageCallAdd = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectCallAdd);
                return;
            }

            if (_rectCallDelete.Contains(e.Location))
            {
                _imageCallDelete = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectCallDelete);
                return;
            }

            if (_rectCancel.Contains(e.Location))
            {
                _imageCancel = global::DispatchPlugin.Resource.btn1_on;
                this.Invalidate(_rectCancel);
                return;
            }

            if (_rectClose.Contains(e.Location))
            {
                _imageClose = global::DispatchPlugin.Resource.Close_on;
                this.Invalidate(_rectClose);
                return;
            }

            if (_rectColorCode.Contains(e.Location))
            {
                _imageColorCode = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectColorCode);
                return;
            }

            if (_rectContactAdd.Contains(e.Location))
            {
                _imageContactAdd = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectContactAdd);
                return;
            }

            // While hidden, the contact-delete button is ignored and the cursor falls through to
            // the later checks.
            if (_rectContactDelete.Contains(e.Location) && _isShowDelete)
            {
                _imageContactDelete = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectContactDelete);
                return;
            }

            if (_rectRadioID.Contains(e.Location))
            {
                _imageRadioID = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectRadioID);
                return;
            }

            if (_rectRadioName.Contains(e.Location))
            {
                _imageRadioName = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectRadioName);
                return;
            }

            if (_rectRxSet.Contains(e.Location))
            {
                _imageRxSet = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectRxSet);
                return;
            }

            if (_rectSlot.Contains(e.Location))
            {
                _imageSlot = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectSlot);
                return;
            }

            if (_rectTxSet.Contains(e.Location))
            {
                _imageTxSet = global::DispatchPlugin.Resource.set_on;
                this.Invalidate(_rectTxSet);
                return;
            }

            if (_rectMultiParameter.Contains(e.Location))
            {
                _imageMultiParameter = global::DispatchPlugin.Resource.btn1_on;
                this.Invalidate(_rectMultiParameter);
                return;
            }


            _imageTxSet = global::DispatchPlugin.Resource.set;
            _imageSlot = global::DispatchPlugin.Resource.set;
            _imageRxSet = global::DispatchPlugin.Resource.set;
            _imageRadioName = global::DispatchPlugin.Resource.set;
            _imageRadioID = global::DispatchPlugin.Resource.set;
            _imageContactDelete = global::DispatchPlugin.Resource.set;
            _imageContactAdd = global::DispatchPlugin.Resource.set;
            _imageColorCode = global::DispatchPlugin.Resource.set;
            _imageClose = global::DispatchPlugin.Resource.Close;
            _imageCancel = global::DispatchPlugin.Resource.btn1;
            _imageCallDelete = global::DispatchPlugin.Resource.set;
            _imageCallAdd = global::DispatchPlugin.Resource.set;
            _imageMultiParameter = global::DispatchPlugin.Resource.btn1;
            this.Invalidate();
        }

        /// <summary>
        /// Uses the same order and fallback as OnMouseMove, but with the pressed images. Only the
        /// visual state changes here; the action runs on mouse up.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (_rectCallAdd.Contains(e.Location))
            {
                _imageCallAdd = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectCallAdd);
                return;
            }

            if (_rectCallDelete.Contains(e.Location))
            {
                _imageCallDelete = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectCallDelete);
                return;
            }

            if (_rectCancel.Contains(e.Location))
            {
                _imageCancel = global::DispatchPlugin.Resource.btn1_down;
                this.Invalidate(_rectCancel);
                return;
            }

            if (_rectClose.Contains(e.Location))
            {
                _imageClose = global::DispatchPlugin.Resource.Close_down;
                this.Invalidate(_rectClose);
                return;
            }

            if (_rectColorCode.Contains(e.Location))
            {
                _imageColorCode = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectColorCode);
                return;
            }

            if (_rectContactAdd.Contains(e.Location))
            {
                _imageContactAdd = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectContactAdd);
                return;
            }

            if (_rectContactDelete.Contains(e.Location) && _isShowDelete)
            {
                _imageContactDelete = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectContactDelete);
                return;
            }

            if (_rectRadioID.Contains(e.Location))
            {
                _imageRadioID = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectRadioID);
                return;
            }

            if (_rectRadioName.Contains(e.Location))
            {
                _imageRadioName = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectRadioName);
                return;

            }

            if (_rectRxSet.Contains(e.Location))
            {
                _imageRxSet = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectRxSet);
                return;
            }

            if (_rectSlot.Contains(e.Location))
            {
                _imageSlot = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectSlot);
                return;
            }

            if (_rectTxSet.Contains(e.Location))
            {
                _imageTxSet = global::DispatchPlugin.Resource.set_down;
                this.Invalidate(_rectTxSet);
                return;
            }

            if (_rectMultiParameter.Contains(e.Location))
            {
                _imageMultiParameter = global::DispatchPlugin.Resource.btn1_down;
                this.Invalidate(_rectMultiParameter);
                return;
            }

            _imageTxSet = global::DispatchPlugin.Resource.set;
            _imageSlot = global::DispatchPlugin.Resource.set;
            _imageRxSet = global::DispatchPlugin.Resource.set;
            _imageRadioName = global::DispatchPlugin.Resource.set;
            _imageRadioID = global::DispatchPlugin.Resource.set;
            _imageContactDelete = global::DispatchPlugin.Resource.set;
            _imageContactAdd = global::DispatchPlugin.Resource.set;
            _imageColorCode = global::DispatchPlugin.Resource.set;
            _imageClose = global::DispatchPlugin.Resource.Close;
            _imageCancel = global::DispatchPlugin.Resource.btn1;
            _imageCallDelete = global::DispatchPlugin.Resource.set;
            _imageCallAdd = global::DispatchPlugin.Resource.set;
            _imageMultiParameter = global::DispatchPlugin.Resource.btn1;
            this.Invalidate();
        }

        /// <summary>
        /// Acts on where the mouse is released, not where it was pressed, so pressing on one button
        /// and releasing on another runs the second. e.Button is not checked. After any handler
        /// runs, every image is reset and the form repainted.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_rectCallAdd.Contains(e.Location))
            {
                btnRxListAdd_Click();
            }
            else if (_rectCallDelete.Contains(e.Location))
            {
                btnRxListDelete_Click();
            }
            else if (_rectCancel.Contains(e.Location))
            {
                btnCancel_Click();
            }
            else if (_rectClose.Contains(e.Location))
            {
                btnCancel_Click();
            }
            else if (_rectColorCode.Contains(e.Location))
            {
                btnColorCodeSet_Click();
            }
            else if (_rectContactAdd.Contains(e.Location))
            {
                btnContactAdd_Click();
            }
            else if (_rectContactDelete.Contains(e.Location) && _isShowDelete)
            {
                btnContactDelete_Click();
            }
            else if (_rectRadioID.Contains(e.Location))
            {
                btnRadiIDSet_Click();
            }
            else if (_rectRadioName.Contains(e.Location))
            {
                btnAliasSet_Click();
            }
            else if (_rectRxSet.Contains(e.Location))
            {
                btnRxSet_Click();
            }
            else if (_rectSlot.Contains(e.Location))
            {
                btnSlotSet_Click();
            }
            else if (_rectTxSet.Contains(e.Location))
            {
                btnTxSet_Click();
            }
            else if (_rectMultiParameter.Contains(e.Location))
            {
                btnMultiParameter_Click();
            }

            _imageTxSet = global::DispatchPlugin.Resource.set;
            _imageSlot = global::DispatchPlugin.Resource.set;
            _imageRxSet = global::DispatchPlugin.Resource.set;
            _imageRadioName = global::DispatchPlugin.Resource.set;
            _imageRadioID = global::DispatchPlugin.Resource.set;
            _imageContactDelete = global::DispatchPlugin.Resource.set;
            _imageContactAdd = global::DispatchPlugin.Resource.set;
            _imageColorCode = global::DispatchPlugin.Resource.set;
            _imageClose = global::DispatchPlugin.Resource.Close;
            _imageCancel = global::DispatchPlugin.Resource.btn1;
            _imageCallDelete = global::DispatchPlugin.Resource.set;
            _imageCallAdd = global::DispatchPlugin.Resource.set;
            _imageMultiParameter = global::DispatchPlugin.Resource.btn1;
            this.Invalidate();
        }

        /// <summary>
        /// 0x201 is WM_LBUTTONDOWN. When the last recorded cursor position is in the title strip
        /// and not on the close box, the message becomes WM_NCLBUTTONDOWN (0xA1) with HTCAPTION
        /// (2), so Windows moves this borderless window as if its caption had been grabbed. Presses
        /// on the close box stay ordinary so OnMouseUp can handle them.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x201)
            {
                if (_titleRect.Contains(_mouseMove) && !_rectClose.Contains(_mouseMove))
                {
                    m.Msg = 0xA1;
                    m.LParam = IntPtr.Zero;
                    m.WParam = new IntPtr(0x2);
                }

            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Adds a small, unchecked check box with no caption to the form and returns it.
        /// btnMultiParameter_Click later finds it by the name given here, so the names in both
        /// places must match.
        /// </summary>
        private UCCheckBox CreateCheckBox(Point location, String name)
        {
            UCCheckBox ucCheckBox = new UCCheckBox();
            ucCheckBox.Location = location;
            ucCheckBox.Name = name;
            ucCheckBox.Selected = false;
            ucCheckBox.SetShowText = "";
            ucCheckBox.SetTag = "";
            ucCheckBox.Size = new System.Drawing.Size(17, 17);
            this.Controls.Add(ucCheckBox);
            return ucCheckBox;
        }

        /// <summary>
        /// Copies the three values into a new ConfigItem for the batch list.
        /// </summary>
        private ConfigItem PackageConfigItme(int configType, String configValue, String configAlias)
        {
            ConfigItem configItem = new ConfigItem();
            configItem.ConfigType = configType;
            configItem.ConfigValue = configValue;
            configItem.ConfigAlias = configAlias;

            return configItem;
        }
        /// <summary>
        /// Looks up the five check boxes by name; if the Load handler did not create them, indexing
        /// the empty result throws and the error is only logged. Items are collected in the order
        /// color, slot, radio ID, Tx, Rx, and each item's alias is the field's localized label. A
        /// checked text field that is empty stops the whole batch with a warning naming that field,
        /// and nothing is sent.
        /// </summary>
        private void btnMultiParameter_Click()
        {
            try
            {
                UCCheckBox ckRadioId = this.Controls.Find("chkRadioId", false)[0] as UCCheckBox;
                UCCheckBox ckColor = this.Controls.Find("chkColor", false)[0] as UCCheckBox;
                UCCheckBox ckSlot = this.Controls.Find("chkSlot", false)[0] as UCCheckBox;
                UCCheckBox ckTransmitFrequency = this.Controls.Find("chkTransmitFrequency", false)[0] as UCCheckBox;
                UCCheckBox ckReceiveFrequency = this.Controls.Find("chkReceiveFrequency", false)[0] as UCCheckBox;

                List<ConfigItem> configItemList = new List<ConfigItem>();
                // Color is added only when it is checked and an item is selected. Slot, below, is
                // added whenever it is checked.
                if (this.cbxColor.SelectedIndex >= 0 && ckColor.Selected)
                {
                    configItemList.Add(PackageConfigItme((int)AirConfigType.AIRCONFIG_TYPE_COLOR_CODE, cbxColor.SelectedIndex.ToString(), _lblColorCode));
                }
                if (ckSlot.Selected)
                {
                    configItemList.Add(PackageConfigItme((int)AirConfigType.AIRCONFIG_TYPE_SLOT, cbxSlot.SelectedIndex.ToString(), _lblTitleSlot));
                }
                if (ckRadioId.Selected)
                {
                    if (!string.IsNullOrEmpty(this.txtRadioID.Text))
                    {
                        configItemList.Add(PackageConfigItme((int)AirConfigType.AIRCONFIG_TYPE_RADIO_ID, this.txtRadioID.Text.Trim(), _lblRadioID));
                    }
                    else
                    {
                        ShowEmptyItem(this.txtRadioID.Text, _lblRadioID);
                        return;
                    }
                }
                if (ckTransmitFrequency.Selected)
                {
                    if (!string.IsNullOrEmpty(this.txtTx.Text))
                    {
                        configItemList.Add(PackageConfigItme((int)AirConfigType.AIRCONFIG_TYPE_TX_FREQ, this.txtTx.Text.Trim(), _lblTx));

                    }
                    else
                    {
                        ShowEmptyItem(this.txtTx.Text, _lblTx);
                        return;
                    }

                }
                if (ckReceiveFrequency.Selected)
                {
                    if (!string.IsNullOrEmpty(this.txtRx.Text))
                    {
                        configItemList.Add(PackageConfigItme((int)AirConfigType.AIRCONFIG_TYPE_RX_FREQ, this.txtRx.Text.Trim(), _lblRx));

                    }
                    else
                    {
                        ShowEmptyItem(this.txtRx.Text, _lblRx);
                        return;
                    }

                }
                // Reached only when no checked text field was empty. An empty list means nothing
                // was checked and produces the warnMultiParameter warning.
                if (configItemList.Count > 0)
                {
                    SendAirConfigList(configItemList);
                }
                else
                {
                    String msg = GlobalDispatch.GetInstance.GetLanguageName("warnMultiParameter");
                    SetOnEvent(false, true, msg, string.Empty);
                }
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "btnMultiParameter_Click", 0, err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// Raises a warning only when msg, the field's text, is empty. Each "{0}" in the localized
        /// template is replaced by the field label, so a template "{0} is empty" with label "Tx"
        /// gives "Tx is empty". If the template is empty nothing is raised, but the caller still
        /// stops the batch.
        /// </summary>
        private void ShowEmptyItem(String msg, String emptyItem)
        {
            if (string.IsNullOrEmpty(msg))
            {
                string strMsg = GlobalDispatch.GetInstance.GetLanguageName("warnAirConifgEmptyItem");
                if (!string.IsNullOrEmpty(strMsg))
                {
                    strMsg = strMsg.Replace("{0}", emptyItem);
                    SetOnEvent(false, true, strMsg, string.Empty);
                }
            }
        }
        /// <summary>
        /// Each input control keeps its x and takes its y from its button's top plus padLable, so
        /// _rectRadioID.Top of 138 puts txtRadioID at y 141 instead of the designer's 144. The five
        /// check boxes go at x 32, pad pixels below the left-column controls, and must exist before
        /// btnMultiParameter_Click runs.
        /// </summary>
        private void FrmAirConfig_Load(object sender, EventArgs e)
        {
            try
            {
                this.txtRadioID.Location = new Point(txtRadioID.Left, _rectRadioID.Top + padLable);
                this.cbxColor.Location = new Point(cbxColor.Left, _rectColorCode.Top + padLable);
                this.cbxSlot.Location = new Point(cbxSlot.Left, _rectSlot.Top + padLable);
                this.txtTx.Location = new Point(txtTx.Left, _rectTxSet.Top + padLable);
                this.txtRx.Location = new Point(txtRx.Left, _rectRxSet.Top + padLable);
                this.txtNewAlias.Location = new Point(txtNewAlias.Left, _rectRadioName.Top + padLable);
                this.txtName.Location = new Point(txtName.Left, _rectContactAdd.Top + padLable);
                this.cbxCallType.Location = new Point(cbxCallType.Left, _rectContactDelete.Top + padLable);
                // txtCallID takes its y from the Tx button row: 274 + 3 = 277.
                this.txtCallID.Location = new Point(txtCallID.Left, _rectTxSet.Top + padLable);
                this.txtRxCallID.Location = new Point(txtRxCallID.Left, _rectCallAdd.Top + padLable);
                // The check boxes are created after the controls move, so chkRadioId lands at y
                // 141 + 2 = 143.
                CreateCheckBox(new Point(32, this.txtRadioID.Location.Y + pad), "chkRadioId");
                CreateCheckBox(new Point(32, this.cbxColor.Location.Y + pad), "chkColor");
                CreateCheckBox(new Point(32, this.cbxSlot.Location.Y + pad), "chkSlot");
                CreateCheckBox(new Point(32, this.txtTx.Location.Y + pad), "chkTransmitFrequency");
                CreateCheckBox(new Point(32, this.txtRx.Location.Y + pad), "chkReceiveFrequency");
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "FrmAirConfig_Load", 0, err.Message + err.StackTrace);
            }
        }

          
        #endregion


    }
}
