/*
 * Routes outgoing business data into the message queue and dispatches incoming messages by command
 * name to the login sink. Each socket-connected message sets one flag, and the sink, which starts
 * the login, is called only after both the command and data sockets have reported. License data is
 * copied straight into the LicenseInfo singleton. SetBusinessSink must run before any socket or
 * login message arrives, because the sink is used without a null check.
 */
using BasicDataContainer;
using BusinessCenter;
using MessageCenter;

namespace DispatcherClient
{
    public class LoginBusinessProcessor : IBusinessProcessor, IMessageProcess
    {
        private ILoginBusinessSink _pSink = null;

        /// <summary>
        /// Wraps the data in a SegMessage keyed by its command name and pushes it to
        /// MessageProcesser, passing this processor as the handler. Null data is dropped.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            if(null != pData)
            {
                string cmdName = pData.GetCommandName();
                SegMessage msg = new SegMessage(cmdName, pData);
                MessageProcesser.GetInstance.PushMessage(this, msg, true);
            }
        }

        private object _connectLockObject = new object();
        private bool _dataSocketConnected = false;
        private bool _commandSocketConnected = false;
        /// <summary>
        /// The lock makes the check and the reset one step, so only one of the two connect messages
        /// can trigger the sink call. Clearing both flags means a later reconnect again needs both
        /// sockets to report before another login is sent.
        /// </summary>
        private void OnSocketConnected()
        {
            lock(_connectLockObject)
            {
                if(_dataSocketConnected && _commandSocketConnected)
                {
                    _dataSocketConnected = false;
                    _commandSocketConnected = false;
                    _pSink.OnCommandSocketConnected();
                }
            }
        }

        public void OnMessageProcess(SegMessage message)
        {
            switch(message.CommandName)
            {
                case "SocketCommandConnected":
                    _commandSocketConnected = true;
                    OnSocketConnected();
                    break;
                case "SocketDataConnected":
                    _dataSocketConnected = true;
                    OnSocketConnected();
                    break;
                case "SocketDisconnect":
                    _pSink.OnSocketDisconnect();
                    break;
                case "Login Response":
                    LoginResponseBusinessData pLoginResponse = message.Message as LoginResponseBusinessData;
                    _pSink.OnLoginResponse(pLoginResponse);
                    break;
                case "Logout Response":
                    _pSink.OnLogoutResponse();
                    break;            
                // The UserCommandName is the name the sink matches against its list of pending
                // replies.
                case "WaitingRequestData":
                    WaitingRequestData requestData = message.Message as WaitingRequestData;
                    _pSink.OnWaitingRequestData(requestData.UserCommandName);
                    break;
                case "License Info":
                    LicenseInfoBusinessData licenseInfo = message.Message as LicenseInfoBusinessData;
                    if (null!=licenseInfo)
                    {
                        LicenseInfo.GetIntance.EnableValidDate = licenseInfo.EnableValidDate;
                        LicenseInfo.GetIntance.ValidDate = licenseInfo.ValidDate;
                        LicenseInfo.GetIntance.AppendModule(licenseInfo.Modules);
                    }                    
                    break;
                default:
                    break;
            }
        }

        public void SetBusinessSink(ILoginBusinessSink pSink)
        {
            _pSink = pSink;
        }
    }
}
