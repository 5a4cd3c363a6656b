using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Double-buffered panel that, when DrawBord is set, draws a one-pixel border in BordColor
    /// along its edges (a transparent colour draws nothing).
    /// </summary>
    public class PanelExt : PanelUserPaint
    {
        private Color _bordColor = Color.Transparent;
        private bool _drawBord = false;

        public Color BordColor
        {
            get { return _bordColor; }
            set { _bordColor = value; Invalidate(); }
        }

        public bool DrawBord
        {
            get { return _drawBord; }
            set { _drawBord = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_drawBord)
            {
                using (Pen pen = new Pen(_bordColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
