using BusinessCenter;

namespace POIPlugin
{
    /// <summary>
    /// Calls the point-of-interest add-in makes when points are added, removed, edited or
    /// refreshed, or the language changes.
    /// </summary>
    public interface IPOIBusinessSink
    {
        void OnAddPoint(POIInfo pointInfo);

        /// <summary>
        /// A point is found by its guid string, not by its POIInfo.
        /// </summary>
        void OnDeletePoint(string poiGuid);

        void OnUpdatePoint(string poiGuid,string poiName,string des);
        /// <summary>
        /// 刷新已有POI
        /// </summary>
        void RefreshAllPOI();

        ///<summary>
        /// 返回经纬度给添加poi窗体
        /// </summary>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        void ReturnDrawPoint(string longitude, string latitude);

        /// <summary>
        /// 设置控件
        /// </summary>
        /// <param name="POIControl"></param>
        void SetPOIControl(ShowPointControl POIControl);

        /// <summary>
        /// 语言更改
        /// </summary>
        void OnLanguageChange();
    }
}
