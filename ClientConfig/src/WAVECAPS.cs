/*
 * Declares the sequential layouts that waveOutGetDevCaps and waveInGetDevCaps fill in, so the
 * field order and sizes must stay as they are for marshalling to match.
 */
using System.Runtime.InteropServices;

namespace ClientConfig
{
    /// <summary>
    /// winmm waveOutGetDevCaps structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WAVEOUTCAPS
    {
        public short wMid;
        public short wPid;
        public int vDriverVersion;
        /// <summary>
        /// CharSet.Auto makes this 32-character name ANSI or Unicode according to the platform, and
        /// the struct's size changes with it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPname;
        public int dwFormats;
        public short wChannels;
        public short wReserved1;
        public int dwSupport;
    }

    /// <summary>
    /// winmm waveInGetDevCaps structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WAVEINCAPS
    {
        public short wMid;
        public short wPid;
        public int vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPname;
        public int dwFormats;
        public short wChannels;
        public short wReserved1;
    }
}
