/* Stand-in for the board drivers, not a driver: one simulated board a board index, kept in
 * memory, so that the wrappers and programs run without the hardware. Each driver's library
 * is built from this core with DRIVER set to its name (PCI2032, PCIe2032, ...); see Makefile. */
#ifndef CORE_H
#define CORE_H

#include <stdint.h>

#define PASTE(a, b, c, d) a##b##c##d
#define EXPAND(a, b, c, d) PASTE(a, b, c, d)
/* I(Read32DigitalInputs) is i_<DRIVER>_Read32DigitalInputs. */
#define I(name) EXPAND(i_, DRIVER, _, name)
#define EXPORT __attribute__((visibility("default")))

#define UNITS 4 /* timers and counters a board */

/* The source bits that the driver hands its routine (the Makefile sets them a driver). */
#ifndef INPUT_SOURCE
#define INPUT_SOURCE 0x1
#endif
#ifndef OUTPUT_SOURCE
#define OUTPUT_SOURCE 0x2
#endif
#define TIMER_SOURCE 0x4
#define COUNTER_SOURCE 0x8

enum { OK = 0, E_HANDLE = -1, E_RANGE = -2, E_MEMORY = -3, E_STATE = -4, E_EMPTY = -5 };

/* A timer, counter or watchdog. */
typedef struct {
    int running, interrupt, soft_trigger, cleared;
    uint32_t reload, value;
} unit;

typedef struct {
    int opened;
    char error[96];
    uint32_t outputs;
    int memory;
    void *routine;
    unsigned generation; /* changes whenever the poller of the routine must stop */
    uint8_t logic;
    uint32_t mode1, mode2, last_inputs;
    int logic_init, logic_started;
    uint32_t output_irq_mask, last_faults;
    unit timer[UNITS], counter[UNITS], watchdog;
    uint32_t logic_command, logic_words[64];
    unsigned logic_count, logic_next;
    int logic_commanded;
} board;

board *find(void *handle);
int16_t fail(board *b, int16_t code, const char *text);
void lock(void);
void unlock(void);
#define BOARD(handle) board *b = find(handle); if (!b) return E_HANDLE
#define UNIT(handle, set, number) BOARD(handle); unit *u = unit_pick(b, b->set, number); if (!u) return E_RANGE

void read_line(board *b, uint32_t *inputs, uint32_t *faults);
unsigned board_index(board *b);
void raise_routine(board *b, uint32_t source, uint32_t mask, uint32_t *args, uint32_t count);

int16_t unit_start(unit *u, uint32_t reload, int interrupt);
int16_t unit_check(board *b, unit *u);
int16_t unit_trigger(board *b, unit *u, uint32_t source, uint32_t mask);
unit *unit_pick(board *b, unit *set, uint8_t number);

#endif
