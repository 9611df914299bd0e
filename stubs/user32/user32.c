/* Stand-in for Windows' user32, for running GalsaDex off Windows: only the calls that
 * MonitorUtils and WndUtils make. Its monitors come from USER32_MONITORS, read at each call:
 * "left,top,right,bottom[:left,top,right,bottom of the work area];..." A monitor's handle is
 * its place in that list from 1; the primary is the one whose top-left is 0,0. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define MAX_MONITORS 16
#define MAX_WINDOWS 64

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { uint32_t size; RECT monitor, work; uint32_t flags; } MONITORINFO;
typedef int (*MONITORENUMPROC)(intptr_t, intptr_t, RECT *, intptr_t);

static RECT monitors[MAX_MONITORS], works[MAX_MONITORS];
static struct { intptr_t hwnd; int x, y; } windows[MAX_WINDOWS];
static int windowCount;

static int loadMonitors(void)
{
    const char *s = getenv("USER32_MONITORS");
    int n = 0, used;
    while (s && n < MAX_MONITORS && sscanf(s, "%d,%d,%d,%d%n", &monitors[n].left, &monitors[n].top,
                                           &monitors[n].right, &monitors[n].bottom, &used) == 4) {
        s += used;
        works[n] = monitors[n];
        if (*s == ':' && sscanf(s + 1, "%d,%d,%d,%d%n", &works[n].left, &works[n].top,
                                &works[n].right, &works[n].bottom, &used) == 4)
            s += used + 1;
        n++;
        if (*s != ';') break;
        s++;
    }
    return n;
}

int GetSystemMetrics(int index)
{
    return index == 80 ? loadMonitors() : 0; /* SM_CMONITORS */
}

int EnumDisplayMonitors(intptr_t hdc, void *clip, MONITORENUMPROC callback, int32_t data)
{
    int n = loadMonitors();
    for (int i = 0; i < n && callback(i + 1, hdc, &monitors[i], data); i++)
        ;
    return 1;
}

int GetMonitorInfo(intptr_t monitor, MONITORINFO *info)
{
    if (monitor < 1 || monitor > loadMonitors() || info->size != sizeof(MONITORINFO))
        return 0;
    info->monitor = monitors[monitor - 1];
    info->work = works[monitor - 1];
    info->flags = info->monitor.left == 0 && info->monitor.top == 0; /* MONITORINFOF_PRIMARY */
    return 1;
}

static int findWindow(intptr_t hwnd)
{
    int i = 0;
    while (i < windowCount && windows[i].hwnd != hwnd)
        i++;
    return i;
}

int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, uint32_t flags)
{
    int i = findWindow(hwnd);
    if (i == MAX_WINDOWS)
        return 0;
    if (i == windowCount)
        windows[windowCount++].hwnd = hwnd;
    windows[i].x = x;
    windows[i].y = y;
    printf("SetWindowPos: window %ld to %d,%d, flags 0x%x\n", (long)hwnd, x, y, flags);
    fflush(stdout);
    return 1;
}

/* How far v lies outside [low, high). */
static long gap(int v, int low, int high)
{
    return v < low ? low - v : v >= high ? v - high + 1 : 0;
}

/* The monitor holding the window's top-left, else the nearest one (MONITOR_DEFAULTTONEAREST). */
intptr_t MonitorFromWindow(intptr_t hwnd, uint32_t flags)
{
    int i = findWindow(hwnd), n = loadMonitors(), x = 0, y = 0, best = 0;
    long bestDistance = -1;
    if (i < windowCount) {
        x = windows[i].x;
        y = windows[i].y;
    }
    for (int m = 0; m < n; m++) {
        long dx = gap(x, monitors[m].left, monitors[m].right), dy = gap(y, monitors[m].top, monitors[m].bottom);
        long distance = dx * dx + dy * dy;
        if (bestDistance < 0 || distance < bestDistance) {
            bestDistance = distance;
            best = m + 1;
        }
    }
    return best;
}
