/*
 * Stands in for: the modem-control lines (RTS, DTR, CTS, DSR, DCD, RI) of a real serial port.
 *
 * A pseudo-terminal has no modem lines and refuses TIOCMBIS, TIOCMBIC, TIOCMSET and TIOCMGET
 * with ENOTTY, so Mono's SerialPort.Open (which sets RTS/DTR) fails on a pty. Preloaded with
 * LD_PRELOAD, this wraps ioctl: for exactly those requests it calls the real ioctl and, if that
 * fails with ENOTTY, reports success instead (TIOCMGET reads an empty bitmask: no line is set).
 * Every other call is passed through untouched.
 *
 * Build: gcc -shared -fPIC -o stubs/serial-lines/libserial-lines.so stubs/serial-lines/serial-lines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
