/* Stand-in for the board drivers, not a driver: the timers of the PCIe boards, numbered, or a
 * single one without a number where SINGLE_TIMER is set (PCIe1032). */
#include "core.h"

#ifdef SINGLE_TIMER
#define TIMER_ARGS void *handle
#define TIMER_NUMBER 0
#else
#define TIMER_ARGS void *handle, uint8_t number
#define TIMER_NUMBER number
#endif
#define TIMER UNIT(handle, timer, TIMER_NUMBER)

EXPORT int16_t I(InitAndStartTimer)(TIMER_ARGS, uint8_t timebase, uint16_t reload, uint8_t interrupt)
{
    TIMER;
    return unit_start(u, reload, interrupt);
}

EXPORT int16_t I(ReadTimerValue)(TIMER_ARGS, uint16_t *value)
{
    TIMER;
    *value = (uint16_t)u->value;
    return unit_check(b, u);
}

EXPORT int16_t I(ReadTimerStatus)(TIMER_ARGS, uint8_t *status, uint8_t *soft_trigger, uint16_t *value)
{
    TIMER;
    *status = (uint8_t)u->running;
    *soft_trigger = (uint8_t)u->soft_trigger;
    *value = (uint16_t)u->value;
    return unit_check(b, u);
}

EXPORT int16_t I(StopAndReleaseTimer)(TIMER_ARGS) { TIMER; u->running = 0; return OK; }
EXPORT int16_t I(TriggerTimer)(TIMER_ARGS) { TIMER; return unit_trigger(b, u, TIMER_SOURCE, 1u << TIMER_NUMBER); }
