using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Borderless window drawn from images. The default background is DlgBgImgLeft, then
    /// DlgBgImgCount tiles of DlgBgImg, then DlgBgImgRight, each at its own size; without the two
    /// edge images DlgBgImg is stretched over the whole window. Subclasses that draw themselves
    /// override DrawCallBackImage, which every paint calls.
    /// </summary>
    public class ImageDlgBase : Form
    {
        public Image DlgBgImg { get; set; }
        public Image DlgBgImgLeft { get; set; }
        public Image DlgBgImgRight { get; set; }
        public int DlgBgImgCount { get; set; }

        /// <summary>
        /// Text colour and text offset given to every MyButton added to the window. They are set
        /// before InitializeComponent adds the buttons; an empty colour leaves the buttons as
        /// they are.
        /// </summary>
        public Color MyButtonForeColor { get; set; }
        public int MyButtonTextX { get; set; }
        public int MyButtonTextY { get; set; }

        public ImageDlgBase()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawCallBackImage(e.Graphics);
        }

        protected virtual void DrawCallBackImage(Graphics g)
        {
            if (DlgBgImg == null)
            {
                return;
            }
            if (DlgBgImgLeft == null || DlgBgImgRight == null)
            {
                g.DrawImage(DlgBgImg, new Rectangle(0, 0, Width, Height));
                return;
            }
            int x = 0;
            g.DrawImage(DlgBgImgLeft, new Rectangle(x, 0, DlgBgImgLeft.Width, DlgBgImgLeft.Height));
            x += DlgBgImgLeft.Width;
            for (int i = 0; i < DlgBgImgCount; i++)
            {
                g.DrawImage(DlgBgImg, new Rectangle(x, 0, DlgBgImg.Width, DlgBgImg.Height));
                x += DlgBgImg.Width;
            }
            g.DrawImage(DlgBgImgRight, new Rectangle(x, 0, DlgBgImgRight.Width, DlgBgImgRight.Height));
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            MyButton button = e.Control as MyButton;
            if (button != null && !MyButtonForeColor.IsEmpty)
            {
                button.ForeColor = MyButtonForeColor;
                button.TextAlign = ContentAlignment.TopLeft;
                button.Padding = new Padding(MyButtonTextX, MyButtonTextY, 0, 0);
            }
        }
    }
}
