/*
 * Links a message-process target to the shared business center. The constructor registers this
 * object as both a protocol stack and a processor, and also registers a separate
 * ReportingPluginPrtocalStack. Incoming business data is wrapped in a SegMessage named by its
 * command and pushed to the stored message process. DisposeMainFormBusinessCenter and the
 * finalizer undo the registrations.
 */
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;

namespace ReportingPlugin
{
    /// <summary>
    /// 协议栈解析处理
    /// </summary>
    public class ReportLeftControlBusinessCenter : IProtocalStack, IBusinessProcessor
    {
        #region 成员变量

        /// <summary>
        /// Singleton from BusinessCenter.GetInstance, set in the constructor and used for every
        /// register and unregister call.
        /// </summary>
        private IBusinessCenter _pBusinessCenter = null;
        private MessageCenter.IMessageProcess _pMessageProcess = null;

        /// <summary>
        /// Registered next to this object; only the finalizer unregisters it.
        /// </summary>
        private ReportingPluginPrtocalStack _loginProtocalStack = null;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportLeftControlBusinessCenter(MessageCenter.IMessageProcess messageProcess)
        {

            _pMessageProcess = messageProcess;

            _loginProtocalStack = new ReportingPluginPrtocalStack();

            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProtocalStack(this);
            _pBusinessCenter.RegisterProtocalStack(_loginProtocalStack);//注册登录协议栈

            _pBusinessCenter.RegisterProcessor(this);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ReportLeftControlBusinessCenter()
        {
            _pBusinessCenter.UnRegisterProtocalStack(_loginProtocalStack);
            _pBusinessCenter.UnRegisterProcessor(this);
            _pBusinessCenter.UnRegisterProtocalStack(this);
        }

        /// <summary>
        /// 主窗体销毁
        /// </summary>
        public void DisposeMainFormBusinessCenter()
        {
            // Removes only this object. The separate stack stays registered until the finalizer
            // runs.
            _pBusinessCenter.UnRegisterProcessor(this);
            _pBusinessCenter.UnRegisterProtocalStack(this);
        }

        #region IBusinessProcessor接口实现

        /// <summary>
        /// 业务处理
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is dropped without a message.
            if (null != pData)
            {
                string strCommandName = pData.GetCommandName();
                // The command name becomes the message name, and the original data travels with
                // it.
                SegMessage pMsg = new SegMessage(strCommandName, pData);
                MessageProcesser.GetInstance.PushMessage(_pMessageProcess, pMsg, false);
            }
        }
        #endregion

        #region IProtocalStack接口实现
        /// <summary>
        /// 获取发送缓存
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            return null;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public IBusinessData Parser(IParam param) {
            return null;
        }

        /// <summary>
        /// 支持的命令
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            // The list is empty, so this stack reports no supported commands.
            List<string> lStrCommands = new List<string>();
            lStrCommands.AddRange(new string[]{
                
            });
            return lStrCommands;
        }
        #endregion
    }
}
