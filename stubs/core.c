/* Stand-in for the board drivers, not a driver: the shared core. It keeps the board table,
 * reads the two settings (BOARD_COUNT, BOARD_INPUTS) at each call, holds the error texts and
 * runs the interrupt poller; it also has the entry points that every driver has. */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "core.h"

#define MAX_BOARDS 256

static board boards[MAX_BOARDS];
static char no_board_error[96];
static pthread_mutex_t mutex = PTHREAD_MUTEX_INITIALIZER;

void lock(void) { pthread_mutex_lock(&mutex); }
void unlock(void) { pthread_mutex_unlock(&mutex); }

int16_t fail(board *b, int16_t code, const char *text)
{
    snprintf(b ? b->error : no_board_error, sizeof no_board_error, "%s", text);
    return code;
}

board *find(void *handle)
{
    board *b = handle;
    if (b < boards || b >= boards + MAX_BOARDS || !b->opened) {
        fail(NULL, E_HANDLE, "invalid handle");
        return NULL;
    }
    return b;
}

unsigned board_index(board *b) { return (unsigned)(b - boards); }

static unsigned board_count(void)
{
    const char *text = getenv("BOARD_COUNT");
    unsigned long count = text && *text ? strtoul(text, NULL, 10) : 1;
    return count > MAX_BOARDS - 1 ? MAX_BOARDS - 1 : (unsigned)count;
}

static uint32_t number(char *text, char **end)
{
    while (isspace((unsigned char)*text))
        text++;
    return (uint32_t)strtoul(text, end, text[0] == '0' && (text[1] == 'x' || text[1] == 'X') ? 16 : 10);
}

/* Line i of the BOARD_INPUTS file is board i: its inputs, then optionally its output faults. */
void read_line(board *b, uint32_t *inputs, uint32_t *faults)
{
    const char *path = getenv("BOARD_INPUTS");
    char line[256], *end;
    unsigned i = 0;
    FILE *file;

    *inputs = *faults = 0;
    if (!path || !(file = fopen(path, "r")))
        return;
    while (fgets(line, sizeof line, file)) {
        if (i++ == board_index(b)) {
            *inputs = number(line, &end);
            *faults = number(end, &end);
            break;
        }
    }
    fclose(file);
}

#ifdef NO_SOURCE
typedef void (*routine_t)(void *, uint8_t, uint8_t, uint32_t *, uint32_t);
#define CALL(r, b, source, mask, args, count) ((routine_t)(r))(b, 0, (uint8_t)(mask), args, count)
#else
typedef void (*routine_t)(void *, uint8_t, uint32_t, uint32_t, uint32_t *, uint32_t);
#define CALL(r, b, source, mask, args, count) ((routine_t)(r))(b, 0, source, mask, args, count)
#endif

/* Calls the board's routine, if one is set, on the calling thread. */
void raise_routine(board *b, uint32_t source, uint32_t mask, uint32_t *args, uint32_t count)
{
    void *routine;
    lock();
    routine = b->routine;
    unlock();
    if (routine)
        CALL(routine, b, source, mask, args, count);
}

typedef struct { board *b; unsigned generation; } poller;

/* About every 10 ms: input event logic and output faults, while the routine that started it
 * stays set. */
static void *poll_board(void *arg)
{
    poller p = *(poller *)arg;
    board *b = p.b;
    free(arg);
    for (;;) {
        uint32_t inputs, faults, changed = 0, fault_mask = 0;
        void *routine;

        usleep(10000);
        lock();
        routine = b->routine;
        if (b->generation != p.generation || !routine) {
            unlock();
            return NULL;
        }
        if (b->logic_started || b->output_irq_mask)
            read_line(b, &inputs, &faults);
        if (b->logic_started) {
            changed = (inputs ^ b->last_inputs) & (b->mode1 | b->mode2);
            b->last_inputs = inputs;
        }
        if (b->output_irq_mask) {
            fault_mask = faults & b->output_irq_mask;
            if (fault_mask == b->last_faults)
                fault_mask = 0;
            else
                b->last_faults = fault_mask;
        }
        unlock();
        if (changed)
            CALL(routine, b, INPUT_SOURCE, changed, &inputs, 1);
        if (fault_mask)
            CALL(routine, b, OUTPUT_SOURCE, fault_mask, &faults, 0);
    }
}

EXPORT int16_t I(GetNumberOfBoards)(uint8_t *count)
{
    *count = (uint8_t)board_count();
    return OK;
}

EXPORT int16_t I(OpenBoardViaIndex)(uint8_t index, void **handle)
{
    *handle = NULL;
    if (index >= board_count())
        return fail(NULL, E_RANGE, "no board at this index");
    boards[index].opened = 1;
    *handle = &boards[index];
    return OK;
}

/* Stops the board's poller and forgets its routine; safe on any handle. */
static int16_t stop_routine(void *handle)
{
    board *b = find(handle);
    if (!b)
        return E_HANDLE;
    lock();
    b->routine = NULL;
    b->generation++;
    unlock();
    return OK;
}

EXPORT int16_t I(CloseBoard)(void *handle) { return stop_routine(handle); }

EXPORT int16_t I(ResetBoardIntRoutine)(void *handle) { return stop_routine(handle); }

EXPORT int16_t I(SetBoardIntRoutine)(void *handle, void *routine)
{
    board *b = find(handle);
    pthread_t thread;
    poller *p;

    if (!b)
        return E_HANDLE;
    lock();
    b->routine = routine;
    p = malloc(sizeof *p);
    p->b = b;
    p->generation = ++b->generation;
    unlock();
    if (pthread_create(&thread, NULL, poll_board, p) != 0) {
        free(p);
        return fail(b, E_STATE, "cannot start the interrupt poller");
    }
    pthread_detach(thread);
    return OK;
}

#ifndef NO_LAST_ERROR
EXPORT const char *EXPAND(pc_, DRIVER, _, GetLastError)(void *handle)
{
    board *b = handle;
    return b >= boards && b < boards + MAX_BOARDS && b->opened ? b->error : no_board_error;
}
#endif

int16_t unit_start(unit *u, uint32_t reload, int interrupt)
{
    u->running = 1;
    u->interrupt = interrupt != 0;
    u->reload = u->value = reload;
    u->soft_trigger = u->cleared = 0;
    return OK;
}

int16_t unit_check(board *b, unit *u)
{
    return u->running ? OK : fail(b, E_STATE, "not started");
}

/* Reloads the value and, when started with its interrupt flag, calls the routine at once with
 * the source bit (none for a watchdog). */
int16_t unit_trigger(board *b, unit *u, uint32_t source, uint32_t mask)
{
    if (!u->running)
        return fail(b, E_STATE, "not started");
    u->value = u->reload;
    u->soft_trigger = 1;
    if (u->interrupt && source)
        raise_routine(b, source, mask, &u->value, 0);
    return OK;
}

unit *unit_pick(board *b, unit *set, uint8_t number)
{
    if (number >= UNITS) {
        fail(b, E_RANGE, "no such timer or counter");
        return NULL;
    }
    return &set[number];
}
