/*
 * Draws an owner-painted dark list of the other online dispatchers, keyed by guid and stacked into
 * rows as it paints. It also turns mouse activity into hover, selection and a right-click menu.
 * Online and offline notices add or remove rows, and a menu choice is matched back to the selected
 * row and raised as OnDispatcherCall. A single lock object guards the row dictionary, which the
 * update, paint and mouse methods share; the mouse methods hit-test against row positions that
 * OnPaint assigns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// The other dispatchers online, one row each. The right-click menu (DispatcherToolStrip)
    /// adds the intercom panel, calls the dispatcher, or forces it off; each choice is raised as
    /// OnDispatcherCall with the dispatcher's account name.
    /// </summary>
    public class DispatcherTreeView : Control
    {
        /// <summary>
        /// Dispatcher account name, menu choice, and whether the call starts at once.
        /// </summary>
        public event Action<string, ClickMenuType, bool> OnDispatcherCall;

        /// <summary>
        /// Rows keyed by dispatcher guid. The DispatcherList setter replaces the whole dictionary,
        /// and TreeNodeStatusRefresh edits it in place.
        /// </summary>
        private Dictionary<string, DrawDispathcer> _dispatcherList = new Dictionary<string, DrawDispathcer>();
        private DispatcherToolStrip _dispatcherToolStrip = new DispatcherToolStrip();
        /// <summary>
        /// Guid of the row under the last mouse press, or empty when the press hit no row; it is
        /// read when a menu item is clicked.
        /// </summary>
        private string _selecedGuid = string.Empty;
        private object _lock = new object();

        public DispatcherTreeView()
        {
            ForeColor = ColorTranslator.FromHtml("#acb3ea");
            // With user painting and all painting done in WM_PAINT, the background erase is
            // skipped, so OnPaint clears the surface itself; double buffering keeps the repaint on
            // every mouse move from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            Font = AppConfig.GetInstance.LittleFontRegular;
            // Menu clicks arrive here without any dispatcher, so the handler pairs them with the
            // selected row.
            _dispatcherToolStrip.OnClickMenuFunction += _dispatcherToolStrip_OnClickMenuFunction;
        }

        public Dictionary<string, DrawDispathcer> DispatcherList
        {
            get { return _dispatcherList; }
            set
            {
                lock (_lock)
                {
                    _dispatcherList = value;
                }
                // The repaint runs outside the lock, after the new dictionary is in place.
                Invalidate();
            }
        }

        public void ClearDispatcherList()
        {
            lock (_lock)
            {
                _dispatcherList.Clear();
            }
        }

        /// <summary>
        /// A dispatcher came online (1, listed unless it is this user) or went offline (removed).
        /// </summary>
        public void TreeNodeStatusRefresh(string dispatcherGuid, int online)
        {
            lock (_lock)
            {
                if (online == 1)
                {
                    IOnlineDispatcher dispatcher = OnlineDispatcherList.GetIntance.GetOnlineDispatcher(dispatcherGuid);
                    // An unknown guid (null lookup) leaves the list unchanged; the own-user check
                    // compares user names.
                    if (dispatcher != null && dispatcher.UserName != AppConfig.GetInstance.UserName)
                    {
                        // The indexer replaces any existing row for the same guid with a new one,
                        // so a repeated online notice does not add a second row.
                        _dispatcherList[dispatcherGuid] = new DrawDispathcer(dispatcherGuid);
                    }
                }
                else
                {
                    // Removing a guid that is not listed does nothing.
                    _dispatcherList.Remove(dispatcherGuid);
                }
            }
            Invalidate();
        }

        public void LanguageChange()
        {
            _dispatcherToolStrip.LanguageChange();
        }

        private void _dispatcherToolStrip_OnClickMenuFunction(ClickMenuType menuType)
        {
            DrawDispathcer dispatcher;
            lock (_lock)
            {
                // If the selected row went offline between the press and the click, the lookup
                // fails and no event is raised.
                _dispatcherList.TryGetValue(_selecedGuid, out dispatcher);
            }
            if (dispatcher != null && OnDispatcherCall != null)
            {
                // Only "call" starts talking at once; the other choices open or act on a panel.
                OnDispatcherCall(dispatcher.UserName, menuType, menuType == ClickMenuType.UNITCALL);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(Color.FromArgb(26, 28, 41));
            lock (_lock)
            {
                int height = 0;
                foreach (KeyValuePair<string, DrawDispathcer> node in _dispatcherList)
                {
                    DrawDispathcer dispatcher = node.Value;
                    // Width and vertical offset are assigned on each paint, and the mouse handlers
                    // then test the pointer against each row's DrawBounds.
                    dispatcher.DrawWidth = Width;
                    dispatcher.LocationY = height;
                    using (SolidBrush brush = new SolidBrush(dispatcher.RectangleColor))
                    {
                        e.Graphics.FillRectangle(brush, dispatcher.DrawBounds);
                    }
                    e.Graphics.DrawImage(GlobalDispatch.GetInstance.GetImageByName(ImageName.dispatch), dispatcher.DrawImageLocation);
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        e.Graphics.DrawString(dispatcher.EquipmentName, Font, brush, dispatcher.DrawStringLocation);
                    }
                    // Rows are 20 pixels apart: the first at 0, the second at 20, the third at 40.
                    height += 20;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            lock (_lock)
            {
                foreach (DrawDispathcer dispatcher in _dispatcherList.Values)
                {
                    // The flag is recomputed for every row on each move, so a row loses its hover
                    // state once the pointer leaves it.
                    dispatcher.IsMouseMove = dispatcher.DrawBounds.Contains(e.Location);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// A press selects the row under the pointer; a right press on a row sets its menu, with
        /// the kick-out item only for administrators (role 0).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Cleared first so a press on empty space leaves nothing selected.
            _selecedGuid = string.Empty;
            lock (_lock)
            {
                foreach (KeyValuePair<string, DrawDispathcer> node in _dispatcherList)
                {
                    // Every row's flag is rewritten; if several rows contain the point, the last
                    // one enumerated becomes the selection.
                    node.Value.IsSelecedNode = node.Value.DrawBounds.Contains(e.Location);
                    if (node.Value.IsSelecedNode)
                    {
                        _selecedGuid = node.Key;
                    }
                }
            }
            Invalidate();
            if (e.Button == MouseButtons.Right)
            {
                // Cleared so a right press on empty space shows no menu and does not reuse the one
                // attached by an earlier row press.
                ContextMenuStrip = null;
                if (!string.IsNullOrEmpty(_selecedGuid))
                {
                    _dispatcherToolStrip.SetDispatcherRole(AppConfig.GetInstance.Role);
                    ContextMenuStrip = _dispatcherToolStrip.TreeViewContextMenuStrip;
                }
            }
        }
    }
}
