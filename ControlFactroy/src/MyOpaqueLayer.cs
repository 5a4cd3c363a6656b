/*
 * Covers the control's area with its own back colour at a chosen alpha, so whatever lies beneath
 * shows through as a tinted layer. The window is created with the transparent extended style and
 * the Opaque control style, so WinForms does not erase a background first. OnPaint then fills the
 * whole client area with the blended colour. Changing TransparentBG or Alpha invalidates the
 * control, so it repaints at once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    [System.Drawing.ToolboxBitmap(typeof(MyOpaqueLayer))]
    public class MyOpaqueLayer : System.Windows.Forms.Control
    {
        /// <summary>
        /// Chains to the alpha constructor with 125, about half of the 0–255 alpha range.
        /// </summary>
        public MyOpaqueLayer():this(125) { 
        }

        private bool _transparentBG = true;//表示是否背景颜色是透明的
        private int _alpha = 125;//透明度   



        private System.ComponentModel.Container components = new System.ComponentModel.Container();

        /// <summary>  
        /// 构造函数  
        /// </summary>  

        public MyOpaqueLayer(int Alpha)
        {
            // With Opaque set, WinForms paints no background before OnPaint, so the content under
            // the control is kept for the translucent fill to blend over.
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();

            
            _alpha = Alpha;//初始化透明度  

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>  
        /// 重绘控件外观  
        /// </summary>  

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen pen;
            SolidBrush brush;
            if (_transparentBG)//如果设为透明,  
            {
                // Alpha must lie in 0..255 or FromArgb throws ArgumentException. The Alpha setter
                // does not check the value, so an out-of-range value only fails here, while
                // painting.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(_alpha, this.BackColor);
                //声明一个自定义颜色，该颜色与背景色相同，其的alpha字段为设置的透明度。  
                pen = new Pen(color, 0);//声明一支笔，笔色为自定义的颜色  
                brush = new SolidBrush(color);//声明一个画刷，画刷色为自定义的颜色  
            }
            else
            {
                pen = new Pen(this.BackColor, 0);//声明一支笔，笔色为控件背景颜色  
                brush = new SolidBrush(this.BackColor);//声明一个画刷，画刷色为控件背景颜色  
            }
            base.OnPaint(e);
            System.Drawing.Size iResize = this.Size;
            float fWidth = (float)iResize.Width, fHeight = (float)iResize.Height;
            //获得Size对象的宽度和高度，并分别赋值给fWidth,fHeight。  
            e.Graphics.DrawRectangle(pen, 0f, 0f, fWidth, fHeight);
            e.Graphics.FillRectangle(brush, 0f, 0f, fWidth, fHeight);
            //以自定义颜色画笔pen的颜色自定义颜色画刷brush的颜色画出一个与控件大小相等的矩形  

        }

        protected override CreateParams CreateParams
        {


            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 makes Windows paint sibling windows beneath this one first, and that is
                // what the semi-transparent fill below blends over.
                cp.ExStyle |= 0x00000020; // Turn on WS_EX_TRANSPARENT  
                return cp;
            }
        }
        [Description("是否使用透明,默认为True"), Category("myOpaqueLayer")]
        public bool TransparentBG
        {
            get { return _transparentBG; }

            set
            {
                _transparentBG = value;
                this.Invalidate();
                //更新状态，以便及时刷新背景  
            }
        }

        [Category("myOpaqueLayer"), Description("设置透明度")]
        public int Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                this.Invalidate();//更新状态，以便及时刷新背景  
            }

        }
    }
}
