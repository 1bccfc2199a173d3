// Stands in for the host's text drawer (IVGATextDrawer, handed to MainUIClass.Initialize), which on
// the device draws and measures text natively.
// Does the real work, managed: GdiTextDrawer draws and measures with System.Drawing by the flags
// (alignment, vertical centring, single line; a text box's text is measured typographically).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Brimeto.SCS900
{
    /// <summary>How text is laid out in its rectangle.</summary>
    [Flags]
    public enum VGATextDrawerFlags
    {
        LeftAlignment = 0,
        HorzLeft = LeftAlignment,
        CenterAlignment = 0x1,
        HorzCenter = CenterAlignment,
        VertCenter = 0x4,
        SingleLine = 0x8,
        /// <summary>The text is a text box's (measured without the extra GDI+ padding).</summary>
        TextBoxControl = 0x10
    }

    /// <summary>Draws and measures the UI's text.</summary>
    public interface IVGATextDrawer
    {
        void DrawText(Graphics g, bool drawingToScreen, string text, Font font, Rectangle rect, SolidBrush brush, VGATextDrawerFlags flags);
        Size MeasureText(Graphics g, bool drawingToScreen, string text, Font font, Size size, VGATextDrawerFlags flags);
        /// <summary>Measures each item's text (its ToString()) and hands item and size to the callback.</summary>
        void MeasureTextItems(Graphics g, bool drawingToScreen, IEnumerable<object> textItems, Font font, Size size, VGATextDrawerFlags flags, Action<object, Size> callback);
    }

    /// <summary>Draws and measures text with System.Drawing.</summary>
    public class GdiTextDrawer : IVGATextDrawer
    {
        private static StringFormat CreateFormat(VGATextDrawerFlags flags)
        {
            StringFormat format = (flags & VGATextDrawerFlags.TextBoxControl) != 0
                ? (StringFormat)StringFormat.GenericTypographic.Clone()
                : new StringFormat();
            format.Alignment = (flags & VGATextDrawerFlags.CenterAlignment) != 0 ? StringAlignment.Center : StringAlignment.Near;
            format.LineAlignment = (flags & VGATextDrawerFlags.VertCenter) != 0 ? StringAlignment.Center : StringAlignment.Near;
            if ((flags & VGATextDrawerFlags.SingleLine) != 0)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                format.LineAlignment = StringAlignment.Center;
            }
            return format;
        }

        public void DrawText(Graphics g, bool drawingToScreen, string text, Font font, Rectangle rect, SolidBrush brush, VGATextDrawerFlags flags)
        {
            if (g == null || string.IsNullOrEmpty(text) || font == null)
                return;
            using (StringFormat format = CreateFormat(flags))
            {
                g.DrawString(text, font, brush ?? (SolidBrush)Brushes.Black, rect, format);
            }
        }

        public Size MeasureText(Graphics g, bool drawingToScreen, string text, Font font, Size size, VGATextDrawerFlags flags)
        {
            if (string.IsNullOrEmpty(text) || font == null)
                return Size.Empty;
            using (StringFormat format = CreateFormat(flags))
            {
                SizeF measured;
                if (g != null)
                    measured = Measure(g, text, font, size, flags, format);
                else
                {
                    using (Bitmap bmp = new Bitmap(1, 1))
                    using (Graphics mg = Graphics.FromImage(bmp))
                    {
                        measured = Measure(mg, text, font, size, flags, format);
                    }
                }
                return new Size((int)Math.Ceiling(measured.Width), (int)Math.Ceiling(measured.Height));
            }
        }

        private static SizeF Measure(Graphics g, string text, Font font, Size size, VGATextDrawerFlags flags, StringFormat format)
        {
            if ((flags & VGATextDrawerFlags.SingleLine) != 0 || size.Width <= 0)
                return g.MeasureString(text, font, new PointF(0, 0), format);
            return g.MeasureString(text, font, size.Width, format);
        }

        public void MeasureTextItems(Graphics g, bool drawingToScreen, IEnumerable<object> textItems, Font font, Size size, VGATextDrawerFlags flags, Action<object, Size> callback)
        {
            if (textItems == null || callback == null)
                return;
            foreach (object item in textItems)
                callback(item, MeasureText(g, drawingToScreen, item == null ? string.Empty : item.ToString(), font, size, flags));
        }
    }
}
