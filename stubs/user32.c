/*
 * Stand-in for the two monitor functions of user32 that WorkAreaHelper calls, which this machine
 * lacks. It stands for one monitor of 1920 by 1080 pixels at the origin, with a 40-pixel taskbar
 * along its bottom. Built into libuser32.so and libUser32.so by Stubs.csproj.
 */
#include <stddef.h>

typedef struct { int left, top, right, bottom; } RECT;

typedef struct
{
    int cbSize;
    RECT rcMonitor;
    RECT rcWork;
    int dwFlags;
} MONITORINFO;

/* The handle of the one monitor; a constant, as both spellings of the library are separate copies. */
#define THE_MONITOR ((void *)1)

/* The handle of the one monitor for any window, none for no window. */
void *MonitorFromWindow(void *hwnd, int flags)
{
    (void)flags;
    return hwnd == NULL ? NULL : THE_MONITOR;
}

/* Fills the monitor and work rectangles; fails unless cbSize holds the structure's size. */
int GetMonitorInfo(void *hMonitor, MONITORINFO *lpmi)
{
    RECT monitor = { 0, 0, 1920, 1080 };
    RECT work = { 0, 0, 1920, 1040 };

    (void)hMonitor;
    if (lpmi == NULL || lpmi->cbSize != (int)sizeof(MONITORINFO))
    {
        return 0;
    }

    lpmi->rcMonitor = monitor;
    lpmi->rcWork = work;
    lpmi->dwFlags = 1;
    return 1;
}
