namespace AlarmRegionPlugin
{
    using BusinessCenter;
    /// <summary>
    /// Callback contract the alarm-region business layer calls to push changes to its user
    /// interface. Because the layer can raise these calls from other threads, an implementation
    /// that touches Windows Forms controls may need to marshal to the UI thread. Region calls
    /// identify a region by the same GUID string passed to AddRegion, DeleteRegion and
    /// UpdateRegion. The acknowledgement callbacks report server results as a bool and carry no
    /// error detail, so a failure can only be shown generically.
    /// </summary>
    public interface IAlarmRegionBusinessSink
    {
        /// <summary>
        /// Add Region
        /// </summary>
        /// <param name="regionInfo">Region Info</param>
        void AddRegion(RegionInfo regionInfo);

        /// <summary>
        /// Delete Region
        /// </summary>
        /// <param name="regionGuid">Region Guid</param>
        void DeleteRegion(string regionGuid);

        /// <summary>
        /// Update Region
        /// </summary>
        /// <param name="regionGuid">Region Guid</param>
        /// <param name="regionName">Region Name</param>
        /// <param name="iColor">Color</param>
        /// <param name="des">more description</param>
        void UpdateRegion(string regionGuid, string regionName, int iColor, string des);

        /// <summary>
        /// Draw Region Points
        /// </summary>
        /// <param name="points">point information</param>
        void DrawRegionPoints(string points);

        /// <summary>
        /// Refresh Region
        /// </summary>
        void RefreshRegion();

        /// <summary>
        /// Notify caller if RuleListItemData edited in server
        /// </summary>
        /// <param name="bSuccess">edit mothed excute result</param>
        void OnRuleListEidtAcknowledge(bool bSuccess);

        /// <summary>
        /// Notify caller if RegionItemData edited in server
        /// </summary>
        /// <param name="bSuccess">edit mothed excute result</param>
        /// <param name="regionName">Region Name</param>
        void OnRegionEditAcknowledge(bool bSuccess,string regionName);

        /// <summary>
        /// Get excute geo-fencing rule results from server
        /// </summary>
        /// <param name="cmdGuid">command Guid</param>
        /// <param name="alarmDataList">alarm data</param>
        void GeofencingAlarmQueryResponse(string cmdGuid, global::BusinessCenter.ReceiveAlarmDataList alarmDataList);

        /// <summary>
        /// Change language
        /// </summary>
        void OnLanguageChange();

        /// <summary>
        /// The request of new GeofencingAlarmList
        /// </summary>
        void OnGeofencingAlarmListRequest();
    }
}
