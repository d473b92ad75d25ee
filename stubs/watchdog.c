/* Stand-in for the board drivers, not a driver: the watchdog, whose calls the PCIe2032 and
 * PCIe1564 drivers share. */
#include "core.h"

EXPORT int16_t I(InitAndStartWatchdog)(void *handle, uint8_t timebase, uint16_t reload, uint8_t interrupt)
{
    BOARD(handle);
    return unit_start(&b->watchdog, reload, interrupt);
}

EXPORT int16_t I(StopAndReleaseWatchdog)(void *handle) { BOARD(handle); b->watchdog.running = 0; return OK; }

EXPORT int16_t I(ReadWatchdogValue)(void *handle, uint16_t *value)
{
    BOARD(handle);
    *value = (uint16_t)b->watchdog.value;
    return unit_check(b, &b->watchdog);
}

EXPORT int16_t I(ReadWatchdogStatus)(void *handle, uint8_t *status, uint8_t *soft_trigger, uint16_t *value)
{
    BOARD(handle);
    *status = (uint8_t)b->watchdog.running;
    *soft_trigger = (uint8_t)b->watchdog.soft_trigger;
    *value = (uint16_t)b->watchdog.value;
    return unit_check(b, &b->watchdog);
}

EXPORT int16_t I(TriggerWatchdog)(void *handle) { BOARD(handle); return unit_trigger(b, &b->watchdog, 0, 0); }
