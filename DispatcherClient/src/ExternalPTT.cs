/*
 * Opens and closes a native push-to-talk service on a serial port number. OpenExternelPTTService
 * copies the delegates currently subscribed to SyetemEventArgs into a PTT_EVENT struct. It then
 * copies that struct into unmanaged memory and passes the pointer to the native open call, so the
 * native side gets a callback that takes a PTT_Status. Handlers must be subscribed before opening.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DispatcherClient
{
	public class ExternalPTT
	{

		public delegate void PTTMessageEvt(PTT_Status systemResultPtr);

		[DllImport("PTTMessage.dll")]
		private static extern int GetPTTStatus();

		[DllImport("PTTMessage.dll")]
		private static extern bool OpenPTTService(uint com, IntPtr ptt_event);

		[DllImport("PTTMessage.dll")]
		private static extern bool ClosePTTService(uint com);

		public event PTTMessageEvt SyetemEventArgs;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
		public struct PTT_EVENT
		{
			public PTTMessageEvt ptt_message_evt;              //kind of PTT event
		}

		private IntPtr StructToIntPtr(Object pStruct)
		{
			// Allocates unmanaged memory the size of the marshalled struct and copies the struct
			// into it. The delegate field is marshalled as a function pointer.
			IntPtr TempStructIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(pStruct));
			Marshal.StructureToPtr(pStruct, TempStructIntPtr, false);
			return TempStructIntPtr;
		}

		public bool OpenExternelPTTService(int com)
		{
			PTT_EVENT tmp_event = new PTT_EVENT();
			// Delegates are immutable, so this takes a snapshot of the handlers subscribed now.
			// Handlers added after the open call are not part of what the native side receives.
			tmp_event.ptt_message_evt = SyetemEventArgs;
			IntPtr temp_IntPtr = StructToIntPtr(tmp_event);
			return OpenPTTService((uint)com, temp_IntPtr);
		}

		public bool CloseExternelPTTService(int com)
		{
			// Pass the same port number that was used to open the service.
			return ClosePTTService((uint)com);
		}
		
	}

}
