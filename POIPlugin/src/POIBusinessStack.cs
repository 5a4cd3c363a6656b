/*
 * Converts between POI business data objects and the IParam messages of the protocol layer.
 * GetNetBuffer builds outgoing CommandParam messages for list requests, adds, deletes and updates,
 * copying the command name and GUID and adding the POI fields as properties. Parser does the
 * reverse for list responses, edit acknowledgements, adds, deletes and updates. Both switch on the
 * command name and return null for an unknown name or for any exception raised while building, so
 * a malformed message is dropped without notice. Coordinates go out through
 * AppConfig.DoubleToString and come back through StringToDouble.
 */
using BusinessCenter;
using ClientConfig;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace POIPlugin
{
    public class POIBusinessStack : IProtocalStack
    {
        #region 组织协议

        /// <summary>
        /// 由业务数据组织协议数据
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            // A null pData, or data whose type does not match its command name, throws inside a
            // helper because its as cast yields null. The catch then takes over and the caller
            // gets null.
            try
            {
                string sCommandName = pData.GetCommandName();
                switch (sCommandName)
                {
                    case "POI List Request":
                        return GetNetBuffer_POIListRequest(pData);
                    case "Add POI":
                        return GetNetBuffer_AddPOI(pData);
                    case "Delete POI":
                        return GetNetBuffer_DeletePOI(pData);
                    case "Update POI":
                        return GetNetBuffer_UpdatePOI(pData);
                    default:
                        break;
                }
            }
            catch
            {
            }
            return null;
        }


        private IParam GetNetBuffer_POIListRequest(IBusinessData pData)
        {
            POIListRequestData pPointListRequestData = pData as POIListRequestData;
            // The list request carries only the command name and GUID, with no properties.
            CommandParam pParam = new CommandParam(pData.GetCommandName());
            pParam.SetCommandGUID(pPointListRequestData.GetCommandGUID());
            return pParam;
        }

        private IParam GetNetBuffer_AddPOI(IBusinessData pData)
        {
            AddPOIData pAddPointData = pData as AddPOIData;
            CommandParam pParam = new CommandParam(pAddPointData.GetCommandName());
            pParam.SetCommandGUID(pAddPointData.GetCommandGUID());

            // The POI fields are written as string properties under the same keys Parser_AddPOI
            // reads, so an added point is read back field for field. Coordinates go through
            // AppConfig.DoubleToString on the way out and StringToDouble on the way in.
            POIInfo pAddPoint = pAddPointData.poiInfo;
            //POI唯一标识，GUID格式
            pParam.AddProperty("POIGUID", pAddPoint.POIGUID);
            //POI类型，32整型
            pParam.AddProperty("POIType", pAddPoint.POIType.ToString());
            //POI名称
            pParam.AddProperty("POIName", pAddPoint.POIName);
            //POI经度
            string strTmp = ClientConfig.AppConfig.GetInstance.DoubleToString(pAddPoint.Longitude);
            pParam.AddProperty("Longitude", strTmp);

            //POI纬度
            strTmp = ClientConfig.AppConfig.GetInstance.DoubleToString(pAddPoint.Latitude);
            pParam.AddProperty("Latitude", strTmp);

            //POI备注信息
            pParam.AddProperty("Description", pAddPoint.Description);

            return pParam;
        }

        private IParam GetNetBuffer_DeletePOI(IBusinessData pData)
        {
            DeletePOI pPointDeleteData = pData as DeletePOI;
            // Only the GUID identifies the point to delete, and no other field is sent.
            CommandParam pParam = new CommandParam(pPointDeleteData.GetCommandName());
            pParam.SetCommandGUID(pPointDeleteData.GetCommandGUID());
            //POI唯一标识
            pParam.AddProperty("POIGUID", pPointDeleteData.POIGUID);

            return pParam;
        }

        private IParam GetNetBuffer_UpdatePOI(IBusinessData pData)
        {
            UpdatePOIData pPointUpdateData = pData as UpdatePOIData;
            // An update carries only the GUID, name and description, and leaves type and
            // coordinates out.
            CommandParam pParam = new CommandParam(pPointUpdateData.GetCommandName());
            pParam.SetCommandGUID(pPointUpdateData.GetCommandGUID());

            //POI唯一标识，GUID格式
            pParam.AddProperty("POIGUID", pPointUpdateData.POIGUID);
            //POI名称
            pParam.AddProperty("POIName", pPointUpdateData.POIName);
            //POI备注信息
            pParam.AddProperty("Description", pPointUpdateData.Description);

            return pParam;
        }


        #endregion 组织协议

        #region 解析协议

        /// <summary>
        /// 由协议数据组织业务数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public IBusinessData Parser(IParam param)
        {
            // As in GetNetBuffer, any exception from a parser ends here and the whole message
            // becomes null.
            try
            {
                string sCommandName = param.GetCommandName();
                switch (sCommandName)
                {
                    case "POI List Response":
                        return Parser_POIListResponse(param);
                    case "POI Edit Acknowledge":
                        return Parser_POIEditAcknowledge(param);
                    case "Add POI":
                        return Parser_AddPOI(param);
                    case "Delete POI":
                        return Parser_DeletePOI(param);
                    case "Update POI":
                        return Parser_UpdatePOI(param);
                    default:
                        break;
                }
            }
            catch
            {
            }
            return null;
        }

        private IBusinessData Parser_POIListResponse(IParam param)
        {
            POIListResponseData pPointListResponseData = new POIListResponseData();
            pPointListResponseData.SetCommandGUID(param.GetCommandGUID());
            pPointListResponseData.SetCommandName(param.GetCommandName());

            // PackageInfo is used only when exactly one such property is present. With none or
            // several, CurrentPiece and LastPiece keep whatever the new object started with.
            List<IParamProperty> paraList = param.GetProperty("PackageInfo");
            if (paraList.Count == 1)
            {
                //当前包序
                string strCurrentPiece = paraList[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(strCurrentPiece))
                {
                    // int.Parse throws on non-numeric text such as 1a, and Parser then returns
                    // null for the whole response. An empty value just leaves CurrentPiece unset.
                    pPointListResponseData.CurrentPiece = int.Parse(strCurrentPiece);
                }

                //是否最后一包
                string strLastPiece = paraList[0].GetChildValue("LastPiece");
                // Only the exact text 1 marks the last piece. Values such as 0 or true, or an
                // empty or missing value, all give false, so the processor does not refresh on
                // that piece.
                bool bLastPiece = strLastPiece == "1" ? true : false;
                pPointListResponseData.LastPiece = bLastPiece;
            }

            string strResult = param.GetPropertyValue("Result");
            // A result code that starts with 00 counts as success, so 0000 gives true and 0101
            // gives false. If the value comes back null, StartsWith throws and the response is
            // dropped.
            bool bResult = strResult.StartsWith("00");
            pPointListResponseData.Result = bResult;

            List<IParamProperty> Para_PointInfo = param.GetProperty("POIList");
            // Points are read only when there is exactly one POIList property, and each of its
            // children is one point.
            if (Para_PointInfo.Count == 1)
            {
                List<IParamProperty> allChildList = Para_PointInfo[0].GetChild();
                foreach (IParamProperty iChild in allChildList)
                {
                    POIInfo pPointInfo = new POIInfo();
                    // POIGUID，POI的唯一标识IDString
                    pPointInfo.POIGUID = iChild.GetChildValue("POIGUID");
                    // POI类型，32整型
                    int ipoiType = 0;
                    // A missing or non-numeric type leaves ipoiType at 0 instead of throwing.
                    int.TryParse(iChild.GetChildValue("POIType"), out ipoiType);
                    pPointInfo.POIType = ipoiType;
                    // POI名称
                    pPointInfo.POIName = iChild.GetChildValue("POIName");
                    // 备注
                    pPointInfo.Description = iChild.GetChildValue("Description");
                    string strlongitude = iChild.GetChildValue("Longitude");
                    string strlatitude = iChild.GetChildValue("Latitude");
                    // StringToDouble returns 0 for empty or unparseable text, so a bad coordinate
                    // becomes 0 without failing the whole list.
                    pPointInfo.Longitude = StringToDouble(strlongitude);
                    pPointInfo.Latitude = StringToDouble(strlatitude);

                    pPointListResponseData.AppendPointInfo(pPointInfo);
                }
            }
            return pPointListResponseData;
        }

        private IBusinessData Parser_POIEditAcknowledge(IParam param)
        {
            POIEditAcknowledge pPointEditAcknowledge = new POIEditAcknowledge();
            pPointEditAcknowledge.SetCommandGUID(param.GetCommandGUID());
            pPointEditAcknowledge.SetCommandName(param.GetCommandName());
            // The acknowledgement takes its GUID from the RegionGUID property and its name from
            // Name, not from the POIGUID and POIName keys the other POI messages use.
            pPointEditAcknowledge.POIGUID = param.GetPropertyValue("RegionGUID");
            pPointEditAcknowledge.POIName = param.GetPropertyValue("Name");

            string strResult = param.GetPropertyValue("Result");
            bool bResult = strResult.StartsWith("00");
            pPointEditAcknowledge.Result = bResult;
            return pPointEditAcknowledge;
        }

        /// <summary>
        /// 解析POI增加
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private IBusinessData Parser_AddPOI(IParam param)
        {
            // Reads the same keys GetNetBuffer_AddPOI writes, with type and coordinates falling
            // back to 0 when unreadable.
            AddPOIData pAddPointData = new AddPOIData();
            POIInfo pAddPointInfo = new POIInfo();
            pAddPointData.SetCommandGUID(param.GetCommandGUID());
            pAddPointData.SetCommandName(param.GetCommandName());
            // POIGUID，POI的唯一标识
            pAddPointInfo.POIGUID = param.GetPropertyValue("POIGUID");
            // POI类型，32整型
            int ipoiType = 0;
            int.TryParse(param.GetPropertyValue("POIType"), out ipoiType);
            pAddPointInfo.POIType = ipoiType;
            // POI名称
            pAddPointInfo.POIName = param.GetPropertyValue("POIName");
            // Description
            pAddPointInfo.Description = param.GetPropertyValue("Description");
            string strlongitude = param.GetPropertyValue("Longitude");
            string strlatitude = param.GetPropertyValue("Latitude");
            pAddPointInfo.Longitude = StringToDouble(strlongitude);
            pAddPointInfo.Latitude = StringToDouble(strlatitude);
            pAddPointData.poiInfo = pAddPointInfo;
            return pAddPointData;
        }

        /// <summary>
        /// 解析POI删除
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private IBusinessData Parser_DeletePOI(IParam param)
        {
            DeletePOI pPointDeleteData = new DeletePOI();
            pPointDeleteData.SetCommandGUID(param.GetCommandGUID());
            pPointDeleteData.SetCommandName(param.GetCommandName());
            //POI唯一标识
            pPointDeleteData.POIGUID = param.GetPropertyValue("POIGUID");
            return pPointDeleteData;
        }

        /// <summary>
        /// 解析POI修改
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private IBusinessData Parser_UpdatePOI(IParam param)
        {
            UpdatePOIData pPointUpdateData = new UpdatePOIData();
            pPointUpdateData.SetCommandGUID(param.GetCommandGUID());
            pPointUpdateData.SetCommandName(param.GetCommandName());
            //POIGUID，POI的唯一标识
            pPointUpdateData.POIGUID = param.GetPropertyValue("POIGUID");
            //POIName
            pPointUpdateData.POIName = param.GetPropertyValue("POIName");
            //Description
            pPointUpdateData.Description = param.GetPropertyValue("Description");
            return pPointUpdateData;
        }
        #endregion 解析协议

        /// <summary>
        /// Null or empty text and any parse failure both give 0, so a real coordinate of 0 cannot
        /// be told apart from a failure.
        /// </summary>
        public double StringToDouble(string strDouble)
        {
            try
            {
                if (string.IsNullOrEmpty(strDouble))
                {
                    return 0;
                }
                // A new NumberFormatInfo starts with invariant settings, and only the decimal
                // separator is copied from the current culture. With NumberStyles.Any, group
                // separators, signs and currency symbols are also accepted. In a culture using a
                // period, 116.5 gives 116.5, and 1,116.5 gives 1116.5 because the invariant comma
                // group separator is allowed.
                NumberFormatInfo ni = new NumberFormatInfo();
                ni.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                return double.Parse(strDouble, NumberStyles.Any, ni);
            }
            catch
            {
                return 0;
            }
        }

        #region IProtocalStack 成员
        /// <summary>
        /// 获取当前协议栈所支持的命令列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetSurpportCommand()
        {
            // A new list is built on each call. It holds the five incoming names Parser switches
            // on, and POI List Request is absent because Parser has no case for it.
            List<string> commandList = new List<string>();
            commandList.AddRange(new string[] { 
                "POI List Response",
                "Add POI",
                "Delete POI",
                "Update POI",
                "POI Edit Acknowledge"
            });
            return commandList;
        }

        #endregion
    }
}
