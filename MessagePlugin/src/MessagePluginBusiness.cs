/*
 * Connects the message plugin's sink to the business center in both directions. To send,
 * CTMSendMessage fills a MessagePluginBusinessData with the command "Send Message" and passes it
 * to SendData, which forwards it to the center registered by SetBusinessCenter. On receipt,
 * ProcessBusinessData wraps the data in a SegMessage keyed by its command name and pushes it to
 * MessageProcesser. OnMessageProcess switches on that name, casts the payload and calls the
 * matching sink method. The sink must be registered through SetITestPluginBusinessSink first,
 * because each case calls _pSink without a null check.
 */
using System;
using System.Windows.Forms;
using BusinessCenter;
using MessageCenter;
using BasicDataContainer;
using LogEventPlugin;

namespace MessagePlugin
{
    public class MessagePluginBusiness : IBusinessProcessor, IMessageProcess,IMessagePluginBusiness
    {       
        /// <summary>
        /// Receives every event dispatched by OnMessageProcess; stays null until
        /// SetITestPluginBusinessSink is called.
        /// </summary>
        private IMessagePluginBusinessSink _pSink = null;
        /// <summary>
        /// While this is null, SendData drops outgoing data without any error.
        /// </summary>
        private IBusinessCenter _pCenter = null;

        #region IMessagePluginBusiness 成员

        /// <summary>
        /// 调度台发送短信
        /// </summary>
        public void CTMSendMessage(string guid, string masterGUID, uint msgType, uint targetID, string msgText,int iIsOnlineMsg=0)
        {
            MessagePluginBusinessData data = new MessagePluginBusinessData();
            // Comparing the string form to "1" is the same as msgType == 1. For type 1 the group
            // GUID is cleared whatever the caller passed: msgType 1 with masterGUID "abc" is sent
            // with an empty MasterGUID, while msgType 2 keeps "abc".
            if (msgType.ToString().Equals("1"))//类型为1时强制组号为空
            {
                data.SetMasterGUID(string.Empty);
            }
            else
            {
                data.SetMasterGUID(masterGUID);
            }
            data.SetMsgType(msgType);
            data.SetTargetID(targetID);
            data.SetMsgText(msgText);
            data.SetCommandName("Send Message");
            // The caller's guid becomes the command GUID, which the "Send Message Response" case
            // hands back to the sink together with the result.
            data.SetCommandGUID(guid);
            // Socket type 0 is passed straight to the business center; the data's own SocketType
            // property is not set.
            SendData(data, 0);            
        }


        #endregion

        #region IMessageProcess 成员

        /// <summary>
        /// Any command name not listed here is ignored. In cases with a payload, a missing payload
        /// or one of the wrong class makes the method return without touching the sink.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            //判断业务类型；
            switch (message.CommandName)
            {
                    //发送短信回应
                case "Send Message Response":
                    {
                        MessagePluginBusinessData pData = message.Message as MessagePluginBusinessData;
                        if (pData == null)
                        {
                            return;
                        }
                        // The result is the "Result" property string read by the protocol stack's
                        // Parser.
                        _pSink.SendMessageResponse(pData.GetCommandGUID(), pData.GetResult());
                        break;
                    }
                    //短信上报
                case "Message Report":
                    {
                        MessagePluginBusinessData pData = message.Message as MessagePluginBusinessData;
                        if (pData == null)
                        {
                            return;
                        }

                        // Type 0 reports pass when sent to this user's trimmed call ID (the event
                        // log's broadcast test, "-1", never matches the unsigned target). All other
                        // types need the target talk group in this user's list.
                        if (pData.GetMsgType() == 0)
                        {
                            uint uTartgetID=pData.GetTargetID();
                            // A target that IsMaster accepts passes with no call ID check.
                            if (!LogEventHelper.IsMaster(uTartgetID.ToString()))//如果不是组群
                            {
                                // The configured call ID is trimmed before comparing. For example,
                                // target 1001 passes with call ID " 1001 " and is dropped with
                                // call ID "1002".
                                if (!EquipmentList.GetIntance.UserAccountInfo.GetCallID().Trim().Equals(pData.GetTargetID().ToString()))
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (!LogEventHelper.HasCalleeGroupAuthority(pData.GetTargetID().ToString()))
                            {
                                return;
                            }
                        }
                        // Only text, sender and type reach the sink; the parsed MasterGUID is not
                        // forwarded.
                        _pSink.OnCTMMessageReport(pData.GetMsgText(), pData.GetSenderID(), pData.GetMsgType());
                        break;
                    }
                    //短信群发
                case "TextMessage":
                    {
                        // From here on, the cases carry SendMessageBusinessData rather than
                        // MessagePluginBusinessData.
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }
                       
                        _pSink.TextMessage(pData.EquipmentType,pData.EquipmentGUID);
                        break;
                    }
                    //写短信草稿箱
                case "SendTMModelSaveSatusEvent":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                       {
                           return;
                        }
                        
                        // SendTextContent serves both this draft-save case and the draft-read case
                        // below.
                        _pSink.SendTMModelSaveSatusEvent(pData.SendTextContent);

                        break;
                    }
                    //读短信草稿箱
                case "SendTMSendContent":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }  
                            
                        _pSink.SetTxtContent(pData.SendTextContent);
                        break;
                    }
                    //关闭短信草稿箱
                case "CloseTMSendControlEvent":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }
                        
                        _pSink.CloseTMSendControlEvents(pData.ControlName, pData.TargetName);
                        break;
                    }
                    //绑定双击消息
                case "BingDoubleClickMessage":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }                       
                        _pSink.BingDoubleClickMessage(pData.IsSending);
                        break;
                    }
                case "NoiceMsgModelEnable":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }
                        _pSink.NoiceMsgModelEnable(pData.IsSending);
                        break;
                    }
                // No payload is read here, so any data, including none, triggers the language
                // refresh.
                case "LanguageChange":
                     {
                         _pSink.OnLanguageChange();
                         break;
                     }
                case "NoiceShowTipsMsg":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;
                        if (pData == null)
                        {
                            return;
                        }
                        _pSink.ShowTipsForm(pData.SendTextContent);
                        break;
                    }
                case "CurrentPluginEvent":
                    {
                        SendMessageBusinessData pData = message.Message as SendMessageBusinessData;

                        // This case can only set IsOpen to false, never true. A null payload or
                        // the plugin name "Message" leaves it unchanged, while any other name such
                        // as "Call" closes it.
                        if (pData != null && !"Message".Equals(pData.CurrentPluginName))
                        {
                            _pSink.IsOpen = false;
                        }
                        break;
                    }

                default:
                    break;
            }
        }

        #endregion

        #region IMessagePluginBusiness 成员

        /// <summary>
        /// Replaces any earlier sink; later messages go only to the new one.
        /// </summary>
        public void SetITestPluginBusinessSink(IMessagePluginBusinessSink pSink)
        {
            _pSink = pSink;
        }

        #endregion

        #region IBusinessProcessor 成员

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="pObj"> IBusinessData数据</param>
        /// <returns></returns>
        public void SendData(IBusinessData pObj, int socketTpye)
        {
            if (_pCenter != null)
            {
                _pCenter.SendBusinessData(pObj,socketTpye);
            }
        }

        /// <summary>
        /// 处理接收的数据；
        /// </summary>
        /// <param name="pData">数据IBusinessData</param>
        /// <returns>无</returns>
        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is ignored. The command name becomes the SegMessage key that
            // OnMessageProcess switches on.
            if (pData != null)
            {
                string cmdName = pData.GetCommandName();
                SegMessage pSegMessage = new SegMessage(cmdName, pData);

                MessageProcesser.GetInstance.PushMessage(this, pSegMessage, false);
            }
        }
        #endregion

        /// <summary>
        /// 业务处理器注册业务中心接口
        /// </summary>
        /// <param name="pCenter"></param>
        public void SetBusinessCenter(IBusinessCenter pCenter)
        {
            // SendData sends nothing until this has been called with a non-null center.
            _pCenter = pCenter;
        }
    }

}
