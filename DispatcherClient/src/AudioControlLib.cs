/*
 * Declares native entry points for a sound-control library and a VOIP library: reading and setting
 * left and right playback volume and record volume, muting voice and stopping VOIP. The three
 * static ints choose whether a volume getter reports the current, maximum or minimum value.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DispatcherClient
{
	public class AudioControlLib
	{
		/// <summary>
		/// Unicode CharSet marshals both device names as UTF-16 strings. The other imports pass
		/// only ints and bools.
		/// </summary>
		[DllImport("AudioCtrl.dll", CharSet = CharSet.Unicode)]
		public static extern bool VolumCtrl_Create(string lpPlayDeviceName, string lpRecordDeviceName);

		[DllImport("AudioCtrl.dll")]
		public static extern void VolumCtrl_Destory();

		[DllImport("AudioCtrl.dll")]
		public static extern int Volum_GetLeftPlayValue(int nValueType);

		[DllImport("AudioCtrl.dll")]
		public static extern int Volum_GetRightPlayValue(int nValueType);

		[DllImport("AudioCtrl.dll")]
		public static extern bool Volum_SetLeftPlayValue(int nValue);

		[DllImport("AudioCtrl.dll")]
		public static extern bool Volum_SetRightPlayValue(int nValue);

		[DllImport("AudioCtrl.dll")]
		public static extern int Volum_GetRecordValue(int nValueType);

		[DllImport("AudioCtrl.dll")]
		public static extern bool Volum_SetRecordValue(int nValue);


		[DllImport("VOIPClientLib.dll")]
		public static extern bool VOIP_SetVocMute(bool bFlag, int nValue);

		[DllImport("VOIPClientLib.dll")]
		public static extern bool VOIP_Stop();


		/// <summary>
		/// Pass one of these three values as nValueType to Volum_GetLeftPlayValue,
		/// Volum_GetRightPlayValue or Volum_GetRecordValue.
		/// </summary>
		public static int VOLUM_CURRENT_VALUE = 0;	//获取当前音量值
		public static int VOLUM_MAX_VALUE = 1;		//获取最大值
		public static int VOLUM_MIN_VALUE = 2;		//获取最小值


	}

}
