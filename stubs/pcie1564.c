/* Stand-in for the PCIe1564 board driver, not a driver: the board's own fixed identity and its
 * logic loading. The rest comes from the files it shares with the PCIe2032 stand-in. */
#include "core.h"

#define FIRMWARE_VERSION 0x00010000u
#define HARDWARE_REVISION 1
#define FIRST_SERIAL_NUMBER 1000u

EXPORT int16_t I(GetBoardFirmwareVersion)(void *handle, uint32_t *version) { BOARD(handle); *version = FIRMWARE_VERSION; return OK; }
EXPORT int16_t I(GetHardwareRevision)(void *handle, int8_t *revision) { BOARD(handle); *revision = HARDWARE_REVISION; return OK; }
EXPORT int16_t I(GetSerialNumber)(void *handle, uint32_t *serial) { BOARD(handle); *serial = FIRST_SERIAL_NUMBER + board_index(b); return OK; }

EXPORT int16_t I(LoadLogicCommand)(void *handle, uint32_t command)
{
    BOARD(handle);
    b->logic_command = command;
    b->logic_commanded = 1;
    return OK;
}

/* Words written are read back in the order they were written; the buffer empties as they are. */
EXPORT int16_t I(LoadLogicWrite)(void *handle, uint32_t data)
{
    BOARD(handle);
    if (b->logic_count == sizeof b->logic_words / sizeof b->logic_words[0])
        return fail(b, E_RANGE, "logic word buffer full");
    b->logic_words[b->logic_count++] = data;
    return OK;
}

EXPORT int16_t I(LoadLogicRead)(void *handle, uint32_t *data)
{
    BOARD(handle);
    *data = 0;
    if (b->logic_next == b->logic_count)
        return fail(b, E_EMPTY, "no logic word to read");
    *data = b->logic_words[b->logic_next++];
    if (b->logic_next == b->logic_count)
        b->logic_next = b->logic_count = 0;
    return OK;
}

EXPORT int16_t I(GetLoadLogicStatus)(void *handle, uint8_t *status) { BOARD(handle); *status = (uint8_t)b->logic_commanded; return OK; }
