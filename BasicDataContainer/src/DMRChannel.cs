/*
 * Holds one channel's settings as simple values behind IChannel getter and setter pairs: a name,
 * plus integer ID, encryption ID, encryption type, code type and channel type. Each setter stores
 * its argument unchanged, with no range checks.
 */
namespace BasicDataContainer
{
    public class DMRChannel : IChannel
    {
        /// <summary>
        /// Starts as an empty string rather than null, so GetChannelName on a channel that was
        /// never named returns an empty string.
        /// </summary>
        private string _channelName = string.Empty;
        /// <summary>
        /// Every integer setting defaults to 0 until its setter is called.
        /// </summary>
        private int _channelID = 0;
        private int _encryptID = 0;
        private int _encryptType = 0;
        private int _codeType = 0;
        private int _channelType = 0;

        #region IChannel 成员

        public string GetChannelName()
        {
            return _channelName;
        }

        public void SetChannelName(string channelName)
        {
            _channelName = channelName;
        }

        public int GetChannelID()
        {
            return _channelID;
        }

        public void SetChannelID(int channelID)
        {
            _channelID = channelID;
        }

        public int GetEncryptID()
        {
            return _encryptID;
        }

        public void SetEncryptID(int encryptID)
        {
            _encryptID = encryptID;
        }

        public int GetEncryptType()
        {
            return _encryptType;
        }

        public void SetEncryptType(int encryptType)
        {
            _encryptType = encryptType;
        }

        public int GetCodeType()
        {
            return _codeType;
        }

        public void SetCodeType(int codeType)
        {
            _codeType = codeType;
        }

        public int GetChannelType()
        {
            return _channelType;
        }

        public void SetChannelType(int channelType)
        {
            _channelType = channelType;
        }

        #endregion
    }
}
