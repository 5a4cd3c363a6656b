using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// The centre of the dispatch view: the call panels of masters, of the dispatcher intercom
    /// and of SIP lines, laid out in rows in the order of its PannelMap. A panel dragged by its
    /// title is docked at the place it is dropped; a disposed panel leaves the row.
    /// </summary>
    public class UCDispatchMain : Panel
    {
        private const int PanelSpace = 6;
        private PannelMap _pannelMap = new PannelMap();
        private string className = "DispatchPlugin.UCDispatchMain.";

        public UCDispatchMain()
        {
            Name = "Dispatch";
            BackColor = Color.FromArgb(26, 29, 41);
            AutoScroll = true;
        }

        /// <summary>
        /// 添加派台通话面板
        /// </summary>
        public ICallSession AddCallPanel(IDMRMaster dmrMaster, CallType callType, string sendCallObject, bool IsCall)
        {
            UCMasterCallPanel callPanel = null;
            InvokeOnUI(delegate()
            {
                callPanel = new UCMasterCallPanel(dmrMaster, CallKind.Normal);
                AddDockControl(callPanel);
                callPanel.SetSendCallObject(callType, sendCallObject, IsCall);
            });
            return callPanel;
        }

        /// <summary>
        /// 添加调度台对讲面板
        /// </summary>
        public ICallSession AddDispatcherCallPanel(string dispatcherName, CallType callType, bool IsCall)
        {
            UCInterComCallPanel callPanel = null;
            InvokeOnUI(delegate()
            {
                callPanel = new UCInterComCallPanel(dispatcherName);
                AddDockControl(callPanel);
                callPanel.SetSendCallObject(callType, dispatcherName, IsCall);
            });
            return callPanel;
        }

        /// <summary>
        /// 添加SIP电话面板
        /// </summary>
        public ICallSession AddSIPCallPanel(string sipCallGuid)
        {
            UCSIPCallPanel callPanel = null;
            InvokeOnUI(delegate()
            {
                callPanel = new UCSIPCallPanel(sipCallGuid);
                AddDockControl(callPanel);
            });
            return callPanel;
        }

        /// <summary>
        /// Disposes every panel; the sessions themselves are dropped by the caller.
        /// </summary>
        public void ClearCallPanel()
        {
            InvokeOnUI(delegate()
            {
                List<DockControl> panels = new List<DockControl>();
                for (int i = 0; i < _pannelMap.PanelListCount; i++)
                {
                    panels.Add(_pannelMap.GetPannelObject(i)._pObject);
                }
                foreach (DockControl panel in panels)
                {
                    panel.Dispose();
                }
            });
        }

        public void SetDispatchMainFocus()
        {
            InvokeOnUI(delegate()
            {
                Focus();
            });
        }

        public void LanguageChange()
        {
            InvokeOnUI(delegate()
            {
                for (int i = 0; i < _pannelMap.PanelListCount; i++)
                {
                    IMiniCallSession session = _pannelMap.GetPannelObject(i)._pObject as IMiniCallSession;
                    if (session != null)
                    {
                        session.ChangeLanguage();
                    }
                }
            });
        }

        /// <summary>
        /// Docks a dropped panel in front of the panel whose place holds the drop point (the
        /// panel's centre), or last when it was dropped past the last one.
        /// </summary>
        public void DockPanel(DockControl dockControl)
        {
            try
            {
                Point center = new Point(dockControl.Left + dockControl.Width / 2, dockControl.Top + dockControl.Height / 2);
                List<PannelObject> list = new List<PannelObject>();
                PannelObject moved = null;
                for (int i = 0; i < _pannelMap.PanelListCount; i++)
                {
                    PannelObject pObj = _pannelMap.GetPannelObject(i);
                    if (pObj._pObject == dockControl)
                    {
                        moved = pObj;
                    }
                    else
                    {
                        list.Add(pObj);
                    }
                }
                if (moved == null)
                {
                    return;
                }
                int target = list.Count;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i]._PannelRect.Contains(center))
                    {
                        target = i;
                        break;
                    }
                }
                list.Insert(target, moved);
                _pannelMap.PanelListClear();
                foreach (PannelObject pObj in list)
                {
                    _pannelMap.PanelAdd(pObj);
                }
                LayoutPanels();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DockPanel", 0, ex.Message + ex.StackTrace);
            }
        }

        private void AddDockControl(DockControl dockControl)
        {
            PannelObject pObj = new PannelObject();
            pObj._pObject = dockControl;
            _pannelMap.PanelAdd(pObj);
            Controls.Add(dockControl);
            LayoutPanels();
        }

        /// <summary>
        /// Places the panels left to right in map order, starting a new row when the next one
        /// would pass the right edge.
        /// </summary>
        private void LayoutPanels()
        {
            int x = PanelSpace;
            int y = PanelSpace;
            int rowHeight = 0;
            Point scroll = AutoScrollPosition;
            for (int i = 0; i < _pannelMap.PanelListCount; i++)
            {
                PannelObject pObj = _pannelMap.GetPannelObject(i);
                DockControl panel = pObj._pObject;
                if (x > PanelSpace && x + panel.Width > ClientSize.Width)
                {
                    x = PanelSpace;
                    y += rowHeight + PanelSpace;
                    rowHeight = 0;
                }
                pObj._nDockIndx = i;
                pObj._PannelRect = new Rectangle(x + scroll.X, y + scroll.Y, panel.Width, panel.Height);
                panel.Location = pObj._PannelRect.Location;
                x += panel.Width + PanelSpace;
                rowHeight = Math.Max(rowHeight, panel.Height);
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            for (int i = 0; i < _pannelMap.PanelListCount; i++)
            {
                PannelObject pObj = _pannelMap.GetPannelObject(i);
                if (pObj._pObject == e.Control)
                {
                    _pannelMap.RemovePanel(pObj);
                    LayoutPanels();
                    break;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutPanels();
        }

        private void InvokeOnUI(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
