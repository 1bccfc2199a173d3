// Stand-in for SCS900MapUnmanaged, the map DLL's native double buffer (NativeBackgroundBitmap) and
// device-context wrapper (NativeDeviceContext). Does the work managed: the background bitmap is a real
// Bitmap whose HDC comes from Graphics.GetHdc (under Mono's libgdiplus such an HDC is accepted back by
// Graphics.FromHdc, so code drawing through it draws into the bitmap); BitBlt from such an HDC draws
// that bitmap into the destination HDC with Graphics.DrawImage. An HDC not made here (a window's
// screen DC as a source) cannot be read back managed: that copy is skipped.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace SCS900MapUnmanaged
{
    public class NativeBackgroundBitmap : IDisposable
    {
        private static readonly Dictionary<IntPtr, NativeBackgroundBitmap> s_byHdc = new Dictionary<IntPtr, NativeBackgroundBitmap>();

        private Bitmap m_bitmap;
        private Graphics m_graphics;
        private IntPtr m_hdc = IntPtr.Zero;
        private Color m_background = Color.White;

        /// <summary>The bitmap drawn into.</summary>
        public Bitmap Bitmap
        {
            get
            {
                ReleaseHdc();
                return m_bitmap;
            }
        }

        public void CreateBitmap(int width, int height)
        {
            DisposeBitmap();
            m_bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            m_graphics = Graphics.FromImage(m_bitmap);
            m_graphics.Clear(m_background);
        }

        /// <summary>The colour Erase fills with, as a COLORREF (0x00BBGGRR).</summary>
        public void SetBackgroundColor(uint colorRef)
        {
            m_background = Color.FromArgb((int)(colorRef & 0xFF), (int)((colorRef >> 8) & 0xFF), (int)((colorRef >> 16) & 0xFF));
        }

        public void Erase()
        {
            if (m_graphics != null)
            {
                ReleaseHdc();
                m_graphics.Clear(m_background);
            }
        }

        public int GetWidth()
        {
            return m_bitmap == null ? 0 : m_bitmap.Width;
        }

        public int GetHeight()
        {
            return m_bitmap == null ? 0 : m_bitmap.Height;
        }

        /// <summary>A device context drawing into the bitmap.</summary>
        public IntPtr GetHDC()
        {
            if (m_graphics == null)
            {
                return IntPtr.Zero;
            }
            if (m_hdc == IntPtr.Zero)
            {
                m_hdc = m_graphics.GetHdc();
                lock (s_byHdc)
                {
                    s_byHdc[m_hdc] = this;
                }
            }
            return m_hdc;
        }

        /// <summary>The background bitmap whose HDC that is, or null.</summary>
        internal static NativeBackgroundBitmap FromHdc(IntPtr hdc)
        {
            lock (s_byHdc)
            {
                NativeBackgroundBitmap b;
                return s_byHdc.TryGetValue(hdc, out b) ? b : null;
            }
        }

        private void ReleaseHdc()
        {
            if (m_hdc != IntPtr.Zero)
            {
                lock (s_byHdc)
                {
                    s_byHdc.Remove(m_hdc);
                }
                m_graphics.ReleaseHdc(m_hdc);
                m_hdc = IntPtr.Zero;
            }
        }

        private void DisposeBitmap()
        {
            ReleaseHdc();
            if (m_graphics != null)
            {
                m_graphics.Dispose();
                m_graphics = null;
            }
            if (m_bitmap != null)
            {
                m_bitmap.Dispose();
                m_bitmap = null;
            }
        }

        public void Dispose()
        {
            DisposeBitmap();
        }
    }

    public class NativeDeviceContext : IDisposable
    {
        /// <summary>The device context attached.</summary>
        public IntPtr m_hDC = IntPtr.Zero;

        public void Attach(IntPtr hdc)
        {
            m_hDC = hdc;
        }

        public void Detach()
        {
            m_hDC = IntPtr.Zero;
        }

        /// <summary>Copies (width x height) from the source DC at (xSrc, ySrc) to (x, y) here.</summary>
        public bool BitBlt(int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, uint rop)
        {
            NativeBackgroundBitmap source = NativeBackgroundBitmap.FromHdc(hdcSrc);
            if (source == null || m_hDC == IntPtr.Zero)
            {
                return false;
            }
            Bitmap bmp = source.Bitmap;
            if (bmp == null)
            {
                return false;
            }
            using (Graphics g = Graphics.FromHdc(m_hDC))
            {
                g.DrawImage(bmp, new Rectangle(x, y, width, height), new Rectangle(xSrc, ySrc, width, height), GraphicsUnit.Pixel);
            }
            return true;
        }

        public bool BitBlt(int x, int y, int width, int height, NativeDeviceContext source, int xSrc, int ySrc, uint rop)
        {
            return source != null && BitBlt(x, y, width, height, source.m_hDC, xSrc, ySrc, rop);
        }

        public void Dispose()
        {
            Detach();
        }
    }
}
