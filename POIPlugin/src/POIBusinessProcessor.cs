/*
 * Turns POI business data into SegMessage objects pushed to the shared MessageProcesser, and
 * handles such messages by command name in OnMessageProcess. For list pieces, adds, updates and
 * deletes, it first changes the shared PointMangerList store and then calls the sink given through
 * SetPointBusinessSink. Draw and language messages go only to the sink. SetPointBusinessSink has
 * to be called before messages arrive, because the handlers call the sink without a null check.
 */
using BusinessCenter;
using MessageCenter;
using System.Collections.Generic;

namespace POIPlugin
{
    public class POIBusinessProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Receives the UI-side notifications, and every case in OnMessageProcess uses it directly.
        /// </summary>
        private IPOIBusinessSink _pPointSink;
        public POIBusinessProcessor()
        {
        }

        public void SetPointBusinessSink(IPOIBusinessSink pSink)
        {
            _pPointSink = pSink;
        }

        #region IBusinessProcessor 成员

        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData == null)
            {
                return;
            }
            #region 初始化消息

            string sMsgName = pData.GetCommandName();

            // The command name and the data object both go into the message, and OnMessageProcess
            // later reads a name and a payload back from it.
            SegMessage pMessage = new SegMessage(sMsgName, pData);

            // The instance passes itself along with the message, in line with its role as an
            // IMessageProcess.
            MessageProcesser.GetInstance.PushMessage(this, pMessage, false);

            #endregion
        }

        #endregion 结束

        #region IMessageProcess 成员

        public void OnMessageProcess(SegMessage message)
        {
            // The empty catch swallows any exception, including one from calling a sink that was
            // never set, so a step already done before the throw, such as a store update, stays
            // applied.
            try
            {
                switch (message.CommandName)
                {
                    case "POI List Response":
                        {
                            // Each case casts with as and breaks on a null result, so a payload of
                            // the wrong type is ignored instead of throwing.
                            POIListResponseData pPointListData = message.Message as POIListResponseData;
                            if (pPointListData == null)
                            {
                                break;
                            }
                            List<POIInfo> pPointInfoList = pPointListData.GetPointInfoList();
                            // The list arrives in pieces, and each piece's points are appended to
                            // the store as that piece comes in.
                            foreach (POIInfo pPointInfo in pPointInfoList)
                            {
                                BasicDataContainer.PointMangerList.GetInstance.AppendPointInfo(pPointInfo);
                            }
                            // Only the last piece triggers a full refresh, so the control is
                            // rebuilt once after all pieces are in, not once per piece.
                            if (pPointListData.LastPiece)
                            {
                                _pPointSink.RefreshAllPOI();
                            }
                            break;
                        }
                    case "Update POI":
                        {
                            UpdatePOIData pUpdatePointData = message.Message as UpdatePOIData;
                            if (pUpdatePointData == null)
                            {
                                break;
                            }
                            // The store is changed before the sink is told, so it already holds
                            // the change when OnUpdatePoint runs. Add and delete keep the same
                            // order.
                            BasicDataContainer.PointMangerList.GetInstance.UpdatePointInfo(pUpdatePointData.POIGUID, pUpdatePointData.POIName, pUpdatePointData.Description);
                            _pPointSink.OnUpdatePoint(pUpdatePointData.POIGUID, pUpdatePointData.POIName, pUpdatePointData.Description);
                            break;
                        }
                    case "Add POI":
                        {
                            AddPOIData pAddPointData = message.Message as AddPOIData;
                            if (pAddPointData == null)
                            {
                                break;
                            }
                            BasicDataContainer.PointMangerList.GetInstance.AppendPointInfo(pAddPointData.poiInfo);
                            _pPointSink.OnAddPoint(pAddPointData.poiInfo);
                            break;
                        }
                    case "Delete POI":
                        {
                            DeletePOI pDeletePOI = message.Message as DeletePOI;
                            if (pDeletePOI == null)
                            {
                                break;
                            }
                            BasicDataContainer.PointMangerList.GetInstance.DeletePointInfoByGuid(pDeletePOI.POIGUID);
                            _pPointSink.OnDeletePoint(pDeletePOI.POIGUID);
                            break;
                        }
                    // A draw result only passes its coordinates on to the sink and stores nothing.
                    case "DrawInterestPoint":
                        {
                            DrawPointBusiness pDrawPointBusiness = message.Message as DrawPointBusiness;
                            if (pDrawPointBusiness == null)
                            {
                                break;
                            }
                            _pPointSink.ReturnDrawPoint(pDrawPointBusiness.longitude, pDrawPointBusiness.latitude);
                            break;
                        }
                    case "LanguageChange":
                        {
                            _pPointSink.OnLanguageChange();
                            break;
                        }
                    // Other names, such as the POI Edit Acknowledge that the protocol stack
                    // parses, are ignored here.
                    default:
                        {
                            break;
                        }
                }
            }
            catch
            {
            }
        }

        #endregion 结束
    }
}
