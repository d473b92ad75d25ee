/* Stand-in for the PCI1564 board driver, not a driver: its watchdog and single timer, whose calls
 * differ from the PCIe boards'. The rest comes from core.c, outputs.c, inputs.c and counters.c. */
#include "core.h"

EXPORT int16_t I(InitAndStartWatchdog)(void *handle, uint16_t reload)
{
    BOARD(handle);
    return unit_start(&b->watchdog, reload, 0);
}

EXPORT int16_t I(ReadWatchdogStatus)(void *handle, uint8_t *status)
{
    BOARD(handle);
    *status = (uint8_t)b->watchdog.running;
    return unit_check(b, &b->watchdog);
}

EXPORT int16_t I(TriggerWatchdog)(void *handle) { BOARD(handle); return unit_trigger(b, &b->watchdog, 0, 0); }
EXPORT int16_t I(StopAndReleaseWatchdog)(void *handle) { BOARD(handle); b->watchdog.running = 0; return OK; }

EXPORT int16_t I(InitAndStartTimer)(void *handle, uint16_t timebase, uint16_t reload, uint16_t interrupt)
{
    BOARD(handle);
    return unit_start(&b->timer[0], reload, interrupt);
}

EXPORT int16_t I(ReadTimerValue)(void *handle, uint16_t *value)
{
    BOARD(handle);
    *value = (uint16_t)b->timer[0].value;
    return unit_check(b, &b->timer[0]);
}

EXPORT int16_t I(StopAndReleaseTimer)(void *handle) { BOARD(handle); b->timer[0].running = 0; return OK; }
