/*
 * Forwards business data from the business center into the message queue: each non-null item is
 * wrapped in a SegMessage named after its command and pushed to the MessageProcesser singleton,
 * with this object passed as the IMessageProcess handler.
 */
using BusinessCenter;
using MessageCenter;
using System.Windows.Forms;

namespace SpeedAlarmPlugin
{
   public class SpeedAlarmBusinessProcessor:IBusinessProcessor,IMessageProcess
    {
       private ISpeedAlarmSink _pSink;
       public void SetSink(ISpeedAlarmSink pSink)
       {
           _pSink = pSink;
       }

        #region IBusinessProcessor members
       public void ProcessBusinessData(IBusinessData pData)
       {
           if (pData == null) return;

           string commandName = pData.GetCommandName();
           SegMessage newMsg = new SegMessage(commandName, pData);
           MessageProcesser.GetInstance.PushMessage(this as IMessageProcess, newMsg, false);
       }

        #endregion

        #region IMessageProcess members
       public void OnMessageProcess(SegMessage message)
       {
       }
        #endregion
    }
}
