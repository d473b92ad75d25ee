/* Stand-in for the PCI2032 board driver, not a driver: its watchdog. The rest of its entry
 * points come from core.c and outputs.c. */
#include "core.h"

EXPORT int16_t I(InitAndStartWatchdog)(void *handle, uint32_t reload, uint8_t interrupt)
{
    BOARD(handle);
    return unit_start(&b->watchdog, reload, interrupt);
}

EXPORT int16_t I(StopAndReleaseWatchdog)(void *handle) { BOARD(handle); b->watchdog.running = 0; return OK; }

EXPORT int16_t I(ReadWatchdogStatus)(void *handle, uint8_t *status)
{
    BOARD(handle);
    *status = (uint8_t)b->watchdog.running;
    return unit_check(b, &b->watchdog);
}
