namespace BasicDataContainer
{
    /// <summary>
    /// 加密信息类
    /// </summary>
    public class Encrypt : IEncrypt
    {
        /// <summary>
        /// 加密信息ID
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// 加密信息数字标志
        /// </summary>
        public byte ID { get; set; }

        /// <summary>
        /// 加密信息显示名称
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 加密秘钥
        /// </summary>
        public string KeyValue { get; set; }

        /// <summary>
        /// 加密信息秘钥长度
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// 加密信息命令ID
        /// </summary>
        public string CommandGuid { get; set; }
    }
}
