/*
 * Sends the over-speed alarm list query and owns the speed alarm processor and protocol stack for
 * the life of the sink. The constructor links the processor back to the sink and registers the
 * processor and the stack with the shared business center. The finalizer unregisters them when the
 * sink is garbage collected.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace SpeedAlarmPlugin
{
    /// <summary>
    /// 超速报警插件回调接口定义
    /// </summary>
    public interface ISpeedAlarmSink
    {
        void OnQueryOverSpeedAlarmList();
    }

    /// <summary>
    /// 超速报警插件回调接口对象实现类
    /// </summary>
    public class SpeedAlarmSink : ISpeedAlarmSink
    {
        private IBusinessCenter _pBusinessCenter;
        private SpeedAlarmBusinessProcessor _pSpeedAlarmProcessor = new SpeedAlarmBusinessProcessor();
        private SpeedAlarmStack _pSpeedAlarmStack = new SpeedAlarmStack();
        public SpeedAlarmSink()
        {
            _pSpeedAlarmProcessor.SetSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProcessor(_pSpeedAlarmProcessor as IBusinessProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pSpeedAlarmStack as IProtocalStack); 
        }

        ~SpeedAlarmSink()
        {
            _pBusinessCenter.UnRegisterProcessor(_pSpeedAlarmProcessor as IBusinessProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_pSpeedAlarmStack as IProtocalStack); 
        }

        //查询报警记录请求
        public void OnQueryOverSpeedAlarmList()
        {
            OverSpeedAlarmListRequest overSpeedAlarmListRequest = new OverSpeedAlarmListRequest();
            overSpeedAlarmListRequest.SetCommandGUID(GlobalCommandName.GUID);
            // This name must match the case in SpeedAlarmStack.GetNetBuffer exactly, or the
            // request is turned into null instead of a CommandParam.
            overSpeedAlarmListRequest.SetCommandName("Query Over Speed Alarm List");
            _pBusinessCenter.SendBusinessData(overSpeedAlarmListRequest, 0);

        }
    }
}
