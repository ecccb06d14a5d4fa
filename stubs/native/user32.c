/* Stands in for the Win32 user32/kernel32 calls the program makes on its start path
 * (RalnoTra/src/Module.cs: GetLastInputInfo, GetTickCount, GetLastError; MainForm:
 * GetWindow, SendMessage). Idle time comes from the X server's screen saver extension.
 * Built by stubs/native/native.targets into libuser32.so, mapped by the dllmaps in App.config. */
#include <stddef.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct { unsigned int cbSize; unsigned int dwTime; } LASTINPUTINFO;

static __thread unsigned int last_error;

unsigned int GetTickCount(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (unsigned int)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}

/* dwTime = tick count at the last input; returns 0 on failure, as Windows does. */
int GetLastInputInfo(LASTINPUTINFO *p)
{
	static Display *display;
	XScreenSaverInfo info;
	int event_base, error_base;

	if (p == NULL || p->cbSize != sizeof(LASTINPUTINFO)) {
		last_error = 87; /* ERROR_INVALID_PARAMETER */
		return 0;
	}
	if (display == NULL)
		display = XOpenDisplay(NULL);
	if (display == NULL || !XScreenSaverQueryExtension(display, &event_base, &error_base)
	    || !XScreenSaverQueryInfo(display, DefaultRootWindow(display), &info)) {
		last_error = 50; /* ERROR_NOT_SUPPORTED */
		return 0;
	}
	p->dwTime = GetTickCount() - (unsigned int)info.idle;
	return 1;
}

unsigned int GetLastError(void)
{
	return last_error;
}

/* X11 windows have no Win32 owner chain: no owner. */
void *GetWindow(void *hwnd, int cmd)
{
	return NULL;
}

/* Window messages sent this way have no receiver here. */
void *SendMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
	return NULL;
}
