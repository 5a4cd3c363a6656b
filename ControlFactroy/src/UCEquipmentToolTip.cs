using System;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace ControlFactroy
{
    /// <summary>
    /// The tip beside the cursor on a map. SetEquipment's flag says what the text is: 0 the guid
    /// of an equipment under the cursor (the tip shows its name, radio ID, position and GPS time),
    /// 1 the cursor's coordinates, 2 a measured length or area; the last two are shown as given.
    /// The tip hides itself after a few seconds without a new text; setTimeStop stops that timer.
    /// </summary>
    public class UCEquipmentToolTip : Form
    {
        /// <summary>
        /// How long the tip stays without a new text, in milliseconds.
        /// </summary>
        private const int ShowTime = 5000;

        private readonly Timer _hideTimer = new Timer();
        private string _text = string.Empty;

        public UCEquipmentToolTip()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            // The map views hide the tip only when it reports itself accessible.
            IsAccessible = true;
            BackColor = ColorTranslator.FromHtml("#acb3ea");
            Font = AppConfig.GetInstance.LittleFontRegular;
            _hideTimer.Interval = ShowTime;
            _hideTimer.Tick += delegate
            {
                _hideTimer.Stop();
                Hide();
            };
        }

        public void SetEquipment(int flag, string showString)
        {
            _text = showString ?? string.Empty;
            if (flag == 0)
            {
                IEquipment equipment = EquipmentList.GetIntance.GetEquipment(_text);
                IDMREquipment dmrEquipment = equipment as IDMREquipment;
                if (dmrEquipment != null)
                {
                    Location location = dmrEquipment.GetLocation();
                    _text = string.Format("{0} ({1})\r\n{2}, {3}\r\n{4}", equipment.GetEquipmentName(), dmrEquipment.GetRadioID(),
                        AppConfig.GetInstance.DoubleToString(location.Longitude), AppConfig.GetInstance.DoubleToString(location.Latitude),
                        location.GPSTime.ToString(AppConfig.GetInstance.TimeFormat));
                }
                else if (equipment != null)
                {
                    _text = equipment.GetEquipmentName();
                }
            }
            Text = _text;
            Size textSize = TextRenderer.MeasureText(_text, Font);
            Size = new Size(textSize.Width + 12, textSize.Height + 8);
            _hideTimer.Stop();
            _hideTimer.Start();
            Invalidate();
        }

        /// <summary>
        /// As SetEquipment(flag, showString); the history track's map view passes itself as owner.
        /// </summary>
        public void SetEquipment(Control owner, int flag, string showString)
        {
            SetEquipment(flag, showString);
        }

        /// <summary>
        /// The history track's map view on a Google map: an equipment under the cursor (flag 0)
        /// shows the track position given (a GPSNode) instead of its live one.
        /// </summary>
        public void SetEquipmentEx(int flag, string showString, object showMoreInfo)
        {
            GPSNode node = showMoreInfo as GPSNode;
            IEquipment equipment = EquipmentList.GetIntance.GetEquipment(showString ?? string.Empty);
            if (flag == 0 && node != null && equipment != null)
            {
                // Shown as given (flag 1).
                SetEquipment(1, string.Format("{0} ({1})\r\n{2}, {3}\r\n{4}", equipment.GetEquipmentName(), node.DeviceID,
                    AppConfig.GetInstance.DoubleToString(node.Longitude), AppConfig.GetInstance.DoubleToString(node.Latitude), node.GpsTime));
            }
        }

        public void setTimeStop()
        {
            _hideTimer.Stop();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, _text, Font, new Point(6, 4), Color.Black);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _hideTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
