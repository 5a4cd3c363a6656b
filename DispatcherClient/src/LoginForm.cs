using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ClientConfig;
using ControlFactroy;
using DataCenter;
using LogFileLibrary;

namespace DispatcherClient
{
    /// <summary>
    /// The login window: server address and port, user and password. It starts what the rest of
    /// the run needs (log file, data center, login business), connects, and closes with OK once the
    /// login data has arrived.
    /// </summary>
    public class LoginForm : Form
    {
        // One sink and one processor for the whole process: MessageProcesser gives each queued
        // processor one of its few ordered queues for good.
        private static LoginBusinessSink _loginBusinessSink;
        private static LoginBusinessProcessor _loginBusinessProcessor;
        private static LoginProtocalStack _loginProtocalStack;
        // Keeps the lists up to date for the whole run; its finalizer would unregister it.
        private static DataCenterSink _dataCenterSink;
        private static LogFileWrite _logFileWrite;
        private static bool _isConnected = false;

        private BusinessCenter.BusinessCenter _businessCenter = BusinessCenter.BusinessCenter.GetInstance;
        private int _isFinished = 0;

        private PanelExt pnlTopTitle = new PanelExt();
        private Label lblTitle = new Label();
        private MyButton btnClose = new MyButton();
        private PanelExt pnlMain = new PanelExt();
        private Label lblServerIP = new Label();
        private TextBox txtServerIP = new TextBox();
        private Label lblServerPort = new Label();
        private TextBox txtServerPort = new TextBox();
        private Label lblUserName = new Label();
        private TextBox txtUserName = new TextBox();
        private Label lblPassword = new Label();
        private TextBox txtPassword = new TextBox();
        private TextBox lblInfo = new TextBox();
        private MyButton btnLogin = new MyButton();
        private MyButton btnCancel = new MyButton();

        public LoginForm()
        {
            InitializeComponent();

            AppConfig config = AppConfig.GetInstance;
            string serverIP = config.GetConfigString("ServerIP");
            string serverPort = config.GetConfigString("ServerPort");
            txtServerIP.Text = serverIP == string.Empty ? "127.0.0.1" : serverIP;
            txtServerPort.Text = serverPort == string.Empty ? "61400" : serverPort;
            txtUserName.Text = config.GetConfigString("UserName");

            InitBusiness();
        }

        private void InitializeComponent()
        {
            Font font = AppConfig.GetInstance.BigFontRegular;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(26, 29, 41);
            Padding = new Padding(2, 1, 2, 2);
            ClientSize = new Size(300, 330);
            Name = "LoginForm";
            Text = GlobalFunction.GetInstance.GetLanguageName("LoginTitle");

            pnlTopTitle.BackgroundImage = Properties.Resources.WindowsHeaderM;
            pnlTopTitle.BackColor = Color.FromArgb(62, 66, 115);
            pnlTopTitle.Dock = DockStyle.Top;
            pnlTopTitle.Height = Properties.Resources.WindowsHeaderM.Height;
            lblTitle.Text = Text;
            lblTitle.Font = AppConfig.GetInstance.BigFontBold;
            lblTitle.ForeColor = Color.White;
            lblTitle.BackColor = Color.Transparent;
            lblTitle.AutoSize = true;
            lblTitle.Location = new Point(4, 5);
            btnClose.Name = "btnClose";
            btnClose.BackgroundImage = Properties.Resources.Close;
            btnClose.BackNormalImage = Properties.Resources.Close;
            btnClose.BackMouseOnImage = Properties.Resources.Close_on;
            btnClose.BackMouseDownImage = Properties.Resources.Close_down;
            btnClose.Size = Properties.Resources.Close.Size;
            btnClose.Location = new Point(276, 5);
            btnClose.TabStop = false;
            btnClose.Click += (s, e) => Close();
            pnlTopTitle.Controls.Add(lblTitle);
            pnlTopTitle.Controls.Add(btnClose);

            pnlMain.BackColor = Color.FromArgb(221, 224, 244);
            pnlMain.Dock = DockStyle.Fill;
            AddField(lblServerIP, "LblServerIP", txtServerIP, "txtServerIP", 10, font);
            AddField(lblServerPort, "LblServerPort", txtServerPort, "txtServerPort", 60, font);
            AddField(lblUserName, "LblUserName", txtUserName, "txtUserName", 110, font);
            AddField(lblPassword, "LblPassword", txtPassword, "txtPassword", 160, font);
            txtPassword.PasswordChar = '*';

            lblInfo.Name = "lblInfo";
            lblInfo.BackColor = pnlMain.BackColor;
            lblInfo.ForeColor = ColorTranslator.FromHtml("#ed1c24");
            lblInfo.BorderStyle = BorderStyle.None;
            lblInfo.Multiline = true;
            lblInfo.ReadOnly = true;
            lblInfo.TabStop = false;
            lblInfo.Font = AppConfig.GetInstance.LittleFontRegular;
            lblInfo.SetBounds(14, 210, 270, 34);
            pnlMain.Controls.Add(lblInfo);

            SetButton(btnLogin, "btnLogin", GlobalFunction.GetInstance.GetLanguageName("BtnLogin"), 60);
            SetButton(btnCancel, "btnCancel", GlobalFunction.GetInstance.GetLanguageName("MessageBox_Cancel"), 160);
            btnLogin.Click += new EventHandler(btnLogin_Click);
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnLogin;

            Controls.Add(pnlMain);
            Controls.Add(pnlTopTitle);
        }

        private void AddField(Label label, string key, TextBox textBox, string name, int top, Font font)
        {
            label.Text = GlobalFunction.GetInstance.GetLanguageName(key);
            label.Font = font;
            label.AutoSize = true;
            label.Location = new Point(12, top);
            textBox.Name = name;
            textBox.Font = font;
            textBox.SetBounds(14, top + 20, 270, 24);
            pnlMain.Controls.Add(label);
            pnlMain.Controls.Add(textBox);
        }

        private void SetButton(MyButton button, string name, string text, int left)
        {
            button.Name = name;
            button.Text = text;
            button.Font = AppConfig.GetInstance.BigFontBold;
            button.BackgroundImage = Properties.Resources.btn1;
            button.BackNormalImage = Properties.Resources.btn1;
            button.BackMouseOnImage = Properties.Resources.btn1_on;
            button.BackMouseDownImage = Properties.Resources.btn1_down;
            button.Size = Properties.Resources.btn1.Size;
            button.Location = new Point(left, 250);
            pnlMain.Controls.Add(button);
        }

        /// <summary>
        /// Creates and registers what no other code does: the log file writer, the data center and
        /// the login business (once per process), then listens to the login sink.
        /// </summary>
        private void InitBusiness()
        {
            if (_dataCenterSink == null)
            {
                _logFileWrite = LogFileWrite.GetIntance;
                _dataCenterSink = new DataCenterSink();
                _loginBusinessSink = new LoginBusinessSink(_businessCenter);
                _loginBusinessProcessor = new LoginBusinessProcessor();
                _loginBusinessProcessor.SetBusinessSink(_loginBusinessSink);
                _loginProtocalStack = new LoginProtocalStack();
            }
            _businessCenter.RegisterProtocalStack(_loginProtocalStack);
            _businessCenter.RegisterProcessor(_loginBusinessProcessor);

            _loginBusinessSink.OnSocketConnectStatusEvent += _loginBusinessSink_OnSocketConnectStatusEvent;
            _loginBusinessSink.OnLoginResponseEvent += _loginBusinessSink_OnLoginResponseEvent;
            _loginBusinessSink.OnRequestDataFinish += _loginBusinessSink_OnRequestDataFinish;
        }

        /// <summary>
        /// Unregisters this form's processor and stack; the data center, the log file writer and
        /// the connection stay for the main window.
        /// </summary>
        public void DisposeBusiness()
        {
            _loginBusinessSink.OnSocketConnectStatusEvent -= _loginBusinessSink_OnSocketConnectStatusEvent;
            _loginBusinessSink.OnLoginResponseEvent -= _loginBusinessSink_OnLoginResponseEvent;
            _loginBusinessSink.OnRequestDataFinish -= _loginBusinessSink_OnRequestDataFinish;
            _businessCenter.UnRegisterProcessor(_loginBusinessProcessor);
            _businessCenter.UnRegisterProtocalStack(_loginProtocalStack);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            int port;
            if (txtUserName.Text.Trim() == string.Empty)
            {
                ShowInfo("LoginInputUser");
                return;
            }
            if (txtPassword.Text == string.Empty)
            {
                ShowInfo("LoginInputPwd");
                return;
            }
            if (!int.TryParse(txtServerPort.Text.Trim(), out port))
            {
                ShowInfo("LoginInputPort");
                return;
            }

            AppConfig config = AppConfig.GetInstance;
            config.ServerIP = txtServerIP.Text.Trim();
            config.ServerPort = port;
            config.UserName = txtUserName.Text.Trim();
            config.UserPassword = txtPassword.Text;
            config.SetAppConfigValue("ServerIP", config.ServerIP);
            config.SetAppConfigValue("ServerPort", port.ToString());
            config.SetAppConfigValue("UserName", config.UserName);

            btnLogin.Enabled = false;
            ShowInfo("LoginConnecting");
            if (!_isConnected)
            {
                _isConnected = true;
                _businessCenter.ConnectSocket();
            }
            else
            {
                _businessCenter.ConnectSocketAgain();
            }
        }

        private void ShowInfo(string key)
        {
            lblInfo.Text = GlobalFunction.GetInstance.GetLanguageName(key);
        }

        private void OnUI(MethodInvoker action)
        {
            try
            {
                if (!IsDisposed)
                {
                    BeginInvoke(action);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void _loginBusinessSink_OnSocketConnectStatusEvent(int socketStatus)
        {
            OnUI(() =>
            {
                if (socketStatus == 0)
                {
                    ShowInfo("LoginSent");
                }
                else
                {
                    ShowInfo("LoginDisconnected");
                    btnLogin.Enabled = true;
                }
            });
        }

        private void _loginBusinessSink_OnLoginResponseEvent(string status)
        {
            OnUI(() =>
            {
                if (status == "00")
                {
                    ShowInfo("LoginLoadData");
                }
                else
                {
                    lblInfo.Text = string.Format(GlobalFunction.GetInstance.GetLanguageName("LoginFailed"), status);
                    btnLogin.Enabled = true;
                }
            });
        }

        /// <summary>
        /// Raised on a worker or timer thread, possibly twice: only the first closes the form.
        /// </summary>
        private void _loginBusinessSink_OnRequestDataFinish()
        {
            if (Interlocked.Exchange(ref _isFinished, 1) == 1)
            {
                return;
            }
            AppConfig.ReadPTTRecordList(AppConfig.GetInstance.UserName);
            AppConfig.GetInstance.SetAppConfigValue("IsLogout", "0");
            OnUI(() => DialogResult = DialogResult.OK);
        }

        /// <summary>
        /// Closing without a login ends the program: the business center's threads would keep the
        /// process alive.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult != DialogResult.OK)
            {
                DisposeBusiness();
                _businessCenter.DisposeBusinessCenter();
            }
        }
    }
}
