/*
 * Shows a fixed-size, owner-drawn, vertically scrolling list of items, each with a name and a
 * checkbox. SetObjectInfo takes the item dictionary, gives each item one 20-pixel row and decides
 * whether the custom scrollbar is shown. Painting, the mouse wheel and clicks all use the shared
 * offset _nScrollbarValue to map between row positions and screen positions. Clicking a checkbox
 * flips the item's IsEnable and raises OnChangeObjectStatus, and GetSelecedObject returns the
 * enabled items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ClientConfig;
using ControlFactroy;

namespace AlarmRegionPlugin
{
    public class ObjectPanel : Panel
    {
        /// <summary>
        /// 当勾选状发生改变
        /// </summary>
        public event Action<bool, string, Object> OnChangeObjectStatus;
        //存放选择设备信息
        Dictionary<string, ChooseObjectClass> _chooseObjectList = new Dictionary<string, ChooseObjectClass>();
        /// <summary>
        /// A thin bar at the right edge. It stays hidden until SetObjectInfo finds the rows taller
        /// than the panel.
        /// </summary>
        private CustomScrollbarV _lightScrollbarV = new CustomScrollbarV();
        /// <summary>
        /// Scroll offset in pixels. Row rectangles are in content coordinates, so this value is
        /// subtracted when drawing and added when hit testing.
        /// </summary>
        private int _nScrollbarValue;//存放滚动条滚动的值
        public ObjectPanel()
        {
            // UserPaint with double buffering means every pixel is drawn in OnPaint through
            // DrawRuleControlBack.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // The size is fixed at 226x215. The row width 216 in SetObjectInfo and the 215-pixel
            // scrollbar height rely on it.
            MinimumSize = new Size(226, 215);
            MaximumSize = new Size(226, 215);

            _lightScrollbarV.MaximumSize = new Size(5, 215);
            _lightScrollbarV.MinimumSize = new Size(5, 215);
            // Width is already 226 here, so the bar sits at x = 218.
            _lightScrollbarV.Location = new Point(Width - 8, 0);
            _lightScrollbarV.OnScroll += _lightScrollbarV_Scroll;
            Controls.Add(_lightScrollbarV);
            _lightScrollbarV.Visible = false;
            _nScrollbarValue = 0;
        }

        void _lightScrollbarV_Scroll(object sender, EventArgs e)
        {
            _nScrollbarValue = _lightScrollbarV.Value;
            this.Invalidate(); 
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawRuleControlBack(e.Graphics);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            try
            {
                if (_lightScrollbarV.Visible)
                {
                    // Largest allowed offset. With 20 items, nRealityHeight is 405 and Maximum is
                    // 415, so nMaxValue = 415 - 215 = 200.
                    int nMaxValue = _lightScrollbarV.Maximum - Height;
                    // A positive Delta (wheel away from the user) lowers the offset and moves the
                    // view up. One notch of 120 scrolls 120 pixels.
                    int nTempValue = _nScrollbarValue - e.Delta;
                    //滚动边界我判断
                    if (nTempValue < 0)
                    {
                        nTempValue = 0;
                    }

                    else if (nTempValue > nMaxValue)
                    {
                        nTempValue = nMaxValue;
                    }
                    // Both the bar and the cached offset are set, so the thumb follows the wheel.
                    _lightScrollbarV.Value = nTempValue;
                    _nScrollbarValue = nTempValue;
                    this.Invalidate();
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                this.Focus();

                // Adds the offset to turn the click into content coordinates before testing the
                // rows.
                Point pt = new Point(e.X, e.Y + _nScrollbarValue);
                foreach (var pair in _chooseObjectList)
                {
                    ChooseObjectClass obj = pair.Value;
                    // The checkbox is tested before the row, so a checkbox click toggles the item
                    // and also highlights it. A click on a row highlights only that row, and every
                    // row that was not hit loses its highlight.
                    if (obj.CheckImageRect.Contains(pt))
                    {
                        obj.IsEnable = !obj.IsEnable;
                        obj.IsSeleced = true;
                        OnChangeObjectStatus(obj.IsEnable, obj.ObjectGuid, obj.ObjectTag);
                    }
                    else if (obj.ObjectRectangle.Contains(pt))
                    {
                        obj.IsSeleced = true;
                    }
                    else
                    {
                        obj.IsSeleced = false;
                    }
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 绘制自定义树形区域
        /// </summary>
        private void DrawRuleControlBack(Graphics g)
        {
            try
            {
                // Draws into an off-screen bitmap and copies it to the screen in one step.
                Bitmap bitmap = new Bitmap(Width, Height);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.Clear(Color.White);

                foreach (var pair in _chooseObjectList)
                {
                    ChooseObjectClass obj = pair.Value;

                    // A row is skipped whole if its top is above the offset, so a partly
                    // scrolled-out row vanishes instead of being clipped.
                    if (obj.ObjectRectangle.Y < _nScrollbarValue)//在滚动条外面不绘制
                    {
                        continue;
                    }
                    if (obj.ObjectRectangle.Y > _nScrollbarValue + Height)//滚动条外面的控件不绘制
                    {
                        continue;
                    }

                    // Selected rows get a highlight fill. The name is drawn the same way in both
                    // branches.
                    if (obj.IsSeleced)
                    {
                        graphics.FillRectangle(
                           new SolidBrush(ColorTranslator.FromHtml("#acb3ea")),
                           obj.ObjectRectangle.X,
                           obj.ObjectRectangle.Y - _nScrollbarValue,
                           obj.ObjectRectangle.Width,
                           obj.ObjectRectangle.Height);

                        // Keeps the name under 190 pixels, adding "..." when it is cut.
                        var Text = InterceptString(obj.ObjectName, graphics, AppConfig.GetInstance.LittleFontRegular, 190);
                        graphics.DrawString(Text, AppConfig.GetInstance.LittleFontRegular,
                                       new SolidBrush(ColorTranslator.FromHtml("#1a1d29")),
                                     obj.DrawNamePoint.X, obj.DrawNamePoint.Y - _nScrollbarValue);
                    }
                    else
                    {
                        var Text = InterceptString(obj.ObjectName, graphics, AppConfig.GetInstance.LittleFontRegular, 190);
                        graphics.DrawString(Text, AppConfig.GetInstance.LittleFontRegular,
                                   new SolidBrush(ColorTranslator.FromHtml("#1a1d29")),
                                 obj.DrawNamePoint.X, obj.DrawNamePoint.Y - _nScrollbarValue);
                    }

                    if (obj.IsEnable)
                    {
                        // The 13x13 checkbox image is drawn at CheckImagePoint, shifted up by the
                        // offset.
                        graphics.DrawImage(Resource.checkbox1_selected, new Rectangle(new Point(obj.CheckImagePoint.X, obj.CheckImagePoint.Y - _nScrollbarValue), new Size(13, 13)));
                    }
                    else
                    {
                        graphics.DrawImage(Resource.checkbox1, new Rectangle(new Point(obj.CheckImagePoint.X, obj.CheckImagePoint.Y - _nScrollbarValue), new Size(13, 13)));
                    }
                }
                g.DrawImage(bitmap, 0, 0);

                graphics.Dispose();
                bitmap.Dispose();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        //设置控件显示信息
        public void SetObjectInfo(Dictionary<string, ChooseObjectClass> chooseObjectList)
        {
            try
            {
                // Keeps the caller's dictionary by reference, and the row rectangles are written
                // onto the caller's objects.
                _chooseObjectList = chooseObjectList;
                // Despite its name, offsetX is the running Y position of the next row, starting 5
                // pixels down.
                int offsetX = 5;
                int picSize = 0;

                // Total content height. For example, 20 items give 20 * 20 + 5 = 405, which is
                // more than 215 and shows the scrollbar.
                int nRealityHeight = _chooseObjectList.Count * 20 + offsetX;

                if (nRealityHeight > Height)
                {
                    // Rows shrink by 10 pixels so they do not run under the visible scrollbar.
                    picSize = 10;
                    _lightScrollbarV.Maximum = nRealityHeight + 10;
                    // With 405 pixels of content, this is 405 / 215 = 1 (integer division) plus
                    // 215, giving 216.
                    _lightScrollbarV.LargeChange = (nRealityHeight / Height) + Height;
                    //显示滚动条
                    _lightScrollbarV.Visible = true;
                    //设置滚动条默认值为０
                    _lightScrollbarV.Value = 0;
                    // A new list always starts scrolled to the top.
                    _nScrollbarValue = 0;
                }
                else
                {
                    _lightScrollbarV.Visible = false;
                    _nScrollbarValue = 0;
                }


                foreach (var pair in _chooseObjectList)
                {
                    ChooseObjectClass obj = pair.Value;
                    // Only ObjectRectangle is set here. The checkbox and name positions used for
                    // drawing and hit testing are read from the item object.
                    obj.ObjectRectangle = new Rectangle(5, offsetX, 216 - picSize, 20);
                    offsetX = offsetX + 20;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        private string InterceptString(string showText, Graphics g, Font f, float length)
        {
            // Formatting first turns a null name into an empty string.
            string text = string.Format("{0}", showText);
            SizeF size = g.MeasureString(text, f);
            if (size.Width < length)
            {
                return text;
            }

            // Removes one trailing character at a time and appends "..." until the measured width
            // is under the limit.
            do
            {
                showText = showText.Remove(showText.Length - 1);
                text = string.Format("{0}...", showText);
                size = g.MeasureString(text, f);
            }
            while (!(size.Width < length));

            return text;
        }

        //返回选择的控件
        public List<ChooseObjectClass> GetSelecedObject()
        {
            // Returns the checked items, not the highlighted ones, in the dictionary's enumeration
            // order.
            List<ChooseObjectClass> list = new List<ChooseObjectClass>();
            foreach (var pair in _chooseObjectList)
            {
                ChooseObjectClass obj = pair.Value;
                if (obj.IsEnable)
                {
                    list.Add(obj);
                }
            }
            return list;
        }
    }


}
