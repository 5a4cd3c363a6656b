using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Skinned horizontal scrollbar, the counterpart of CustomScrollbarV without arrows: a
    /// channel and a thumb whose width is the fraction LargeChange / Maximum of the channel (at
    /// least 20 pixels). Value runs from 0 to Maximum - LargeChange. Dragging the thumb or
    /// clicking the channel beside it (one LargeChange per click) changes Value and raises
    /// ValueChanged; setting Value only moves the thumb.
    /// </summary>
    public class CustomScrollbarH : Control
    {
        public event EventHandler ValueChanged;

        private Color _channelColor = ColorTranslator.FromHtml("#1a1d29");
        private Color _thumbColor = ColorTranslator.FromHtml("#4e5281");
        private int _maximum = 100;
        private int _largeChange = 10;
        private int _value = 0;
        /// <summary>
        /// Distance from the thumb's left edge to the point where it was grabbed; -1 when no drag
        /// is under way.
        /// </summary>
        private int _grabX = -1;

        public CustomScrollbarH()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(100, 15);
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Value = _value; }
        }

        public int LargeChange
        {
            get { return _largeChange; }
            set { _largeChange = value; Value = _value; }
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(value, ScrollRange));
                Invalidate();
            }
        }

        private int ScrollRange
        {
            get { return Math.Max(0, _maximum - _largeChange); }
        }

        private int ThumbWidth
        {
            get
            {
                int thumbWidth = _maximum > 0 ? (int)((float)_largeChange / _maximum * Width) : Width;
                return Math.Min(Width, Math.Max(20, thumbWidth));
            }
        }

        private int ThumbLeft
        {
            get
            {
                int range = ScrollRange;
                return range == 0 ? 0 : (int)((float)_value / range * (Width - ThumbWidth));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(_channelColor);
            using (SolidBrush brush = new SolidBrush(_thumbColor))
            {
                e.Graphics.FillRectangle(brush, ThumbLeft, 2, ThumbWidth, Height - 4);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            int thumbLeft = ThumbLeft;
            if (e.X < thumbLeft)
            {
                ChangeValue(_value - _largeChange);
            }
            else if (e.X >= thumbLeft + ThumbWidth)
            {
                ChangeValue(_value + _largeChange);
            }
            else
            {
                _grabX = e.X - thumbLeft;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int maxThumbLeft = Width - ThumbWidth;
            if (_grabX >= 0 && maxThumbLeft > 0)
            {
                int thumbLeft = Math.Max(0, Math.Min(e.X - _grabX, maxThumbLeft));
                ChangeValue((int)((float)thumbLeft / maxThumbLeft * ScrollRange));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _grabX = -1;
        }

        /// <summary>
        /// Sets Value (kept within the range) and raises ValueChanged when it moved.
        /// </summary>
        private void ChangeValue(int value)
        {
            int oldValue = _value;
            Value = value;
            if (_value != oldValue && ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
