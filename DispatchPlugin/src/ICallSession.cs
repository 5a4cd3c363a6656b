using BasicDataContainer;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// A full call panel (docked in the dispatch view or popped up): a mini-panel session plus
    /// what the sink passes on to every open panel.
    /// </summary>
    public interface ICallSession : IMiniCallSession
    {
        /// <summary>
        /// A channel switch of a master: the server's request (isACK false) or its answer.
        /// </summary>
        void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, MasterType masterMode, bool isACK);

        /// <summary>
        /// The settings file changed; PTT key and sound settings are read again.
        /// </summary>
        void OnSettingFileEdit();

        /// <summary>
        /// A key went down or up; a panel whose short-cut key it is presses or releases PTT.
        /// </summary>
        void SetPressKeyBoard(bool bKeyDown, string keyData);

        /// <summary>
        /// The external PTT key went down (true) or up.
        /// </summary>
        void SetUserExterPTT(bool bDown);

        void SetShowPrivateCall();

        /// <summary>
        /// A talk group was edited or deleted; a panel that calls it updates or drops its target.
        /// </summary>
        void UpdateGroupInfo(int groupID, bool isDelete);

        /// <summary>
        /// New caller and callee of a running call.
        /// </summary>
        void OnCallInfoUpdate(CallInfo callInfo);
    }
}
