using System;
using System.Drawing;
using System.Windows.Forms;
using ClientConfig;

namespace ControlFactroy
{
    /// <summary>
    /// Notice shown while a query or an export runs; its owner closes it when the work ends.
    /// Type 1 adds a Cancel button captioned text2: pressing it raises OnCancelEventArgs and
    /// closes the window. Type 0 only shows the text.
    /// </summary>
    public class TipsQueryForm : Form
    {
        public delegate void OnCancelEventHandler();
        public event OnCancelEventHandler OnCancelEventArgs;

        private readonly string _text;
        private readonly MyButton _btnCancel;

        public TipsQueryForm(int type, string text, string text2)
        {
            // All drawing happens in OnPaint and is double-buffered, so repainting the frame and
            // text does not flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            // With no border, the only frame is the one OnPaint draws.
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(26, 29, 41);
            ForeColor = Color.FromArgb(147, 154, 205);
            Font = AppConfig.GetInstance.BigFontRegular;
            // Null becomes empty, so measuring and drawing always get a string.
            _text = text ?? string.Empty;

            Size textSize = TextRenderer.MeasureText(_text, Font);
            // The text gets 20 and 10 pixels of padding, with a minimum of 300 by 40. Text of 400
            // by 30 gives 440 by 50.
            Size = new Size(Math.Max(300, textSize.Width + 40), Math.Max(40, textSize.Height + 20));
            if (type == 1)
            {
                _btnCancel = new MyButton();
                _btnCancel.Name = "btnCancel";
                _btnCancel.Text = text2;
                _btnCancel.ForeColor = Color.Black;
                _btnCancel.BackColor = Color.FromArgb(172, 179, 234);
                // The button fits its caption plus 16 pixels and is never narrower than 74.
                _btnCancel.Size = new Size(Math.Max(74, TextRenderer.MeasureText(text2 ?? string.Empty, Font).Width + 16), 29);
                // The width grows by the button plus a 10-pixel gap. A 300 by 40 form with a
                // 74-wide button becomes 384 by 41, with the button at (300, 6).
                Width += _btnCancel.Width + 10;
                Height = Math.Max(Height, _btnCancel.Height + 12);
                _btnCancel.Location = new Point(Width - _btnCancel.Width - 10, (Height - _btnCancel.Height) / 2);
                _btnCancel.Click += new EventHandler(btnCancel_Click);
                Controls.Add(_btnCancel);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Handlers run before the window closes.
            if (OnCancelEventArgs != null)
            {
                OnCancelEventArgs();
            }
            // The handler may already have closed and disposed the window.
            if (!IsDisposed)
            {
                Close();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                // Width - 1 and Height - 1 keep the one-pixel outline inside the window.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            // With a button, the text centres in the part left of it, so the two never overlap.
            int textWidth = _btnCancel == null ? Width : _btnCancel.Left;
            TextRenderer.DrawText(e.Graphics, _text, Font, new Rectangle(0, 0, textWidth, Height), ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
