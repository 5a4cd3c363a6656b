/*
 * Plain data carrier for a settings command: name, opcode, client type and user credentials,
 * including a new password, with no logic.
 */
using BusinessCenter;



namespace AdminSetPlugin
{
    public class SettingBusinessRequest
    {
        public string CmdName { get; set; }
        public uint CmdOpCode { get; set; }
        public uint ClientType { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
    }
}
