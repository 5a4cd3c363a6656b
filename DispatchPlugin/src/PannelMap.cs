/*
 * Keeps a list of PannelObject entries shared across threads, with adds, removes, clears and
 * indexed reads all done under one private lock. An add skips an object already in the list, so
 * each object appears at most once, and removing an absent object does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DispatchPlugin
{
    public class PannelMap
    {
        public int _nTargetIndx { get; set; }
        public int _nSrcIndx { get; set; }

        /// <summary>
        /// 当前面板颜色容器宽度(通话模式)
        /// </summary>
        public int _nPannelWidth { set; get; }

        /// <summary>
        /// 当前 Map 映射真是宽(通话模式)
        /// </summary>
        public int _nMapWidth { set; get; }

        public void PanelListClear()
        {
            lock (_lock)
            {
                _PannelList.Clear();
            }
        }

        public int PanelListCount
        {
            get
            {
                // Read without the lock, so the count can change before a following
                // GetPannelObject call, which rechecks the bound itself.
                return _PannelList.Count;
            }
        }

        public PannelObject GetPannelObject(int i)
        {
            lock (_lock)
            {
                // Only the upper bound is checked: with 3 entries, i = 3 returns null, while a
                // negative i reaches the list indexer, which throws.
                if (_PannelList.Count > i)
                {
                    return _PannelList[i];
                }

                return null;
            }
        }
        
        public void RemovePanel(PannelObject pObj)
        {
            lock (_lock)
            {
                 if ( _PannelList.Contains(pObj))
                    _PannelList.Remove(pObj);
            }
        }

        public void PanelAdd(PannelObject pObj)
        {
            lock (_lock)
            {
                if (! _PannelList.Contains(pObj))
                    _PannelList.Add(pObj);
            }
        }

        private List<int> _LineHeight = new List<int>();
        private List<PannelObject> _PannelList = new List<PannelObject>();
        /// <summary>
        /// Single monitor for _PannelList, taken by every list access except PanelListCount.
        /// </summary>
        private object _lock = new object();
    }
}
