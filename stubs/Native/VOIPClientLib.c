/* Stand-in for the vendor VOIP engine library (VOIPClientLib.dll), which can't be had here:
   every call accepts its arguments, sends and receives nothing, and reports success.
   BOOL results are C ints (the P/Invoke default for bool); strings are not read. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static unsigned short next_send_port = 30000;

int VOIP_Start(int codec, uint32_t local_ip, uint16_t local_port, uint32_t mic_id,
               int reserved, int flag, int encrypt, void *context)
{
    return 1;
}

int VOIP_Stop(void) { return 1; }

int VOIP_GetLastError(void) { return 0; }

/* The marshaller frees a returned string with free(), so each call returns a fresh copy. */
char *VOIP_GetErrorString(int error_code)
{
    return strdup(error_code == 0 ? "No error" : "Unknown error");
}

void VOIP_SetKeyTable(int index, const char *key_table) { }

int VOIP_SetUDPTraversalServerData(uint32_t server_ip, uint16_t server_port, const char *client_guid)
{
    return 1;
}

int VOIP_AddDestinations(const char *guid, uint32_t ip, uint16_t port) { return 1; }

/* A positive local RTP port for each call's sending; even numbers, 30000 upwards. */
int VOIP_GetSendResource(const char *guid, int codec, int encrypt_type, int key_id)
{
    int port = next_send_port;
    next_send_port = next_send_port >= 60000 ? 30000 : next_send_port + 2;
    return port;
}

void VOIP_ReleaseSendResource(const char *guid) { }

int VOIP_AddAcceptAddress(const char *guid, uint16_t port, uint32_t ip, int sound_card,
                          int channel, int volume, int codec, int key_type)
{
    return 1;
}

int VOIP_DeleteAcceptAddress(const char *guid) { return 1; }

int VOIP_ModifyAcceptVocChannel(const char *guid, int channel) { return 1; }

int VOIP_SetVocMute(int mute, int which) { return 1; }

/* file_name is a UTF-16 string (CharSet.Unicode at the call site). */
int VOIP_AddRecordAddress(uint32_t port, uint32_t ip, const uint16_t *file_name, int agc_level)
{
    return 1;
}

int VOIP_DeleteRecordAddress(uint32_t port, uint32_t ip) { return 1; }
