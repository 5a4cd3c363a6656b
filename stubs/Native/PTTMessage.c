/* Stand-in for the vendor push-to-talk device library (PTTMessage.dll), which can't be had
   here: opening and closing succeed, the key is never pressed and no event is ever sent.
   BOOL results are C ints (the P/Invoke default for bool). */
#include <stdint.h>

/* ptt_event points at the caller's event struct; it is never read. */
int OpenPTTService(uint32_t com, void *ptt_event) { return 1; }

int ClosePTTService(uint32_t com) { return 1; }

/* 0: not pressed. */
int GetPTTStatus(void) { return 0; }
