/*
 * Models one voice link: a mode and an enabled flag that travel as string codes, plus two member
 * lists and the layout values used to draw the link. SetMode and GetMode map the codes "1", "2"
 * and "3" to and from LinkMode, and SetActive and GetActive map "1" and "0" to the enabled flag.
 * The string accessors and the typed properties share the same backing fields, so either side sees
 * the other's changes. Adding members takes one lock object, while the getters hand back the
 * stored lists themselves.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary> 
    /// 语音连线类
    /// </summary>
    public class AudioLink : IAudioLink
    {
        /// <summary>
        /// Backing field shared by the LinkMode property, SetMode and GetMode; holds the enum's
        /// default value until one of them sets it.
        /// </summary>
        private LinkMode _linkMode;                                   //语音连线类型

        /// <summary>
        /// Backing field shared by Active, SetActive and GetActive; false until one of them sets
        /// it.
        /// </summary>
        private bool _active;                                                 //是否启用

        /// <summary>
        /// Members on the initiating side; only AppendInitiativeMemberList adds to it, and
        /// GetInitiativeMemberList returns this same instance.
        /// </summary>
        private readonly List<IMember> _pInitiativeMember = new List<IMember>();      //主动连线列表

        /// <summary>
        /// Members on the receiving side; only AppendPassiveMemberList adds to it, and
        /// GetpassiveMemberList returns this same instance.
        /// </summary>
        private readonly List<IMember> _pPassiveMember = new List<IMember>();            //被动连线列表

        /// <summary>
        /// Held while appending members and while fetching the lists; it is released as soon as a
        /// list reference is returned, so it does not cover what a caller later does with that
        /// list.
        /// </summary>
        private object _lock = new object();                                //线程锁，用于操作临界数据

        /// <summary>
        /// Starts empty rather than null, so GetResult returns an empty string before any SetResult
        /// call.
        /// </summary>
        private string _result = string.Empty;                           //操作结果

        /// <summary> 
        /// 构造函数
        /// </summary>
        public AudioLink() { }


        /// <summary>
        /// 语音连线ID
        /// </summary>
        public string AudioLinkGuid { get; set; }

        /// <summary>
        /// 语音连线名称
        /// </summary>
        public string LinkName { get; set; }

        /// <summary>
        /// 语音连线类型 
        /// </summary>
        public LinkMode LinkMode
        {
            get { return _linkMode; }
            set { _linkMode = value; }
        }

        /// <summary>
        /// 设置语音连线类型
        /// </summary>
        /// <param name="mode">语音连线类型值</param>
        public void SetMode(string mode)
        {
            switch (mode)
            {
                case "1":
                    _linkMode = LinkMode.SingleOneToMore;
                    break;
                case "2":
                    _linkMode = LinkMode.SingleMoreToOne;
                    break;
                // Any code other than "1" or "2", including null or "3", selects the two-way
                // many-to-many mode; for example SetMode("7") followed by GetMode() gives "3".
                default:
                    _linkMode = LinkMode.DoubleMoreToMort;
                    break;
            }
        }

        /// <summary>
        /// 获取语音连线类型
        /// </summary>
        /// <returns>语音连线类型值</returns>
        public string GetMode()
        {
            string ret;
            switch (LinkMode)
            {
                case LinkMode.SingleOneToMore:
                    ret = "1";
                    break;
                case LinkMode.SingleMoreToOne:
                    ret = "2";
                    break;
                case LinkMode.DoubleMoreToMort:
                    ret = "3";
                    break;
                // A LinkMode value outside the three named ones is reported as "1".
                default:
                    ret = "1";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 添加主动连线成员
        /// </summary>
        /// <param name="initiativeMember">成员</param>
        public void AppendInitiativeMemberList(IMember initiativeMember)
        {
            lock (_lock)
            {
                _pInitiativeMember.Add(initiativeMember);
            }
        }

        /// <summary>
        /// 添加被动连线成员
        /// </summary>
        /// <param name="passiveMember">成员</param>
        public void AppendPassiveMemberList(IMember passiveMember)
        {
            lock (_lock)
            {
                _pPassiveMember.Add(passiveMember);
            }
        }

        /// <summary>
        /// 获取所有主动连线成员
        /// </summary>
        /// <returns>成员列表</returns>
        public List<IMember> GetInitiativeMemberList()
        {
            lock (_lock)
            {
                // The caller receives the live list, so items it adds or removes change this link
                // directly and are not guarded by the lock.
                return _pInitiativeMember;
            }
        }

        /// <summary>
        /// 获取所有被动连线成员
        /// </summary>
        /// <returns>成员列表</returns>
        public List<IMember> GetpassiveMemberList()
        {
            lock (_lock)
            {
                return _pPassiveMember;
            }
        }

        /// <summary>
        /// 语音连线是否启用
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        /// <summary>
        /// 语音连线是否在移动过程
        /// </summary>
        public bool IsMove { get; set; }

        /// <summary>
        /// 设置语音连线是否启用
        /// </summary>
        /// <param name="active">语音连线是否启用值</param>
        public void SetActive(string active)
        {
            // Only the exact string "1" enables the link; "0", "true", null or " 1" all disable
            // it.
            _active = active == "1";
        }

        /// <summary>
        /// 获取语音连线是否启用
        /// </summary>
        /// <returns>语音连线是否启用值</returns>
        public string GetActive()
        {
            // Emits the same "1" and "0" codes that SetActive reads, so the flag survives a round
            // trip through the string form.
            if (_active)
                return "1";
            return "0";
        }

        #region IAudioLink 成员

        public string EnableFlag { get; set; }

        /// <summary> 
        /// 获取操作结果
        /// </summary>
        /// <returns> 操作结果 </returns>
        public string GetResult()
        {
            return _result;
        }

        /// <summary> 
        /// 设置操作结果
        /// </summary>
        /// <param name="result"> 操作结果 </param>
        public void SetResult(string result)
        {
            _result = result;
        }

        /// <summary>
        /// 该语音连线是否选择
        /// </summary>
        public bool IsSeleced { get; set; }

        /// <summary>
        /// 该语音连线是否展开
        /// </summary>
        public bool IsExpend { get; set; }

        /// <summary>
        /// 该语音连线展开图片
        /// </summary>
        public System.Drawing.Image LinkModeImage { get; set; }

        /// <summary>
        /// 该语音连线展开区域
        /// </summary>
        public System.Drawing.Rectangle LinkModeRectangle { get; set; }

        /// <summary>
        /// 该语音连线启用图片
        /// </summary>
        public System.Drawing.Image AudioLinkCheckImage { get; set; }

        /// <summary>
        /// 该语音连线启用区域
        /// </summary>
        public System.Drawing.Rectangle AudioLinkCheckRectangle { get; set; }

        /// <summary>
        /// 该语音连线名称的绘制
        /// </summary>
        public System.Drawing.Point DrawNamePoint { get; set; }

        /// <summary>
        /// 该语音连线成员绘制
        /// </summary>
        public System.Drawing.Bitmap DrawMembers { get; set; }

        /// <summary>
        /// 该语音连线区域
        /// </summary>
        public System.Drawing.Rectangle AudioLinkRectangle { get; set; }

        /// <summary>
        /// 该语音连线成员绘制区域
        /// </summary>
        public System.Drawing.Point DrawMembersPoint { get; set; }

        #endregion 
    }
}
