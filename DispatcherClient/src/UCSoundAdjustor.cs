/*
 * Shows a strip with a microphone slider, left and right speaker sliders and a call mute button,
 * and drives sound card volume and mute through AudioControlLib. InitSoundAdjustor opens the
 * device for the card names held in AppConfig, reads current and maximum levels and sets each
 * slider on a 0 to 110 scale; after that, the ValueChanged handlers scale slider changes back to
 * device levels. Painting lays out the icons and sliders from the control width and records the
 * hit rectangles that the mouse handlers test, so clicks on icons only register after a paint.
 * Mute flags are mirrored into the OperateRecordList singleton, and the call mute button only
 * flips its flag and raises OnCallMuteEvent.
 */
using ClientConfig;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace DispatcherClient
{
    public class UCSoundAdjustor:Panel
    {
        /// <summary>
        /// Raised when the call mute button is pressed, carrying the state after the click (true
        /// means muted); InitSoundAdjustor does not raise it when it restores the saved state.
        /// </summary>
        public event Action<bool> OnCallMuteEvent;

        /// <summary>
        /// Gates every slider handler and the LeftSound, RightSound and MicSound helpers; true only
        /// after VolumCtrl_Create succeeded, and briefly false inside InitSoundAdjustor while the
        /// sliders are seeded.
        /// </summary>
        private bool _isInitAudio = false;
        /// <summary>
        /// Device maxima read in InitSoundAdjustor; slider value v maps to max * v / 110, so with a
        /// maximum of 100 a slider at 55 gives 50. They stay 0 until a device is opened, which
        /// makes every computed level 0.
        /// </summary>
        private int _micMaxValue = 0;
        private int _leftMaxValue = 0;
        private int _rightMaxValue = 0;
        /// <summary>
        /// Card names the device was last opened for; InitSoundAdjustor skips all work when
        /// AppConfig still holds these same names.
        /// </summary>
        private string _soundCardName = string.Empty;
        private string _micCardName = string.Empty;

        /// <summary>
        /// Background pieces: bg_M is tiled across the middle, bg_LR caps both ends, and L and R
        /// sit in front of the speaker icons.
        /// </summary>
        private Image _imageBgM = Properties.Resources.bg_M;
        private Image _imagebgLR = Properties.Resources.bg_LR;
        private Image _imagebgL = Properties.Resources.L;
        private Image _imagebgR = Properties.Resources.R;

        /// <summary>
        /// Each slider has a hit rectangle for its icon; the rectangles start empty, so Contains is
        /// false for every point until DrawBackImage has filled them in.
        /// </summary>
        private UCProgressBar _ucProgressBarMic = new UCProgressBar();
        private Rectangle _rectMic = new Rectangle();
        private UCProgressBar _ucProgressBarLSpeaker = new UCProgressBar();
        private Rectangle _rectLSpeaker=new Rectangle();
        private UCProgressBar _ucProgressBarRSpeaker = new UCProgressBar();
        private Rectangle _rectRSpeaker = new Rectangle();

        /// <summary>
        /// Current icon images, swapped between plain, hover, pressed and off variants by the mouse
        /// and slider handlers and drawn on the next paint.
        /// </summary>
        private Image _imageMic = Properties.Resources.mic;
        private Image _imageLSpeaker = Properties.Resources.speaker;
        private Image _imageRSpeaker = Properties.Resources.speaker;
        private Image _imageMute = Properties.Resources.mute;

        /// <summary>
        /// Mute flags per channel plus the call mute button; each is written to OperateRecordList
        /// whenever a handler changes or rechecks it.
        /// </summary>
        private bool _bMicMute = false;
        private bool _bLSpeakerMute = false;
        private bool _bRSpeakerMute = false;
        private bool _bMute = false;
        private Rectangle _rectMute = new Rectangle();
        /// <summary>
        /// Double buffering with user painting suits OnPaint, which redraws the whole strip each
        /// time. The slider positions set here are provisional, since DrawBackImage moves all three
        /// on every paint from the current Width. InitSoundAdjustor runs after the handlers are
        /// attached and keeps them from acting by clearing _isInitAudio while it sets slider
        /// values.
        /// </summary>
        public UCSoundAdjustor()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.EnableNotifyMessage, true);
            _ucProgressBarMic.Location = new Point(76, 9);
            _ucProgressBarMic.Size = new Size(120, 15);
            // Width here is the size the panel has at construction; the paint pass replaces this
            // position.
            _ucProgressBarLSpeaker.Location = new Point(Width / 3 + 57, 9);
            _ucProgressBarLSpeaker.Size = new Size(120, 15);
            _ucProgressBarRSpeaker.Size = new Size(120, 15);
            _ucProgressBarMic.ValueChanged += _ucProgressBarMic_ValueChanged;
            _ucProgressBarLSpeaker.ValueChanged += _ucProgressBarLSpeaker_ValueChanged;
            _ucProgressBarRSpeaker.ValueChanged += _ucProgressBarRSpeaker_ValueChanged;
            Controls.AddRange(new Control[] { _ucProgressBarMic, _ucProgressBarLSpeaker, _ucProgressBarRSpeaker });
            InitSoundAdjustor();
        }

        /// <summary>
        /// Turns a right speaker slider change into device calls. At 0 the channel is muted through
        /// VOIP_SetVocMute rather than by setting a zero level, and the mute call is sent only on
        /// the change from unmuted to muted; any other value sets the level max * value / 110 and
        /// unmutes if the channel was muted. Because the flag is cleared for every nonzero value,
        /// moving the slider also undoes a mute set by clicking the icon.
        /// </summary>
        void _ucProgressBarRSpeaker_ValueChanged(int value)
        {
            try
            {
                if (_isInitAudio)
                {

                    if (value == 0)
                    {
                       
                        _imageRSpeaker = Properties.Resources.speaker_off;
                        if (!_bRSpeakerMute)
                        {
                            
                            //mute right play
                            AudioControlLib.VOIP_SetVocMute(true, 1);
                        }
                        _bRSpeakerMute = true;
                    }
                    else
                    {
                        _imageRSpeaker = Properties.Resources.speaker;
                        // Integer math: with a maximum of 200, a slider value of 33 gives 200 * 33
                        // / 110 = 60.
                        int rightLevel = _rightMaxValue * value / 110;
                        AudioControlLib.Volum_SetRightPlayValue(rightLevel);
                 
                        if (_bRSpeakerMute)
                        {
                            AudioControlLib.VOIP_SetVocMute(false, 1);
                        }
                        _bRSpeakerMute = false;

                    }
                    // Persisting the flag lets InitSoundAdjustor restore it after the device is
                    // reopened.
                    OperateRecordList.GetInstance.IsRightSoundMute = _bRSpeakerMute;
                    Invalidate();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same flow as the right speaker handler for the left playback channel, which uses channel
        /// code 2 in VOIP_SetVocMute.
        /// </summary>
        void _ucProgressBarLSpeaker_ValueChanged(int value)
        {
            try
            {
                if (_isInitAudio)
                {

                    if (value == 0)
                    {
                        _imageLSpeaker = Properties.Resources.speaker_off;
                        if (!_bLSpeakerMute)
                        {
                            AudioControlLib.VOIP_SetVocMute(true, 2);//mute left play
                        }
                        _bLSpeakerMute = true;
                    }
                    else
                    {
                        _imageLSpeaker = Properties.Resources.speaker;
                        int leftLevel = _leftMaxValue * value / 110;
                        AudioControlLib.Volum_SetLeftPlayValue(leftLevel);
                        if (_bLSpeakerMute)
                        {
                             AudioControlLib.VOIP_SetVocMute(false, 2);
                        }
                        _bLSpeakerMute = false;
                    }
                    OperateRecordList.GetInstance.IsLeftSoundMute = _bLSpeakerMute;
                    Invalidate();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same flow for the microphone, using the record level and channel code 0.
        /// </summary>
        void _ucProgressBarMic_ValueChanged(int value)
        {

            try
            {
                if (_isInitAudio)
                {

                    if (value == 0)
                    {
                        _imageMic = Properties.Resources.mic_off;
                        if (!_bMicMute)
                        {
                            AudioControlLib.VOIP_SetVocMute(true, 0);//mute mic
                        }
                        _bMicMute = true;
                    }
                    else
                    {
                        _imageMic = Properties.Resources.mic;
                        int micLevel = _micMaxValue * value / 110;
                        AudioControlLib.Volum_SetRecordValue(micLevel);
                        if (_bMicMute)
                        {
                            AudioControlLib.VOIP_SetVocMute(false, 0);
                        }
                        _bMicMute = false;
                    }
                    OperateRecordList.GetInstance.IsMicMute = _bMicMute;
                    Invalidate();
                }
            }
            catch
            {

            }

        }


        /// <summary>
        /// All drawing, including placing the child sliders, happens in DrawBackImage on each
        /// paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }

        /// <summary>
        /// Hover handling: each of the four helpers receives true and only swaps images, so every
        /// icon the cursor is not over is reset to its plain state. The whole strip is then
        /// invalidated on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            MicMouseMove(true, p);
            LSpeakerMouseMove(true, p);
            RSpeakerMouseMove(true, p);
            MuteMouseMove(true, p);
            Invalidate();
        }
        /// <summary>
        /// A press passes false to the same helpers, so the icon under the point toggles its mute
        /// while the others reset to their plain images.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            MicMouseMove(false, p);
            LSpeakerMouseMove(false, p);
            RSpeakerMouseMove(false, p);
            MuteMouseMove(false, p);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

        }

        /// <summary>
        /// Layout depends only on Width, so a resize needs just a repaint; DrawBackImage recomputes
        /// all positions.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            Invalidate();
        }

        /// <summary>
        /// Composes the whole strip in an off-screen bitmap and copies it to the screen in one
        /// call. Besides drawing, it sets the positions of the three sliders and the four hit
        /// rectangles, so the mouse handlers test against the layout of the last paint. With zero
        /// width or height the Bitmap constructor throws and the catch leaves that paint empty.
        /// </summary>
        private void DrawBackImage(Graphics g)
        {
            try
            {
                using(Bitmap bitmap = new Bitmap(Width,Height))
                {
                    using (Graphics _g = Graphics.FromImage(bitmap))
                    {
                        _g.Clear(ColorTranslator.FromHtml("#737793"));
                        _g.SmoothingMode = SmoothingMode.HighQuality;
                        _g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        //bg
                        DrawRectangleImage(_imageBgM, new Point(1, 0), Width - 2, 32,  _g);
                        // The end cap is drawn at x 0 and again at Width - 1, so the tiled middle
                        // spans from 1 to Width - 1.
                        DrawImage(_imagebgLR, new Point(0, 0), _g);

                        DrawImage(_imagebgLR, new Point(Width - 1, 0),  _g);

                        ////Mic
                        DrawImage(_imageMic, new Point(55, 6),  _g);
                        // Hit rectangle sizes are fixed numbers rather than the size of the
                        // current image.
                        _rectMic = new Rectangle(new Point(55, 6), new Size(15, 21));

                        _ucProgressBarMic.Location = new Point(76, 9);

                        //////left
                        DrawImage(_imagebgL, new Point(Width / 3, 6),  _g);
                        DrawImage(_imageLSpeaker, new Point(Width / 3 + 26, 6),  _g);
                        _rectLSpeaker = new Rectangle(new Point(Width / 3 + 26, 6), new Size(25, 19));
                        _ucProgressBarLSpeaker.Location = new Point(Width / 3 + 57, 9);


                        // Gap between the end of the mic slider and the start of the left section,
                        // reused to space the right section. With Width 900: 900 / 3 = 300, so
                        // width3 = 300 - 76 - 120 = 104; the left bar sits at 357, and leftRight =
                        // 357 + 120 + 104 = 581, putting the right speaker icon at 607, its bar at
                        // 638 and the mute button at 822.
                        int width3 = Width / 3 - _ucProgressBarMic.Location.X - _ucProgressBarMic.Width;

                        int leftRight = _ucProgressBarLSpeaker.Location.X + _ucProgressBarLSpeaker.Width + width3;
                        ////right
                        DrawImage(_imagebgR, new Point(leftRight, 6),  _g);
                        DrawImage(_imageRSpeaker, new Point(leftRight + 26, 6),  _g);
                        _rectRSpeaker = new Rectangle(new Point(leftRight + 26, 6), new Size(25, 19));
                        _ucProgressBarRSpeaker.Location = new Point(leftRight + 57, 9);

                        //////Mute
                        DrawImage(_imageMute, new Point(Width - 78, 4),  _g);
                        // The mute button is anchored 78 pixels from the right edge, with a 73 by
                        // 23 hit area.
                        _rectMute = new Rectangle(new Point(Width - 78, 4), new Size(73, 23));

                        // Single copy of the finished bitmap onto the control's Graphics.
                        g.DrawImage(bitmap, 0, 0);
                    }
                }

            }
            catch
            {

            }


        }
        /// <summary>
        /// Fills the rectangle by tiling img; the translation moves the tile origin to locationPT
        /// so the pattern starts at the rectangle corner instead of at the graphics origin.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush backbrush = new TextureBrush(img))
            {
                backbrush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(backbrush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        /// <summary>
        /// Draws at the image's own pixel size, ignoring its resolution setting.
        /// </summary>
        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        /// <summary>
        /// Shared by hover and press: bMove true swaps to the hover image for the current state,
        /// false toggles mute. A toggle sets the record level to 0 or restores it from the slider
        /// through MicSound, then calls VOIP_SetVocMute with the new flag; the slider itself is not
        /// moved. The pressed image chosen matches the state before the toggle and stays until the
        /// next mouse move redraws the icon.
        /// </summary>
        private void MicMouseMove(bool bMove, Point p)
        {
            try
            {
                if (_rectMic.Contains(p))
                {
                    if (_bMicMute)
                    {
                        if (bMove)
                        {
                            _imageMic = Properties.Resources.mic_off_on;
                        }
                        else
                        {
                            _imageMic = Properties.Resources.mic_off_down;
                            _bMicMute = !_bMicMute;
                            MicSound(_bMicMute);
                            AudioControlLib.VOIP_SetVocMute(_bMicMute, 0);
                        }
                    }
                    else
                    {
                        if (bMove)
                        {
                            _imageMic = Properties.Resources.mic_on;
                        }
                        else
                        {
                            _imageMic = Properties.Resources.mic_down;
                            _bMicMute = !_bMicMute;
                            MicSound(_bMicMute);
                            AudioControlLib.VOIP_SetVocMute(_bMicMute, 0);
                        }
                    }
                }
                else
                {
                    // Outside the icon the plain image for the current state is restored, which is
                    // how hover and pressed images go away.
                    if (_bMicMute)
                    {
                        _imageMic = Properties.Resources.mic_off;
                    }
                    else
                    {
                        _imageMic = Properties.Resources.mic;
                    }
                }
                OperateRecordList.GetInstance.IsMicMute = _bMicMute;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Left speaker version of the same logic, using LeftSound and channel code 2.
        /// </summary>
        private void LSpeakerMouseMove(bool bMove, Point p)
        {
            try
            {
                if (_rectLSpeaker.Contains(p))
                {
                    if (_bLSpeakerMute)
                    {
                        if (bMove)
                        {
                            _imageLSpeaker = Properties.Resources.speaker_off_on;
                        }
                        else
                        {
                            _imageLSpeaker = Properties.Resources.speaker_off_down;
                            _bLSpeakerMute = !_bLSpeakerMute;
                            LeftSound(_bLSpeakerMute);
                            AudioControlLib.VOIP_SetVocMute(_bLSpeakerMute, 2);
                        }

                    }
                    else
                    {
                        if (bMove)
                        {
                            _imageLSpeaker = Properties.Resources.speaker_on;
                        }
                        else
                        {
                            _imageLSpeaker = Properties.Resources.speaker_down;
                            _bLSpeakerMute = !_bLSpeakerMute;
                            LeftSound(_bLSpeakerMute);
                            AudioControlLib.VOIP_SetVocMute(_bLSpeakerMute, 2);
                        }
                    }
                }
                else
                {
                    if (_bLSpeakerMute)
                    {
                        _imageLSpeaker = Properties.Resources.speaker_off;
                    }
                    else
                    {
                        _imageLSpeaker = Properties.Resources.speaker;
                    }
                }
                OperateRecordList.GetInstance.IsLeftSoundMute = _bLSpeakerMute;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Right speaker version, using RightSound and channel code 1.
        /// </summary>
        private void RSpeakerMouseMove(bool bMove, Point p)
        {
            try
            {
                if (_rectRSpeaker.Contains(p))
                {
                    if (_bRSpeakerMute)
                    {
                        if (bMove)
                        {
                            _imageRSpeaker = Properties.Resources.speaker_off_on;
                        }
                        else
                        {
                            _imageRSpeaker = Properties.Resources.speaker_off_down;
                            _bRSpeakerMute = !_bRSpeakerMute;
                            RightSound(_bRSpeakerMute);
                            AudioControlLib.VOIP_SetVocMute(_bRSpeakerMute, 1);
                        }
                    }
                    else
                    {
                        if (bMove)
                        {
                            _imageRSpeaker = Properties.Resources.speaker_on;
                        }
                        else
                        {
                            _imageRSpeaker = Properties.Resources.speaker_down;
                            _bRSpeakerMute = !_bRSpeakerMute;
                            RightSound(_bRSpeakerMute);
                            AudioControlLib.VOIP_SetVocMute(_bRSpeakerMute, 1);
                        }
                    }
                }
                else
                {
                    if (_bRSpeakerMute)
                    {
                        _imageRSpeaker = Properties.Resources.speaker_off;
                    }
                    else
                    {
                        _imageRSpeaker = Properties.Resources.speaker;
                    }
                }
                OperateRecordList.GetInstance.IsRightSoundMute = _bRSpeakerMute;
            }
            catch
            {

            }

        }
        /// <summary>
        /// Call mute button: a press only flips _bMute and raises OnCallMuteEvent, with no
        /// AudioControlLib call here. The flag is recorded as IsCallPanelMute so InitSoundAdjustor
        /// can restore it.
        /// </summary>
        private void MuteMouseMove(bool bMove, Point p)
        {
            try
            {
                if (_rectMute.Contains(p))
                {
                    if (_bMute)
                    {
                        if (bMove)
                        {
                            _imageMute = Properties.Resources.mute_select_on;
                        }
                        else
                        {
                            _imageMute = Properties.Resources.mute_select_down;
                            _bMute = !_bMute;
                            // Raising is skipped when nothing has subscribed.
                            if (OnCallMuteEvent != null)
                            {
                                OnCallMuteEvent(_bMute);
                            }
                        }

                    }
                    else
                    {
                        if (bMove)
                        {
                            _imageMute = Properties.Resources.mute_on;
                        }
                        else
                        {
                            _imageMute = Properties.Resources.mute_down;
                            _bMute = !_bMute;
                            if (OnCallMuteEvent != null)
                            {
                                OnCallMuteEvent(_bMute);
                            }
                        }
                    }
                }
                else
                {
                    if (_bMute)
                    {
                        _imageMute = Properties.Resources.mute_select;
                    }
                    else
                    {
                        _imageMute = Properties.Resources.mute;
                    }
                }
                OperateRecordList.GetInstance.IsCallPanelMute = _bMute;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Opens the volume device for the card names configured in AppConfig and seeds the sliders
        /// and icons. It returns at once when both names equal the cached ones, so a repeated call
        /// with unchanged settings does nothing; SetPluginSetting clears the cache to force a full
        /// run. An exception is swallowed, keeping whatever state was reached before it.
        /// </summary>
        public void InitSoundAdjustor()
        {
            try
            {
                string soundCardName = AppConfig.GetInstance.SoundCardName;
                string micCardName = AppConfig.GetInstance.MicCardName;
                if (soundCardName.Equals(_soundCardName) && micCardName.Equals(_micCardName))
                {
                    return;
                }

                _imageMic = Properties.Resources.mic;
                _imageLSpeaker = Properties.Resources.speaker;
                _imageRSpeaker = Properties.Resources.speaker;
                // Mute flags come from OperateRecordList, so they survive a device reopen; they
                // only drive the icons here and are not sent to the device.
                _bLSpeakerMute = OperateRecordList.GetInstance.IsLeftSoundMute;
                _bMicMute = OperateRecordList.GetInstance.IsMicMute;
                _bRSpeakerMute = OperateRecordList.GetInstance.IsRightSoundMute;

                // The cache is updated before VolumCtrl_Create, so a failed create is not retried
                // by a later call with the same names.
                _soundCardName = soundCardName;
                _micCardName = micCardName;


                // Anything but true leaves every handler and helper inert.
                _isInitAudio = AudioControlLib.VolumCtrl_Create(_soundCardName, _micCardName);
                if (_isInitAudio)
                {
                    int leftInitValue = AudioControlLib.Volum_GetLeftPlayValue(AudioControlLib.VOLUM_CURRENT_VALUE);
                    _leftMaxValue = AudioControlLib.Volum_GetLeftPlayValue(AudioControlLib.VOLUM_MAX_VALUE);
                    // A current level of 0 is replaced by half the maximum, for example 50 when
                    // the maximum is 100.
                    if (leftInitValue == 0)
                    {
                        AudioControlLib.Volum_SetLeftPlayValue(_leftMaxValue / 2);
                        leftInitValue = _leftMaxValue / 2;
                    }
                    int leftMinInitValue = AudioControlLib.Volum_GetLeftPlayValue(AudioControlLib.VOLUM_MIN_VALUE);

                    int rightInitValue = AudioControlLib.Volum_GetRightPlayValue(AudioControlLib.VOLUM_CURRENT_VALUE);
                    _rightMaxValue = AudioControlLib.Volum_GetRightPlayValue(AudioControlLib.VOLUM_MAX_VALUE);
                    if (rightInitValue == 0)
                    {
                        AudioControlLib.Volum_SetRightPlayValue(_rightMaxValue / 2);
                        rightInitValue = _rightMaxValue / 2;

                    }
                    int rightMinInitValue = AudioControlLib.Volum_GetRightPlayValue(AudioControlLib.VOLUM_MIN_VALUE);
                    int micInitValue = AudioControlLib.Volum_GetRecordValue(AudioControlLib.VOLUM_CURRENT_VALUE);
                    _micMaxValue = AudioControlLib.Volum_GetRecordValue(AudioControlLib.VOLUM_MAX_VALUE);
                    if (micInitValue == 0)
                    {
                        AudioControlLib.Volum_SetRecordValue(_micMaxValue / 2);
                        micInitValue = _micMaxValue / 2;
                    }
                    int micMinInitValue = AudioControlLib.Volum_GetRecordValue(AudioControlLib.VOLUM_MIN_VALUE);
                    // Cleared while seeding so the ValueChanged handlers ignore any event raised
                    // by the assignments below and do not write the levels back to the device.
                    _isInitAudio = false;

                    if (_leftMaxValue != 0)
                    {
                        // Reverse of the handler mapping: a level of 50 out of 100 gives 110 * 50
                        // / 100 = 55. The zero checks avoid a division by zero when a device
                        // reports a maximum of 0.
                        _ucProgressBarLSpeaker.Value = 110 * leftInitValue / _leftMaxValue;
                    }
                    if (_rightMaxValue != 0)
                    {
                        _ucProgressBarRSpeaker.Value = 110 * rightInitValue / _rightMaxValue;

                    }
                    if (_micMaxValue != 0)
                    {
                        _ucProgressBarMic.Value = 110 * micInitValue / _micMaxValue;
                    }
                    _isInitAudio = true;


                }
                // Icons follow the restored flags whether or not the device opened.
                _imageMic = _bMicMute ? Properties.Resources.mic_off : Properties.Resources.mic;
                _imageLSpeaker = _bLSpeakerMute ? Properties.Resources.speaker_off : Properties.Resources.speaker;
                _imageRSpeaker = _bRSpeakerMute ? Properties.Resources.speaker_off : Properties.Resources.speaker;
                _bMute = OperateRecordList.GetInstance.IsCallPanelMute;
                // The call mute state is copied into AppConfig as well as shown on the button.
                AppConfig.GetInstance.IsMute = _bMute;
                _imageMute = _bMute ? Properties.Resources.mute_select : Properties.Resources.mute;
                Invalidate();
            }
            catch
            {

            }

        }

        /// <summary>
        /// Applies a mute toggle to the left level: 0 when muted, otherwise the slider value scaled
        /// back as value * max / 110, so 55 with a maximum of 100 gives 50. Does nothing before a
        /// device is open.
        /// </summary>
        private void LeftSound(bool isMute)
        {
            try
            {
                if (!_isInitAudio)
                {
                    return;
                }
                if (isMute)
                {
                    AudioControlLib.Volum_SetLeftPlayValue(0);
                }
                else
                {
                    int leftLevel = _ucProgressBarLSpeaker.Value * _leftMaxValue / 110;
                    AudioControlLib.Volum_SetLeftPlayValue(leftLevel);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Right channel counterpart of LeftSound.
        /// </summary>
        private void RightSound(bool isMute)
        {
            try
            {
                if (!_isInitAudio)
                {
                    return;
                }
                if (isMute)
                {
                    AudioControlLib.Volum_SetRightPlayValue(0);
                }
                else
                {
                    int rightLevel = _ucProgressBarRSpeaker.Value * _rightMaxValue / 110;
                    AudioControlLib.Volum_SetRightPlayValue(rightLevel);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Microphone counterpart of LeftSound, working on the record level.
        /// </summary>
        private void MicSound(bool isMute)
        {
            try
            {
                if (!_isInitAudio)
                {
                    return;
                }

                if (isMute)
                {
                    AudioControlLib.Volum_SetRecordValue(0);
                }
                else
                {
                    int micLevel = _ucProgressBarMic.Value * _micMaxValue / 110;
                    AudioControlLib.Volum_SetRecordValue(micLevel);

                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// 音频设置之后 要使，音频调节可用
        /// </summary>
        /// <param name="micName"></param>
        /// <param name="soundName"></param>
        public void SetPluginSetting(string micName, string soundName)
        {
            try
            {


                // The passed names only decide whether to reopen; InitSoundAdjustor then reads the
                // names from AppConfig, so AppConfig must already hold the new settings. Clearing
                // the cached names defeats its early return, and the old device control is
                // destroyed before a new one is created.
                if (!_soundCardName.Equals(soundName) || !_micCardName.Equals(micName))
                {
                    _soundCardName = string.Empty;
                    _micCardName = string.Empty;
                    AudioControlLib.VolumCtrl_Destory();
                    InitSoundAdjustor();
                }
            }
            catch
            {

            }
        }
    }
}
