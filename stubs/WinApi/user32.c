/* Stand-in for the user32.dll window calls the add-in and rensaLio Lite make (FindWindow,
   SetForegroundWindow, IsIconic, ShowWindow), done on the X display the Mono windows live on:
   a window handle is the X window id of a top-level window, found by its title. */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

static Display *display(void)
{
    static Display *d = NULL;
    if (d == NULL)
        d = XOpenDisplay(NULL);
    return d;
}

static int has_title(Display *d, Window w, const char *title)
{
    char *name = NULL;
    int same = 0;
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *utf8 = NULL;
    if (XFetchName(d, w, &name) && name != NULL)
    {
        same = strcmp(name, title) == 0;
        XFree(name);
    }
    if (!same && XGetWindowProperty(d, w, XInternAtom(d, "_NET_WM_NAME", False), 0, 1024, False,
            XInternAtom(d, "UTF8_STRING", False), &type, &format, &count, &after, &utf8) == Success && utf8 != NULL)
    {
        same = strcmp((char *)utf8, title) == 0;
        XFree(utf8);
    }
    return same;
}

/* The top-level windows: the root's children and, under a window manager, the frames' children. */
static Window find(Display *d, Window parent, const char *title, int depth)
{
    Window root, up, *children = NULL, found = 0;
    unsigned int n, i;
    if (!XQueryTree(d, parent, &root, &up, &children, &n))
        return 0;
    for (i = n; i > 0 && found == 0; i--)
    {
        if (has_title(d, children[i - 1], title))
            found = children[i - 1];
        else if (depth < 2)
            found = find(d, children[i - 1], title, depth + 1);
    }
    if (children != NULL)
        XFree(children);
    return found;
}

int FindWindow(const char *className, const char *windowName)
{
    Display *d = display();
    if (d == NULL || windowName == NULL)
        return 0;
    return (int)find(d, DefaultRootWindow(d), windowName, 0);
}

int SetForegroundWindow(int hWnd)
{
    Display *d = display();
    XEvent e;
    if (d == NULL || hWnd == 0)
        return 0;
    memset(&e, 0, sizeof(e));
    e.xclient.type = ClientMessage;
    e.xclient.window = (Window)hWnd;
    e.xclient.message_type = XInternAtom(d, "_NET_ACTIVE_WINDOW", False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = 2;
    XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &e);
    XRaiseWindow(d, (Window)hWnd);
    XFlush(d);
    return 1;
}

int IsIconic(int hWnd)
{
    Display *d = display();
    Atom type;
    int format, iconic = 0;
    unsigned long count, after;
    unsigned char *state = NULL;
    if (d == NULL || hWnd == 0)
        return 0;
    if (XGetWindowProperty(d, (Window)hWnd, XInternAtom(d, "WM_STATE", False), 0, 2, False, AnyPropertyType,
            &type, &format, &count, &after, &state) == Success && state != NULL)
    {
        iconic = count > 0 && ((long *)state)[0] == IconicState;
        XFree(state);
    }
    return iconic;
}

/* nCmdShow: 0 hide, 2/6/7/11 minimize, anything else show (and restore). Returns whether it was visible. */
int ShowWindow(int hWnd, int nCmdShow)
{
    Display *d = display();
    XWindowAttributes attributes;
    int visible;
    if (d == NULL || hWnd == 0 || !XGetWindowAttributes(d, (Window)hWnd, &attributes))
        return 0;
    visible = attributes.map_state == IsViewable;
    if (nCmdShow == 0)
        XUnmapWindow(d, (Window)hWnd);
    else if (nCmdShow == 2 || nCmdShow == 6 || nCmdShow == 7 || nCmdShow == 11)
        XIconifyWindow(d, (Window)hWnd, DefaultScreen(d));
    else
        XMapRaised(d, (Window)hWnd);
    XFlush(d);
    return visible;
}
