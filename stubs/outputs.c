/* Stand-in for the board drivers, not a driver: the digital outputs, a 32-bit word a board.
 * Channel c is bit c; port p of a 4, 8 or 16 line call is bits p*w to p*w+w-1. */
#include "core.h"

static int16_t switch_bits(board *b, uint32_t bits, int on)
{
    if (on)
        b->outputs |= bits;
    else if (!b->memory)
        return fail(b, E_MEMORY, "output memory is off: outputs cannot be switched off");
    else
        b->outputs &= ~bits;
    return OK;
}

static int16_t switch_port(void *handle, uint8_t port, unsigned width, uint32_t mask, int on)
{
    BOARD(handle);
    if (port >= 32 / width)
        return fail(b, E_RANGE, "channel or port out of range");
    return switch_bits(b, (mask & ((1u << width) - 1)) << (port * width), on);
}

EXPORT int16_t I(SetDigitalOutputMemoryOn)(void *handle) { BOARD(handle); b->memory = 1; return OK; }
EXPORT int16_t I(SetDigitalOutputMemoryOff)(void *handle) { BOARD(handle); b->memory = 0; return OK; }

EXPORT int16_t I(Set1DigitalOutputOn)(void *handle, uint8_t channel) { return switch_port(handle, channel, 1, 1, 1); }
EXPORT int16_t I(Set1DigitalOutputOff)(void *handle, uint8_t channel) { return switch_port(handle, channel, 1, 1, 0); }
EXPORT int16_t I(Set32DigitalOutputsOn)(void *handle, uint32_t mask) { BOARD(handle); return switch_bits(b, mask, 1); }
EXPORT int16_t I(Set32DigitalOutputsOff)(void *handle, uint32_t mask) { BOARD(handle); return switch_bits(b, mask, 0); }

EXPORT int16_t I(Get1DigitalOutputStatus)(void *handle, uint8_t channel, uint8_t *status)
{
    BOARD(handle);
    if (channel >= 32)
        return fail(b, E_RANGE, "channel out of range");
    *status = (b->outputs >> channel) & 1;
    return OK;
}

EXPORT int16_t I(Get32DigitalOutputsStatus)(void *handle, uint32_t *status) { BOARD(handle); *status = b->outputs; return OK; }

#ifdef PORT_OUTPUTS
EXPORT int16_t I(Set4DigitalOutputsOn)(void *handle, uint8_t port, uint8_t mask) { return switch_port(handle, port, 4, mask, 1); }
EXPORT int16_t I(Set4DigitalOutputsOff)(void *handle, uint8_t port, uint8_t mask) { return switch_port(handle, port, 4, mask, 0); }
EXPORT int16_t I(Set8DigitalOutputsOn)(void *handle, uint8_t port, uint8_t mask) { return switch_port(handle, port, 8, mask, 1); }
EXPORT int16_t I(Set8DigitalOutputsOff)(void *handle, uint8_t port, uint8_t mask) { return switch_port(handle, port, 8, mask, 0); }
EXPORT int16_t I(Set16DigitalOutputsOn)(void *handle, uint8_t port, uint16_t mask) { return switch_port(handle, port, 16, mask, 1); }
EXPORT int16_t I(Set16DigitalOutputsOff)(void *handle, uint8_t port, uint16_t mask) { return switch_port(handle, port, 16, mask, 0); }
EXPORT int16_t I(SetAllDigitalOutputs)(void *handle, uint32_t outputs) { BOARD(handle); b->outputs = outputs; return OK; }
#endif

#ifdef OUTPUT_INTERRUPTS
/* While the mask is nonzero and a routine is set, the poller watches the board's fault bits. */
EXPORT int16_t I(OUTPUT_INTERRUPTS)(void *handle, uint8_t mask)
{
    BOARD(handle);
    lock();
    b->output_irq_mask = mask;
    b->last_faults = 0;
    unlock();
    return OK;
}
#endif
