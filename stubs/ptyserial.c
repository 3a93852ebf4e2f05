/* ptyserial.c - stand-in for serial hardware's modem lines on a pseudo-terminal.
 *
 * LD_PRELOAD library. Mono's SerialPort sets DTR/RTS with TIOCMSET/TIOCMBIS/TIOCMBIC
 * and reads CTS/DSR/DCD with TIOCMGET; a pty refuses these (ENOTTY/EINVAL), so Open
 * fails. This wraps ioctl(): the real ioctl runs first; only when it fails for one of
 * those four requests is the request answered here from per-fd state, wired like a
 * loopback plug: RTS and DTR as last set, CTS = RTS, DSR = DTR, DCD = DTR, RI off.
 * Every other request, and any that the kernel accepts, passes through untouched.
 *
 * Build: gcc -shared -fPIC -O2 -o stubs/ptyserial.so stubs/ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

#define MAXFD 4096
static int lines[MAXFD]; /* TIOCM_RTS | TIOCM_DTR kept per fd */

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int saved = errno;
    int rc = real(fd, request, arg);
    if (rc != -1 || fd < 0 || fd >= MAXFD || !arg ||
        (request != TIOCMGET && request != TIOCMSET &&
         request != TIOCMBIS && request != TIOCMBIC))
        return rc;

    int *bits = (int *)arg, keep = TIOCM_RTS | TIOCM_DTR;
    switch (request) {
    case TIOCMSET: lines[fd] = *bits & keep; break;
    case TIOCMBIS: lines[fd] |= *bits & keep; break;
    case TIOCMBIC: lines[fd] &= ~*bits; break;
    case TIOCMGET:
        *bits = lines[fd];
        if (lines[fd] & TIOCM_RTS) *bits |= TIOCM_CTS;
        if (lines[fd] & TIOCM_DTR) *bits |= TIOCM_DSR | TIOCM_CAR;
        break;
    }
    errno = saved;
    return 0;
}
