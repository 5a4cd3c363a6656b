/*
 * Declares the requests the administrator settings panel can send, covering accounts, devices,
 * logic groups, groups, pictures, logic group to device relations, audio links, timed messages,
 * telemetry, mail server, encryption and the master radio. Every method returns void, so a result
 * reaches the caller only through the matching acknowledgement on ISettingBusinessSink, which
 * identifies the affected item by GUID. Most requests carry their fields in a Hashtable whose keys
 * this interface does not fix, while timed messages, telemetry and encryption pass typed objects
 * for add and update.
 */
using System.Collections;
using BasicDataContainer;

namespace AdminSetPlugin
{
    /// <summary>
    /// 管理员设置面板的业务类型
    /// </summary>
    public interface ISettingBusiness
    {

        #region 账号信息
        /// <summary>
        /// 普通用户新增 
        /// </summary>
        void AddAccount_Req(Hashtable ht);

        /// <summary>
        /// 普通用户修改
        /// </summary>
        void UpdateAccount_Req(Hashtable ht);

        /// <summary>
        ///  普通用户删除
        /// </summary>
        void DeleteAccount_Req(Hashtable ht);
        #endregion

        #region 设备信息
        /// <summary>
        /// 新增设备
        /// </summary>
        void AddRadio_Req(Hashtable ht);

        /// <summary>
        /// 修改设备
        /// </summary>
        void UpdateRadio_Req(Hashtable ht);

        /// <summary>
        /// 删除设备
        /// </summary>
        void DeleteRadio_Req(Hashtable ht);
        #endregion

        #region  逻辑信息

        /// <summary>
        /// 增加逻辑组
        /// </summary>
        void AddLogicGroup_Req(Hashtable ht);

        /// <summary>
        /// 修改逻辑组
        /// </summary>
        void UpdateLogicGroup_Req(Hashtable ht);

        /// <summary>
        /// 删除逻辑组
        /// </summary>
        void DeleteLogicGroup_Req(Hashtable ht);

        #endregion

        #region 主电台
        /// <summary>
        /// 设置当前主电台
        /// </summary>
        void UpdateMasterRadio_Req(System.Collections.Hashtable ht);
        #endregion

        #region 分组信息
        /// <summary>
        /// 新增分组
        /// </summary>
        void AddGroup_Req(System.Collections.Hashtable ht);

        /// <summary>
        /// 修改分组
        /// </summary>
        void UpdateGroup_Req(System.Collections.Hashtable ht);

        /// <summary>
        /// 删除分组
        /// </summary>
        void DeleteGroup_Req(System.Collections.Hashtable ht);
        #endregion

        #region 上传图片
        /// <summary>
        /// Upload and download take a Hashtable, but delete needs only the picture GUID. The
        /// replies come back as UploadPictureResponse, DownloadPictureResponse and
        /// DeletePictureResponse, and the download reply hands back the picture type and data as
        /// strings.
        /// </summary>
        void UploadPicture_Req(Hashtable ht);
        void DownloadPicture_Req(Hashtable ht);
        void DeletePicture_Req(string guid);
        #endregion

        #region 逻辑组电台关系
        /// <summary>
        /// A relation links a logic group and a device, so LogicGrouprelationshipEditAcknowledge
        /// returns both GUIDs.
        /// </summary>
        void LogicGrouprelationshipRequest(Hashtable ht);
        void AddLogicGrouprelationship(Hashtable ht);
        void DeleteLogicGrouprelationship(Hashtable ht);
        void UpdateLogicGrouprelationship(Hashtable ht);
        #endregion

        #region 联动信息
        /// <summary>
        /// AudioLinkQuery takes no arguments, and AudioLinkEditAcknowledge answers each edit with a
        /// command GUID and the link GUID.
        /// </summary>
        void AudioLinkQuery();
        void AddAudioLink(Hashtable ht);
        void DeleteAudioLink(Hashtable ht);
        void UpdateAudioLink(Hashtable ht);
        #endregion

        #region 定时消息
        /// <summary>
        /// Delete takes the item GUID plus a cmdGuid, while add and update take the whole object.
        /// Telemetry and encryption below follow the same shape, and each acknowledgement returns a
        /// GUID beside the item GUID.
        /// </summary>
        void AddTimeMessage(ITimeMessage timeMessage);
        void DeleteTimeMessage(string timeMessage, string cmdGuid);
        void UpdateTimeMessage(ITimeMessage timeMessage);
        #endregion

        #region 遥测命令

        void AddTelemetry(ITelemetry telemetry);
        void DeleteTelemetry(string telemetryGuid,string cmdGuid);
        void UpdateTelemetry(ITelemetry telemetry);
        #endregion

        #region 邮件服务器
        /// <summary>
        /// All four mail server requests are answered through the single
        /// MailServerCommandAcknowledge callback.
        /// </summary>
        void MailServerQuery();
        void UpdateMailServer(System.Collections.Hashtable ht);
        void MailServerSendingTestRequest(System.Collections.Hashtable ht);
        void MailServerReceivingTestRequest(System.Collections.Hashtable ht);
        #endregion

        #region 加密
        void AddEncrypt(IEncrypt encrypt);
        void DeleteEncrypt(string encryptGuid, string cmdGuid);
        void UpdateEncrypt(IEncrypt encrypt);
        #endregion
    }








}
