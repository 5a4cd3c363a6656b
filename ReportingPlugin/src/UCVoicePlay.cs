/*
 * Plays a recorded call from a WAV file through DirectSound, showing the caller, the callee, a
 * call-type icon, the elapsed and total time, and a clickable progress bar. The host handles
 * playclick and calls Play, which runs on the UI thread through Invoke. Play opens the sound
 * device once through initPlay, loads a SecondaryBuffer when m_state or the file requires it, and
 * then starts, pauses or switches playback. The string m_state ("", "Play" or "Pause") is shared
 * by Play, the timer tick, updateState and ResetStatus, and it decides what the next call does.
 * timerPlay drives updateState, which redraws the times and the bar and sets m_state back to ""
 * when the buffer stops; clicks on the bar seek, and btnVoice toggles between the stored volume
 * and _minVoice.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using Microsoft.DirectX.DirectSound;
using System.IO;

namespace ReportingPlugin
{
    /// <summary>
    /// 放语音播放的公共控件
    /// </summary>
    public class UCVoicePlay : UserControl
    {
        /// <summary>
        /// UI状态
        /// </summary>
        private string m_state = "";
        /// <summary>
        /// 录音回放音量是否静音
        /// </summary>
        private bool disVioce = false;
      
        /// <summary>
        /// 当前语音音量
        /// </summary>
        private int curVioce = 0;
        /// <summary>
        /// 判断是否第一次播放（begin）
        /// </summary>
        private string _tempWavPathFileNameP = "";
        /// <summary>
        /// 判断是否第一次播放（begin）
        /// </summary>
        private string _tempFileNameP = string.Empty;
        /// <summary>
        /// 主叫
        /// </summary>
        private string _from = string.Empty;
        /// <summary>
        /// 被叫
        /// </summary>
        private string _to = string.Empty;
        /// <summary>
        /// 通话类型：默认全呼
        /// </summary>
        private string _callType = string.Empty;
        /// <summary>
        /// This is the volume used while muted, in hundredths of a decibel as DirectSound uses.
        /// -5000 is 50 dB below full.
        /// </summary>
        private int _minVoice = -5000;
        /// <summary>
        /// Prefix for the log source names, so entries read like
        /// "ReportingPlugin.UCVoicePlay.initPlay".
        /// </summary>
        string className = "ReportingPlugin.UCVoicePlay.";
        #region 播放
        Hashtable htSoundCard;
        private DevicesCollection sound_devices = null;
        /// <summary>
        /// Created once by initPlay and shared by every buffer loaded afterwards; nothing in this
        /// control recreates it.
        /// </summary>
        private Device sound_device_output = null;
        /// <summary>
        /// Created only together with the device and passed to every SecondaryBuffer, so each
        /// loaded recording accepts Volume and Pan changes.
        /// </summary>
        private BufferDescription buffDes = null;
        /// <summary>
        /// The one buffer holding the current recording. Each load disposes the old one and
        /// replaces it, and after ResetStatus the field still refers to a disposed buffer, which is
        /// why callers test Disposed as well as null.
        /// </summary>
        private SecondaryBuffer secondary_buffer = null;
        /// <summary>
        /// This volume is applied to every newly loaded buffer. 0 is full volume with no
        /// attenuation.
        /// </summary>
        private int currentVoice = 0;//暂停当前音量
        /// <summary>
        /// 暂停
        /// </summary>
        public event EventHandler<EventArgs> playclick;
        #endregion
        /// <summary>
        /// Owns timerPlay and myRoundPanlRight, which are constructed with it, so Dispose releases
        /// both through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox pbxCallType;
        private Label lblToText;
        private Label lblFromText;
        private Label lblTo;
        private Label lblFrom;
        private System.Windows.Forms.Panel panelPalyAt;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Timer timerPlay;
        private MyRoundPanl myRoundPanlRight;
        private System.Windows.Forms.Label atl_Cur;
        private System.Windows.Forms.Label atl_All;
        private System.Windows.Forms.Panel panelAllPlay;
        private MyButton btn_Play;
        private MyButton btnVoice;

        /// <summary>
        /// UI绘制，
        /// 初始化变量，
        /// </summary>
        public UCVoicePlay()
        {
            // Must run first, because every line below sets properties on the controls it creates.
            InitializeComponent();
         
            // These values override the designer layout in InitializeComponent.
            this.Size = new Size(761, 56);
            this.btn_Play.Location = new Point(258, 4);
            this.btnVoice.Location = new Point(280, 35);
            this.myRoundPanlRight.Location = new Point(323, 5);
            this.panelAllPlay.Height = 17; 
            this.pbxCallType.Size = new Size(24, 24);

            // The voice button starts with the volume icon in all four image slots, matching
            // disVioce = false.
            this.btnVoice.BackgroundImage =Resource.volume;
            this.btnVoice.BackMouseDownImage = Resource.volume;
            this.btnVoice.BackMouseOnImage = Resource.volume;
            this.btnVoice.BackNormalImage = Resource.volume;

            // Nothing is loaded yet, so the play button shows the play icon and not pause.
            this.btn_Play.BackgroundImage = Resource.play;
            this.btn_Play.BackMouseDownImage = Resource.play_down;
            this.btn_Play.BackMouseOnImage = Resource.play_on;
            this.btn_Play.BackNormalImage = Resource.play;

            // lblFileName sits inside panelPalyAt, the filled part of the bar, and stays hidden
            // until Play loads a file.
            this.lblFileName.Visible = false;
            this.lblFileName.Location = new Point(3, 3);

            this.atl_All.Text = string.Empty;
            this.atl_Cur.Text = string.Empty;
            //进度条
            this.panelPalyAt.Width = 0;

            disVioce = false;
            curVioce = 0;
            this.btnVoice.BringToFront();


            // These fixed colours replace the ForeColor values set by InitializeComponent.
            lblFromText.ForeColor = ColorTranslator.FromHtml("#00bff3");
            lblToText.ForeColor = ColorTranslator.FromHtml("#7cc576");
            lblFromText.Text = string.Empty;
            lblToText.Text = string.Empty;
            // Every playback element starts hidden. ResetStatus returns the control to this same
            // hidden state.
            pbxCallType.Visible = false;
            panelPalyAt.Visible = false;
            panelAllPlay.Visible = false;
            lblFrom.Visible = false;
            lblTo.Visible = false;
        }

     
        /// <summary>
        /// 重置控件初始化状态
        /// </summary>
        public void ResetStatus()
        {
            // All failures are logged and swallowed, so a caller cannot tell whether the reset
            // completed.
            try
            {
                // Setting m_state to "" makes the next Play take the loading branch and show the
                // file name again.
                m_state = "";
                this.lblFileName.Visible = false;
                this.atl_All.Text = string.Empty;
                this.atl_Cur.Text = string.Empty;
                //进度条
                this.panelPalyAt.Width = 0;
                this.btnVoice.BringToFront();
                this.lblFromText.Text = string.Empty;
                this.lblToText.Text = string.Empty;
                this.lblFrom.Visible = false;
                this.lblTo.Visible = false;
                pbxCallType.Visible = false;
                this.panelPalyAt.Visible = false;
                this.panelAllPlay.Visible = false;

                // disVioce survives a reset, so the icon keeps showing the mute state.
                // currentVoice keeps the next buffer muted too.
                if (disVioce)
                {
                    this.btnVoice.BackgroundImage = Resource.mute;
                    this.btnVoice.BackMouseDownImage = Resource.mute;
                    this.btnVoice.BackMouseOnImage = Resource.mute;
                    this.btnVoice.BackNormalImage = Resource.mute;
                }
                else
                {
                    this.btnVoice.BackgroundImage = Resource.volume;
                    this.btnVoice.BackMouseDownImage = Resource.volume;
                    this.btnVoice.BackMouseOnImage = Resource.volume;
                    this.btnVoice.BackNormalImage = Resource.volume;
                }

                // Stopping the timer before disposing keeps ticks from reading a disposed buffer.
                // m_state "" forces the next Play to load the file anew.
                timerPlay.Stop();
                // Dispose leaves the reference in the field. Later code relies on the Disposed
                // flag, not on null, to skip this buffer.
                if (secondary_buffer != null && !secondary_buffer.Disposed)
                {
                    secondary_buffer.Stop();
                    secondary_buffer.Dispose();
                }
                // With the name cleared, Play's file-change test stays false until a Play call
                // completes and stores a name again. _tempWavPathFileNameP is kept.
                _tempFileNameP = string.Empty;
                this.btn_Play.BackgroundImage = Resource.play;
                this.btn_Play.BackMouseDownImage = Resource.play_down;
                this.btn_Play.BackMouseOnImage = Resource.play_on;
                this.btn_Play.BackNormalImage = Resource.play;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"ResetStatus",
                    0, ex.Message + ex.StackTrace);
            }

        }

 

        /// <summary>
        /// 播放初始化
        /// </summary>
        void initPlay()
        {
            try
            {
                // The devices are enumerated on every call, although the chosen Guid is used only
                // while sound_device_output is still null.
                Guid deviceGuid = Guid.Empty;
                // If several devices match, the last one wins. If none matches, Guid.Empty opens
                // the default playback device.
                foreach (DeviceInformation icColl in new DevicesCollection())
                {
                    // The match is a substring test of each device description against the
                    // configured sound card name.
                    if (icColl.Description.Contains(AppConfig.GetInstance.SoundCardName))
                    {
                        deviceGuid = icColl.DriverGuid;
                    }
                }

                // The device is created only once, so the sound card chosen on the first call
                // stays in use for the control's lifetime.
                if (sound_device_output == null)
                {
                    // If this constructor throws, the field stays null and the catch logs the
                    // error, so the next Play retries creating the device.
                    sound_device_output = new Device(deviceGuid);
                    // DirectSound needs a window handle for its cooperative level. This control
                    // supplies it.
                    sound_device_output.SetCooperativeLevel(this,  CooperativeLevel.Normal);

                    // buffDes is only created inside the device-creation branch, so the device and
                    // the description come into being together.
                    if (buffDes == null)
                    {
                        buffDes = new BufferDescription();
                        // GlobalFocus keeps audio playing when another window has focus.
                        // ControlVolume and ControlPan are required before Volume and Pan can be
                        // set on the buffer.
                        buffDes.GlobalFocus = true;
                        buffDes.ControlVolume = true;
                        buffDes.ControlPan = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown. Play continues, and a missing device then shows
                // up as a failure to build the buffer.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "initPlay",
                    0, ex.Message + ex.StackTrace);
            }
        }



        /// <summary>
        /// The play button only raises playclick. Loading, pausing and resuming all happen when the
        /// host calls Play.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // The host decides what a click means and calls Play. With no subscriber the null
                // event throws, and the exception is only logged.
                playclick(sender, e);
            }
            catch (Exception ex)
            { 
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("PlayVoice", 2, ex.ToString());
            }
        }
        /// <summary>
        /// 播放停止
        /// </summary>
        public void PlayStop()
        {
            // Unlike ResetStatus, this leaves the timer running and the buffer alive, so a later
            // Play resumes from the same position.
            try
            {
                // Stop keeps the buffer and its position and does not change m_state.
                if (secondary_buffer != null && !secondary_buffer.Disposed)
                {
                    secondary_buffer.Stop();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayStop", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 播放语音
        /// </summary>
        /// <param name="filePathName">文件物理路径</param>
        /// <param name="fileName">语音名称</param>
        /// <param name="fromCall">主叫</param>
        /// <param name="toCall">被叫</param>
        /// <param name="calltype">呼叫类型</param>
        public void Play(string filePathName, string fileName, string fromCall, string toCall, string calltype)
        {
            try
            {
                // The lambda captures the five arguments and runs as a single unit on the UI
                // thread.
                Action playAction = () =>
                {
                    // Called on every Play. After the first success, it only re-enumerates the
                    // devices and returns.
                    initPlay();//播放器组件初始化
                   
                    // A buffer is (re)loaded only when the state is "" (first play, after
                    // ResetStatus, or after a recording finished), or when a different file is
                    // requested and a file name was already recorded. ResetStatus clears that
                    // name, so after a reset only the "" state triggers loading.
                    if (m_state == "" || (!_tempWavPathFileNameP.Equals(filePathName)
                        && !_tempFileNameP.Equals(string.Empty)))            //第一次播放
                    {
                        // While playing, a changed file is loaded by the "Play" branch below
                        // instead.
                        if (m_state != "Play")
                        {
                            // The current buffer is stopped before it is disposed, so no sound
                            // continues from a buffer that is being released.
                            PlayStop();
                            //以下操作用于第一次加载播放器组件资源
                            if (secondary_buffer != null && !secondary_buffer.Disposed)
                            {
                                secondary_buffer.Dispose();
                            }

                            // FileInfo.Length throws if the file does not exist. That exception
                            // passes out through Invoke to Play's catch, which draws the bar full.
                            FileInfo fileP = new FileInfo(filePathName);
                            // Files of 100 bytes or less get no new buffer. The old one was just
                            // disposed, so the Disposed checks below skip playback for them.
                            if (fileP.Length > 100)
                            {
                                // The buffer is built from the whole file. updateState later takes
                                // its BufferBytes as the recording's total length.
                                secondary_buffer = new SecondaryBuffer(filePathName, buffDes, sound_device_output);
                                // Applying the stored volume here carries the mute state over to
                                // each newly loaded recording.
                                secondary_buffer.Volume = currentVoice;
                                // A fresh load always starts at the beginning, so the Play(0, ...)
                                // further down plays from offset 0.
                                secondary_buffer.SetCurrentPosition(0);
                            }
                        }
                    }
                    //播放器底部界面显示，以及文件名和通话方信息
                    panelPalyAt.Visible = true;
                    panelAllPlay.Visible = true;
                    // The file name is set here only for a fresh load. When switching files during
                    // playback it is set in act below.
                    if (m_state == "")
                    {
                        this.lblFileName.Text = fileName;                                 //文件名
                        this.lblFileName.Visible = true;
                    }
                    lblFrom.Visible = true;
                    lblTo.Visible = true;

                    lblFromText.Text = fromCall;                                          //主叫
                    // This Graphics object is used only to measure the two strings below, in a
                    // 10-point Arial font.
                    Graphics g = this.CreateGraphics();
                    // lblFromText is AutoSize, so its Width grows with the text, and 163 px is the
                    // limit before the text is shortened to about 160 px.
                    if (lblFromText.Width > 163)
                    {
                        SizeF s = g.MeasureString(lblFromText.Text, new Font("Arial", 10));
                        // ASCII encoding gives one byte per character, so l is the character count
                        // and s.Width / l is the average character width. Example: 240 px over 30
                        // characters is 8 px each, 160 / 8 = 20 characters kept, then "...".
                        byte[] b = System.Text.Encoding.ASCII.GetBytes(lblFromText.Text); int l = b.Length;
                        // Convert.ToInt32 rounds to the nearest integer, so 19.6 characters
                        // becomes 20 before Substring cuts the text.
                        int laa = Convert.ToInt32((160f / (s.Width / l)));
                        lblFromText.Text = lblFromText.Text.Substring(0, laa) + "...";
                    }

                    lblToText.Text = toCall;
                    // The same shortening is applied to the callee, with a 173 px limit and a 165
                    // px target. Example: 280 px over 35 characters is 8 px each, so 165 / 8
                    // rounds to 21 characters plus "...".
                    if (lblToText.Width > 173)
                    {
                        SizeF s = g.MeasureString(lblToText.Text, new Font("Arial", 10));
                        byte[] b = System.Text.Encoding.ASCII.GetBytes(lblToText.Text); int l = b.Length;
                        int laa = Convert.ToInt32((165f / (s.Width / l)));
                        lblToText.Text = lblToText.Text.Substring(0, laa) + "...";
                    }

                    // Any call type other than "1", "2", "803" or "804" shows the AllCall icon.
                    if (calltype.Equals("1"))
                    {
                        pbxCallType.Image = Resource.PrivateCall;                  //呼叫类型
                    }
                    else if (calltype.Equals("2"))
                    {
                        pbxCallType.Image = Resource.GroupCall;                  //呼叫类型
                    }
                    else if (calltype.Equals("803"))
                    {
                        pbxCallType.Image = Resource.intercom;                  //呼叫类型
                    }
                    else if (calltype.Equals("804"))
                    {
                        pbxCallType.Image = Resource.SIP;                  //呼叫类型
                    }
                    else
                    {
                        pbxCallType.Image = Resource.AllCall;                  //呼叫类型
                    }
                    pbxCallType.Visible = true;


                    // Playing the same file again acts as pause. Requesting a different file while
                    // playing loads and starts that file directly.
                    if (m_state == "Play")  //继续播放
                    {
                        // This is a plain string comparison of the full path, so the same file
                        // given by a different path string counts as a new file.
                        if (_tempWavPathFileNameP != filePathName)
                        {
                            // If the new file is 100 bytes or less, nothing in this branch runs
                            // and the current recording keeps playing.
                            FileInfo fileP1 = new FileInfo(filePathName);
                            if (fileP1.Length > 100)
                            {
                                // This repeats the device setup, which is already done. Only the
                                // enumeration runs again.
                                initPlay();
                                Action act = () =>
                                {
                                    // The elapsed time restarts at zero for the newly loaded file.
                                    atl_Cur.Text = "00:00:00";
                                    lblFileName.Text = fileName;
                                };
                                // This code already runs on the UI thread, so this Invoke executes
                                // the action inline.
                                this.Invoke(act);

                                // The old buffer is stopped and released before the new file
                                // replaces it in the shared field.
                                if (secondary_buffer != null && !secondary_buffer.Disposed)
                                {
                                    secondary_buffer.Stop();
                                    secondary_buffer.Dispose();
                                }
                                secondary_buffer = new SecondaryBuffer(filePathName, buffDes, sound_device_output);
                                // currentVoice carries the current mute state over to the new
                                // buffer.
                                secondary_buffer.Volume = currentVoice;
                                // 仅在特定模式下使用 -10000声道只有左声道-10000~10000 左右声道不断的转换
                                if (AppConfig.GetInstance.RecordReplayVoice.Equals("0"))
                                { 
                                    // RecordReplayVoice "0" sends the recording to the left
                                    // channel only. Any other value sends it to the right. Pan is
                                    // reapplied before every Play.
                                    secondary_buffer.Pan =Convert.ToInt32( Pan.Left);
                                }
                                else
                                {
                                    secondary_buffer.Pan = Convert.ToInt32(Pan.Right);
                                }
                                // Play without the Looping flag plays once, which is what the
                                // end-of-recording check in updateState relies on.
                                secondary_buffer.Play(0, BufferPlayFlags.Default);
                                // m_state stays "Play", so the next call with this same path
                                // pauses it.
                                m_state = "Play";

                                this.btn_Play.BackgroundImage = Resource.pause;
                                this.btn_Play.BackMouseDownImage = Resource.pause_down;
                                this.btn_Play.BackMouseOnImage = Resource.pause_on;
                                this.btn_Play.BackNormalImage = Resource.pause;
                                // The timer is restarted so that updateState keeps redrawing the
                                // times and the bar for the new buffer.
                                timerPlay.Start();
                            }
                        }
                        else
                        {
                            // This is the pause case. It needs a live buffer; with a disposed one,
                            // the state remains "Play".
                            if (secondary_buffer != null && !secondary_buffer.Disposed)
                            {
                                secondary_buffer.Stop();
                                // "Pause" keeps the timer from updating, and the next Play goes to
                                // the resume branch.
                                m_state = "Pause";
                                // SetPlayBtnImg switches the button back to the play icon because
                                // m_state is no longer "Play".
                                SetPlayBtnImg();
                            }
                        }
                    }
                    else  
                    {
                        // Covers "" and "Pause". Play resumes from the current cursor, which is 0
                        // after loading and unchanged after Stop, so a paused recording continues
                        // where it stopped.
                        if (secondary_buffer != null && !secondary_buffer.Disposed)
                        {
                            if (AppConfig.GetInstance.RecordReplayVoice.Equals("0"))
                            {
                                secondary_buffer.Pan = Convert.ToInt32(Pan.Left);
                            }
                            else
                            {
                                secondary_buffer.Pan = Convert.ToInt32(Pan.Right);
                            }
                            // Position 0 here is a reserved argument, not a seek, so playback
                            // continues from the buffer's current cursor.
                            secondary_buffer.Play(0, BufferPlayFlags.Default);
                            m_state = "Play";
                            this.btn_Play.BackgroundImage = Resource.pause;
                            this.btn_Play.BackMouseDownImage = Resource.pause_down;
                            this.btn_Play.BackMouseOnImage = Resource.pause_on;
                            this.btn_Play.BackNormalImage = Resource.pause;
                            // The timer may already be running after a pause, and starting it
                            // again keeps it running.
                            timerPlay.Start(); 
                        }
                    }
                };
                // Play may be called from any thread. Invoke runs the whole sequence on the UI
                // thread and waits for it. An exception inside it surfaces here and goes to the
                // catch below.
                this.Invoke(playAction);

                // These are updated only after a successful Invoke. On failure they keep the
                // previous file, so the next call compares against that.
                _tempWavPathFileNameP = filePathName;
                _tempFileNameP = fileName;
            }
            catch (Exception ex)
            {
                // On failure the progress bar is drawn full.
                this.panelPalyAt.Width = this.panelAllPlay.Width;
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("PlayVoice", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The icon is changed only when not playing. While the state is "Play", the pause icon set
        /// by Play is left as it is.
        /// </summary>
        public void SetPlayBtnImg()
        {
            if (m_state != "Play")
            {
                this.btn_Play.BackgroundImage = Resource.play;
                this.btn_Play.BackMouseDownImage = Resource.play_down;
                this.btn_Play.BackMouseOnImage = Resource.play_on;
                this.btn_Play.BackNormalImage = Resource.play;
            }
        }
        /// <summary>
        /// timerPlay has no Interval set in InitializeComponent, so it ticks at the WinForms
        /// default of 100 ms.
        /// </summary>
        private void timerPlay_Tick(object sender, EventArgs e)
        {
            try
            {
                // While paused the timer keeps running, but the display is not updated.
                if (m_state == "Play")
                {
                    updateState();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "timerPlay_Tick", 0, ex.Message + ex.StackTrace);
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "timer1_Tick", 0, ex.Message + ex.StackTrace);
            }



        }
        /// <summary>
        /// 更新状态
        /// </summary>
        private void updateState()
        {
            // Any failure here, such as a null or disposed buffer, is logged on each tick for as
            // long as the timer runs.
            try
            {
                // The "" state appears only after a reset or after a recording finished, and then
                // both time labels show zero.
                if (m_state != "")
                {
                    //总的播放时间
                    double alls = Convert.ToDouble(this.secondary_buffer.Caps.BufferBytes) / Convert.ToDouble(this.secondary_buffer.Format.AverageBytesPerSecond);
                    // The seconds are split into hours, minutes (s) and seconds (miao). Example:
                    // 3725 s gives 1 h, 2 min, 5 s, shown as 01:02:05.
                    int h = (int)(alls / 3600);
                    int s = (int)((alls - h * 3600) / 60);
                    int miao = (int)(alls - (h * 3600 + s * 60));
                    // A non-empty recording shorter than one second shows 00:00:01 instead of
                    // 00:00:00.
                    if (h == 0 && s == 0 && miao == 0 && alls > 0)  //时间小于1秒修改为1秒
                    {
                        miao = 1;
                    }
                    this.atl_All.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", h, s, miao);


                    //当前播放位置
                    int iStart;
                    int iEnd;
                    // The first out value is the play cursor, and only that one is used to measure
                    // the elapsed time.
                    this.secondary_buffer.GetCurrentPosition(out iStart, out iEnd);
                    double tStart = 0;
                    tStart = Convert.ToDouble(iStart) / Convert.ToDouble(this.secondary_buffer.Format.AverageBytesPerSecond);
                    // The progress bar width is proportional to the elapsed time. Example: 433 px
                    // wide, 30 s total, 15 s elapsed gives 216 px.
                    this.panelPalyAt.Width = (int)(this.panelAllPlay.Width / alls * tStart);

                    // The elapsed time is split the same way as the total, rounded down to whole
                    // seconds, with the same 1-second minimum once playback has moved.
                    int cur_h = (int)(tStart / 3600);
                    int cur_s = (int)((tStart - cur_h * 3600) / 60);
                    int cur_miao = (int)(tStart - (cur_h * 3600 + cur_s * 60));
                    if (cur_h == 0 && cur_s == 0 && cur_miao == 0 && tStart > 0)
                    {
                        cur_miao = 1;
                    }
                    this.atl_Cur.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", cur_h, cur_s, cur_miao);

                    //播放完毕
                    if (!this.secondary_buffer.Status.Playing)
                    {
                        // The bar is drawn full, and m_state "" makes the next Play reload the
                        // file and start from the beginning.
                        this.panelPalyAt.Width = this.panelAllPlay.Width;
                        m_state = "";
                        this.btn_Play.BackgroundImage = Resource.play;
                        this.btn_Play.BackMouseDownImage = Resource.play_down;
                        this.btn_Play.BackMouseOnImage = Resource.play_on;
                        this.btn_Play.BackNormalImage = Resource.play;
                        if (!secondary_buffer.Disposed)
                        {
                            // The timer is stopped only when the buffer is still alive; with a
                            // disposed buffer it keeps ticking.
                            timerPlay.Stop();
                        }
                    }
                }
                else
                {
                    this.atl_All.Text = "00:00:00";
                    this.atl_Cur.Text = "00:00:00";
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "updateState", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 静音/恢复播放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVoice_Click(object sender, EventArgs e)
        {
            try
            {
                if (secondary_buffer != null && !secondary_buffer.Disposed)
                {
                    // disVioce is only changed here, and it survives ResetStatus, so the next
                    // recording loads muted through currentVoice.
                    if (!disVioce)
                    {
                        // The pre-mute volume is saved in curVioce and restored on the next click.
                        // Nothing toggles when no live buffer exists.
                        curVioce = currentVoice;
                        // _minVoice is applied to the live buffer and stored in currentVoice, so
                        // buffers loaded later also start at the muted level.
                        currentVoice = _minVoice;
                        secondary_buffer.Volume = currentVoice;
                        this.btnVoice.BackgroundImage = Resource.mute;
                        this.btnVoice.BackMouseDownImage = Resource.mute;
                        this.btnVoice.BackMouseOnImage = Resource.mute;
                        this.btnVoice.BackNormalImage = Resource.mute;
                        disVioce = true;
                    }
                    else
                    {
                        // Unmuting restores the saved level to both the field and the live buffer.
                        currentVoice = curVioce;
                        secondary_buffer.Volume = curVioce;
                        this.btnVoice.BackgroundImage = Resource.volume;
                        this.btnVoice.BackMouseDownImage = Resource.volume;
                        this.btnVoice.BackMouseOnImage = Resource.volume;
                        this.btnVoice.BackNormalImage = Resource.volume;
                        disVioce = false;
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "btnVoice_Click", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 控制播放时间位置
        /// </summary>
        /// <param name="e"></param>
        private void ControlPalyPosition(MouseEventArgs e)
        {
            try
            {
                int cur_s;
                int cur_start;
                int cur_end;
                int buffersec;//总时长
                int all_s;
                // Seeking only works while playing. Clicks while paused or stopped are ignored.
                if (this.secondary_buffer.Status.Playing)
                {
                    this.secondary_buffer.GetCurrentPosition(out cur_start, out cur_end);
                    cur_s = cur_start / this.secondary_buffer.Format.AverageBytesPerSecond;
                    //总长度
                    buffersec = this.secondary_buffer.Caps.BufferBytes / this.secondary_buffer.Format.AverageBytesPerSecond;
                    if (!this.secondary_buffer.Disposed)
                    {
                        // The buffer is stopped, repositioned, then started again from the new
                        // cursor.
                        this.secondary_buffer.Stop();
                    }
                    // all_s holds the bar width in pixels. Example: a 433 px bar, a 30 s file and
                    // a click at x = 216 give 216 / 433 × 30 = 14.97, which rounds to 15 s, so the
                    // offset is 15 × AverageBytesPerSecond.
                    all_s = panelAllPlay.Width;
                    // panelAllPlay and panelPalyAt both start at x=0, so e.X from either is a
                    // position along the full bar.
                    int sl = e.X;
                    //定位当前播放位置
                    this.secondary_buffer.SetCurrentPosition(this.secondary_buffer.Format.AverageBytesPerSecond * Convert.ToInt32(Convert.ToDouble(sl) / all_s * buffersec));


                    // The cursor is read back so the bar and label show where the buffer actually
                    // landed, again in whole seconds.
                    this.secondary_buffer.GetCurrentPosition(out cur_start, out cur_end);
                    cur_s = cur_start / this.secondary_buffer.Format.AverageBytesPerSecond;

                    // The bar width uses the whole-second position. Example: 15 s of 30 s on 433
                    // px gives 216.5, which Convert.ToInt32 rounds to 216 (to even).
                    this.panelPalyAt.Width = Convert.ToInt32(this.panelAllPlay.Width / Convert.ToDouble(buffersec) * cur_s);
                    // The hours, minutes and seconds are split with integer arithmetic. Unlike
                    // updateState, there is no 1-second minimum here.
                    int cur_h = cur_s / 3600;
                    int cur_m = (cur_s - cur_h * 3600) / 60;
                    int new_s = cur_s - (cur_h * 3600 + cur_m * 60);
                    atl_Cur.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", cur_h, cur_m, new_s);
                    // The channel choice is reapplied before restarting, the same way as in Play.
                    if (AppConfig.GetInstance.RecordReplayVoice.Equals("0"))
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Pan.Left);
                    }
                    else
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Pan.Right);
                    }
                    // Play restarts from the new cursor. m_state was "Play" throughout, so the
                    // timer continues updating.
                    this.secondary_buffer.Play(0, BufferPlayFlags.Default);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ControlPalyPosition", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clicks on the empty part of the bar seek.
        /// </summary>
        private void panelAllPlay_MouseDown(object sender, MouseEventArgs e)
        {
            ControlPalyPosition(e);
        }

        /// <summary>
        /// Clicks on the filled part of the bar seek as well, since it starts at the same x = 0.
        /// </summary>
        private void panelPalyAt_MouseDown(object sender, MouseEventArgs e)
        {
            ControlPalyPosition(e);
        }

        /// <summary>
        /// The file name label covers part of the bar, so clicks on it are treated as seeks too.
        /// </summary>
        private void lblFileName_MouseDown(object sender, MouseEventArgs e)
        {
            ControlPalyPosition(e);
        }

        /// <summary>
        /// Releases the components container, which holds timerPlay and myRoundPanlRight, and then
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. myRoundPanlRight holds the two time labels and panelAllPlay;
        /// panelAllPlay is docked to the top and holds panelPalyAt docked left, whose width forms
        /// the progress fill, and lblFileName sits inside panelPalyAt. It also wires the timer
        /// tick, the three seek mouse-downs and the two button clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbxCallType = new System.Windows.Forms.PictureBox();
            this.lblToText = new System.Windows.Forms.Label();
            this.lblFromText = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.timerPlay = new System.Windows.Forms.Timer(this.components);
            this.myRoundPanlRight = new ControlFactroy.MyRoundPanl(this.components);
            this.atl_Cur = new System.Windows.Forms.Label();
            this.atl_All = new System.Windows.Forms.Label();
            this.panelAllPlay = new System.Windows.Forms.Panel();
            this.panelPalyAt = new System.Windows.Forms.Panel();
            this.lblFileName = new System.Windows.Forms.Label();
            this.btn_Play = new ControlFactroy.MyButton();
            this.btnVoice = new ControlFactroy.MyButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCallType)).BeginInit();
            this.myRoundPanlRight.SuspendLayout();
            this.panelAllPlay.SuspendLayout();
            this.panelPalyAt.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbxCallType
            // 
            this.pbxCallType.BackColor = System.Drawing.Color.Transparent;
            this.pbxCallType.Location = new System.Drawing.Point(16, 16);
            this.pbxCallType.Name = "pbxCallType";
            this.pbxCallType.Size = new System.Drawing.Size(24, 24);
            this.pbxCallType.TabIndex = 19;
            this.pbxCallType.TabStop = false;
            // 
            // lblToText
            // 
            this.lblToText.AutoSize = true;
            this.lblToText.BackColor = System.Drawing.Color.Transparent;
            this.lblToText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToText.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.lblToText.Location = new System.Drawing.Point(70, 29);
            this.lblToText.Name = "lblToText";
            this.lblToText.Size = new System.Drawing.Size(39, 15);
            this.lblToText.TabIndex = 23;
            this.lblToText.Text = "From:";
            // 
            // lblFromText
            // 
            this.lblFromText.AutoSize = true;
            this.lblFromText.BackColor = System.Drawing.Color.Transparent;
            this.lblFromText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFromText.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.lblFromText.Location = new System.Drawing.Point(87, 10);
            this.lblFromText.Name = "lblFromText";
            this.lblFromText.Size = new System.Drawing.Size(39, 15);
            this.lblFromText.TabIndex = 22;
            this.lblFromText.Text = "From:";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.BackColor = System.Drawing.Color.Transparent;
            this.lblTo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTo.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.lblTo.Location = new System.Drawing.Point(48, 29);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(24, 15);
            this.lblTo.TabIndex = 21;
            this.lblTo.Text = "To:";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblFrom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrom.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.lblFrom.Location = new System.Drawing.Point(48, 10);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(39, 15);
            this.lblFrom.TabIndex = 20;
            this.lblFrom.Text = "From:";
            // 
            // timerPlay
            // 
            this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
            // 
            // myRoundPanlRight
            // 
            this.myRoundPanlRight._ShowBottom = 0;
            this.myRoundPanlRight._ShowTop = 0;
            this.myRoundPanlRight.BackColor = System.Drawing.Color.Transparent;
            this.myRoundPanlRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myRoundPanlRight.Controls.Add(this.atl_Cur);
            this.myRoundPanlRight.Controls.Add(this.atl_All);
            this.myRoundPanlRight.Controls.Add(this.panelAllPlay);
            this.myRoundPanlRight.Location = new System.Drawing.Point(323, 5);
            this.myRoundPanlRight.Margin = new System.Windows.Forms.Padding(0);
            this.myRoundPanlRight.Name = "myRoundPanlRight";
            this.myRoundPanlRight.Size = new System.Drawing.Size(433, 45);
            this.myRoundPanlRight.TabIndex = 28;
            // 
            // atl_Cur
            // 
            this.atl_Cur.AutoSize = true;
            this.atl_Cur.ForeColor = System.Drawing.Color.FromArgb(241, 189, 1);
            this.atl_Cur.Location = new System.Drawing.Point(6, 27);
            this.atl_Cur.Name = "atl_Cur";
            this.atl_Cur.Size = new System.Drawing.Size(41, 12);
            this.atl_Cur.TabIndex = 2;
            this.atl_Cur.Text = "label2";
            // 
            // atl_All
            // 
            this.atl_All.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.atl_All.AutoSize = true;
            this.atl_All.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.atl_All.Location = new System.Drawing.Point(360, 27);
            this.atl_All.Name = "atl_All";
            this.atl_All.Size = new System.Drawing.Size(41, 12);
            this.atl_All.TabIndex = 1;
            this.atl_All.Text = "label1";
            // 
            // panelAllPlay
            // 
            this.panelAllPlay.BackColor = System.Drawing.Color.FromArgb(129, 134, 146);
            this.panelAllPlay.Controls.Add(this.panelPalyAt);
            this.panelAllPlay.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAllPlay.Location = new System.Drawing.Point(0, 0);
            this.panelAllPlay.Name = "panelAllPlay";
            this.panelAllPlay.Size = new System.Drawing.Size(433, 17);
            this.panelAllPlay.TabIndex = 0;
            this.panelAllPlay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelAllPlay_MouseDown);
            // 
            // panelPalyAt
            // 
            this.panelPalyAt.BackColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.panelPalyAt.Controls.Add(this.lblFileName);
            this.panelPalyAt.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPalyAt.Location = new System.Drawing.Point(0, 0);
            this.panelPalyAt.Name = "panelPalyAt";
            this.panelPalyAt.Size = new System.Drawing.Size(82, 17);
            this.panelPalyAt.TabIndex = 0;
            this.panelPalyAt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPalyAt_MouseDown);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.ForeColor = System.Drawing.Color.White;
            this.lblFileName.Location = new System.Drawing.Point(7, 3);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(41, 12);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "label1";
            this.lblFileName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblFileName_MouseDown);
            // 
            // btn_Play
            // 
            this.btn_Play.BackColor = System.Drawing.Color.Transparent;
            this.btn_Play.BackgroundImage = Resource.play;
            this.btn_Play.BackMouseDownImage = Resource.play_down;
            this.btn_Play.BackMouseOnImage = Resource.play_on;
            this.btn_Play.BackNormalImage = Resource.play;
            this.btn_Play.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Play.Location = new System.Drawing.Point(258, 4);
            this.btn_Play.Name = "btn_Play";
            this.btn_Play.Size = new System.Drawing.Size(57, 26);
            this.btn_Play.TabIndex = 24;
            this.btn_Play.UseVisualStyleBackColor = false;
            this.btn_Play.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnVoice
            // 
            this.btnVoice.BackColor = System.Drawing.Color.Transparent;
            this.btnVoice.BackMouseDownImage = null;
            this.btnVoice.BackMouseOnImage = null;
            this.btnVoice.BackNormalImage = null;
            this.btnVoice.Location = new System.Drawing.Point(280, 35);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(14, 14);
            this.btnVoice.TabIndex = 25;
            this.btnVoice.UseVisualStyleBackColor = false;
            this.btnVoice.Click += new System.EventHandler(this.btnVoice_Click);
            // 
            // UCVoicePlay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resource.replay_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.myRoundPanlRight);
            this.Controls.Add(this.pbxCallType);
            this.Controls.Add(this.btn_Play);
            this.Controls.Add(this.lblToText);
            this.Controls.Add(this.lblFromText);
            this.Controls.Add(this.btnVoice);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFrom);
            this.Name = "UCVoicePlay";
            this.Size = new System.Drawing.Size(761, 56);
            ((System.ComponentModel.ISupportInitialize)(this.pbxCallType)).EndInit();
            this.myRoundPanlRight.ResumeLayout(false);
            this.myRoundPanlRight.PerformLayout();
            this.panelAllPlay.ResumeLayout(false);
            this.panelPalyAt.ResumeLayout(false);
            this.panelPalyAt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
