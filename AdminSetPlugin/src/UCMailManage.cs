/*
 * Edits the mail server settings in two overlapping panels, SMTP sending and POP3 receiving,
 * switched by the two tab buttons. The constructor localizes the texts, builds one login-type
 * table shared by both combo boxes, and fills defaults (port 25, port 110, interval 60). On Load,
 * getMailData copies the stored MailServer values into the controls and Base64-decodes the
 * credentials. controlStaus(false) then locks the fields until EditAudioLink unlocks them. HtData
 * reads the controls back into a Hashtable of "1"/"0" flags, texts, Base64-encoded credentials and
 * MailAccount entries, which the two test buttons pass to the business layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ControlFactroy;
using ClientConfig;
using BasicDataContainer;


namespace AdminSetPlugin
{
    public partial class UCMailManage : UserControl 
    {
        /// <summary>
        /// Cleared and refilled on each read of HtData, and this same instance is put into the
        /// returned Hashtable, so reading HtData again also changes the list a caller already
        /// holds.
        /// </summary>
        private System.Collections.Generic.List<IMailAccount> _listMailAccount = new List<IMailAccount>();
        /// <summary>
        /// Set by getMailData; every entry writes into the same controls, so with several entries
        /// the last one enumerated decides what is shown.
        /// </summary>
        private Dictionary<string, MailServer> _mailList;
        /// <summary>
        /// Bold font from AppConfig; InitLanguageText applies it to labels and MyButton controls,
        /// so it must be assigned before that method runs, as the constructor does.
        /// </summary>
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Stored Base64 form of the SMTP password as loaded by getMailData, not the decoded text
        /// shown in txtPwd.
        /// </summary>
        private string _smtpwd = string.Empty;
        private string _pop3pwd = string.Empty;

        /// <summary>
        /// Only whitespace is trimmed, so the semicolon-separated text comes back as typed, e.g.
        /// "a@x;b@y;" keeps its trailing semicolon.
        /// </summary>
        public string ReceiveAddress
        {
            get { return txtRecipients.Text.Trim(); }
        }

        /// <summary>
        /// Any exception while reading the controls makes this return null, and the test buttons
        /// pass that result on unchanged.
        /// </summary>
        public Hashtable HtData
        {
            get
            {
                try
                {
                    Hashtable ht = new Hashtable();
                    ht["SendAlarmMessage"] = ucChkSendAlarmMessage.Selected ? "1" : "0";
                    ht["SendInputMessage"] = ucChkSendInputMessage.Selected ? "1" : "0";
                    ht["SendOutputMessage"] = ucChkSendOutputMessage.Selected ? "1" : "0";
                    ht["RequireSSL"] = ucChkUseSSL.Selected ? "1" : "0";
                    ht["SMTPServerIP"] = txtSMTPServerIP.Text;
                    ht["SMTPServerPort"] = txtSMTPServerPort.Text;
                    ht["SMTPLoginType"] = cbxSMTPLoginType.ReturnSelectTag;
                    // User names and passwords are trimmed and then Base64-encoded; getMailData
                    // reverses this with changeFrom64Code when it loads them.
                    ht["SMTUserName"] = changePwdCode(txtUserName.Text.Trim());
                    ht["SMTPassword"] = changePwdCode(txtPwd.Text.Trim().ToString());
                    ht["ForwardEmailToRadio"] = ucChkForwardEmailToRadio.Selected ? "1" : "0";
                    ht["POP3RequireSSL"] = ucChkPop3UseSSL.Selected ? "1" : "0";
                    ht["POP3ServerIP"] = txtPOP3ServerIP.Text;
                    ht["POP3ServerPort"] = txtPOP3ServerPort.Text;
                    // The interval is not checked here; getMailData and controlStaus reset it to
                    // "60" when it is empty or outside 60 to 86400.
                    ht["TimeIntervalForCheckNewMessage"] = numInterval.Text.Trim().ToString();
                    ht["POP3LoginType"] = cbxPOP3LoginType.ReturnSelectTag;
                    ht["POP3UserName"] = changePwdCode(txtPopUserName.Text.Trim());
                    ht["POP3Password"] = changePwdCode(txtPopPwd.Text.Trim().ToString());
                    _listMailAccount.Clear();  
                    // Example: "a@x; ;b@y;" splits into "a@x", " ", "b@y" and "". The blank and
                    // empty parts fail the length test, leaving two accounts, and each receiver is
                    // stored untrimmed.
                    string[] allreceiv = txtRecipients.Text.Split(new Char[] { ';' });
                    foreach (string receiver in allreceiv)
                    {
                        if (receiver.Trim().Length > 0)
                        {
                            MailAccount mac = new MailAccount();
                            // Every account gets the same sender taken from txtSender.
                            mac.Sender = txtSender.Text.Trim();
                            mac.Receiver = receiver;
                            _listMailAccount.Add(mac);                           
                        }
                    }
                    ht["MailAccountList"] = _listMailAccount;
                    return ht;
                }
                catch
                {
                    return null;
                }
            }
         }

        #region 顶級上層业务逻辑

        /// <summary>
        /// 保存密码编码的方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string changePwdCode(string str)
        {
            // UTF-8 bytes are turned into Base64 text, e.g. "ab" becomes bytes 0x61 0x62 and then
            // "YWI="; an empty string gives an empty string.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// 反编码方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string changeFrom64Code(string str)
        {
            // Throws FormatException on text that is not valid Base64; in getMailData the catch
            // then stops the loading part-way and sets the interval to "60".
            byte[] bytes = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(bytes);
        }

        #endregion

        public UCMailManage()
        {
            InitializeComponent();

            // Any failure during setup is swallowed, so the control is still created with whatever
            // was set before the error.
            try
            {              
                //设置多语言的字符串
                this.pnlMailTilte.Height = 31;
                // These heights of 31 override the designer's 32, and the POP3 tab width becomes
                // 179 to match the SMTP tab.
                this.pnlGroupType.Size = new Size(359,31);
                this.btnSMTP.Size = new Size(179, 31);
                this.btnPOP3.Size = new Size(179,31);             
                this.btnTestSMT.Size = Resource.btn_sendtestmsg.Size;
                this.btnTestPop3.Size = Resource.btn_sendtestmsg.Size;
                this.btnPOP3.Location = new Point(179, 0);
                _font = AppConfig.GetInstance.BigFontRegular;
                _titleFont = AppConfig.GetInstance.BigFontBold;
                
                // Fonts are fetched first because this call assigns _titleFont to each label and
                // button it localizes.
                InitLanguageText(this.Controls);
                ucChkSendAlarmMessage.SetShowText = GetLanguageName("SendAlarmMessage");
                ucChkSendInputMessage.SetShowText = GetLanguageName("SendInputMessage");
                ucChkSendOutputMessage.SetShowText = GetLanguageName("SendOutputMessage");
                ucChkUseSSL.SetShowText = GetLanguageName("Use SSL");
                ucChkForwardEmailToRadio.SetShowText = GetLanguageName("ForwardEmailToRadio");
                ucChkPop3UseSSL.SetShowText = GetLanguageName("Use SSL");
                // Both panels fill the same area; only their Visible flags decide which tab is
                // shown, and SMTP starts visible.
                this.pnlSMTP.Dock = DockStyle.Fill;
                this.pnlPOP3.Dock = DockStyle.Fill;                
                this.pnlPOP3.Visible = false;
                // One DataTable instance feeds both login-type combos, with IDs "1" to "3" and
                // localized aliases, so any change to its rows shows in both.
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("ID", typeof(string));
                dt1.Columns.Add("Alias", typeof(string));

                DataRow drNew = dt1.NewRow();
                drNew[0] = "1";
                drNew[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "UseAnonymous").ToString();
                dt1.Rows.Add(drNew);
                drNew = dt1.NewRow();
                drNew[0] = "2";
                drNew[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "UseWindowsAuthentication").ToString();
                dt1.Rows.Add(drNew);
                drNew = dt1.NewRow();
                drNew[0] = "3";
                drNew[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "UseSMTPUser").ToString();
                dt1.Rows.Add(drNew);

                cbxSMTPLoginType.NodeColor = Color.White;
                cbxSMTPLoginType.SetComboxShowType(0);
                cbxSMTPLoginType.SetNormalImage = Resource.dropdown1;
                cbxSMTPLoginType.SetInputNormalImage = Resource.dropdown1;
                cbxSMTPLoginType.SetDownImage = Resource.dropdown1;
                cbxSMTPLoginType.SetOnImage = Resource.dropdown1;
                cbxSMTPLoginType.TextFont = _font;
                cbxSMTPLoginType.ShowDataTable = dt1;
                cbxSMTPLoginType.DataType = 255;
                cbxSMTPLoginType.ControlHeight = 24;
                cbxSMTPLoginType.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                cbxSMTPLoginType.SetTxtReadOnly(true);
                cbxSMTPLoginType.BringToFront();

                cbxPOP3LoginType.NodeColor = Color.White;
                cbxPOP3LoginType.SetComboxShowType(0);
                cbxPOP3LoginType.SetNormalImage = Resource.dropdown1;
                cbxPOP3LoginType.SetInputNormalImage = Resource.dropdown1;
                cbxPOP3LoginType.SetDownImage = Resource.dropdown1;
                cbxPOP3LoginType.SetOnImage = Resource.dropdown1;
                cbxPOP3LoginType.TextFont = _font;
                cbxPOP3LoginType.ShowDataTable = dt1;
                cbxPOP3LoginType.DataType = 255;
                cbxPOP3LoginType.ControlHeight = 24;
                cbxPOP3LoginType.SetPnlTopBorderColor = ColorTranslator.FromHtml("#acb3ea");
                cbxPOP3LoginType.SetTxtReadOnly(true);
                cbxPOP3LoginType.BringToFront();
                
                // These defaults stay only when getMailData finds no stored entry, because Load
                // overwrites them otherwise.
                txtSender.Text = "";                
                txtRecipients.Text = "";
                txtSMTPServerPort.Text = "25";
                txtPOP3ServerPort.Text = "110";
                numInterval.Text = "60";
            }
            catch
            {
              
            }
          
        }
       
        //设置多语言
        public void InitLanguageText(Control.ControlCollection parent)
        {
            // Recurses through child controls and uses each control's Name as the language key;
            // types are matched by exact runtime type name, so subclasses of Label are not
            // localized here.
            foreach (Control ctrl in parent)
            {
                if ((ctrl.GetType().Name.Equals("Label") && !ctrl.Text.Trim().Equals("*")) || ctrl.GetType().Name.Equals("MyButton"))
                {
                    ctrl.Text = GetLanguageName(ctrl.Name);
                    ctrl.Font = _titleFont;
                }
                else if (ctrl.Controls.Count > 0)
                {
                    if (!ctrl.GetType().Name.Contains("UCCheckBox") || !ctrl.GetType().Name.Contains("ComBoxControl"))
                    {
                        InitLanguageText(ctrl.Controls);
                    }
                }
            }
            // The recursion above first gives these POP3 labels texts looked up by their own
            // names; here they are overwritten with the SMTP label keys.
            lblPopUserName.Text = GetLanguageName("lblUserName");
            lblPopPwd.Text = GetLanguageName("lblPwd");
            ucChkSendAlarmMessage.SetShowText = GetLanguageName("SendAlarmMessage");
            ucChkSendInputMessage.SetShowText = GetLanguageName("SendInputMessage");
            ucChkSendOutputMessage.SetShowText = GetLanguageName("SendOutputMessage");
            ucChkForwardEmailToRadio.SetShowText = GetLanguageName("ForwardEmailToRadio");
            ucChkPop3UseSSL.SetShowText = GetLanguageName("Use SSL");
            ucChkUseSSL.SetShowText = GetLanguageName("Use SSL");
        }

        /// <summary>
        /// 通过key取语言包的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetLanguageName(string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// Fills every field from the stored mail server entries, then forces the interval into the
        /// range 60 to 86400.
        /// </summary>
        private void getMailData()
        {
            try
            {
                _mailList = MailServerList.GetIntance.GetMailServerList();
                foreach (KeyValuePair<string, MailServer> row in _mailList)
                {
                    ucChkSendAlarmMessage.Selected = row.Value.SendAlarmMessage == "1"?true:false;
                    ucChkSendInputMessage.Selected = row.Value.SendInputMessage == "1" ? true : false;
                    ucChkSendOutputMessage.Selected = row.Value.SendOutputMessage == "1" ? true : false;
                    ucChkUseSSL.Selected = row.Value.RequireSSL == "1" ? true : false;
                    ucChkForwardEmailToRadio.Selected = row.Value.ForwardEmailToRadio == "1" ? true : false;
                    ucChkPop3UseSSL.Selected = row.Value.POP3RequireSSL == "1"?true:false;
                    txtSMTPServerIP.Text = row.Value.SMTPServerIP;
                    txtSMTPServerPort.Text = row.Value.SMTPServerPort;
                    // TreeDoubleClick is switched on only around SetTxtContent; the combo is set
                    // to the "UseSMTPUser" text with ID "3", whatever login type is stored.
                    cbxSMTPLoginType.TreeDoubleClick = true;
                    cbxSMTPLoginType.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "UseSMTPUser").ToString(), "3");
                    cbxSMTPLoginType.TreeDoubleClick = false;
                    txtUserName.Text = changeFrom64Code(row.Value.SMTUserName);
                    txtPwd.Text = changeFrom64Code(row.Value.SMTPassword);
                    _smtpwd = row.Value.SMTPassword;
                    _pop3pwd = row.Value.POP3Password;

                    // Rebuilt by appending each non-empty receiver plus ";", e.g. "a@x" and "b@y"
                    // give "a@x;b@y;", which HtData splits back apart; the sender box ends with
                    // the last account's sender.
                    txtRecipients.Text = "";
                    List<IMailAccount> listTemp = row.Value.GetMailAccountList();
                    foreach (IMailAccount mail in listTemp)
                    {
                            txtSender.Text = mail.Sender;
                            if (!(mail.Receiver.Equals(string.Empty)))
                                txtRecipients.Text += mail.Receiver +";";
                    }
                    txtPOP3ServerIP.Text = row.Value.POP3ServerIP;
                    txtPOP3ServerPort.Text = row.Value.POP3ServerPort;
                    cbxPOP3LoginType.TreeDoubleClick = true;
                    cbxPOP3LoginType.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "UseSMTPUser").ToString(), "3");
                    cbxPOP3LoginType.TreeDoubleClick = false;
                    txtPopUserName.Text = changeFrom64Code(row.Value.POP3UserName);
                    txtPopPwd.Text = changeFrom64Code(row.Value.POP3Password);
                    // An empty or blank stored interval falls back to "60" here, before the range
                    // check below.
                    if (row.Value.TimeIntervalForCheckNewMessage.Trim().Length > 0)
                    {
                        numInterval.Text = row.Value.TimeIntervalForCheckNewMessage.ToString();
                    }
                    else
                    {
                        numInterval.Text = "60";
                    }
                }
                // Examples: "30" and "90000" both become "60", while "120" is kept; non-numeric
                // text makes int.Parse throw, and the catch also sets "60".
                if (this.numInterval.Text.Trim().Length <= 0)
                {
                    this.numInterval.Text = "60";
                }
                else if (int.Parse(this.numInterval.Text.Trim()) < 60 || int.Parse(this.numInterval.Text.Trim()) > 86400)
                {
                    this.numInterval.Text = "60";
                }
            }
            catch
            {
                this.numInterval.Text = "60";
                return;
            }
        }

        /// <summary>
        /// Shows the SMTP panel and swaps the tab images; the selected tab's text colour (172, 179,
        /// 234) is the same colour that btnPOP3_Click writes as "#acb3ea".
        /// </summary>
        private void btnSMTP_Click(object sender, EventArgs e)
        {
            this.pnlSMTP.Visible = true;
            this.pnlPOP3.Visible = false;
            this.btnSMTP.BackgroundImage = Resource.tab_select;
            this.btnPOP3.BackgroundImage = Resource.tab_unselect;
            this.btnPOP3.ForeColor = Color.FromArgb(26, 29, 41);
            this.btnSMTP.ForeColor = Color.FromArgb(172, 179, 234);
        }

        private void btnPOP3_Click(object sender, EventArgs e)
        {
            this.pnlSMTP.Visible = false;
            this.pnlPOP3.Visible = true;
            this.btnPOP3.BackgroundImage = Resource.tab_select;
            this.btnSMTP.BackgroundImage = Resource.tab_unselect;
            this.btnSMTP.ForeColor = Color.FromArgb(26, 29, 41);
            this.btnPOP3.ForeColor = ColorTranslator.FromHtml("#acb3ea");
        }
       
        /// <summary>
        /// Unlocks both panels for editing by calling controlStaus(true).
        /// </summary>
        public void EditAudioLink()
        {
            controlStaus(true); 
        }
        
        /// <summary>
        /// Switches the Enabled state of every direct child of both panels; UCCheckBoxS children
        /// also get SetEnable, and the test buttons get the matching normal or grey image and text
        /// colour.
        /// </summary>
        public  void controlStaus(bool flag)
        {
            foreach (Control ctrl in this.pnlSMTP.Controls)
            {
                if (ctrl.GetType().Name.Equals("UCCheckBoxS"))
                {
                    UCCheckBoxS cb = (UCCheckBoxS)ctrl;
                    cb.Enabled = flag;
                    cb.SetEnable(flag);
                }
                else
                {
                    ctrl.Enabled = flag;
                }
            }
            foreach (Control ctrl in this.pnlPOP3.Controls)
            {
                if (ctrl.GetType().Name.Equals("UCCheckBoxS"))
                {
                    UCCheckBoxS cb = (UCCheckBoxS)ctrl;
                    cb.Enabled = flag;
                    cb.SetEnable(flag);
                }
                else
                {
                    ctrl.Enabled = flag;
                }
            }

            if (!flag)
            {

                this.btnTestSMT.BackgroundImage = Resource.btn_sendtestmsg_disable;
                this.btnTestPop3.BackgroundImage = Resource.btn_sendtestmsg_disable;
                this.btnTestPop3.ForeColor = Color.FromArgb(115, 119, 147);
                this.btnTestSMT.ForeColor = Color.FromArgb(115, 119, 147);
            }
            else if (flag)
            {
                this.btnTestSMT.BackgroundImage = Resource.btn_sendtestmsg;
                this.btnTestPop3.BackgroundImage = Resource.btn_sendtestmsg;
                this.btnTestPop3.ForeColor = Color.FromArgb(26, 29, 41);
                this.btnTestSMT.ForeColor = Color.FromArgb(26, 29, 41);
                
            }
      
            // Both login-type combos are disabled and given the disabled dropdown image whatever
            // flag is passed.
            cbxPOP3LoginType.Enabled = false;
            cbxSMTPLoginType.Enabled = false;
            cbxPOP3LoginType.SetDisableImg(Resource.dropdown1_disable);
            cbxSMTPLoginType.SetDisableImg(Resource.dropdown1_disable);
            // Same interval range check as in getMailData, run on every lock or unlock.
            if (this.numInterval.Text.Trim().Length <= 0)
            {
                this.numInterval.Text = "60";
            }
            else if (int.Parse(this.numInterval.Text.Trim()) < 60 || int.Parse(this.numInterval.Text.Trim()) > 86400)
            {
                this.numInterval.Text = "60";
            }
        }
       
        

        /// <summary>
        /// Sends the current settings for a receive test, then disables the button; in this class
        /// only controlStaus(true) enables it again.
        /// </summary>
        private void btnTestPop3_Click(object sender, EventArgs e)
        {
            Configuration.settingPluginBusiness.MailServerReceivingTestRequest(this.HtData);
            btnTestPop3.Enabled = false;
            this.btnTestPop3.BackgroundImage = Resource.btn_sendtestmsg_disable;
            this.btnTestPop3.ForeColor = Color.FromArgb(115, 119, 147);
        }

        /// <summary>
        /// Sends the current settings for a send test and greys out the button in the same way as
        /// the POP3 test.
        /// </summary>
        private void btnTestSMT_Click(object sender, EventArgs e)
        {
            Configuration.settingPluginBusiness.MailServerSendingTestRequest(this.HtData);
            this.btnTestSMT.Enabled = false;
            this.btnTestSMT.BackgroundImage = Resource.btn_sendtestmsg_disable;
            this.btnTestSMT.ForeColor = Color.FromArgb(115, 119, 147);
        }

        /// <summary>
        /// Loads the stored data before locking the controls; the lock call also checks the
        /// interval once more.
        /// </summary>
        private void UCMailManage_Load(object sender, EventArgs e)
        {
            getMailData();
            controlStaus(false);
        }

        /// <summary>
        /// Turns IME input off and accepts only digits and backspace (char 8); with the designer's
        /// MaxLength of 5 the port can have up to five digits.
        /// </summary>
        private void txtSMTPServerPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtSMTPServerPort.ImeMode = ImeMode.Off;
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9') || (e.KeyChar == 8))
            { e.Handled = false; }
            else
            { e.Handled = true; }
        }

        private void txtPOP3ServerPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtPOP3ServerPort.ImeMode = ImeMode.Off;
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9') || (e.KeyChar == 8))
            { e.Handled = false; }
            else
            { e.Handled = true; }
        }

        private void numInterval_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The tooltip text is looked up again from the language pack on every mouse enter.
        /// </summary>
        private void numInterval_MouseEnter(object sender, EventArgs e)
        {
            this.mailtoolTip.SetToolTip(this.numInterval, GetLanguageName("mailnumIntervalRule").ToString());
        }

        /// <summary>
        /// Uses the same digit and backspace filter as the port boxes; the 60 to 86400 range is
        /// applied only by the checks in getMailData and controlStaus.
        /// </summary>
        private void numInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            numInterval.ImeMode = ImeMode.Off;
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9') || (e.KeyChar == 8))
            { e.Handled = false; }
            else
            { e.Handled = true; }
        }

        /// <summary>
        /// Shows the localized recipient-format hint, looked up again on each mouse enter.
        /// </summary>
        private void txtRecipients_MouseEnter(object sender, EventArgs e)
        {
            this.mailtoolTip.SetToolTip(this.txtRecipients, GetLanguageName("ReceiveaddressFormat").ToString());
        }
    }
}
