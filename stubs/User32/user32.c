/*
 * Stand-in for the Windows user32.dll window functions that rensaLio's programs call
 * (FindWindow, SetForegroundWindow, IsIconic, ShowWindow), for Mono on Linux, where the
 * windows of Windows Forms are X11 windows: a window is found by its title (WM_NAME)
 * among the X windows of the display, and raised, focused or mapped there.
 * A window handle is the X window id.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

static Display *open_display(void)
{
    static Display *display = NULL;
    if (display == NULL)
        display = XOpenDisplay(NULL);
    return display;
}

static Window find_by_title(Display *display, Window window, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    XWindowAttributes attributes;

    if (XFetchName(display, window, &name) && name != NULL) {
        int same = strcmp(name, title) == 0;
        XFree(name);
        if (same && XGetWindowAttributes(display, window, &attributes) && attributes.map_state == IsViewable)
            return window;
    }
    if (!XQueryTree(display, window, &root, &parent, &children, &count))
        return 0;
    for (i = 0; i < count && !found; i++)
        found = find_by_title(display, children[i], title);
    if (children != NULL)
        XFree(children);
    return found;
}

/* int FindWindow(string lpClassName, string lpWindowName); the class name is not looked at */
int FindWindow(const char *className, const char *windowName)
{
    Display *display = open_display();
    Window found;
    (void)className;
    if (display == NULL || windowName == NULL)
        return 0;
    found = find_by_title(display, DefaultRootWindow(display), windowName);
    return (int)found;
}

int SetForegroundWindow(int hWnd)
{
    Display *display = open_display();
    if (display == NULL || hWnd == 0)
        return 0;
    XRaiseWindow(display, (Window)hWnd);
    XSetInputFocus(display, (Window)hWnd, RevertToParent, CurrentTime);
    XFlush(display);
    return 1;
}

int IsIconic(int hWnd)
{
    Display *display = open_display();
    Atom wmState, type;
    int format, iconic = 0;
    unsigned long items, after;
    unsigned char *data = NULL;
    if (display == NULL || hWnd == 0)
        return 0;
    wmState = XInternAtom(display, "WM_STATE", True);
    if (wmState != None && XGetWindowProperty(display, (Window)hWnd, wmState, 0, 2, False, wmState,
            &type, &format, &items, &after, &data) == Success && data != NULL) {
        if (items > 0)
            iconic = ((long *)data)[0] == IconicState;
        XFree(data);
    }
    return iconic;
}

/* nCmdShow: 9 restores, 5 shows; both map and raise the window */
int ShowWindow(int hWnd, int nCmdShow)
{
    Display *display = open_display();
    (void)nCmdShow;
    if (display == NULL || hWnd == 0)
        return 0;
    XMapRaised(display, (Window)hWnd);
    XFlush(display);
    return 1;
}
