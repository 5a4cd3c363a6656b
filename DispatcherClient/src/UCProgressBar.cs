/*
 * Draws a volume bar whose fill width is proportional to a value clamped to 0–110, and turns a
 * mouse press or a left-button drag into a new value. The Value setter clamps and repaints, while
 * SetValueAt maps a mouse x to a value and raises ValueChanged only when the value differs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DispatcherClient
{
    /// <summary>
    /// A volume bar of UCSoundAdjustor: Value runs from 0 to 110; clicking or dragging sets it and
    /// raises ValueChanged (setting Value in code does not).
    /// </summary>
    public class UCProgressBar : Control
    {
        private const int MaxValue = 110;
        private int _value;

        public event Action<int> ValueChanged;

        public UCProgressBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(MaxValue, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(ColorTranslator.FromHtml("#1a1d29"));
            // The fill spans the width inside a 1-pixel margin: with Width 112 and Value 55, fill
            // is 110 * 55 / 110 = 55 pixels.
            int fill = (Width - 2) * _value / MaxValue;
            using (Brush brush = new SolidBrush(ColorTranslator.FromHtml("#4f9bd9")))
            {
                g.FillRectangle(brush, 1, 1, fill, Height - 2);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetValueAt(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                SetValueAt(e.X);
            }
        }

        private void SetValueAt(int x)
        {
            // This is the reverse of the paint mapping: at Width 112, x = 56 gives 55 * 110 / 110
            // = 55. An x of 0 gives -1, which is clamped to 0, and a bar 2 pixels wide or less
            // always yields 0.
            int value = Width > 2 ? (x - 1) * MaxValue / (Width - 2) : 0;
            value = Math.Max(0, Math.Min(MaxValue, value));
            // Skipping an unchanged value keeps a drag from raising ValueChanged on every mouse
            // move within one step.
            if (value != _value)
            {
                Value = value;
                if (ValueChanged != null)
                {
                    ValueChanged(value);
                }
            }
        }
    }
}
