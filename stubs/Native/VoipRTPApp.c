/* Stand-in for the vendor RTP voice library (VoipRTPApp.dll), which can't be had here: every
   call accepts its arguments, sends and receives nothing, and reports success. BOOL results
   are C ints (the P/Invoke default for bool). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

int RTP_Start(int16_t codec_type, uint32_t bind_ip, uint16_t local_port, uint16_t wave_in_device_id,
              uint32_t ssrc)
{
    return 1;
}

int RTP_Stop(void) { return 1; }

int RTP_GetLastError(void) { return 0; }

/* The marshaller frees a returned string with free(), so each call returns a fresh copy. */
char *RTP_GetErrorString(int error_code)
{
    return strdup(error_code == 0 ? "No error" : "Unknown error");
}

int RTP_SetLocalSSRC(uint32_t ssrc) { return 1; }

int RTP_AddDestination(uint16_t port, uint32_t ip) { return 1; }

int RTP_DeleteDestination(uint16_t port, uint32_t ip) { return 1; }

int RTP_AddAcceptAddress(uint32_t ssrc, int wave_out_device_id) { return 1; }

int RTP_DeleteAcceptAddress(uint32_t ssrc, int index) { return 1; }
