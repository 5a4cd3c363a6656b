using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 语音连线封装类
    /// </summary>
    public class AudioLinkList
    {
        /// <summary>
        /// Created on first use with no lock; a race at start-up can leave two separate link
        /// tables.
        /// </summary>
        private static AudioLinkList _pAudioLinkList;                           //语音连线管理类

        private readonly Dictionary<string, IAudioLink>
            _pAudioLinks = new Dictionary<string, IAudioLink>();            //语音连线列表
        private object _lock = new object();                                //线程锁，用于操作临界数据


        /// <summary>
        /// 语音连线管理类构造函数
        /// </summary>
        private AudioLinkList() { }


        /// <summary>
        /// 获取语音连线管理类实例
        /// </summary>
        /// <returns>语音连线管理类实例</returns>
        public static AudioLinkList GetIntance
        {
            get
            {
                if (_pAudioLinkList == null)
                {
                    _pAudioLinkList = new AudioLinkList();
                }
                return _pAudioLinkList;
            }
        }

        /// <summary>
        /// 获取语音连线列表
        /// </summary>
        /// <returns>语音连线列表</returns>
        public Dictionary<string, IAudioLink> GetAudioLinkList()
        {
            lock (_lock)
            {
                // A copy is taken under the lock, so callers may enumerate it while other
                // threads modify the list.
                return new Dictionary<string, IAudioLink>(_pAudioLinks);
            }
        }

        /// <summary>
        /// 添加语音连线
        /// </summary>
        /// <param name="audioLinkGuid">语音连线 ID</param>
        /// <param name="audioLink">语音连线</param>
        public void AppendAudioLink(string audioLinkGuid, IAudioLink audioLink)
        {
            lock (_lock)
            {
                _pAudioLinks[audioLinkGuid] = audioLink;
            }
        }

        /// <summary>
        /// 更新语音连线状态
        /// </summary>
        /// <param name="audioLinkGuid">语音连线 ID</param>
        /// <param name="active">启动状态</param>
        public void UpdateAudioLinkStatus(string audioLinkGuid, bool active)
        {
            lock (_lock)
            {
                if (_pAudioLinks.ContainsKey(audioLinkGuid))
                {
                    IAudioLink audioLink = _pAudioLinks[audioLinkGuid];
                    // Changes the shared link object, so the new state shows through any reference
                    // to it; unknown GUIDs are ignored.
                    audioLink.Active = active;
                }
            }
        }

        ///<summary>
        /// 添加语音连线
        ///</summary>
        /// <param name="audioLink"> 语音连线 </param>
        public void AppendAudioLink(IAudioLink audioLink)
        {
            lock (_lock)
            {
                // Keyed by the link's own AudioLinkGuid, which must not be null when this is
                // called.
                _pAudioLinks[audioLink.AudioLinkGuid] = audioLink;
            }
        }

        /// <summary>
        /// 移除语音连线
        /// </summary>
        /// <param name="audioLinkGuid">语音连线 ID</param>
        public void RemoveAudioLink(string audioLinkGuid)
        {
            lock (_lock)
            {
                if (_pAudioLinks.ContainsKey(audioLinkGuid))
                {
                    _pAudioLinks.Remove(audioLinkGuid);
                }
            }
        }

        /// <summary>
        /// 清除语音连线
        /// </summary>
        public void ClearAudioLink()
        {
            lock (_lock)
            {
                _pAudioLinks.Clear();
            }
        }
    }
}
