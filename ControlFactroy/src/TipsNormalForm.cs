using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// A one-line notice shown for a few seconds, then closed by itself. The type picks the
    /// colour of the text and border: 0 information, 1 warning, 2 error. The window is as wide as
    /// the text needs, so its Width is final when the constructor returns.
    /// </summary>
    public class TipsNormalForm : Form
    {
        public enum TipFormDisplayType
        {
            OtherMessage = 0
        }

        /// <summary>
        /// How long the notice stays, in milliseconds.
        /// </summary>
        private const int ShowTime = 3000;
        private static readonly Color[] TypeColors = new Color[]
        {
            ColorTranslator.FromHtml("#7cc576"),
            Color.FromArgb(241, 189, 1),
            ColorTranslator.FromHtml("#ed1c24")
        };

        private readonly string _text;
        private readonly Color _color;
        private readonly Timer _closeTimer = new Timer();

        public TipsNormalForm(TipFormDisplayType type, string text, Font font)
            : this((int)type, text, font)
        {
        }

        public TipsNormalForm(int type, string text, Font font)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(26, 29, 41);
            Font = font;
            _text = text ?? string.Empty;
            _color = TypeColors[type >= 0 && type < TypeColors.Length ? type : 0];

            Size textSize = TextRenderer.MeasureText(_text, Font);
            Size = new Size(Math.Max(300, textSize.Width + 40), Math.Max(40, textSize.Height + 20));

            _closeTimer.Interval = ShowTime;
            _closeTimer.Tick += delegate
            {
                _closeTimer.Stop();
                Close();
            };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _closeTimer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(_color))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, _text, Font, ClientRectangle, _color,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
