/*
 * Stand-in for the modem-control lines (DTR, RTS, CTS, DSR, CD) of the serial port that the
 * Mivelin stand-in offers on a pseudo-terminal. Mono's SerialPort.Open sets DTR and RTS with the
 * TIOCMGET/TIOCMSET ioctls, which it lets pass on a pseudo-terminal only when the kernel answers
 * EINVAL; this kernel answers ENOTTY, so the open fails. Preloaded into the process that opens the
 * port (LD_PRELOAD=.../libptymodem.so mono ...), this library answers those ioctls on a terminal
 * that has no modem lines as a port with all lines up would. Every other call goes to libc.
 * Build: gcc -shared -fPIC -O2 -o libptymodem.so ptymodem.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY && isatty(fd)) {
        switch (request) {
        case TIOCMGET:
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
            return 0;
        }
    }
    return ret;
}
