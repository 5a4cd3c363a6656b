/*
 * Receives the outcome of requests made through ISettingBusiness, with one acknowledgement per
 * kind of edited item, each passing identifying GUIDs and a result string. The audio link,
 * account, timed message, telemetry and encryption acknowledgements also carry a command GUID,
 * while the device, group, logic group and master radio ones carry only the item GUID.
 * OnLanguageChange, AudioLinkActiveStatus and OnReConnected are notifications rather than replies
 * to any request.
 */
namespace AdminSetPlugin
{
    /// <summary>
    /// 管理员操作回调类，业务类型由此进行回调
    /// 类由表示层实现
    /// </summary>
    public interface ISettingBusinessSink
    {


        #region 邮件服务器命令回执
        /// <summary>
        /// This callback passes responseCommand next to result because it serves the query, the
        /// update and both test requests.
        /// </summary>
        void MailServerCommandAcknowledge(string result, string responseCommand);
        #endregion

        #region 联动编辑命令回执
        /// <summary>
        /// 联动编辑命令回执
        /// </summary>
        /// <param name="guid">联动编辑命令GUID</param>
        /// <param name="audioLinkGUID">联动GUID</param>
        /// <param name="result">操作结果</param>
        void AudioLinkEditAcknowledge(string guid, string audioLinkGUID,string result);
        #endregion

        #region 主电台设置命令回执
        /// <summary>
        /// 主电台设置命令回执
        /// </summary>
        void MasterRadioUpdateAcknowledge(string deviceGUID, string result);
        #endregion

        #region 用户编辑命令回执
        /// <summary>
        /// 用户编辑命令回执
        /// </summary>
        /// <param name="userGUID">编辑用户GUID</param>
        /// <param name="result">操作结果</param>
        void AccountEditAcknowledge(string cmdguid, string userGUID, string result);
        #endregion

        #region 设备编辑命令回执
        /// <summary>
        /// 设备编辑命令回执
        /// </summary>
        /// <param name="deviceGUID">变更设备GUID</param>
        /// <param name="result">操作结果</param>
        void DeviceEditAcknowledge(string deviceGUID, string result);
        #endregion

        #region 分组编辑命令回执
        /// <summary>
        /// 分组编辑命令回执
        /// </summary>
        /// <param name="groupUID">编辑分组GUID</param>
        /// <param name="result">操作结果</param>
        void GroupEditAcknowledge(string groupUID, string result);
        #endregion

        #region 逻辑组编辑命令回执
        /// <summary>
        /// 逻辑组编辑命令回执
        /// </summary>
        /// <param name="groupUID">编辑逻辑组GUID</param>
        /// <param name="result">操作结果</param>
        void LogicGroupEditAcknowledge(string groupUID, string result);
        #endregion

        #region 图片管理回执
        /// <summary>
        /// The download reply returns the picture type and data as strings in place of a result.
        /// </summary>
        void UploadPictureResponse(string picGUID, string result);
        void DownloadPictureResponse(string picGUID, string picType, string picData);
        void DeletePictureResponse(string picGUID, string result);
        #endregion

        #region 逻辑组电台关系编辑命令回执
        /// <summary>
        /// A relation is identified by the pair of logic group and device GUIDs, so both come back
        /// with the result.
        /// </summary>
        void LogicGrouprelationshipEditAcknowledge(string logicgroupGUID, string deiveGUID, string result);
        #endregion

        #region 修改语言
        /// <summary>
        /// 修改语言
        /// </summary>
        void OnLanguageChange();
        #endregion

        #region 联动激活状态变更
        /// <summary>
        /// 联动激活状态变更
        /// </summary>
        /// <param name="guid">联动GUID</param>
        void AudioLinkActiveStatus(string guid);
        #endregion

        /// <summary>
        /// Carries no arguments and answers no request on ISettingBusiness.
        /// </summary>
        void OnReConnected();

        #region 定时消息命令回执
        /// <summary>
        /// The first GUID sits where AudioLinkEditAcknowledge places its command GUID, and the
        /// second names the timed message. The telemetry and encryption acknowledgements below
        /// follow the same shape.
        /// </summary>
        void TimeMessageEditAcknowledge(string guid, string timeMessageGUID, string result);
        #endregion

        #region 遥测命令回执
        void TelemetryEditAcknowledge(string guid, string telemetryGUID, string result);
        #endregion

        #region 加密命令回执
        void EncyptEditAcknowledge(string guid, string encryptGUID, string result);
        #endregion
    }
}
