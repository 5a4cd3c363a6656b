using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// The call history of a call panel, newest first: who talked, then when and how long. A
    /// click on a caller's row (IsCall) raises OnMouseClickCallRecord, so the panel can call back.
    /// It takes the place of UCCallInfoPanel while no call is running.
    /// </summary>
    public class UCCallShowPanel : ControlFactroy.ImageChildPanel
    {
        private const int RowHeight = 18;
        private const int MaxRecordCount = 20;
        private List<CallRecord> _callRecordList = new List<CallRecord>();
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        private Font _font;

        public event Action<CallRecord> OnMouseClickCallRecord;

        public UCCallShowPanel()
        {
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            base.Width = 128;
            base.Height = 110;
            this.MinimumSize = new Size(128, 110);
            this.MaximumSize = new Size(128, 110);
            _font = AppConfig.GetInstance.LittleFontRegular;
        }

        public CallPanelStatus CallPanelStatus
        {
            get { return _callPanelStatus; }
            set
            {
                _callPanelStatus = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Adds a row at the top; the oldest rows drop off after MaxRecordCount.
        /// </summary>
        public void AppendCallRecord(CallRecord callRecord)
        {
            _callRecordList.Insert(0, callRecord);
            if (_callRecordList.Count > MaxRecordCount)
            {
                _callRecordList.RemoveAt(_callRecordList.Count - 1);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(ColorTranslator.FromHtml("#4e5281"));
            g.DrawImage(Resource.log_bg, new Rectangle(0, 0, Width, Height));
            // Offline panels show their history greyed out.
            string textColor = _callPanelStatus == CallPanelStatus.CallNot ? "#7a7fac" : "#acb3ea";
            using (SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml(textColor)))
            using (SolidBrush callerBrush = new SolidBrush(ColorTranslator.FromHtml(_callPanelStatus == CallPanelStatus.CallNot ? textColor : "#7cc576")))
            {
                for (int i = 0; i < _callRecordList.Count && (i + 1) * RowHeight <= Height; i++)
                {
                    CallRecord record = _callRecordList[i];
                    g.DrawString(record.ShowName, _font, record.IsCall ? callerBrush : brush, new RectangleF(6, 2 + i * RowHeight, Width - 8, RowHeight));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = (e.Y - 2) / RowHeight;
            if (e.Button == MouseButtons.Left && index >= 0 && index < _callRecordList.Count
                && _callRecordList[index].IsCall && OnMouseClickCallRecord != null)
            {
                OnMouseClickCallRecord(_callRecordList[index]);
            }
        }
    }
}
