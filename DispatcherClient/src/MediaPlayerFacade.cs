/*
 * Plays the client's alert sounds through MediaPlayer. Each one-shot sound builds a fresh player
 * for a fixed wave file in the application folder and plays it once. It is panned left when the
 * EmgCallVoice setting is "0" and right otherwise. The emergency sound instead keeps one looping
 * player in a field so that StopEmergencyMusic can halt it later. It starts only while the
 * emergency alarm list is non-empty and the EnableEmgVoice setting is not "1".
 */
namespace DispatcherClient
{
    using System;
    using ClientConfig;
    using MapContainer;
    using MessageCenter;
    using System.Windows.Forms;
    using BasicDataContainer;
    using Microsoft.DirectX.DirectSound;
    using DispatcherClient.Properties;
    using BusinessCenter;
    public class MediaPlayerFacade
    {
        /// <summary>
        /// Created on the first emergency play and kept for the facade's lifetime; holding it is
        /// what lets StopEmergencyMusic reach the looping buffer.
        /// </summary>
        private MediaPlayer emergencyPlayer;
        private string className = "DispatcherClient.MediaPlayerFacade.";
        public void PlayCallErrorMusic(Control control)
        {
            try
            {
                // Each call creates a new player with its own DirectSound device and buffer. No
                // DefaultMusicFile is set, so if callError.wav is missing nothing plays and
                // MediaPlayer only logs.
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.CurrentMusicFile = string.Format("{0}\\callError.wav", Application.StartupPath);
                // PanLeftOrRight is left null unless EmgCallVoice is exactly "0", and MediaPlayer
                // pans a null value to the right channel.
                if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                {
                    mediaPlayer.PanLeftOrRight = "0";
                }
                // The Default flag plays the buffer once instead of looping.
                mediaPlayer.PlayFlag = BufferPlayFlags.Default;
                mediaPlayer.Play(control);
            }
            catch (Exception e)
            {
                // Errors are logged rather than thrown, so callers get no signal that the sound
                // failed.
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayCallErrorMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        public void PlayMessageMusic(Control control)
        {
            try
            {
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.CurrentMusicFile = string.Format("{0}\\message.wav", Application.StartupPath);
                if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                {
                    mediaPlayer.PanLeftOrRight = "0";
                }
                mediaPlayer.PlayFlag = BufferPlayFlags.Default;
                mediaPlayer.Play(control);
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayMessageMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// 发起呼叫成功
        /// </summary>
        /// <param name="control"></param>
        public void PlayCallSuccessMusic(Control control)
        {
            try
            {
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.CurrentMusicFile = string.Format("{0}\\callSuccess.wav", Application.StartupPath);
                if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                {
                    mediaPlayer.PanLeftOrRight = "0";
                }
                mediaPlayer.PlayFlag = BufferPlayFlags.Default;
                mediaPlayer.Play(control);
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayMessageMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// 受到私密通话成功
        /// </summary>
        /// <param name="control"></param>
        public void PlayReceivePrivateCallSuccessMusic(Control control)
        {
            try
            {
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.CurrentMusicFile = string.Format("{0}\\playReceivePrivateCallSuccessMusic.wav", Application.StartupPath);
                if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                {
                    mediaPlayer.PanLeftOrRight = "0";
                }
                mediaPlayer.PlayFlag = BufferPlayFlags.Default;
                mediaPlayer.Play(control);
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayReceivePrivateCallSuccessMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// 遥测命令播放声音
        /// </summary>
        /// <param name="control"></param>
        public void PlayTelemetryMusic(Control control)
        {
            try
            {
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.CurrentMusicFile = string.Format("{0}\\telemetry.wav", Application.StartupPath);
                if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                {
                    mediaPlayer.PanLeftOrRight = "0";
                }
                mediaPlayer.PlayFlag = BufferPlayFlags.Default;
                mediaPlayer.Play(control);
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayTelemetryMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        public void PlayEmergencyMusic(Control control)
        {
            try
            {
                    // With no pending emergency alarms the call does nothing, even if the player
                    // is already looping.
                    if (EmgAlarmList.GetIntance.GetEmgAlarmList().Count > 0)
                    {
                        string enableEmgVoice = AppConfig.GetInstance.GetConfigString("EnableEmgVoice");
                        // A setting of "1" suppresses the emergency sound; any other value plays
                        // it.
                        if (!enableEmgVoice.Equals("1"))
                        {
                            if (null == this.emergencyPlayer)
                            {
                                this.emergencyPlayer = new MediaPlayer();
                                this.emergencyPlayer.DefaultMusicFile = string.Format("{0}\\emergency.wav", Application.StartupPath);
                                // Looping keeps the alarm sounding until StopEmergencyMusic is
                                // called; emergency.wav is the fallback when the configured file
                                // is missing.
                                this.emergencyPlayer.PlayFlag = BufferPlayFlags.Looping;
                            }
                            // Re-read on every call. When the configured name changes, MediaPlayer
                            // rebuilds its buffer; otherwise the same buffer is played again.
                            this.emergencyPlayer.CurrentMusicFile = ClientConfig.AppConfig.GetInstance.GetConfigString("EmgVoiceFileName");

                            // Once set to "0", the pan value stays on this reused player even if
                            // EmgCallVoice later changes.
                            if (ClientConfig.AppConfig.GetInstance.EmgCallVoice != null && ClientConfig.AppConfig.GetInstance.EmgCallVoice.Equals("0"))
                            {
                                this.emergencyPlayer.PanLeftOrRight = "0";
                            }
                            this.emergencyPlayer.Play(control);
                        }
                    }
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayEmergencyMusic", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Only stops the buffer. The player and its buffer are kept, so the next
        /// PlayEmergencyMusic plays the same buffer again unless the file name has changed.
        /// </summary>
        public void StopEmergencyMusic()
        {
            if (null != this.emergencyPlayer)
            {
                this.emergencyPlayer.Stop();
            }
        }
    }
}
