/*
 * Keeps one shared registry of open pop-up call sessions, keyed by the talk-group (master) GUID,
 * so each group has at most one pop-up. Every read and write goes through a single lock object.
 * Sessions can be found by master GUID or by scanning for a command GUID. The registry also works
 * out where to place the next pop-up window from the windows already listed.
 */
using System;
using System.Collections.Generic;
using ControlFactroy;

namespace DispatchPlugin
{
    public class PopUpCallPanelList
    {
        /// <summary>
        /// Created lazily on first access to GetIntance and reused after that.
        /// </summary>
        private static PopUpCallPanelList _pPopUpCallPanelList = null;
        private Dictionary<string, ICallSession> _popUpCallSessionList = new Dictionary<string, ICallSession>();
        private Object _lock = new Object();

        private PopUpCallPanelList()
        {
        }

        public static PopUpCallPanelList GetIntance
        {
            get
            {
                if (_pPopUpCallPanelList == null)
                {
                    _pPopUpCallPanelList = new PopUpCallPanelList();
                }
                return _pPopUpCallPanelList;
            }
        }

        /// <summary>
        /// 添加弹窗界面
        /// </summary>
        /// <param name="masterGuid">给谁通话的界面</param>
        /// <param name="callSession">通话界面</param>
        public void AppendPopUpCallPanel(string masterGuid, ICallSession callSession)
        {
            lock (_lock)
            {
                // The indexer replaces any session already stored for the same GUID instead of
                // throwing, so adding twice keeps the newest one.
                _popUpCallSessionList[masterGuid] = callSession;
            }
        }

        /// <summary>
        /// 移除弹窗界面
        /// </summary>
        /// <param name="masterGuid"></param>
        public void RemovePopUpCallPanel(string masterGuid)
        {
            lock (_lock)
            {
                // Removing a GUID that is not present is a no-op.
                if (_popUpCallSessionList.ContainsKey(masterGuid))
                {
                    _popUpCallSessionList.Remove(masterGuid);
                }
            }
        }

        /// <summary>
        /// Does the same check as IsExistPopUpCallSessionByMasterGuid.
        /// </summary>
        public bool IsExistCallSession(string masterGuid)
        {
            lock (_lock)
            {
                return _popUpCallSessionList.ContainsKey(masterGuid);
            }
        }

        /// <summary>
        /// 清除所有的弹窗界面
        /// </summary>
        public void ClearPopUpCallPanel()
        {
            lock (_lock)
            {
                _popUpCallSessionList.Clear();
            }
        }

        /// <summary>
        /// 根据对讲组ID获取弹窗界面
        /// </summary>
        /// <param name="masterGuid"></param>
        public ICallSession GetPopUpCallSessionByMasterGuid(string masterGuid)
        {
            lock (_lock)
            {
                if (_popUpCallSessionList.ContainsKey(masterGuid))
                {
                    return _popUpCallSessionList[masterGuid];
                }
                // Returns null when the group has no pop-up, so callers must check the result.
                return null;
            }
        }

        /// <summary>
        /// 获取弹窗列表
        /// </summary>
        public Dictionary<string, ICallSession> GetPopUpCallSessionList()
        {
            lock (_lock)
            {
                // The lock only covers handing out the reference. The caller gets the live
                // dictionary, not a copy, and later changes show through it.
                return _popUpCallSessionList;
            }
        }

        public ICallSession GetCallSessionByCmdGUID(string cmdGUID)
        {
            lock (_lock)
            {
                // A linear scan that returns the first value in enumeration order whose CmdGUID
                // matches. A null cmdGUID throws NullReferenceException at Equals.
                foreach (KeyValuePair<string, ICallSession> p in _popUpCallSessionList)
                {
                    if (cmdGUID.Equals(p.Value.CmdGUID))
                    {
                        return p.Value;
                    }
                }
                return null;
            }
        }

        //判断是否存在CallSession
        public bool IsExistPopUpCallSessionByMasterGuid(string masterGuid)
        {
            lock (_lock)
            {
                return _popUpCallSessionList.ContainsKey(masterGuid);
            }
        }

        /// <summary>
        /// 获取弹窗对讲窗体坐标
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Point GetPopupFormLocation()
        {
            // With no sessions it returns the default (20,142). Otherwise it returns the location
            // of the ImageDlgBase window with the largest Y, and because of >= a tie goes to the
            // one enumerated later. For example, windows at (20,142) and (20,400) give (20,400).
            // If no entry is an ImageDlgBase, the result is (0,0).
            lock (_lock)
            {
                Int32 max_x = 20;
                Int32 max_y = 142;
                if (_popUpCallSessionList.Count == 0)//如果没有弹窗 使用默认坐标
                {
                    return new System.Drawing.Point(max_x, max_y);
                }
                else
                {
                    max_x = 0;
                    max_y = 0;
                    foreach (KeyValuePair<string, ICallSession> p in _popUpCallSessionList)
                    {
                        ImageDlgBase img = p.Value as ImageDlgBase;
                        if (img != null)
                        {
                            if (img.Location.Y >= max_y)
                            {
                                max_x = img.Location.X;
                                max_y = img.Location.Y;
                            }
                        }
                    }
                    return new System.Drawing.Point(max_x, max_y);
                }
            }
        }

        public void RemoveBigCallPanel()
        {
        }
    }
}
