/*
 * Stand-in for the Mivelin table controller, the serial (USB CDC) device that the Mivelin table
 * driver (part 024) talks to. No device is reached: this program opens a pseudo-terminal, links
 * it under the name the driver opens (a COMn file in the driver's working directory: Mono's
 * SerialPort opens the port name as a path) and answers the driver's "$<cmd>" lines with one
 * "*<reply>" line ("?<text>" for an error), keeping its own rail, attenuator, shutter and
 * controller variables in memory.
 *
 * Usage: mivelin <link> [<V33>[:<V32>] [<model>]]   e.g. mivelin COM7 5101 BMSQ-2
 * V33 (serial number) defaults to 1, V32 (table revision) to 3, the model to BMSQ-2. It prints
 * "ready <pty>" once the link exists and runs until killed. The driver finds the port through
 * the registry: HKLM\SYSTEM\CurrentControlSet\Enum\USB\VID_0BD3&PID_BE50\<id>\Device Parameters,
 * PortName = the link's name; the test or start script writes that value, not this program.
 * Commands: II; VR n [v]; RC/AC calibrate; RM/AM moving; RL/AL length; RP/AP [n] position or
 * move; RS/AS stop; SH [0|1] shutter; RE reset.
 * Build: gcc -O2 -o mivelin mivelin.c
 */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define COUNTS_PER_MS 500.0
#define CALIBRATION_MS 20

typedef struct {
    double from, to, t0, t1;
    int length, calibrated;
} axis_t;

static axis_t rail = {30000, 30000, 0, 0, 100000, 0}, attenuator = {700, 700, 0, 0, 2000, 0};
static int vars[100], shutter = 1;
static const char *link_path;

static double now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

static int position(axis_t *a)
{
    double t = now_ms(), p = t >= a->t1 ? a->to : a->from + (a->to - a->from) * (t - a->t0) / (a->t1 - a->t0);
    return (int)(p + 0.5);
}

static void move(axis_t *a, double to, double ms)
{
    a->from = position(a);
    a->to = to < 0 ? 0 : to > a->length ? a->length : to;
    a->t0 = now_ms();
    a->t1 = a->t0 + (ms > 0 ? ms : 1 + (a->to > a->from ? a->to - a->from : a->from - a->to) / COUNTS_PER_MS);
}

static void stop(axis_t *a)
{
    a->from = a->to = position(a);
    a->t1 = 0;
}

/* Axis commands: the second letter says which (C calibrate, M moving, L length, P position, S stop). */
static int axis_command(axis_t *a, char op, int argc, int arg, char *r)
{
    switch (op) {
    case 'C': a->calibrated = 1; move(a, 0, CALIBRATION_MS); return 1;
    case 'M': sprintf(r, "*%d", now_ms() < a->t1); return 1;
    case 'L': sprintf(r, "*%d", a->calibrated ? a->length : 0); return 1;
    case 'S': stop(a); return 1;
    case 'P':
        if (argc == 1) sprintf(r, "*%d", position(a));
        else move(a, arg, 0);
        return 1;
    }
    return 0;
}

static void answer(const char *line, char *r, const char *model)
{
    char cmd[8];
    int a = 0, b = 0, n = sscanf(line, "%7s %d %d", cmd, &a, &b);

    strcpy(r, "*");
    if (n < 1) strcpy(r, "?Empty command");
    else if (!strcmp(cmd, "II")) sprintf(r, "*%s 1.0", model);
    else if (!strcmp(cmd, "VR") && n >= 2 && a >= 0 && a < 100) {
        if (n == 2) sprintf(r, "*%d", vars[a]);
        else vars[a] = b;
    } else if (!strcmp(cmd, "SH") && n == 1) sprintf(r, "*%d", shutter);
    else if (!strcmp(cmd, "SH") && (a == 0 || a == 1)) shutter = a;
    else if (!strcmp(cmd, "RE")) {
        stop(&rail);
        stop(&attenuator);
    } else if (strlen(cmd) != 2 || !axis_command(cmd[0] == 'R' ? &rail : cmd[0] == 'A' ? &attenuator : NULL, cmd[0] == 'R' || cmd[0] == 'A' ? cmd[1] : 0, n, a, r))
        sprintf(r, "?Unknown command %s", cmd);
}

static void on_signal(int sig)
{
    unlink(link_path);
    _exit(0);
}

int main(int argc, char **argv)
{
    const char *model = argc > 3 ? argv[3] : "BMSQ-2";
    char line[128], reply[160], c;
    size_t len = 0;
    struct termios tio;
    int master, slave;

    if (argc < 2) {
        fprintf(stderr, "usage: mivelin <link> [<V33>[:<V32>] [<model>]]\n");
        return 2;
    }
    link_path = argv[1];
    vars[32] = 3;
    vars[33] = 1;
    vars[34] = 234375;
    vars[35] = 7;
    vars[40] = 10249000;
    if (argc > 2) {
        vars[33] = atoi(argv[2]);
        if (strchr(argv[2], ':')) vars[32] = atoi(strchr(argv[2], ':') + 1);
    }

    master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) || unlockpt(master)) return perror("pty"), 1;
    /* Kept open, so the master reads on when the driver closes its side; raw, so nothing echoes. */
    slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    tcgetattr(slave, &tio);
    cfmakeraw(&tio);
    tcsetattr(slave, TCSANOW, &tio);
    unlink(link_path);
    if (symlink(ptsname(master), link_path)) return perror("symlink"), 1;
    signal(SIGTERM, on_signal);
    signal(SIGINT, on_signal);
    printf("ready %s\n", ptsname(master));
    fflush(stdout);

    while (read(master, &c, 1) == 1) {
        if (c != '\r' && c != '\n') {
            if (len < sizeof line - 1) line[len++] = c;
            continue;
        }
        line[len] = 0;
        if (len > 0 && line[0] == '$') {
            answer(line + 1, reply, model);
            strcat(reply, "\r\n");
            if (write(master, reply, strlen(reply)) < 0) break;
        }
        len = 0;
    }
    unlink(link_path);
    return 0;
}
