using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Flat button drawn from its BackgroundImage. While enabled, the pointer swaps that image:
    /// BackMouseOnImage when it enters or is released, BackMouseDownImage while pressed and
    /// BackNormalImage when it leaves. A disabled button gets no mouse input, so it keeps the image
    /// its owner gave it (the owners set their *_disable image themselves).
    /// </summary>
    public class MyButton : Button
    {
        public Image BackNormalImage { get; set; }
        public Image BackMouseOnImage { get; set; }
        public Image BackMouseDownImage { get; set; }

        public MyButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            SetBackImage(BackMouseOnImage);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetBackImage(BackNormalImage);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                SetBackImage(BackMouseDownImage);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            SetBackImage(BackMouseOnImage);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// An image left unset keeps the current one.
        /// </summary>
        private void SetBackImage(Image image)
        {
            if (Enabled && image != null)
            {
                BackgroundImage = image;
            }
        }
    }
}
