/*
 * Lets the logged-in account pick a new call ID, checks it locally, and sends the change through a
 * MenuFormsBusiness processor that is registered with the shared BusinessCenter singleton. The
 * form is given to that processor as its sink, and replies arrive in AccountEditAcknowledge. That
 * method may run off the UI thread, so it uses Invoke. A reply is matched to the request by the
 * command GUID kept in _guid. Registration happens in the constructor, and unregistration happens
 * only in the finalizer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BusinessCenter;
using ClientConfig;

namespace DispatcherClient
{
    /// <summary>
    /// The menu's Change call ID: the login account's new call ID, sent as "Update Account CallID";
    /// the server's "Account Edit Acknowledge" shows on the result line ("07": the ID is used by a
    /// radio or an account).
    /// </summary>
    public partial class ManageCallIDFrm : Form, IMenuFormsBusinessSink
    {
        #region  feild
        /// <summary>
        /// Set in InitBusiness; if GetInstance returns null, registration is skipped but the
        /// processor is still handed that null center.
        /// </summary>
        private BusinessCenter.BusinessCenter _businessCenter = null;
        private MenuFormsBusiness _callIDBusinessProccsor = new MenuFormsBusiness();
        private MenuFormsPrtocalStack _callIDProtcolStack = new MenuFormsPrtocalStack();

        //提交的新呼号
        private string _newCallID = string.Empty;
        /// <summary>
        /// Command GUID of the request sent by the last Save; replies carrying any other guid are
        /// ignored.
        /// </summary>
        private string _guid = string.Empty;
        #endregion

        #region 构造函数
        public ManageCallIDFrm()
        {
            // Must run first, because the lines below set properties on the controls it creates.
            InitializeComponent();

            //初始化业务
            InitBusiness();

            //Title
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#1a1d29");
            this.lblTilte.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblModifyCallID");
            this.lblTilte.Font = AppConfig.GetInstance.BigFontBold;
            //save
            this.btnSure.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Save");
            this.btnSure.Font = AppConfig.GetInstance.BigFontBold;
            //Cancel
            this.btnCancel.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Cancel");
            this.btnCancel.Font = AppConfig.GetInstance.BigFontBold;
            //new call ID
            this.lblNewCallID.Text = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "LblNewCallID");
            this.lblNewCallID.Font = AppConfig.GetInstance.BigFontRegular;
            this.txtNewCallID.Font = AppConfig.GetInstance.BigFontRegular;

            // Hidden until a validation error or a server reply gives it text.
            this.lblInfo.Visible = false;
            this.lblInfo.ForeColor = System.Drawing.ColorTranslator.FromHtml("#ed1c24");
            this.lblInfo.Font = AppConfig.GetInstance.LittleFontRegular;

            //设置按钮大小
            this.btnSure.Size = DispatcherClient.Properties.Resources.btn1.Size;
            // Each button takes the size of its background bitmap so the image fits exactly.
            this.btnCancel.Size = DispatcherClient.Properties.Resources.btn1.Size;
            this.btnClose.Size = DispatcherClient.Properties.Resources.Close.Size;
            this.pnlTopTitle.Height = global::DispatcherClient.Properties.Resources.WindowsHeaderM.Height;
        }
        #endregion

        #region 初始化业务逻辑
        private void InitBusiness()
        {
            _businessCenter = BusinessCenter.BusinessCenter.GetInstance;
            if (_businessCenter != null)
            {
                _businessCenter.RegisterProcessor(_callIDBusinessProccsor);
                _businessCenter.RegisterProtocalStack(_callIDProtcolStack);
            }
            _callIDBusinessProccsor.SetITestPluginBusinessSink(this);
            _callIDBusinessProccsor.SetBusinessCenter(this._businessCenter);
        }
        #endregion

        #region 析构函数
        /// <summary>
        /// Runs only when the garbage collector finalizes the form, so the processor and stack stay
        /// registered after Close until then.
        /// </summary>
        ~ManageCallIDFrm()
        {
            if (_businessCenter != null)
            {
                _businessCenter.UnRegisterProcessor(_callIDBusinessProccsor);
                _businessCenter.UnRegisterProtocalStack(_callIDProtcolStack);
            }
        }
        #endregion

        #region 呼号修改应答
        /// <summary>
        /// 呼号修改应答: saved, the form closes after 3 s; refused, it stays for another ID.
        /// </summary>
        public void AccountEditAcknowledge(string guid, string userName, string result)
        {
            try
            {
                // Only the first two characters are the status code, so a result of "07..."
                // becomes "07"; shorter results or foreign guids show nothing.
                if (guid.Equals(_guid) && result.Length >= 2)
                {
                    string okOrnot = result.Substring(0, 2);
                    //update OK
                    if (okOrnot.Equals("00"))
                    {
                        // The account info is updated before the UI changes, so other code sees
                        // the new ID as soon as success is shown.
                        BasicDataContainer.EquipmentList.GetIntance.UserAccountInfo.SetCallID(_newCallID);
                    }
                    MethodInvoker ddd = new MethodInvoker(() =>
                    {
                        lblInfo.Text = okOrnot.Equals("00") ? AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "ConfigSaveSuccess")
                            : okOrnot.Equals("07") ? AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RuleExistCallID")
                            : AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "CallIDSaveFailed");
                        lblInfo.Visible = true;
                        // On success both buttons are disabled so nothing else can be sent during
                        // the wait; on any other code they stay enabled for another try.
                        btnSure.Enabled = !okOrnot.Equals("00");
                        btnCancel.Enabled = !okOrnot.Equals("00");
                    });
                    // Invoke waits until the UI update has run; the Sleep that follows blocks this
                    // calling thread, not the UI thread.
                    this.Invoke(ddd);

                    if (okOrnot.Equals("00"))
                    {
                        Thread.Sleep(3000);
                        //Close form
                        this.Invoke(new MethodInvoker(() => this.Close()));
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }
        #endregion

        #region 取消按钮
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 确定按钮
        /// <summary>
        /// 确定按钮: the call ID is a number from 1 to 16776415, as the settings' account page
        /// checks it; the server checks that it is free.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            int callID;
            // The text is trimmed before parsing, so " 123 " passes, while "0", "-5", "16776416"
            // or non-numeric text fail; MaxLength 8 caps what can be typed.
            if (!int.TryParse(txtNewCallID.Text.Trim(), out callID) || callID <= 0 || callID > 16776415)
            {
                lblInfo.Visible = true;
                lblInfo.Text = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RuleCallID");
                txtNewCallID.Focus();
            }
            else
            {
                // The trimmed text is stored rather than callID, so "0042" is sent exactly as
                // typed.
                _newCallID = txtNewCallID.Text.Trim();
                lblInfo.Visible = false;

                //呼号修改保存
                Hashtable data = new Hashtable();
                data["AccountGUID"] = BasicDataContainer.EquipmentList.GetIntance.UserAccountInfo.GetUserGUID();
                data["RadioID"] = _newCallID;
                data["CMDGUID"] = GlobalCommandName.GUID;
                // Kept so that AccountEditAcknowledge can recognise the reply to this request.
                _guid = data["CMDGUID"].ToString();

                _callIDBusinessProccsor.UpdateAccountCallID_Req(data);
            }
        }
        #endregion
    }
}
