/* Stands in for the user32, kernel32 and inetcpl.cpl calls of SDockMMB that Mono lacks: there are no Win32 windows or IE here, so each answers as Windows does when it has nothing to give. */
#include <stdint.h>

/* FORMATRANGE of EM_FORMATRANGE (0x439): no rich edit here draws the text, so nothing is drawn and the whole range counts as printed. */
struct formatrange { void *hdc, *hdcTarget; int rc[4], rcPage[4], cpMin, cpMax; };
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return msg == 0x439 && lparam ? ((struct formatrange *)lparam)->cpMax : 0; }
unsigned SendMessageA(void *hwnd, unsigned msg, unsigned wparam, unsigned lparam) { return 0; }
int GetWindowLong(void *hwnd, int index) { return 0; }
int ShowScrollBar(void *hwnd, int bar, int show) { return 0; }
void *GetWindow(void *hwnd, int cmd) { return 0; }
void *FindWindow(const char *cls, const char *name) { return 0; }
void *FindWindowEx(void *parent, void *after, const char *cls, const char *name) { return 0; }
void GetClassName(int hwnd, char *buf, int max) { if (buf != 0 && max > 0) buf[0] = 0; }
int SetProcessWorkingSetSize(void *process, int min, int max) { return 1; }
int LaunchInternetControlPanel(void *hwnd) { return 0; }
