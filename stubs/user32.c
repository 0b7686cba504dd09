/* Stand-in for the User32 entry points that Mono lacks (the system caret and ShowScrollBar), for
 * running under Mono on Linux: Security.exe.config maps User32.dll here. Mono's WinForms has no
 * system caret, so the caret calls keep its state and report success; nothing is drawn. */
static int caret_x, caret_y, caret_shown;

int CreateCaret(void *hwnd, int bitmap, int width, int height) { caret_shown = 0; return 1; }
int SetCaretPos(int x, int y) { caret_x = x; caret_y = y; return 1; }
int DestroyCaret(void) { caret_shown = 0; return 1; }
int ShowCaret(void *hwnd) { caret_shown = 1; return 1; }
int HideCaret(void *hwnd) { caret_shown = 0; return 1; }
int ShowScrollBar(void *hwnd, int bar, int show) { return 1; }
