/*
 * A fixed 70×20 owner-drawn panel that shows a sound bar with left and right end images and a
 * sliding button that rests at x=1 (left) or x=27 (right). The mouse handlers swap in hover and
 * pressed images and repaint. A press and release on the button toggles mute, while an unmuted
 * release elsewhere moves the button to the side under the cursor and raises
 * OnChangeSoundDirection. The SoundStatus setter picks the resting images and the mute flag.
 * Painting composes an off-screen bitmap and records the hit rectangles that later mouse events
 * test against, so hit-testing always uses the geometry from the last paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace DispatchPlugin
{
    public class UCSoundButton : Panel
    {
        SoundStatus _soundStatus = SoundStatus.NotSound;
        Image _imageL = Resource.SoundL;
        /// <summary>
        /// The hit rectangles stay empty until the first paint, so mouse events before then match
        /// no part.
        /// </summary>
        Rectangle _rectL = new Rectangle();
        Image _imageR = Resource.SoundR;
        Rectangle _rectR = new Rectangle();
        Image _imageSoundButton = Resource.Sound;
        Image _imageBack = Resource.SoundBar;
        Rectangle _rectSoundButton = new Rectangle();
        /// <summary>
        /// The button's x offset: 27 means the right side and 1 the left. It starts on the right,
        /// and both painting and the direction logic read it.
        /// </summary>
        int _LocationSoundButton = 27;
        SoundDirection _sound;
        /// <summary>
        /// Mirrors whether the status is one of the two mute states. While it is set, clicking off
        /// the button does not move it, and the SoundDirection setter raises no event.
        /// </summary>
        bool _bMuteSound = false;
        /// <summary>
        /// Set only when the press lands on the button, so a release toggles mute only if both the
        /// press and the release were on it.
        /// </summary>
        bool _bMouseDown = false;
        public event Action<SoundDirection> OnChangeSoundDirection;
        public event Action<bool> OnChangeSoundStatus;
        public UCSoundButton()
        {
            // User painting with optimized double buffering lets OnPaint draw the whole control
            // without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            // Minimum and maximum are equal, which pins the size; the hard-coded offsets 27 and 43
            // in painting assume this 70-pixel width.
            this.MinimumSize = new Size(70, 20);
            this.MaximumSize = new Size(70, 20);

        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawSoundBackImage(e.Graphics);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point p = e.Location;
            // The button is tested first because its 42-pixel-wide rectangle overlaps one end
            // image at either position. Hovering it resets both ends to their plain images.
            if (_rectSoundButton.Contains(p))
            {
                _imageL = Resource.SoundL;
                _imageR = Resource.SoundR;
                SoundButtonStatusOn();
            }
            else
            {
                if (_rectL.Contains(p))
                {
                    _imageL = Resource.SoundL_on;
                }
                else if (_rectR.Contains(p))
                {
                    _imageR = Resource.SoundR_on;
                }
                else
                {
                    _imageL = Resource.SoundL;
                    _imageR = Resource.SoundR;
                }
                SoundButtonStatus();
            }
            // While the left button is held and the mouse is captured, the part under the cursor
            // shows its pressed image on top of the hover choice made above. A disabled control
            // skips this.
            if (this.Capture && e.Button == System.Windows.Forms.MouseButtons.Left && _soundStatus != SoundStatus.DisableSound)
            {
                if (_rectSoundButton.Contains(p))
                {
                    SoundButtonStatusDown();
                }
                else if (_rectL.Contains(p))
                {
                    _imageL = Resource.SoundL_down;
                }
                else if (_rectR.Contains(p))
                {
                    _imageR = Resource.SoundR_down;
                }
            }
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Same pressed-image choice as in OnMouseMove. Only a press on the button arms the
            // toggle; presses on the ends just change their images.
            if (this.Capture && e.Button == System.Windows.Forms.MouseButtons.Left&& _soundStatus != SoundStatus.DisableSound)
            {
                Point p = e.Location;
                if (_rectSoundButton.Contains(p))
                {
                    SoundButtonStatusDown();
                    _bMouseDown = true;
                }
                else if (_rectL.Contains(p))
                {
                    _imageL = Resource.SoundL_down;
                }
                else if (_rectR.Contains(p))
                {
                    _imageR = Resource.SoundR_down;
                }
                Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.Capture && e.Button == System.Windows.Forms.MouseButtons.Left && _soundStatus != SoundStatus.DisableSound)
            {
                // A press and release on the button toggles between muted and unmuted, keeping
                // whether a call is present, then reports the new mute flag. The button image is
                // not changed here; the next mouse move or SoundStatus set picks it from the new
                // state.
                if (_bMouseDown && _rectSoundButton.Contains(e.Location))
                {
                    _bMouseDown = false;
                    switch (_soundStatus)
                    {
                        case SoundStatus.NotSound:
                            _soundStatus = SoundStatus.MuteNotSound;
                            _bMuteSound = true;
                            break;
                        case SoundStatus.HasSound:
                            _soundStatus = SoundStatus.MuteHasSound;
                            _bMuteSound = true;
                            break;
                        case SoundStatus.MuteNotSound:
                            _soundStatus = SoundStatus.NotSound;
                            _bMuteSound = false;
                            break;
                        case SoundStatus.MuteHasSound:
                            _soundStatus = SoundStatus.HasSound;
                            _bMuteSound = false;
                            break;
                        case SoundStatus.DisableSound:
                            _imageL = Resource.SoundL_disable;
                            _imageR = Resource.SoundR_disable;
                            return;

                    }
                    // Listeners get the new mute flag, true after muting and false after unmuting.
                    if (OnChangeSoundStatus!= null)
                    {
                        OnChangeSoundStatus(_bMuteSound);
                    }
                }
                else if (!_bMuteSound)
                {
                    // Reached when the release does not complete a button click and the control is
                    // not muted. The release x decides the side: X=10 gives 1 (left), and X=40
                    // gives 27 (right). The event fires only when the side actually changed.
                    int LocationSoundButton = _LocationSoundButton;
                    if (e.Location.X > 28)
                    {
                        _LocationSoundButton = 27;
                    }
                    else
                    {
                        _LocationSoundButton = 1;
                    }
                    if (LocationSoundButton != _LocationSoundButton && OnChangeSoundDirection!= null)
                    {
                        if (_LocationSoundButton == 1)
                        {
                            OnChangeSoundDirection(SoundDirection.LeftSound);
                        }
                        else
                        {
                            OnChangeSoundDirection(SoundDirection.RightSound);
                        }
                    }
                }
                // The press flag is cleared on every qualifying release, so a later release cannot
                // toggle from a stale press.
                _bMouseDown = false;
                Invalidate();
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            if (_soundStatus != SoundStatus.DisableSound)
            {
                this.Cursor = Cursors.Hand;
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (_soundStatus != SoundStatus.DisableSound)
            {
                this.Cursor = Cursors.Default;
                _imageL = Resource.SoundL;
                _imageR = Resource.SoundR;
                SoundButtonStatus();
                Invalidate();
            }
        }
        private void DrawSoundBackImage(System.Drawing.Graphics g)
        {
            // Drawing goes into a temporary bitmap the size of the control, and that bitmap is
            // then copied to the screen. Both objects are disposed at the end of each paint.
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics gstr = Graphics.FromImage(bit);
            gstr.SmoothingMode = SmoothingMode.HighQuality;
            gstr.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Fills any area the images leave uncovered with a fixed background colour before the
            // bar is drawn over it.
            gstr.Clear(System.Drawing.ColorTranslator.FromHtml("#4e5281"));
            gstr.DrawImage(_imageBack, new Rectangle(new Point(0, 0), new Size(_imageBack.Width, _imageBack.Height)));
            gstr.DrawImage(_imageL, new Rectangle(new Point(1, 1), new Size(_imageL.Width, _imageL.Height)));
            
            // The end rectangles take each image's own size, so swapping in a differently sized
            // hover or pressed image changes the hit area on the next paint.
            _rectL = new Rectangle(1, 1, _imageL.Width, _imageL.Height) ;
            gstr.DrawImage(_imageR, new Rectangle(new Point(43, 1), new Size(_imageR.Width, _imageR.Height)));
            _rectR = new Rectangle(43, 1, _imageR.Width, _imageR.Height);
            
            gstr.DrawImage(_imageSoundButton, new Rectangle(new Point(_LocationSoundButton, 1), new Size(_imageSoundButton.Width, _imageSoundButton.Height)));
            // The button hit area is a fixed 42×19, whatever the image size. At x=27 it spans 27
            // to 68 and covers the right end, which starts at 43; at x=1 it covers the left end.
            _rectSoundButton = new Rectangle(_LocationSoundButton, 1, 42, 19);
            g.DrawImage(bit, 0, 0);
            gstr.Dispose();
            bit.Dispose();
        }
        public SoundStatus SoundStatus
        {
            get
            {
                return _soundStatus;
            }
            set
            {
                // The background is reset before the switch so that leaving the disabled state
                // restores the normal bar. In the disabled state the mute flag keeps its previous
                // value.
                _soundStatus = value;
                _imageBack = Resource.SoundBar;
                switch (_soundStatus)
                {
                    case SoundStatus.NotSound:
                        _imageSoundButton = Resource.Sound;
                        _bMuteSound = false;
                        break;
                    case SoundStatus.HasSound:
                        _imageSoundButton = Resource.Sound_callin;
                        _bMuteSound = false;
                        break;
                    case SoundStatus.MuteNotSound:
                        _imageSoundButton = Resource.Sound_mute;
                        _bMuteSound = true;
                        break;
                    case SoundStatus.MuteHasSound:
                        _imageSoundButton = Resource.Sound_callin_mute;
                        _bMuteSound = true;
                        break;
                    case SoundStatus.DisableSound:
                        _imageBack = Resource.SoundBar_disable;
                        _imageSoundButton = Resource.Sound_disable;
                        _imageL = Resource.SoundL_disable;
                        _imageR = Resource.SoundR_disable;
                        break;

                }
                Invalidate();
            }
        }
        public SoundDirection SoundDirection
        {
            get 
            {
                return _sound;
            }
            set
            {
                _sound = value;
                // The event is raised before the button moves, and it fires even when the value
                // did not change. Nothing is raised while muted, but the button still moves.
                if (OnChangeSoundDirection != null && !_bMuteSound)
                {
                    OnChangeSoundDirection(value);
                }
                // Any value other than LeftSound puts the button on the right.
                if (value == SoundDirection.LeftSound)
                {
                    _LocationSoundButton = 1;
                }
                else
                {
                    _LocationSoundButton = 27;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Read-only view of the mute flag, which both the SoundStatus setter and a button click
        /// keep in step.
        /// </summary>
        public bool IsMuteSound
        {
            get
            {
                return _bMuteSound;
            }
        }

        /// <summary>
        /// Picks the hover image for the current status. For the disabled status it changes only
        /// the end images and leaves the button image alone.
        /// </summary>
        private void SoundButtonStatusOn()
        {
            switch (_soundStatus)
            {
                case SoundStatus.NotSound:
                    _imageSoundButton = Resource.Sound_on;
                    break;
                case SoundStatus.HasSound:
                    _imageSoundButton = Resource.Sound_callin_on;
                    break;
                case SoundStatus.MuteNotSound:
                    _imageSoundButton = Resource.Sound_mute_on;
                    break;
                case SoundStatus.MuteHasSound:
                    _imageSoundButton = Resource.Sound_callin_mute_on;
                    break;
                case SoundStatus.DisableSound:
                    _imageL = Resource.SoundL_disable;
                    _imageR = Resource.SoundR_disable;
                    break;
            }
        }

        /// <summary>
        /// Picks the pressed image for the current status, following the same case layout as the
        /// hover and resting helpers.
        /// </summary>
        private void SoundButtonStatusDown()
        {
            switch (_soundStatus)
            {
                case SoundStatus.NotSound:
                    _imageSoundButton = Resource.Sound_down;
                    break;
                case SoundStatus.HasSound:
                    _imageSoundButton = Resource.Sound_callin_down;
                    break;
                case SoundStatus.MuteNotSound:
                    _imageSoundButton = Resource.Sound_mute_down;
                    break;
                case SoundStatus.MuteHasSound:
                    _imageSoundButton = Resource.Sound_callin_mute_down;
                    break;
                case SoundStatus.DisableSound:
                    _imageL = Resource.SoundL_disable;
                    _imageR = Resource.SoundR_disable;
                    break;
            }
        }

        /// <summary>
        /// Restores the resting image for the current status, matching the SoundStatus setter's
        /// mapping but leaving the mute flag untouched. The mouse handlers call it after hovering
        /// and when the cursor leaves.
        /// </summary>
        private void SoundButtonStatus()
        {
            switch (_soundStatus)
            {
                case SoundStatus.NotSound:
                    _imageSoundButton = Resource.Sound;
                    break;
                case SoundStatus.HasSound:
                    _imageSoundButton = Resource.Sound_callin;
                    break;
                case SoundStatus.MuteNotSound:
                    _imageSoundButton = Resource.Sound_mute;
                    break;
                case SoundStatus.MuteHasSound:
                    _imageSoundButton = Resource.Sound_callin_mute;
                    break;
                case SoundStatus.DisableSound:
                    _imageL = Resource.SoundL_disable;
                    _imageR = Resource.SoundR_disable;
                    break;
            }
        }
    }
}
