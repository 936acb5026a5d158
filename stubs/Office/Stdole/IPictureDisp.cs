// Stand-in for stdole (OLE Automation, stdole.dll): the OLE picture interface that ribbon image callbacks
// return. (NuGet's stdole package forwards it into Microsoft.VisualStudio.Interop, which also declares the
// Extensibility types of this stand-in, so it can not be referenced beside it.)
using System;

namespace stdole
{
    public partial interface IPictureDisp
    {
        int Handle { get; }
        int hPal { get; set; }
        short Type { get; }
        int Width { get; }
        int Height { get; }
        void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds);
    }
}
