using System;
using System.Drawing;
using System.Windows.Forms;
using ClientConfig;

namespace ControlFactroy
{
    /// <summary>
    /// Progress of an import: the text, "done / total" and a bar filled in that proportion.
    /// ShowProgress sets the number done; its owner closes the window when the import ends.
    /// </summary>
    public class TipsImportForm : Form
    {
        private readonly string _text;
        private readonly int _count;
        private int _done = 0;

        public TipsImportForm(string text, int count)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(26, 29, 41);
            ForeColor = Color.FromArgb(147, 154, 205);
            Font = AppConfig.GetInstance.BigFontRegular;
            _text = text ?? string.Empty;
            _count = count;

            Size textSize = TextRenderer.MeasureText(_text + " 0000 / 0000", Font);
            Size = new Size(Math.Max(300, textSize.Width + 40), textSize.Height + 36);
        }

        /// <summary>
        /// Records how many rows are imported so far (kept within 0 and the total) and redraws.
        /// </summary>
        public void ShowProgress(int done)
        {
            _done = Math.Max(0, Math.Min(done, _count));
            Invalidate();
        }

        /// <summary>
        /// The text shown above the bar, e.g. "Importing 3 / 10".
        /// </summary>
        private string ProgressText
        {
            get { return string.Format("{0} {1} / {2}", _text, _done, _count); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(ForeColor))
            {
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            TextRenderer.DrawText(g, ProgressText, Font, new Rectangle(0, 6, Width, Height - 22), ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            Rectangle track = new Rectangle(20, Height - 14, Width - 40, 4);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(78, 82, 129)))
            {
                g.FillRectangle(brush, track);
            }
            if (_count > 0)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(241, 189, 1)))
                {
                    g.FillRectangle(brush, track.X, track.Y, track.Width * _done / _count, track.Height);
                }
            }
        }
    }
}
