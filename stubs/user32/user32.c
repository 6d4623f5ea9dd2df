/*
 * Stand-in for the two window functions of Windows' user32 that Obnevio.UI.WinAPI imports from
 * "user32.dll": FindWindow and SendMessage. Here the program's windows live on the X display that
 * DISPLAY names, so a window handle is an X window id. Strings come as UTF-8 (Mono marshals
 * CharSet.Auto so). Built by ZalriRa.csproj (with -lX11) into libuser32.so beside ZalriRa.exe.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xatom.h>
#include <X11/Xlib.h>

#define WM_ACTIVATE 0x0006
#define WM_CLOSE 0x0010

/* The first window under parent (itself left out) whose name is caption, or 0. */
static Window find_child(Display *display, Window parent, const char *caption)
{
    Window root, up, *children, found = 0;
    unsigned int count, i;
    char *name;

    if (!XQueryTree(display, parent, &root, &up, &children, &count))
        return 0;
    for (i = 0; i < count && !found; i++) {
        if (XFetchName(display, children[i], &name)) {
            if (strcmp(name, caption) == 0)
                found = children[i];
            XFree(name);
        }
        if (!found)
            found = find_child(display, children[i], caption);
    }
    if (children)
        XFree(children);
    return found;
}

/* Errors of the walk are left out: a window may be destroyed while it is asked (BadWindow). */
static int ignore_error(Display *display, XErrorEvent *error)
{
    return 0;
}

/* The window named caption, walking the window tree from the root; the class name is not used. */
void *FindWindow(void *className, const char *caption)
{
    Display *display = XOpenDisplay(NULL);
    Window found;
    XErrorHandler handler;

    if (display == NULL)
        return 0;
    handler = XSetErrorHandler(ignore_error);
    found = find_child(display, DefaultRootWindow(display), caption);
    XSync(display, False);
    XSetErrorHandler(handler);
    XCloseDisplay(display);
    return (void *)(uintptr_t)found;
}

/*
 * WM_CLOSE goes as the window manager's close request (WM_PROTOCOLS / WM_DELETE_WINDOW), WM_ACTIVATE
 * as its activation (the root window's _NET_ACTIVE_WINDOW set to the window): Mono's WinForms hands
 * both to the form as those messages. Other messages are not delivered. Returns 0.
 */
intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    Display *display;
    Window window = (Window)(uintptr_t)hWnd;
    XEvent event;

    if ((msg != WM_CLOSE && msg != WM_ACTIVATE) || (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    if (msg == WM_CLOSE) {
        memset(&event, 0, sizeof event);
        event.xclient.type = ClientMessage;
        event.xclient.window = window;
        event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
        event.xclient.format = 32;
        event.xclient.data.l[0] = XInternAtom(display, "WM_DELETE_WINDOW", False);
        event.xclient.data.l[1] = CurrentTime;
        XSendEvent(display, window, False, NoEventMask, &event);
    } else {
        XChangeProperty(display, DefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", False),
                        XA_WINDOW, 32, PropModeReplace, (unsigned char *)&window, 1);
    }
    XCloseDisplay(display);
    return 0;
}
