/*
 * Drives the dispatcher login handshake and the first data download, and reports progress through
 * events. After both sockets connect it sends a login on channel 0, and a response with SocketType
 * 0 then triggers the data login on channel 1. A "00" status builds the user account, sends a
 * batch of list requests, records the expected reply names in _requestCommandList and starts a
 * 30-second one-shot timer. Replies remove names from that list, and OnRequestDataFinish fires
 * when the list empties or when the timer expires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using MessageCenter;
using System.Threading;

namespace DispatcherClient
{
    public class LoginBusinessSink : ILoginBusinessSink
    {
        /// <summary>
        /// Must be set through the constructor or SetBusinessCenter before any connect or login
        /// callback, because every send goes through it without a null check.
        /// </summary>
        private BusinessCenter.BusinessCenter _pBusinessCenter = null;

        #region ķ―ĩũšŊĘý
        public delegate void LoginResponse(string status);

        /// <summary>
        /// Receives 0 after the command login is sent, 1 on disconnect and 2 on reconnect, as the
        /// methods below raise it.
        /// </summary>
        public delegate void SocketConnectStatus(int socketStatus);

        public delegate void RequestDataFinish();

        public delegate void RequestDataOverTime();
        #endregion ķ―ĩũšŊĘý

        #region ĘÂžþ
        public event RequestDataFinish OnRequestDataFinish;

        public event SocketConnectStatus OnSocketConnectStatusEvent;

        public event LoginResponse OnLoginResponseEvent;

        public event RequestDataOverTime OnRequestDataOverTimeEvent;
        #endregion ĘÂžþ

        /// <summary>
        /// Names of replies still awaited after a successful login. OnWaitingRequestData reads and
        /// changes it under _lock, and an empty list means the first download is complete.
        /// </summary>
        private List<string> _requestCommandList = new List<string>();
        private object _lock = new object();
        /// <summary>
        /// One-shot timer, replaced on each successful login. Its callback is OnOverTime, which
        /// both constructors bind.
        /// </summary>
        private System.Threading.Timer _timeOut = null;
        private System.Threading.TimerCallback _timerDelegate = null;

        public LoginBusinessSink()
        {
            _timerDelegate = new System.Threading.TimerCallback(OnOverTime);
        }

        public LoginBusinessSink(BusinessCenter.BusinessCenter businessCenter)
        {
            _timerDelegate = new System.Threading.TimerCallback(OnOverTime);
            _pBusinessCenter = businessCenter;
        }

        public void SetBusinessCenter(BusinessCenter.BusinessCenter businessCenter)
        {
            _pBusinessCenter = businessCenter;
        }
        /// <summary>
        /// Sends the login for the data connection on channel 1. OnLoginResponse calls it when a
        /// response reports SocketType 0. The configured password is passed through
        /// ConvetSecurityCode.EncryptDES before it is sent.
        /// </summary>
        public void OnDataSocketConnected()
        {
            LoginData data = new LoginData();
            data.SetCommandName("Login");
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.LoginType = "Dispatcher";
            data.ConnectType = "Data";
            AppConfig config = AppConfig.GetInstance;
            data.UserName = config.UserName;

            data.Password = ConvetSecurityCode.EncryptDES(config.UserPassword);

            _pBusinessCenter.SendBusinessData(data, 1);
        }

        /// <summary>
        /// The processor calls this once both sockets have reported connected. It sends the command
        /// login on channel 0, raises status 0 and clears SocketDisConnectedHandled on the business
        /// center.
        /// </summary>
        public void OnCommandSocketConnected()
        {
            LoginData data = new LoginData();
            data.SetCommandName("Login");
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.LoginType = "Dispatcher";
            data.ConnectType = "Command";
            AppConfig config = AppConfig.GetInstance;
            data.UserName = config.UserName;

            data.Password = ConvetSecurityCode.EncryptDES(config.UserPassword);
            _pBusinessCenter.SendBusinessData(data, 0);

            if (null != OnSocketConnectStatusEvent)
            {
                OnSocketConnectStatusEvent(0);
            }

            _pBusinessCenter.SocketDisConnectedHandled = false;
            Console.WriteLine("登录请求");

        }

        public void OnSocketDisconnect()
        {
            if (null != OnSocketConnectStatusEvent)
            {
                OnSocketConnectStatusEvent(1);
            }
        }

        public void OnSocketReconnect()
        {
            if (null != OnSocketConnectStatusEvent)
            {
                OnSocketConnectStatusEvent(2);
            }
        }

        /// <summary>
        /// Null responses and empty statuses are ignored. The event gets only the first two
        /// characters of Status, so "00ok" gives "00". It fires before the socket type is checked,
        /// so both login replies raise it.
        /// </summary>
        public void OnLoginResponse(LoginResponseBusinessData pLoginResponse)
        {
            if (null != pLoginResponse && !String.IsNullOrEmpty(pLoginResponse.Status))
            {
                string status = pLoginResponse.Status.Substring(0, 2);

                if (null != OnLoginResponseEvent)
                {
                    OnLoginResponseEvent(status);
                }

                // SocketType 0 only triggers the data login, blocks the calling thread for 200 ms
                // and returns, skipping the status handling below.
                int socketType = pLoginResponse.SocketType;
                if(socketType == 0)
                {
                    OnDataSocketConnected();
                    Thread.Sleep(200);
                    return;
                }
                
                switch (status)
                {
                    // Only "00" has handling here. Every other code leaves the method with no
                    // action.
                    case "00":
                        // Equipment and telemetry are cleared before the new account and lists
                        // load, so data from an earlier session does not mix with the new
                        // download.
                        EquipmentList.GetIntance.ClearEquipment();
                        TelemetryList.GetIntance.ClearTelemetry();

                        UserAccount account = new UserAccount();
                        account.SetUserGUID(pLoginResponse.UserGUID);
                        account.SetUserName(pLoginResponse.UserName);
                        account.Status = pLoginResponse.Status;
                        account.SetPictureGUID(pLoginResponse.PictureGUID);
                        account.SetRole(pLoginResponse.Role);
                        // The account stores the same encrypted form of the configured password
                        // that is sent at login.
                        account.SetPwd(ConvetSecurityCode.EncryptDES(AppConfig.GetInstance.UserPassword));
                        AppConfig.GetInstance.Role = pLoginResponse.Role;
                        List<IPermissionWord> permissionWordList = pLoginResponse.GetPermissionWordList();
                        foreach (IPermissionWord permissionWord in permissionWordList)
                        {
                            account.AppendPermissionWord(permissionWord);
                        }

                        account.SetDisplayName(pLoginResponse.DisplayName);
                        account.SetCallID(pLoginResponse.RadioID);
                        AppConfig.GetInstance.DisplayName = pLoginResponse.DisplayName;
                        account.HeartbeatInterval = pLoginResponse.HeartbeatInterval;

                        account.LoginDateTime = pLoginResponse.LoginDateTime;
                        EquipmentList.GetIntance.UserAccountInfo = account;
                        _pBusinessCenter.SetHeartbeatInterval(pLoginResponse.HeartbeatInterval);

                        // Each name must equal the UserCommandName of its WaitingRequestData
                        // reply, and that can differ from the request name: "Online Dispatcher
                        // Request" is expected back as "Online Dispatcher List".
                        lock (_lock)
                        {
                            _requestCommandList.Clear();
                            _requestCommandList.Add("Master Radio List");
                            _requestCommandList.Add("Group List");
                            _requestCommandList.Add("MuteGroup List");
                            _requestCommandList.Add("Device List");
                            _requestCommandList.Add("Online Dispatcher List");
                        }
                            
                        IBusinessData businessData = GlobalFunction.GetInstance.RequestBusinessData("Master Radio List Request");
                        _pBusinessCenter.SendBusinessData(businessData, 0);

                        businessData = GlobalFunction.GetInstance.RequestBusinessData("Group List Request");
                        _pBusinessCenter.SendBusinessData(businessData, 0);

                        businessData = GlobalFunction.GetInstance.RequestBusinessData("MuteGroup List Request");
                        _pBusinessCenter.SendBusinessData(businessData, 0);

                        businessData = GlobalFunction.GetInstance.RequestBusinessData("Device List Request");
                        _pBusinessCenter.SendBusinessData(businessData, 0);

                        businessData = GlobalFunction.GetInstance.RequestBusinessData("Online Dispatcher Request");
                        _pBusinessCenter.SendBusinessData(businessData, 0);

                        // Role 0 also requests the account list and waits for "Account List".
                        if (pLoginResponse.Role == 0)
                        {
                            lock (_lock)
                            _requestCommandList.Add("Account List");
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Account List Request");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }

                        // Plugin-based requests are added only when the license lists the plugin,
                        // so the result depends on license data the processor has already stored
                        // from "License Info".
                        if (LicenseInfo.GetIntance.IsExistPlugin("LogicGroup"))
                        {
                            _requestCommandList.Add("Logic Group List");
                            _requestCommandList.Add("Logic Group relationship List");
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Logic Group List Request");
                            _pBusinessCenter.SendBusinessData(businessData, 0);

                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Logic Group relationship Request");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }

                        Thread.Sleep(20);
                        // AudioLink and Mail queries are not added to _requestCommandList, so
                        // completion never waits for their replies.
                        if (LicenseInfo.GetIntance.IsAudioLink)
                        {
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("AudioLink Query");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }

                        if (LicenseInfo.GetIntance.IsExistPlugin("Mail"))
                        {
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Mail Server Query");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }

                        // Each of these plugin requests is preceded by a 20 ms pause on the
                        // calling thread.
                        if (LicenseInfo.GetIntance.IsExistPlugin("TimeMessage"))
                        {
                            Thread.Sleep(20);
                            _requestCommandList.Add("Time Message Query Response");
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Time Message Query");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }
                        if (LicenseInfo.GetIntance.IsExistPlugin("Telemetry"))
                        {
                            Thread.Sleep(20);
                            _requestCommandList.Add("Telemetry List Query Response");
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Telemetry List Query");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }

                        if (LicenseInfo.GetIntance.IsExistPlugin("EncryptE2E"))
                        {
                            Thread.Sleep(20);
                            _requestCommandList.Add("Encrypt Key List Response");
                            businessData = GlobalFunction.GetInstance.RequestBusinessData("Encrypt Key List Request");
                            _pBusinessCenter.SendBusinessData(businessData, 0);
                        }
                        // The timer from an earlier login is disposed before being replaced, so
                        // only the newest login's deadline can fire.
                        if (_timeOut != null)
                        {
                            _timeOut.Dispose();
                        }

                        // A due time of 30000 ms with period Timeout.Infinite makes the timer fire
                        // once, 30 s after the requests are sent.
                        _timeOut = new System.Threading.Timer(_timerDelegate, null, 30000, Timeout.Infinite);
                        break;
                    case "01":
                        break;
                    case "02":
                        break;
                    case "03":
                        break;
                    case "04":
                        break;
                    case "05":
                        break;
                    default:
                        break;
                }
            }
        }

        public void OnLogoutResponse()
        {
        }

        /// <summary>
        /// Removes the name if it is pending, and duplicate or unknown names leave the list
        /// unchanged. When the list is empty and a timer exists, the timer is disposed and
        /// OnRequestDataFinish fires, all inside _lock. Example: with only "Group List" pending, a
        /// "Group List" reply empties the list and raises the event.
        /// </summary>
        public void OnWaitingRequestData(string cmdName)
        {
            lock (_lock)
            {
                Console.WriteLine(cmdName);
                if (_requestCommandList.Contains(cmdName))
                {
                    _requestCommandList.Remove(cmdName);
                }
                if (_requestCommandList.Count == 0 && null != _timeOut)
                {
                    Console.WriteLine("接收数据完成");
                    _timeOut.Dispose();
                    if (null != OnRequestDataFinish)
                    {
                        OnRequestDataFinish();
                    }
                }
            }
        }

        /// <param name="state"></param>
        private void OnOverTime(object state)
        {
            try
            {
                if (OnRequestDataFinish != null)
                {
                    RequestCommandList();
                    OnRequestDataFinish();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prefixes each pending name with a comma and writes one log entry under "MainForm".
        /// Example: pending "Group List" and "Device List" give "RequestCommand OverTime
        /// Fail:,Group List,Device List".
        /// </summary>
        private void RequestCommandList()
        {
            try
            {
                string content = string.Empty;
                foreach (string command in _requestCommandList)
                {
                    content += string.Format(",{0}", command);
                }
                content = string.Format("RequestCommand OverTime Fail:{0}", content);
                _pBusinessCenter.GetWriteLogFileContent("MainForm", 0, content);
            }
            catch
            {
            }
        }
    }
}
