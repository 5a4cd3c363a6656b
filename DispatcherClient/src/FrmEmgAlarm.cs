/*
 * A borderless strip showing one radio's emergency alarm: its alias, the alarm time and, when the
 * alarm is being handled, who holds it. The constructor and SetAlarmState apply the same state
 * rule. In state "4" the handler label is shown, and the icon and Done button appear only for the
 * holder or when Role is 0; any other state shows them always. Clicking Done sends an
 * AlarmPluginBusinessData through the shared business center: EmgState "4" to take the alarm, or
 * "0" to finish one already taken. Mouse handlers set a shared AppConfig flag and may ask for the
 * emergency list to be moved out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClientConfig;
using BasicDataContainer;
using BusinessCenter;
using ControlFactroy;
using System.Collections;
using System.Threading;

namespace DispatcherClient
{
    public partial class FrmEmgAlarm : ImageDlgBase
    {
        /// <summary>
        /// Singleton business center that carries every outgoing alarm command; it is set in the
        /// constructor.
        /// </summary>
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Radio alias captured at construction and sent as RadioAlias when Done is clicked.
        /// </summary>
        private string _radioName = string.Empty;
        private string _lockerName = string.Empty;
        private string className = "DispatcherClient.FrmEmgAlarm.";

        public FrmEmgAlarm(string emgState, string radioid, string radioName, int width, string strDateTime, string lockerName)
        {
            DlgBgImg = Properties.Resources.emergency_bg_M;
            DlgBgImgLeft = Properties.Resources.emergency_bg_L;
            DlgBgImgRight = Properties.Resources.emergency_bg_R;
            // Integer division: a width of 647 gives 637 / 29 = 21.
            DlgBgImgCount = (width - 10) / 29;//背景图过窄，宽度修改时在(width-10)修改
            MyButtonForeColor = Color.Black;
            MyButtonTextX = 20;
            MyButtonTextY = 6;
            InitializeComponent();
            try
            {
                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
                Width = width;
                // The form's Name holds the radio ID, which btnDone_Click sends as RadioID.
                Name = radioid;
                Font f = new Font("Arial", AppConfig.GetInstance.BigFontRegular.Size, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
                lblAlarmInfo.Text = radioName;
                lblEmgTime.Text = strDateTime;
                btnDone.Text = " " + AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "btnDoneText_Receive").ToString();
                _radioName = radioName;
                _lockerName = lockerName;
                pictureBoxEmg.Location = new Point(20, 9);
                lblAlarmInfo.Location = new Point(63, 13);
                // Layout is computed from the final Width. With width 647 the button sits at x
                // 554, the time label ends 30 px left of it, and the receive label starts at 554 /
                // 2 + 20 = 297.
                btnDone.Location = new Point(Width - 93, 9);
                lblEmgTime.Location = new Point(btnDone.Location.X - 30 - lblEmgTime.Width, 13);
                lblReceive.Location = new Point((Width - 93) / 2 + 20,13);
                bool bShow = false;
                // The state is kept on the button so the click handler can pick which message to
                // send.
                btnDone.Tag = emgState;
                if (emgState == "4")
                {
                    //对讲机为接警状态（有坐席在处理预警）
                    lblReceive.Visible = true;
                    string strTempText = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "callhandle");
                    lblReceive.Text = string.Format("{0}{1}",strTempText, lockerName);
                    btnDone.Text = " " + AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "btnDoneText_Do").ToString();
                    //处理中的用户是否是当前用户
                    if (AppConfig.GetInstance.UserName.Equals(lockerName))
                    {
                        bShow = true;
                    }
                    else
                    {
                        bShow = false;
                    }
                }
                else
                {
                    lblReceive.Visible = false;
                    bShow = true;
                }
                // Role 0 overrides the locker check and always shows the icon and button.
                if (AppConfig.GetInstance.Role == 0)
                {
                    bShow = true;
                }
                pictureBoxEmg.Visible = bShow;
                btnDone.Visible = bShow;
            }
            catch (Exception ex)
            {
                // A failure is only logged, so the form can still appear with some labels or
                // positions not set.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("FrmEmgAlarm", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The form's Tag supplies EmgGUID. Both send methods call ToString on it, so Tag must be
        /// non-null before Done is clicked.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            // IsShow, RadioID, GUID, RadioAlias, AlarmType
            Hashtable ht = new Hashtable();
            ht["IsShow"] = "0";
            ht["RadioID"] = Name;
            ht["EmgGUID"] = Tag;
            ht["RadioAlias"] = _radioName;
            ht["AlarmType"] = "255";
            // Tag "4" means the alarm is already taken, so the click finishes it with EmgState
            // "0". Any other state takes it with EmgState "4".
            if (btnDone.Tag != null && btnDone.Tag.ToString() == "4")
            {
                SendBusinessData(ht, "EmgAlarmNoticeFromClient"); 
            }
            else
            {
                SendReceiveAlarmInfo(ht, "EmgAlarmNoticeFromClient");
            }
            
        }

        /// <summary>
        /// Repeats the constructor's visibility rule so that a live strip can follow state changes
        /// without being rebuilt.
        /// </summary>
        public void SetAlarmState(string emgState, string lockerName)
        {
            bool bShow = false;
            btnDone.Tag = emgState;
            if (emgState == "4")
            {
                lblReceive.Visible = true;
                string strTempText = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "callhandle");
                lblReceive.Text = string.Format("{0}{1}", strTempText, lockerName);
                btnDone.Text = " " + AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "btnDoneText_Do").ToString();
                if (AppConfig.GetInstance.UserName.Equals(lockerName))
                {
                    bShow = true;
                }
                else
                {
                    bShow = false;
                }
            }
            else
            {
                lblReceive.Visible = false;
                bShow = true;
            }
            if (AppConfig.GetInstance.Role == 0)
            {
                bShow = true;
            }
            pictureBoxEmg.Visible = bShow;
            btnDone.Visible = bShow;
        }

        /// <summary>
        /// Sends EmgState "4", naming the current user as UnLocker with the local time, to take the
        /// alarm.
        /// </summary>
        public void SendReceiveAlarmInfo(Hashtable ht, string commandname)
        {
            AlarmPluginBusinessData m_BusinessData = new AlarmPluginBusinessData();
            m_BusinessData.SetCommandGUID(GlobalCommandName.GUID);
            m_BusinessData.SetCommandName(commandname);
            m_BusinessData.IsShow = ht["IsShow"].ToString();
            m_BusinessData.RadioID = ht["RadioID"].ToString();
            m_BusinessData.EmgGUID = ht["EmgGUID"].ToString();
            m_BusinessData.RadioAlias = ht["RadioAlias"].ToString();
            m_BusinessData.AlarmType = ht["AlarmType"].ToString();
            m_BusinessData.EmgState = "4";
            m_BusinessData.UnLocker = AppConfig.GetInstance.UserName;
            m_BusinessData.UnAlarmDateTime = DateTime.Now.ToString();
            _pBusinessCenter.ProcessBusinessData(m_BusinessData);
        }

        /// <summary>
        /// Same payload as SendReceiveAlarmInfo except EmgState "0", which finishes a taken alarm.
        /// </summary>
        public void SendBusinessData(Hashtable ht, string commandname)
        {
            AlarmPluginBusinessData m_BusinessData = new AlarmPluginBusinessData();
            m_BusinessData.SetCommandGUID(GlobalCommandName.GUID);
            m_BusinessData.SetCommandName(commandname);
            m_BusinessData.IsShow = ht["IsShow"].ToString();
            m_BusinessData.RadioID = ht["RadioID"].ToString();
            m_BusinessData.EmgGUID = ht["EmgGUID"].ToString();
            m_BusinessData.RadioAlias = ht["RadioAlias"].ToString();
            m_BusinessData.AlarmType = ht["AlarmType"].ToString();
            m_BusinessData.EmgState = "0";
            m_BusinessData.UnLocker = AppConfig.GetInstance.UserName;
            m_BusinessData.UnAlarmDateTime = DateTime.Now.ToString();
            _pBusinessCenter.ProcessBusinessData(m_BusinessData);
        }

        private void FrmEmgAlarm_MouseLeave(object sender, EventArgs e)
        {
            // Clears the shared flag that MouseMove sets while the pointer is over this strip.
            AppConfig.GetInstance.IsChangeEmgList = false;
        }

        private void FrmEmgAlarm_MouseMove(object sender, MouseEventArgs e)
        {
            AppConfig.GetInstance.IsChangeEmgList = true;
            // While the emergency panel is hidden, each mouse move over the strip sends another
            // MoveEmgListOut.
            if (!AppConfig.GetInstance.IsShowEmgPnl)
            {
                AlarmPluginBusinessData m_BusinessData = new AlarmPluginBusinessData();
                m_BusinessData.SetCommandGUID(GlobalCommandName.GUID);
                m_BusinessData.SetCommandName("MoveEmgListOut");
                _pBusinessCenter.ProcessBusinessData(m_BusinessData);
                // Runs on the UI thread, so every such move blocks the form for 50 ms.
                Thread.Sleep(50);
            }
        }

        private void FrmEmgAlarm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }


    }
}
