/*
 * Imports native entry points through P/Invoke: VoipRTPApp.dll starts and stops an RTP session and
 * manages its send destinations and receive addresses, and VOIPClientLib.dll adds or removes
 * recording addresses. Each call reports its outcome as a bool, and RTP_GetLastError and
 * RTP_GetErrorString give an error code and its text.
 */
using System;
using System.Runtime.InteropServices;


namespace ReportingPlugin
{
    public class VoipRTPAppInterface
    {

        #region VoipRTPApp库方法导入

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_Start(short codecType, uint unBindIP, ushort usLocalPort, ushort WaveInDeviceID, uint unSSRC);

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_Stop();

        [DllImport("VoipRTPApp.dll")]
        public static extern int RTP_GetLastError();

        [DllImport("VoipRTPApp.dll")]
        public extern static string RTP_GetErrorString(int nErrorCode);

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_SetLocalSSRC(uint nSSRC);

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_AddDestination(ushort usPort, UInt32 ulIp);

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_DeleteAcceptAddress(uint nSSRC, int i);  

        [DllImport("VoipRTPApp.dll")]  
        public static extern bool  RTP_AddAcceptAddress(uint nSSRC, int nWaveOutDeviceID);

        [DllImport("VoipRTPApp.dll")]
        public static extern bool RTP_DeleteDestination(ushort usPort, UInt32 ulIp);

        //以下2个函数称之为客户端的VOIP引擎库函数--LIB

        [DllImport("VOIPClientLib.dll")]
        public extern static bool VOIP_DeleteRecordAddress(UInt32 port, UInt32 ip);

        /// <summary>
        /// CharSet.Unicode sends fileName as UTF-16, while RTP_GetErrorString's returned string
        /// uses the default ANSI conversion.
        /// </summary>
        [DllImport("VOIPClientLib.dll", CharSet = CharSet.Unicode)]
        public extern static bool VOIP_AddRecordAddress(uint port, uint ip, string fileName,int nAGCLevel);
        #endregion

       

    }

}
