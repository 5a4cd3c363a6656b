/*
 * Declares a channel as get/set pairs over its name and integer ID, encryption ID, encryption
 * type, code type and channel type.
 */
namespace BasicDataContainer
{
    public interface IChannel
    {
        string GetChannelName();
        void SetChannelName(string channelName);
        int GetChannelID();
        void SetChannelID(int channelID);
        int GetEncryptID();
        void SetEncryptID(int encryptID);
        int GetEncryptType();
        void SetEncryptType(int encryptType);
        int GetCodeType();
        void SetCodeType(int codeType);
        int GetChannelType();
        void SetChannelType(int channelType);
    }
}
