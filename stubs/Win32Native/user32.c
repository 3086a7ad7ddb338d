/*
 * Stand-in for the Windows user32.dll calls on the parents of windows (and, at the end, on the
 * windows the office integration's dialogs look for), built into libuser32.so,
 * where Mono finds it for user32.dll. There are no windows here: SetParent records that a window
 * handle is the child of another (the archive client stand-in does so for the controls of its
 * forms), GetParent answers the recorded parent, and GetAncestor walks up to it (GA_PARENT) or to
 * the topmost window (GA_ROOT, GA_ROOTOWNER); a window without a recorded parent is top-level.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

#define GA_PARENT 1
#define GA_ROOT 2
#define GA_ROOTOWNER 3

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static intptr_t (*windows)[2];
static size_t count, capacity;

/* The recorded parent of a window, 0 for a top-level one; called with the lock held. */
static intptr_t parent_of(intptr_t window)
{
    size_t i;
    for (i = 0; i < count; i++)
        if (windows[i][0] == window)
            return windows[i][1];
    return 0;
}

void *SetParent(void *hWndChild, void *hWndNewParent)
{
    intptr_t child = (intptr_t)hWndChild, previous;
    size_t i;

    pthread_mutex_lock(&lock);
    previous = parent_of(child);
    for (i = 0; i < count && windows[i][0] != child; i++)
        ;
    if (i == count)
    {
        if (count == capacity)
        {
            capacity = capacity ? capacity * 2 : 256;
            windows = realloc(windows, capacity * sizeof *windows);
        }
        count++;
    }
    windows[i][0] = child;
    windows[i][1] = (intptr_t)hWndNewParent;
    pthread_mutex_unlock(&lock);
    return (void *)previous;
}

void *GetParent(void *hWnd)
{
    intptr_t parent;
    pthread_mutex_lock(&lock);
    parent = parent_of((intptr_t)hWnd);
    pthread_mutex_unlock(&lock);
    return (void *)parent;
}

void *GetAncestor(void *hwnd, uint32_t gaFlags)
{
    intptr_t window = (intptr_t)hwnd, parent;

    if (window == 0 || gaFlags < GA_PARENT || gaFlags > GA_ROOTOWNER)
        return NULL;
    pthread_mutex_lock(&lock);
    if (gaFlags == GA_PARENT)
        window = parent_of(window);
    else
        while ((parent = parent_of(window)) != 0)
            window = parent;
    pthread_mutex_unlock(&lock);
    return (void *)window;
}

/*
 * The calls of the office integration's dialogs on the windows of the Office application (there
 * are none here): no window is found, enumerated, visible, measured or in the foreground, a window
 * is brought to the front or activated without effect, and an icon is released.
 */
int SetForegroundWindow(void *hWnd) { return hWnd != 0; }

int BringWindowToTop(void *hWnd) { return hWnd != 0; }

void *SetActiveWindow(void *hWnd) { (void)hWnd; return 0; }

void *GetForegroundWindow(void) { return 0; }

int IsWindowVisible(void *hWnd) { (void)hWnd; return 0; }

int GetWindowRect(void *hWnd, void *lpRect) { (void)hWnd; (void)lpRect; return 0; }

int GetClassNameW(void *hWnd, uint16_t *lpClassName, int nMaxCount)
{
    (void)hWnd;
    if (lpClassName && nMaxCount > 0)
        lpClassName[0] = 0;
    return 0;
}

void *FindWindowW(const uint16_t *lpClassName, const uint16_t *lpWindowName) { (void)lpClassName; (void)lpWindowName; return 0; }

int EnumThreadWindows(uint32_t dwThreadId, void *lpfn, intptr_t lParam) { (void)dwThreadId; (void)lpfn; (void)lParam; return 1; }

int DestroyIcon(void *hIcon) { return hIcon != 0; }
