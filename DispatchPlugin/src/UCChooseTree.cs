/*
 * Draws a small switch for picking one of three resource tree types (dispatch station, work group,
 * logic group) and raises OnChooseTreeType when the user picks one. When collapsed, the 20x20
 * control shows only the current type. A left click expands it to 20x60 with the other two types
 * below it, and a second click picks the hovered slot and collapses it again. The ChooseTreeType
 * setter rotates the three types so the current one always sits in the top slot, and it fills the
 * per-slot image and type fields. OnMouseMove then highlights the hovered slot and records its
 * type, and OnPaint draws the per-slot draw images.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DispatchPlugin
{
    /// <summary>
    /// 资源树选择控件
    /// </summary>
    public class UCChooseTree : Panel
    {
        #region 事件
        /// <summary>
        /// 树类型选择事件
        /// </summary>
        public event Action<ChooseTreeType> OnChooseTreeType;
        #endregion 事件

        #region 成员
        /// <summary>
        /// Normal, hover and pressed images for each tree type; the ChooseTreeType setter copies
        /// them into the per-slot fields below in the current rotation.
        /// </summary>
        private Image _orgBlockImage = Resource.OrgBlock;//组织机构模块图片
        private Image _workGroupImage = Resource.WorkGroup;//工作组图片
        private Image _deviecGroupImage = Resource.DeviceGroup;//设备组图片
        private Image _orgBlockOnImage = Resource.OrgBlock_on;//组织机构模块鼠标高亮
        private Image _workGroupOnImage = Resource.WorkGroup_on;//工作组模块鼠标高亮
        private Image _deviecGroupOnImage = Resource.DeviceGroup_on;//设备组模块鼠标高亮

        private Image _orgBlockDownImage = Resource.OrgBlock_down;//组织机构模块鼠标按下
        private Image _workGroupDownImage = Resource.WorkGroup_down;//工作组模块鼠标按下
        private Image _deviecGroupDownImage = Resource.DeviceGroup_down;//设备组模块鼠标按下

        /// <summary>
        /// Slot 0 is the top slot and always holds the current type; slots 1 and 2 hold the other
        /// two in cyclic order.
        /// </summary>
        private Image _chooseOnImage0;//第一模块鼠标指针高亮图片
        private Image _chooseOnImage1;//第二模块鼠标指针高亮图片
        private Image _chooseOnImage2;//第三模块鼠标指针高亮图片

        private Image _chooseDownImage0;//第一模块鼠标指针按下图片
        private Image _chooseDownImage1;//第二模块鼠标指针按下图片
        private Image _chooseDownImage2;//第三模块鼠标指针按下图片

        /// <summary>
        /// What DrawChooseTree actually paints; the mouse handlers swap these between the slot's
        /// base, hover and pressed images.
        /// </summary>
        private Image _chooseDrawImage0;//第一模块将绘制的图片
        private Image _chooseDrawImage1;//第二模块将绘制的图片
        private Image _chooseDrawImage2;//第三模块将绘制的图片

        private Image _chooseImage0;//第一模块在模块组合中各自所在的位置图片
        private Image _chooseImage1;//第二模块在模块组合中各自所在的位置图片
        private Image _chooseImage2;//第三模块在模块组合中各自所在的位置图片

        /// <summary>
        /// 18x18 squares stacked at a 20-pixel pitch, so only slot 0 fits the collapsed size; rows
        /// 19-20 and 39-40 belong to no slot.
        /// </summary>
        private Rectangle _chooseRect0 = new Rectangle(1, 1, 18, 18);//第一个模块的绘制区域
        private Rectangle _chooseRect1 = new Rectangle(1, 21, 18, 18);//第二个模块的绘制区域
        private Rectangle _chooseRect2 = new Rectangle(1, 41, 18, 18);//第三个模块的绘制区域

        /// <summary>
        /// Type shown in each slot, used to turn a hovered slot into a tree type.
        /// </summary>
        private ChooseTreeType _chooseTreeType0;//模块类型:组织机构模块、工作组模块、设备组模块
        private ChooseTreeType _chooseTreeType1 = ChooseTreeType.WorkGroup;//第二模块的类型
        private ChooseTreeType _chooseTreeType2 = ChooseTreeType.LogicGroup;//第三模块的类型
        private bool _isExpand = false;//展开状态标识
        private ChooseTreeType _chooseType;//当前选中的类型

        private ToolTip _toolTip = new ToolTip();//提示

        /// <summary>
        /// Last hovered type; it keeps its value while the pointer is over no slot, and it is the
        /// type a click applies.
        /// </summary>
        private ChooseTreeType _chooseMoveType;//鼠标划过处的类型

        #endregion 成员

        #region 初始化
        public UCChooseTree()
        {
            // With UserPaint and double buffering, all drawing comes from OnPaint without
            // background flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            this.Size = new Size(20, 20);


            //设备组模块放在第一位置
            _chooseDrawImage0 = _deviecGroupImage;
            _chooseDrawImage1 = _workGroupImage;
            _chooseDrawImage2 = _orgBlockImage;
            // Runs the setter on the field's default value so slot images and types are filled
            // before the first paint; the hover type starts equal to it, so a click before any
            // hover re-applies the same type.
            ChooseTreeType = _chooseType;
            _chooseMoveType = _chooseType;
        }
        #endregion 初始化

        #region 方法
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawChooseTree(e.Graphics);
        }

        private void DrawChooseTree(Graphics g)
        {
            // Composes into an off-screen bitmap the size of the control, then copies it to the
            // screen in one call.
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics bg = Graphics.FromImage(bmp);
            bg.Clear(ColorTranslator.FromHtml("#4e5281"));//填充背景色，否则会出现颜色不均状态
            bg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            bg.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            bg.DrawImage(_chooseDrawImage0, _chooseRect0);
            // Slots 1 and 2 and the outline are drawn only while expanded.
            if (_isExpand)
            {
                bg.DrawImage(_chooseDrawImage1, _chooseRect1);
                bg.DrawImage(_chooseDrawImage2, _chooseRect2);
                bg.DrawLines(new Pen(ColorTranslator.FromHtml("#7a7fac")),
                                new Point[] {
                                        new Point(0,0),
                                        new Point(0,80),
                                        new Point(20,80),
                                        new Point(20,0),
                                        new Point(0,0)});
            }

            g.DrawImage(bmp, 0, 0);

            bg.Dispose();
            bmp.Dispose();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Any exception from state updates or the language lookup is swallowed, so a mouse
            // move never throws out of the handler.
            try
            {
                string toolTipString = string.Empty;
                Point p = e.Location;
                //一:在树的类型图片都是最高亮-都不亮-设置为_chooseImage
                _chooseDrawImage0 = _chooseImage0;
                _chooseDrawImage1 = _chooseImage1;
                _chooseDrawImage2 = _chooseImage2;

                //二:在第几个图片有效区域，将高亮的图片重置
                if (_chooseRect0.Contains(p))
                {
                    // Example: the pointer at (10, 25) misses slot 0 (rows 1-18), falls in slot 1
                    // (rows 21-38), and slot 1's type becomes the hover type.
                    _chooseDrawImage0 = _chooseOnImage0;
                    _chooseMoveType = _chooseTreeType0;
                }
                else if (_chooseRect1.Contains(p))
                {
                    _chooseDrawImage1 = _chooseOnImage1;
                    _chooseMoveType = _chooseTreeType1;
                }
                else if (_chooseRect2.Contains(p))
                {
                    _chooseDrawImage2 = _chooseOnImage2;
                    _chooseMoveType = _chooseTreeType2;
                }

                //三：重绘
                Invalidate();

                //四：设置提示显示内容
                switch (_chooseMoveType)
                {
                    // Tooltip text comes from the language service by key; a type outside these
                    // three cases leaves the text empty.
                    case ChooseTreeType.DispatchStation:
                        toolTipString = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Tree_DSTip");//设备
                        break;
                    case ChooseTreeType.WorkGroup:
                        toolTipString = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Tree_GroupTip");//工作组
                        break;
                    case ChooseTreeType.LogicGroup:
                        toolTipString = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Tree_OrgTip");//组织机构
                        break;
                }

                //五：设置提示文本
                if (!_toolTip.GetToolTip(this).Equals(toolTipString))
                {
                    // Shown at x=20, just right of the 20-pixel-wide control, and 5 pixels below
                    // the pointer; the text is shown only when it differs from the text registered
                    // with SetToolTip, which OnMouseLeave clears.
                    _toolTip.Show(toolTipString, this, 20, e.Y + 5);
                }

            }
            catch { }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click on the collapsed control expands it; a click on the expanded control selects
            // a type and collapses it.
            if (Capture && e.Button == MouseButtons.Left)
            {
                if (_isExpand)
                {
                    //展开状态下，判断选择区域--设置button显示图片、通知加载类型、设置control大小
                    Point p = new Point(e.X, e.Y);
                    if (_chooseRect0.Contains(p) || _chooseRect1.Contains(p) || _chooseRect2.Contains(p))
                    {
                        if (OnChooseTreeType != null)
                        {
                            OnChooseTreeType(_chooseMoveType);
                        }
                    }
                    // The setter moves the picked type to slot 0. Example: with WorkGroup current,
                    // hovering slot 2 gives DispatchStation, and the order becomes
                    // DispatchStation, WorkGroup, LogicGroup.
                    ChooseTreeType = _chooseMoveType;
                    _isExpand = false;
                    this.Size = new Size(20, 20);
                }
                else
                {
                    // Slot 0 shows its pressed image until the next mouse move resets it.
                    _chooseDrawImage0 = _chooseDownImage0;
                    this.Size = new Size(20, 60);
                    _isExpand = true;
                }
                this.Invalidate(); //重绘
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clearing the registered text lets the next hover show its tooltip again; leaving
            // also collapses the control without raising the event.
            _toolTip.SetToolTip(this, "");
            _chooseDrawImage0 = _chooseImage0;
            this.Size = new Size(20, 20);
            _isExpand = false;
            Invalidate();
        }
        #endregion 方法

        #region 属性
        /// <summary>
        /// Getting returns the current type. Setting rotates the cyclic order DispatchStation,
        /// WorkGroup, LogicGroup so the given type lands in slot 0, and reassigns every slot's
        /// images and types.
        /// </summary>
        public ChooseTreeType ChooseTreeType
        {
            get { return _chooseType; }
            set
            {
                _chooseType = value;
                switch (_chooseType)
                {
                    // Dispatch station uses the device group images, work group uses the work
                    // group images, and logic group uses the organisation block images.
                    case ChooseTreeType.DispatchStation://设备组
                        _chooseImage0 = _deviecGroupImage;
                        _chooseImage1 = _workGroupImage;
                        _chooseImage2 = _orgBlockImage;

                        _chooseOnImage0 = _deviecGroupOnImage;
                        _chooseOnImage1 = _workGroupOnImage;
                        _chooseOnImage2 = _orgBlockOnImage;

                        _chooseDownImage0 = _deviecGroupDownImage;
                        _chooseDownImage1 = _workGroupDownImage;
                        _chooseDownImage2 = _orgBlockDownImage;

                        _chooseTreeType0 = ChooseTreeType.DispatchStation;
                        _chooseTreeType1 = ChooseTreeType.WorkGroup;
                        _chooseTreeType2 = ChooseTreeType.LogicGroup;

                        break;
                    case ChooseTreeType.WorkGroup://工作组
                        _chooseImage0 = _workGroupImage;
                        _chooseImage1 = _orgBlockImage;
                        _chooseImage2 = _deviecGroupImage;

                        _chooseOnImage0 = _workGroupOnImage;
                        _chooseOnImage1 = _orgBlockOnImage;
                        _chooseOnImage2 = _deviecGroupOnImage;

                        _chooseDownImage0 = _workGroupDownImage;
                        _chooseDownImage1 = _orgBlockDownImage;
                        _chooseDownImage2 = _deviecGroupDownImage;

                        _chooseTreeType0 = ChooseTreeType.WorkGroup;
                        _chooseTreeType1 = ChooseTreeType.LogicGroup;
                        _chooseTreeType2 = ChooseTreeType.DispatchStation;

                        break;
                    case ChooseTreeType.LogicGroup://组织机构
                        _chooseImage0 = _orgBlockImage;
                        _chooseImage1 = _deviecGroupImage;
                        _chooseImage2 = _workGroupImage;

                        _chooseOnImage0 = _orgBlockOnImage;
                        _chooseOnImage1 = _deviecGroupOnImage;
                        _chooseOnImage2 = _workGroupOnImage;

                        _chooseDownImage0 = _orgBlockDownImage;
                        _chooseDownImage1 = _deviecGroupDownImage;
                        _chooseDownImage2 = _workGroupDownImage;

                        _chooseTreeType0 = ChooseTreeType.LogicGroup;
                        _chooseTreeType1 = ChooseTreeType.DispatchStation;
                        _chooseTreeType2 = ChooseTreeType.WorkGroup;

                        break;
                }
                // Only slot 0's draw image is refreshed here; slots 1 and 2 get theirs on the next
                // mouse move.
                _chooseDrawImage0 = _chooseImage0;
                Invalidate();
            }
        }
        #endregion 属性
    }

}
