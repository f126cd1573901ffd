/*
 * Shim for trying the configurator against the drive stand-in (drive_standin.py) instead of a
 * real drive; not part of the product. Mono's SerialPort sets the modem lines (DTR, RTS) when it
 * opens a port, and a pseudo-terminal refuses those ioctls with ENOTTY ("Inappropriate ioctl for
 * device"). Loaded with LD_PRELOAD, this wraps ioctl so that TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC
 * succeed when the real call fails with ENOTTY (TIOCMGET then reports no line set).
 * Build: gcc -shared -fPIC -o stubs/libptyshim.so stubs/ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
