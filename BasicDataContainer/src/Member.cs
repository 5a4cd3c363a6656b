using System;

namespace BasicDataContainer
{
    /// <summary>
    /// 语音连线成员
    /// </summary>
    public class Member : IMember
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Member() { }

        /// <summary>
        /// 成员 ID
        /// </summary>
        public string MasterGuid { get; set; }

        /// <summary>
        /// 成员名称
        /// </summary>
        public string MasterName { get; set; }

        /// <summary>
        /// 成员组ID
        /// </summary>
        public Int32 GroupID { get; set; }

        /// <summary>
        /// 成员组名称
        /// </summary>
        public string GroupName { get; set; }
    }
}
