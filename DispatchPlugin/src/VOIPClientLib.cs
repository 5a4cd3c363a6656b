using System;
using System.Runtime.InteropServices;

namespace DispatchPlugin
{
    /// <summary>
    /// The VOIP engine (VOIPClientLib.dll): starts the RTP audio engine, takes a send port for an
    /// outgoing call, and adds or removes the addresses whose audio is played, each keyed by the
    /// call's command GUID.
    /// </summary>
    public class VOIPClientLib
    {
        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_Start(int nCodec, uint nLocalIP, ushort nLocalPort, uint nMicID, int nReserved, bool bFlag, bool bEncrypt, IntPtr pContext);

        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_Stop();

        [DllImport("VOIPClientLib.dll")]
        public static extern void VOIP_SetKeyTable(int nIndex, string lpKeyTable);

        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_SetUDPTraversalServerData(uint nServerIP, ushort nServerPort, string lpClientGUID);

        /// <summary>
        /// Returns the local RTP port the call sends from (0: no sending).
        /// </summary>
        [DllImport("VOIPClientLib.dll")]
        public static extern int VOIP_GetSendResource(string lpGuid, int nCodec, int nEncryptType, int nKeyID);

        [DllImport("VOIPClientLib.dll")]
        public static extern void VOIP_ReleaseSendResource(string lpGuid);

        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_AddDestinations(string lpGuid, uint nIP, ushort nPort);

        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_AddAcceptAddress(string lpGuid, ushort nPort, uint nIP, int nSoundCard, int nChannel, int nVolume, int nCodec, int nKeyType);

        [DllImport("VOIPClientLib.dll")]
        public static extern bool VOIP_DeleteAcceptAddress(string lpGuid);

        [DllImport("VOIPClientLib.dll")]
        public static extern int VOIP_ModifyAcceptVocChannel(string lpGuid, int nChannel);

        [DllImport("VOIPClientLib.dll")]
        public static extern int VOIP_GetLastError();

        [DllImport("VOIPClientLib.dll")]
        public static extern string VOIP_GetErrorString(int nErrorCode);
    }
}
