/*
 * Lets the logged-in user change their password in a small borderless dialog. Save checks the
 * three entries against the password held in AppConfig. It then sends the new password, encrypted
 * with ConvetSecurityCode.EncryptDES, through a MenuFormsBusiness processor registered with the
 * shared BusinessCenter, together with the account GUID and a request id. A low-priority thread
 * started at submit watches for a 15-second timeout, while AccountEditAcknowledge handles the
 * matching reply: it shows success or failure for three seconds, stops the timer thread and closes
 * the form. The click handler, the reply handler and the timer thread share _duringWork,
 * _doSuccess, _starTime and _guid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BusinessCenter;
using ControlFactroy;
using ClientConfig;

namespace DispatcherClient
{
    public partial class ManagePwdFrm : Form,IMenuFormsBusinessSink
    {
        #region  feild
        /// <summary>
        /// Win32 message and command values used by pnlTopTitle_MouseDown to start a window move;
        /// HTCAPTION is also used by WndProc to make clicks look like caption hits.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;


        /// <summary>
        /// ReleaseCapture and SendMessage come from user32 so that a mouse press can be handed over
        /// to the system's own window-move loop.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int IParam);

        private string _appConfigPath = string.Empty;


        //标题绘图工具
        private Font _titleFont;

        //绘图工具
        private Font _font;

        /// <summary>
        /// Filled from the BusinessCenter singleton in InitBusiness; it is null-checked both before
        /// registering and before unregistering.
        /// </summary>
        private BusinessCenter.BusinessCenter _businessCenter = null;
        /// <summary>
        /// The processor and protocol stack belong to this form: they are registered in
        /// InitBusiness and unregistered only in the finalizer.
        /// </summary>
        private MenuFormsBusiness _passWordBusinessProccsor = new MenuFormsBusiness();
        private MenuFormsPrtocalStack _passWordProtcolStack = new MenuFormsPrtocalStack();

        //上一次密码
        private string _LastPwd = string.Empty;
        //提交的新密码
        private string _newPwd = string.Empty;

        //超时处理
        private Thread _thread = null;
        /// <summary>
        /// Set each time a request is sent; TimeCount measures the elapsed time from this value.
        /// </summary>
        private DateTime _starTime = DateTime.MinValue;
        /// <summary>
        /// Seconds TimeCount waits for a reply before it gives up on the request.
        /// </summary>
        private uint _maxTimeOutSec = 15;
        /// <summary>
        /// Set by AccountEditAcknowledge once a reply is handled, whether it reports success or
        /// failure, so that TimeCount no longer treats the request as pending.
        /// </summary>
        private bool _doSuccess = false;
        //是否还在提交数据库进程
        private bool _duringWork = false;
        /// <summary>
        /// Id of the last request sent; replies that carry any other id are ignored.
        /// </summary>
        private string _guid = string.Empty;
        #endregion

        #region 构造函数
        public ManagePwdFrm()
        {
            InitializeComponent();

            //初始化业务
            InitBusiness();

            // Fonts come from the shared AppConfig instance, so the form follows whatever fonts
            // are configured there.
            _font = AppConfig.GetInstance.BigFontRegular;
            _titleFont = AppConfig.GetInstance.BigFontBold;

            //Title
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#1a1d29");
            // Every caption is looked up by key in the plugin language table, under the section
            // name given as the first argument.
            this.lblTilte.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblModifyPwd");
            this.lblTilte.Font = _titleFont;
            //save
            this.btnSure.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Save");
            this.btnSure.Font = _titleFont;
            //Cancel
            this.btnCancel.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Cancel");
            this.btnCancel.Font = _titleFont;
            //oldpwd
            this.lblOldPwd.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblOldPwd");
            //newpwd
            this.lblNewPwd.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblNewPwd");
          
            //pwdagain
            this.lblAgainPwd.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblAgainPwd");
       
            //光标
            this.txtOldPwd.Focus();
     
            // The message area stays hidden until a validation failure or a reply has text to
            // show.
            this.lblInfo.Visible = false;
            this.lblInfo.ForeColor = System.Drawing.ColorTranslator.FromHtml("#ed1c24");

            //更改字体
            this.lblOldPwd.Font = _font;
            this.lblNewPwd.Font = _font;
            this.lblAgainPwd.Font = _font;
            this.lblInfo.Font = AppConfig.GetInstance.LittleFontRegular;
            this.txtOldPwd.Font = _font;
            this.txtNewPwd.Font = _font;
            this.txtAgainPwd.Font = _font;
            // Both buttons start enabled; the reply handler disables them and swaps in the
            // disabled images.
            this.btnSure.Enabled = true;
            this.btnSure.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1;
            this.btnCancel.Enabled = true;
            this.btnCancel.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1;

            //设置按钮大小
            this.btnSure.Size = DispatcherClient.Properties.Resources.btn1.Size;
            // Button and title-bar sizes follow their resource images, so replacing an image also
            // resizes its control.
            this.btnCancel.Size = DispatcherClient.Properties.Resources.btn1.Size;
            this.btnClose.Size = DispatcherClient.Properties.Resources.Close.Size;
            this.pnlTopTitle.Height = global::DispatcherClient.Properties.Resources.WindowsHeaderM.Height;
            // The window has a fixed size, and the positions below are absolute pixels within this
            // layout.
            this.Size = new Size(260, 291);

            //位置
            this.lblOldPwd.Location = new Point(12, 13);
            this.txtOldPwd.Location = new Point(13, 34);
            this.lblNewPwd.Location = new Point(12, 67);
            this.txtNewPwd.Location = new Point(13, 88);
            this.lblAgainPwd.Location = new Point(12, 121);
            this.txtAgainPwd.Location = new Point(13, 142);
    

            // The panel widths of 256 fit inside the 260-pixel window width.
            this.panlMain.Size = new Size(256, 260);
            this.pnlBottom.Size = new Size(256, 63);
            this.pnlTopTitle.Size = new Size(256, 28);
        }

    
        #endregion


        #region 初始化业务逻辑
        /// <summary>
        /// 初始化业务逻辑
        /// </summary>
        private void InitBusiness()
        {
            // The form registers its own processor and stack with the shared hub, so the hub can
            // route the account-update traffic through them.
            _businessCenter = BusinessCenter.BusinessCenter.GetInstance;
            if (_businessCenter != null)
            {
                _businessCenter.RegisterProcessor(_passWordBusinessProccsor);
                _businessCenter.RegisterProtocalStack(_passWordProtcolStack);
            }
            // Hands this form to the processor as the IMenuFormsBusinessSink it implements, so the
            // processor can call back into it.
            _passWordBusinessProccsor.SetITestPluginBusinessSink(this);
            _passWordBusinessProccsor.SetBusinessCenter(this._businessCenter);
        }
        #endregion

        #region 析构函数
        /// <summary>
        ///  析构函数
        /// </summary>
        ~ManagePwdFrm()
        {
            // A finalizer runs at garbage collection, not on Close, so the processor and stack
            // stay registered until then.
            if (_businessCenter != null)
            {
                _businessCenter.UnRegisterProcessor(_passWordBusinessProccsor);
                _businessCenter.UnRegisterProtocalStack(_passWordProtcolStack);
            }
        }
        #endregion

        #region 密码修改应答
        /// <summary>
        /// 密码修改应答
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="userName"></param>
        /// <param name="result"></param>
        public void AccountEditAcknowledge(string guid, string userName, string result)
        {
            try
            {
                // Only the reply to the most recent request is handled; a null guid throws and
                // ends up in the catch, which ignores it.
                if (guid.Equals(_guid))
                {
                    int resultLength = result.Length;
                    // An empty result is ignored, which leaves it to the timeout thread to clear
                    // _duringWork after 15 seconds.
                    if (resultLength > 0)
                    {
                        // The first two characters are the status code and the rest is a
                        // description; for example "00OK" gives "00" and "OK". A one-character
                        // result makes Substring throw, and the catch ignores it.
                        string okOrnot = result.Substring(0, 2);
                        string desc = result.Substring(2, resultLength - 2);
                        //update OK
                        if (okOrnot.Equals("00"))
                        {
                            //密码存入数据库
                            BasicDataContainer.EquipmentList.GetIntance.UserAccountInfo.SetPwd(ConvetSecurityCode.EncryptDES(txtNewPwd.Text.Trim()));
                            // btnSure_Click compares the old-password entry against
                            // AppConfig.UserPassword, so this must hold the new plain text for a
                            // later change to pass that check.
                            AppConfig.GetInstance.UserPassword = txtNewPwd.Text.Trim().ToString();

                            // The UI updates go through Invoke so that they run on the form's own
                            // thread. Disabling both buttons stops any further submit while the
                            // message is shown.
                            MethodInvoker ddd = new MethodInvoker(() =>
                            {
                                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "ConfigSaveSuccess");
                                lblInfo.Visible = true;
                                btnSure.Enabled = false;
                                btnCancel.Enabled = false;
                                btnSure.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1_disable;
                                btnCancel.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1_disable;
                            });
                            this.Invoke(ddd);

                            // The calling thread blocks for three seconds so that the message
                            // stays visible before the form closes.
                            Thread.Sleep(3000);

                            // The request is marked as handled before the timer thread is stopped,
                            // so TimeCount cannot clear _duringWork a second time.
                            _doSuccess = true;
                            _duringWork = false;
                            if (_thread != null)
                            {
                                // The timeout loop never leaves its while(true) on its own, so it
                                // has to be aborted here.
                                _thread.Abort();
                            }

                            //Close form
                            MethodInvoker xed = new MethodInvoker(() =>
                            {
                                this.Close();
                            });
                            // Close is also invoked so that it runs on the form's thread.
                            this.Invoke(xed);
                        }
                        else
                        {
                            // Any status other than "00" counts as failure. The stored password is
                            // left as it was, and the form shows the failure text, then goes
                            // through the same wait, timer stop and close as on success.
                            MethodInvoker ded = new MethodInvoker(() =>
                            {
                                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "PassWordSaveFailed");
                                lblInfo.Visible = true;
                                btnSure.Enabled = false;
                                btnCancel.Enabled = false;
                                btnSure.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1_disable;
                                btnCancel.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1_disable;
                            });
                            this.Invoke(ded);

                            Thread.Sleep(3000);

                            _doSuccess = true;
                            _duringWork = false;
                            if (_thread != null)
                            {
                                _thread.Abort();
                            }

                            //Close form
                            MethodInvoker xed = new MethodInvoker(() =>
                            {
                                this.Close();
                            });
                            this.Invoke(xed);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }
        #endregion

        #region 取消按钮
        /// <summary>
        ///  取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without sending anything.
            this.Close();
        }
        #endregion

        #region 鼠标消息处理

        /// <summary>
        /// 鼠标消息处理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // A left-button press anywhere in the client area is rewritten as a non-client press
            // on the caption, so Windows drags the whole window as if its title bar had been
            // grabbed.
            switch (m.Msg)
            {
                case 0x0201: //鼠标左键按下的消息  
                    m.Msg = 0x00A1; //更改消息为非客户区按下鼠标  
                    m.LParam = IntPtr.Zero; //默认值  
                    m.WParam = new IntPtr(HTCAPTION); //鼠标放在标题栏内 
                    break;
            }
            // Every other message passes through unchanged.
            base.WndProc(ref m);
        }
        #endregion

        #region 关闭按钮
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 窗体移动
        /// <summary>
        /// 窗体移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlTopTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture is released first so that the system move loop can take the mouse;
            // SC_MOVE plus HTCAPTION asks for a move that follows the mouse.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        #endregion

        #region 确定按钮
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // The reference value is the plain-text password held in AppConfig, not the encrypted
            // copy kept in UserAccountInfo.
            _LastPwd = AppConfig.GetInstance.UserPassword;
            // Checks run in order and stop at the first failure, which shows one message. Because
            // the match check comes first, the empty-old-password check is reached only when the
            // stored password is itself empty.
            if (!_LastPwd.Equals(txtOldPwd.Text.Trim()))
            {
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessagPwdError");
                txtOldPwd.Focus();
            }
            else if (txtOldPwd.Text.Trim().Equals(string.Empty))
            {
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessagInpuOldPwd");
                txtOldPwd.Focus();
            }
            else if (txtNewPwd.Text.Trim().Equals(string.Empty))
            {
                lblInfo.Visible = true;
                lblInfo.Text =  AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient","MessagInpuNewPwd");
                txtNewPwd.Focus();
            }
            else if (!txtNewPwd.Text.Trim().Equals(txtAgainPwd.Text.Trim()))
            {
                lblInfo.Visible = true;
                lblInfo.Text =  AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessagPwdNotSame");
                txtAgainPwd.Focus();
            }
            else if (txtNewPwd.Text.Trim().Equals(_LastPwd))
            {
                // The new password must differ from the current one; unlike the other checks, this
                // branch does not move the focus.
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessagPwdNewError");
            }
            else if (txtNewPwd.Text.Trim().Length<4)
            {
                // The minimum is four characters after trimming; for example "abc" is rejected and
                // "abcd" is accepted.
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RulePassword");
                txtNewPwd.Focus();
            }
            else if (txtAgainPwd.Text.Trim().Length<4)
            {
                // The two trimmed entries are already known to be equal at this point, so this
                // check only fails when the new-password length check above has also failed, and
                // that check runs first.
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RulePassword");
                txtAgainPwd.Focus();
            }
            else if (!_duringWork)
            {
                // Set before sending, so while it is true a Save click sends nothing and only
                // repositions the message; a reply or the timeout clears it.
                _duringWork = true;
                _newPwd = txtNewPwd.Text.Trim();

                //更密码改保存
                Hashtable data = new Hashtable();
                // The request carries the account GUID, the encrypted new password and a request
                // id.
                data["AccountGUID"] = BasicDataContainer.EquipmentList.GetIntance.UserAccountInfo.GetUserGUID();
                data["Password"] = ConvetSecurityCode.EncryptDES(txtNewPwd.Text.Trim());
                data["CMDGUID"] = GlobalCommandName.GUID;
                // Kept so that AccountEditAcknowledge can match the reply to this request.
                _guid = data["CMDGUID"].ToString();

                _passWordBusinessProccsor.UpdateAccount_Req(data);

                // The timer starts once the request has been sent, and _doSuccess is reset so the
                // timeout applies to this request.
                _starTime = DateTime.Now;
                _doSuccess = false;
                // A new timer thread starts only when none exists or the previous one has ended; a
                // live thread keeps watching using the updated _starTime.
                if ((_thread == null) || (_thread.ThreadState == ThreadState.Aborted) || (_thread.ThreadState == ThreadState.Stopped))
                {
                    _thread = new Thread(new ThreadStart(TimeCount));
                    _thread.Priority = ThreadPriority.Lowest;
                    _thread.Start();
                }
            }

            #region 调整控件位置
            // The message moves up a few pixels when it wraps: a one-line message sits at y 172,
            // while two or more lines sit at y 167.
            if (lblInfo.Visible)
            {
                // GetLineFromCharIndex at the last index gives a zero-based line number, and
                // adding one turns it into a line count.
                int line = lblInfo.GetLineFromCharIndex(lblInfo.Text.Length) + 1;
                if (line == 1)
                {
                    this.lblInfo.Location = new Point(15, 172);
                }
                else
                {
                    this.lblInfo.Location = new Point(15, 167);
                }
            }
            #endregion
        }
        #endregion

        #region 请求超时处理
        /// <summary>
        /// 请求超时处理
        /// </summary>
        private void TimeCount()
        {
            // Polls roughly every millisecond until it aborts itself or the reply handler aborts
            // it.
            while (true)
            {
                DateTime nowTime = System.DateTime.Now;
                TimeSpan ts = nowTime - _starTime;
                // Acts only after more than 15 seconds without a handled reply. It clears
                // _duringWork so Save can send again, then aborts _thread, which is the thread
                // running this loop.
                if ((ts.TotalSeconds > _maxTimeOutSec) && (!_doSuccess))
                {
                    _duringWork = false;
                    _thread.Abort();
                }
                Thread.Sleep(1);
            }
        }
        #endregion

        #region 限制文本框输入
        /// <summary>
        /// Runs on every edit of the new-password box and filters its text character by character.
        /// </summary>
        private void txtNewPwd_TextChanged(object sender, EventArgs e)
        {
            //限制输入中文
            char[] vsChar = txtNewPwd.Text.ToCharArray();
            string replaceWords = "";
            for (int i = 0; i < vsChar.Length; i++)
            {
                int vsCode = vsChar[i];
                // Codes above 127, which includes Chinese characters, and the space (32) are
                // rejected.
                if (vsCode > 127 || vsCode == 32)
                {
                    vsChar[i] = '\0';
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(vsChar[i].ToString(), @"[!|~|@|$|^|&|*|(|)|\+|{|}|:|“|<|>|?|/|,|;|‘|[|\]|\=|\#]"))
                { 
                    // Inside the brackets the | characters are literals too, so the pipe is
                    // rejected along with the listed symbols. Letters, digits and ASCII symbols
                    // outside the class, such as - _ . %, are let through.
                    vsChar[i] = '\0';
                }
                // Every position is kept, so a rejected character becomes '\0' rather than being
                // dropped; for example "a b" becomes 'a', '\0', 'b'.
                replaceWords += vsChar[i].ToString();
            }
            // The rebuilt string replaces the box's contents on every edit, even when nothing was
            // rejected.
            txtNewPwd.Text = replaceWords;
        }

        /// <summary>
        /// 限制文本框输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtOldPwd_TextChanged(object sender, EventArgs e)
        {
            //限制输入中文
            char[] vsChar = txtOldPwd.Text.ToCharArray();
            // The same filter as in txtNewPwd_TextChanged, applied to the old-password box.
            string replaceWords = "";
            for (int i = 0; i < vsChar.Length; i++)
            {
                int vsCode = vsChar[i];
                if (vsCode > 127 || vsCode == 32)
                {
                    vsChar[i] = '\0';
                }
                else if(System.Text.RegularExpressions.Regex.IsMatch(vsChar[i].ToString(), @"[!|~|@|$|^|&|*|(|)|\+|{|}|:|“|<|>|?|/|,|;|‘|[|\]|\=|\#]"))
                {
                    vsChar[i]='\0';
                }
                replaceWords += vsChar[i].ToString();
            }
            txtOldPwd.Text = replaceWords;
        }

        /// <summary>
        /// 限制文本框输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAgainPwd_TextChanged(object sender, EventArgs e)
        {
            //限制输入中文
            char[] vsChar = txtAgainPwd.Text.ToCharArray();
            // The same filter again, applied to the repeat-password box.
            string replaceWords = "";
            for (int i = 0; i < vsChar.Length; i++)
            {
                int vsCode = vsChar[i];
                if (vsCode > 127 || vsCode == 32)
                {
                    vsChar[i] = '\0';
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(vsChar[i].ToString(), @"[!|~|@|$|^|&|*|(|)|\+|{|}|:|“|<|>|?|/|,|;|‘|[|\]|\=|\#]"))
                {
                    vsChar[i] = '\0';
                }
                replaceWords += vsChar[i].ToString();
            }
            txtAgainPwd.Text = replaceWords;
        }
        #endregion
    }
}
