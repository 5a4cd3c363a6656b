/*
 * Connects the shared business center to one message-processing target. The constructor registers
 * this object as both a protocol stack and a processor, and also registers its own login protocol
 * stack. ProcessBusinessData then turns each non-null business item into a segment message named
 * after its command. It queues that message on the shared message processor for the target given
 * at construction. Teardown reverses the registrations, either explicitly or from the finalizer.
 */
namespace DispatcherClient
{
    using BusinessCenter;
    using MessageCenter;
    using System.Collections.Generic;

    public class MainFormBusinessCenter : IProtocalStack, IBusinessProcessor
    {
        private IBusinessCenter _pBusinessCenter;
        private IMessageProcess _pMessageProcess;
        private LoginProtocalStack _loginProtocalStack;

        public MainFormBusinessCenter(IMessageProcess messageProcess)
        {
            this._pMessageProcess = messageProcess;
            this._loginProtocalStack = new LoginProtocalStack();
            this._pBusinessCenter = BusinessCenter.GetInstance;
            this._pBusinessCenter.RegisterProtocalStack(this);
            this._pBusinessCenter.RegisterProtocalStack(this._loginProtocalStack);
            this._pBusinessCenter.RegisterProcessor(this);
        }

        ~MainFormBusinessCenter()
        {
            this._pBusinessCenter.UnRegisterProtocalStack(this._loginProtocalStack);
            this._pBusinessCenter.UnRegisterProcessor(this);
            this._pBusinessCenter.UnRegisterProtocalStack(this);
        }

        /// <summary>
        /// Removes only this object's two registrations; the login stack registered in the
        /// constructor stays registered until the finalizer runs.
        /// </summary>
        public void DisposeMainFormBusinessCenter()
        {
            this._pBusinessCenter.UnRegisterProcessor(this);
            this._pBusinessCenter.UnRegisterProtocalStack(this);
        }

        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is dropped without queuing anything.
            if (pData != null)
            {
                string commandName = pData.GetCommandName();
                SegMessage message = new SegMessage(commandName, pData);
                MessageProcesser.GetInstance.PushMessage(this._pMessageProcess, message, false);
            }
        }

        #region IProtocalStack 成员

        public IParam GetNetBuffer(IBusinessData pData)
        {
            return null;
        }

        public IBusinessData Parser(IParam param)
        {
            return null;
        }

        #endregion

        #region IBusinessProcessor 成员

        /// <summary>
        /// Builds and returns a new list on each call, which here ends up empty.
        /// </summary>
        public List<string> GetSurpportCommand()
        {        
            List<string> lstCommand = new List<string>();
            lstCommand.AddRange(new List<string>());
            return lstCommand;
        }
        #endregion

    }
}
