/* Stand-in for the board drivers, not a driver: input event logic. While it is started and a
 * routine is set, the poller (core.c) raises the input source when inputs that take part (bit
 * set in either mode word) change. */
#include "core.h"

EXPORT int16_t I(InitDigitalInputEventLogic)(void *handle, uint8_t logic, uint32_t mode1, uint32_t mode2)
{
    BOARD(handle);
    lock();
    b->logic = logic;
    b->mode1 = mode1;
    b->mode2 = mode2;
    b->logic_init = 1;
    b->logic_started = 0;
    unlock();
    return OK;
}

EXPORT int16_t I(StartDigitalInputEventLogic)(void *handle)
{
    uint32_t inputs, faults;
    BOARD(handle);
    if (!b->logic_init)
        return fail(b, E_STATE, "input event logic not initialised");
    read_line(b, &inputs, &faults);
    lock();
    b->last_inputs = inputs;
    b->logic_started = 1;
    unlock();
    return OK;
}

EXPORT int16_t I(StopDigitalInputEventLogic)(void *handle)
{
    BOARD(handle);
    lock();
    b->logic_started = 0;
    unlock();
    return OK;
}

EXPORT int16_t I(ReleaseDigitalInputEventLogic)(void *handle)
{
    BOARD(handle);
    lock();
    b->logic_init = b->logic_started = 0;
    b->logic = 0;
    b->mode1 = b->mode2 = 0;
    unlock();
    return OK;
}
