/* Stand-in for the board drivers, not a driver: the counters of PCI1564, PCIe2032 and PCIe1564,
 * whose values are 32 bits wide, or 16 where COUNTER_VALUE says so (PCI1564). */
#include "core.h"

#ifndef COUNTER_VALUE
#define COUNTER_VALUE uint32_t
#endif

EXPORT int16_t I(InitAndStartCounter)(void *handle, uint8_t number, uint8_t direction, uint8_t edge_or_level, COUNTER_VALUE reload, uint8_t interrupt)
{
    UNIT(handle, counter, number);
    return unit_start(u, reload, interrupt);
}

EXPORT int16_t I(ReadCounterStatusAndValue)(void *handle, uint8_t number, uint8_t *soft_trigger, uint8_t *clear, COUNTER_VALUE *value)
{
    UNIT(handle, counter, number);
    *soft_trigger = (uint8_t)u->soft_trigger;
    *clear = (uint8_t)u->cleared;
    *value = (COUNTER_VALUE)u->value;
    return unit_check(b, u);
}

EXPORT int16_t I(StopAndReleaseCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); u->running = 0; return OK; }
EXPORT int16_t I(ClearCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); u->value = 0; u->cleared = 1; return OK; }
EXPORT int16_t I(TriggerCounter)(void *handle, uint8_t number) { UNIT(handle, counter, number); return unit_trigger(b, u, COUNTER_SOURCE, 1u << number); }
