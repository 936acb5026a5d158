using System;
using System.Drawing;

namespace rensaLio
{
    /// <summary>
    /// Turns images and icons into the OLE pictures (IPictureDisp) that the ribbon callbacks return.
    /// </summary>
    internal class PictureConverter
    {
        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            // The picture keeps its own copy, so it does not depend on the caller's image staying
            // undisposed.
            return new PictureDisp(new Bitmap(image));
        }

        public static stdole.IPictureDisp IconToPictureDisp(Icon icon)
        {
            return ImageToPictureDisp(icon.ToBitmap());
        }

        /// <summary>
        /// An OLE picture of a bitmap; its size is in HIMETRIC units (at the screen's 96 pixels an inch), as OLE pictures give it.
        /// </summary>
        private class PictureDisp : stdole.IPictureDisp
        {
            private const short PICTYPE_BITMAP = 1;
            private readonly Bitmap bitmap;

            public PictureDisp(Bitmap bitmap)
            {
                this.bitmap = bitmap;
            }

            /// <summary>
            /// Each read creates a new GDI bitmap; unchecked keeps the low 32 bits that the int
            /// carries.
            /// </summary>
            public int Handle { get { return unchecked((int)bitmap.GetHbitmap().ToInt64()); } }
            public int hPal { get { return 0; } set { } }
            public short Type { get { return PICTYPE_BITMAP; } }
            /// <summary>
            /// HIMETRIC at 96 dpi with integer division: 32 px gives 32 * 2540 / 96 = 846.
            /// </summary>
            public int Width { get { return bitmap.Width * 2540 / 96; } }
            public int Height { get { return bitmap.Height * 2540 / 96; } }

            public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
            {
                using (Graphics graphics = Graphics.FromHdc((IntPtr)hdc))
                {
                    graphics.DrawImage(bitmap, new Rectangle(x, y, cx, cy));
                }
            }
        }
    }
}
