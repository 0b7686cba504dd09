/* Stand-in for the User32 entry points that Mono lacks (the system caret and ShowScrollBar), for
 * running under Mono on Linux: Security.exe.config maps User32.dll here. The caret calls go to the
 * caret Mono's WinForms draws for its own text boxes (System.Windows.Forms.XplatUI), reached
 * through the running Mono's embedding API; where that is not found they only report success. */
#define _GNU_SOURCE
#include <dlfcn.h>

static void *caret_hwnd;

static void xplat(const char *name, int count, void **args)
{
    static void *klass;
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*runtime_invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *method, *exc = 0;
    if (!image_loaded || !class_from_name || !method_from_name || !runtime_invoke)
        return;
    if (!klass && image_loaded("System.Windows.Forms"))
        klass = class_from_name(image_loaded("System.Windows.Forms"), "System.Windows.Forms", "XplatUI");
    method = klass ? method_from_name(klass, name, count) : 0;
    if (method)
        runtime_invoke(method, 0, args, &exc);
}

int CreateCaret(void *hwnd, int bitmap, int width, int height)
{
    void *args[] = { &hwnd, &width, &height };
    caret_hwnd = hwnd;
    xplat("CreateCaret", 3, args);
    return 1;
}

int SetCaretPos(int x, int y)
{
    void *args[] = { &caret_hwnd, &x, &y };
    xplat("SetCaretPos", 3, args);
    return 1;
}

int DestroyCaret(void)
{
    void *args[] = { &caret_hwnd };
    xplat("DestroyCaret", 1, args);
    return 1;
}

static int caret_visible(void *hwnd, unsigned char visible)
{
    void *args[] = { &hwnd, &visible };
    xplat("CaretVisible", 2, args);
    return 1;
}

int ShowCaret(void *hwnd) { return caret_visible(hwnd, 1); }
int HideCaret(void *hwnd) { return caret_visible(hwnd, 0); }
int ShowScrollBar(void *hwnd, int bar, int show) { return 1; }
