/*
 * Plays a wave file through DirectSound on a configured sound card, panned hard left or right.
 * Play resolves the file and creates the output device and buffer description once, then reuses
 * them. It rebuilds the sound buffer only when the requested file name changes, so repeated calls
 * for the same file replay the loaded buffer. Stop halts that buffer without releasing it.
 */
namespace DispatcherClient
{
    using System;
    using ClientConfig;
    using System.Windows.Forms;
    using System.IO;
    using Microsoft.DirectX.DirectSound;
    using BusinessCenter;
    public class MediaPlayer
    {
        private SecondaryBuffer buffer;
        private BufferDescription buffDes;
        private Device sound_device_output;
        private string className = "DispatcherClient.MediaPlayer.";

        public string DefaultMusicFile
        {
            get;
            set;
        }

        public string CurrentMusicFile
        {
            get;
            set;
        }

        public BufferPlayFlags PlayFlag
        {
            get;
            set;
        }

        public string PanLeftOrRight
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the requested file the current buffer was built for; it is compared with
        /// CurrentMusicFile to decide whether the buffer must be rebuilt.
        /// </summary>
        private string PreviousMusicFile{get;set;}

        public void Play(Control control)
        {
            try
            {
                string musicFile = CurrentMusicFile;
                // A missing or unset current file falls back to DefaultMusicFile. If that is also
                // missing, nothing plays and only a debug line is logged.
                if (!File.Exists(musicFile))
                {
                    musicFile = DefaultMusicFile;
                }
                if (File.Exists(musicFile))
                {
                    Guid driverType = Guid.Empty;
                    DevicesCollection devicesCol = new DevicesCollection();
                    // Every device whose description contains the configured card name overwrites
                    // driverType, so the last match wins; with no match, driverType stays
                    // Guid.Empty.
                    foreach (DeviceInformation devInfo in devicesCol)
                    {
                        if (devInfo.Description.Contains(AppConfig.GetInstance.SoundCardName))
                        {
                            driverType = devInfo.DriverGuid;
                        }
                    }

                    // The device is created once per player, using the control passed on that
                    // first call; later calls ignore a different control or card name.
                    if (sound_device_output == null)
                    {
                        sound_device_output = new Device(driverType);
                        sound_device_output.SetCooperativeLevel(control, CooperativeLevel.Normal);
                    }

                    if (buffDes == null)
                    {
                        buffDes = new BufferDescription();
                        buffDes.GlobalFocus = true;
                        buffDes.ControlVolume = true;
                        buffDes.ControlPan = true;
                    }                  
                    
                    // The check uses CurrentMusicFile, not the fallback actually loaded, so a
                    // player that keeps falling back to the default reuses its buffer.
                    if (buffer == null||!string.Equals(PreviousMusicFile, CurrentMusicFile))
                    {
                        if (buffer != null && !buffer.Disposed)
                        {
                            buffer.Stop();
                            buffer.Dispose();
                        }
                        buffer = new SecondaryBuffer(musicFile, buffDes, sound_device_output);
                        PreviousMusicFile = CurrentMusicFile;
                    }
                    // Only the string "0" pans left; null or any other value pans right.
                    if ("0".Equals(PanLeftOrRight))
                    {
                        buffer.Pan = Convert.ToInt32(Pan.Left);
                    }
                    else
                    {
                        buffer.Pan = Convert.ToInt32(Pan.Right);
                    }
                    buffer.Play(0, PlayFlag);
                    BusinessCenter.GetInstance.GetWriteLogFileContent(className + "Play", LogTypes.Debug, string.Format("playvoiceFile:{0}.", musicFile));
                }
                else
                {
                    BusinessCenter.GetInstance.GetWriteLogFileContent(className + "Play", LogTypes.Debug, string.Format("playvoiceFile:{0}.", musicFile));
                }
            }
            catch (Exception e)
            {
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "Play", LogTypes.Error, e.Message + e.StackTrace);
            }
        }

        public void Stop()
        {
            if (null != buffer)
            {
                buffer.Stop();
            }
        }
    }
}
