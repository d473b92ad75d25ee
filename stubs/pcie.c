/* Stand-in for the board drivers, not a driver: the counters and the watchdog, whose calls the
 * PCIe2032 and PCIe1564 drivers share. */
#include "core.h"

EXPORT int16_t I(InitAndStartCounter)(void *handle, uint8_t number, uint8_t direction, uint8_t edge, uint32_t reload, uint8_t interrupt)
{
    UNIT(handle, counter, number);
    return unit_start(u, reload, interrupt);
}

EXPORT int16_t I(ReadCounterStatusAndValue)(void *handle, uint8_t number, uint8_t *soft_trigger, uint8_t *clear, uint32_t *value)
{
    UNIT(handle, counter, number);
    *soft_trigger = (uint8_t)u->soft_trigger;
    *clear = (uint8_t)u->cleared;
    *value = u->value;
    return unit_check(b, u);
}

EXPORT int16_t I(StopAndReleaseCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); u->running = 0; return OK; }
EXPORT int16_t I(ClearCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); u->value = 0; u->cleared = 1; return OK; }
EXPORT int16_t I(TriggerCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); return unit_trigger(b, u, COUNTER_SOURCE, 1u << number); }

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
