/* Stand-in for the board drivers, not a driver: the digital inputs, read from the board's line
 * of BOARD_INPUTS at every call. Channel c is bit c; port p of a w line read is bits p*w up. */
#include "core.h"

static int16_t read_port(void *handle, uint8_t port, unsigned width, uint32_t *value)
{
    uint32_t inputs, faults;
    BOARD(handle);
    if (port >= 32 / width)
        return fail(b, E_RANGE, "channel or port out of range");
    read_line(b, &inputs, &faults);
    *value = width == 32 ? inputs : (inputs >> (port * width)) & ((1u << width) - 1);
    return OK;
}

#define READ(name, width, type)                                           \
    EXPORT int16_t I(name)(void *handle, uint8_t port, type *value)      \
    {                                                                     \
        uint32_t v = 0;                                                   \
        int16_t code = read_port(handle, port, width, &v);                \
        *value = (type)v;                                                 \
        return code;                                                      \
    }

READ(Read1DigitalInput, 1, uint8_t)
READ(Read4DigitalInputs, 4, uint8_t)
READ(Read8DigitalInputs, 8, uint8_t)
READ(Read16DigitalInputs, 16, uint16_t)

EXPORT int16_t I(Read32DigitalInputs)(void *handle, uint32_t *value)
{
    *value = 0;
    return read_port(handle, 0, 32, value);
}
