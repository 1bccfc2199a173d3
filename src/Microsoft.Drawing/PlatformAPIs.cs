/*
 * Wraps GDI BitBlt and draws a bitmap onto a target Graphics with constant alpha. DrawAlpha takes
 * device contexts for both the target and the bitmap, blends the whole bitmap in at (x, y), and
 * then releases both contexts.
 */
namespace Microsoft.Drawing
{
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using Brimeto.Notelib;

    public class PlatformAPIs
    {
        public const string Gdi32 = "Gdi32.dll";

        [DllImport(Gdi32)]
        public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjSource, int nXSrc, int nYSrc, NLWinAPI.TernaryRasterOperations dwRop);
        public static void DrawAlpha(Graphics gx, Bitmap image, byte transp, int x, int y)
        {
            using (Graphics graphics = Graphics.FromImage(image))
            {
                // Each GetHdc here is paired with a ReleaseHdc below, and both Graphics objects
                // must not be drawn on until they are released.
                IntPtr hdc = gx.GetHdc();
                IntPtr intPtr = graphics.GetHdc();
                NLWinAPI.BlendFunction blendFunction = new NLWinAPI.BlendFunction();
                blendFunction.SourceConstantAlpha = transp;

                // The source and destination sizes match, so the bitmap is blended unscaled.
                NLWinAPI.AlphaBlend(hdc, x, y, image.Width, image.Height, intPtr, 0, 0, image.Width, image.Height, blendFunction);

                gx.ReleaseHdc(hdc);
                graphics.ReleaseHdc(intPtr);
            }
        }
    }
}
