/*
 * Connects the POI plugin to the business center. On construction it links a new processor to
 * itself, registers that processor and a new protocol stack with the BusinessCenter singleton, and
 * requests the full POI list. After that the processor calls back into it, and it forwards each
 * event to the ShowPointControl given through SetPOIControl, dropping events while none is set.
 */
using BusinessCenter;
using System;
using System.Collections.Generic;

namespace POIPlugin
{
    public class POIBusinessSink : IPOIBusinessSink
    {
        private ShowPointControl _showPointControl = null;
        private IBusinessCenter _pBusinessCenter = null;

        POIBusinessProcessor _pPointProcessor = new POIBusinessProcessor();
        POIBusinessStack _pPointStack = new POIBusinessStack();

        private object _lock = new object();

        public POIBusinessSink()
        {
            // The processor must know its sink before anything is registered, since its handlers
            // call the sink without a null check. The list request is sent last, after both
            // registrations.
            _pPointProcessor.SetPointBusinessSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProcessor(_pPointProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pPointStack);

            InitPointInfoListRequery();
        }

        #region 向数据中心发送消息
        private void InitPointInfoListRequery()
        {
            // The request carries the global command GUID and the name POI List Request, which
            // POIBusinessStack.GetNetBuffer turns into a CommandParam.
            POIListRequestData pPointListRequeryData = new POIListRequestData();
            pPointListRequeryData.SetCommandGUID(GlobalCommandName.GUID);
            pPointListRequeryData.SetCommandName("POI List Request");
            _pBusinessCenter.SendBusinessData(pPointListRequeryData, 0);
        }

        #endregion
        #region IPointBusinessSink 成员

        public void SetPOIControl(ShowPointControl POIControl)
        {
            _showPointControl = POIControl;
        }

        public void RefreshAllPOI()
        {
            try
            {
                if (_showPointControl != null)
                {
                    _showPointControl.InitPOIControlData();
                }
            }
            catch (Exception)
            {

            }
            
        }

        #endregion

        #region 向界面返回数据 成员

        public void ReturnDrawPoint(string longitude, string latitude)
        {
            if (_showPointControl != null)
            {
                // Coordinates are joined with a literal p, so longitude 116.3 and latitude 39.9
                // become 116.3p39.9.
                _showPointControl.ReturnDrawPoint(string.Format("{0}p{1}", longitude, latitude));
            }
        }

        public void OnAddPoint(POIInfo pointInfo)
        {
            if (_showPointControl != null && pointInfo != null)
            {
                _showPointControl.AddPointInfo(pointInfo);
            }
        }

        public void OnDeletePoint(string poiGuid)
        {
            // A null or empty GUID is skipped here, and the same check guards updates below.
            if (_showPointControl != null && !string.IsNullOrEmpty(poiGuid))
            {
                _showPointControl.DeletePointInfo(poiGuid);
            }
        }

        public void OnUpdatePoint(string poiGuid, string poiName, string des)
        {
            if (_showPointControl != null && !string.IsNullOrEmpty(poiGuid))
            {
                _showPointControl.UpdatePointInfo(poiGuid, poiName, des);
            }
        }

        public void OnLanguageChange()
        {
            try
            {
                if (_showPointControl != null)
                {
                    _showPointControl.OnLanguageChange();
                }
            }
            catch
            {
                
            }
            
        }

        #endregion
    }
}
