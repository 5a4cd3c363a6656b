/*
 * Keeps one shared set of four SIP line entries, keyed "1" to "4", each holding a localized name,
 * a status and a 20-pixel-high drawing band, with the bands stacked from top to bottom. The
 * constructor builds the entries once. ChangeLineStatus updates one entry's status under the lock,
 * and GetSipLineList hands out the dictionary itself. UpdateSipLineList discards and rebuilds
 * every entry, which also resets their statuses to 0.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DispatchPlugin
{
    public class SIPLineList
    {
        /// <summary>
        /// Created on the first read of GetIntance; each later read returns that same instance.
        /// </summary>
        private static SIPLineList _pSipLineList;
        private Dictionary<string, SIPTreeNode> _sipLineList = new Dictionary<string, SIPTreeNode>();
        /// <summary>
        /// Guards _sipLineList; C# locks are re-entrant, so InitSipLineList can take this lock
        /// again while UpdateSipLineList already holds it on the same thread.
        /// </summary>
        private object _lock = new object();

        #region 构造函数初始化
        private SIPLineList()
        {
            InitSipLineList();

        }
        #endregion

        #region 初始化线路列表树
        private void InitSipLineList()
        {
            lock (_lock)
            {
                for (int i = 1; i <= 4; i++)
                {
                    SIPTreeNode lineNode = new SIPTreeNode();
                    lineNode.LineID = i.ToString();
                    //路1 - 路4
                    string lineName = string.Format("ResourceTree_SIPLine{0}", i);
                    string lineNameString = GlobalDispatch.GetInstance.GetLanguageName(lineName);

                    Rectangle rect = new Rectangle(5, (i - 1) * 20, 252, 20);
                    lineNode.DrawRectangle = rect;
                    lineNode.LineStatus = 0;
                    lineNode.LineName = lineNameString;
                    _sipLineList.Add(i.ToString(), lineNode);
                }
            }
        }
        #endregion

        #region 获取唯一实例
        public static SIPLineList GetIntance
        {
            get
            {
                if (_pSipLineList == null)
                {
                    _pSipLineList = new SIPLineList();
                }
                return _pSipLineList;
            }
        }
        #endregion

        #region 改变线路状态
        /// <summary>
        /// 改变线路状态
        /// </summary>
        /// <param name="lineID">线路编号</param>
        /// <param name="lineStatus">线路状态</param>
        public void ChangeLineStatus(string lineID, int lineStatus)
        {
            lock (_lock)
            {
                // Unknown IDs are ignored, so only the keys "1" to "4" have any effect.
                if (_sipLineList.ContainsKey(lineID))
                {
                    //处理线路的树控件
                    SIPTreeNode book = _sipLineList[lineID];
                    book.LineStatus = lineStatus;
                }
            }
        }
        #endregion

        #region 获取线路列表
        /// <summary>
        /// 获取线路列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, SIPTreeNode> GetSipLineList()
        {
            Dictionary<string, SIPTreeNode> dict = null;
            lock (_lock)
            {
                // Hands back the same dictionary object, not a copy, so callers see later status
                // changes and rebuilds.
                dict = _sipLineList;
            }
            return dict;
        }
        #endregion

        #region 更新线路列表
        public void UpdateSipLineList()
        {
            lock (_lock)
            {
                // Clear must come first because Dictionary.Add throws on keys that already exist;
                // the rebuild also re-reads the names from the language table.
                _sipLineList.Clear();
                InitSipLineList();
            }
        }
        #endregion
    }
}
