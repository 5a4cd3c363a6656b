/*
 * Lists playback states as fixed integers, including an all-track mode.
 */
namespace HistoryTrackPlugin
{
    //播放状态枚举定义，Play:播放、Pause：暂停、Stop: 停止 Disable:禁用
    public enum PlayStatus: int
    {
        Play = 0,
        Pause = 1,
        Stop = 2,
        Disable = 3,
        AllTrack = 4
    }
}
