/*
 * Stand-in for the Performax USB device library (PerformaxCom.dll) that the Syvenex table driver
 * (part 022) and EvsaLix.Performax (part 002) import. No USB device is reached: the library
 * simulates the motion controllers of a Syvenex table in memory, so the drivers' own code runs.
 *
 * Devices: PERFORMAX_DEVICES lists them, comma separated, as <serial>[:<V32>], e.g. "5001" or
 * "5001,5002:0". Unset or empty means no device (a disconnected table). The serial is the USB
 * serial string and the controller's V33; V32 (table revision) is 2 unless given. A changed list
 * resets every simulated controller.
 * PERFORMAX_REJECT=<command>: the next time that exact command is sent, the controller answers
 * "?" without running it and leaves stale bytes, which the next exchange reads in place of its
 * reply unless fnPerformaxComFlush clears them first (once per value set).
 *
 * Each controller keeps V00-V99, the outputs DO1 (1: shutter closed), EO and EO2, the inputs DI1
 * (0: orientation sensor present) and DI2 (1: horizontal), two axes X (rail, 20000 counts) and Y
 * (attenuator, 4000 counts) with positions PX/PY and motor status MSTX/MSTY (bits as
 * M2.Interfaces.TableControl.Enumerations.MotorStatus), and the subroutines and stand-alone
 * programs the driver starts: GS1 init, GS2 rail calibration (V02), GS3 attenuator calibration
 * (V03), GS4 rail homing, GS5 attenuator homing, SR0=1 program 0 (calibrates both, a SASTAT0 read
 * sees it running once). Writes answer "OK", queries the value, unknown commands "?".
 * Build: gcc -shared -fPIC -O2 -o libPerformaxCom.so PerformaxCom.c -lpthread
 */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_DEVICES 8
#define RAIL_COUNTS 20000
#define ATTENUATOR_COUNTS 4000
#define COUNTS_PER_MS 25.0
#define MST_ACTIVE 1
#define MST_LOW_LIMIT 16
#define MST_HIGH_LIMIT 32

typedef struct {
    double from, to, t0, t1; /* physical counts, start and end time in ms */
    int offset;              /* counter value minus physical position */
    int length;
} axis_t;

typedef struct {
    char serial[64];
    int v[100];
    int do1, eo, eo2, di1, di2, running[2], stale;
    axis_t x, y;
} device_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static device_t devices[MAX_DEVICES];
static unsigned int device_count;
static char listed[512] = "\1";
static char rejected[64];

static double now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

static double axis_pos(axis_t *a)
{
    double t = now_ms();
    if (t >= a->t1) return a->to;
    return a->from + (a->to - a->from) * (t - a->t0) / (a->t1 - a->t0);
}

static void axis_move(axis_t *a, double to)
{
    double from = axis_pos(a);
    if (to < 0) to = 0;
    if (to > a->length) to = a->length;
    a->from = from;
    a->to = to;
    a->t0 = now_ms();
    a->t1 = a->t0 + 1 + (to > from ? to - from : from - to) / COUNTS_PER_MS;
}

static void axis_stop(axis_t *a)
{
    a->from = a->to = axis_pos(a);
    a->t1 = 0;
}

/* Moves to the low limit at once and zeroes the counter, as the calibration programs do. */
static void axis_home(axis_t *a)
{
    a->from = a->to = 0;
    a->t1 = 0;
    a->offset = 0;
}

static int axis_counter(axis_t *a) { return (int)(axis_pos(a) + (axis_pos(a) >= 0 ? 0.5 : -0.5)) + a->offset; }

static int axis_status(axis_t *a)
{
    double p = axis_pos(a);
    return (now_ms() < a->t1 ? MST_ACTIVE : 0) | (p <= 0 ? MST_LOW_LIMIT : 0) | (p >= a->length ? MST_HIGH_LIMIT : 0);
}

static void reset_device(device_t *d, const char *entry, size_t len)
{
    char buf[64];
    char *colon;
    if (len >= sizeof buf) len = sizeof buf - 1;
    memcpy(buf, entry, len);
    buf[len] = 0;
    memset(d, 0, sizeof *d);
    colon = strchr(buf, ':');
    d->v[32] = colon ? atoi(colon + 1) : 2;
    if (colon) *colon = 0;
    snprintf(d->serial, sizeof d->serial, "%s", buf);
    d->v[33] = atoi(buf);
    d->v[34] = 375;
    d->v[35] = 6;
    d->v[40] = 10249000;
    d->do1 = d->di2 = 1;
    d->x.length = RAIL_COUNTS;
    d->y.length = ATTENUATOR_COUNTS;
    d->x.from = d->x.to = RAIL_COUNTS / 2;
    d->y.from = d->y.to = ATTENUATOR_COUNTS / 3;
}

/* Reads PERFORMAX_DEVICES; called with the lock held. */
static void read_devices(void)
{
    const char *env = getenv("PERFORMAX_DEVICES");
    const char *p;
    if (!env) env = "";
    if (strcmp(env, listed) == 0) return;
    snprintf(listed, sizeof listed, "%s", env);
    device_count = 0;
    for (p = listed; *p && device_count < MAX_DEVICES;) {
        size_t len = strcspn(p, ",");
        if (len) reset_device(&devices[device_count++], p, len);
        p += len + (p[len] == ',');
    }
}

static device_t *device_of(void *handle)
{
    device_t *d = handle;
    return d >= devices && d < devices + device_count ? d : NULL;
}

/* Answers one command; returns the reply in r (64 bytes). */
static void execute(device_t *d, const char *cmd, char *r)
{
    const char *eq = strchr(cmd, '=');
    char name[64];
    int val = eq ? atoi(eq + 1) : 0, n, *var = NULL;
    size_t len = eq ? (size_t)(eq - cmd) : strlen(cmd);

    if (len >= sizeof name) len = sizeof name - 1;
    memcpy(name, cmd, len);
    name[len] = 0;
    strcpy(r, "OK");

    if (name[0] == 'V' && isdigit((unsigned char)name[1]) && (n = atoi(name + 1)) < 100) var = &d->v[n];
    else if (!strcmp(name, "DO1")) var = &d->do1;
    else if (!strcmp(name, "EO")) var = &d->eo;
    else if (!strcmp(name, "EO2")) var = &d->eo2;
    if (var) {
        if (eq) *var = val;
        else sprintf(r, "%d", *var);
        return;
    }
    if (eq) {
        if (!strcmp(name, "PX")) d->x.offset = val - axis_counter(&d->x) + d->x.offset;
        else if (!strcmp(name, "PY")) d->y.offset = val - axis_counter(&d->y) + d->y.offset;
        else if (!strcmp(name, "SR0") || !strcmp(name, "SR1")) {
            d->running[name[2] - '0'] = val;
            if (name[2] == '0' && val) {
                axis_home(&d->x);
                axis_home(&d->y);
                d->v[2] = RAIL_COUNTS;
                d->v[3] = ATTENUATOR_COUNTS;
            }
        } else if (strcmp(name, "IERR") && strcmp(name, "POLX") && strcmp(name, "POLY") && strcmp(name, "DOBOOT"))
            strcpy(r, "?Invalid command");
        return;
    }
    if (!strcmp(cmd, "ID")) strcpy(r, "PMX-2ED-SA");
    else if (!strcmp(cmd, "PX")) sprintf(r, "%d", axis_counter(&d->x));
    else if (!strcmp(cmd, "PY")) sprintf(r, "%d", axis_counter(&d->y));
    else if (!strcmp(cmd, "MSTX")) sprintf(r, "%d", axis_status(&d->x));
    else if (!strcmp(cmd, "MSTY")) sprintf(r, "%d", axis_status(&d->y));
    else if (!strcmp(cmd, "DI1")) sprintf(r, "%d", d->di1);
    else if (!strcmp(cmd, "DI2")) sprintf(r, "%d", d->di2);
    else if (!strcmp(cmd, "SASTAT0") || !strcmp(cmd, "SASTAT1")) {
        /* A started program is seen running by one status read, then it has finished. */
        sprintf(r, "%d", d->running[cmd[6] - '0'] ? 1 : 0);
        d->running[cmd[6] - '0'] = 0;
    } else if (cmd[0] == 'X' && (isdigit((unsigned char)cmd[1]) || cmd[1] == '-'))
        axis_move(&d->x, atoi(cmd + 1) - d->x.offset);
    else if (cmd[0] == 'Y' && (isdigit((unsigned char)cmd[1]) || cmd[1] == '-'))
        axis_move(&d->y, atoi(cmd + 1) - d->y.offset);
    else if (!strcmp(cmd, "JX+")) axis_move(&d->x, RAIL_COUNTS);
    else if (!strcmp(cmd, "JX-")) axis_move(&d->x, 0);
    else if (!strcmp(cmd, "STOPX")) axis_stop(&d->x);
    else if (!strcmp(cmd, "STOPY")) axis_stop(&d->y);
    else if (!strcmp(cmd, "ABORT")) {
        axis_stop(&d->x);
        axis_stop(&d->y);
        d->running[0] = d->running[1] = 0;
    } else if (!strcmp(cmd, "STORE")) {
    } else if (!strncmp(cmd, "GS", 2) && (n = atoi(cmd + 2)) >= 1 && n <= 5) {
        if (n == 2 || n == 4) axis_home(&d->x);
        if (n == 3 || n == 5) axis_home(&d->y);
        d->v[n] = n == 2 ? RAIL_COUNTS : n == 3 ? ATTENUATOR_COUNTS : 1;
    } else
        strcpy(r, "?Invalid command");
}

int fnPerformaxComGetNumDevices(unsigned int *lpNumDevices)
{
    pthread_mutex_lock(&lock);
    read_devices();
    *lpNumDevices = device_count;
    pthread_mutex_unlock(&lock);
    return 1;
}

int fnPerformaxComGetProductString(unsigned int dwDeviceNum, char *lpvDeviceString, unsigned int dwFlags)
{
    int ok;
    pthread_mutex_lock(&lock);
    read_devices();
    ok = dwDeviceNum < device_count;
    if (ok) strcpy(lpvDeviceString, dwFlags == 0 ? devices[dwDeviceNum].serial : "Performax USB");
    pthread_mutex_unlock(&lock);
    return ok;
}

int fnPerformaxComOpen(unsigned int dwDeviceNum, void **pHandle)
{
    int ok;
    pthread_mutex_lock(&lock);
    read_devices();
    ok = dwDeviceNum < device_count;
    *pHandle = ok ? &devices[dwDeviceNum] : NULL;
    pthread_mutex_unlock(&lock);
    return ok;
}

int fnPerformaxComClose(void *pHandle)
{
    int ok;
    pthread_mutex_lock(&lock);
    ok = device_of(pHandle) != NULL;
    pthread_mutex_unlock(&lock);
    return ok;
}

int fnPerformaxComFlush(void *pHandle)
{
    device_t *d;
    pthread_mutex_lock(&lock);
    d = device_of(pHandle);
    if (d) d->stale = 0;
    pthread_mutex_unlock(&lock);
    return d != NULL;
}

int fnPerformaxComSetTimeouts(unsigned int dwReadTimeout, unsigned int dwWriteTimeout)
{
    return 1;
}

int fnPerformaxComSendRecv(void *pHandle, const char *wBuffer, unsigned int dwNumBytesToWrite,
                           unsigned int dwNumBytesToRead, char *rBuffer)
{
    char cmd[65], reply[64];
    const char *reject = getenv("PERFORMAX_REJECT");
    device_t *d;
    size_t n = dwNumBytesToWrite < 64 ? dwNumBytesToWrite : 64;

    memcpy(cmd, wBuffer, n);
    cmd[n] = 0;
    pthread_mutex_lock(&lock);
    d = device_of(pHandle);
    if (d) {
        if (!reject || !*reject) rejected[0] = 0;
        if (d->stale) {
            strcpy(reply, "?");
            d->stale = 0;
        } else if (reject && *reject && !strcmp(cmd, reject) && strcmp(rejected, reject)) {
            snprintf(rejected, sizeof rejected, "%s", reject);
            strcpy(reply, "?Busy");
            d->stale = 1;
        } else
            execute(d, cmd, reply);
        if (dwNumBytesToRead) {
            strncpy(rBuffer, reply, dwNumBytesToRead);
            rBuffer[dwNumBytesToRead - 1] = 0;
        }
    }
    pthread_mutex_unlock(&lock);
    return d != NULL;
}
