using System.Drawing;
using BasicDataContainer;

namespace DispatchPlugin
{
    /// <summary>
    /// One online dispatcher in the dispatcher tree: its account, row position and hover and
    /// selection state.
    /// </summary>
    public class DrawDispathcer
    {
        public DrawDispathcer(string dispatcherGuid)
        {
            OneselfGUID = dispatcherGuid;
        }

        public string OneselfGUID { get; private set; }

        /// <summary>
        /// The account name, by which calls and kick-outs address the dispatcher; empty once the
        /// dispatcher is no longer online.
        /// </summary>
        public string UserName
        {
            get
            {
                IOnlineDispatcher dispatcher = OnlineDispatcherList.GetIntance.GetOnlineDispatcher(OneselfGUID);
                return dispatcher == null ? string.Empty : dispatcher.UserName;
            }
        }

        /// <summary>
        /// The display name, or the account name when there is none.
        /// </summary>
        public string EquipmentName
        {
            get
            {
                IOnlineDispatcher dispatcher = OnlineDispatcherList.GetIntance.GetOnlineDispatcher(OneselfGUID);
                if (dispatcher == null)
                {
                    return string.Empty;
                }
                return string.IsNullOrEmpty(dispatcher.DisplayName) ? dispatcher.UserName : dispatcher.DisplayName;
            }
        }

        public bool IsSelecedNode { get; set; }

        public bool IsMouseMove { get; set; }

        public int LocationY { get; set; }

        public int DrawWidth { get; set; }

        public Rectangle DrawBounds
        {
            get { return new Rectangle(new Point(5, LocationY), new Size(DrawWidth - 10, 20)); }
        }

        public Rectangle DrawImageLocation
        {
            get { return new Rectangle(10, LocationY + 2, 16, 16); }
        }

        public PointF DrawStringLocation
        {
            get { return new PointF(32, LocationY + 3); }
        }

        public Color RectangleColor
        {
            get
            {
                if (IsSelecedNode) { return Color.FromArgb(78, 82, 129); }
                if (IsMouseMove) { return Color.FromArgb(47, 50, 76); }
                return Color.FromArgb(26, 28, 41);
            }
        }
    }
}
