/*
 * Tracks emergency radio alarms for the plugin and keeps an alarm sound repeating while one is
 * open. One shared instance comes from GetInstance. Its constructor asks for the open-alarm list,
 * reads it back from EmgAlarmList and, if any alarm exists, raises the first one as new. The
 * business layer then calls the IAlarmPluginBusinessSink methods: broadcasts open alarms, lock and
 * unlock replies close them, and the two notice methods send the operator's take or handle request
 * through IAlarmPluginBusiness. Each path goes through OnEmgNoticeEvent, which on the UI thread
 * starts or stops a background thread that sends StartPlayEmgVoice every 30 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ClientConfig;

using BusinessCenter;
using MessageCenter;
using BasicDataContainer;
using System.Threading;

namespace AlarmPlugin
{
    public partial class UCAlarmPnl : UserControl, IAlarmPluginBusinessSink
    {
        /// <summary>
        /// Guards creation of the single shared instance in GetInstance.
        /// </summary>
        private static object _Lock = new object();
        private static UCAlarmPnl _myControl = null;

        private AlarmPlugin myPlugin;
        private IBusinessCenter _pBusinessCenter;


        /// <summary>
        /// Loop flag for the sound thread: false while an alarm is open, set true to end the loop.
        /// It is written only inside the Invoke blocks on the UI thread.
        /// </summary>
        private bool _emgDone = true;
        private Thread _threadEmgVoicPlay;
        /// <summary>
        /// Set when a new sound thread starts, so that its first loop pass plays at once instead of
        /// waiting out the 30-second gap.
        /// </summary>
        private bool _newStar = false;

        /// <summary>
        /// Time of the last StartPlayEmgVoice. MinValue makes the first gap far larger than 30
        /// seconds.
        /// </summary>
        private DateTime _playStarTime = DateTime.MinValue;
        private DateTime _alarmStarTime = DateTime.MinValue;
        private DateTime _showStarTime = DateTime.MinValue;

        /// <summary>
        /// Time and alias of the most recent alarm raised here. The two notice methods put these
        /// values into their requests, whatever radio those requests name.
        /// </summary>
        private string _alarmTime = string.Empty;
        private string _radioName = string.Empty;
        private string _guid = string.Empty;

        private string className = "AlarmPlugin.UCAlarmPnl.";

        /// <summary>
        /// Static, so it holds the business object of the last constructed control; the instance
        /// methods call through it.
        /// </summary>
        public static IAlarmPluginBusiness pluginBusiness = null;

        public UCAlarmPnl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Builds the shared instance. The plugin must supply a non-null business object, because
        /// the list request goes out through it at once.
        /// </summary>
        public UCAlarmPnl(AlarmPlugin my)
        {
            InitializeComponent();
            // The handle is made here, on the creating (UI) thread: an open alarm found below
            // starts its sound through this control's Invoke.
            CreateControl();
            this.myPlugin = my;

            this._pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

            pluginBusiness = myPlugin.GetAlarmPluginBusiness();

            // 获取查询命令的GUID，系统级别
            _guid = GlobalCommandName.GUID;
            // Stores the query GUID and the alarm-query flag in the app config before the request
            // is sent.
            AppConfig.GetInstance.TempGUID = _guid;
            AppConfig.GetInstance.IsAlarmQuery = true;
            pluginBusiness.EmergencyAlarmListRequest(_guid);

            // 延时文件返回
            Thread.Sleep(200);

            // 获取现有的数据转换成DataTable
            DataTable dt = SetEmgDataToDataTable();

            //报警显示
            if (dt.Rows.Count > 0)
            {
                // Only row 0 is raised, so other open alarms are not sounded here. The columns
                // follow SetEmgDataToDataTable: 1 is the radio id, 2 the alias, 3 the formatted
                // time and 4 the alarm GUID.
                _alarmTime = dt.Rows[0][3].ToString();
                _radioName = dt.Rows[0][2].ToString();
                AlarmEvent ev = new AlarmEvent();
                ev.RadioID = dt.Rows[0][1].ToString();
                ev.IsAreaAlarm = false;
                ev.IsHandled = false;
                OnEmgNoticeEvent(ev);
                // Posts the notice for that alarm with show "1" and state "1", as a broadcast
                // does.
                SendUnLockBusinessData(dt.Rows[0][4].ToString(),"1","1");
            }
        }

        /// <summary>
        /// 发送紧急报警列表
        /// </summary>
        public void EmgListQueryRequest()
        {
            // 获取查询命令的GUID，系统级别
            string guid = GlobalCommandName.GUID;
            // Sends the same request as the constructor but leaves IsAlarmQuery untouched and
            // reads nothing back; results arrive later through the sink methods.
            AppConfig.GetInstance.TempGUID = guid;
            pluginBusiness.EmergencyAlarmListRequest(guid);
        }

        /// <summary>
        /// The first call's plugin builds the control. Later calls return that control and ignore
        /// their argument.
        /// </summary>
        public static UCAlarmPnl GetInstance(AlarmPlugin my)
        {
            lock (_Lock)
            {
                if (_myControl == null)
                {
                    _myControl = new UCAlarmPnl(my);
                }

                return _myControl;
            }

        }
        /// <summary>
        /// 得到当前的紧急报警列表，并且转换成DataTable
        /// </summary>
        private DataTable SetEmgDataToDataTable()
        {
            // Takes a snapshot of the current open alarms, keyed by string. A null list gives a
            // null table.
            Dictionary<string, EmgAlarmInfo> dictEmg = EmgAlarmList.GetIntance.GetEmgAlarmList();
            DataTable dt = null;
            if (dictEmg != null)
            {
                dt = new DataTable();
                dt.Columns.Add("SerialNO", typeof(string));
                dt.Columns.Add("RadioId", typeof(string));
                dt.Columns.Add("RadioAlias", typeof(string));
                dt.Columns.Add("AlarmDatetime", typeof(string));
                dt.Columns.Add("EmgGUID", typeof(string));
                dt.Columns.Add("MasterGUID", typeof(string));

                DataRow dr;
                foreach (KeyValuePair<string, EmgAlarmInfo> _m in dictEmg)
                {
                    dr = dt.NewRow();
                    // Serial numbers count from 1, because Rows.Count is read before the row is
                    // added: the third alarm gets "3".
                    dr[0] = (dt.Rows.Count + 1).ToString();
                    dr[1] = _m.Value.RadioID;
                    dr[2] = _m.Value.RadioAlias;
                    // DateTime.Parse uses the current culture and throws on text it cannot read.
                    // The result is reformatted to a fixed 24-hour pattern.
                    dr[3] = DateTime.Parse(_m.Value.AlarmDatetime).ToString("yyyy-MM-dd HH:mm:ss");
                    dr[4] = _m.Value.EmgGUID;
                    dr[5] = _m.Value.MasterGUID;
                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        public void EmergencyAlarmBroadcast(Hashtable ht)
        {
            // All keys must be present: a missing key gives null, and ToString then throws. The
            // alias and time are kept for later notice requests.
            _alarmTime = ht["AlarmDateTime"].ToString();
            _radioName = ht["RadioAlias"].ToString();
            AlarmEvent alarm = new AlarmEvent();
            alarm.RadioID = ht["RadioID"].ToString();
            alarm.IsAreaAlarm = false;
            alarm.IsHandled = false;
            OnEmgNoticeEvent(alarm);
            SendUnLockBusinessData(ht["EmgGUID"].ToString(),"1","1");
        }

        /// <summary>
        /// Unlock reply: ends the sound and posts state "0".
        /// </summary>
        public void EmergencyAlarmUnlockReceive(Hashtable ht)
        {
            AlarmEvent ev = new AlarmEvent();
            ev.RadioID = ht["RadioID"].ToString();
            ev.IsAreaAlarm = false;
            ev.IsEnd = true;
            ev.IsHandled = true;
            ev.IsHandledAll = true;
            OnEmgNoticeEvent(ev);
            SendUnLockBusinessData(ht["EmgGUID"].ToString(), "0", "0");
        }

        /// <summary>
        /// Lock reply: does the same as the unlock reply, except that it posts state "4".
        /// </summary>
        public void EmergencyAlarmlockReceive(Hashtable ht)
        {
            AlarmEvent ev = new AlarmEvent();
            ev.RadioID = ht["RadioID"].ToString();
            ev.IsAreaAlarm = false;
            ev.IsEnd = true;
            ev.IsHandled = true;
            ev.IsHandledAll = true;
            OnEmgNoticeEvent(ev);
            SendUnLockBusinessData(ht["EmgGUID"].ToString(), "0", "4");
        }


        /// <summary>
        /// Only isShow "0" acts; any other value does nothing. radioid must parse as an int, or
        /// int.Parse throws before anything is sent.
        /// </summary>
        public void EmgAlarmNotice(string isShow, string radioid, string emgguid, string radioName)
        {
            if (isShow.Equals("0"))
            {
                Hashtable ht = new Hashtable();
                ht["RadioID"] = radioid;
                ht["UnLocker"] = AppConfig.GetInstance.UserName;
                ht["EmgGUID"] = emgguid;
                ht["RadioAlias"] = _radioName;
                // Stays empty when no radio with that id is known.
                ht["MasterGUID"] = "";
                
                IDMRRadio _dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioid));
                if (_dmrRadio != null)
                {
                    ht["MasterGUID"] = _dmrRadio.GetLoginMasterGUID();
                }
                
                ht["UnLockDesp"] = AppConfig.GetInstance.UserName + "Taking";
                ht["AlarmDateTime"] = _alarmTime;

                // Sends the unlock (take) request, then stops the sound locally without waiting
                // for a reply.
                pluginBusiness.EmergencyAlarmUnlock(ht);

                AlarmEvent ev = new AlarmEvent();
                ev.RadioID = radioid;
                ev.IsAreaAlarm = false;
                ev.IsEnd = true;
                ev.IsHandled = true;
                ev.IsHandledAll = true;
                OnEmgNoticeEvent(ev);
            }
        }

        /// <summary>
        /// Works like EmgAlarmNotice but sends a lock (handle) request with "Handle" in the
        /// description. It leaves the sound running, and the sound stops when the lock reply
        /// arrives.
        /// </summary>
        public void EmgAlarmReceiveNotice(string isShow, string radioid, string emgguid, string radioName)
        {
            if (isShow.Equals("0"))
            {
                Hashtable ht = new Hashtable();
                ht["RadioID"] = radioid;
                ht["UnLocker"] = AppConfig.GetInstance.UserName;
                ht["EmgGUID"] = emgguid;
                ht["RadioAlias"] = _radioName;
                ht["MasterGUID"] = "";

                IDMRRadio _dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioid));
                if (_dmrRadio != null)
                {
                    ht["MasterGUID"] = _dmrRadio.GetLoginMasterGUID();
                }

                ht["UnLockDesp"] = AppConfig.GetInstance.UserName + "Handle";
                ht["AlarmDateTime"] = _alarmTime;

                pluginBusiness.EmergencyAlarmLock(ht);
            }
        }

        /// <summary>
        /// Wraps one EmgAlarmNotice command for the business center. This class sends "1"/"1" for a
        /// new alarm, "0"/"0" after an unlock and "0"/"4" after a lock.
        /// </summary>
        public void SendUnLockBusinessData(string emgGuid, string isShow, string emgState)
        {
            AlarmPluginBusinessData bd = new AlarmPluginBusinessData();
            bd.SetCommandGUID(GlobalCommandName.GUID);
            bd.SetCommandName("EmgAlarmNotice");
            bd.IsShow = isShow;
            bd.EmgGUID = emgGuid;
            bd.EmgState = emgState;
            _pBusinessCenter.ProcessBusinessData(bd);
        }

        /// <summary>
        /// Asks the business center to play the alarm sound once per call; the repetition comes
        /// from emgVoicPlay.
        /// </summary>
        public void SendBusinessPlay()
        {
            AlarmPluginBusinessData bd = new AlarmPluginBusinessData();
            bd.SetCommandGUID(GlobalCommandName.GUID);
            bd.SetCommandName("StartPlayEmgVoice");
            _pBusinessCenter.ProcessBusinessData(bd);
        }

        /// <summary>
        /// 紧急报警处理事件
        /// </summary>
        /// <param name="alarmContent"></param>
        private void OnEmgNoticeEvent(AlarmEvent alarmContent)
        {
            try
            {
              // The log line reads, for example, "IsAreaAlarm:0 12" for radio 12. Area alarms are
              // only logged.
              _pBusinessCenter.GetWriteLogFileContent("AlarmPlugin", 4, "IsAreaAlarm:" + ((alarmContent.IsAreaAlarm == true) ? ("1") : ("0")) + " " + alarmContent.RadioID);
              if (!alarmContent.IsAreaAlarm)
              {
                  // Open alarm. Invoke runs the block on the UI thread and waits for it, so starts
                  // and stops run one at a time. It needs the handle made in the constructor.
                  if (!alarmContent.IsEnd && !alarmContent.IsHandled)
                  {
                      Action doMoreThings = delegate()
                      {
                          _emgDone = false;
                          // If a sound thread is still running, only the flag is cleared and no
                          // new thread starts, so the next play waits for its 30-second gap.
                          if (_threadEmgVoicPlay == null || _threadEmgVoicPlay.ThreadState == ThreadState.Aborted || _threadEmgVoicPlay.ThreadState == ThreadState.Stopped)
                          {
                              _newStar = true;
                              _threadEmgVoicPlay = new Thread(new ThreadStart(emgVoicPlay));
                              _threadEmgVoicPlay.Priority = ThreadPriority.Lowest;
                              // An alarm still open when the main window closes does not keep
                              // the process running.
                              _threadEmgVoicPlay.IsBackground = true;
                              _threadEmgVoicPlay.Start();
                          }
                      };
                      this.Invoke(doMoreThings);
                  }
                  else if (alarmContent.IsEnd || alarmContent.IsHandled)
                  {
                      // A closed or handled event stops the sound only when IsHandledAll is set;
                      // otherwise nothing changes.
                      if (alarmContent.IsHandledAll)
                      {
                          Action doMoreThings = delegate()
                          {
                              // The flag is set first, so the loop would also end on its own.
                              _emgDone = true;
                              if (_threadEmgVoicPlay != null)
                              {
                                  _threadEmgVoicPlay.Abort();
                              }
                          };
                          this.Invoke(doMoreThings);
                      }
                  }
              }
            }
            catch (Exception ecc)
            {
                // Any failure, including one rethrown by Invoke, is logged at level 0 and not
                // rethrown.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("OnEmgNoticeEvent", 0, ecc.Message + ecc.StackTrace);
            }
        }


        /// <summary>
        /// 紧急报声线程
        /// </summary>
        private void emgVoicPlay()
        {
            // Plays at once on a new start, then whenever more than 30 seconds have passed since
            // the last play: a play at 0 s is followed by one just after 30 s. Polling every
            // millisecond lets a stop be seen almost at once.
            while (!_emgDone)
            {
                DateTime dNow = DateTime.Now;
                if ((dNow - _playStarTime).TotalSeconds > 30 || _newStar == true)
                {
                    SendBusinessPlay();
                    _newStar = false;
                    _playStarTime = DateTime.Now;
                }

                Thread.Sleep(1);
            }
        }

        private void UCAlarmPnl_Load(object sender, EventArgs e)
        {
        }

    }

    /// <summary>
    /// Outgoing requests the plugin sends for alarm handling, obtained from
    /// AlarmPlugin.GetAlarmPluginBusiness.
    /// </summary>
    public interface IAlarmPluginBusiness
    {
        /// <summary>
        /// 发送紧急报警处理
        /// </summary>
        void EmergencyAlarmLock(Hashtable ht);
        /// <summary>
        /// 发送紧急报警解锁
        /// </summary>
        void EmergencyAlarmUnlock(Hashtable ht);

        /// <summary>
        /// 发送紧急报警列表
        /// </summary>
        /// <param name="guid"></param>
        void EmergencyAlarmListRequest(string guid);
    }

    /// <summary>
    /// Incoming calls the plugin delivers to this control.
    /// </summary>
    public interface IAlarmPluginBusinessSink
    {

        /// <summary>
        /// 紧急报警广播
        /// </summary>
        void EmergencyAlarmBroadcast(Hashtable ht);

        /// <summary>
        /// 紧急报警解锁
        /// </summary>
        void EmergencyAlarmUnlockReceive(Hashtable ht);

        /// <summary>
        /// Lock (handle) reply for an emergency alarm.
        /// </summary>
        void EmergencyAlarmlockReceive(Hashtable ht);

        /// <summary>
        /// 紧急报警通知命令
        /// </summary>
        /// <param name="isShow">是否进行报警是否在界面上显示，0-是 other-否</param>
        /// <param name="radioid">报警通话组</param>
        /// <param name="emgguid">紧急报警的guid</param>
        /// <param name="radioName"></param>
        void EmgAlarmNotice(string isShow, string radioid, string emgguid , string radioName);

        /// <summary>
        /// 紧急报警接收通知
        /// </summary>
        /// <param name="isShow">是否进行弹出消息框，0-是 other-否</param>
        /// <param name="radioid">通话组id</param>
        /// <param name="emgguid">紧急报警的guid</param>
        /// <param name="radioName"></param>
        void EmgAlarmReceiveNotice(string isShow, string radioid, string emgguid, string radioName);

        /// <summary>
        /// 发送紧急报警列表
        /// </summary>
        void EmgListQueryRequest();
    }

}
