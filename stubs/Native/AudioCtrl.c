/* Stand-in for the vendor sound-card volume library (AudioCtrl.dll), which can't be had here:
   it remembers the levels set and returns them. Levels run from 0 to 65535. BOOL results are
   C ints (the P/Invoke default for bool). */
#include <stdint.h>

enum { VALUE_CURRENT = 0, VALUE_MAX = 1, VALUE_MIN = 2 };
enum { LEVEL_MIN = 0, LEVEL_MAX = 65535 };

static int left_play, right_play, record;

static int get_value(int current, int value_type)
{
    if (value_type == VALUE_MAX) return LEVEL_MAX;
    if (value_type == VALUE_MIN) return LEVEL_MIN;
    return current;
}

/* Device names are UTF-16 strings (CharSet.Unicode at the call site). */
int VolumCtrl_Create(const uint16_t *play_device_name, const uint16_t *record_device_name)
{
    return 1;
}

void VolumCtrl_Destory(void) { }

int Volum_GetLeftPlayValue(int value_type) { return get_value(left_play, value_type); }
int Volum_GetRightPlayValue(int value_type) { return get_value(right_play, value_type); }
int Volum_GetRecordValue(int value_type) { return get_value(record, value_type); }

int Volum_SetLeftPlayValue(int value) { left_play = value; return 1; }
int Volum_SetRightPlayValue(int value) { right_play = value; return 1; }
int Volum_SetRecordValue(int value) { record = value; return 1; }
